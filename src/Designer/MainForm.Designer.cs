namespace FenreVan.Designer
{
    partial class MainForm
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
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveProjectAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.runAcriveProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemRecentProjects = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scriptExplorerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.variableListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.multilanguageWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resourceExplorerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eventListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.revisionsWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outputWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolbarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.multiLanguageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addNewLanguageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeLanguageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setDefaultLanguageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.docToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.apiDocToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbar = new System.Windows.Forms.ToolStrip();
            this.toolBarButtonNew = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonOpen = new System.Windows.Forms.ToolStripButton();
            this.toolBarSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarButtonScriptExplorer = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonPropertyWindow = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonToolbox = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonVariables = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonLanguages = new System.Windows.Forms.ToolStripButton();
            this.toolbarButtonResources = new System.Windows.Forms.ToolStripButton();
            this.toolbarButtonRevisions = new System.Windows.Forms.ToolStripButton();
            this.toolbarButtonReports = new System.Windows.Forms.ToolStripButton();
            this.toolbarButtonFind = new System.Windows.Forms.ToolStripButton();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.contextMenuDockPanel = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeAllButThisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerAutosave = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkerAutosave = new System.ComponentModel.BackgroundWorker();
            this.mainMenu.SuspendLayout();
            this.toolbar.SuspendLayout();
            this.contextMenuDockPanel.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.multiLanguageToolStripMenuItem,
            this.windowToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.MdiWindowListItem = this.windowToolStripMenuItem;
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(1310, 24);
            this.mainMenu.TabIndex = 0;
            this.mainMenu.Text = "mainMenu";
            this.mainMenu.MenuActivate += new System.EventHandler(this.mainMenu_MenuActivate);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newProjectToolStripMenuItem,
            this.openProjectToolStripMenuItem,
            this.saveProjectToolStripMenuItem,
            this.saveProjectAsToolStripMenuItem,
            this.closeProjectToolStripMenuItem,
            this.toolStripMenuItem1,
            this.runAcriveProjectToolStripMenuItem,
            this.toolStripSeparator2,
            this.toolStripMenuItemRecentProjects,
            this.toolStripMenuItem2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newProjectToolStripMenuItem
            // 
            this.newProjectToolStripMenuItem.Image = global::FenreVan.Properties.Resources._new;
            this.newProjectToolStripMenuItem.Name = "newProjectToolStripMenuItem";
            this.newProjectToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            this.newProjectToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.newProjectToolStripMenuItem.Text = "&New Project";
            this.newProjectToolStripMenuItem.Click += new System.EventHandler(this.newProjectToolStripMenuItem_Click);
            // 
            // openProjectToolStripMenuItem
            // 
            this.openProjectToolStripMenuItem.Image = global::FenreVan.Properties.Resources.open;
            this.openProjectToolStripMenuItem.Name = "openProjectToolStripMenuItem";
            this.openProjectToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            this.openProjectToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.openProjectToolStripMenuItem.Text = "&Open Project";
            this.openProjectToolStripMenuItem.Click += new System.EventHandler(this.openProjectToolStripMenuItem_Click);
            // 
            // saveProjectToolStripMenuItem
            // 
            this.saveProjectToolStripMenuItem.Image = global::FenreVan.Properties.Resources.save;
            this.saveProjectToolStripMenuItem.Name = "saveProjectToolStripMenuItem";
            this.saveProjectToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this.saveProjectToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.saveProjectToolStripMenuItem.Text = "&Save Project";
            this.saveProjectToolStripMenuItem.Click += new System.EventHandler(this.saveProjectToolStripMenuItem_Click);
            // 
            // saveProjectAsToolStripMenuItem
            // 
            this.saveProjectAsToolStripMenuItem.Image = global::FenreVan.Properties.Resources.save;
            this.saveProjectAsToolStripMenuItem.Name = "saveProjectAsToolStripMenuItem";
            this.saveProjectAsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.S;
            this.saveProjectAsToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.saveProjectAsToolStripMenuItem.Text = "Save Project &As...";
            this.saveProjectAsToolStripMenuItem.Click += new System.EventHandler(this.saveProjectAsToolStripMenuItem_Click);
            // 
            // closeProjectToolStripMenuItem
            // 
            this.closeProjectToolStripMenuItem.Name = "closeProjectToolStripMenuItem";
            this.closeProjectToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T;
            this.closeProjectToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.closeProjectToolStripMenuItem.Text = "&Close Project";
            this.closeProjectToolStripMenuItem.Click += new System.EventHandler(this.closeProjectToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(232, 6);
            // 
            // runAcriveProjectToolStripMenuItem
            // 
            this.runAcriveProjectToolStripMenuItem.Image = global::FenreVan.Properties.Resources.runactiveproject;
            this.runAcriveProjectToolStripMenuItem.Name = "runAcriveProjectToolStripMenuItem";
            this.runAcriveProjectToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.runAcriveProjectToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.runAcriveProjectToolStripMenuItem.Text = "&Run Active Project";
            this.runAcriveProjectToolStripMenuItem.Click += new System.EventHandler(this.runAcriveProjectToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(232, 6);
            // 
            // toolStripMenuItemRecentProjects
            // 
            this.toolStripMenuItemRecentProjects.Name = "toolStripMenuItemRecentProjects";
            this.toolStripMenuItemRecentProjects.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItemRecentProjects.Text = "Recent Projects";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(232, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.exitToolStripMenuItem.Text = "&Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scriptExplorerToolStripMenuItem,
            this.propertiesWindowToolStripMenuItem,
            this.toolboxToolStripMenuItem,
            this.variableListToolStripMenuItem,
            this.multilanguageWindowToolStripMenuItem,
            this.resourceExplorerToolStripMenuItem,
            this.eventListToolStripMenuItem,
            this.revisionsWindowToolStripMenuItem,
            this.outputWindowToolStripMenuItem,
            this.reportsToolStripMenuItem,
            this.findToolStripMenuItem,
            this.toolStripMenuItem3,
            this.toolbarToolStripMenuItem,
            this.toolStripSeparator1,
            this.settingsToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // scriptExplorerToolStripMenuItem
            // 
            this.scriptExplorerToolStripMenuItem.Image = global::FenreVan.Properties.Resources.scriptexplorer;
            this.scriptExplorerToolStripMenuItem.Name = "scriptExplorerToolStripMenuItem";
            this.scriptExplorerToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.scriptExplorerToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.scriptExplorerToolStripMenuItem.Text = "&Script Explorer";
            this.scriptExplorerToolStripMenuItem.Click += new System.EventHandler(this.scriptExplorerToolStripMenuItem_Click);
            // 
            // propertiesWindowToolStripMenuItem
            // 
            this.propertiesWindowToolStripMenuItem.Image = global::FenreVan.Properties.Resources.propertywindow;
            this.propertiesWindowToolStripMenuItem.Name = "propertiesWindowToolStripMenuItem";
            this.propertiesWindowToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F6;
            this.propertiesWindowToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.propertiesWindowToolStripMenuItem.Text = "&Properties Window";
            this.propertiesWindowToolStripMenuItem.Click += new System.EventHandler(this.propertiesWindowToolStripMenuItem_Click);
            // 
            // toolboxToolStripMenuItem
            // 
            this.toolboxToolStripMenuItem.Image = global::FenreVan.Properties.Resources.toolbox2;
            this.toolboxToolStripMenuItem.Name = "toolboxToolStripMenuItem";
            this.toolboxToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.toolboxToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.toolboxToolStripMenuItem.Text = "&Toolbox";
            this.toolboxToolStripMenuItem.Click += new System.EventHandler(this.toolboxToolStripMenuItem_Click);
            // 
            // variableListToolStripMenuItem
            // 
            this.variableListToolStripMenuItem.Image = global::FenreVan.Properties.Resources.variablelist;
            this.variableListToolStripMenuItem.Name = "variableListToolStripMenuItem";
            this.variableListToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F8;
            this.variableListToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.variableListToolStripMenuItem.Text = "&Variables Window";
            this.variableListToolStripMenuItem.Click += new System.EventHandler(this.variableListToolStripMenuItem_Click);
            // 
            // multilanguageWindowToolStripMenuItem
            // 
            this.multilanguageWindowToolStripMenuItem.Image = global::FenreVan.Properties.Resources.languages;
            this.multilanguageWindowToolStripMenuItem.Name = "multilanguageWindowToolStripMenuItem";
            this.multilanguageWindowToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F9;
            this.multilanguageWindowToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.multilanguageWindowToolStripMenuItem.Text = "&Multi-language Window";
            this.multilanguageWindowToolStripMenuItem.Click += new System.EventHandler(this.multilanguageWindowToolStripMenuItem_Click);
            // 
            // resourceExplorerToolStripMenuItem
            // 
            this.resourceExplorerToolStripMenuItem.Image = global::FenreVan.Properties.Resources.resources;
            this.resourceExplorerToolStripMenuItem.Name = "resourceExplorerToolStripMenuItem";
            this.resourceExplorerToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.resourceExplorerToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.resourceExplorerToolStripMenuItem.Text = "Resource Explorer";
            this.resourceExplorerToolStripMenuItem.Click += new System.EventHandler(this.resourceExplorerToolStripMenuItem_Click);
            // 
            // eventListToolStripMenuItem
            // 
            this.eventListToolStripMenuItem.Image = global::FenreVan.Properties.Resources.events;
            this.eventListToolStripMenuItem.Name = "eventListToolStripMenuItem";
            this.eventListToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.eventListToolStripMenuItem.Text = "Events Window";
            this.eventListToolStripMenuItem.Click += new System.EventHandler(this.eventListToolStripMenuItem_Click);
            // 
            // revisionsWindowToolStripMenuItem
            // 
            this.revisionsWindowToolStripMenuItem.Image = global::FenreVan.Properties.Resources.revisions;
            this.revisionsWindowToolStripMenuItem.Name = "revisionsWindowToolStripMenuItem";
            this.revisionsWindowToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.revisionsWindowToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.revisionsWindowToolStripMenuItem.Text = "Revisions Window";
            this.revisionsWindowToolStripMenuItem.Click += new System.EventHandler(this.revisionsWindowToolStripMenuItem_Click);
            // 
            // outputWindowToolStripMenuItem
            // 
            this.outputWindowToolStripMenuItem.Image = global::FenreVan.Properties.Resources.javascript;
            this.outputWindowToolStripMenuItem.Name = "outputWindowToolStripMenuItem";
            this.outputWindowToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.outputWindowToolStripMenuItem.Text = "Output Window";
            this.outputWindowToolStripMenuItem.Click += new System.EventHandler(this.outputWindowToolStripMenuItem_Click);
            // 
            // reportsToolStripMenuItem
            // 
            this.reportsToolStripMenuItem.Image = global::FenreVan.Properties.Resources.report;
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.reportsToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.reportsToolStripMenuItem.Text = "Report Manager";
            this.reportsToolStripMenuItem.Click += new System.EventHandler(this.reportsToolStripMenuItem_Click);
            // 
            // findToolStripMenuItem
            // 
            this.findToolStripMenuItem.Image = global::FenreVan.Properties.Resources.find;
            this.findToolStripMenuItem.Name = "findToolStripMenuItem";
            this.findToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F;
            this.findToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.findToolStripMenuItem.Text = "Find in projects";
            this.findToolStripMenuItem.Click += new System.EventHandler(this.findToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(219, 6);
            // 
            // toolbarToolStripMenuItem
            // 
            this.toolbarToolStripMenuItem.Name = "toolbarToolStripMenuItem";
            this.toolbarToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.toolbarToolStripMenuItem.Text = "Tool&bar";
            this.toolbarToolStripMenuItem.Click += new System.EventHandler(this.toolbarToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(219, 6);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Image = global::FenreVan.Properties.Resources.settings;
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.settingsToolStripMenuItem.Text = "Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // multiLanguageToolStripMenuItem
            // 
            this.multiLanguageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addNewLanguageToolStripMenuItem,
            this.removeLanguageToolStripMenuItem,
            this.setDefaultLanguageToolStripMenuItem});
            this.multiLanguageToolStripMenuItem.Name = "multiLanguageToolStripMenuItem";
            this.multiLanguageToolStripMenuItem.Size = new System.Drawing.Size(101, 20);
            this.multiLanguageToolStripMenuItem.Text = "&Multi-language";
            this.multiLanguageToolStripMenuItem.DropDownOpening += new System.EventHandler(this.multiLanguageToolStripMenuItem_DropDownOpening);
            // 
            // addNewLanguageToolStripMenuItem
            // 
            this.addNewLanguageToolStripMenuItem.Name = "addNewLanguageToolStripMenuItem";
            this.addNewLanguageToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.addNewLanguageToolStripMenuItem.Tag = "add";
            this.addNewLanguageToolStripMenuItem.Text = "&Add New Language";
            this.addNewLanguageToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.addNewLanguageToolStripMenuItem_DropDownItemClicked);
            // 
            // removeLanguageToolStripMenuItem
            // 
            this.removeLanguageToolStripMenuItem.Name = "removeLanguageToolStripMenuItem";
            this.removeLanguageToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.removeLanguageToolStripMenuItem.Tag = "del";
            this.removeLanguageToolStripMenuItem.Text = "&Remove Language";
            this.removeLanguageToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.removeLanguageToolStripMenuItem_DropDownItemClicked);
            // 
            // setDefaultLanguageToolStripMenuItem
            // 
            this.setDefaultLanguageToolStripMenuItem.Name = "setDefaultLanguageToolStripMenuItem";
            this.setDefaultLanguageToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.setDefaultLanguageToolStripMenuItem.Tag = "def";
            this.setDefaultLanguageToolStripMenuItem.Text = "Set &Default Language";
            this.setDefaultLanguageToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.setDefaultLanguageToolStripMenuItem_DropDownItemClicked);
            // 
            // windowToolStripMenuItem
            // 
            this.windowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeAllToolStripMenuItem});
            this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
            this.windowToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
            this.windowToolStripMenuItem.Text = "&Window";
            // 
            // closeAllToolStripMenuItem
            // 
            this.closeAllToolStripMenuItem.Name = "closeAllToolStripMenuItem";
            this.closeAllToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.closeAllToolStripMenuItem.Text = "Close All";
            this.closeAllToolStripMenuItem.Click += new System.EventHandler(this.closeAllToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.docToolStripMenuItem,
            this.apiDocToolStripMenuItem,
            this.toolStripSeparator3,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // docToolStripMenuItem
            // 
            this.docToolStripMenuItem.Name = "docToolStripMenuItem";
            this.docToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.docToolStripMenuItem.Text = "Documentation";
            this.docToolStripMenuItem.Click += new System.EventHandler(this.docToolStripMenuItem_Click);
            // 
            // apiDocToolStripMenuItem
            // 
            this.apiDocToolStripMenuItem.Name = "apiDocToolStripMenuItem";
            this.apiDocToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.apiDocToolStripMenuItem.Text = "JS API Documentation";
            this.apiDocToolStripMenuItem.Click += new System.EventHandler(this.apiDocToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(188, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolbar
            // 
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarButtonNew,
            this.toolBarButtonSave,
            this.toolBarButtonOpen,
            this.toolBarSeparator1,
            this.toolBarButtonScriptExplorer,
            this.toolBarButtonPropertyWindow,
            this.toolBarButtonToolbox,
            this.toolBarButtonVariables,
            this.toolBarButtonLanguages,
            this.toolbarButtonResources,
            this.toolbarButtonRevisions,
            this.toolbarButtonReports,
            this.toolbarButtonFind});
            this.toolbar.Location = new System.Drawing.Point(0, 24);
            this.toolbar.Name = "toolbar";
            this.toolbar.Size = new System.Drawing.Size(1310, 25);
            this.toolbar.TabIndex = 1;
            this.toolbar.Text = "toolStrip1";
            // 
            // toolBarButtonNew
            // 
            this.toolBarButtonNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarButtonNew.Image = global::FenreVan.Properties.Resources._new;
            this.toolBarButtonNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonNew.Name = "toolBarButtonNew";
            this.toolBarButtonNew.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonNew.Text = "New Project";
            this.toolBarButtonNew.Click += new System.EventHandler(this.toolBarButtonNew_Click);
            // 
            // toolBarButtonSave
            // 
            this.toolBarButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarButtonSave.Image = global::FenreVan.Properties.Resources.save;
            this.toolBarButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonSave.Name = "toolBarButtonSave";
            this.toolBarButtonSave.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonSave.Text = "Save Project";
            this.toolBarButtonSave.Click += new System.EventHandler(this.toolBarButtonSave_Click);
            // 
            // toolBarButtonOpen
            // 
            this.toolBarButtonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarButtonOpen.Image = global::FenreVan.Properties.Resources.open;
            this.toolBarButtonOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonOpen.Name = "toolBarButtonOpen";
            this.toolBarButtonOpen.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonOpen.Text = "Open Project";
            this.toolBarButtonOpen.Click += new System.EventHandler(this.toolBarButtonOpen_Click);
            // 
            // toolBarSeparator1
            // 
            this.toolBarSeparator1.Name = "toolBarSeparator1";
            this.toolBarSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolBarButtonScriptExplorer
            // 
            this.toolBarButtonScriptExplorer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarButtonScriptExplorer.Image = global::FenreVan.Properties.Resources.scriptexplorer;
            this.toolBarButtonScriptExplorer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonScriptExplorer.Name = "toolBarButtonScriptExplorer";
            this.toolBarButtonScriptExplorer.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonScriptExplorer.Text = "Script Explorer";
            this.toolBarButtonScriptExplorer.Click += new System.EventHandler(this.toolBarButtonScriptExplorer_Click);
            // 
            // toolBarButtonPropertyWindow
            // 
            this.toolBarButtonPropertyWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarButtonPropertyWindow.Image = global::FenreVan.Properties.Resources.propertywindow;
            this.toolBarButtonPropertyWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonPropertyWindow.Name = "toolBarButtonPropertyWindow";
            this.toolBarButtonPropertyWindow.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonPropertyWindow.Text = "Property Window";
            this.toolBarButtonPropertyWindow.Click += new System.EventHandler(this.toolBarButtonPropertyWindow_Click);
            // 
            // toolBarButtonToolbox
            // 
            this.toolBarButtonToolbox.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarButtonToolbox.Image = global::FenreVan.Properties.Resources.toolbox2;
            this.toolBarButtonToolbox.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonToolbox.Name = "toolBarButtonToolbox";
            this.toolBarButtonToolbox.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonToolbox.Text = "Toolbox";
            this.toolBarButtonToolbox.Click += new System.EventHandler(this.toolBarButtonToolbox_Click);
            // 
            // toolBarButtonVariables
            // 
            this.toolBarButtonVariables.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarButtonVariables.Image = global::FenreVan.Properties.Resources.variablelist;
            this.toolBarButtonVariables.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonVariables.Name = "toolBarButtonVariables";
            this.toolBarButtonVariables.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonVariables.Text = "Variable List";
            this.toolBarButtonVariables.Click += new System.EventHandler(this.toolBarButtonVariables_Click);
            // 
            // toolBarButtonLanguages
            // 
            this.toolBarButtonLanguages.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarButtonLanguages.Image = global::FenreVan.Properties.Resources.languages;
            this.toolBarButtonLanguages.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButtonLanguages.Name = "toolBarButtonLanguages";
            this.toolBarButtonLanguages.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonLanguages.Text = "Multi-language Window";
            this.toolBarButtonLanguages.Click += new System.EventHandler(this.toolBarButtonLanguages_Click);
            // 
            // toolbarButtonResources
            // 
            this.toolbarButtonResources.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarButtonResources.Image = global::FenreVan.Properties.Resources.resources;
            this.toolbarButtonResources.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarButtonResources.Name = "toolbarButtonResources";
            this.toolbarButtonResources.Size = new System.Drawing.Size(23, 22);
            this.toolbarButtonResources.Text = "Resources";
            this.toolbarButtonResources.Click += new System.EventHandler(this.toolbarButtonResources_Click);
            // 
            // toolbarButtonRevisions
            // 
            this.toolbarButtonRevisions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarButtonRevisions.Image = global::FenreVan.Properties.Resources.revisions;
            this.toolbarButtonRevisions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarButtonRevisions.Name = "toolbarButtonRevisions";
            this.toolbarButtonRevisions.Size = new System.Drawing.Size(23, 22);
            this.toolbarButtonRevisions.Text = "toolStripButton1";
            this.toolbarButtonRevisions.ToolTipText = "Revisions";
            this.toolbarButtonRevisions.Click += new System.EventHandler(this.toolbarButtonRevisions_Click);
            // 
            // toolbarButtonReports
            // 
            this.toolbarButtonReports.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarButtonReports.Image = global::FenreVan.Properties.Resources.report;
            this.toolbarButtonReports.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarButtonReports.Name = "toolbarButtonReports";
            this.toolbarButtonReports.Size = new System.Drawing.Size(23, 22);
            this.toolbarButtonReports.Text = "Report Manager";
            this.toolbarButtonReports.Click += new System.EventHandler(this.toolbarButtonReports_Click);
            // 
            // toolbarButtonFind
            // 
            this.toolbarButtonFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarButtonFind.Image = global::FenreVan.Properties.Resources.find;
            this.toolbarButtonFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarButtonFind.Name = "toolbarButtonFind";
            this.toolbarButtonFind.Size = new System.Drawing.Size(23, 22);
            this.toolbarButtonFind.Text = "Find in projects";
            this.toolbarButtonFind.Click += new System.EventHandler(this.toolbarButtonFind_Click);
            // 
            // dockPanel
            // 
            this.dockPanel.ContextMenuStrip = this.contextMenuDockPanel;
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.AppWorkspace;
            this.dockPanel.DockBottomPortion = 150D;
            this.dockPanel.DockLeftPortion = 200D;
            this.dockPanel.DockRightPortion = 200D;
            this.dockPanel.DockTopPortion = 150D;
            this.dockPanel.Location = new System.Drawing.Point(0, 49);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.Size = new System.Drawing.Size(1310, 734);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.InactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.InactiveCaptionText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanel.Theme = new DockTheme.PlainDockTheme(dockPanelSkin1);
            this.dockPanel.TabIndex = 2;
            // 
            // contextMenuDockPanel
            // 
            this.contextMenuDockPanel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeToolStripMenuItem,
            this.closeAllButThisToolStripMenuItem});
            this.contextMenuDockPanel.Name = "contextMenuDockPanel";
            this.contextMenuDockPanel.Size = new System.Drawing.Size(167, 48);
            this.contextMenuDockPanel.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuDockPanel_Opening);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // closeAllButThisToolStripMenuItem
            // 
            this.closeAllButThisToolStripMenuItem.Name = "closeAllButThisToolStripMenuItem";
            this.closeAllButThisToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.closeAllButThisToolStripMenuItem.Text = "Close All But This";
            this.closeAllButThisToolStripMenuItem.Click += new System.EventHandler(this.closeAllButThisToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 761);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1310, 22);
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // timerAutosave
            // 
            this.timerAutosave.Interval = 60000;
            this.timerAutosave.Tick += new System.EventHandler(this.timerAutosave_Tick);
            // 
            // backgroundWorkerAutosave
            // 
            this.backgroundWorkerAutosave.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerAutosave_DoWork);
            this.backgroundWorkerAutosave.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerAutosave_RunWorkerCompleted);
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1310, 783);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.mainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.mainMenu;
            this.Name = "MainForm";
            this.Text = "FenreVan";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.contextMenuDockPanel.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveProjectAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem runAcriveProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scriptExplorerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem propertiesWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolboxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem variableListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem multilanguageWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolbarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem multiLanguageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addNewLanguageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeLanguageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setDefaultLanguageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolbar;
        private System.Windows.Forms.ToolStripButton toolBarButtonNew;
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        private System.Windows.Forms.ToolStripButton toolBarButtonSave;
        private System.Windows.Forms.ToolStripButton toolBarButtonOpen;
        private System.Windows.Forms.ToolStripSeparator toolBarSeparator1;
        private System.Windows.Forms.ToolStripButton toolBarButtonScriptExplorer;
        private System.Windows.Forms.ToolStripButton toolBarButtonPropertyWindow;
        private System.Windows.Forms.ToolStripButton toolBarButtonToolbox;
        private System.Windows.Forms.ToolStripButton toolBarButtonVariables;
        private System.Windows.Forms.ToolStripButton toolBarButtonLanguages;
        private System.Windows.Forms.ContextMenuStrip contextMenuDockPanel;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeAllButThisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resourceExplorerToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.Timer timerAutosave;
        private System.ComponentModel.BackgroundWorker backgroundWorkerAutosave;
        private System.Windows.Forms.ToolStripMenuItem eventListToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRecentProjects;
        private System.Windows.Forms.ToolStripButton toolbarButtonResources;
        private System.Windows.Forms.ToolStripMenuItem revisionsWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolbarButtonRevisions;
        private System.Windows.Forms.ToolStripMenuItem outputWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolbarButtonReports;
        private System.Windows.Forms.ToolStripMenuItem docToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem apiDocToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem findToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolbarButtonFind;
    }
}
