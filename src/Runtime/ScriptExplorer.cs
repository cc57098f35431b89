/*
 * A docked panel lists the current project's screens as a flat tree, ordered by DisplayOrder and
 * leaving out call-info screens and screens the case data marks hidden. Clicking a node asks the
 * main form to go to that screen, and when the main form reports a screen change, the matching
 * node is selected. Load subscribes to the main form's project and screen events, builds the tree
 * and registers the explorer with the main form. FormClosed undoes both, so a closed explorer is
 * neither notified nor referenced.
 */
using System.Windows.Forms;
using FenreVan.Project;
using WeifenLuo.WinFormsUI.Docking;
using System.Linq;

namespace FenreVan.Runtime
{
    public partial class ScriptExplorer : DockContent
    {
        private MainForm mainForm;
        public ScriptExplorer(MainForm mainForm)
        {
            this.mainForm = mainForm;
            InitializeComponent();
        }
        private void ScriptExplorer_Load(object sender, System.EventArgs e)
        {
            this.mainForm.ProjectChangedEvent += new MainForm.ProjectChanged(mainForm_ProjectChangedEvent);
            this.mainForm.ScreenChangedEvent += new MainForm.ScreenChanged(mainForm_ScreenChangedEvent);
            UpdateTree();
            this.mainForm.ScriptExplorer = this;
        }

        private void ScriptExplorer_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.mainForm.ProjectChangedEvent -= mainForm_ProjectChangedEvent;
            this.mainForm.ScreenChangedEvent -= mainForm_ScreenChangedEvent;
            this.mainForm.ScriptExplorer = null;
        }

        private void mainForm_ProjectChangedEvent(CTProject oldProject, CTProject newProject)
        {
            UpdateTree();
        }

        /// <summary>
        /// Only top-level nodes are searched; when no node matches, as with a hidden screen, the
        /// selection stays as it was.
        /// </summary>
        private void mainForm_ScreenChangedEvent(CTScreen oldScreen, CTScreen newScreen)
        {
            foreach (TreeNode nd in this.treeView.Nodes)
            {
                // we presume only one sheet can be selected and if such is found, break
                if (newScreen == (CTScreen)nd.Tag)
                {
                    this.treeView.SelectedNode = nd;
                    break;
                }
            }
        }

        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Nodes whose Tag is not a CTScreen are ignored.
            CTScreen screen = e.Node.Tag as CTScreen;
            if (screen != null)
            {
                mainForm.GoToScreen(screen);
            }
        }

        /// <summary>
        /// Rebuilds the tree from the screens of the current project.
        /// </summary>
        public void UpdateTree()
        {
            // BeginUpdate is matched by EndUpdate both on the early return for a null project and
            // at the end, so painting is not left suspended.
            treeView.BeginUpdate();

            // save the selected node
            CTScreen selectedScreen = (treeView.SelectedNode == null)
                ? null : treeView.SelectedNode.Tag as CTScreen;

            // The selected screen is read first because Clear removes the selected node; the loop
            // below reselects the node holding the same screen.
            treeView.Nodes.Clear();
            if (mainForm.Project == null)
            {
                treeView.EndUpdate();
                return;
            }
            // sheets

            foreach (CTScreen screen in mainForm.Project.Screens.OrderBy(x => x.DisplayOrder))
            {
                if (!screen.IsCallInfoScreen && !mainForm.CaseData.InterviewData.hiddenScreens.Contains(screen.Id))
                {
                    // A missing or empty translated name falls back to the screen Id.
                    string name = mainForm.Project.GetComponentTranslation(screen.Id, "ScreenName", null);
                    if (string.IsNullOrEmpty(name))
                    {
                        name = screen.Id;
                    }

                    TreeNode sheetNode = treeView.Nodes.Add(name);
                    sheetNode.ImageIndex = 0;
                    sheetNode.Tag = screen;

                    // are we the selected node?
                    if (screen == selectedScreen)
                        treeView.SelectedNode = sheetNode;
                }
            }
            treeView.EndUpdate();
        }
    }
}
