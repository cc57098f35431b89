using System.Windows.Forms;

namespace FenreVan.Designer
{
    /// <summary>
    /// A TreeView whose label edits are checked by ValidateLabelEdit before AfterLabelEdit. A handler that cancels
    /// ends the edit: the node keeps its text and AfterLabelEdit is not raised.
    /// </summary>
    public class TreeViewLE : TreeView
    {
        public delegate void ValidateLabelEditEventHandler(object sender, ValidateLabelEditEventArgs e);

        public event ValidateLabelEditEventHandler ValidateLabelEdit;

        /// <summary>
        /// Starts editing the label of the selected node.
        /// </summary>
        public void BeginEdit()
        {
            if (SelectedNode != null)
            {
                SelectedNode.BeginEdit();
            }
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            // A null label means the edit was cancelled or left the text unchanged: nothing to check.
            if (e.Label != null && ValidateLabelEdit != null)
            {
                ValidateLabelEditEventArgs args = new ValidateLabelEditEventArgs(e.Label);
                ValidateLabelEdit(this, args);
                if (args.Cancel)
                {
                    e.CancelEdit = true;
                    return;
                }
            }
            base.OnAfterLabelEdit(e);
        }
    }
}
