/*
 * Shows every open project as a tree with three levels: the project root (Tag is the CTProject),
 * one node per resource folder, and the resource leaves (Tag is the CTResource). Many handlers
 * treat Level 2 as "this node is a resource" and cast its Tag on that basis. Selecting a node
 * makes its project MainForm's active project and fills the lower panel with an image preview or
 * with links to the screens that reference a script or stylesheet. Menus, file drops and
 * double-clicks add, create, open, save or delete resources through the project's Resources list,
 * and InsertSelectedResource writes markup into the last selected screen's HTML. Projects and
 * resources point back to their nodes through ResourceNode and ExplorerNode. The menu handlers act
 * on treeView.SelectedNode, which is why a right-click selects the clicked node first.
 */
using FenreVan.Project;
using FenreVan.Project.Components;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace FenreVan.Designer
{
    public partial class ResourceExplorer : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// The file-drop handlers are attached to the form itself, and AllowDrop is set on the form
        /// rather than on the tree.
        /// </summary>
        public ResourceExplorer()
        {
            InitializeComponent();

            this.AllowDrop = true;
            this.DragEnter += new DragEventHandler(treeView_DragEnter);
            this.DragDrop += new DragEventHandler(treeView_DragDrop);
        }

        #region Public methods
        /// <summary>
        /// Builds the root node and all of its folder and resource nodes inside
        /// BeginUpdate/EndUpdate, so the tree redraws once.
        /// </summary>
        public void AddProject(CTProject project)
        {
            treeView.BeginUpdate();

            TreeNode nodeProject = new TreeNode(project.Name);
            nodeProject.ImageIndex = 0;
            nodeProject.Tag = project;
            nodeProject.ContextMenuStrip = contextMenuStripRoot;
            treeView.Nodes.Add(nodeProject);

            // This back-link is how CloseProject and ReloadNode find the project's root node
            // later.
            project.ResourceNode = nodeProject;
            foreach (CTResource resource in project.Resources)
            {
                AddResource(nodeProject, resource);
            }

            nodeProject.Expand();


            treeView.EndUpdate();
            // Selecting the root after EndUpdate fires AfterSelect, which makes the newly added
            // project MainForm's active project.
            treeView.SelectedNode = nodeProject;
        }
        /// <summary>
        /// Does nothing when ResourceNode is null, which is the case once the explorer form has
        /// closed. The preview panel is hidden and its image location reset, because it may still
        /// be showing a resource of the removed project.
        /// </summary>
        public void CloseProject(CTProject project)
        {
            if (project.ResourceNode != null)
            {
                project.ResourceNode.Remove();

                if (!splitContainer1.Panel2Collapsed)
                {
                    splitContainer1.Panel2Collapsed = true;
                    pictureBox1.ImageLocation = "";
                }
            }
        }
        public bool HasNodes()
        {
            return treeView.Nodes.Count > 0;
        }
        /// <summary>
        /// Only changes the selection when the project differs from the one above the current
        /// selection. The assignment fires AfterSelect, which then updates MainForm's active
        /// project.
        /// </summary>
        public void SelectProject(CTProject project)
        {
            TreeNode activeProjectNode = GetActiveProject();
            CTProject activeProject = activeProjectNode == null ? null: (CTProject)activeProjectNode.Tag;
            if (project != activeProject)
            {
                foreach (TreeNode projectNode in treeView.Nodes)
                {
                    if (projectNode.Tag == project)
                    {
                        treeView.SelectedNode = projectNode;
                    }
                }
            }
        }
        /// <summary>
        /// With nothing selected, falls back to the first root. Otherwise it walks up from the
        /// selection, so a resource at Level 2 goes resource → folder → project. It returns null
        /// only when the tree is empty.
        /// </summary>
        public TreeNode GetActiveProject()
        {
            TreeNode node = treeView.SelectedNode;
            if (node == null && treeView.Nodes.Count > 0)
            {
                node = treeView.Nodes[0];
            }
            while (node != null && node.Parent != null)
            {
                node = node.Parent;
            }

            return node;
        }

        /// <summary>
        /// Places the resource under the folder child whose text equals resource.Folder, creating
        /// that folder node with the closed-folder image (index 3) if it is missing.
        /// </summary>
        public void AddResource(TreeNode nodeProject, CTResource resource)
        {
            TreeNode nodeCategory = null;
            // The loop does not break, so if two folder nodes carry the same text, the last one
            // wins.
            foreach (TreeNode node in nodeProject.Nodes)
            {
                if (node.Text == resource.Folder)
                {
                    nodeCategory = node;
                }
            }
            if (nodeCategory == null)
            {
                nodeCategory = new TreeNode(resource.Folder);
                nodeCategory.ImageIndex = 3;
                nodeCategory.SelectedImageIndex = 3;
                nodeCategory.ContextMenuStrip = contextMenuStripFolder;
                nodeProject.Nodes.Add(nodeCategory);
            }
            // The indexes follow the image keys set in the designer: 4 image, 5 css, 6 js. Any
            // other folder, such as Data, gets 2.
            int icon = 2;
            switch (resource.Folder)
            {
                case "Images": icon = 4; break;
                case "Css": icon = 5; break;
                case "Scripts": icon = 6; break;
            }
            TreeNode nodeResource = new TreeNode(resource.Name);
            nodeResource.Tag = resource;
            nodeResource.ImageIndex = icon;
            nodeResource.SelectedImageIndex = icon;
            nodeResource.ContextMenuStrip = contextMenuStripFile;
            nodeCategory.Nodes.Add(nodeResource);

            // Callers such as SetSelectedResource and the create handlers select the resource
            // through this reference.
            resource.ExplorerNode = nodeResource;
        }
        /// <summary>
        /// Walks up to the root first, so selecting any node (root, folder or leaf) switches the
        /// active project.
        /// </summary>
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            while (node.Parent != null)
            {
                node = node.Parent;
            }

            CTProject project = node.Tag as CTProject;
            if (project != null)
            {
                MainForm.Current.ActiveProject = project;
                MainForm.Current.SelectProjectInScriptExplorer(project);
            }

            // Only resource leaves change the lower panel. Selecting a root or a folder leaves the
            // panel as it was.
            if (e.Node.Level == 2)
            {

                CTResource resource = (CTResource)e.Node.Tag;
                if (resource.Folder == "Images")
                {
                    splitContainer1.Panel2Collapsed = false;
                    pictureBox1.Visible = true;
                    pictureBox1.ImageLocation = resource.Location;
                }
                else if (resource.Folder == "Scripts")
                {
                    // For "app.js" in Scripts this gives "../Scripts/app.js", which must equal a
                    // screen's script Url exactly. A screen's id is added once for each matching
                    // entry.
                    string url = "../" + resource.Folder + "/" + resource.Name;
                    var lst = new List<string>();
                    foreach (var item in project.Screens)
                    {
                        foreach (var script in item.Scripts)
                        {
                            if (url == script.Url)
                            {
                                lst.Add(item.Id);
                            }
                        }
                    }
                    SetUsedPanel(lst);
                }
                else if (resource.Folder == "Css")
                {
                    string url = "../" + resource.Folder + "/" + resource.Name;
                    var lst = new List<string>();
                    foreach (var item in project.Screens)
                    {
                        foreach (var style in item.Styles)
                        {
                            if (url == style.Url)
                            {
                                lst.Add(item.Id);
                            }
                        }
                    }
                    SetUsedPanel(lst);
                }
                else
                {
                    // Data resources have neither a preview nor a usage list, so the panel is
                    // hidden.
                    splitContainer1.Panel2Collapsed = true;
                }
            }

            // Folder nodes have no Tag, so selecting one loads null into the property grid.
            MainForm.Current.LoadPropertygrid(treeView.SelectedNode.Tag);
        }
        /// <summary>
        /// Reuses the lower panel for the usage list. The picture box is hidden because it shares
        /// Panel2 and is docked to fill it. An empty list hides the panel altogether.
        /// </summary>
        private void SetUsedPanel(List<string> items)
        {
            flowLayoutPanel1.Controls.Clear();
            if (items.Count > 0)
            {
                splitContainer1.Panel2Collapsed = false;
                this.pictureBox1.Visible = false;

                usedLbl.Text = "Used in:";
                foreach (var item in items)
                {
                    var link = new LinkLabel();
                    link.AutoSize = true;
                    link.Text = item;
                    link.Click += new EventHandler(linkitem_Click);
                    flowLayoutPanel1.Controls.Add(link);
                }
            }
            else
            {
                splitContainer1.Panel2Collapsed = true;
                this.pictureBox1.Visible = false;
                usedLbl.Text = "";
            }
        }
        /// <summary>
        /// The link text is the screen id written by SetUsedPanel. It is looked up in the active
        /// project, which AfterSelect has already set to the resource's project. An open screen
        /// window is brought forward; otherwise the screen is opened.
        /// </summary>
        private void linkitem_Click(object sender, EventArgs e)
        {
            var link = (LinkLabel)sender;
            var screen = MainForm.Current.ActiveProject.findScreen(link.Text);
            if (screen.ScreenWindow == null)
            {
                MainForm.Current.OpenScreen(screen, 0);
            }
            else
            {
                screen.ScreenWindow.Activate();
            }
        }

        private void treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }

        /// <summary>
        /// Accepts only file drops from outside. Other data leaves the effect untouched, so a tree
        /// node dragged from ItemDrag is not accepted here.
        /// </summary>
        private void treeView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Nothing happens without an active project. Each dropped file becomes a resource of that
        /// project, and its NameChanged event is routed to the project's handler.
        /// </summary>
        private void treeView_DragDrop(object sender, DragEventArgs e)
        {
            if (MainForm.Current.ActiveProject != null)
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (var file in files)
                {
                    String newType = "";
                    // The extension is lowercased and includes its dot, so "Logo.PNG" is looked up
                    // as ".png". If the lookup fails, TryGetValue sets newType to null, and the
                    // next line turns that into "Data".
                    CTResource.formats.TryGetValue(Path.GetExtension(file).ToLower(), out newType);
                    if (newType == null) { newType = "Data"; }

                    var resource = new CTResource(file, newType, MainForm.Current.ActiveProject.TempFolder, "");
                    MainForm.Current.ActiveProject.Resources.Add(resource);
                    resource.NameChanged += new FenreVan.Project.CTResource.ResourceNameChangedHandler(MainForm.Current.ActiveProject.resource_NameChanged);

                }
            }
        }

        /// <summary>
        /// A right-click does not select a node by itself in a TreeView. The context menu handlers
        /// read SelectedNode, so without this step they would act on the previously selected node.
        /// </summary>
        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                treeView.SelectedNode = e.Node;
            }
            switch (e.Button)
            {
                case MouseButtons.Right: break;
            }
        }


        /// <summary>
        /// Scripts and stylesheets open in the script editor at position 0. Images and Data are
        /// passed to Process.Start with the file location. Other folders do nothing.
        /// </summary>
        private void treeView_NodeMouseDoubleClick_1(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Level == 2)
            {
                CTResource resource = (CTResource)e.Node.Tag;
                switch (resource.Folder)
                {
                    case "Scripts":
                        MainForm.Current.OpenScript(resource, 0);
                        break;
                    case "Css":
                        MainForm.Current.OpenScript(resource, 0);
                        break;
                    case "Images":
                        Process pa = new Process();
                        pa.StartInfo = new ProcessStartInfo(resource.Location);
                        // A failed launch is reported in a message box, with the file location as
                        // the text and the exception message as the caption.
                        try { pa.Start(); } catch (Win32Exception ex) { MessageBox.Show(resource.Location, ex.Message); }
                        break;
                    case "Data":
                        Process p = new Process();
                        p.StartInfo = new ProcessStartInfo(resource.Location);
                        try { p.Start(); } catch (Win32Exception ex) { MessageBox.Show(resource.Location, ex.Message); }
                        break;
                }
            }
        }
        /// <summary>
        /// Shares DeleteNode with the Delete key, so only resource leaves are removed.
        /// </summary>
        private void deleteResourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteNode(treeView.SelectedNode);
        }
        /// <summary>
        /// Only on a folder node. The folder's text is used as the resource folder name, for
        /// example "Css".
        /// </summary>
        private void addResourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = treeView.SelectedNode;
            if (node != null && node.Level == 1)
            {
                addResourceDialog(node.Text);
            }
        }
        /// <summary>
        /// The file filter is looked up by folder name. Each selected file becomes a resource in
        /// that folder of the active project, with an empty name argument.
        /// </summary>
        private void addResourceDialog(string folder)
        {
            string filefilter = Statics.FileFilter[folder];

            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = System.Windows.Forms.Application.ExecutablePath;
            openFileDialog1.Multiselect = true;
            openFileDialog1.Filter = filefilter;
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                foreach (string file in openFileDialog1.FileNames)
                {
                    var resource = new CTResource(file, folder, MainForm.Current.ActiveProject.TempFolder, "");
                    MainForm.Current.ActiveProject.Resources.Add(resource);
                }
            }
        }
        private void addImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addResourceDialog("Images");
        }
        private void addStylesheetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addResourceDialog("Css");
        }
        private void addScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addResourceDialog("Scripts");
        }
        private void addOtherToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addResourceDialog("Data");
        }

        /// <summary>
        /// Saves the whole project that contains the resource, found by walking up to the root. The
        /// two false arguments are passed as they stand.
        /// </summary>
        private void saveResourceToolStripMenuItem_Click(object sender, EventArgs e)
        {

            TreeNode node = treeView.SelectedNode;
            if (node.Level == 2)
            {
                TreeNode root = node;
                while (root.Parent != null) { root = root.Parent; }
                CTProject project = (CTProject)root.Tag;
                MainForm.Current.SaveProject(project, false, false);
            }
        }

        /// <summary>
        /// Items[1] is "Save changes" because of the item order set in the designer; reordering the
        /// menu would toggle the wrong item. The item is enabled only while the resource's editor
        /// is open and modified.
        /// </summary>
        private void contextMenuStripFile_Opening(object sender, CancelEventArgs e)
        {
            TreeNode node = treeView.SelectedNode;
            if (node.Level == 2)
            {
                CTResource resource = (CTResource)node.Tag;
                contextMenuStripFile.Items[1].Enabled = resource.ScriptWindow != null && resource.ScriptWindow.Modified;
            }
        }
        /// <summary>
        /// On the root menu. Each call creates a resource from the blank.js template with the fixed
        /// name "script.js". Selecting res.ExplorerNode right after the add depends on the add
        /// having placed the resource in the tree.
        /// </summary>
        private void createScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string template = MainForm.Current.ActiveProject.GetResourceString("designer/blank.js", true);
            string name = "script.js";
            var res = new CTResource(template, "Scripts", MainForm.Current.ActiveProject.TempFolder, name);
            MainForm.Current.ActiveProject.Resources.Add(res);
            treeView.SelectedNode = res.ExplorerNode;
            MainForm.Current.OpenScript(res, 0);
        }
        /// <summary>
        /// Same as the script case, using the blank.css template and the name "styles.css".
        /// </summary>
        private void createStyleSheetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string template = MainForm.Current.ActiveProject.GetResourceString("designer/blank.css", true);
            string name = "styles.css";
            var res = new CTResource(template, "Css", MainForm.Current.ActiveProject.TempFolder, name);
            MainForm.Current.ActiveProject.Resources.Add(res);
            treeView.SelectedNode = res.ExplorerNode;
            MainForm.Current.OpenScript(res, 0);
        }
        /// <summary>
        /// The folder menu's Create item. Only the Scripts and Css folders produce a resource. On a
        /// Data folder the item stays enabled but the click does nothing.
        /// </summary>
        private void createToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = treeView.SelectedNode;
            if (node.Level == 1)
            {
                if (node.Text == "Css" || node.Text == "Scripts")
                {
                    string template = "";
                    string name = "";
                    if (node.Text == "Scripts")
                    {
                        template = MainForm.Current.ActiveProject.GetResourceString("designer/blank.js", true);
                        name = "script.js";
                    }
                    if (node.Text == "Css")
                    {
                        template = MainForm.Current.ActiveProject.GetResourceString("designer/blank.css", true);
                        name = "styles.css";
                    }
                    var res = new CTResource(template, node.Text, MainForm.Current.ActiveProject.TempFolder, name);
                    MainForm.Current.ActiveProject.Resources.Add(res);
                    treeView.SelectedNode = res.ExplorerNode;
                    MainForm.Current.OpenScript(res, 0);
                }
            }
        }

        /// <summary>
        /// Items[1] is the Create item in the designer order. It is disabled for the Images folder
        /// and enabled for every other folder.
        /// </summary>
        private void contextMenuStripFolder_Opening(object sender, CancelEventArgs e)
        {
            var node = treeView.SelectedNode;
            if (node.Level == 1)
            {
                if (node.Text == "Images")
                {
                    contextMenuStripFolder.Items[1].Enabled = false;
                }
                else
                {
                    contextMenuStripFolder.Items[1].Enabled = true;
                }
            }
        }

        /// <summary>
        /// Setting SelectedNode fires AfterSelect, so the preview, the usage list and the property
        /// grid follow the resource.
        /// </summary>
        public void SetSelectedResource(CTResource resource)
        {
            treeView.SelectedNode = resource.ExplorerNode;
        }

        /// <summary>
        /// Rebuilds one folder of the active project from its Resources list, creating the folder
        /// node if it is missing. This works on MainForm's active project, not on the project under
        /// the current selection.
        /// </summary>
        public void ReloadNode(string folder)
        {
            CTProject project = MainForm.Current.ActiveProject;
            TreeNode root = MainForm.Current.ActiveProject.ResourceNode;
            TreeNode node = null;

            foreach (TreeNode child in root.Nodes)
            {
                if (child.Text == folder)
                {
                    node = child;
                }
            }
            if (node == null)
            {
                node = new TreeNode(folder);
                // Image 1 is the open-folder icon, which matches the Expand call at the end.
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                node.ContextMenuStrip = contextMenuStripFolder;
                root.Nodes.Add(node);
            }

            // The old leaves are dropped first, so a resource is never listed twice. ToList takes
            // a snapshot of the matching resources before the tree is modified.
            node.Nodes.Clear();
            foreach (var item in project.Resources.Where(r => r.Folder == node.Text).ToList())
            {
                // AddResource receives the project root and finds this same folder node again by
                // its text, then resets each resource's ExplorerNode to the new leaf.
                AddResource(node.Parent, item);
            }
            node.Expand();
        }
        private void ResourceExplorer_Load(object sender, EventArgs e)
        {
            MainForm.Current.CheckOpenProjects();
        }
        /// <summary>
        /// Only image, script and stylesheet leaves can be dragged. The resource is stored in
        /// MainForm.LastDragged for whatever control receives the drop, and the node is selected so
        /// InsertSelectedResource sees it too.
        /// </summary>
        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = (TreeNode)e.Item;
            CTResource resource = node.Tag as CTResource;
            if (node.Level == 2)
            {
                if (resource.Folder == "Images" || resource.Folder == "Scripts" || resource.Folder == "Css")
                {
                    treeView.SelectedNode = node;
                    MainForm.Current.LastDragged = resource;
                    DoDragDrop(e.Item, DragDropEffects.Copy);
                }
            }
        }
        /// <summary>
        /// Needs a selected resource leaf and a last selected screen. It parses the screen HTML,
        /// adds markup for the resource, and writes the HTML back only if it changed.
        /// </summary>
        public void InsertSelectedResource(int posX = 0, int posY = 0)
        {
            TreeNode node = treeView.SelectedNode;
            if (node != null)
            {
                if (node.Level == 2 && MainForm.Current.LastSelectedScreen != null)
                {
                    CTResource resource = (CTResource)node.Tag;
                    CTScreen screen = MainForm.Current.LastSelectedScreen;
                    HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(screen.Html);
                    // Only the image branch uses this node.
                    HtmlNode content = doc.DocumentNode.SelectSingleNode("//div[@id='content']");

                    // If nothing is inserted, outPut stays equal to the original HTML, so the
                    // final comparison skips the write.
                    int caretToLine = 0;
                    string outPut = screen.Html;
                    if (resource.Folder == "Scripts")
                    {
                        var head = doc.DocumentNode.SelectSingleNode("/html/head");
                        var newScriptTag = doc.CreateElement("script");
                        newScriptTag.SetAttributeValue("src", "../" + resource.Folder + "/" + resource.Name);
                        // A script whose src is already in the head is not added again, so a
                        // second insert of the same script changes nothing.
                        bool found = false;
                        foreach (HtmlNode child in head.ChildNodes)
                        {
                            if (child.Name == "script" && child.GetAttributeValue("src", "") == newScriptTag.GetAttributeValue("src", ""))
                            {
                                found = true;
                            }
                        }
                        if (!found)
                        {
                            head.AppendChild(newScriptTag);
                            // The new tag has no source line of its own, so the caret goes to the
                            // line of the node just before it, which comes from the parsed
                            // original.
                            caretToLine = head.LastChild.PreviousSibling.Line;
                            // A line break text node goes after the new tag so that later
                            // insertions start on a new line.
                            head.AppendChild(HtmlNode.CreateNode("\n\r"));
                            outPut = doc.DocumentNode.OuterHtml;
                        }
                    }
                    if (resource.Folder == "Css")
                    {
                        var head = doc.DocumentNode.SelectSingleNode("/html/head");
                        var newCssTag = doc.CreateElement("link");
                        newCssTag.SetAttributeValue("href", "../" + resource.Folder + "/" + resource.Name);
                        newCssTag.SetAttributeValue("rel", "stylesheet");
                        newCssTag.SetAttributeValue("type", "text/css");
                        // Duplicates are found by comparing only href.
                        bool found = false;
                        foreach (HtmlNode child in head.ChildNodes)
                        {
                            if (child.Name == "link" && child.GetAttributeValue("href", "") == newCssTag.GetAttributeValue("href", ""))
                            {
                                found = true;
                            }
                        }
                        if (!found)
                        {
                            head.AppendChild(newCssTag);
                            caretToLine = head.LastChild.PreviousSibling.Line;
                            head.AppendChild(HtmlNode.CreateNode("\n\r"));
                            outPut = doc.DocumentNode.OuterHtml;
                        }
                    }

                    if (resource.Folder == "Images")
                    {
                        // Unlike scripts and stylesheets, every insert adds a new image component.
                        // The component's serialized element becomes the wrapper, and its
                        // generated HTML becomes the wrapper's children.
                        CTComponent imagecomponent = new CTImage() { Location = "../" + resource.Folder + "/" + resource.Name };
                        HtmlAgilityPack.HtmlDocument hndoc = new HtmlAgilityPack.HtmlDocument();
                        hndoc.LoadHtml(imagecomponent.SerializeObject());

                        HtmlNode renderNode = hndoc.DocumentNode.FirstChild;
                        foreach (var item in imagecomponent.GenerateHTML().ChildNodes)
                        {
                            renderNode.AppendChild(item);
                        }

                        // The screen supplies a fresh id, so repeated inserts of the same image
                        // get distinct ids.
                        var newComponentId = screen.GetNewComponentId();
                        renderNode.SetAttributeValue("id", newComponentId);
                        // For posX 10 and posY 20 this gives
                        // "top:20px;left:10px;position:absolute;".
                        renderNode.SetAttributeValue("style", "top:" + posY.ToString() + "px;left:" + posX.ToString() + "px;position:absolute;");
                        // GetType().Name of a CTImage is "CTImage".
                        renderNode.SetAttributeValue("data-role", imagecomponent.GetType().Name);
                        content.AppendChild(renderNode);
                        caretToLine = content.LastChild.PreviousSibling.Line;
                        content.AppendChild(HtmlNode.CreateNode("\n\r"));
                        outPut = doc.DocumentNode.OuterHtml;

                        // Makes input and img tags self-closing in the output, for example <img
                        // src="a.png"> becomes <img src="a.png" />.
                        outPut = Regex.Replace(outPut, "<input(.*?)>", "<input$1 />");
                        outPut = Regex.Replace(outPut, "<img(.*?)>", "<img$1 />");
                    }

                    // When the HTML changed, an open screen window moves its caret to the
                    // insertion line and takes focus.
                    if (screen.Html != outPut)
                    {
                        screen.Html = outPut;
                        if (screen.ScreenWindow != null)
                        {
                            screen.ScreenWindow.MoveCaretToLine(caretToLine);
                            screen.ScreenWindow.Focus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on resource leaves (Level 2). Project and folder nodes are ignored, as is a
        /// null node.
        /// </summary>
        public void DeleteNode(TreeNode node)
        {
            if (node != null)
            {
                if (node.Level == 2)
                {
                    CTResource resource = (CTResource)node.Tag;
                    // The node is removed through the project's resource list. The preview and
                    // property grid are cleared because they may show the deleted resource, and its
                    // open editor is closed, or its next edit would write the file again.
                    if (resource.ScriptWindow != null) resource.ScriptWindow.Close();
                    MainForm.Current.ActiveProject.Resources.Remove((CTResource)node.Tag);
                    pictureBox1.Image = null;
                    MainForm.Current.LoadPropertygrid(null);
                }
            }
        }

        #endregion Public methods

        /// <summary>
        /// Only the Delete key is handled, and it goes through the same path as the context menu.
        /// </summary>
        private void treeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteNode(treeView.SelectedNode);
            }
        }

        /// <summary>
        /// Swaps folder nodes to the closed-folder image (index 3). Roots and leaves keep their
        /// icons.
        /// </summary>
        private void treeView_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Level == 1)
            {
                e.Node.ImageIndex = 3;
                e.Node.SelectedImageIndex = 3;
            }
        }

        /// <summary>
        /// Swaps folder nodes to the open-folder image (index 1).
        /// </summary>
        private void treeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Level == 1)
            {
                e.Node.ImageIndex = 1;
                e.Node.SelectedImageIndex = 1;
            }
        }

        /// <summary>
        /// Clears every project's link to its node so that a later CloseProject does not try to
        /// remove nodes from this closed explorer.
        /// </summary>
        private void ResourceExplorer_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (MainForm.Current != null)
            {
                foreach (var item in MainForm.Current.Projects)
                {
                    item.ResourceNode = null;
                }
            }
        }
    }
}
