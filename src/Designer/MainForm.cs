/*
 * Serves as the designer's main window. It holds the list of open projects and the active one. It
 * creates dockable tool windows on demand and forwards project, screen and component changes to
 * whichever are open. A project enters through OpenProject, CreateProject or OpenRecovered; it is
 * added to the list, made active and hooked so that property changes mark it unsaved. SaveProject
 * and SetProjectSaved clear that mark, and CloseProject asks to save, deletes the project's temp
 * folder and removes it. Settings, including the recent-projects list, are XML in the user folder
 * and must be loaded before any project opens; the dock layout is saved on a successful close, and
 * a timer runs autosave.
 */
using FenreVan.Project;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Microsoft.Win32;
using System.Xml.Serialization;
using FenreVan.Properties;
using FenreVan.Designer;
using System.Diagnostics;
using System.Security;
using System.Security.Principal;
using System.Reflection;
using System.ComponentModel.Design;

namespace FenreVan.Designer
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Each tool-window field stays null until GetWindow&lt;T&gt; creates it, and goes back to
        /// null when that window's FormClosed fires. The forwarding methods below therefore test
        /// for null and do nothing while a window is closed.
        /// </summary>
        private ScriptExplorer scriptExplorer = null;
        private PropertyWindow propertyWindow = null;
        private Toolbox toolbox = null;
        private VariablesWindow variablesWindow = null;
        private ResourceExplorer resourceExplorer = null;
        private MultiLanguageWindow multiLanguageWindow = null;
        private EventsWindow eventsWindow = null;
        private RevisionWindow revisionWindow = null;
        private OutputWindow outputWindow = null;
        private ReportWindow reportWindow = null;
        private SearchWindow searchWindow = null;

        /// <summary>
        /// Every open project, in the order it was opened or recovered; CloseProject removes
        /// entries, and after a close the first remaining entry becomes the active project.
        /// </summary>
        private List<CTProject> projects = null;
        /// <summary>
        /// The project that menu and toolbar commands act on; addProject and OpenRecovered set it
        /// to the newest project, and CloseProject sets it to projects[0] or null.
        /// </summary>
        private CTProject activeProject = null;
        /// <summary>
        /// Set when a screen window opens or is activated, and cleared by CloseScreen when that
        /// screen's window closes, so it is null while no screen is selected.
        /// </summary>
        private CTScreen lastSelectedScreen = null;
        private object lastdragged = null;

        private static string defaultLanguage = System.Globalization.CultureInfo.CurrentCulture.DisplayName;
        private static string defaultSettingsFileName = "Settings.xml";
        /// <summary>
        /// Settings live in the per-user application folder; loadSettings reads this path and
        /// saveSettings overwrites it.
        /// </summary>
        private static string defaultSettings = Path.Combine(Program.UserAppFolder, defaultSettingsFileName);
        private CTSettings settings = null;

        /// <summary>
        /// Static so other code can reach the form through Current; set in the constructor and set
        /// back to null only when FormClosing has not been cancelled.
        /// </summary>
        private static MainForm currentForm = null;
        /// <summary>
        /// Paths passed in at start-up, opened one by one in MainForm_Load after the settings are
        /// read.
        /// </summary>
        private string[] initialprojects = null;

        public CTComponent clipboard = null;
        /// <summary>
        /// OpenScreen replaces this with a new object each time it creates a screen window, so it
        /// refers to the one made for the most recently created window.
        /// </summary>
        private DesignerScriptingObject scriptingObject = null;
        /// <summary>
        /// Stamped onto each project made by CreateProject as its Version.
        /// </summary>
        public string fenrevanversion = "1.0";


        public MainForm(string[] initialProjects)
        {
            // InitializeComponent has to run first: it builds the dock panel, timer and menus that
            // the rest of the form uses.
            InitializeComponent();
            projects = new List<CTProject>();
            activeProject = null;
            currentForm = this;
            initialprojects = initialProjects;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The same layout file name is used as a file in the user folder and as the suffix of
            // the embedded default layout.
            string fl = "DockPanel_Designer.config";
            string configFile = Path.Combine(Program.UserAppFolder, fl);
            // LoadFromXml calls this delegate for each saved pane, so only window types that
            // GetContentFromPersistString recognises come back from the layout.
            DeserializeDockContent deserializeDockContent = new DeserializeDockContent(this.GetContentFromPersistString);
            if (File.Exists(configFile))
            {
                dockPanel.LoadFromXml(configFile, deserializeDockContent);
            }
            else
            {
                // With no saved layout yet, the built-in one under the FenreVan.Designer.Resources
                // prefix is used; the manifest stream is disposed once loading ends.
                using (Stream fs = Assembly.GetAssembly(typeof(MainForm)).GetManifestResourceStream("FenreVan.Designer.Resources." + fl))
                {
                    dockPanel.LoadFromXml(fs, deserializeDockContent);
                }
            }

            // Windows restored from the layout already exist at this point, so the check marks can
            // reflect them.
            toolbarToolStripMenuItem.Checked = toolbar != null && toolbar.Visible;
            reportsToolStripMenuItem.Checked = reportWindow != null ? reportWindow.Visible : false;

            // Settings must be loaded before the initial projects open, because OpenProject
            // records recent projects in them and the autosave interval below is read from them.
            loadSettings();

            if (initialprojects != null)
            {
                foreach (string prj in initialprojects)
                {
                    OpenProject(prj);
                }
            }

            // The interval is read from settings in milliseconds and replaces the designer's
            // 60000; settings_PropertyChanged keeps it in step later.
            timerAutosave.Interval = Settings.AutosaveInterval;
            timerAutosave.Start();
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Called by autosave with both flags true: a project with no Source is skipped without a
        /// dialog, and the others go through project.Save(). SetProjectSaved is not called on that
        /// path, so their unsaved mark stays.
        /// </summary>
        private void SaveAllProjects()
        {
            foreach (CTProject prj in projects)
            {
                SaveProject(prj, true, true);
            }
        }
        
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {

            bool cancel = false;

            // Walks backwards because CloseProject removes the project from the list; with three
            // projects it closes index 2, then 1, then 0 without skipping any.
            for (int i = projects.Count - 1; i >= 0; i--)
            {
                // Cancel in a save prompt, or in the save dialog it leads to, stops here; projects
                // already closed before it stay closed.
                if (CloseProject(projects[i]) == DialogResult.Cancel)
                {
                    cancel = true;
                    break;
                }
            }

            if (cancel)
            {
                // Setting e.Cancel keeps the form open, and the layout is not saved on this path.
                e.Cancel = true;
                return;
            }

            string configFile = Path.Combine(Program.UserAppFolder, "DockPanel_Designer.config");
            // The layout is written only after every project closed; next start MainForm_Load
            // reads it back from the user folder.
            dockPanel.SaveAsXml(configFile);

            currentForm = null;
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Runs after Load, so projects opened from initialprojects are already in the list and
            // OpenRecovered skips their temp folders.
            OpenRecovered();
        }

        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect; any other data keeps the default None, so the
            // drop is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.Copy;
        }

        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            foreach (var filepath in (string[])e.Data.GetData(DataFormats.FileDrop))
            {
                // The extension check is an ordinal, case-sensitive comparison, so "a.CTX" is
                // ignored; each match goes through OpenProject, which does not reopen a project
                // whose Source equals the path.
                if (Path.GetExtension(filepath) == ".ctx")
                    OpenProject(filepath);
            }
        }

        /// <summary>
        /// Returns the live list, not a copy; callers that change it bypass addProject and
        /// CloseProject.
        /// </summary>
        public List<CTProject> Projects
        {
            get { 
                return projects;
            }
        }

        /// <summary>
        /// Null before the form is constructed and after a close that was not cancelled.
        /// </summary>
        public static MainForm Current
        {
            get { return currentForm; }
        }

        /// <summary>
        /// Setting this does not load the project into any window; CloseProject sets it and then
        /// selects the project in the explorers itself.
        /// </summary>
        public CTProject ActiveProject
        {
            get
            {
                return activeProject;
            }
            set
            {
                    activeProject = value;
            }
        }

        public CTScreen LastSelectedScreen
        {
            get
            {
                return lastSelectedScreen;
            }
            set
            {
                lastSelectedScreen = value;
            }
        }

        public object LastDragged
        {
            get
            {
                return lastdragged;
            }
            set
            {
                lastdragged = value;
            }
        }
        
        public CTSettings Settings
        {
            get
            {
                return settings;
            }
            set
            {
                settings = value;
            }
        }

        public DesignerScriptingObject CurrentScriptingObject
        {
            get
            {
                return scriptingObject;
            }
            set
            {
                scriptingObject = value;
            }
        }

        /// <summary>
        /// Stays null until AddOutputMessage adds the first message, so readers must test for null
        /// as OpenProject does.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<OutputMessage> Messages { get; protected set; }

        /// <summary>
        /// Assigning replaces the field that GetWindow&lt;OutputWindow&gt; and
        /// Messages_CollectionChanged use.
        /// </summary>
        public OutputWindow OutputWindow
        {
            get
            {
                return outputWindow;
            }
            set
            {
                outputWindow = value;
            }
        }

        #region docking panels
        /// <summary>
        /// Hooked to every tool window GetWindow creates; the sender's type picks the View menu
        /// item whose check mark mirrors that window's visibility. Toolbar buttons have no checked
        /// state and are not touched.
        /// </summary>
        private void DockWindowVisibleChanged(object sender, EventArgs e)
        {
            if (sender is MultiLanguageWindow)
            {
                multilanguageWindowToolStripMenuItem.Checked = ((MultiLanguageWindow)sender).Visible;
            }
            if (sender is ScriptExplorer)
            {
                scriptExplorerToolStripMenuItem.Checked = ((ScriptExplorer)sender).Visible;
            }
            if (sender is PropertyWindow)
            {
                propertiesWindowToolStripMenuItem.Checked = ((PropertyWindow)sender).Visible;
            }
            if (sender is Toolbox)
            {
                toolboxToolStripMenuItem.Checked = ((Toolbox)sender).Visible;
            }
            if (sender is ResourceExplorer)
            {
                resourceExplorerToolStripMenuItem.Checked = ((ResourceExplorer)sender).Visible;
            }
            if (sender is VariablesWindow)
            {
                variableListToolStripMenuItem.Checked = ((VariablesWindow)sender).Visible;
            }
            if (sender is ReportWindow)
            {
                reportsToolStripMenuItem.Checked = ((ReportWindow)sender).Visible;
            }
            if (sender is RevisionWindow)
            {
                revisionsWindowToolStripMenuItem.Checked = ((RevisionWindow)sender).Visible;
            }
            if (sender is OutputWindow)
            {
                outputWindowToolStripMenuItem.Checked = ((OutputWindow)sender).Visible;
            }
            if (sender is EventsWindow)
            {
                eventListToolStripMenuItem.Checked = ((EventsWindow)sender).Visible;
            }
            if (sender is SearchWindow)
            {
                findToolStripMenuItem.Checked = ((SearchWindow)sender).Visible;
            }
        }

        /// <summary>
        /// Creates at most one live instance per window type and reuses it. The first
        /// GetWindow&lt;Toolbox&gt;() builds a Toolbox and hooks its events; later calls return
        /// that object until it closes, when the FormClosed lambda nulls the field and the next
        /// call builds a fresh one. A type not handled here yields null.
        /// </summary>
        private T GetWindow<T>() where T : class, IDockContent
        {
            if (typeof(T) == typeof(MultiLanguageWindow))
            {
                if (multiLanguageWindow == null)
                {
                    multiLanguageWindow = new MultiLanguageWindow();
                    multiLanguageWindow.VisibleChanged += new EventHandler(DockWindowVisibleChanged);
                    multiLanguageWindow.FormClosed += (sender, e) =>
                    {
                        multiLanguageWindow = null;
                    };
                }
                return multiLanguageWindow as T;
            }
            else if (typeof(T) == typeof(ScriptExplorer))
            {
                if (scriptExplorer == null)
                {
                    scriptExplorer = new ScriptExplorer();
                    scriptExplorer.VisibleChanged += new EventHandler(DockWindowVisibleChanged);
                    scriptExplorer.FormClosed += (sender, e) =>
                    {
                        scriptExplorer = null;
                    };
                }
                return scriptExplorer as T;
            }
            else if (typeof(T) == typeof(PropertyWindow))
            {
                if (propertyWindow == null)
                {
                    propertyWindow = new PropertyWindow();
                    propertyWindow.VisibleChanged += new EventHandler(DockWindowVisibleChanged);
                    propertyWindow.FormClosed += (sender, e) =>
                    {
                        propertyWindow = null;
                    };
                }
                return propertyWindow as T;
            }
            else if (typeof(T) == typeof(Toolbox))
            {
                if (toolbox == null)
                {
                    toolbox = new Toolbox();
                    toolbox.VisibleChanged += new EventHandler(DockWindowVisibleChanged);
                    toolbox.FormClosed += (sender, e) =>
                    {
                        toolbox = null;
                    };
                }
                return toolbox as T;
            }
            else if (typeof(T) == typeof(ResourceExplorer))
            {
                if (resourceExplorer == null)
                {
                    resourceExplorer = new ResourceExplorer();
                    resourceExplorer.VisibleChanged += new EventHandler(DockWindowVisibleChanged);
                    resourceExplorer.FormClosed += (sender, e) =>
                    {
                        resourceExplorer = null;
                    };
                }
                return resourceExplorer as T;
            }
            else if (typeof(T) == typeof(VariablesWindow))
            {
                if (variablesWindow == null)
                {
                    variablesWindow = new VariablesWindow();
                    variablesWindow.VisibleChanged += new EventHandler(DockWindowVisibleChanged);
                    variablesWindow.FormClosed += (sender, e) =>
                    {
                        variablesWindow = null;
                    };
                }
                return variablesWindow as T;
            }
            else if (typeof(T) == typeof(ReportWindow))
            {
                if (reportWindow == null)
                {
                    reportWindow = new ReportWindow();
                    reportWindow.VisibleChanged += new EventHandler(DockWindowVisibleChanged);
                    reportWindow.FormClosed += (sender, e) =>
                    {
                        reportWindow = null;
                    };
                }
                return reportWindow as T;
            }
            else if (typeof(T) == typeof(EventsWindow))
            {
                if (eventsWindow == null)
                {
                    eventsWindow = new EventsWindow();
                    eventsWindow.VisibleChanged += new EventHandler(DockWindowVisibleChanged);
                    eventsWindow.FormClosed += (sender, e) =>
                    {
                        eventsWindow = null;
                    };
                }
                return eventsWindow as T;
            }
            else if (typeof(T) == typeof(RevisionWindow))
            {
                if (revisionWindow == null)
                {
                    revisionWindow = new RevisionWindow();
                    revisionWindow.VisibleChanged += new EventHandler(DockWindowVisibleChanged);
                    revisionWindow.FormClosed += (sender, e) =>
                    {
                        revisionWindow = null;
                    };
                }
                return revisionWindow as T;
            }
            else if (typeof(T) == typeof(OutputWindow))
            {
                if (outputWindow == null)
                {
                    // Unlike the other windows, the output window is given this form in its
                    // constructor.
                    outputWindow = new FenreVan.Designer.OutputWindow(this);
                    outputWindow.VisibleChanged += new EventHandler(DockWindowVisibleChanged);
                    outputWindow.FormClosed += (sender, e) =>
                    {
                        outputWindow = null;
                    };
                }
                return outputWindow as T;
            }
            else if (typeof(T) == typeof(SearchWindow))
            {
                if (searchWindow == null)
                {
                    searchWindow = new SearchWindow();
                    searchWindow.VisibleChanged += new EventHandler(DockWindowVisibleChanged);
                    searchWindow.FormClosed += (sender, e) =>
                    {
                        searchWindow = null;
                    };
                }
                return searchWindow as T;
            }

            return default(T);
        }

        /// <summary>
        /// Maps a type name stored in the layout file back to a window. Only seven types are
        /// listed; any other name, including those of the events, revisions, output and search
        /// windows, gets null.
        /// </summary>
        private IDockContent GetContentFromPersistString(string persistString)
        {
            if (persistString == typeof(ScriptExplorer).ToString())
                return GetWindow<ScriptExplorer>();
            else if (persistString == typeof(PropertyWindow).ToString())
                return GetWindow<PropertyWindow>();
            else if (persistString == typeof(Toolbox).ToString())
                return GetWindow<Toolbox>();
            else if (persistString == typeof(VariablesWindow).ToString())
                return GetWindow<VariablesWindow>();
            else if (persistString == typeof(ResourceExplorer).ToString())
                return GetWindow<ResourceExplorer>();
            else if (persistString == typeof(MultiLanguageWindow).ToString())
                return GetWindow<MultiLanguageWindow>();
            else if (persistString == typeof(ReportWindow).ToString())
                return GetWindow<ReportWindow>();
            else
                return null;
        }

        /// <summary>
        /// Hides the window if it is shown, otherwise shows it in the main dock panel; its
        /// VisibleChanged then updates the matching menu check.
        /// </summary>
        private void ShowHidePanel(DockContent Panel)
        {
            if (Panel.Visible)
            {
                Panel.Hide();
            }
            else
            {
                Panel.Show(dockPanel);
            }
        }
        #endregion

        #region toolbar
        private void backgroundWorkerAutosave_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork runs on a pool thread, so the status text and the saves are marshalled to the
            // UI thread with Invoke, which blocks this thread until they finish.
            this.Invoke(new MethodInvoker(() =>
            {
                toolStripStatusLabel.Text = "Auto saving ...";
                SaveAllProjects();
            }));
            // The one-second pause keeps "Auto saving ..." on screen before RunWorkerCompleted
            // clears it.
            System.Threading.Thread.Sleep(1000);
        }

        private void timerAutosave_Tick(object sender, EventArgs e)
        {
            // If the previous autosave is still running the tick is skipped, since RunWorkerAsync
            // throws while the worker is busy.
            if(!backgroundWorkerAutosave.IsBusy)
            {
                backgroundWorkerAutosave.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on the UI thread once DoWork ends, even if it threw, and clears the autosave
        /// status.
        /// </summary>
        private void backgroundWorkerAutosave_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            toolStripStatusLabel.Text = "";
        }

        #endregion

        #region Common

        /// <summary>
        /// lineNumber is one-based with 0 meaning leave the caret alone; the editor takes a
        /// zero-based line, so lineNumber 12 moves the caret to index 11. An already open window is
        /// focused instead of a second one being created.
        /// </summary>
        public void OpenScript(CTResource resource, int lineNumber = 0)
        {
            if (resource.ScriptWindow != null)
            {
                resource.ScriptWindow.Focus();
                if (lineNumber > 0)
                {
                    resource.ScriptWindow.MoveCaretToLine(lineNumber - 1);
                }
            }
            else
            {
                ScriptWindow scriptWindow = new ScriptWindow();
                scriptWindow.Resource = resource;
                scriptWindow.Text = resource.Name;
                scriptWindow.Show(dockPanel, DockState.Document);
                // Storing the window on the resource is what lets the next call reuse it;
                // scriptwindow_FormClosed clears it again through CloseScript.
                resource.ScriptWindow = scriptWindow;
                if (lineNumber > 0)
                {
                    scriptWindow.MoveCaretToLine(lineNumber - 1);
                }
                scriptWindow.Activated += new EventHandler(this.scriptwindow_Activated);
                scriptWindow.FormClosed += scriptwindow_FormClosed;
            }
        }

        public void CloseScript(CTResource resource)
        {
            // Dropping the reference makes the next OpenScript build a new window.
            resource.ScriptWindow = null;
        }

        private void scriptwindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloseScript(((ScriptWindow)sender).Resource);
        }

        /// <summary>
        /// Keeps the resource explorer's selection on the script whose window was activated.
        /// </summary>
        private void scriptwindow_Activated(object sender, EventArgs e)
        {
            if (resourceExplorer != null)
            {
                resourceExplorer.SetSelectedResource(((ScriptWindow)sender).Resource);
            }
        }

        /// <summary>
        /// Passes the drop position to the resource explorer; nothing happens while it is closed.
        /// </summary>
        public void AddSelectedResource(int posX = 0, int posY = 0)
        {

            if (resourceExplorer != null)
            {
                resourceExplorer.InsertSelectedResource(posX, posY);
            }
        }

        #endregion

        #region Multi-language
        /// <summary>
        /// A screen is loaded together with its parent project; the project overload below passes
        /// null for the screen.
        /// </summary>
        public void LoadLanguages(CTScreen screen)
        {
            if (multiLanguageWindow != null)
            {
                multiLanguageWindow.LoadScreen(screen.Parent, screen);
            }
        }

        public void LoadLanguages(CTProject project)
        {
            if (multiLanguageWindow != null)
            {
                multiLanguageWindow.LoadScreen(project, null);
            }
        }
        #endregion

        #region Variables
        public void LoadVariables(CTProject project)
        {
            if (variablesWindow != null)
            {
                variablesWindow.LoadProject(project);
            }
        }
        #endregion

        #region Reports
        public void LoadReports(CTProject project)
        {
            if (reportWindow != null)
            {
                reportWindow.LoadReports(project);
            }
        }
        #endregion

        #region Screens

        /// <summary>
        /// Searches prj's screens, or the active project's when prj is null. The loop does not stop
        /// at a match, so if two screens share an id the last one is returned; no match gives null.
        /// </summary>
        public CTScreen GetScreenById(string id, CTProject prj = null)
        {
            CTScreen screen = null;
            if (prj != null)
            {
                foreach (CTScreen scrn in prj.Screens)
                {
                    if (scrn.Id == id)
                    {
                        screen = scrn;
                    }
                }
            }
            else
            {
                foreach (CTScreen scrn in ActiveProject.Screens)
                {
                    if (scrn.Id == id)
                    {
                        screen = scrn;
                    }
                }
            }
            return screen;
        }

        /// <summary>
        /// Records the screen as last selected, then focuses its open window or creates one.
        /// lineNumber follows the same one-based rule as OpenScript: 3 opens the editor at index 2.
        /// </summary>
        public void OpenScreen(CTScreen screen, int lineNumber = 0)
        {
            LastSelectedScreen = screen;
            if (screen.ScreenWindow != null)
            {
                screen.ScreenWindow.Focus();
                if (lineNumber > 0)
                {
                    screen.ScreenWindow.OpenEditor(lineNumber - 1);
                }
            }
            else
            {
                ScreenWindow screenWindow = new ScreenWindow(this);
                screenWindow.Screen = screen;
                // An asterisk after the id marks a modified screen, e.g. "Home*"; the tooltip
                // reads the project name followed by the id in brackets, e.g. "Shop(Home)".
                screenWindow.Text = screen.Id + (screen.Modified ? "*" : "");
                screenWindow.ToolTipText = screen.Parent.Name + "(" + screen.Id + ")";
                screenWindow.Show(dockPanel, DockState.Document);
                screen.ScreenWindow = screenWindow;
                if (lineNumber > 0)
                {
                    screenWindow.OpenEditor(lineNumber - 1);
                }
                screenWindow.Activated += new EventHandler(this.screenwindow_Activated);
                screenWindow.FormClosed += screenwindow_FormClosed;

                // Each new screen window gets a new scripting object, and the shared field is
                // replaced with it, so CurrentScriptingObject follows the latest window created
                // rather than the active one.
                scriptingObject = new DesignerScriptingObject(this);
                screenWindow.SetScriptingObject(scriptingObject);
            }
        }

        private void screenwindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloseScreen(((ScreenWindow)sender).Screen);
        }

        private void screenwindow_Activated(object sender, EventArgs e)
        {
            // Activation makes this screen the LastSelectedScreen and selects it in the script
            // explorer when that is open.
            LastSelectedScreen = ((ScreenWindow)sender).Screen;
            if (scriptExplorer != null)
            {
                scriptExplorer.SetSelectedScreen(((ScreenWindow)sender).Screen);
            }
        }

        /// <summary>
        /// Clearing ScreenWindow lets OpenScreen build a new window next time; LastSelectedScreen
        /// is cleared only if it pointed at this screen.
        /// </summary>
        public void CloseScreen(CTScreen screen)
        {
            screen.ScreenWindow = null;
            if (LastSelectedScreen == screen)
            {
                LastSelectedScreen = null;
            }
        }

        /// <summary>
        /// Reloads the whole project in the events window; the overload below loads a single screen
        /// instead.
        /// </summary>
        public void LoadEventsWindow()
        {
            if (eventsWindow != null)
            {
                    eventsWindow.LoadProject();
            }
        }

        public void LoadEventsWindow(CTScreen screen)
        {
            if (eventsWindow != null)
            {
                eventsWindow.LoadScreen(screen);
            }
        }

        #endregion

        #region Components

        #endregion

        #region Tools

        #region Output window

        /// <summary>
        /// Creates the message list on first use and subscribes to it once, so every later Add or
        /// Clear refreshes the output window if it is open. Time is taken from the local clock.
        /// </summary>
        public void AddOutputMessage(short type, string message, string url, string line)
        {
            if (Messages == null)
            {
                Messages = new System.Collections.ObjectModel.ObservableCollection<OutputMessage>();
                Messages.CollectionChanged += Messages_CollectionChanged;
            }

            Messages.Add(new OutputMessage()
            {
                Time = DateTime.Now,
                Line = line,
                Message = message,
                Type = type,
                Url = url
            });
        }

        /// <summary>
        /// Raised for adds and for Clear alike; with the output window closed the change is only
        /// kept in Messages.
        /// </summary>
        private void Messages_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (outputWindow != null)
            {
                outputWindow.SetMessages();
            }
        }

        public void ClearOutputMessages()
        {
            if (Messages != null)
            {
                Messages.Clear();
            }
        }
        #endregion

        /// <summary>
        /// Delegates to the toolbox, and does nothing while the toolbox window is not open.
        /// </summary>
        public void AddComponent(Type type, int X = 0, int Y = 0)
        {
            if (toolbox != null)
            {
                toolbox.AddComponent(type, X, Y);
            }
        }

        #endregion


        /// <summary>
        /// Lets the menu open only when the control under the cursor is a dock window in Document
        /// state; over tool windows or empty space the opening is cancelled.
        /// </summary>
        private void contextMenuDockPanel_Opening(object sender, CancelEventArgs e)
        {
            Point cp = dockPanel.PointToClient(Cursor.Position);
            Control ch = dockPanel.GetChildAtPoint(cp);
            if (ch is DockWindow && ((DockWindow)ch).DockState == DockState.Document)
            {
                return;
            }
            e.Cancel = true;
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Acts on the active document, which need not be the tab that was right-clicked.
            DockContent content = dockPanel.ActiveDocument as DockContent;
            if (content != null)
            {
                content.Close();
            }
        }

        private void closeAllButThisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Iterates backwards because closing content removes it from the pane's Contents; only
            // the active content of the active document pane is kept.
            for (int x = dockPanel.ActiveDocumentPane.Contents.Count - 1; x >= 0; x--)
            {
                IDockContent dc = dockPanel.ActiveDocumentPane.Contents[x];
                if (dc != dockPanel.ActiveDocumentPane.ActiveContent)
                {
                    dc.DockHandler.Close();
                }
            }
        }

        #region file menu
        private void mainMenu_MenuActivate(object sender, EventArgs e)
        {
            // Each time the menu bar activates, the project commands are enabled or disabled by
            // whether a project is active.
            bool show = ActiveProject != null;
            saveProjectToolStripMenuItem.Enabled = show;
            saveProjectAsToolStripMenuItem.Enabled = show;
            closeProjectToolStripMenuItem.Enabled = show;
            runAcriveProjectToolStripMenuItem.Enabled = show;
        }

        private void newProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateProject();
        }

        private void openProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A null path makes OpenProject ask for the file with a dialog.
            OpenProject(null);
        }

        private void saveProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no active project SaveProject does nothing and returns OK.
            SaveProject(ActiveProject);
        }

        private void saveProjectAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveProjectAs(ActiveProject);
        }

        private void closeProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CloseProject(ActiveProject);
        }

        private void runAcriveProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TestActiveProject();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which asks about each project and can cancel the exit.
            Close();
        }

        #region Recent projects
        private void recentProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Tag holds the CTRecent set in setRecentInMenu; its Location is handed to
            // OpenProject, which records it as most recent again when the project is not already
            // open.
            CTRecent Recent =(CTRecent)((ToolStripMenuItem)sender).Tag;
            OpenProject(Recent.Location);
        }
        #endregion

        #endregion
        
        #region view menu
        private void scriptExplorerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<ScriptExplorer>());
        }

        private void eventListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<EventsWindow>());
        }

        private void revisionsWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<RevisionWindow>());
        }

        private void propertiesWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<PropertyWindow>());
        }

        private void toolboxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<Toolbox>());
        }

        private void variableListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<VariablesWindow>());
        }
                
        private void multilanguageWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<MultiLanguageWindow>());
        }

        private void toolbarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The toolbar is not a dock window, so its check mark is set here rather than by
            // DockWindowVisibleChanged.
            toolbar.Visible = !toolbar.Visible;
            toolbarToolStripMenuItem.Checked = toolbar.Visible;
        }

        private void resourceExplorerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<ResourceExplorer>());
        }

        private void outputWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<OutputWindow>());
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modally, centred on this form.
            new SettingsWindow() { StartPosition = FormStartPosition.CenterParent }.ShowDialog();
        }

        private void reportsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<ReportWindow>());
        }

        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<SearchWindow>());
        }
        #endregion

        #region multilanguage menu
        /// <summary>
        /// Rebuilds all three submenus on each opening from the cultures the platform knows. With
        /// no active project they are disabled and keep their previous items.
        /// </summary>
        private void multiLanguageToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {

            if (ActiveProject == null)
            {
                addNewLanguageToolStripMenuItem.Enabled = false;
                removeLanguageToolStripMenuItem.Enabled = false;
                setDefaultLanguageToolStripMenuItem.Enabled = false;
                return;
            }
            else
            {
                addNewLanguageToolStripMenuItem.Enabled = true;
                removeLanguageToolStripMenuItem.Enabled = true;
                setDefaultLanguageToolStripMenuItem.Enabled = true;
            }

            //construct new submenu for available languages
            List<String> actualLanguages = ActiveProject.Languages.Select(l => l.Id).ToList<String>();
            String projectDefaultLanguage = ActiveProject.DefaultLanguage;
            String selectedLanguage = ActiveProject.ActiveLanguage;

            // Only specific cultures such as en-US are listed, sorted by display name; a project
            // language whose id is not among them has no entry in any submenu.
            System.Globalization.CultureInfo[] cinfoList = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures);
            List<System.Globalization.CultureInfo> cinfoSort = new List<System.Globalization.CultureInfo>();

            foreach (System.Globalization.CultureInfo cinfo in cinfoList)
            {
                cinfoSort.Add(cinfo);
            }

            cinfoSort.Sort((x, y) => x.DisplayName.CompareTo(y.DisplayName));
            // These collections are separate from the toolbar's own Items and only gather the new
            // items before they are added to the submenus.
            ToolStripItemCollection newItems = new ToolStripItemCollection(toolbar, new ToolStripItem[] { });
            ToolStripItemCollection removeItems = new ToolStripItemCollection(toolbar, new ToolStripItem[] { });
            ToolStripItemCollection defaultItems = new ToolStripItemCollection(toolbar, new ToolStripItem[] { });
            ToolStripItem item = null;
            foreach (System.Globalization.CultureInfo c in cinfoSort)
            {
                // A culture not yet in the project goes only to Add; one already present goes to
                // Remove and to Set Default as two separate items, since a menu item can have only
                // one parent.
                if (actualLanguages.IndexOf(c.Name) < 0)
                {
                    item = new ToolStripMenuItem(c.DisplayName);
                    item.Tag = c.Name;
                    newItems.Add(item);
                }
                else
                {
                    item = new ToolStripMenuItem(c.DisplayName);
                    item.Tag = c.Name;
                    // The active and default languages cannot be removed, so their Remove entries
                    // are disabled.
                    if (c.Name == selectedLanguage || c.Name == projectDefaultLanguage)
                    {
                        item.Enabled = false;
                    }
                    removeItems.Add(item);

                    item = new ToolStripMenuItem(c.DisplayName);
                    item.Tag = c.Name;
                    if (String.Equals(projectDefaultLanguage, c.Name))
                    {
                        ((ToolStripMenuItem)item).Checked = true;
                    }
                    defaultItems.Add(item);
                }
            }

            // Old items are cleared first so repeated openings do not pile up entries.
            addNewLanguageToolStripMenuItem.DropDownItems.Clear();
            removeLanguageToolStripMenuItem.DropDownItems.Clear();
            setDefaultLanguageToolStripMenuItem.DropDownItems.Clear();

            addNewLanguageToolStripMenuItem.DropDownItems.AddRange(newItems);
            removeLanguageToolStripMenuItem.DropDownItems.AddRange(removeItems);
            setDefaultLanguageToolStripMenuItem.DropDownItems.AddRange(defaultItems);
        }

        private void addNewLanguageToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Tag carries the culture name, e.g. "fr-FR", which becomes the new language's Id.
            String language = e.ClickedItem.Tag as String;
            //add the new language
            ActiveProject.Languages.Add(new CTLanguage() { Id = language });
        }

        private void removeLanguageToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            String selectedLanguage = e.ClickedItem.Tag as String;
            // Removal needs the language to be neither active nor default and a Yes answer; No and
            // Cancel both leave it in place.
            if ((selectedLanguage != ActiveProject.ActiveLanguage) && (selectedLanguage != ActiveProject.DefaultLanguage) &&
                (DialogResult.Yes == MessageBox.Show(@"Are you sure you want to remove '" + e.ClickedItem.Text + "' as available language?\nNote that this will also remove all translations for this language!", "FenreVan", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question)))
            {
                // The project's language with this id is removed, and then its translations.
                CTLanguage l = ActiveProject.Languages.SingleOrDefault(lg => lg.Id == selectedLanguage);
                ActiveProject.Languages.Remove(l);
                ActiveProject.removeTranslationsForLanguage(l.Id);
            }
        }

        private void setDefaultLanguageToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            //set new project default language
            String language = e.ClickedItem.Tag as String;
            // Tag carries the culture name; the multi-language window is then reloaded for the
            // whole project so it shows the new default.
            ActiveProject.DefaultLanguage = language;
            LoadLanguages(ActiveProject);
        }
        #endregion

        private void closeAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing a form changes Application.OpenForms, so the enumeration stops after each
            // close and starts again; the loop ends on a pass that finds no ScreenWindow. Tool
            // windows and script windows stay open.
            bool exitLoop = true;
            while (exitLoop)
            {
                exitLoop = false;

                foreach (Form form in Application.OpenForms)
                {
                    if (form is ScreenWindow)
                    {
                        form.Close();
                        exitLoop = true;
                        break;
                    }
                }
            }
        }

        #region help menu

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modally, centred on this form.
            new AboutBox() { StartPosition = FormStartPosition.CenterParent }.ShowDialog();
        }

        private void apiDocToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An empty string means extraction threw; any other value is a path in the temp folder
            // that is handed to the shell to open.
            String resource = GetFileFromResources("FenreVan_javascript_API.pdf");
            if (resource != "")
            {
                // Where no program is registered for .pdf, Start throws; the user is told where the file is.
                try { new System.Diagnostics.Process() { StartInfo = new System.Diagnostics.ProcessStartInfo(resource) }.Start(); }
                catch (Win32Exception ex) { MessageBox.Show(ex.Message + "\n" + resource, "FenreVan", MessageBoxButtons.OK, MessageBoxIcon.Information); }
            }
        }

        private void docToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Works like the API documentation item, with the tutorial file.
            String resource = GetFileFromResources("FenreVan_Designer_Tutorial.pdf");
            if (resource != "")
            {
                // Where no program is registered for .pdf, Start throws; the user is told where the file is.
                try { new System.Diagnostics.Process() { StartInfo = new System.Diagnostics.ProcessStartInfo(resource) }.Start(); }
                catch (Win32Exception ex) { MessageBox.Show(ex.Message + "\n" + resource, "FenreVan", MessageBoxButtons.OK, MessageBoxIcon.Information); }
            }
        }

        #endregion

        #region generec methodes

        /// <summary>
        /// Copies the named manifest resource into the temp folder under the same file name,
        /// overwriting an earlier copy, and returns that path. Any exception turns the result into
        /// an empty string; when no resource has that name nothing is written but the path is still
        /// returned.
        /// </summary>
        public string GetFileFromResources(String fn)
        {
            String resourceName = "FenreVan.Resources." + fn;
            String tempFolder = Path.GetTempPath();
            String resource = Path.Combine(tempFolder, fn);
            try
            {
                // Manifest names here use the FenreVan.Resources prefix, unlike the layout file,
                // which sits under FenreVan.Designer.Resources.
                using (Stream apiDoc = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                {
                    if (apiDoc != null)
                    {
                        if (!Directory.Exists(tempFolder))
                        {
                            Directory.CreateDirectory(tempFolder);
                        }
                        // The buffer is sized to the whole resource stream and filled with one
                        // Read call before the bytes are written out.
                        byte[] buffer = new byte[apiDoc.Length];
                        apiDoc.Read(buffer, 0, buffer.Length);
                        File.WriteAllBytes(resource, buffer);
                    }
                }
            }
            catch (Exception)
            {
                resource = "";
            }
            return resource;
        }

        #endregion

        #region toolbar events
        private void toolBarButtonNew_Click(object sender, EventArgs e)
        {
            // Same as File > New Project.
            CreateProject();
        }

        private void toolBarButtonSave_Click(object sender, EventArgs e)
        {
            SaveProject(ActiveProject);
        }

        private void toolBarButtonOpen_Click(object sender, EventArgs e)
        {
            OpenProject(null);
        }

        private void toolBarButtonScriptExplorer_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<ScriptExplorer>());
        }

        private void toolBarButtonPropertyWindow_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<PropertyWindow>());
        }

        private void toolBarButtonToolbox_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<Toolbox>());
        }

        private void toolBarButtonVariables_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<VariablesWindow>());
        }

        private void toolBarButtonLanguages_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<MultiLanguageWindow>());
        }

        private void toolbarButtonResources_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<ResourceExplorer>());
        }

        private void toolBarButtonRunProject_Click(object sender, EventArgs e)
        {
            // Same as File > Run Active Project.
            TestActiveProject();
        }

        private void toolBarButtonFirebug_Click(object sender, EventArgs e)
        {
            // Acts only when a screen has been selected.
            if (LastSelectedScreen != null)
            {
                LastSelectedScreen.addFirebug();
            }
        }
        private void toolbarButtonRevisions_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<RevisionWindow>());
        }

        private void toolbarButtonReports_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<ReportWindow>());
        }

        private void toolbarButtonFind_Click(object sender, EventArgs e)
        {
            ShowHidePanel(GetWindow<SearchWindow>());
        }

        #endregion

        #region OPutput events

        /// <summary>
        /// Maps a file path, such as one named in an output message, back to an editor. The project
        /// is the one whose TempFolder occurs in the path, the last one if several match; a path
        /// through a Screens folder opens the screen whose URL has the same file name, and a Css or
        /// Scripts path opens the matching resource. No match does nothing.
        /// </summary>
        public void OpenFile(string file, int lineNumber = 0)
        {
            CTProject prj = null;
            foreach (CTProject project in projects)
            {
                if (file.Contains(project.TempFolder))
                {
                    prj = project;
                }
            }
            if (prj != null)
            {
                if (file.Contains(Path.DirectorySeparatorChar + "Screens"))
                {
                    foreach (CTScreen screen in prj.Screens)
                    {
                        if (Path.GetFileName(screen.URL) == Path.GetFileName(file))
                        {
                            OpenScreen(screen, lineNumber);
                        }
                    }
                }
                if (file.Contains(Path.DirectorySeparatorChar + "Css") || file.Contains(Path.DirectorySeparatorChar + "Scripts"))
                {
                    foreach (CTResource resource in prj.Resources)
                    {
                        if (Path.GetFileName(resource.Location) == Path.GetFileName(file))
                        {
                            OpenScript(resource, lineNumber);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds every open project to the script and resource explorers, but only to an explorer
        /// that is open and still has no nodes, so no project is listed twice.
        /// </summary>
        public void CheckOpenProjects()
        {
            bool startscriptexplorer = false;
            bool startresourceexplorer = false;
            startscriptexplorer = scriptExplorer != null ? !scriptExplorer.HasNodes() : false;
            startresourceexplorer = resourceExplorer != null ? !resourceExplorer.HasNodes() : false;

            foreach (CTProject project in projects)
            {
                if (startscriptexplorer)
                {
                    scriptExplorer.AddProject(project);
                }
                if (startresourceexplorer)
                {
                    resourceExplorer.AddProject(project);
                }
            }
        }
        #endregion

        #region Project file functions

        /// <summary>
        /// Offers to recover project folders left in the designer temp folder. Folders of projects
        /// already open are excluded, and so are folders whose .lock file fails to open with a
        /// sharing or lock violation.
        /// </summary>
        private void OpenRecovered()
        {
            string[] recovery = Directory.GetDirectories(Program.UserTempFolderDesigner);
            if (recovery.Count() > 0)
            {
                recovery = (from w in recovery
                            where !(from p in Projects
                                    select p.TempFolder).Contains(w)
                            select w).ToArray();
            }

            List <string> locked = new List<string>();
            foreach (string folder in recovery)
            {
                if (IsFileLocked(folder + "//.lock"))
                {
                    locked.Add(folder);
                }
            }

            recovery = (from w in recovery
                      where !locked.Contains(w)
                      select w).ToArray();

            if (recovery.Count() > 0)
            {
                // Yes reopens every remaining candidate; No deletes every candidate folder with
                // its contents.
                if (DialogResult.Yes == MessageBox.Show("FenreVan has found some unsaved projects, do you want to recover these?", "Recover projects", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    foreach (string folder in recovery)
                    {
                        // A recovered project is marked changed so that closing it asks to save.
                        // Unlike addProject, only the two explorers are told about it.
                        CTProject project = CTProject.readProject(folder, true);
                        if (project != null)
                        {
                            projects.Add(project);
                            if (scriptExplorer != null)
                            {
                                scriptExplorer.AddProject(project);
                            }
                            if (resourceExplorer != null)
                            {
                                resourceExplorer.AddProject(project);
                            }

                            // The last recovered project ends up active.
                            activeProject = project;
                            project.Changed = true;
                            SetProjectChanged(project);
                            project.PropertyChanged += prj_PropertyChanged;
                        }
                    }
                }
                else
                {
                    foreach (string folder in recovery)
                    {
                        Directory.Delete(folder, true);
                    }
                }
            }
        }

        /// <summary>
        /// Picks a name no open project uses, compared case-insensitively: "New Project", then "New
        /// Project (2)", "(3)" and so on. With "New Project" and "new project (2)" open, the loop
        /// ends on "New Project (3)".
        /// </summary>
        private void CreateProject()
        {
            toolStripStatusLabel.Text = "Opening default template ...";
            String projectName = "New Project";
            int i = 1;
            bool checkName = true;
            while (checkName)
            {
                checkName = false;
                foreach (CTProject project in projects)
                {
                    if (string.Compare(projectName, project.Name, true) == 0)
                    {
                        checkName = true;
                        break;
                    }
                }
                if (checkName)
                {
                    i++;
                    projectName = String.Format("New Project ({0})", i);
                }
            }

            // fm.removeTempDir and Dispose below run whether or not the dialog returned OK.
            NewProjectWindow fm = new NewProjectWindow(projectName, Settings.DefaultTemplate);
            fm.StartPosition = FormStartPosition.CenterParent;
            fm.FormBorderStyle = FormBorderStyle.FixedDialog;
            fm.FormClosing += fm.NewProject_FormClosing;

            toolStripStatusLabel.Text = "";

            fm.ShowDialog();
            if (fm.DialogResult == DialogResult.OK)
            {
                toolStripStatusLabel.Text = "Creating project ...";
                // The new project is stamped with the current Windows account name and the time as
                // creator and modifier, and marked changed because it has not been saved yet.
                CTProject prj = CTProject.Create(fm.templateproject.TempFolder);
                prj.CreatedBy = WindowsIdentity.GetCurrent().Name;
                prj.setDateCreated(DateTime.Now);
                prj.ModifiedBy = WindowsIdentity.GetCurrent().Name;
                prj.setDateModified(DateTime.Now);
                prj.Name = fm.ProjectName;
                prj.Changed = true;
                prj.Languages = fm.Languages;
                prj.Version = fenrevanversion;
                addProject(prj);
                // The screen with the lowest DisplayOrder opens first.
                if (prj.Screens.Count > 0)
                {
                    OpenScreen(prj.Screens.OrderBy(s => s.DisplayOrder).First(), 0);
                }
                toolStripStatusLabel.Text = "";
            }
            fm.removeTempDir();
            fm.Dispose();
        }

        /// <summary>
        /// Tries to open the file: a sharing violation (Win32 error 32) or lock violation (33)
        /// counts as locked. Success and any other IOException, such as a missing file, count as
        /// not locked; exceptions that are not IOException are not caught.
        /// </summary>
        public bool IsFileLocked(string filePath)
        {
            try
            {
                using (File.Open(filePath, System.IO.FileMode.Open)) { }
            }
            catch (IOException e)
            {
                // The Win32 code sits in the low 16 bits of the HRESULT: 0x80070020 & 0xFFFF gives
                // 0x20, which is 32.
                var errorCode = Marshal.GetHRForException(e) & ((1 << 16) - 1);
                return errorCode == 32 || errorCode == 33;
            }
            return false;
        }

        /// <summary>
        /// Opens a project and adds it to the project list.
        /// </summary>
        public bool OpenProject(string path)
        {
            // With no path a file dialog asks for one, and cancelling returns false. An already
            // open project is not reopened: its explorer node is selected, and it is validated and
            // its first screen opened again.
            if (string.IsNullOrEmpty(path))
            {
                OpenFileDialog fd = new OpenFileDialog();
                fd.InitialDirectory = System.Windows.Forms.Application.ExecutablePath;
                fd.Filter = Statics.FileFilter["Project"];
                fd.FilterIndex = 1;
                fd.RestoreDirectory = true;
                if (fd.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                path = fd.FileName;
            };

            CTProject prj = null;
            foreach (CTProject project in projects)
            {
                // Paths are compared as plain strings, so two spellings of the same file count as
                // different projects.
                if (project.Source == path)
                {
                    prj = project;
                }
            }
            if (prj == null)
            {
                toolStripStatusLabel.Text = "Opening project ...";
                // A null from CTProject.Open means the project could not be opened, and false is
                // returned.
                prj = CTProject.Open(path, true);
                if (prj == null)
                {
                    toolStripStatusLabel.Text = "";
                    return false;
                }
                prj.Source = path;
                addProject(prj);
                // Recording goes through addRecentProject, which skips paths under the temp
                // folder.
                addRecentProject(prj.Name, path);
            }
            else
            {
                SelectExplorerNode(prj.ExplorerNode);
            }
            toolStripStatusLabel.Text = "";
            if (prj != null)
            {
                // Validation warnings are shown but do not stop the project from opening.
                String validate = prj.Validate();
                if (!String.IsNullOrEmpty(validate))
                {
                    MessageBox.Show("Warnings found in this project:\n\n" + validate, "Validate project", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                
            }
            if (prj.Screens.Count > 0)
            {
                OpenScreen(prj.Screens.OrderBy(s => s.DisplayOrder).First(), 0);
            }
            // If output messages exist, the output window is created if needed and shown.
            if (Messages != null && Messages.Count() > 0)
            {
                GetWindow<OutputWindow>().Show(dockPanel);
            }
            return true;
        }

        /// <summary>
        /// Hooked on each project by addProject and OpenRecovered; any property change refreshes
        /// the name in both explorer nodes and marks the project changed, which adds "*" in the
        /// script explorer.
        /// </summary>
        public void prj_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            CTProject prj = (CTProject)sender;
            if (prj.ExplorerNode != null)
            {
                prj.ExplorerNode.Text = prj.Name;
            }
            if (prj.ResourceNode != null)
            {
                prj.ResourceNode.Text = prj.Name;
            }
            SetProjectChanged(prj);
        }
        
        /// <summary>
        /// Makes the new project active and loads it into each tool window that is currently open,
        /// then hooks its PropertyChanged.
        /// </summary>
        private void addProject(CTProject project)
        {
            projects.Add(project);
            activeProject = project;
            if (scriptExplorer != null)
            {
                scriptExplorer.AddProject(project);
            }
            if (resourceExplorer != null)
            {
                resourceExplorer.AddProject(project);
            }
            if (variablesWindow != null)
            {
                variablesWindow.LoadProject(project);
            }
            if (multiLanguageWindow != null)
            {
                multiLanguageWindow.LoadScreen(project, null);
            }
            if (reportWindow != null)
            {
                reportWindow.LoadReports(project);
            }
            project.PropertyChanged += new PropertyChangedEventHandler(this.prj_PropertyChanged);
        }

        /// <summary>
        /// Saves a project to its source path.
        /// </summary>
        public DialogResult SaveProject(CTProject project, bool noSaveIfNoSource = false, bool noSaveToDisk = false)
        {
            // The result stays OK unless the save dialog is shown, in which case it is that
            // dialog's answer; CloseProject and FormClosing rely on Cancel coming back from here.
            DialogResult result = DialogResult.OK;
            if (project != null)
            {
                // The handler is detached while ModifiedBy and the modified date are set, so these
                // edits do not mark the project changed; it is attached again at the end.
                project.PropertyChanged -= prj_PropertyChanged;
                project.ModifiedBy = WindowsIdentity.GetCurrent().Name;
                project.setDateModified(DateTime.Now);
                // A project without Source gets a save dialog unless noSaveIfNoSource is set; the
                // suggested name drops spaces, so "My App" becomes "MyApp.ctx".
                if (string.IsNullOrEmpty(project.Source))
                {
                    if (!noSaveIfNoSource)
                    {
                        SaveFileDialog fd = new SaveFileDialog();
                        fd.InitialDirectory = System.Windows.Forms.Application.ExecutablePath;
                        fd.Filter = Statics.FileFilter["Project"];
                        fd.FilterIndex = 1;
                        fd.FileName = project.Name.Replace(" ", String.Empty) + ".ctx";
                        fd.RestoreDirectory = true;
                        if ((result = fd.ShowDialog()) == DialogResult.OK)
                        {
                            project.Source = fd.FileName;
                            addRecentProject(project.Name, project.Source);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(project.Source))
                {
                    // With noSaveToDisk, project.Save() is used and SetProjectSaved is not called,
                    // so the project stays marked changed; otherwise SaveAs writes to Source and
                    // only a successful write clears the mark.
                    if (noSaveToDisk)
                    {
                        project.Save();
                    } 
                    else if (project.SaveAs(project.Source))
                    {
                        SetProjectSaved(project);
                    }
                }

                project.PropertyChanged += prj_PropertyChanged;
            }
            return result;
        }

        /// <summary>
        /// Saves the project, asks location.
        /// </summary>
        private bool SaveProjectAs(CTProject project)
        {
            // The dialog starts in the folder and with the name of the current Source when there
            // is one; otherwise it starts at the executable path with the space-free name. False
            // comes back for a null project or a cancelled dialog. The path goes into recent
            // projects whatever SaveAs returns, while Source and the saved mark change only on
            // success.
            if (project != null)
            {
                SaveFileDialog fd = new SaveFileDialog();
                fd.InitialDirectory = System.Windows.Forms.Application.ExecutablePath;
                fd.Filter = Statics.FileFilter["Project"];
                fd.FilterIndex = 1;
                fd.RestoreDirectory = true;
                if (!string.IsNullOrEmpty(project.Source))
                {
                    fd.InitialDirectory = Path.GetDirectoryName(project.Source);
                    fd.FileName = Path.GetFileName(project.Source);
                }
                else
                {
                    fd.FileName = project.Name.Replace(" ", String.Empty) + ".ctx";
                }
                if (fd.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                if (project.SaveAs(fd.FileName))
                {
                    project.Source = fd.FileName;

                    SetProjectSaved(project);
                }
                addRecentProject(project.Name, fd.FileName);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns No for a null project, Yes when there was nothing to save, and otherwise the
        /// user's answer or SaveProject's result. A project is closed only if the answer was No or
        /// the save left it unchanged.
        /// </summary>
        public DialogResult CloseProject(CTProject project)
        {
            if (project == null)
            {
                return DialogResult.No;
            }
            DialogResult result = DialogResult.Yes;

            bool closeProject = true;
            if (project.Changed)
            {
                DialogResult dr = MessageBox.Show("Do you want to save the changes you made to \"" + project.Name + "\"?", "Unsaved Project", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                result = dr;
                if (dr == DialogResult.Yes)
                {
                    result = SaveProject(project);
                    // If the save dialog was cancelled or the write failed, Changed is still true
                    // and the project stays open.
                    closeProject = !project.Changed;
                }
                if (dr == DialogResult.Cancel)
                {
                    closeProject = false;
                }
            }

            if (closeProject)
            {
                try
                {
                    // If any step in this block throws, the steps after it are skipped and the
                    // error is shown; the result is still returned.
                    project.removeLock();
                    Directory.Delete(project.TempFolder, true);

                    if (scriptExplorer != null)
                    {
                        scriptExplorer.CloseProject(project);
                    }
                    if (resourceExplorer != null)
                    {
                        resourceExplorer.CloseProject(project);
                    }
                    if (variablesWindow != null)
                    {
                        variablesWindow.CloseProject(project);
                    }
                    if (multiLanguageWindow != null)
                    {
                        multiLanguageWindow.CloseProject(project);
                    }

                    // Open editors of the project are disposed directly rather than closed.
                    foreach (CTScreen screen in project.Screens)
                    {
                        if (screen.ScreenWindow != null)
                        {
                            screen.ScreenWindow.Dispose();
                        }
                    }
                    foreach (CTResource resource in project.Resources)
                    {
                        if (resource.ScriptWindow != null)
                        {
                            resource.ScriptWindow.Dispose();
                        }
                    }

                    projects.Remove(project);
                    if (projects.Count() > 0)
                    {
                        // The first remaining project becomes active and is selected in both
                        // explorers.
                        ActiveProject = projects[0];
                    }
                    else
                    {
                        ActiveProject = null;
                    }
                    if (ActiveProject != null)
                    {
                        SelectProjectInScriptExplorer(ActiveProject);
                        SelectProjectInResourceExplorer(ActiveProject);
                    }
                    if (scriptExplorer != null)
                    {
                        scriptExplorer.setToolBarButtons();
                    }
                    

                    if (reportWindow != null)
                    {
                        // Passes the new active project, which is null when the last project
                        // closed.
                        LoadReports(ActiveProject);
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error closing project", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return result;
        }

        public void SelectProjectInScriptExplorer(CTProject project)
        {
            if (scriptExplorer != null)
            {
                scriptExplorer.SelectNode(project.ExplorerNode);
            }
        }

        public void SelectProjectInResourceExplorer(CTProject project)
        {
            if (resourceExplorer != null)
            {
                resourceExplorer.SelectProject(project);
            }
        }

        /// <summary>
        /// Marks the project as unsaved: Changed, so closing asks to save, and "*" after its name
        /// in the script explorer.
        /// </summary>
        public void SetProjectChanged(CTProject project)
        {
            project.Changed = true;
            if (project.ExplorerNode != null)
            {
                project.ExplorerNode.Text = project.Name + "*";
            }
        }

        public void LoadPropertygrid(object obj)
        {
            // Fills a component's design-time lists before the property grid shows it. Only
            // objects whose direct base type is CTComponent get this; anything else goes straight
            // to the property window.
            if (obj != null && obj.GetType().BaseType == typeof(CTComponent))
            {
                CTComponent comp = (CTComponent)obj;
                foreach (CTEvent evt in comp.Parent.Events)
                {
                    if (evt.Control == comp.Id)
                    {
                        comp.PropertyChanged -= comp.Parent.comp_PropertyChanged;
                        try
                        {
                            // Event type "click" maps to the property "OnClick". The change
                            // handler is detached around SetValue so copying stored handlers does
                            // not count as an edit; a missing property makes GetProperty return
                            // null, and the exception that follows is swallowed.
                            comp.GetType().GetProperty("On" + Char.ToUpper(evt.Type[0]).ToString() + evt.Type.Substring(1)).SetValue(comp, evt.Handler, null);
                        }
                        catch (Exception) { }
                        comp.PropertyChanged += comp.Parent.comp_PropertyChanged;
                    }
                }
                foreach (CTEvent evt in comp.Parent.Renderers)
                {
                    if (evt.Control == comp.Id)
                    {
                        comp.PropertyChanged -= comp.Parent.comp_PropertyChanged;
                        try
                        {
                            // Renderers are copied the same way, into the single Renderer
                            // property.
                            comp.GetType().GetProperty("Renderer").SetValue(comp, evt.Handler, null);
                        }
                        catch (Exception) { }
                        comp.PropertyChanged += comp.Parent.comp_PropertyChanged;
                    }
                }

                // Every list starts with an empty entry and "New *", followed by the project's
                // variable names sorted by name.
                List<string> availableVariables = new List<string>();
                List<string> availableSimpleVariables = new List<string>();
                List<string> availableStringVariables = new List<string>();
                List<string> availableDateTimeVariables = new List<string>();
                List<string> availableArrayVariables = new List<string>();
                availableVariables.Add("");
                availableSimpleVariables.Add("");
                availableStringVariables.Add("");
                availableDateTimeVariables.Add("");
                availableArrayVariables.Add("");

                availableVariables.Add("New *");
                availableSimpleVariables.Add("New *");
                availableStringVariables.Add("New *");
                availableDateTimeVariables.Add("New *");
                availableArrayVariables.Add("New *");

                foreach (CTVariable variable in comp.Parent.Parent.Variables.OrderBy(v => v.Name))
                {
                    availableVariables.Add(variable.Name);
                    // Integer, String and DecimalNumber variables count as simple. Strings also go in the
                    // string list, DateTime in its own list, and the four list types in the array
                    // list.
                    if (variable.VariableType == (int)CTVariable.VarType.Integer)
                    {
                        availableSimpleVariables.Add(variable.Name);
                    }
                    if (variable.VariableType == (int)CTVariable.VarType.String)
                    {
                        availableStringVariables.Add(variable.Name);
                        availableSimpleVariables.Add(variable.Name);
                    }
                    if (variable.VariableType == (int)CTVariable.VarType.DecimalNumber)
                    {
                        availableSimpleVariables.Add(variable.Name);
                    }
                    if (variable.VariableType == (int)CTVariable.VarType.DateTime)
                    {
                        availableDateTimeVariables.Add(variable.Name);
                    }
                    if (
                        variable.VariableType == (int)CTVariable.VarType.Array_DateTime ||
                        variable.VariableType == (int)CTVariable.VarType.Array_Integer ||
                        variable.VariableType == (int)CTVariable.VarType.Array_String ||
                        variable.VariableType == (int)CTVariable.VarType.Array_DecimalNumber
                        )
                    {
                        availableArrayVariables.Add(variable.Name);
                    }
                }

                comp.AvailableVariables = availableVariables.ToArray();
                comp.AvailableArrayVariables = availableArrayVariables.ToArray();
                comp.AvailableStringVariables = availableStringVariables.ToArray();
                comp.AvailableSimpleVariables = availableSimpleVariables.ToArray();
                comp.AvailableDateTimeVariables = availableDateTimeVariables.ToArray();

                // Fixed choices for the anchor and data-type editors, each starting with an empty
                // entry.
                comp.AvailableAnchors = new string[]
                {"","left top","left center","left bottom","center top","center center","center bottom","right top","right center","right bottom"};

                comp.AvailableDataTypes = new string[]
                {"","Numeric","Email","Date","DateTime","Custom"};


                //dependecy between components: possible auto-complete
                List<string> availableComponents = new List<string>();
                availableComponents.Add("");
                // Lists all other components on the same screen by id after an empty entry; the
                // component itself is left out.
                availableComponents.AddRange(comp.Parent.Components.Where(c => c.Id != comp.Id).Select(c => c.Id));
                comp.AvailableComponents = availableComponents.ToArray();
            }

            // The property window is updated even when obj is null or not a component.
            if (propertyWindow != null)
            {
                propertyWindow.LoadPropertygrid(obj);
            }
        }

        public void ReloadPropertygrid()
        {
            if (propertyWindow != null)
            {
                propertyWindow.ReloadPropertygrid();
            }
        }

        public void ReloadEvents()
        {
            if (eventsWindow != null)
            {
                eventsWindow.LoadProject();
            }
        }

        public void ReloadExplorerNode(TreeNode node)
        {
            if (scriptExplorer != null)
            {
                scriptExplorer.ReloadNode(node);
            }
        }

        public void SelectExplorerNode(TreeNode node)
        {
            if (scriptExplorer != null)
            {
                scriptExplorer.SelectNode(node);
            }
        }
        /// <summary>
        /// Clears Changed and removes the "*" from the tree only when the node is still in the
        /// script explorer, and from the project's open script windows.
        /// </summary>
        public void SetProjectSaved(CTProject project)
        {
            project.Changed = false;
            if (project.ExplorerNode != null && scriptExplorer != null && scriptExplorer.HasNode(project.ExplorerNode))
            {
                project.ExplorerNode.Text = project.Name;
            }
            foreach (CTResource resource in project.Resources.Where(r => r.ScriptWindow != null))
            {
                resource.ScriptWindow.Modified = false;
                resource.ScriptWindow.Text = resource.Name;
            }
            // Runs after the saved state is set, so the property grid reloads with the project no
            // longer marked changed.
            ReloadPropertygrid();
        }

        public void ReloadResourceNode(string folder)
        {
            if (resourceExplorer != null)
            {
                resourceExplorer.ReloadNode(folder);
            }
        }

        /// <summary>
        /// Saves a copy of the active project under a random name in the runtime temp folder and
        /// shows it in a runtime form in the active language; a random name such as "x3k2ab1q.qwe"
        /// becomes "x3k2ab1q.ctx". Nothing happens if the save fails or the file is not there.
        /// </summary>
        public void TestActiveProject()
        {
            if (ActiveProject == null)
            {
                return;
            }

            string path = Path.Combine(Program.UserTempFolderRuntime, Path.GetFileNameWithoutExtension(Path.GetRandomFileName())) + ".ctx";
            if (!ActiveProject.SaveAs(path))
            {
                return;
            }

            if (!File.Exists(path))
            {
                return;
            }
            
            Runtime.MainForm runtimeForm = new FenreVan.Runtime.MainForm(path, ActiveProject.ActiveLanguage);
            runtimeForm.FormClosed += new FormClosedEventHandler(runtimeForm_FormClosed);
            // Shown as an owned form of this one; runtimeForm_FormClosed deletes the copy
            // afterwards.
            runtimeForm.Show(this);
        }

        void runtimeForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The path comes back from the runtime form, so the copy is found without keeping it
            // in a field.
            string file = ((Runtime.MainForm)sender).ProjectPath;
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Returns null while the script explorer is closed.
        /// </summary>
        public string GetSelectedComponentId()
        {
            if (scriptExplorer != null)
            {
                return scriptExplorer.GetSelectedComponentId();
            }
            return null;
        }

        public CTComponent GetSelectedComponent()
        {
            if (scriptExplorer != null)
            {
                return scriptExplorer.GetSelectedComponent();
            }
            return null;
        }

        #endregion

        #region project search
        /// <summary>
        /// Searches every open project's temp folder for a case-insensitive substring. Only files
        /// whose folder path contains a separator followed by Data, Css, Screens or Scripts are
        /// read; each hit records a one-based line number and a zero-based column. A line with two
        /// hits yields one result, for the first.
        /// </summary>
        public List<CTSearchResult> FindInProjects(string query)
        {
            List<CTSearchResult> results = new List<CTSearchResult>();

            foreach (CTProject prj in projects)
            {
                DirectoryInfo projectDirectory = new DirectoryInfo(prj.TempFolder);
                foreach (FileInfo file in projectDirectory.GetFiles("*.*", SearchOption.AllDirectories))
                {
                    string folder = Path.GetDirectoryName(file.FullName);

                    //alleen zoeken in: data, css, screens en script folder
                    if (folder.Contains(Path.DirectorySeparatorChar + "Data") || folder.Contains(Path.DirectorySeparatorChar + "Css") || folder.Contains(Path.DirectorySeparatorChar + "Screens") || folder.Contains(Path.DirectorySeparatorChar + "Scripts"))
                    {

                        int counter = 1;
                        string[] lines = File.ReadAllLines(file.FullName);
                        foreach (string line in lines)
                        {
                            int pos = line.IndexOf(query, StringComparison.OrdinalIgnoreCase);
                            if (pos >= 0)
                            { //query gevonden in bron!
                                results.Add(new CTSearchResult()
                                {
                                    Project = prj,
                                    File = file.FullName,
                                    LineNumber = counter,
                                    Position = pos,
                                    LineInCode = line,
                                    Type = SearchResultType.content
                                });
                            }
                            counter++;
                        }
                    }
                }

                //Events opzoeken
                foreach (CTScreen scrn in prj.Screens)
                {
                    foreach (CTEvent evt in scrn.Events)
                    {
                        int counter = 1;
                        if (!String.IsNullOrEmpty(evt.Handler))
                        {
                            string[] lines = evt.Handler.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string line in lines)
                            {
                                if (!String.IsNullOrEmpty(line))
                                {
                                    int pos = line.IndexOf(query, StringComparison.OrdinalIgnoreCase);
                                    if (pos >= 0)
                                    { //query gevonden in bron!
                                        // These hits have no file, so File holds the screen id,
                                        // control and event type joined by underscores, e.g.
                                        // "Home_btnSave_click".
                                        results.Add(new CTSearchResult()
                                        {
                                            Project = prj,
                                            File = scrn.Id + "_" + evt.Control + "_" + evt.Type,
                                            LineNumber = counter,
                                            Position = pos,
                                            LineInCode = line,
                                            Type = SearchResultType.project
                                        });
                                    }
                                    counter++;
                                }
                            }
                        }
                    }
                }
            }
            return results;
        }


        #endregion



        #region settings
        /// <summary>
        /// Returns the file's text, or an empty string when the file does not exist.
        /// </summary>
        private string GetFileText(string name)
        {
            String fileContents = String.Empty;
            if (System.IO.File.Exists(name))
            {
                fileContents = System.IO.File.ReadAllText(name);
            }
            return fileContents;
        }

        private void loadSettings()
        {
            // A missing settings file is first written from a fresh CTSettings and then read back
            // like an existing one.
            if (!File.Exists(defaultSettings))
            {
                settings = new CTSettings();
                saveSettings();
            }
            try
            {
                XmlSerializer mySerializer = new XmlSerializer(typeof(CTSettings));
                using (StreamReader myStreamReader = new StreamReader(defaultSettings))
                    settings = (CTSettings)mySerializer.Deserialize(myStreamReader);
            }
            catch (Exception)
            {
                // On a read failure settings keeps its earlier value, which is null when the file
                // already existed, so the check below falls back to defaults.
                MessageBox.Show("Error reading settings!", "Launching", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (settings == null)
            {
                settings = new CTSettings();
            }

            // The recent list and settings object are wired to menu rebuilds and saves only once
            // the final settings object is known.
            setRecentInMenu();
            settings.RecentProjects.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(recentprojects_CollectionChanged);
            settings.PropertyChanged += new PropertyChangedEventHandler(settings_PropertyChanged);
        }


        #region recent projects
        #region Recent projects
        /// <summary>
        /// Rebuilds the Recent Projects submenu from settings, numbered from 1, so the first entry
        /// reads "1: " followed by its location; the project name is the tooltip and the CTRecent
        /// goes in Tag for the click handler.
        /// </summary>
        private void setRecentInMenu()
        {
            toolStripMenuItemRecentProjects.DropDownItems.Clear();
            int counter = 1;
            foreach (CTRecent Recent in settings.RecentProjects)
            {
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = counter.ToString() +": " + Recent.Location;
                item.ToolTipText = Recent.Name;
                item.Image = Resources._new;
                item.Tag = Recent;
                item.Click += (sender, e) => { recentProjectToolStripMenuItem_Click(sender, e); };
                toolStripMenuItemRecentProjects.DropDownItems.Add(item);
                counter++;
            }
        }
        #endregion

        private void settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any settings property change rewrites the file; a new AutosaveInterval is also
            // applied to the running timer.
            saveSettings();
            if(e.PropertyName == "AutosaveInterval")
            {
                timerAutosave.Interval = Settings.AutosaveInterval;
            }
        }

        private void saveSettings()
        {
            // Serializes the whole settings object, replacing the file at the settings path.
            XmlSerializer mySerializer = new XmlSerializer(typeof(CTSettings));
            StreamWriter myStreamWriter = new StreamWriter(defaultSettings);
            mySerializer.Serialize(myStreamWriter, settings);
            myStreamWriter.Close();
        }

        /// <summary>
        /// Puts an entry at the front of the recent list. Paths under the system temp folder are
        /// not recorded. An entry with the same location and name is removed first, so reopening a
        /// project moves it to the top; the same location with a different name gets a second
        /// entry.
        /// </summary>
        private void addRecentProject(string name, string location)
        {
            //dont save temp files
            if (location.StartsWith(Path.GetTempPath()))
            {
                return;
            }
            int removeLocation = -1;
            int counter = 0;
            foreach (CTRecent Recent in settings.RecentProjects)
            {
                if (Recent.Location == location && Recent.Name == name)
                {
                    removeLocation = counter;
                }
                counter++;
            }
            if (removeLocation > -1)
            {
                settings.RecentProjects.RemoveAt(removeLocation);
            }
            // Insert raises CollectionChanged, which trims the list, rebuilds the menu and saves
            // the settings; the RemoveAt above raises it as well.
            settings.RecentProjects.Insert(0, new CTRecent() { Name = name, Location = location, Date = DateTime.Now.ToString() });
        }

        void recentprojects_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Keeps at most ten entries in the usual case: an Insert onto a full list gives
            // eleven, and the entry at index 10, the oldest, is removed. Each RemoveAt raises this
            // handler again before the loop goes on.
            if (settings.RecentProjects.Count > 10)
            {
                for (int counter = 10; counter < settings.RecentProjects.Count; counter++)
                {
                    settings.RecentProjects.RemoveAt(counter);
                }
            }
            setRecentInMenu();
            saveSettings();
        }
        #endregion
        #endregion
    }
}
