/*
 * A dockable window that lists the main form's output messages in a details list view, one row per
 * message with its text, short time, and URL plus an optional bracketed line. SetMessages rebuilds
 * the whole list from MainForm.Messages when the window is shown and after ClearOutput has the
 * main form drop its messages. Hovering over a row shows that row's message text as a tooltip.
 */
using FenreVan.Data;
using System;
using System.Windows.Forms;

namespace FenreVan.Designer
{
    public partial class OutputWindow : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        private MainForm mainForm = null;
        private System.Windows.Forms.ToolTip toolTip1 = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// Starts at (-1,-1) so the first move never matches; it is updated only when a tooltip is
        /// shown, so repeated move events at the same point do not show it again.
        /// </summary>
        private System.Drawing.Point LastMousePos = new System.Drawing.Point(-1, -1);

        public OutputWindow(MainForm mf)
        {
            mainForm = mf;

            InitializeComponent();

            lvOutput.MouseMove += new System.Windows.Forms.MouseEventHandler(lvOutput_MouseMove);
            toolTip1.SetToolTip(this.lvOutput, "");
        }

        private void lvOutput_MouseMove(object sender, MouseEventArgs e)
        {
            if (LastMousePos == e.Location)
            {
                return;
            }

            System.Windows.Forms.ListViewItem item = lvOutput.GetItemAt(e.X, e.Y);
            System.Windows.Forms.ListViewHitTestInfo info = this.lvOutput.HitTest(e.X, e.Y);

            if (item != null && info.SubItem != null)
            {
                LastMousePos = e.Location;
                // SubItems[1] is the message column, since SubItems[0] is the item's own empty
                // text under the icon column; the tip appears offset 10,15 from the cursor for
                // 5000 ms.
                toolTip1.Show(item.SubItems[1].Text, info.Item.ListView, e.X + 10, e.Y + 15, 5000);
            }
            else
            {
                toolTip1.SetToolTip(this.lvOutput, "");
            }
        }

        public void SetMessages()
        {
            lvOutput.Items.Clear();

            if (mainForm.Messages != null)
            {
                foreach (OutputMessage om in mainForm.Messages)
                {
                    System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();
                    item.SubItems.Add(om.Message);
                    item.SubItems.Add(om.Time.ToShortTimeString());
                    item.SubItems.Add(om.Url + (String.IsNullOrEmpty(om.Line) ? "" : "[" + om.Line + "]"));
                    item.Tag = om.Type;

                    // The type value is used directly as the index into the small image list,
                    // whose entries are keyed error, info and warn at 0 to 2; larger types get no
                    // icon.
                    if (om.Type <= (short)OutputMessageType.warn)
                    {
                        item.ImageIndex = om.Type;
                    }

                    lvOutput.Items.Add(item);
                }
            }
        }

        public void ClearOutput()
        {
            mainForm.ClearOutputMessages();
            SetMessages();
        }


        private void tsClear_Click(object sender, EventArgs e)
        {
            ClearOutput();
        }

        private void tsClear_Click_1(object sender, EventArgs e)
        {
            ClearOutput();
        }

        private void OutputWindow_Shown(object sender, EventArgs e)
        {
            SetMessages();
        }

        private void lvOutput_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
