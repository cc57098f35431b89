namespace FenreVan.Designer
{
    partial class ResourceExplorer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResourceExplorer));
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStripFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addResourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteResourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveResourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripRoot = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addResourceToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addStylesheetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addOtherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.createScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createStyleSheetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.usedLbl = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStripFolder.SuspendLayout();
            this.contextMenuStripFile.SuspendLayout();
            this.contextMenuStripRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList1;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.Size = new System.Drawing.Size(284, 262);
            this.treeView.TabIndex = 0;
            this.treeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCollapse);
            this.treeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterExpand);
            this.treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_ItemDrag);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
            this.treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick_1);
            this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView_KeyDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "solutionexplorer.png");
            this.imageList1.Images.SetKeyName(1, "folderopen.png");
            this.imageList1.Images.SetKeyName(2, "new.png");
            this.imageList1.Images.SetKeyName(3, "folderclosed.png");
            this.imageList1.Images.SetKeyName(4, "image2.png");
            this.imageList1.Images.SetKeyName(5, "css.png");
            this.imageList1.Images.SetKeyName(6, "js.png");
            // 
            // contextMenuStripFolder
            // 
            this.contextMenuStripFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addResourceToolStripMenuItem,
            this.createToolStripMenuItem});
            this.contextMenuStripFolder.Name = "contextMenuStripFolder";
            this.contextMenuStripFolder.Size = new System.Drawing.Size(148, 48);
            this.contextMenuStripFolder.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripFolder_Opening);
            // 
            // addResourceToolStripMenuItem
            // 
            this.addResourceToolStripMenuItem.Image = global::FenreVan.Properties.Resources.open;
            this.addResourceToolStripMenuItem.Name = "addResourceToolStripMenuItem";
            this.addResourceToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.addResourceToolStripMenuItem.Text = "Add Resource";
            this.addResourceToolStripMenuItem.Click += new System.EventHandler(this.addResourceToolStripMenuItem_Click);
            // 
            // createToolStripMenuItem
            // 
            this.createToolStripMenuItem.Image = global::FenreVan.Properties.Resources._new;
            this.createToolStripMenuItem.Name = "createToolStripMenuItem";
            this.createToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.createToolStripMenuItem.Text = "Create";
            this.createToolStripMenuItem.Click += new System.EventHandler(this.createToolStripMenuItem_Click);
            // 
            // contextMenuStripFile
            // 
            this.contextMenuStripFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteResourceToolStripMenuItem,
            this.saveResourceToolStripMenuItem});
            this.contextMenuStripFile.Name = "contextMenuStripFile";
            this.contextMenuStripFile.Size = new System.Drawing.Size(159, 48);
            this.contextMenuStripFile.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripFile_Opening);
            // 
            // deleteResourceToolStripMenuItem
            // 
            this.deleteResourceToolStripMenuItem.Image = global::FenreVan.Properties.Resources.delete;
            this.deleteResourceToolStripMenuItem.Name = "deleteResourceToolStripMenuItem";
            this.deleteResourceToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.deleteResourceToolStripMenuItem.Text = "Delete Resource";
            this.deleteResourceToolStripMenuItem.Click += new System.EventHandler(this.deleteResourceToolStripMenuItem_Click);
            // 
            // saveResourceToolStripMenuItem
            // 
            this.saveResourceToolStripMenuItem.Enabled = false;
            this.saveResourceToolStripMenuItem.Image = global::FenreVan.Properties.Resources.save;
            this.saveResourceToolStripMenuItem.Name = "saveResourceToolStripMenuItem";
            this.saveResourceToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.saveResourceToolStripMenuItem.Text = "Save changes";
            this.saveResourceToolStripMenuItem.Click += new System.EventHandler(this.saveResourceToolStripMenuItem_Click);
            // 
            // contextMenuStripRoot
            // 
            this.contextMenuStripRoot.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addResourceToolStripMenuItem1,
            this.createToolStripMenuItem1});
            this.contextMenuStripRoot.Name = "contextMenuStripRoot";
            this.contextMenuStripRoot.Size = new System.Drawing.Size(160, 48);
            // 
            // addResourceToolStripMenuItem1
            // 
            this.addResourceToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addImagesToolStripMenuItem,
            this.addScriptToolStripMenuItem,
            this.addStylesheetToolStripMenuItem,
            this.addOtherToolStripMenuItem});
            this.addResourceToolStripMenuItem1.Image = global::FenreVan.Properties.Resources.open;
            this.addResourceToolStripMenuItem1.Name = "addResourceToolStripMenuItem1";
            this.addResourceToolStripMenuItem1.Size = new System.Drawing.Size(159, 22);
            this.addResourceToolStripMenuItem1.Text = "Add Resource";
            // 
            // addImagesToolStripMenuItem
            // 
            this.addImagesToolStripMenuItem.Image = global::FenreVan.Properties.Resources.image2;
            this.addImagesToolStripMenuItem.Name = "addImagesToolStripMenuItem";
            this.addImagesToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.addImagesToolStripMenuItem.Text = "Image";
            this.addImagesToolStripMenuItem.Click += new System.EventHandler(this.addImageToolStripMenuItem_Click);
            // 
            // addScriptToolStripMenuItem
            // 
            this.addScriptToolStripMenuItem.Image = global::FenreVan.Properties.Resources.javascript;
            this.addScriptToolStripMenuItem.Name = "addScriptToolStripMenuItem";
            this.addScriptToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.addScriptToolStripMenuItem.Text = "Script";
            this.addScriptToolStripMenuItem.Click += new System.EventHandler(this.addScriptToolStripMenuItem_Click);
            // 
            // addStylesheetToolStripMenuItem
            // 
            this.addStylesheetToolStripMenuItem.Image = global::FenreVan.Properties.Resources.css;
            this.addStylesheetToolStripMenuItem.Name = "addStylesheetToolStripMenuItem";
            this.addStylesheetToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.addStylesheetToolStripMenuItem.Text = "Stylesheet";
            this.addStylesheetToolStripMenuItem.Click += new System.EventHandler(this.addStylesheetToolStripMenuItem_Click);
            // 
            // addOtherToolStripMenuItem
            // 
            this.addOtherToolStripMenuItem.Image = global::FenreVan.Properties.Resources.open;
            this.addOtherToolStripMenuItem.Name = "addOtherToolStripMenuItem";
            this.addOtherToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.addOtherToolStripMenuItem.Text = "Other";
            this.addOtherToolStripMenuItem.Click += new System.EventHandler(this.addOtherToolStripMenuItem_Click);
            // 
            // createToolStripMenuItem1
            // 
            this.createToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createScriptToolStripMenuItem,
            this.createStyleSheetToolStripMenuItem});
            this.createToolStripMenuItem1.Image = global::FenreVan.Properties.Resources._new;
            this.createToolStripMenuItem1.Name = "createToolStripMenuItem1";
            this.createToolStripMenuItem1.Size = new System.Drawing.Size(159, 22);
            this.createToolStripMenuItem1.Text = "Create Resource";
            // 
            // createScriptToolStripMenuItem
            // 
            this.createScriptToolStripMenuItem.Image = global::FenreVan.Properties.Resources.javascript;
            this.createScriptToolStripMenuItem.Name = "createScriptToolStripMenuItem";
            this.createScriptToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.createScriptToolStripMenuItem.Text = "Script";
            this.createScriptToolStripMenuItem.Click += new System.EventHandler(this.createScriptToolStripMenuItem_Click);
            // 
            // createStyleSheetToolStripMenuItem
            // 
            this.createStyleSheetToolStripMenuItem.Image = global::FenreVan.Properties.Resources.css;
            this.createStyleSheetToolStripMenuItem.Name = "createStyleSheetToolStripMenuItem";
            this.createStyleSheetToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.createStyleSheetToolStripMenuItem.Text = "Stylesheet";
            this.createStyleSheetToolStripMenuItem.Click += new System.EventHandler(this.createStyleSheetToolStripMenuItem_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.flowLayoutPanel1);
            this.splitContainer1.Panel2.Controls.Add(this.usedLbl);
            this.splitContainer1.Panel2.Controls.Add(this.pictureBox1);
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Size = new System.Drawing.Size(284, 262);
            this.splitContainer1.SplitterDistance = 131;
            this.splitContainer1.TabIndex = 3;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 16);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(284, 111);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // usedLbl
            // 
            this.usedLbl.AutoSize = true;
            this.usedLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usedLbl.Location = new System.Drawing.Point(0, 0);
            this.usedLbl.Name = "usedLbl";
            this.usedLbl.Size = new System.Drawing.Size(0, 13);
            this.usedLbl.TabIndex = 1;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(150, 46);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // ResourceExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.splitContainer1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ResourceExplorer";
            this.Text = "Resource Explorer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ResourceExplorer_FormClosing);
            this.Load += new System.EventHandler(this.ResourceExplorer_Load);
            this.contextMenuStripFolder.ResumeLayout(false);
            this.contextMenuStripFile.ResumeLayout(false);
            this.contextMenuStripRoot.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFolder;
        private System.Windows.Forms.ToolStripMenuItem addResourceToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFile;
        private System.Windows.Forms.ToolStripMenuItem deleteResourceToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripRoot;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripMenuItem saveResourceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addResourceToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addImagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addScriptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addStylesheetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addOtherToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem createStyleSheetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createScriptToolStripMenuItem;
        private System.Windows.Forms.Label usedLbl;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
