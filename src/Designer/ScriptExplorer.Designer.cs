namespace FenreVan.Designer
{
    partial class ScriptExplorer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptExplorer));
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.toolBarButtonStartStop = new System.Windows.Forms.ToolStripButton();
            this.toolBarSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarButtonNewScreen = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonDuplicate = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolBarSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarButtonMoveUp = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonMoveDown = new System.Windows.Forms.ToolStripButton();
            this.toolbarSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButtonSwitchLanguage = new System.Windows.Forms.ToolStripDropDownButton();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStripProject = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addScreenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.saveProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMasterpageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportTranslationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importTranslationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripScreen = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeToCallInformationScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setAsCallInfoDefaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripComponent = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.duplicateComponentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteComponentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListDrag = new System.Windows.Forms.ImageList(this.components);
            this.treeView = new TreeViewLE();
            this.toolBar.SuspendLayout();
            this.contextMenuStripProject.SuspendLayout();
            this.contextMenuStripScreen.SuspendLayout();
            this.contextMenuStripComponent.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarButtonStartStop,
            this.toolBarSeparator1,
            this.toolBarButtonNewScreen,
            this.toolBarButtonDuplicate,
            this.toolBarButtonDelete,
            this.toolBarSeparator2,
            this.toolBarButtonMoveUp,
            this.toolBarButtonMoveDown,
            this.toolbarSeparator3,
            this.toolStripDropDownButtonSwitchLanguage});
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(284, 25);
            this.toolBar.TabIndex = 0;
            this.toolBar.Text = "toolStrip1";
            // 
            // toolBarButtonStartStop
            // 
            this.toolBarButtonStartStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarButtonStartStop.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonStartStop.Image")));
            this.toolBarButtonStartStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonStartStop.Name = "toolBarButtonStartStop";
            this.toolBarButtonStartStop.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonStartStop.Text = "Start/Stop Active Project";
            this.toolBarButtonStartStop.Click += new System.EventHandler(this.toolBarButtonStartStop_Click);
            // 
            // toolBarSeparator1
            // 
            this.toolBarSeparator1.Name = "toolBarSeparator1";
            this.toolBarSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolBarButtonNewScreen
            // 
            this.toolBarButtonNewScreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarButtonNewScreen.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonNewScreen.Image")));
            this.toolBarButtonNewScreen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonNewScreen.Name = "toolBarButtonNewScreen";
            this.toolBarButtonNewScreen.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonNewScreen.Text = "Add New Screen";
            this.toolBarButtonNewScreen.Click += new System.EventHandler(this.toolBarButtonNewScreen_Click);
            // 
            // toolBarButtonDuplicate
            // 
            this.toolBarButtonDuplicate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarButtonDuplicate.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonDuplicate.Image")));
            this.toolBarButtonDuplicate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonDuplicate.Name = "toolBarButtonDuplicate";
            this.toolBarButtonDuplicate.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonDuplicate.Text = "Duplicate Item";
            this.toolBarButtonDuplicate.Click += new System.EventHandler(this.toolBarButtonDuplicate_Click);
            // 
            // toolBarButtonDelete
            // 
            this.toolBarButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarButtonDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonDelete.Image")));
            this.toolBarButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonDelete.Name = "toolBarButtonDelete";
            this.toolBarButtonDelete.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonDelete.Text = "Delete Item";
            this.toolBarButtonDelete.Click += new System.EventHandler(this.toolBarButtonDelete_Click);
            // 
            // toolBarSeparator2
            // 
            this.toolBarSeparator2.Name = "toolBarSeparator2";
            this.toolBarSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolBarButtonMoveUp
            // 
            this.toolBarButtonMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarButtonMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonMoveUp.Image")));
            this.toolBarButtonMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonMoveUp.Name = "toolBarButtonMoveUp";
            this.toolBarButtonMoveUp.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonMoveUp.Text = "Move Up";
            this.toolBarButtonMoveUp.Click += new System.EventHandler(this.toolBarButtonMoveUp_Click);
            // 
            // toolBarButtonMoveDown
            // 
            this.toolBarButtonMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarButtonMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonMoveDown.Image")));
            this.toolBarButtonMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonMoveDown.Name = "toolBarButtonMoveDown";
            this.toolBarButtonMoveDown.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonMoveDown.Text = "Move Down";
            this.toolBarButtonMoveDown.Click += new System.EventHandler(this.toolBarButtonMoveDown_Click);
            // 
            // toolbarSeparator3
            // 
            this.toolbarSeparator3.Name = "toolbarSeparator3";
            this.toolbarSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripDropDownButtonSwitchLanguage
            // 
            this.toolStripDropDownButtonSwitchLanguage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButtonSwitchLanguage.Image = global::FenreVan.Properties.Resources.switchlanguage;
            this.toolStripDropDownButtonSwitchLanguage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonSwitchLanguage.Name = "toolStripDropDownButtonSwitchLanguage";
            this.toolStripDropDownButtonSwitchLanguage.Size = new System.Drawing.Size(29, 22);
            this.toolStripDropDownButtonSwitchLanguage.Text = "Switch Language";
            this.toolStripDropDownButtonSwitchLanguage.DropDownOpening += new System.EventHandler(this.toolStripDropDownButtonSwitchLanguage_DropDownOpening);
            this.toolStripDropDownButtonSwitchLanguage.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripDropDownButtonSwitchLanguage_DropDownItemClicked);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "scriptexplorer.png");
            this.imageList.Images.SetKeyName(1, "screen.png");
            this.imageList.Images.SetKeyName(2, "callinfo.png");
            this.imageList.Images.SetKeyName(3, "control_Button.png");
            this.imageList.Images.SetKeyName(4, "url.png");
            this.imageList.Images.SetKeyName(5, "edit.png");
            this.imageList.Images.SetKeyName(6, "button.png");
            this.imageList.Images.SetKeyName(7, "checkboxgroup.png");
            this.imageList.Images.SetKeyName(8, "dropdown.png");
            this.imageList.Images.SetKeyName(9, "externalwebpage_16.png");
            this.imageList.Images.SetKeyName(10, "image2.png");
            this.imageList.Images.SetKeyName(11, "label.png");
            this.imageList.Images.SetKeyName(12, "number.png");
            this.imageList.Images.SetKeyName(13, "radioboxgroup.png");
            this.imageList.Images.SetKeyName(14, "textarea.png");
            this.imageList.Images.SetKeyName(15, "textfield.png");
            this.imageList.Images.SetKeyName(16, "datagrid.png");
            this.imageList.Images.SetKeyName(17, "datetime.png");
            this.imageList.Images.SetKeyName(18, "google.png");
            // 
            // contextMenuStripProject
            // 
            this.contextMenuStripProject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addScreenToolStripMenuItem1,
            this.saveProjectToolStripMenuItem,
            this.closeProjectToolStripMenuItem,
            this.editMasterpageToolStripMenuItem,
            this.exportTranslationsToolStripMenuItem,
            this.importTranslationsToolStripMenuItem});
            this.contextMenuStripProject.Name = "contextMenuStripProject";
            this.contextMenuStripProject.Size = new System.Drawing.Size(178, 136);
            // 
            // addScreenToolStripMenuItem1
            // 
            this.addScreenToolStripMenuItem1.Image = global::FenreVan.Properties.Resources.addnewscreen;
            this.addScreenToolStripMenuItem1.Name = "addScreenToolStripMenuItem1";
            this.addScreenToolStripMenuItem1.Size = new System.Drawing.Size(177, 22);
            this.addScreenToolStripMenuItem1.Text = "Add Screen";
            this.addScreenToolStripMenuItem1.Click += new System.EventHandler(this.addScreenToolStripMenuItem_Click);
            // 
            // saveProjectToolStripMenuItem
            // 
            this.saveProjectToolStripMenuItem.Image = global::FenreVan.Properties.Resources.save;
            this.saveProjectToolStripMenuItem.Name = "saveProjectToolStripMenuItem";
            this.saveProjectToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.saveProjectToolStripMenuItem.Text = "Save Project";
            this.saveProjectToolStripMenuItem.Click += new System.EventHandler(this.saveProjectToolStripMenuItem_Click);
            // 
            // closeProjectToolStripMenuItem
            // 
            this.closeProjectToolStripMenuItem.Image = global::FenreVan.Properties.Resources.delete;
            this.closeProjectToolStripMenuItem.Name = "closeProjectToolStripMenuItem";
            this.closeProjectToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.closeProjectToolStripMenuItem.Text = "Close Project";
            this.closeProjectToolStripMenuItem.Click += new System.EventHandler(this.closeProjectToolStripMenuItem_Click);
            // 
            // editMasterpageToolStripMenuItem
            // 
            this.editMasterpageToolStripMenuItem.Image = global::FenreVan.Properties.Resources.edit;
            this.editMasterpageToolStripMenuItem.Name = "editMasterpageToolStripMenuItem";
            this.editMasterpageToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.editMasterpageToolStripMenuItem.Text = "Edit Masterpage";
            this.editMasterpageToolStripMenuItem.Click += new System.EventHandler(this.editMasterpageToolStripMenuItem_Click);
            // 
            // exportTranslationsToolStripMenuItem
            // 
            this.exportTranslationsToolStripMenuItem.Image = global::FenreVan.Properties.Resources.export;
            this.exportTranslationsToolStripMenuItem.Name = "exportTranslationsToolStripMenuItem";
            this.exportTranslationsToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.exportTranslationsToolStripMenuItem.Text = "Export Translations";
            this.exportTranslationsToolStripMenuItem.Click += new System.EventHandler(this.exportTranslationsToolStripMenuItem_Click);
            // 
            // importTranslationsToolStripMenuItem
            // 
            this.importTranslationsToolStripMenuItem.Image = global::FenreVan.Properties.Resources.import;
            this.importTranslationsToolStripMenuItem.Name = "importTranslationsToolStripMenuItem";
            this.importTranslationsToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.importTranslationsToolStripMenuItem.Text = "Import Translations";
            this.importTranslationsToolStripMenuItem.Click += new System.EventHandler(this.importTranslationsToolStripMenuItem_Click);
            // 
            // contextMenuStripScreen
            // 
            this.contextMenuStripScreen.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addScreenToolStripMenuItem,
            this.duplicateScreenToolStripMenuItem,
            this.deleteScreenToolStripMenuItem,
            this.moveUpToolStripMenuItem,
            this.moveDownToolStripMenuItem,
            this.changeToCallInformationScreenToolStripMenuItem,
            this.setAsCallInfoDefaultToolStripMenuItem});
            this.contextMenuStripScreen.Name = "contextMenuStripScreen";
            this.contextMenuStripScreen.Size = new System.Drawing.Size(272, 158);
            this.contextMenuStripScreen.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripScreen_Opening);
            // 
            // addScreenToolStripMenuItem
            // 
            this.addScreenToolStripMenuItem.Image = global::FenreVan.Properties.Resources.addnewscreen;
            this.addScreenToolStripMenuItem.Name = "addScreenToolStripMenuItem";
            this.addScreenToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.addScreenToolStripMenuItem.Text = "Add Screen";
            this.addScreenToolStripMenuItem.Click += new System.EventHandler(this.addScreenToolStripMenuItem_Click);
            // 
            // duplicateScreenToolStripMenuItem
            // 
            this.duplicateScreenToolStripMenuItem.Image = global::FenreVan.Properties.Resources.copyscreen;
            this.duplicateScreenToolStripMenuItem.Name = "duplicateScreenToolStripMenuItem";
            this.duplicateScreenToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.duplicateScreenToolStripMenuItem.Text = "Duplicate Screen";
            this.duplicateScreenToolStripMenuItem.Click += new System.EventHandler(this.duplicateScreenToolStripMenuItem_Click);
            // 
            // deleteScreenToolStripMenuItem
            // 
            this.deleteScreenToolStripMenuItem.Image = global::FenreVan.Properties.Resources.delete;
            this.deleteScreenToolStripMenuItem.Name = "deleteScreenToolStripMenuItem";
            this.deleteScreenToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.deleteScreenToolStripMenuItem.Text = "Delete Screen";
            this.deleteScreenToolStripMenuItem.Click += new System.EventHandler(this.deleteScreenToolStripMenuItem_Click);
            // 
            // moveUpToolStripMenuItem
            // 
            this.moveUpToolStripMenuItem.Image = global::FenreVan.Properties.Resources.up;
            this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
            this.moveUpToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.moveUpToolStripMenuItem.Text = "Move Up";
            this.moveUpToolStripMenuItem.Click += new System.EventHandler(this.moveUpToolStripMenuItem_Click);
            // 
            // moveDownToolStripMenuItem
            // 
            this.moveDownToolStripMenuItem.Image = global::FenreVan.Properties.Resources.down;
            this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
            this.moveDownToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.moveDownToolStripMenuItem.Text = "Move Down";
            this.moveDownToolStripMenuItem.Click += new System.EventHandler(this.moveDownToolStripMenuItem_Click);
            // 
            // changeToCallInformationScreenToolStripMenuItem
            // 
            this.changeToCallInformationScreenToolStripMenuItem.Image = global::FenreVan.Properties.Resources.callinfo;
            this.changeToCallInformationScreenToolStripMenuItem.Name = "changeToCallInformationScreenToolStripMenuItem";
            this.changeToCallInformationScreenToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.changeToCallInformationScreenToolStripMenuItem.Text = "Convert to Call Information Screen";
            this.changeToCallInformationScreenToolStripMenuItem.Click += new System.EventHandler(this.changeToCallInformationScreenToolStripMenuItem_Click);
            // 
            // setAsCallInfoDefaultToolStripMenuItem
            // 
            this.setAsCallInfoDefaultToolStripMenuItem.Enabled = false;
            this.setAsCallInfoDefaultToolStripMenuItem.Name = "setAsCallInfoDefaultToolStripMenuItem";
            this.setAsCallInfoDefaultToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this.setAsCallInfoDefaultToolStripMenuItem.Text = "Set as default Call Information Screen";
            this.setAsCallInfoDefaultToolStripMenuItem.Click += new System.EventHandler(this.setAsCallInfoDefaultToolStripMenuItem_Click);
            // 
            // contextMenuStripComponent
            // 
            this.contextMenuStripComponent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.duplicateComponentToolStripMenuItem,
            this.deleteComponentToolStripMenuItem});
            this.contextMenuStripComponent.Name = "contextMenuStripComponent";
            this.contextMenuStripComponent.Size = new System.Drawing.Size(192, 48);
            // 
            // duplicateComponentToolStripMenuItem
            // 
            this.duplicateComponentToolStripMenuItem.Image = global::FenreVan.Properties.Resources.copyscreen;
            this.duplicateComponentToolStripMenuItem.Name = "duplicateComponentToolStripMenuItem";
            this.duplicateComponentToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.duplicateComponentToolStripMenuItem.Text = "Duplicate Component";
            this.duplicateComponentToolStripMenuItem.Click += new System.EventHandler(this.duplicateComponentToolStripMenuItem_Click);
            // 
            // deleteComponentToolStripMenuItem
            // 
            this.deleteComponentToolStripMenuItem.Image = global::FenreVan.Properties.Resources.delete;
            this.deleteComponentToolStripMenuItem.Name = "deleteComponentToolStripMenuItem";
            this.deleteComponentToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.deleteComponentToolStripMenuItem.Text = "Delete Component";
            this.deleteComponentToolStripMenuItem.Click += new System.EventHandler(this.deleteComponentToolStripMenuItem_Click);
            // 
            // imageListDrag
            // 
            this.imageListDrag.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListDrag.ImageStream")));
            this.imageListDrag.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListDrag.Images.SetKeyName(0, "scriptexplorer.png");
            this.imageListDrag.Images.SetKeyName(1, "screen.png");
            this.imageListDrag.Images.SetKeyName(2, "callinfo.png");
            this.imageListDrag.Images.SetKeyName(3, "control_Button.png");
            this.imageListDrag.Images.SetKeyName(4, "url.png");
            this.imageListDrag.Images.SetKeyName(5, "edit.png");
            this.imageListDrag.Images.SetKeyName(6, "button.png");
            this.imageListDrag.Images.SetKeyName(7, "checkboxgroup.png");
            this.imageListDrag.Images.SetKeyName(8, "dropdown.png");
            this.imageListDrag.Images.SetKeyName(9, "externalwebpage_16.png");
            this.imageListDrag.Images.SetKeyName(10, "image2.png");
            this.imageListDrag.Images.SetKeyName(11, "label.png");
            this.imageListDrag.Images.SetKeyName(12, "number.png");
            this.imageListDrag.Images.SetKeyName(13, "radioboxgroup.png");
            this.imageListDrag.Images.SetKeyName(14, "textarea.png");
            this.imageListDrag.Images.SetKeyName(15, "textfield.png");
            this.imageListDrag.Images.SetKeyName(16, "datagrid.png");
            // 
            // treeView
            // 
            this.treeView.AllowDrop = true;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList;
            this.treeView.LabelEdit = true;
            this.treeView.Location = new System.Drawing.Point(0, 25);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.Size = new System.Drawing.Size(284, 237);
            this.treeView.TabIndex = 1;
            this.treeView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_BeforeLabelEdit);
            this.treeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_AfterLabelEdit);
            this.treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_ItemDrag);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
            this.treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
            this.treeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView_DragDrop);
            this.treeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView_DragEnter);
            this.treeView.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView_DragOver);
            this.treeView.DragLeave += new System.EventHandler(this.treeView_DragLeave);
            this.treeView.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.treeView_GiveFeedback);
            this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView_KeyDown);
            // 
            // ScriptExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.toolBar);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ScriptExplorer";
            this.Text = "Script Explorer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScriptExplorer_FormClosing);
            this.Load += new System.EventHandler(this.ScriptExplorer_Load);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.contextMenuStripProject.ResumeLayout(false);
            this.contextMenuStripScreen.ResumeLayout(false);
            this.contextMenuStripComponent.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolBar;
        private TreeViewLE treeView;
        private System.Windows.Forms.ToolStripButton toolBarButtonStartStop;
        private System.Windows.Forms.ToolStripSeparator toolBarSeparator1;
        private System.Windows.Forms.ToolStripButton toolBarButtonNewScreen;
        private System.Windows.Forms.ToolStripButton toolBarButtonDuplicate;
        private System.Windows.Forms.ToolStripButton toolBarButtonDelete;
        private System.Windows.Forms.ToolStripSeparator toolBarSeparator2;
        private System.Windows.Forms.ToolStripButton toolBarButtonMoveUp;
        private System.Windows.Forms.ToolStripButton toolBarButtonMoveDown;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripProject;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripScreen;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripComponent;
        private System.Windows.Forms.ToolStripMenuItem saveProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplicateScreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteScreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplicateComponentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteComponentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setAsCallInfoDefaultToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonSwitchLanguage;
        private System.Windows.Forms.ToolStripSeparator toolbarSeparator3;
        private System.Windows.Forms.ImageList imageListDrag;
        private System.Windows.Forms.ToolStripMenuItem addScreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addScreenToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem editMasterpageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changeToCallInformationScreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportTranslationsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importTranslationsToolStripMenuItem;
    }
}
