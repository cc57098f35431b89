/*
 * Extension methods that move a tree node one place up or down among its siblings by removing it,
 * reinserting it at the neighbouring index, and selecting it again in its tree view.
 */
using System.Windows.Forms;

namespace FenreVan.Designer
{
    public static class Extensions
    {
        public static void MoveUp(this TreeNode node)
        {
            TreeNode parent = node.Parent;

            // Root nodes have no parent and are left where they are.
            if (parent != null)
            {
                int index = parent.Nodes.IndexOf(node);

                if (index > 0)
                {
                    parent.Nodes.RemoveAt(index);
                    parent.Nodes.Insert(index - 1, node);
                    node.TreeView.SelectedNode = node;
                }
            }
        }

        public static void MoveDown(this TreeNode node)
        {
            TreeNode parent = node.Parent;

            if (parent != null)
            {
                int index = parent.Nodes.IndexOf(node);

                if (index < parent.Nodes.Count - 1)
                {
                    // After removal the list is one shorter, so index + 1 lands after the former
                    // next sibling: a node at 1 in [A,B,C] gives [A,C,B].
                    parent.Nodes.RemoveAt(index);
                    parent.Nodes.Insert(index + 1, node);
                    node.TreeView.SelectedNode = node;
                }
            }
        }
    }
}
