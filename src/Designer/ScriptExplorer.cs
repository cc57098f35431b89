/*
 * Shows every open project as a three-level tree: a project at the root (level 0), its screens
 * (level 1) and their components (level 2). Each node's Tag holds the model object, and each model
 * object points back to its node through ExplorerNode. Toolbar buttons, context menus, keys and
 * drag-drop all read the selected node's level and Tag, then call the model or MainForm.Current.
 * Selecting a node makes its project the active project and reloads the property grid, languages,
 * events, variables and reports panels. Drag-drop shares the dragNode and tempDropNode fields
 * across ItemDrag, DragOver and DragDrop, and translations can be exported to a temporary
 * spreadsheet and imported back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using WeifenLuo.WinFormsUI.Docking;
using HtmlAgilityPack;
using FenreVan.Project;
using FenreVan.Project.Components;
using System.Diagnostics;
using System.Globalization;
using OfficeOpenXml;
using System.Reflection;

namespace FenreVan.Designer
{
    public partial class ScriptExplorer : DockContent
    {
        public ScriptExplorer()
        {
            // Must run first: every control field used below is created inside
            // InitializeComponent.
            InitializeComponent();

            // ItemDrag later replaces this size with one that fits the dragged node's label.
            imageListDrag.ColorDepth = ColorDepth.Depth32Bit;
            imageListDrag.ImageSize = new Size(16, 16);
            imageListDrag.TransparentColor = Color.Transparent;

            // ValidateLabelEdit is an event of TreeViewLE that the designer code does not wire, so
            // it is subscribed here.
            treeView.ValidateLabelEdit += new TreeViewLE.ValidateLabelEditEventHandler(this.treeView_ValidateLabelEdit);
        }

        public void AddProject(CTProject project)
        {
            // BeginUpdate and EndUpdate stop the tree from redrawing while all the screen and
            // component nodes are added.
            treeView.BeginUpdate();

            // A trailing "*" marks unsaved changes; ReloadNode builds the same label.
            TreeNode tn = new TreeNode(project.Name + (project.Changed ? "*" : ""));
            tn.ImageIndex = 0;
            tn.Tag = project;
            tn.NodeFont = new Font(this.treeView.Font, FontStyle.Bold);
            tn.ContextMenuStrip = this.contextMenuStripProject;
            treeView.Nodes.Add(tn);
            // This back reference lets CloseProject remove the node and lets FormClosing clear it.
            project.ExplorerNode = tn;
            // Runs before the screens are added because AddScreen reads IsDefaultCallInfo to put
            // "(Default)" on a label.
            project.CheckDefaultCallInfo();
            // Screens are added in DisplayOrder, which MoveScreenUp and MoveScreenDown keep equal
            // to each node's index.
            foreach (CTScreen s in project.Screens.OrderBy(s => s.DisplayOrder))
            {
                AddScreen(tn, s);
            }

            tn.Expand();
            treeView.EndUpdate();
            // Each AddScreen call selects its new node, so the selection is moved back to the
            // project node once the loop is done.
            treeView.SelectedNode = tn;

            setToolBarButtons();
        }

        public void CloseProject(CTProject project)
        {
            // ExplorerNode is null after this window has closed, because FormClosing clears it for
            // every project. Only the node is removed; the model is left alone.
            if (project.ExplorerNode != null) project.ExplorerNode.Remove();
        }

        public void SelectNode(TreeNode node)
        {
            if (node != null) treeView.SelectedNode = node;
        }

        public string GetSelectedComponentId()
        {
            string id = "";
            TreeNode tn = treeView.SelectedNode;
            // Only level-2 nodes are components. Any other selection, or none, gives an empty
            // string rather than null.
            if (tn != null && tn.Level == 2)
            {
                id = ((CTComponent)tn.Tag).Id;
            }

            return id;
        }

        public CTComponent GetSelectedComponent()
        {
            // Unlike GetSelectedComponentId, this returns null when the selection is not a
            // component.
            CTComponent c = null;
            TreeNode tn = treeView.SelectedNode;
            if (tn != null && tn.Level == 2)
            {
                c = (CTComponent)tn.Tag;
            }

            return c;
        }
        
        public bool HasNodes()
        {
            return treeView.Nodes.Count > 0;
        }

        public bool HasNode(TreeNode nodeSearch)
        {
            bool found = false;
            // Compares references through the three levels the tree has. Once a match is found,
            // the inner scans are skipped, but the outer loop still runs to the end.
            foreach (TreeNode nodeProject in treeView.Nodes)
            {
                if (nodeProject == nodeSearch) found = true;
                if (!found)
                {
                    foreach (TreeNode nodeScreen in nodeProject.Nodes)
                    {
                        if (nodeScreen == nodeSearch) found = true;
                        if (!found)
                        {
                            foreach (var nodeComponent in nodeScreen.Nodes)
                            {
                                if ((TreeNode)nodeComponent == nodeSearch) found = true;
                            }
                        }
                    }
                }
            }

            return found;
        }

        public TreeNode GetActiveProject()
        {
            TreeNode tn = treeView.SelectedNode;
            // With nothing selected, the first project in the tree is used. The result is null
            // only when the tree is empty.
            if (tn == null && treeView.Nodes.Count > 0) tn = treeView.Nodes[0];
            while (tn != null && tn.Parent != null) tn = tn.Parent; // go to root node

            return tn;
        }

        public void SetSelectedScreen(CTScreen screen)
        {
            treeView.SelectedNode = screen.ExplorerNode;
        }

        public void AddScreen(TreeNode nodeProject, CTScreen screen)
        {
            // The "(Default)" suffix is only the starting text; SetExplorerNodeText below may
            // rewrite it.
            TreeNode nodeScreen = new TreeNode(screen.IsDefaultCallInfo ? screen.Id + " (Default)" : screen.Id);
            // Index 2 is the call information icon and 1 the normal screen icon, matching the
            // image list keys callinfo.png and screen.png.
            nodeScreen.ImageIndex = screen.IsCallInfoScreen ? 2 : 1;
            nodeScreen.SelectedImageIndex = screen.IsCallInfoScreen ? 2 : 1;
            nodeScreen.Tag = screen;
            nodeScreen.ContextMenuStrip = this.contextMenuStripScreen;
            nodeProject.Nodes.Add(nodeScreen);
            // Changing SelectedNode raises AfterSelect, so the side panels switch to the new
            // screen.
            treeView.SelectedNode = nodeScreen;
            screen.ExplorerNode = nodeScreen;
            // Called only after ExplorerNode points at this node.
            screen.SetExplorerNodeText(null);

            // Component nodes are added under the screen node just created.
            addComponents(nodeScreen);
        }

        private void addComponents(TreeNode nodeScreen)
        {
            // A null node is ignored. Existing children are not cleared first, so callers that
            // rebuild a screen clear its nodes before calling this.
            if (nodeScreen != null)
            {
                var comps = ((CTScreen)nodeScreen.Tag).Components;
                // Adds one child per component, in the order of Components, and links each
                // component to its node through ExplorerNode.
                foreach (var comp in comps)
                {
                    TreeNode nodeComponent;
                    nodeComponent = new TreeNode(comp.Id);
                    nodeComponent.ImageIndex = comp.ExplorerImageIndex;
                    nodeComponent.SelectedImageIndex = comp.ExplorerImageIndex;
                    nodeComponent.Tag = comp;
                    nodeComponent.ContextMenuStrip = this.contextMenuStripComponent;
                    nodeScreen.Nodes.Add(nodeComponent);
                    comp.ExplorerNode = nodeComponent;
                }
            }
        }

        public void DuplicateScreen(CTScreen screen)
        {
            // Duplicates the screen; the copy is not placed in the tree until AddScreen below.
            CTScreen screenNew = screen.Duplicate(null);
            // The project comes from the tree's active root node, not from screen.Parent.
            CTProject project = GetActiveProject().Tag as CTProject;
            // Collects every translation stored for the source screen's Id, so each one can be
            // stored again under the new screen's Id.
            CTTranslation[] translations = screen.Parent.Translations.Where(t => t.Screen == screen.Id)?.ToList()?.ToArray();
            if (translations != null)
            {
                foreach (CTTranslation translation in translations)
                {
                    // Single requires exactly one language with this Id and throws otherwise.
                    CTLanguage language = project.Languages.Single(l => l.Id == translation.Language);
                    if (language != null) project.SetComponentTranslation(screenNew.Id, translation.Selector, translation.Val, translation.Language);
                }
            }

            AddScreen(GetActiveProject(), screenNew);
            // Subscribes the project's handler so later edits to the copy reach the project, then
            // marks the project as unsaved.
            screenNew.PropertyChanged += new PropertyChangedEventHandler(screenNew.Parent.scr_PropertyChanged);
            screenNew.Parent.Changed = true;
        }

        public void DuplicateComponent(CTComponent comp)
        {
            CTComponent newComponent = comp.Duplicate("", true, null);
            // Opens the parent screen's window with OpenScreen, so ScreenWindow is not null when
            // InsertComponent is called.
            MainForm.Current.OpenScreen(comp.Parent, 0);
            comp.Parent.ScreenWindow.InsertComponent(newComponent, false);
        }

        public void NewScreen()
        {
            // With no active project there is no master page to build from, so nothing happens.
            if (MainForm.Current.ActiveProject == null) return;

            CTScreen screenNew = new CTScreen();
            screenNew.Parent = MainForm.Current.ActiveProject;
            // The new screen is added to the active project's Screens before its HTML and
            // translation are set up.
            screenNew.SetExtensions(true);
            MainForm.Current.ActiveProject.Screens.Add(screenNew);

            HtmlAgilityPack.HtmlDocument html = new HtmlAgilityPack.HtmlDocument();
            // The screen's starting HTML is the project's master page, read from
            // MasterPage/MasterPage.html under the project's TempFolder.
            html.LoadHtml(File.ReadAllText(Path.Combine(MainForm.Current.ActiveProject.TempFolder, "MasterPage/MasterPage.html")));
            // The master page must contain a body element. Its id attribute is set to the new
            // screen's Id.
            html.DocumentNode.SelectSingleNode("//body").SetAttributeValue("id", screenNew.Id);
            screenNew.Html = html.DocumentNode.OuterHtml;

            // Adds an empty ScreenName translation in the active language only.
            screenNew.Parent.Translations.Add(new CTTranslation() { Screen = screenNew.Id, Language = screenNew.Parent.ActiveLanguage, Selector = "ScreenName", Val = "" });
            // The screen goes into MainForm.Current.ActiveProject, while its node goes under
            // GetActiveProject(). AfterSelect normally keeps these two the same project.
            AddScreen(GetActiveProject(), screenNew);
            screenNew.PropertyChanged += new PropertyChangedEventHandler(screenNew.Parent.scr_PropertyChanged);
            screenNew.Parent.Changed = true;
            // Opens the new screen's window, after its node has been added and selected.
            MainForm.Current.OpenScreen(screenNew, 0);
        }

        /// <summary>
        /// Removes the model object behind a node. A project is closed after the user answers Yes.
        /// A screen has its window closed and is removed from Screens and the tree. A component is deleted
        /// through its parent screen node's screen.
        /// </summary>
        public void DeleteNode(TreeNode node)
        {
            // A project is closed only when the user answers Yes; answering No changes nothing.
            if (node.Tag is CTProject)
            {
                if (MessageBox.Show("Do you want to close this project?", "Close Project", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    MainForm.Current.CloseProject((CTProject)node.Tag);
                }
            }

            // The checks are separate ifs, but a Tag has only one of the three types, so only one
            // branch runs.
            if (node.Tag is CTScreen)
            {
                // The screen's window is closed before the screen is removed from its project.
                if ((node.Tag as CTScreen).ScreenWindow != null) (node.Tag as CTScreen).ScreenWindow.Close();
                ((CTProject)node.Parent.Tag).Screens.Remove((CTScreen)node.Tag);
                node.Remove();
                // Mono raises no AfterSelect when the selected node goes.
                MainForm.Current.LoadPropertygrid(treeView.SelectedNode == node ? null : treeView.SelectedNode?.Tag);
            }

            if (node.Tag is CTComponent)
            {
                // Only the model is changed here; removing the node is left to the screen's
                // DeleteComponent or to the caller.
                if ((CTComponent)node.Tag != null) ((CTScreen)node.Parent.Tag).DeleteComponent((CTComponent)node.Tag);
            }
        }

        public void MoveScreenUp()
        {
            TreeNode tn = treeView.SelectedNode;
            // Only screens can be reordered. Project and component selections are ignored.
            if (tn != null && tn.Level == 1)
            {
                tn.MoveUp();
                // After the move, every sibling's DisplayOrder is set to its node index. Example:
                // screens A, B, C with C moved up end as A=0, C=1, B=2, so the tree order becomes
                // the saved order.
                foreach (TreeNode node in tn.Parent.Nodes) ((CTScreen)node.Tag).DisplayOrder = node.Index;
                ((CTScreen)tn.Tag).Parent.Changed = true;
            }
        }

        public void MoveScreenDown()
        {
            TreeNode tn = treeView.SelectedNode;
            if (tn != null && tn.Level == 1)
            {
                tn.MoveDown();
                foreach (TreeNode node in tn.Parent.Nodes) ((CTScreen)node.Tag).DisplayOrder = node.Index;
                ((CTScreen)tn.Tag).Parent.Changed = true;
            }
        }

        public void ReloadNode(TreeNode node)
        {
            if (node != null)
            {
                // Layout and drawing are both suspended for the rebuild and resumed together at
                // the end.
                treeView.SuspendLayout();
                treeView.BeginUpdate();

                if (node.Tag is CTProject)
                {
                    // A project is rebuilt from scratch. Since AddScreen selects each new node,
                    // the selection ends on the last screen.
                    node.Nodes.Clear();
                    CTProject project = (CTProject)node.Tag;
                    node.Text = project.Name + (project.Changed ? "*" : "");
                    foreach (CTScreen s in project.Screens.OrderBy(s => s.DisplayOrder))
                    {
                        AddScreen(node, s);
                    }
                }

                if (node.Tag is CTScreen)
                {
                    CTScreen scr = (CTScreen)node.Tag;
                    scr.SetExplorerNodeText(null);
                    if (scr.ScreenWindow != null) scr.ScreenWindow.Text = scr.Id + (scr.Modified ? "*" : "");
                    // Records the selected component's Id and position before its nodes are
                    // cleared, so the selection can be restored afterwards.
                    int selectedIndex = -1;
                    string componentId = "";
                    int index = 0;
                    foreach (TreeNode comp in node.Nodes)
                    {
                        if (comp.IsSelected)
                        {
                            selectedIndex = index;
                            // A null Id is stored as "", so the Id match below fails and the
                            // position fallback is used instead.
                            componentId = ((CTComponent)comp.Tag).Id == null ? "" : ((CTComponent)comp.Tag).Id;
                        }
                        index++;
                    }
                    // Clears the screen's component nodes and rebuilds them from the current
                    // Components.
                    node.Nodes.Clear();
                    addComponents(node);

                    TreeNode selectedNode = null;
                    foreach (TreeNode n in node.Nodes)
                    {
                        // Matches by Id first, so a selected component keeps its selection even if
                        // its position changes.
                        if (((CTComponent)n.Tag).Id == componentId) selectedNode = n;
                    }

                    // If the Id is gone, the old position is used, limited to the last node.
                    // Example: A, B, C with C selected (index 2) and C deleted leaves A, B, and
                    // index 2 is clamped to 1, so B is selected. If the screen node itself was
                    // selected, selectedIndex stays -1 and nothing is reselected.
                    if ((selectedNode == null) && (selectedIndex > -1))
                    {
                        if (selectedIndex >= node.Nodes.Count) selectedIndex = node.Nodes.Count - 1;
                        if (node.Nodes.Count > 0) selectedNode = node.Nodes[selectedIndex];
                    }

                    if (selectedNode != null) treeView.SelectedNode = selectedNode;
                }

                if (node.Tag is CTComponent)
                {
                    CTComponent comp = (CTComponent)node.Tag;
                    // A component node's label is just its Id.
                    node.Text = comp.Id;
                }

                treeView.EndUpdate();
                treeView.ResumeLayout();
            }
        }

        private void treeView_ValidateLabelEdit(object sender, ValidateLabelEditEventArgs e)
        {
            // Rejects labels that are empty or only whitespace, keeping the old text.
            if (e.Label.Trim() == "")
            {
                MessageBox.Show("The tree node label cannot be empty", "Label Edit Error",
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The project is found by climbing from the selected node to its root.
            TreeNode tn = e.Node;
            while (tn.Parent != null) tn = tn.Parent; // go to root node

            CTProject project = tn.Tag as CTProject;
            if (project != null) MainForm.Current.ActiveProject = project;
            // Reads treeView.SelectedNode rather than e.Node for the level checks and the Tag.
            if (treeView.SelectedNode.Level == 0)
            {
                project.SetAvailableStartScreens();
                MainForm.Current.LoadLanguages(project);
                MainForm.Current.LoadEventsWindow();
            }

            if (treeView.SelectedNode.Level == 1)
            {
                CTScreen scr = (CTScreen)treeView.SelectedNode.Tag;
                scr.SetAvailableCallInfoScreens();
                scr.SetAvailableZoomOptions();
                MainForm.Current.LoadLanguages(scr);
                MainForm.Current.LoadEventsWindow(scr);
            }

            if (treeView.SelectedNode.Level == 2)
            {
                CTComponent comp = (CTComponent)treeView.SelectedNode.Tag;
                // A component is highlighted in its screen's browser only when that screen's
                // window is open.
                if (comp.Parent.ScreenWindow != null) comp.Parent.ScreenWindow.SelectComponentInBrowser(comp);
                if (comp is CTCalendar) ((CTCalendar)comp).SetAvailableCalendarTypes();
                MainForm.Current.LoadLanguages(comp.Parent);
            }
            else
            {
                // For any selection that is not a component, the highlight in the last selected
                // screen's window is removed.
                if (MainForm.Current.LastSelectedScreen != null)
                {
                    if (MainForm.Current.LastSelectedScreen.ScreenWindow != null)
                    {
                        MainForm.Current.LastSelectedScreen.ScreenWindow.RemoveSelectInBrowser();
                    }
                }
            }

            // The property grid always shows the selected object; variables and reports always
            // show its project.
            MainForm.Current.LoadPropertygrid(treeView.SelectedNode.Tag);
            MainForm.Current.LoadVariables(project);
            MainForm.Current.LoadReports(project);
        }

        private void treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // BeforeLabelEdit reads this time to cancel a rename that the double-click itself
            // would start.
            LastDoubleClick = DateTime.Now.Ticks;
            if (treeView.SelectedNode != null)
            {
                if (treeView.SelectedNode.Tag is CTScreen)
                {
                    MainForm.Current.OpenScreen((CTScreen)treeView.SelectedNode.Tag, 0);
                }

                if (treeView.SelectedNode.Tag is CTComponent)
                {
                    CTComponent comp = (CTComponent)treeView.SelectedNode.Tag;
                    // Opens the screen window if needed, then activates it and highlights the
                    // component.
                    if (comp.Parent.ScreenWindow == null) MainForm.Current.OpenScreen(comp.Parent, 0);
                    if (comp.Parent.ScreenWindow != null)
                    {
                        comp.Parent.ScreenWindow.Activate();
                        comp.Parent.ScreenWindow.SelectComponentInBrowser(comp);
                    }
                }
            }
        }

        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Selects the node under a right-click, so the menu handlers that act on
                // SelectedNode work on the clicked node.
                treeView.SelectedNode = e.Node;
            }
        }

        private void treeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (treeView.SelectedNode != null)
            {
                switch (e.KeyCode)
                {
                    // Delete asks first for a project; screens and components are removed without
                    // asking.
                    case Keys.Delete:
                        DeleteNode(treeView.SelectedNode);
                        break;
                    case Keys.Enter:
                    // Enter and F2 start a rename, which BeforeLabelEdit and AfterLabelEdit
                    // handle.
                    case Keys.F2:
                        treeView.BeginEdit();
                        break;
                    case Keys.Space:
                        treeView.SelectedNode.Toggle();
                        break;
                }
            }
        }

        public void setToolBarButtons()
        {
            // Enables buttons only by whether a project is active, not by the selected node's
            // level. The handlers check the level themselves.
            bool isProjectLoaded = MainForm.Current.ActiveProject != null;
            toolBarButtonStartStop.Enabled = isProjectLoaded;
            toolBarButtonNewScreen.Enabled = isProjectLoaded;
            toolBarButtonDelete.Enabled = isProjectLoaded;
            toolBarButtonDuplicate.Enabled = isProjectLoaded;
            toolBarButtonMoveUp.Enabled = isProjectLoaded;
            toolBarButtonMoveDown.Enabled = isProjectLoaded;
            toolStripDropDownButtonSwitchLanguage.Enabled = isProjectLoaded;
        }

        private void toolBarButtonStartStop_Click(object sender, EventArgs e)
        {
            this.Focus();
            MainForm.Current.TestActiveProject();
        }

        private void toolBarButtonNewScreen_Click(object sender, EventArgs e)
        {
            NewScreen();
        }

        private void toolBarButtonDelete_Click(object sender, EventArgs e)
        {
            // Passes any level to DeleteNode, so for a project this becomes the close prompt.
            TreeNode tn = treeView.SelectedNode;
            if (tn != null)
            {
                DeleteNode(tn);
            }
        }

        private void toolBarButtonDuplicate_Click(object sender, EventArgs e)
        {
            TreeNode tn = treeView.SelectedNode;
            if (tn != null)
            {
                // Level 1 duplicates a screen and level 2 a component. A selected project does
                // nothing.
                if (tn.Level == 1)
                {
                    DuplicateScreen((CTScreen)tn.Tag);
                }
                else if (tn.Level == 2)
                {
                    DuplicateComponent((CTComponent)tn.Tag);
                }
            }
        }

        private void toolBarButtonMoveUp_Click(object sender, EventArgs e)
        {
            MoveScreenUp();
        }

        private void toolBarButtonMoveDown_Click(object sender, EventArgs e)
        {
            MoveScreenDown();
        }

        private void toolStripDropDownButtonSwitchLanguage_DropDownOpening(object sender, EventArgs e)
        {
            ToolStripDropDownButton tsddbtn = (ToolStripDropDownButton)sender;
            // The menu is rebuilt each time it opens, so it follows the project's current
            // languages.
            tsddbtn.DropDownItems.Clear();

            if (MainForm.Current.ActiveProject != null)
            {
                string active = MainForm.Current.ActiveProject.ActiveLanguage;
                // With no active language set, the first language is shown as checked.
                if (string.IsNullOrEmpty(active) && MainForm.Current.ActiveProject.Languages.Count > 0) active = MainForm.Current.ActiveProject.Languages[0].Id;
                foreach (CTLanguage language in MainForm.Current.ActiveProject.Languages)
                {
                    CultureInfo ci = CultureInfo.GetCultureInfo(language.Id);
                    if (ci != null)
                    {
                        ToolStripMenuItem tsmi = new ToolStripMenuItem(ci.DisplayName);
                        // The culture name in Tag is what DropDownItemClicked makes the active
                        // language.
                        tsmi.Tag = ci.Name;
                        if (String.Equals(ci.Name, active)) tsmi.Checked = true;
                        tsddbtn.DropDownItems.Add(tsmi);
                    }
                }
            }
        }

        private void toolStripDropDownButtonSwitchLanguage_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string language = e.ClickedItem.Tag as string;
            if (MainForm.Current.ActiveProject != null)
            {
                // Sets the active language, reloads the browser of every open ScreenWindow, and
                // refreshes every screen's label.
                MainForm.Current.ActiveProject.ActiveLanguage = language;
                foreach (System.Windows.Forms.Form xForm in System.Windows.Forms.Application.OpenForms)
                {
                    if(xForm is ScreenWindow)
                    {
                        (xForm as ScreenWindow).LoadBrowser();
                    }
                }

                foreach (CTScreen scr in MainForm.Current.ActiveProject.Screens)
                {
                    scr.SetExplorerNodeText(null);
                }
            }
        }

        private void saveProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainForm.Current.SaveProject(MainForm.Current.ActiveProject, false, false);
        }

        private void closeProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainForm.Current.CloseProject(MainForm.Current.ActiveProject);
        }

        private void editMasterpageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MasterpageEditor editor = new MasterpageEditor();
            editor.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            editor.Dispose();
        }

        private void exportTranslationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new GUID names the file, so each export writes a new file in the temp folder.
            FileInfo excelFileInfo = new FileInfo(Path.GetTempPath() + System.Guid.NewGuid().ToString() + ".xlsx");
            using (ExcelPackage excelPackage = new ExcelPackage(excelFileInfo))
            {
                ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets.Add("Translations");

                // write header
                int column = 3;
                // Row 1 holds the language Ids from column 3 on, in project order; columns 1 and 2
                // of each data row hold screen and selector.
                List<string> languages = MainForm.Current.ActiveProject.Languages.Select(l => l.Id).ToList();
                foreach (CTLanguage language in MainForm.Current.ActiveProject.Languages)
                {
                    excelWorksheet.Cells[1, column].Value = language.Id;
                    column++;
                }

                int rowIndex = 2;
                // write lines
                foreach (CTScreen screen in MainForm.Current.ActiveProject.Screens)
                {
                    foreach (var transline in MainForm.Current.ActiveProject.GetTranslations(screen.Id))
                    {
                        excelWorksheet.Cells[rowIndex, 1].Value = transline.Screen;
                        excelWorksheet.Cells[rowIndex, 2].Value = transline.Selector;

                        // Each value goes under its own language's header; one in a language
                        // without a column (written while the project had none) is left out.
                        foreach(CTTranslation translation in transline.Translations)
                        {
                            // Example: with languages en-US and de-DE, de-DE gives IndexOf 1, so
                            // column 4. An unknown language gives -1, so column 2, which fails the
                            // test below.
                            int columnIndex = languages.IndexOf(translation.Language) + 3;
                            if (columnIndex >= 3)
                                excelWorksheet.Cells[rowIndex, columnIndex].Value = translation.Val;
                        }
                        rowIndex++;
                    }
                }

                // The workbook is saved when the using block ends, before the file is opened.
                excelPackage.Save();
            }

            // Starts the file by name so the system's handler for .xlsx files opens it. If none
            // starts, a Win32Exception shows the file path.
            Process myProcess = new Process();
            myProcess.StartInfo.FileName = excelFileInfo.FullName;
            myProcess.EnableRaisingEvents = false;
            try { myProcess.Start(); } catch (Win32Exception ex) { MessageBox.Show(excelFileInfo.FullName, ex.Message); }
        }

        private void importTranslationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Excel Files|*.xlsx";
            dialog.Title = "Select an Excel File";
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(dialog.FileName)))
                {
                    ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets[1];

                    // read header
                    List<string> languages = new List<string>();
                    // Languages come from the sheet's header, not from the project: row 1, from
                    // column 3 to the last used column.
                    for (int column = 3; column <= excelWorksheet.Dimension.End.Column; column++)
                    {
                        languages.Add((string)excelWorksheet.Cells[1, column].Value);
                    }

                    // read lines
                    for (int row = 2; row <= excelWorksheet.Dimension.End.Row; row++)
                    {
                        // Every row from 2 on gives a screen Id in column 1 and a selector in
                        // column 2.
                        string screen = (string)excelWorksheet.Cells[row, 1].Value;
                        string selector = (string)excelWorksheet.Cells[row, 2].Value;

                        for (int column = 3; column <= excelWorksheet.Dimension.End.Column; column++)
                        {
                            // Column 3 maps to languages[0]. Example: header en-US, de-DE and a
                            // row "Home", "ScreenName", "Start", "Anfang" gives "Start" for en-US
                            // and "Anfang" for de-DE.
                            string language = languages[column - 3];
                            // Only translations already in the project are updated; a screen,
                            // selector and language with no match gives null and the cell is
                            // skipped.
                            CTTranslation translation = MainForm.Current.ActiveProject.Translations.Where(t => t.Screen == screen && t.Selector == selector && t.Language == language).SingleOrDefault();
                            if (translation != null)
                            {
                                // An empty cell sets Val to null.
                                translation.Val = ((string)excelWorksheet.Cells[row, column].Value);
                            }
                        }
                    }
                }
            }
        }

        private void duplicateScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode tn = treeView.SelectedNode;
            if (tn != null)
            {
                // Acts only when the selected node is a screen.
                if (tn.Level == 1) DuplicateScreen((CTScreen)tn.Tag);
            }
        }

        private void deleteScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode tn = treeView.SelectedNode;
            if (tn != null)
            {
                DeleteNode(tn);
            }
        }

        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MoveScreenUp();
        }

        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MoveScreenDown();
        }

        private void duplicateComponentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode tn = treeView.SelectedNode;
            if (tn != null)
            {
                if (tn.Level == 2) DuplicateComponent((CTComponent)tn.Tag);
            }
        }

        private void deleteComponentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode tn = treeView.SelectedNode;
            if (tn != null)
            {
                DeleteNode(tn);
            }
        }

        private void setAsCallInfoDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode tn = treeView.SelectedNode;
            // Sets the selected screen as the default call information screen. The menu item is
            // enabled only for call information screens by contextMenuStripScreen_Opening.
            if (tn.Level == 1)
            {
                ((CTScreen)tn.Tag).IsDefaultCallInfo = true;
            }
        }

        /// <summary>
        /// The toggle text follows the screen's kind. Setting the default is offered only for call
        /// information screens. The menu is for the screen under the mouse, else the selected one;
        /// under Mono it opens before a right-click selects the node, and with none selected.
        /// </summary>
        private void contextMenuStripScreen_Opening(object sender, CancelEventArgs e)
        {
            // Converts the mouse position from screen to tree coordinates to find the node under
            // the cursor.
            TreeNode treeNode = treeView.GetNodeAt(treeView.PointToClient(Control.MousePosition));
            // Falls back to the selection when the node under the mouse is not a screen.
            if (treeNode?.Level != 1) treeNode = treeView.SelectedNode;
            if (treeNode?.Level == 1)
            {
                treeView.SelectedNode = treeNode;
                CTScreen scr = (CTScreen)treeNode.Tag;
                changeToCallInformationScreenToolStripMenuItem.Text = scr.IsCallInfoScreen ? "Convert to normal screen" : "Convert to Call Information screen";
                setAsCallInfoDefaultToolStripMenuItem.Enabled = scr.IsCallInfoScreen;
            }
        }

        private void addScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewScreen();
        }

        private void changeToCallInformationScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode tn = treeView.SelectedNode;
            if (tn.Level == 1)
            {
                CTScreen scr = (CTScreen)tn.Tag;
                // Turning a call information screen back into a normal screen is checked first;
                // turning a normal screen into a call information screen is not.
                if (scr.IsCallInfoScreen)
                {
                    // check if this screen is referenced in others, cannot be undone
                    CTProject proj = scr.Parent;
                    if (proj != null)
                    {
                        bool isReferenced = false;
                        string screens = "";
                        foreach (CTScreen item in proj.Screens)
                        {
                            // Collects every other screen whose CallInfoScreen names this one.
                            // Example: two users give the list "Home, Order".
                            if ((item.Id != scr.Id) && (item.CallInfoScreen == scr.Id))
                            {
                                isReferenced = true;
                                screens += (screens == "" ? "" : ", ") + item.Id;
                            }
                        }

                        // While any reference remains, the screen is left unchanged. If the screen
                        // has no Parent, nothing happens.
                        if (isReferenced)
                        {
                            MessageBox.Show("This Call Information screen is still used in " + screens + "\nPlease remove all references first.", "Screen settings", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        else
                        {
                            scr.IsCallInfoScreen = !scr.IsCallInfoScreen;
                            // After the switch, the screen's call information options are rebuilt
                            // and the property grid reloaded.
                            scr.SetAvailableCallInfoScreens();
                            MainForm.Current.LoadPropertygrid(scr);
                        }
                    }
                }
                else
                {
                    scr.IsCallInfoScreen = !scr.IsCallInfoScreen;
                    scr.SetAvailableCallInfoScreens();
                    MainForm.Current.LoadPropertygrid(scr);
                }
            }
        }

        private void ScriptExplorer_Load(object sender, EventArgs e)
        {
            // CheckOpenProjects runs before the buttons are set, so the buttons reflect whether a
            // project is active.
            MainForm.Current.CheckOpenProjects();
            setToolBarButtons();
        }

        #region Drag-Drop

        /// <summary>
        /// Set in ItemDrag, read by DragOver and DragDrop, and cleared when the drag ends. Null in
        /// DragOver means the drag began outside this tree.
        /// </summary>
        private TreeNode dragNode = null;

        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The dragged node is selected. Only screens (level 1) and components (level 2) start
            // a drag; projects do not.
            dragNode = (TreeNode)e.Item;
            treeView.SelectedNode = dragNode;

            if (dragNode.Level == 1 || dragNode.Level == 2)
            {
                // Set the drag node and initiate the DragDrop
                imageListDrag.Images.Clear();
                // The drag image is as wide as the node's label plus one indent, leaving room for
                // the icon drawn at the left.
                imageListDrag.ImageSize = new Size(dragNode.Bounds.Size.Width + treeView.Indent, dragNode.Bounds.Height);
                Bitmap bitmap = new Bitmap(dragNode.Bounds.Width + treeView.Indent, dragNode.Bounds.Height);
                using (Graphics gfx = Graphics.FromImage(bitmap))
                using (SolidBrush brush = new SolidBrush(treeView.ForeColor))
                {
                    // Always draws image 0 of the image list as the icon, whatever the node type,
                    // then the text at x = Indent.
                    gfx.DrawImage(imageList.Images[0], 0, 0);
                    gfx.DrawString(dragNode.Text, treeView.Font, brush, treeView.Indent, 1.0f);
                }
                imageListDrag.Images.Add(bitmap);

                // Get the mouse position relative to dragNode bounds and set the image list drag hotspot. 
                Point cp = treeView.PointToClient(Control.MousePosition);

                // Sets the hotspot so the image keeps its offset from the cursor. Example: node
                // left 40, cursor x 55, indent 19 gives x = 55 + 19 - 40 = 34.
                int x = cp.X + treeView.Indent - dragNode.Bounds.Left;
                int y = cp.Y - dragNode.Bounds.Top;

                // The drag starts only if DragHelper.ImageList_BeginDrag succeeds. The drag data
                // is the bitmap; the handlers find the node through dragNode.
                if (DragHelper.ImageList_BeginDrag(imageListDrag.Handle, 0, x, y))
                {
                    // DoDragDrop returns only when the drag is over, so EndDrag and the cleanup
                    // below run afterwards.
                    treeView.DoDragDrop(bitmap, DragDropEffects.Copy | DragDropEffects.Move);
                    DragHelper.ImageList_EndDrag();
                }
                // The drag has ended, dropped, ignored or cancelled: a later drag from outside the
                // tree must not act on this node.
                dragNode = null;
                // The bitmap is disposed once the drag is over.
                bitmap.Dispose();
            }
        }

        private void treeView_DragEnter(object sender, DragEventArgs e)
        {
            // Converts the screen point to form coordinates, then subtracts the tree's position to
            // get coordinates relative to the tree.
            Point formP = this.PointToClient(new Point(e.X, e.Y));
            DragHelper.ImageList_DragEnter(treeView.Handle, formP.X - treeView.Left, formP.Y - treeView.Top);
        }

        private void treeView_DragDrop(object sender, DragEventArgs e)
        {
            bool copyNew = false;

            // Unlock updates while we're dragging
            DragHelper.ImageList_DragLeave(treeView.Handle);

            // Get the node at the current mouse pointer location.
            TreeNode targetNode = treeView.GetNodeAt(treeView.PointToClient(new Point(e.X, e.Y)));

            TreeNode dropNode = null;
            // Finds the drop container from what is dragged. A screen goes to the project of
            // whatever node is under the cursor; a component goes to the screen under the cursor
            // or the screen holding the component under it.
            if (dragNode.Tag is CTScreen)
            {
                if (targetNode.Tag is CTProject)
                    dropNode = targetNode;
                else if (targetNode.Tag is CTScreen)
                    dropNode = targetNode.Parent;
                else if (targetNode.Tag is CTComponent)
                    dropNode = targetNode.Parent.Parent;
            }
            else if (dragNode.Tag is CTComponent)
            {
                if (targetNode.Tag is CTScreen)
                    dropNode = targetNode;
                else if (targetNode.Tag is CTComponent)
                    dropNode = targetNode.Parent;
            }

            // A component over a project has no container, so the drop is ignored.
            if (dropNode == null) return;
            // Dropping onto the dragged node itself, or onto its own container, is ignored.
            if (dragNode == targetNode || dragNode == dropNode) return;
            targetNode = dropNode;

            // Ctrl is read at the moment of the drop: held means copy, released means move.
            bool ControlKey = (ModifierKeys & Keys.Control) != 0;

            // check if dragNode and dropNode are same project
            if (dragNode.Tag is CTScreen && ((CTScreen)dragNode.Tag).Parent.TempFolder == ((CTProject)targetNode.Tag).TempFolder)
                copyNew = true;

            // A component stays within its own container only if the screen Ids match and the two
            // projects have the same TempFolder.
            if (dragNode.Tag is CTComponent && 
                ((CTComponent)dragNode.Tag).Parent.Id == ((CTScreen)targetNode.Tag).Id &&
                ((CTComponent)dragNode.Tag).Parent.Parent.TempFolder == ((CTScreen)targetNode.Tag).Parent.TempFolder)
                copyNew = true;

            // Within the same container, a drop without Ctrl does nothing; screens are reordered
            // with Move Up and Move Down instead. Any other drop duplicates the item into the
            // target, and without Ctrl it also deletes the source.
            if (!copyNew || ControlKey)
            {
                // when target is screen
                if (targetNode.Level == 1)
                {
                    // Here the drag is a component and the target a screen; the copy is given the
                    // target screen as Parent.
                    CTComponent c = (CTComponent)dragNode.Tag;
                    CTScreen s = (CTScreen)targetNode.Tag;
                    CTComponent comp = c.Duplicate("", true, s);
                    comp.Parent = s;

                    // Opens the target screen's window so ScreenWindow is not null for
                    // InsertComponent.
                    MainForm.Current.OpenScreen(s,0);
                    s.ScreenWindow.InsertComponent(comp, false);

                    if (!ControlKey)
                    {
                        // DeleteNode removes the component from its source screen, and the node is
                        // then taken out of the tree.
                        DeleteNode(dragNode);
                        if (dragNode.Parent == null)
                            this.treeView.Nodes.Remove(dragNode);
                        else
                            dragNode.Parent.Nodes.Remove(dragNode);
                    }
                }

                // when target is project
                if (targetNode.Level == 0)
                {
                    CTProject p = (CTProject)targetNode.Tag;
                    CTScreen sOld = (CTScreen)dragNode.Tag;
                    // Here the drag is a screen and the target a project; the copy is made for
                    // project p and added under its node.
                    CTScreen sNew = sOld.Duplicate(p);
                    AddScreen(targetNode, sNew);

                    // copy translations
                    CTTranslation[] translations = sOld.Parent.Translations.Where(t => t.Screen == sOld.Id)?.ToList()?.ToArray();
                    if (translations != null)
                    {
                        foreach (CTTranslation translation in translations)
                        {
                            // A language the target project lacks gives null, and that text is
                            // not copied.
                            CTLanguage language = p.Languages.SingleOrDefault(l => l.Id == translation.Language);
                            if (language != null) p.SetComponentTranslation(sNew.Id, translation.Selector, translation.Val, translation.Language);
                        }
                    }

                    // The copy's changes are wired to its project, which is then marked as
                    // unsaved.
                    sNew.PropertyChanged += new PropertyChangedEventHandler(sNew.Parent.scr_PropertyChanged);
                    sNew.Parent.Changed = true;

                    if (!ControlKey)
                    {
                        // Moving deletes the source screen from its old project, closing its
                        // window if it is open.
                        DeleteNode(dragNode);
                        if (dragNode.Parent == null)
                            this.treeView.Nodes.Remove(dragNode);
                        else
                            dragNode.Parent.Nodes.Remove(dragNode);
                    }
                }
            }

            // Cleared so a later drag from outside the tree is not read as this one.
            dragNode = null;
        }

        /// <summary>
        /// The container last selected as the drop target. It is compared with the node under the
        /// cursor, so the container is looked up again each time the cursor is over a different
        /// node.
        /// </summary>
        private TreeNode tempDropNode = null;
        private void treeView_DragOver(object sender, DragEventArgs e)
        {
            // When dragNode = null, it means that the drag started outside of the tree - return and set effect to none.
            if (dragNode == null) return;

            // Unlock updates while we're dragging and show the drag image at the new position. - Must always be called before accessing the TreeView.
            Point formP = this.PointToClient(new Point(e.X, e.Y));
            // Moves the drag image to the cursor position relative to the tree.
            DragHelper.ImageList_DragMove(formP.X - treeView.Left, formP.Y - treeView.Top);

            // Get the node at the current mouse pointer location.
            TreeNode targetNode = treeView.GetNodeAt(treeView.PointToClient(new Point(e.X, e.Y)));

            // Over empty tree space no drop is possible.
            if (targetNode == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // The effect shown is Copy with Ctrl held and Move without, matching what DragDrop
            // does.
            bool ControlKey = (ModifierKeys & Keys.Control) != 0;
            if (ControlKey)
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.Move;

            if (tempDropNode != targetNode)
            {
                TreeNode dropNode = null;
                // Uses the same container rules as DragDrop, so the highlighted node is where a
                // drop would go.
                if (dragNode.Tag is CTScreen)
                {
                    if (targetNode.Tag is CTProject)
                        dropNode = targetNode;
                    else if (targetNode.Tag is CTScreen)
                        dropNode = targetNode.Parent;
                    else if (targetNode.Tag is CTComponent)
                        dropNode = targetNode.Parent.Parent;
                }
                else if (dragNode.Tag is CTComponent)
                {
                    if (targetNode.Tag is CTScreen)
                        dropNode = targetNode;
                    else if (targetNode.Tag is CTComponent)
                        dropNode = targetNode.Parent;
                }

                if (dropNode == null)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }

                // Hide the drag image and highlight the dropNode
                DragHelper.ImageList_DragShowNolock(false);
                treeView.SelectedNode = dropNode;
                DragHelper.ImageList_DragShowNolock(true);

                // Remember the current dropNode.
                tempDropNode = dropNode;
            }

            // Check that the dropNode is not a child node of the dragNode. This is not allowed.            
            TreeNode tempNode = targetNode;
            // Dropping onto a node below the dragged node is refused by setting the effect to
            // None, which stops DragDrop from being raised. This check runs after the container is
            // highlighted.
            while (tempNode.Parent != null)
            {
                if (tempNode.Parent == dragNode)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                tempNode = tempNode.Parent;
            }
        }

        /// <summary>
        /// Leaves the default drag cursors in use alongside the drag image.
        /// </summary>
        private void treeView_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }

        private void treeView_DragLeave(object sender, EventArgs e)
        {
            // Hides the drag image when the cursor leaves the tree; DragEnter shows it again.
            DragHelper.ImageList_DragLeave(treeView.Handle);
        }

        #endregion Drag-Drop

        /// <summary>
        /// Time of the last double-click in ticks. 200 ms is 200 × 10,000 = 2,000,000 ticks.
        /// </summary>
        private long LastDoubleClick = 0;
        private void treeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Cancels a rename that starts within 200 ms of a double-click, so the double-click
            // opens the item instead.
            if ((DateTime.Now.Ticks - LastDoubleClick) < 200 * TimeSpan.TicksPerMillisecond)
            {
                e.CancelEdit = true;
                return;
            }

            // Replaces the label with the bare name or Id so the user does not edit the "*" or
            // "(Default)" suffix. Example: "Main*" becomes "Main".
            if (e.Node.Tag is CTProject)
            {
                e.Node.Text = (e.Node.Tag as CTProject).Name;
            }
            if (e.Node.Tag is CTScreen)
            {
                e.Node.Text = (e.Node.Tag as CTScreen).Id;
            }
        }

        private void treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A null label means the edit was cancelled or left unchanged, and an empty one is not
            // applied.
            if (String.IsNullOrEmpty(e.Label)) return;

            if (e.Node.Tag is CTProject)
            {
                CTProject project = e.Node.Tag as CTProject;
                if (project != null)
                {
                    // The new name is assigned and read back. If the property does not hold
                    // exactly the typed text, CancelEdit restores the old label.
                    project.Name = e.Label;
                    if (e.Label != project.Name)
                    {
                        e.CancelEdit = true;
                    }
                    else
                    {
                        // The tree writes e.Label into the node after this handler returns, so the
                        // full label with its "*" is set later through BeginInvoke and is not
                        // overwritten.
                        MainForm.Current.BeginInvoke(new MethodInvoker(() => MainForm.Current.SetProjectChanged(project)));
                    }
                }
            }

            if (e.Node.Tag is CTScreen)
            {
                CTScreen screen = e.Node.Tag as CTScreen;
                if (screen != null)
                {
                    screen.Id = e.Label;
                    if (e.Label != screen.Id)
                    {
                        e.CancelEdit = true;
                    }
                    else
                    {
                        // Deferred for the same reason, so the screen's own label wins over the
                        // typed text.
                        MainForm.Current.BeginInvoke(new MethodInvoker(() => screen.SetExplorerNodeText(null)));
                    }
                }
            }

            if (e.Node.Tag is CTComponent)
            {
                CTComponent comp = e.Node.Tag as CTComponent;
                if (comp != null)
                {
                    comp.Id = e.Label;
                    if (e.Label != comp.Id)
                    {
                        // Components need no deferred refresh because their label is just the Id.
                        e.CancelEdit = true;
                    }
                }
            }

            // Reloads the property grid after any rename attempt, even a refused one, so it shows
            // the current values.
            MainForm.Current.ReloadPropertygrid();
        }

        private void ScriptExplorer_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (MainForm.Current != null)
            {
                foreach (CTProject p in MainForm.Current.Projects)
                {
                    // Clears every project's back reference to a node of this closing tree;
                    // CloseProject then skips the removal.
                    p.ExplorerNode = null;
                }
            }
        }
    }
}
