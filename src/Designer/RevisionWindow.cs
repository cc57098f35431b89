/*
 * Shows the active project's revisions as a tree, one root per revision with a child per matching
 * change. Two toolbar combo boxes filter by sender and event. LoadRevisions clears and rebuilds
 * the whole tree, and runs on a combo change, the Refresh button and each time the window becomes
 * visible. It looks up the project through MainForm.Current on every call, so the tree stays as it
 * is until one of those triggers.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using FenreVan.Project;

namespace FenreVan.Designer
{
    /// <summary>
    /// Lists the revisions of the active project with their changes, filtered on sender and event
    /// (NA shows all).
    /// </summary>
    public class RevisionWindow : DockContent
    {
        private ToolStripComboBox comboSender;
        private ToolStripComboBox comboEvent;
        private TreeView treeView;

        public RevisionWindow()
        {
            comboSender = new ToolStripComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
            // Items are the enum values themselves, cast back in LoadRevisions. NA comes first so
            // index 0 starts unfiltered.
            comboSender.Items.AddRange(new object[] { RevisionSender.NA, RevisionSender.Project, RevisionSender.Screen, RevisionSender.Component });
            comboSender.SelectedIndex = 0;
            comboEvent = new ToolStripComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
            comboEvent.Items.AddRange(new object[] { RevisionEvent.NA, RevisionEvent.Add, RevisionEvent.Delete, RevisionEvent.Change });
            comboEvent.SelectedIndex = 0;
            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add(comboSender);
            toolStrip.Items.Add(comboEvent);
            toolStrip.Items.Add("Refresh", null, (sender, e) => LoadRevisions());
            treeView = new TreeView() { Dock = DockStyle.Fill };
            Controls.Add(treeView);
            // The tool strip is added after the tree, so it docks first at the top and the filled
            // tree takes the space below.
            Controls.Add(toolStrip);
            Text = "Revisions";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowHint = DockState.DockBottom;
            // These handlers are attached after both SelectedIndex assignments, so setting up the
            // combos triggers no load.
            comboSender.SelectedIndexChanged += (sender, e) => LoadRevisions();
            comboEvent.SelectedIndexChanged += (sender, e) => LoadRevisions();
            // Only showing reloads; hiding leaves the tree as it is.
            VisibleChanged += (sender, e) => { if (Visible) LoadRevisions(); };
        }

        public void LoadRevisions()
        {
            // Clearing first leaves an empty tree when there is no project or revision list.
            treeView.Nodes.Clear();
            CTProject project = MainForm.Current != null ? MainForm.Current.ActiveProject : null;
            if (project == null || project.Revisions == null)
            {
                return;
            }
            RevisionSender sender = (RevisionSender)comboSender.SelectedItem;
            RevisionEvent evt = (RevisionEvent)comboEvent.SelectedItem;
            foreach (CTRevision revision in project.Revisions)
            {
                // A revision for which hasChanges returns false gets no node.
                if (!revision.hasChanges(sender, evt))
                {
                    continue;
                }
                TreeNode node = treeView.Nodes.Add(revision.Version + "  " + revision.Datetime + "  " + revision.User);
                foreach (CTChange change in revision.Changes)
                {
                    // NA works as a wildcard on either axis. Example: sender Screen with event NA
                    // lists every Screen change, whatever its event.
                    if ((sender == RevisionSender.NA || change.Sender == sender) && (evt == RevisionEvent.NA || change.Event == evt))
                    {
                        // The change's Text is appended in parentheses only when it is not empty.
                        node.Nodes.Add(change.Datetime + "  " + change.Event + " " + change.Sender + " " + change.Id + (String.IsNullOrEmpty(change.Text) ? "" : " (" + change.Text + ")"));
                    }
                }
            }
            // Expanded so the changes show without clicking each revision.
            treeView.ExpandAll();
        }
    }
}
