using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using System.Reflection;

using Newtonsoft.Json;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;

namespace FenreVan.Runtime
{
    using FenreVan.Data;
    using FenreVan.Project;
    using FenreVan.Project.Components;
    using FenreVan.Properties;

    /// <summary>
    /// There is one instance per case. RuntimeId's string form is stored as the Tag of the
    /// call-history and appointment windows this form opens. Searches of Application.OpenForms
    /// match on that prefix, so two forms running side by side never focus or fill each other's
    /// windows.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// When a child window is pressed with the left button, Windows sends WM_PARENTNOTIFY to
        /// the form with WM_LBUTTONDOWN in WParam. WndProc uses this to close open volume sliders
        /// when the user clicks anywhere else.
        /// </summary>
        private const int WM_PARENTNOTIFY = 0x210;
        private const int WM_LBUTTONDOWN  = 0x201;

        /// <summary>
        /// Both constructors create a new Guid. Its string form is what showCallHistory,
        /// showAppointmentWindow and cati_ReceivedCallHistory compare window tags against.
        /// </summary>
        public Guid RuntimeId;

        public string ProjectPath { get; protected set; }
        /// <summary>
        /// This is true only when the designer constructor was used. It hides recording, messaging,
        /// pause and call-info items in StartInterview, shows the debugger prompt in EndScript, and
        /// makes FormClosing delete the project temp folder instead of saving the case.
        /// </summary>
        public bool Designer { get; protected set; }
        /// <summary>
        /// View mode hides the toolbar and shows the read-only banner. It also stops StartInterview
        /// from importing bound fields, and FormClosing then neither saves the case nor refuses to
        /// close.
        /// </summary>
        public bool ViewMode { get; protected set; }
        /// <summary>
        /// When this is false, MainForm_Load hides the variables and output windows and removes
        /// their menu items. When it is true, setCallControls hides the call controls and callInfo
        /// at the end, and AddJSAlert is allowed to add its toolbar host.
        /// </summary>
        public bool DebugMode { get; protected set; }

        /// <summary>
        /// Set when EndScript has handed the case to cati, or when it ends in the designer. After
        /// that, EndScript only logs. FormClosing lets the form close while the CCA connection is
        /// down only if this flag is set.
        /// </summary>
        public bool EndTaskRequested { get; protected set; }
        /// <summary>
        /// Set near the end of MainForm_Load, once volumeControl and blinker exist. Until then
        /// setCallControls leaves the call buttons alone.
        /// </summary>
        public bool CatiControlsReady { get; protected set; }

        /// <summary>
        /// Stays null until AddOutputMessage adds the first entry. ClearOutputMessages empties the
        /// list but keeps it.
        /// </summary>
        public List<OutputMessage> Messages { get; protected set; }

        public string ExternalRuntimeId
        {
            get { return RuntimeId.ToString(); }
        }

        private static string defaultWindowSettingsFileName = "WindowSettings.xml";
        /// <summary>
        /// Both names are static, so the path under the user app folder is worked out once per
        /// process and shared by every MainForm instance.
        /// </summary>
        private static string defaultWindowSettings = Path.Combine(Program.UserAppFolder, defaultWindowSettingsFileName);

        private ScriptExplorer scriptExplorer;
        /// <summary>
        /// Each window property setter keeps its context-menu check mark in step with whether the
        /// window is visible. Code that assigns the private field directly leaves the check mark
        /// unchanged.
        /// </summary>
        public ScriptExplorer ScriptExplorer
        {
            get { return scriptExplorer; }
            set
            {
                scriptExplorer = value;
                contextMenuItemToolbarScriptExplorer.Checked = scriptExplorer != null && scriptExplorer.Visible;
            }
        }

        private CallInfoWindow callInfoWindow;
        public CallInfoWindow CallInfoWindow 
        {
            get { return callInfoWindow; }
            set
            {
                callInfoWindow = value;
                contextMenuItemToolbarCallInfo.Checked = callInfoWindow != null && callInfoWindow.Visible;
            }
        }

        private ScreenWindow screenWindow;
        private AsyncScreenWindow asyncscreenwindow;
        private VariablesWindow variablesWindow;
        public VariablesWindow VariablesWindow
        {
            get { return variablesWindow; }
            set
            {
                variablesWindow = value;
                contextMenuItemToolbarVariablesWindow.Checked = variablesWindow != null && variablesWindow.Visible;
            }
        }

        public ScreenWindow ScreenWindow
        {
            get { return screenWindow; }
            set
            {
                screenWindow = value;
                contextMenuItemToolbarScreenWindow.Checked = screenWindow != null && screenWindow.Visible;
            }
        }

        /// <summary>
        /// The async script window has no menu item. ExecuteScriptAsync, ExecuteFunctionAsync and
        /// StartInterview create it on first use with the current scripting object.
        /// </summary>
        public AsyncScreenWindow AsyncScreenWindow
        {
            get { return asyncscreenwindow; }
            set
            {
                asyncscreenwindow = value;
            }
        }

        private OutputWindow outputWindow;
        public OutputWindow OutputWindow
        {
            get { return outputWindow; }
            set
            {
                outputWindow = value;
                contextMenuItemToolbarOutputWindow.Checked = outputWindow != null && outputWindow.Visible;
            }
        }

        public event ProjectChanged ProjectChangedEvent;
        /// <summary>
        /// ProjectChangedEvent is raised only when the reference actually changes, with the old and
        /// new project. The first constructor assigns Project after creating the child windows,
        /// while the designer constructor assigns it before them. Only handlers attached by then
        /// see that first change.
        /// </summary>
        public CTProject Project
        {
            get
            {
                return project;
            }
            set
            {
                if (value != project)
                {
                    CTProject oldProject = project;
                    project = value;
                    OnProjectChanged(oldProject, project);
                }
            }
        }
        private void OnProjectChanged(CTProject oldProject, CTProject newProject)
        {
            if (ProjectChangedEvent != null)
            {
                ProjectChangedEvent(oldProject, newProject);
            }
        }

        public event ScreenChanged ScreenChangedEvent;
        /// <summary>
        /// Only GoToScreen sets this. ScreenChangedEvent fires only when a different screen object
        /// is assigned, so calling GoToScreen again for the current screen raises nothing.
        /// </summary>
        public CTScreen CurrentScreen
        {
            get
            {
                return currentScreen;
            }
            protected set
            {
                if (value != currentScreen)
                {
                    CTScreen oldScreen = currentScreen;
                    currentScreen = value;
                    OnScreenChanged(oldScreen, currentScreen);
                }
            }
        }
        private void OnScreenChanged(CTScreen oldScreen, CTScreen newScreen)
        {
            if (ScreenChangedEvent != null)
            {
                ScreenChangedEvent(oldScreen, newScreen);
            }
        }

        public ScriptingObject CurrentScriptingObject
        {
            get { return scriptingObject; }
        }

        private CTCaseData caseData;

        /// <summary>
        /// The setter refreshes the variables window. cati_ReceivedEndTaskConfirmation and
        /// cati_CallStateChanged set it to null before calling Close, so FormClosing sees no open
        /// case and neither saves nor refuses.
        /// </summary>
        public CTCaseData CaseData
        {
            get { return caseData; }

            protected set 
            {
                caseData = value;
                if (variablesWindow != null)
                {
                    variablesWindow.UpdateData();
                }
            }
        }

        /// <summary>
        /// Null until StartInterview builds it from project.DynamicClass. EndScript, SetVariable
        /// and OnUpdateVariable read and write the same object that the ScriptingObject receives.
        /// </summary>
        public DynamicObject Variables
        {
            get { return variables; }
            protected set
            {
                variables = value;
            }
        }

        private CTProject project;
        /// <summary>
        /// Holds the ExternalWindows that are still open. Each window removes itself on FormClosed,
        /// and OpenWindow searches this list by title before creating another.
        /// </summary>
        private List<ExternalWindow> externalWindows = new List<ExternalWindow>();
        /// <summary>
        /// The runtime constructor replaces this default only when a non-null SystemData is passed.
        /// The designer always keeps the empty instance.
        /// </summary>
        private SystemData systemData = new SystemData();

        private CallInfo callInfo;
        private JSAlert jsalert;

        private CTScreen currentScreen;
        private DynamicObject variables;
        /// <summary>
        /// Holds the names whose change OnUpdateVariable is currently copying. A name already in
        /// the list is skipped, which breaks cycles when copying one variable updates another that
        /// maps back.
        /// </summary>
        private List<string> updatingVariables = new List<string>();

        private ScriptingObject scriptingObject;
        private CatiConnection cati;

        /// <summary>
        /// isRecording reflects what cati has confirmed. requestedRecording is true while a start
        /// request is waiting for cati_ReceivedStartRecordingResult, which blocks a second request.
        /// </summary>
        private bool isRecording;
        private bool requestedRecording;

        /// <summary>
        /// isRecordingStateVisible and allowStopRecording control how the record button looks and
        /// whether a click can stop. The requested pair holds the values asked for in
        /// StartRecording, which are applied only when cati confirms the start.
        /// </summary>
        private bool isRecordingStateVisible = true;
        private bool allowStopRecording = true;
        private bool requestedRecordingVisible = true;
        private bool requestedRecordingAllowStop = true;

        private CTWindowSettings windowsettings;

        private BlinkingButtonRenderer blinker;

        private VolumeControl volumeControl;

        /// <summary>
        /// The cached call history is null until cati_ReceivedCallHistory first delivers it.
        /// callhistorycallback holds the script function name that GetCallHistory is waiting to
        /// call, and it is emptied once that call is made.
        /// </summary>
        private List<FenreVan.Data.Call> callhistory;
        private string callhistorycallback;
        /// <summary>
        /// IsSameField builds these lists on its first call and never rebuilds them, so they keep
        /// the case's cca field names as they were at that moment.
        /// </summary>
        private List<string> phoneFields;
        private List<string> emailFields;

        /// <summary>
        /// This is the runtime constructor. The child windows and cati subscriptions are set up
        /// here, and FormClosing removes the subscriptions only when the close actually goes ahead.
        /// Project and CaseData are assigned last, through their properties.
        /// </summary>
        public MainForm(CatiConnection cati, CTProject project, CTCaseData caseData, SystemData systemData, bool debug, bool viewmode = false)
        {
            RuntimeId = Guid.NewGuid();

            Designer = false;

            DebugMode = debug;
            ViewMode = viewmode;

            // The windows go into the private fields, not the properties. The property setters
            // touch context-menu items that only exist after InitializeComponent, so calling them
            // here would throw.
            scriptExplorer = new ScriptExplorer(this);
            callInfoWindow = new CallInfoWindow(this);
            screenWindow = new ScreenWindow(this);
            variablesWindow = new VariablesWindow(this);
            outputWindow = new OutputWindow(this);

            InitializeComponent();

            // With no cati, every call-control, recording and messaging method below silently does
            // nothing, and FormClosing never saves the case.
            if (cati != null)
            {
                this.cati = cati;
                cati.ReceivedMessage += cati_ReceivedMessage;
                cati.ReceivedPauses += cati_ReceivedPauses;
                cati.ReceivedStartRecordingResult += cati_ReceivedStartRecordingResult;
                cati.ReceivedStopRecordingResult += cati_ReceivedStopRecordingResult;
                cati.ReceivedEndTaskConfirmation += cati_ReceivedEndTaskConfirmation;

                cati.MasterVolumeChanged += cati_MasterVolumeChanged;
                cati.MasterMuteChanged += cati_MasterMuteChanged;
                cati.MicrophoneVolumeChanged += cati_MicrophoneVolumeChanged;
                cati.MicrophoneMuteChanged += cati_MicrophoneMuteChanged;

                cati.CallStateChanged += cati_CallStateChanged;
                cati.VoipStateChanged += cati_VoipStateChanged;

                cati.CcaConnectionStatusChanged += cati_CcaConnectionStatusChanged;

                cati.ReceivedCallHistory += cati_ReceivedCallHistory;
            }

            if (systemData != null)
            {
                this.systemData = systemData;
            }

            // These are assigned through the properties so that ProjectChangedEvent fires and the
            // variables window, created above, refreshes.
            Project = project;
            CaseData = caseData;
        }

        /// <summary>
        /// This is the designer's debug constructor. The project is opened from disk and a fresh
        /// CTCaseData is created, and the chosen language is set on both. There is no cati here, so
        /// CatiConnectionState checks and call controls never apply.
        /// </summary>
        public MainForm(string projectPath, string language)
        {
            RuntimeId = Guid.NewGuid();

            ProjectPath = projectPath;

            Designer = true;

            DebugMode = true;

            ShowInTaskbar = false;

            Project = CTProject.Open(projectPath, false);
            // This assigns the field directly, so the variables window is not refreshed at this
            // point. StartInterview refreshes it later.
            caseData = new CTCaseData();

            Project.ActiveLanguage = language;
            caseData.InterviewData.language = language;

            scriptExplorer = new ScriptExplorer(this);
            callInfoWindow = new CallInfoWindow(this);
            screenWindow = new ScreenWindow(this);
            variablesWindow = new VariablesWindow(this);
            outputWindow = new OutputWindow(this);

            InitializeComponent();
        }

        /// <summary>
        /// The order of steps matters. Window settings and toolbar hosts come first, then the
        /// docking layout, then forcing windows visible or hidden, and then the blinker.
        /// CatiControlsReady must be set before StartInterview so that its setCallControls call can
        /// use volumeControl, blinker and callInfo.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            loadWindowSettings();
            // A form saved while minimized would reopen minimized, so it is restored to Normal
            // instead.
            if (windowsettings.WindowState == FormWindowState.Minimized)
            {
                windowsettings.WindowState = FormWindowState.Normal;
            }

            // Any coordinate outside the open range -10000 to 10000 resets the location to the
            // origin. For example, a saved (-12000, 40) becomes (0, 0), while (1920, 0) is kept.
            if (windowsettings.WindowLocation.X < 10000 && windowsettings.WindowLocation.X > -10000 && windowsettings.WindowLocation.Y < 10000 && windowsettings.WindowLocation.Y > -10000)
            {}
            else
            {
                windowsettings.WindowLocation = new Point(0, 0); // We don´t want the window to pop up somewhere off-site
            }
            
            Location = windowsettings.WindowLocation;
            Size = windowsettings.WindowSize;
            WindowState = windowsettings.WindowState;

            // callInfo is hosted at a fixed 150 by 52 on the right. It is inserted at one less
            // than the on-hold button's index, which puts it ahead of the item that currently
            // precedes that button.
            callInfo = new CallInfo();
            var calltoolstrip = new ToolStripControlHost(callInfo);
            // A click that asks for history goes to callInfo_CallHistoryRequested, which requests
            // the data if needed and opens the history window.
            callInfo.CallHistoryRequested += callInfo_CallHistoryRequested;
            calltoolstrip.Alignment = ToolStripItemAlignment.Right;
            calltoolstrip.AutoSize = false;
            calltoolstrip.Width = 150;
            calltoolstrip.Height = 52;
            toolbar.Items.Insert(toolbar.Items.IndexOf(toolbarButtonOnholdTakebackCall) - 1, calltoolstrip);

            volumeControl = new VolumeControl(this);
            
            // The volume control is inserted after callInfo is in place. The on-hold index has
            // moved up by one, so the control lands right after the callInfo host.
            var controlToolStrip = new ToolStripControlHost(volumeControl);
            controlToolStrip.Alignment = ToolStripItemAlignment.Right;
            toolbar.Items.Insert(toolbar.Items.IndexOf(toolbarButtonOnholdTakebackCall) - 1, controlToolStrip);

            // Starting levels are read from cati only for the sliders the control created. Later
            // changes arrive through the cati_Master and cati_Microphone handlers.
            if (cati != null)
            {
                if (volumeControl.masterVolume != null)
                {
                    volumeControl.SetMasterVolume(cati.GetMasterVolume());
                    volumeControl.SetMasterMute(cati.GetMasterMute());
                }
                
                if (volumeControl.microphoneVolume != null)
                {
                    volumeControl.SetMicrophoneVolume(cati.GetMicrophoneVolume());
                    volumeControl.SetMicrophoneMute(cati.GetMicrophoneMute());
                }
            }
            

            string configFile = "DockPanel_Agent.config";
            string configPath = System.IO.Path.Combine(Program.UserAppFolder, configFile);

            // The saved layout stores each window's type name. GetContentFromPersistString maps
            // those names back to the window instances this form already owns.
            DeserializeDockContent fileloadevent = GetContentFromPersistString;

            // A saved layout that fails to load is deleted and the embedded default is used
            // instead. The resource name is "FenreVan.Runtime.Resources." plus the file name.
            if (File.Exists(configPath))
            {
                try
                {
                    // If loading throws, the saved layout is discarded so the next start does not
                    // fail again, and the embedded default is used for this start.
                    dockPanel.LoadFromXml(configPath, fileloadevent);
                }
                catch (Exception)
                {
                    File.Delete(configPath);
                    logMessage("docking settings failed to load");
                    loadDefaultDockingConfig(configPath, fileloadevent);
                }
            }
            else
            {
                // On a first run only the file name is passed. loadDefaultDockingConfig uses only
                // its file-name part to build the resource name.
                loadDefaultDockingConfig(configFile, fileloadevent);
            }

            // A window with no Pane is not attached to the dock panel, for example one closed
            // through its own close button. Such a window is replaced before being shown. The
            // screen window always ends up as a document tab.
            if (screenWindow == null || screenWindow.Pane == null)
            {
                screenWindow = new ScreenWindow(this);
            }
            if (!screenWindow.Visible)
            {
                screenWindow.Show(dockPanel, DockState.Document);
            }

            // The call-info window is always shown here. The RuntimeSettings checks below and
            // GoToScreen may hide it again.
            if (callInfoWindow == null || callInfoWindow.Pane == null)
            {
                callInfoWindow = new CallInfoWindow(this);
            }
            if (!callInfoWindow.Visible)
            {
                callInfoWindow.Show(dockPanel);
            }

            // Hide takes precedence over Force. When both flags are set, the window is hidden and
            // its menu item removed, so the user cannot reopen it. When only Force is set, the
            // window is recreated if needed and shown. With neither flag, the layout decides.
            if (project.RuntimeSettings.HideScriptExplorer)
            {
                if (scriptExplorer != null)
                {
                    scriptExplorer.Hide();
                }

                if (project.RuntimeSettings.ForceScriptExplorer)
                {
                    contextMenuItemToolbarScriptExplorer.Visible = false;
                }
            }
            else if (project.RuntimeSettings.ForceScriptExplorer)
            {
                if (scriptExplorer == null || scriptExplorer.Pane == null)
                {
                    scriptExplorer = new ScriptExplorer(this);
                }
                if (!scriptExplorer.Visible)
                {
                    scriptExplorer.Show(dockPanel);
                }
            }

            // The call-info window follows the same Hide and Force rules as the script explorer.
            if (project.RuntimeSettings.HideCallInfoWindow)
            {
                if (callInfoWindow != null)
                {
                    callInfoWindow.Hide();
                }

                if (project.RuntimeSettings.ForceCallInfoWindow)
                {
                    contextMenuItemToolbarCallInfo.Visible = false;
                }
            }
            else if (project.RuntimeSettings.ForceCallInfoWindow)
            {
                if (callInfoWindow == null || callInfoWindow.Pane == null)
                {
                    callInfoWindow = new CallInfoWindow(this);
                }
                if (!callInfoWindow.Visible)
                {
                    callInfoWindow.Show(dockPanel);
                }
            }

            // Outside debug mode, agents cannot see or reopen the variables and output windows,
            // even if the saved layout had them open.
            if (!DebugMode)
            {
                if (variablesWindow.Visible)
                {
                    variablesWindow.Hide();
                }
                contextMenuItemToolbarVariablesWindow.Visible = false;

                if (outputWindow.Visible)
                {
                    outputWindow.Hide();
                }
                contextMenuItemToolbarOutputWindow.Visible = false;
            }

            // The blinker is created before CatiControlsReady is set, because setCallControls
            // calls blinker.BlinkButton unconditionally once it is ready.
            blinker = new BlinkingButtonRenderer(toolbar);

            if (cati != null)
            {
                // Full-screen mode maximizes the form and keeps it on top. A hidden cati client is
                // shown again at the start of FormClosing.
                if (cati.ShowFullScreen)
                {
                    WindowState = FormWindowState.Maximized;
                    TopMost = true;
                }
                if (cati.HideCatiClient)
                {
                    cati.ShowCati(false);
                }
            }


            if(ViewMode)
            {
                toolbar.Hide();
                pnlViewModeFeedback.Visible = true;
            }

            // From here on, call-state events reaching setCallControls change the toolbar.
            // StartInterview's own call to it relies on this flag being set first.
            CatiControlsReady = true;

            StartInterview(caseData);
        }

        /// <summary>
        /// The history window opens immediately. If nothing is cached yet, it opens without history
        /// and cati_ReceivedCallHistory fills it when the reply arrives.
        /// </summary>
        private void callInfo_CallHistoryRequested(object sender)
        {
            if (callhistory==null) RequestCallHistory();
            showCallHistory();
        }

        /// <summary>
        /// At most one history window per form. An existing one is focused, and a new one is tagged
        /// with RuntimeId. Call details are filled only when a case exists, and history and agents
        /// only when history is already cached. If cati has no agent list yet, the window is
        /// subscribed to ReceivedAgentList until it closes.
        /// </summary>
        private void showCallHistory()
        {
            var chwindows = Application.OpenForms.Cast<Form>().Where(f => (f is CallHistoryWindow) && f.Tag.ToString().StartsWith(RuntimeId.ToString())).ToList();
            if (chwindows.Count == 0)
            {
                var chw = new CallHistoryWindow();
                chw.Tag = RuntimeId;
                chw.FormClosing += chw_FormClosing;
                chw.Show();
                if (CaseData != null)
                {
                    chw.SetCallInfo(CaseData.CallData.CallID, CaseData.ContactData.Phone, CaseData.ContactData.Email);
                    if (callhistory != null)
                    {
                        if (cati.AgentIds == null)
                        {
                            cati.ReceivedAgentList += chw.SetAgents;
                            cati.SendRequestAgentList();
                        }
                        else
                        {
                            chw.SetAgents(cati.AgentIds, cati.AgentNames);
                        }

                        chw.SetCallHistory(callhistory, CaseData.Settings.CallResults);
                    }
                }
            }
            else
            {
                foreach (Form f in chwindows)
                {
                    f.Focus();
                }
            }
        }

        /// <summary>
        /// This removes the agent-list subscription added in showCallHistory or
        /// cati_ReceivedCallHistory, so a closed window is no longer called.
        /// </summary>
        private void chw_FormClosing(object sender, FormClosingEventArgs e)
        {
            cati.ReceivedAgentList -= ((CallHistoryWindow)sender).SetAgents;
        }

        /// <summary>
        /// The embedded resource name is "FenreVan.Runtime.Resources." plus the file name. If
        /// loading fails, the file at the given path is deleted when it exists, the failure is
        /// logged, and the dock panel keeps whatever it had.
        /// </summary>
        private void loadDefaultDockingConfig(string configFile, DeserializeDockContent deserializeDockContentEvent)
        {
            try
            {
                var assembly = Assembly.GetAssembly(typeof(MainForm));
                var filename = "FenreVan.Runtime.Resources." + Path.GetFileName(configFile);
                using (Stream stream = assembly.GetManifestResourceStream(filename))
                {
                    dockPanel.LoadFromXml(stream, deserializeDockContentEvent);
                }
            }
            catch (Exception)
            {
                if (File.Exists(configFile))
                {
                    File.Delete(configFile);
                }
                logMessage("default docking settings failed to load");
            }
        }

        /// <summary>
        /// On a first run, defaults are written to disk and then read back. If deserializing an
        /// existing file throws, the error is swallowed. A null result is then replaced with fresh
        /// defaults, so callers always get a non-null windowsettings.
        /// </summary>
        private void loadWindowSettings()
        {
            if (!File.Exists(defaultWindowSettings))
            {
                windowsettings = new CTWindowSettings();
                saveWindowSettings();
            }

            try
            {
                System.Xml.Serialization.XmlSerializer reader = new System.Xml.Serialization.XmlSerializer(typeof(CTWindowSettings));
                using (StreamReader file = new StreamReader(defaultWindowSettings))
                {
                    windowsettings = (CTWindowSettings)reader.Deserialize(file);
                }
            }
            catch (Exception) { }

            if (windowsettings == null)
            {
                windowsettings = new CTWindowSettings();
            }
        }

        /// <summary>
        /// This overwrites the settings file each time with the current windowsettings. It is
        /// called when the file is first created and on every close that reaches the settings step.
        /// </summary>
        private void saveWindowSettings()
        {
            System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(typeof(CTWindowSettings));
            StreamWriter file = new StreamWriter(defaultWindowSettings);
            writer.Serialize(file, windowsettings);
            file.Close();
        }

        /// <summary>
        /// The cati client, docking layout and window settings are restored and saved before the
        /// case check. A close refused below has therefore still written them. Designer cleanup or
        /// case saving follows, and then the scripts are stopped and the cati handlers detached.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (cati != null && cati.HideCatiClient)
            {
                cati.ShowCati(true);
            }

            string configFile = Path.Combine(Program.UserAppFolder, "DockPanel_Agent.config");
            dockPanel.SaveAsXml(configFile);

            windowsettings.WindowLocation = this.Location;
            // When the form is maximized, RestoreBounds holds the normal size. Saving that size
            // means the next restore to Normal uses the size the user last set, not the screen
            // size.
            if (WindowState == FormWindowState.Normal)
            {
                windowsettings.WindowSize = this.Size;
            }
            else
            {
                windowsettings.WindowSize = this.RestoreBounds.Size;
            }
            windowsettings.WindowState = this.WindowState;
            saveWindowSettings();

            // In the designer, the project lock is released and the temp folder is deleted with
            // everything in it, so nothing from the debug session remains.
            if (this.Designer)
            {
                project.removeLock();
                Directory.Delete(project.TempFolder, true);
            }
            else
            {
                // Without cati there is no call to guard and nowhere to send the case, so nothing
                // is saved.
                if (CaseData != null && !ViewMode && cati != null)
                {
                    // cati.GetUTCShift gives seconds to subtract from UTC and add to the local
                    // offset. For example, with a shift of 7200 and a local offset of 3600, the
                    // end time is UtcNow minus two hours and the offset is 10800.
                    int utcshift = 0;
                    if (cati != null)
                    {
                        utcshift = cati.GetUTCShift();
                    }

                    CaseData.InterviewData.endInterview = DateTime.Now;
                    CaseData.InterviewData.endTimeUTC = DateTime.UtcNow.AddSeconds(utcshift * -1);
                    CaseData.InterviewData.endTimeUTCOffset = (long)(DateTimeOffset.Now.Offset.TotalSeconds + utcshift);

                    // Seconds since the call started are added to any earlier duration, with a
                    // negative stored duration first reset to 0. For example, a stored 120 plus a
                    // call from 10:00:00 to 10:05:30 gives 450.
                    TimeSpan? interviewDuration = CaseData.InterviewData.endInterview - CaseData.CallData.StartTime;
                    if (CaseData.InterviewData.duration < 0)
                    {
                        CaseData.InterviewData.duration = 0;
                    }
                    CaseData.InterviewData.duration += interviewDuration.HasValue ? (int)interviewDuration.Value.TotalSeconds : 0;


                    // When a case is open and not in view mode, the close ends in one of three
                    // ways. If the CATI connection is gone, the case is saved with fixed
                    // last-result values and the source "Cati gone". If it is present, the close
                    // goes ahead only when an end task was requested and the CCA connection is
                    // down. Otherwise the close is refused.
                    if (cati.CatiConnectionState == ConnectionState.NotConnected)
                    {
                        // These fixed values are written as stored here before the case is saved,
                        // with 15 and 0 as the last result pair.
                        caseData.CallData.lastAgentID = caseData.CallData.agentID;
                        caseData.CallData.lastCallID = caseData.CallData.callID;
                        caseData.CallData.lastResult = 15;
                        caseData.CallData.lastSubResult = 0;
                        caseData.CtdSource = "Cati gone";
                        CTCaseData.SaveCaseData(caseData, project);
                    }
                    else if (cati.CcaConnectionState == ConnectionState.NotConnected && EndTaskRequested)
                    {
                        caseData.CtdSource = "Cca gone";
                        CTCaseData.SaveCaseData(caseData, project);
                        logMessage("Form closed on cca not connected and endtask requested");
                    }
                    else
                    {
                        MessageBox.Show("There is still a call in progress.\nClosing this application is not allowed.", "FenreVan",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                        return;
                    }
                }
            }

            // Script queries and forms opened by scripts are stopped once the close is decided,
            // so a refused close leaves the interview its scripting object.
            if (scriptingObject != null)
            {
                // The scripting object stops its running queries and closes the forms it opened.
                // It is then dropped, so later script calls into this form find none.
                scriptingObject.StopQueries();
                scriptingObject.CloseOpenForms();
                scriptingObject = null;
            }

            if (cati != null)
            {
                // Every handler attached in the runtime constructor is detached here. A refused
                // close returns earlier and keeps them attached.
                cati.ReceivedMessage -= cati_ReceivedMessage;
                cati.ReceivedPauses -= cati_ReceivedPauses;
                cati.ReceivedStartRecordingResult -= cati_ReceivedStartRecordingResult;
                cati.ReceivedStopRecordingResult -= cati_ReceivedStopRecordingResult;
                cati.ReceivedEndTaskConfirmation -= cati_ReceivedEndTaskConfirmation;

                cati.MasterVolumeChanged -= cati_MasterVolumeChanged;
                cati.MasterMuteChanged -= cati_MasterMuteChanged;
                cati.MicrophoneVolumeChanged -= cati_MicrophoneVolumeChanged;
                cati.MicrophoneMuteChanged -= cati_MicrophoneMuteChanged;

                cati.CallStateChanged -= cati_CallStateChanged;
                cati.VoipStateChanged -= cati_VoipStateChanged;

                cati.CcaConnectionStatusChanged -= cati_CcaConnectionStatusChanged;

                cati.ReceivedCallHistory -= cati_ReceivedCallHistory;
            }
        }

        /// <summary>
        /// The dock panel calls this for each persisted content string. The five known window types
        /// return the existing instances. Any other string, including the async window's, yields
        /// null.
        /// </summary>
        private IDockContent GetContentFromPersistString(string persistString)
        {
            if (persistString == typeof(ScriptExplorer).ToString())
            {
                return scriptExplorer;
            }

            if (persistString == typeof(CallInfoWindow).ToString())
            {
                return callInfoWindow;
            }

            if (persistString == typeof(ScreenWindow).ToString())
            {
                return screenWindow;
            }

            if (persistString == typeof(VariablesWindow).ToString())
            {
                return variablesWindow;
            }

            if (persistString == typeof(OutputWindow).ToString())
            {
                return outputWindow;
            }

            return null;
        }

        #region ToolbarMenu
        
        /// <summary>
        /// This toggles a window. A hidden one is shown docked in dockPanel and a visible one is
        /// hidden.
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

        // Context Menu

        private void contextMenuItemToolbarScriptExplorer_Click(object sender, EventArgs e)
        {
            // This goes through the property so the check mark is updated when a replacement
            // window is created. The check is read again after toggling to reflect the new
            // visibility.
            if (ScriptExplorer == null || ScriptExplorer.Pane == null)
            {
                ScriptExplorer = new ScriptExplorer(this);
            }
            ShowHidePanel(ScriptExplorer);
            contextMenuItemToolbarScriptExplorer.Checked = scriptExplorer != null && scriptExplorer.Visible;
        }

        private void contextMenuItemToolbarCallInfo_Click(object sender, EventArgs e)
        {
            if (CallInfoWindow == null || CallInfoWindow.Pane == null)
            {
                CallInfoWindow = new CallInfoWindow(this);
            }
            ShowHidePanel(CallInfoWindow);
            contextMenuItemToolbarCallInfo.Checked = callInfoWindow != null && callInfoWindow.Visible;
        }

        private void contextMenuItemToolbarVariablesWindow_Click(object sender, EventArgs e)
        {
            if (VariablesWindow == null || VariablesWindow.Pane == null)
            {
                VariablesWindow = new VariablesWindow(this);
            }
            ShowHidePanel(VariablesWindow);
            contextMenuItemToolbarVariablesWindow.Checked = variablesWindow != null && variablesWindow.Visible;
        }

        private void contextMenuItemToolbarOutputWindow_Click(object sender, EventArgs e)
        {
            if (OutputWindow == null || OutputWindow.Pane == null)
            {
                OutputWindow = new OutputWindow(this);
            }
            ShowHidePanel(OutputWindow);
            contextMenuItemToolbarOutputWindow.Checked = outputWindow != null && outputWindow.Visible;
        }

        private void contextMenuItemToolbarAppointmentMessage_Click(object sender, EventArgs e)
        {
            showAppointmentWindow();
        }

        private void contextMenuItemToolbarScreenWindow_Click(object sender, EventArgs e)
        {
            if (ScreenWindow == null || ScreenWindow.Pane == null)
            {
                ScreenWindow = new ScreenWindow(this);
            }
            ShowHidePanel(ScreenWindow);
            contextMenuItemToolbarScreenWindow.Checked = screenWindow != null && screenWindow.Visible;
        }

        /// <summary>
        /// This reuses the menu item's click handler, so scripts get the same create-or-toggle and
        /// check-mark behaviour as the agent.
        /// </summary>
        public void ToggleOutputWindow()
        {
            contextMenuItemToolbarOutputWindow.PerformClick();
        }

        // Toolbar

        private void toolbarButtonSwitchLanguage_DropDownOpening(object sender, EventArgs e)
        {
            // The menu is rebuilt on every opening. The checked language is the case's language,
            // or the project's first language when there is no case. Items are sorted by culture
            // display name and carry the culture name in Tag.
            toolbarButtonSwitchLanguage.DropDownItems.Clear();

            if (this.Project == null || this.Project.Languages == null)
            {
                return;
            }

            string currentLanguage = null;
            if (CaseData != null)
            {
                currentLanguage = CaseData.InterviewData.Language;
            }
            else if (Project.Languages.Count > 0)
            {
                currentLanguage = Project.Languages[0].Id;
            }

            var languages = new System.Collections.Generic.List<System.Globalization.CultureInfo>();
            foreach (CTLanguage language in this.Project.Languages)
            {
                var culture = System.Globalization.CultureInfo.GetCultureInfo(language.Id);
                if (culture != null)
                {
                    languages.Add(culture);
                }
            }

            foreach (System.Globalization.CultureInfo culture in languages.OrderBy(x => x.DisplayName))
            {
                ToolStripMenuItem item = new ToolStripMenuItem(culture.DisplayName);
                item.Tag = culture.Name;
                if (string.Equals(culture.Name, currentLanguage))
                {
                    item.Checked = true;
                }
                toolbarButtonSwitchLanguage.DropDownItems.Add(item);
            }
        }

        private void toolbarButtonSwitchLanguage_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The Tag holds the culture name set in the drop-down opening handler. byScript is
            // false so cati can tell an agent's change from a script's.
            string language = (string)e.ClickedItem.Tag;
            ChangeLanguage(language, false);
        }

        private void toolbarButtonRecord_Click(object sender, EventArgs e)
        {
            // A click does nothing while the recording state is hidden. It starts recording only
            // when the case settings allow it, visible and stoppable. It stops only when stopping
            // is allowed.
            if (!isRecordingStateVisible) return;

            if (!isRecording)
            {
                if (CaseData.Settings.AllowStartRecording)
                {
                    StartRecording(true, true);
                }
            }
            else if (allowStopRecording)
            {
                StopRecording();
            }
        }

        private void toolbarButtonEndCallPositive_Click(object sender, EventArgs e)
        {
            // A positive end with both result and sub-result 0.
            EndScript(0, 0);
        }

        private void toolbarDropDownButtonEndCallPositive_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Clicks on items that open a submenu are ignored. Tag holds the int[] path built by
            // AddCallResultsToMenu. Only its first element is used, as the sub-result of result 0,
            // so a leaf tagged {3} ends with (0, 3).
            if ((e.ClickedItem as ToolStripDropDownItem).HasDropDownItems) return;
            int[] callresult = e.ClickedItem.Tag as int[];
            EndScript(0, callresult[0]);
        }

        private void toolbarButtonEndCallNegative_Click(object sender, EventArgs e)
        {
            // A negative end uses the fixed pair (99, 0) when no call results are configured.
            EndScript(99, 0);
        }

        private void toolbarDropDownButtonEndCallNegative_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The first element of the path is the result and the second, if present, the
            // sub-result. For example, {4} ends with (4, 0) and {4, 2} ends with (4, 2), and
            // deeper elements are not passed on.
            if ((e.ClickedItem as ToolStripDropDownItem).HasDropDownItems) return;
            int[] callresult = e.ClickedItem.Tag as int[];
            EndScript(callresult[0], callresult.Length > 1 ? callresult[1] : 0);
        }

        private void toolbarButtonCallBackNow_Click(object sender, EventArgs e)
        {
            CallBackNow();
        }

        private void toolbarButtonAppointment_Click(object sender, EventArgs e)
        {
            CreateAppointment();
        }

        private void toolbarButtonSendMessage_Click(object sender, EventArgs e)
        {
            SendMessage();
        }

        private void toolbarButtonPause_DropDownOpening(object sender, EventArgs e)
        {
            // Clearing first ensures no stale reasons or placeholder remain from the last opening.
            toolbarButtonPause.DropDownItems.Clear();
            // Opening the drop-down while a pause is pending cancels it instead of listing
            // reasons. Otherwise a placeholder is shown until cati_ReceivedPauses replaces it;
            // without cati the drop-down stays empty.
            if (CaseData.PauseRequested != null)
            {
                this.CancelPause();
            }
            else if (cati != null)
            {
                toolbarButtonPause.DropDownItems.Add("Loading ...");
                cati.SendRequestPauseList();
            }
        }

        private void toolbarButtonPause_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The Tag is the integer pause id set by cati_ReceivedPauses.
            RequestPause((int)e.ClickedItem.Tag);
        }

        private void toolbarButtonTakeDropCall_Click(object sender, EventArgs e)
        {
            // The button's Tag is "take" or "drop", set by showTakeCall and showDropCall in
            // setCallControls. This decides which cati action a click performs.
            if ((string)toolbarButtonTakeDropCall.Tag == "take")
            {
                TakeCall();
            }
            
            if ((string)toolbarButtonTakeDropCall.Tag == "drop")
            {
                EndCall();
            }
        }

        private void toolbarButtonOnholdTakebackCall_Click(object sender, EventArgs e)
        {
            // The Tag is "hold" or "takeback", set by showPutOnHold and showTakeBack. A false
            // result from TakeBackCall, including when there is no cati, shows the warning.
            if ((string)toolbarButtonOnholdTakebackCall.Tag == "hold")
            {
                PutCallOnHold();
            }

            if ((string)toolbarButtonOnholdTakebackCall.Tag == "takeback")
            {
                if (!TakeBackCall())
                {
                    MessageBox.Show("Cannot take back call when other calls in progress", "Take back call", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        #endregion // ToolbarMenu

        /// <summary>
        /// Only in debug mode, and only while no alert host exists. The host is named "jsalertitem"
        /// so ClearOutputMessages can find and remove it. It is inserted through UIThread, so
        /// script callbacks on other threads can call this.
        /// </summary>
        public void AddJSAlert()
        {
            if (DebugMode && jsalert == null)
            {
                jsalert = new JSAlert(this);
                var jsalertItem = new ToolStripControlHost(jsalert);
                jsalertItem.Name = "jsalertitem";
                jsalertItem.Alignment = ToolStripItemAlignment.Right;
                jsalertItem.AutoSize = false;
                jsalertItem.Width = 70;
                jsalertItem.Height = 52;

                

                this.UIThread(() => { 
                    toolbar.Items.Insert(toolbar.Items.IndexOf(toolbarButtonOnholdTakebackCall) - 1, jsalertItem);
                    });
            }
        }

        /// <summary>
        /// Entries are stamped with the local time at which they are added, and the list is created
        /// on first use.
        /// </summary>
        public void AddOutputMessage(short type, string message, string url, string line)
        {
            if (Messages == null)
            {
                Messages = new List<OutputMessage>();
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
        /// After the host is removed, jsalert is reset, so the next AddJSAlert adds a fresh one. If
        /// the host is not found, jsalert is kept.
        /// </summary>
        public void ClearOutputMessages()
        {
            if (Messages != null)
            {
                Messages.Clear();
            }

            if (jsalert != null)
            {

                var item = toolbar.Items.Find("jsalertitem", false).SingleOrDefault();
                if (item != null)
                {
                    toolbar.Items.Remove(item);
                    jsalert = null;
                }
            }
        }

        /// <summary>
        /// The toolbar is shaped first and the call data refreshed. Then recording, UTC and start
        /// times are set, variables built, the scripting object created, start scripts run and the
        /// first screen opened. Variables must exist before the ScriptingObject, and the scripting
        /// object must exist before OnStartInterview runs.
        /// </summary>
        private void StartInterview(CTCaseData caseData)
        {

            toolbarButtonSwitchLanguage.Visible = !this.Project.RuntimeSettings.HideLanguage;
            toolbarButtonRecord.Visible = !this.Project.RuntimeSettings.HideRecording;
            toolbarButtonEndCallPositive.Visible = !this.Project.RuntimeSettings.HidePosEndcall;
            toolbarDropDownButtonEndCallPositive.Visible = !this.Project.RuntimeSettings.HidePosEndcall;
            toolbarButtonEndCallNegative.Visible = !this.Project.RuntimeSettings.HideNegEndcall;
            toolbarDropDownButtonEndCallNegative.Visible = !this.Project.RuntimeSettings.HideNegEndcall;
            toolbarButtonCallBackNow.Visible = !this.Project.RuntimeSettings.HideCallback;
            toolbarButtonAppointment.Visible = !this.Project.RuntimeSettings.HideAppointement;
            toolbarButtonSendMessage.Visible = !this.Project.RuntimeSettings.HideSendMessage;
            toolbarButtonPause.Visible = !this.Project.RuntimeSettings.HidePause;

            // The case's call flags are refreshed from cati's live data for this call id before
            // setCallControls draws from them.
            if (cati != null)
            {
                var calldata = cati.GetCallData(caseData.CallData.CallID);
                if (calldata != null)
                {
                    caseData.CallData.activespeech = calldata.ActiveSpeech;
                    caseData.CallData.activetask = calldata.ActiveTask;
                    caseData.CallData.incoming = calldata.Incoming;
                    caseData.CallData.onHold = calldata.OnHold;
                    caseData.CallData.onHold = calldata.OnHold;
                    caseData.CallData.inProgress = calldata.InProgress;
                    caseData.CallData.cli = calldata.CLI;
                    caseData.CallData.did = calldata.DID;
                    caseData.CallData.lastCallState = calldata.LastCallState;
                    caseData.CallData.voip = calldata.VoIP;
                }
            }
            setCallControls(caseData.CallData);

            // In the designer, recording, messaging, pause, brief and callInfo are hidden, and the
            // case takes the project's active language.
            if (this.Designer)
            {
                toolbarButtonRecord.Visible = false;
                toolbarSeparator2.Visible = false;
                toolbarButtonSendMessage.Visible = false;
                toolbarButtonPause.Visible = false;
                toolbarLabelBrief.Visible = false;
                callInfo.Visible = false;
                toolbarDropDownButtonEndCallPositive.Visible = false;
                toolbarDropDownButtonEndCallNegative.Visible = false;
                CaseData.InterviewData.language = Project.ActiveLanguage;
            }
            else
            {

                toolbarLabelBrief.Visible = CaseData.Brief;

                // Result (0, 0) decides the positive control. Without sub-results there is a plain
                // button ending (0, 0). Otherwise there is a drop-down of its sub-results, which
                // passes the chosen key as the sub-result.
                FenreVan.Data.Settings.CallResult result = CaseData.Settings.GetCallResult(0, 0);
                if (!this.Project.RuntimeSettings.HidePosEndcall)
                {
                    if (result == null || result.subResults == null || result.subResults.Count == 0)
                    {
                        toolbarButtonEndCallPositive.Visible = true;
                        toolbarDropDownButtonEndCallPositive.Visible = false;
                    }
                    else
                    {
                        toolbarButtonEndCallPositive.Visible = false;
                        toolbarDropDownButtonEndCallPositive.Visible = true;
                        AddCallResultsToMenu(result.subResults, toolbarDropDownButtonEndCallPositive);
                    }
                }

                // The negative drop-down lists every configured call result except key 0. For
                // example, keys {0, 2, 5} give items for 2 and 5, unless a result is marked hide.
                if (!this.Project.RuntimeSettings.HideNegEndcall)
                {
                    if (Designer || CaseData.Settings.CallResults == null || CaseData.Settings.CallResults.Count == 0)
                    {
                        toolbarButtonEndCallNegative.Visible = true;
                        toolbarDropDownButtonEndCallNegative.Visible = false;
                    }
                    else
                    {
                        toolbarButtonEndCallNegative.Visible = false;
                        toolbarDropDownButtonEndCallNegative.Visible = true;
                        AddCallResultsToMenu(CaseData.Settings.CallResults.Where(r => r.Key != 0).ToDictionary(r => r.Key, r => r.Value), toolbarDropDownButtonEndCallNegative);
                    }
                }
                
            }

            // Remove left over seperators
            bool separatorfound = true;
            // Walking from the end, a separator is removed when it is the last item or the next
            // item was also a separator. For example, [A, S1, B, S2, S3] becomes [A, S1, B]. Items
            // only hidden by Visible still count as non-separators here.
            for (int i = toolbar.Items.Count - 1; i >= 0; i--)
            {
                if (toolbar.Items[i] is ToolStripSeparator)
                {
                    if (separatorfound)
                    {
                        toolbar.Items.RemoveAt(i);
                    }
                    separatorfound = true;
                }
                else
                {
                    separatorfound = false;
                }
            }
            // A separator left in the first position is removed as well.
            if (toolbar.Items.Count > 0 && toolbar.Items[0] is ToolStripSeparator)
            {
                toolbar.Items.RemoveAt(0);
            }

            // A toolbar with no items at all is hidden rather than left as an empty strip.
            if (toolbar.Items.Count == 0)
            {
                toolbar.Visible = false;
            }

            // With auto-record, the call is treated as already recording. No start request is
            // sent, and the stop permission comes from the case settings.
            if (CaseData.Settings.IsAutoRecord)
            {
                isRecording = true;
                allowStopRecording = CaseData.Settings.AllowStopAutoRecording;
                UpdateRecordingButton();
            }

            int utcshift = 0;
            if (cati != null)
            {
                utcshift = cati.GetUTCShift();
            }
            // This is the local UTC offset in seconds plus cati's shift. For example, local +3600
            // and a shift of 0 gives 3600.
            CaseData.UTCOffset = (long)(DateTimeOffset.Now.Offset.TotalSeconds + utcshift);

            // Start times are set only when missing, so a case opened again keeps its original
            // start time and start UTC offset.
            if (!CaseData.InterviewData.startInterview.HasValue)
            {
                CaseData.InterviewData.startInterview = DateTime.Now;
            }

            if (!CaseData.InterviewData.startTimeUTC.HasValue)
            {
                CaseData.InterviewData.startTimeUTC = DateTime.UtcNow.AddSeconds(utcshift * -1);
                CaseData.InterviewData.startTimeUTCOffset = CaseData.UTCOffset;
            }

            // A fresh variables object comes from the project's generated dynamic class, and the
            // loop then fills one property per project variable.
            variables = new DynamicObject(project.DynamicClass);

            foreach (CTVariable variable in this.Project.Variables)
            {
                // Type codes at or above Array_String are treated as arrays. Unbound arrays first
                // get their ';'-separated defaults, for example "1;x;3" as an integer array gives
                // 1, 0, 3. A failed TryParse leaves 0, or DateTime.MinValue for dates. Saved
                // responses then overwrite items from index 0.
                if (variable.VariableType >= (int)CTVariable.VarType.Array_String)
                {
                    CTArray ctarray = variables.GetPropertyValue(variable.Name, false) as CTArray;
                    if (ctarray != null)
                    {
                        if (string.IsNullOrEmpty(variable.BoundField) && variable.DefaultValue != null)
                        {
                            switch (variable.VariableType)
                            {
                                case (int)CTVariable.VarType.Array_String:
                                    string[] strValues = variable.DefaultValue.Split(';');
                                    for (int i = 0; i < strValues.Count(); i++)
                                    {
                                        ctarray.SetItem(i, strValues[i], true);
                                    }
                                    break;
                                case (int)CTVariable.VarType.Array_Integer:
                                    string[] intValues = variable.DefaultValue.Split(';');
                                    for (int i = 0; i < intValues.Count(); i++)
                                    {
                                        int val = 0;
                                        Int32.TryParse(intValues[i],out val);
                                        ctarray.SetItem(i, val, true);
                                    }
                                    break;
                                case (int)CTVariable.VarType.Array_DecimalNumber:
                                    string[] numValues = variable.DefaultValue.Split(';');
                                    for (int i = 0; i < numValues.Count(); i++)
                                    {
                                        decimal val = 0;
                                        Decimal.TryParse(numValues[i], out val);
                                        ctarray.SetItem(i, val, true);
                                    }
                                    break;
                                case (int)CTVariable.VarType.Array_DateTime:
                                    string[] dttValues = variable.DefaultValue.Split(';');
                                    for (int i = 0; i < dttValues.Count(); i++)
                                    {
                                        DateTime val;
                                        DateTime.TryParse(dttValues[i], out val);
                                        ctarray.SetItem(i, val, true);
                                    }
                                    break;
                            }
                            
                        }

                        // The post-increment makes index one ahead. The first lookup reads item 0
                        // and index becomes 1, so SetItem(index - 1) writes item 0. The loop stops
                        // at the first index with no saved response.
                        int index = 0;
                        object item = CaseData.GetResponseByID(variable.Guid, index++, variable.VariableType);
                        while (item != null)
                        {
                            ctarray.SetItem(index - 1, item, true);
                            item = CaseData.GetResponseByID(variable.Guid, index++, variable.VariableType);
                        }
                    }
                }
                else
                {
                    // For scalars, a saved response is used when the variable is saved. A bound
                    // field's import value replaces it, except in view mode. Only an unbound
                    // variable still without a value falls back to its default.
                    object value = null;

                    if (variable.Save)
                    {
                        value = CaseData.GetResponseByID(variable.Guid, null, variable.VariableType);
                    }

                    if (!string.IsNullOrEmpty(variable.BoundField) && !ViewMode)
                    {
                        value = CaseData.GetImportValue(variable.BoundField, variable.VariableType);
                    }

                    if (string.IsNullOrEmpty(variable.BoundField) && value == null)
                    {
                        switch (variable.VariableType)
                        {
                            case (int)CTVariable.VarType.String:
                                value = variable.DefaultValue;
                                break;
                            case (int)CTVariable.VarType.Integer:
                                Int32 numInt;
                                Int32.TryParse(variable.DefaultValue, out numInt);
                                value = numInt;
                                break;
                            case (int)CTVariable.VarType.DecimalNumber:
                                decimal numDec;
                                string valueDec = variable.DefaultValue;
                                if (valueDec != null)
                                {
                                    // Both '.' and ',' are turned into the current culture's
                                    // decimal separator before parsing. For example, with ',' as
                                    // the separator, "1.5" becomes "1,5" and parses as 1.5.
                                    valueDec = valueDec.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                    valueDec = valueDec.Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                }
                                Decimal.TryParse(valueDec, out numDec);
                                value = numDec;
                                break;
                            case (int)CTVariable.VarType.DateTime:
                                DateTime datetime;
                                // A default that does not parse as a date leaves the value null,
                                // so the property is not set below.
                                if (DateTime.TryParse(variable.DefaultValue, out datetime))
                                {
                                    value = datetime;
                                }
                                break;
                            case (int)CTVariable.VarType.Array_String:
                                value = variable.DefaultValue.Split(';');
                                break;
                        }
                        if(variable.VariableType == (int)CTVariable.VarType.String)
                        {
                            value = variable.DefaultValue;
                        }
                        if (variable.VariableType == (int)CTVariable.VarType.Integer)
                        {
                            Int32 valueInt;
                            Int32.TryParse(variable.DefaultValue, out valueInt);
                            value = valueInt;
                        }
                    }

                    // Null values are skipped, and the property keeps whatever the dynamic class
                    // gave it.
                    if (value != null)
                    {
                        variables.SetPropertyValue(variable.Name, value, true);
                    }

                    if (!string.IsNullOrEmpty(variable.BoundField))
                    {
                        // The handler is attached to the whole object's OnUpdateProperty once for
                        // each bound variable, not to the single property.
                        variables.OnUpdateProperty += OnUpdateVariable;                        
                    }
                }
            }

            // Changes to the contact's phone or email go through OnUpdateVariable with the special
            // keys, so variables sharing those fields get the new value.
            CaseData.ContactData.OnSetPhone += ContactData_OnSetPhone;
            CaseData.ContactData.OnSetEmail += ContactData_OnSetEmail;

            // This one scripting object is shared with the screen, call-info, async and external
            // windows. EndScript and FormClosing act on the same instance.
            scriptingObject = new ScriptingObject(this, CaseData, variables, systemData);
            screenWindow.SetScriptingObject(scriptingObject);
            if (callInfoWindow != null)
            {
                callInfoWindow.SetScriptingObject(scriptingObject);
            }

            // The appointment message window opens at start only when there is a last message, the
            // case settings have visible fields, and the project does not hide the window. The
            // menu item is made visible so the agent can reopen it.
            if (!string.IsNullOrEmpty(CaseData.ContactData.LastAppointmentMessage) && CaseData.Settings.HasVisibleFields() && !this.Project.RuntimeSettings.HideAppointmentWindow)
            {
                contextMenuItemToolbarAppointmentMessage.Visible = true;
                showAppointmentWindow();
            }

            if (variablesWindow != null)
            {
                variablesWindow.UpdateData();
            }

            SetInterviewEnabled(true);

            // The start script runs synchronously in the screen window before any screen is set.
            // The async variant is queued in the async window.
            if (!string.IsNullOrEmpty(this.Project.OnStartInterview))
            {
                this.ScreenWindow.ExecuteScript(this.Project.OnStartInterview);
            }

            if (!string.IsNullOrEmpty(this.Project.OnStartInterviewAsync))
            {
                if (this.AsyncScreenWindow == null)
                {
                    this.AsyncScreenWindow = new AsyncScreenWindow(this,this.scriptingObject);
                }
                this.AsyncScreenWindow.AddScript(this.Project.OnStartInterviewAsync);
            }

            // The last screen of a resumed case is used if it still exists. Otherwise the project
            // start screen is used when it exists and is not a call-info screen. The lowest
            // DisplayOrder non-call-info screen is the fallback, used only while nextScreenId is
            // still empty.
            string nextScreenId = CaseData.InterviewData.LastScreen;
            if (string.IsNullOrEmpty(nextScreenId) || Project.Screens.SingleOrDefault(x => x.Id == nextScreenId) == null)
            {
                if (!string.IsNullOrEmpty(Project.StartScreen) && Project.Screens.SingleOrDefault(x => x.Id == Project.StartScreen && !x.IsCallInfoScreen) != null)
                {
                    nextScreenId = Project.StartScreen;
                }
                if (string.IsNullOrEmpty(nextScreenId))
                {
                    var screensInOrder = Project.Screens.Where(x => !x.IsCallInfoScreen).OrderBy(x => x.DisplayOrder);
                    if (screensInOrder != null && screensInOrder.Count() > 0)
                    {
                        nextScreenId = screensInOrder.First().Id;
                    }
                }               
            }
            GoToScreen(nextScreenId);
        }

        private void showAppointmentWindow()
        {
            // Existing windows are found by Tag prefix and focused. Otherwise the form is shown
            // first and a TopMost message window opens, with the menu check cleared again when it
            // closes.
            var abwindows = Application.OpenForms.Cast<Form>().Where(f => (f is CallBackMessageWindow) && f.Tag.ToString().StartsWith(RuntimeId.ToString())).ToList();
            if (abwindows.Count == 0)
            {
                this.Show();
                var cbms = new CallBackMessageWindow(this) { TopMost = true, Tag = RuntimeId.ToString() };
                cbms.FormClosed += cbms_FormClosed;
                cbms.Show();
                contextMenuItemToolbarAppointmentMessage.Checked = true;
            }
            else
            {
                foreach (Form f in abwindows)
                {
                    f.Focus();
                }
            }
        }

        private void cbms_FormClosed(object sender, FormClosedEventArgs e)
        {
            contextMenuItemToolbarAppointmentMessage.Checked = false;
        }

        private void ContactData_OnSetPhone()
        {
            // This reports the contact phone change under the special phone key that IsSameField
            // groups with the cca phone fields.
            OnUpdateVariable("\u0007phone");
        }

        private void ContactData_OnSetEmail()
        {
            OnUpdateVariable("\u0007email");
        }

        public void ExecuteScriptAsync(string script)
        {
            // Calls are ignored once the form is disposing. The async window is created on first
            // use with the current scripting object.
            if (!this.Disposing && !this.IsDisposed)
            {
                if (this.AsyncScreenWindow == null)
                {
                    this.AsyncScreenWindow = new AsyncScreenWindow(this, this.scriptingObject);
                }
                this.AsyncScreenWindow.AddScript(script);
            }
        }

        public void ExecuteFunctionAsync(string fnct, string jsondata)
        {
            if (!this.Disposing && !this.IsDisposed)
            {
                if (this.AsyncScreenWindow == null)
                {
                    this.AsyncScreenWindow = new AsyncScreenWindow(this, this.scriptingObject);
                }
                this.AsyncScreenWindow.AddFunction(fnct, jsondata);
            }
        }

        /// <summary>
        /// This is the synchronous counterpart, queued on the screen window. GetCallHistory and
        /// cati_ReceivedCallHistory use it for script callbacks.
        /// </summary>
        public void ExecuteFunction(string fnct, string jsondata)
        {
            if (!this.Disposing && !this.IsDisposed)
                {
                   screenWindow.AddFunction(fnct,jsondata);
                }
        }

        /// <summary>
        /// Equal names (ignoring case) match unless rejectCopy is set. Otherwise two names match
        /// when both are in the phone group (the case's cca phone field, "ccaPhone" and the phone
        /// key) or both in the email group. Group lookups are case-sensitive. For example,
        /// "ccaPhone" and the phone key match.
        /// </summary>
        private bool IsSameField(string field1, string field2, bool rejectCopy = false)
        {
            if (string.IsNullOrEmpty(field1) || string.IsNullOrEmpty(field2))
            {
                return false;
            }

            if (string.Equals(field1, field2, StringComparison.InvariantCultureIgnoreCase))
            {          
                return !rejectCopy;
            }

            if (phoneFields == null)
            {
                phoneFields = new List<string>();
                if (!string.IsNullOrEmpty(CaseData.ccaPhoneField))
                {
                    phoneFields.Add(CaseData.ccaPhoneField);
                }
                phoneFields.Add("ccaPhone");
                phoneFields.Add("\u0007phone");
            }
            if (phoneFields.Contains(field1) && phoneFields.Contains(field2))
            {
                return true;
            }

            if (emailFields == null)
            {
                emailFields = new List<string>();
                if (!string.IsNullOrEmpty(CaseData.ccaEmailField))
                {
                    emailFields.Add(CaseData.ccaEmailField);
                }
                emailFields.Add("ccaEmail");
                emailFields.Add("\u0007email");
            }
            if (emailFields.Contains(field1) && emailFields.Contains(field2))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The changed value is copied as a string into every other project variable whose name
        /// IsSameField matches. It is then copied into the contact phone or email when the name
        /// belongs to that group. Because rejectCopy is used there, a change reported under the
        /// special key itself is not written back to the contact.
        /// </summary>
        private void OnUpdateVariable(string propertyName)
        {
            // This stops a change that comes back to the same name while it is still being copied.
            if (updatingVariables.Contains(propertyName)) return; // Avoid endless loop

            updatingVariables.Add(propertyName);

            // Convert.ToString turns any value into text, so numeric variables in the group also
            // receive a string.
            var newvalue = Convert.ToString(variables.GetPropertyValue(propertyName,false));  //we need only 1 level here
            foreach (CTVariable cv in this.Project.Variables)
            {
                if (!string.Equals(propertyName, cv.Name) && IsSameField(propertyName, cv.Name))
                {
                    // If this raises OnUpdateProperty for cv.Name, OnUpdateVariable runs again for
                    // that name, and updatingVariables stops it from coming back to propertyName.
                    variables.SetPropertyValue(cv.Name, newvalue, false);
                }
            }

            if (IsSameField(propertyName, "\u0007phone", true))
            {
                CaseData.ContactData.phone = newvalue;
            }

            if (IsSameField(propertyName, "\u0007email", true))
            {
                CaseData.ContactData.email = newvalue;
            }

            updatingVariables.Remove(propertyName);
        }

        /// <summary>
        /// StartInterview calls this with true, and EndScript calls it with false after handing the
        /// task to cati. The pause colour is reset either way, which also clears the pending-pause
        /// tint.
        /// </summary>
        private void SetInterviewEnabled(bool enabled)
        {
            toolbarButtonSwitchLanguage.Enabled = enabled;
            toolbarButtonRecord.Enabled = enabled;
            toolbarButtonEndCallPositive.Enabled = enabled;
            toolbarDropDownButtonEndCallPositive.Enabled = enabled;
            toolbarButtonEndCallNegative.Enabled = enabled;
            toolbarDropDownButtonEndCallNegative.Enabled = enabled;
            toolbarButtonCallBackNow.Enabled = enabled;
            toolbarButtonAppointment.Enabled = enabled;
            toolbarButtonSendMessage.Enabled = enabled;
            toolbarButtonPause.Enabled = enabled;
            toolbarButtonPause.BackColor = System.Drawing.Color.FromName("Control");

            screenWindow.Enabled = enabled;
            if (scriptExplorer != null)
            {
                scriptExplorer.Enabled = enabled;
            }
            if (callInfoWindow != null)
            {
                callInfoWindow.Enabled = enabled;
            }
            if (variablesWindow != null)
            {
                variablesWindow.Enabled = enabled;
            }
            if (outputWindow != null)
            {
                outputWindow.Enabled = enabled;
            }
        }

        #region Recording

        /// <summary>
        /// Without cati nothing happens. While already recording, only visibility and stop
        /// permission change. Otherwise a single request is sent and further calls wait for the
        /// result. The file name joins call id and current screen id with spaces turned to dashes,
        /// so call 1234 on "Intro Page" gives "1234_Intro-Page.wav".
        /// </summary>
        public void StartRecording(
            bool isVisible,
            bool allowStopRecording)
        {
            if (cati == null) return;

            if (isRecording)
            {
                isRecordingStateVisible = isVisible;
                this.allowStopRecording = allowStopRecording;
                UpdateRecordingButton();
            }
            else if (!requestedRecording)
            {
                requestedRecording = true;
                requestedRecordingVisible = isVisible;
                requestedRecordingAllowStop = allowStopRecording;

                string filename = String.Format("{0}_{1}.wav", CaseData.CallData.CallID, CurrentScreen.Id.Replace(" ", "-"));
                cati.SendStartRecording(CaseData.CallData.CallID, filename);
            }
        }

        /// <summary>
        /// A stop is sent only while recording. isRecording is cleared by
        /// cati_ReceivedStopRecordingResult when cati reports 0.
        /// </summary>
        public void StopRecording()
        {
            if (cati == null) return;

            if (isRecording)
            {
                cati.SendStopRecording(CaseData.CallData.CallID);
            }
        }

        /// <summary>
        /// When recording and visible, the button shows the recording image with a translucent
        /// green background and is enabled only if stopping is allowed. In every other case it
        /// shows the idle image and follows AllowStartRecording. The hidden state keeps the current
        /// background.
        /// </summary>
        private void UpdateRecordingButton()
        {
            if (isRecordingStateVisible)
            {
                if (isRecording)
                {
                    toolbarButtonRecord.Image = FenreVan.Properties.Resources.agent_Recording;
                    toolbarButtonRecord.BackColor = System.Drawing.Color.FromArgb(100, 14, 144, 11);
                    toolbarButtonRecord.Enabled = allowStopRecording;
                }
                else
                {
                    toolbarButtonRecord.Image = FenreVan.Properties.Resources.agent_Record;
                    toolbarButtonRecord.BackColor = System.Drawing.Color.FromName("Control");
                    toolbarButtonRecord.Enabled = CaseData.Settings.AllowStartRecording;
                }
            }
            else
            {
                toolbarButtonRecord.Image = FenreVan.Properties.Resources.agent_Record;
                toolbarButtonRecord.Enabled = CaseData.Settings.AllowStartRecording;
            }
        }
        #endregion

        #region MessagingInterface

        public void GoToScreen(string screenID)
        {
            // Ids are compared with string.CompareTo, unlike the case-insensitive matching in
            // HideScreen and LockScreen. An unknown id passes null, which the overload ignores.
            GoToScreen(this.Project.Screens.SingleOrDefault(x => x.Id.CompareTo(screenID) == 0));
        }

        /// <summary>
        /// CurrentScreen is set first so ScreenChangedEvent fires before the window shows the
        /// screen. lastScreen is what StartInterview resumes from. The call-info window is shown or
        /// hidden to match the screen's call-info screen, unless the project hides it, and always
        /// receives that screen, even null.
        /// </summary>
        public void GoToScreen(CTScreen screen)
        {
            if (screen == null) return;

            CurrentScreen = screen;
            ScreenWindow.SetScreen(screen);
            CaseData.InterviewData.lastScreen = screen.Id;

            var callinfoscreen = screen.GetCallInfoScreen();
            if (callInfoWindow != null)
            {
                if (!project.RuntimeSettings.HideCallInfoWindow)
                {
                    if (callinfoscreen != null)
                    {
                        callInfoWindow.Show(dockPanel);
                    }
                    else
                    {
                        callInfoWindow.Hide();
                    }
                }

                callInfoWindow.SetScreen(callinfoscreen);
            }
            // The menu item can toggle the call-info window only when the current screen has a
            // call-info screen.
            contextMenuItemToolbarCallInfo.Enabled = callinfoscreen != null;
        }

        public void RefreshScreen()
        {
            screenWindow.RefreshScreen();
        }

        public void RefreshCallInfoScreen()
        {
            if (callInfoWindow != null)
            {
                callInfoWindow.RefreshScreen();
            }
        }

        /// <summary>
        /// An empty id means the current screen. Other ids are matched ignoring case. A screen
        /// already hidden changes nothing, and otherwise the explorer tree is rebuilt to reflect
        /// the hidden list.
        /// </summary>
        public void HideScreen(string screenID)
        {
            CTScreen screen = null;
            if (string.IsNullOrEmpty(screenID))
            {
                screen = currentScreen;
            }
            else
            {
                screen = Project.Screens.SingleOrDefault(s => string.Equals(s.Id, screenID, StringComparison.InvariantCultureIgnoreCase));
            }

            if (screen == null) return;

            if (CaseData.InterviewData.hiddenScreens.Contains(screen.Id)) return;

            CaseData.InterviewData.hiddenScreens.Add(screen.Id);

            if (ScriptExplorer != null)
            {
                ScriptExplorer.UpdateTree();
            }
        }

        public void UnhideScreen(string screenID)
        {
            CTScreen screen = null;
            if (string.IsNullOrEmpty(screenID))
            {
                screen = currentScreen;
            }
            else
            {
                screen = Project.Screens.SingleOrDefault(s => string.Equals(s.Id, screenID, StringComparison.InvariantCultureIgnoreCase));
            }

            if (screen == null) return;

            // Remove returns false when the screen was not hidden, and the tree is then left
            // alone.
            if (!CaseData.InterviewData.hiddenScreens.Remove(screen.Id)) return;

            if (ScriptExplorer != null)
            {
                ScriptExplorer.UpdateTree();
            }
        }

        /// <summary>
        /// There is no current-screen fallback here. The screen window locks only when the locked
        /// screen is current. The call-info window locks when its screen's Id equals screenID
        /// exactly as passed.
        /// </summary>
        public void LockScreen(string screenID)
        {
            CTScreen screen = Project.Screens.SingleOrDefault(s => string.Equals(s.Id, screenID, StringComparison.InvariantCultureIgnoreCase));

            if (screen == null) return;
            if (CaseData.InterviewData.lockedScreens.Contains(screen.Id)) return;

            CaseData.InterviewData.lockedScreens.Add(screen.Id);
            if (currentScreen == screen)
            {
                screenWindow.SetScreenLocked(true);
            }
            // Before any screen is shown, the project's default call-info screen stands in for the
            // current one.
            CTScreen callInfoScreen = currentScreen == null ? project.DefaultCallInfoScreen : currentScreen.GetCallInfoScreen();
            if (callInfoScreen != null && callInfoScreen.Id == screenID)
            {
                callInfoWindow.SetScreenLocked(true);
            }
        }

        public void UnlockScreen(string screenID)
        {
            CTScreen screen = Project.Screens.SingleOrDefault(s => string.Equals(s.Id, screenID, StringComparison.InvariantCultureIgnoreCase));

            if (screen == null) return;
            if (!CaseData.InterviewData.lockedScreens.Remove(screen.Id)) return;

            if (currentScreen == screen)
            {
                screenWindow.SetScreenLocked(false);
            }
            CTScreen callInfoScreen = currentScreen == null ? project.DefaultCallInfoScreen : currentScreen.GetCallInfoScreen();
            if (callInfoScreen != null && callInfoScreen.Id == screenID)
            {
                callInfoWindow.SetScreenLocked(false);
            }
        }

        public void SendPredictiveTrigger(int triggerID)
        {
            if (cati != null)
            {
                // Triggers are sent for this case's call id. CreateAppointment uses trigger -2
                // around its dialog.
                cati.SendStartPredictiveTrigger(CaseData.CallData.CallID, triggerID);
            }
        }

        public void CancelPredictiveTrigger(int triggerID)
        {
            if (cati != null)
            {
                cati.SendCancelPredictiveTrigger(CaseData.CallData.CallID, triggerID);
            }
        }

        /// <summary>
        /// Unknown ids and the already active language are ignored. Otherwise the project and case
        /// both take the new language, the explorer and both screens are redrawn, and cati is told
        /// whether a script made the change.
        /// </summary>
        public void ChangeLanguage(string languageID, bool byScript)
        {
            if (project.Languages.SingleOrDefault(l => l.Id == languageID) == null) return;
            if (project.ActiveLanguage == languageID) return;

            project.ActiveLanguage = languageID;
            CaseData.InterviewData.language = languageID;

            if (ScriptExplorer != null)
            {
                ScriptExplorer.UpdateTree();
            }

            screenWindow.RefreshScreen();
            if (callInfoWindow != null)
            {
                callInfoWindow.RefreshScreen();
            }

            if (cati != null)
            {
                cati.SetLanguage(CaseData.CallData.CallID, languageID, byScript);
            }
        }

        public void SendEmail(string from, string to, string bcc, string subject, string body)
        {
            if (cati != null)
            {
                cati.SendEmail(CaseData.CallData.CallID, from, to, bcc, subject, body);
            }
        }

        /// <summary>
        /// The first call ends the interview and later calls are only logged. OnEndInterview runs
        /// before responses are collected, so values it sets are saved. In the designer the user
        /// may close. With cati the task is handed over and the form waits for confirmation, unless
        /// the CCA connection is already down.
        /// </summary>
        public void EndScript(int callResult, int callSubResult)
        {
            string logmessage = "";

            if (!EndTaskRequested)
            {
                if (!string.IsNullOrEmpty(Project.OnEndInterview))
                {
                    this.ScreenWindow.ExecuteScript(Project.OnEndInterview);
                }

                // Save new responses
                CaseData.ResetResponses();
                // Only variables marked Save are written back. Arrays are stored item by item with
                // their index, scalars without an index, and null values are skipped, leaving them
                // absent after ResetResponses.
                foreach (CTVariable variable in this.Project.Variables.Where(x => x.Save))
                {
                    object value = variables.GetPropertyValue(variable.Name, false);
                    if (value != null)
                    {
                        if (value is CTArray)
                        {
                            CTArray ctarray = value as CTArray;
                            for (int i = 0; i < ctarray.Length; i++)
                            {
                                CaseData.SetResponseByID(variable.Guid, i, variable.VariableType, ctarray.GetItem(i));
                            }
                        }
                        else
                        {
                            CaseData.SetResponseByID(variable.Guid, null, variable.VariableType, value);
                        }
                    }
                }

                // End times and duration use the same shift arithmetic as FormClosing. A later
                // close that saves the case adds duration again from the call start.
                int utcshift = 0;
                if (cati != null)
                {
                    utcshift = cati.GetUTCShift();
                }
                CaseData.InterviewData.endInterview = DateTime.Now;
                CaseData.InterviewData.endTimeUTC = DateTime.UtcNow.AddSeconds(utcshift * -1);
                CaseData.InterviewData.endTimeUTCOffset = (long)(DateTimeOffset.Now.Offset.TotalSeconds + utcshift);
                TimeSpan? interviewDuration = CaseData.InterviewData.endInterview - CaseData.CallData.StartTime;
                if (CaseData.InterviewData.duration < 0)
                {
                    CaseData.InterviewData.duration = 0;
                }
                CaseData.InterviewData.duration += interviewDuration.HasValue ? (int)interviewDuration.Value.TotalSeconds : 0;

                // In the designer the task counts as ended even if the user declines to close, so
                // a second end only logs.
                if (Designer)
                {
                    EndTaskRequested = true;
                    if (MessageBox.Show(string.Format("The script has ended with result ({0}, {1}).\nDo you want to close the debugger?", callResult, callSubResult), "FenreVan",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Close();
                    }
                }
                else if (cati != null)
                {
                    // After EndTask the screens are cleared and the toolbar disabled. If the CCA
                    // connection is already down, the form closes now, and FormClosing allows this
                    // because EndTaskRequested is set. Otherwise cati_ReceivedEndTaskConfirmation
                    // closes it later.
                    cati.EndTask(callResult, callSubResult, Project, CaseData);
                    EndTaskRequested = true;
                    screenWindow.SetScreen(null);
                    if (callInfoWindow != null)
                    {
                        callInfoWindow.SetScreen(null);
                    }
                    SetInterviewEnabled(false);

                    if (cati.CcaConnectionState == ConnectionState.NotConnected)
                    {
                        Close();
                    }
                }
                else
                {
                    // Without cati and outside the designer, EndTaskRequested stays false, so the
                    // interview can still end later.
                    logmessage = "EndTask but cati is null;" + callResult + "-" + callSubResult;
                }
            }
            else
            {
                logmessage = "Unexpected EndTask;" + callResult + "-" + callSubResult;
            }

            if (logmessage != "")
            {
                logMessage(logmessage);
            }
        }
        
        /// <summary>
        /// Nothing happens unless the case allows appointments. Trigger -2 is started before the
        /// dialog and cancelled if the dialog is not confirmed. A confirmed dialog passes its
        /// fields to the overload, which ends the script.
        /// </summary>
        public void CreateAppointment()
        {
            if (!CaseData.Settings.AllowAppointments) return;

            SendPredictiveTrigger(-2);
            AppointmentWindow aw = new AppointmentWindow(
                CaseData.Settings.AllowAppointmentsForAgentOnly,
                CaseData.Settings.AllowCallAcknowledgement,
                CaseData.ContactData.Phone,
                CaseData.Settings.MaxAppointment);
            if (DialogResult.OK == aw.ShowDialog(this))
            {
                CreateAppointment(
                    aw.PhoneNumber,
                    aw.Time,
                    aw.Importance,
                    aw.IsForAgentOnly,
                    aw.Info,
                    aw.CallBackMessage);
            }
            else
            {
                CancelPredictiveTrigger(-2);
            }
        }

        /// <summary>
        /// The appointment details are stored on the contact, and the script then ends with the
        /// fixed pair (9, 0). Setting phone this way does not go through OnSetPhone.
        /// </summary>
        public void CreateAppointment(string phone, DateTime? time, short importance, bool isForThisAgentOnly, string info, string callbackMessage)
        {
            if (!CaseData.Settings.AllowAppointments) return;

            CaseData.ContactData.phone = phone;
            CaseData.ContactData.appTime = time;
            CaseData.ContactData.appImportance = importance;
            CaseData.ContactData.appForAgentOnly = isForThisAgentOnly;
            CaseData.ContactData.appMessage = info;
            CaseData.ContactData.appCallBackMessage = callbackMessage;

            EndScript(9, 0);
        }

        /// <summary>
        /// The appointment time and messages are cleared, importance is set to 5 for this agent
        /// only, and the script ends with the fixed pair (9, 1).
        /// </summary>
        public void CallBackNow()
        {
            CaseData.ContactData.appTime = null;
            CaseData.ContactData.appImportance = 5;
            CaseData.ContactData.appForAgentOnly = true;
            CaseData.ContactData.appMessage = null;
            CaseData.ContactData.appCallBackMessage = null;

            EndScript(9, 1); 
        }

        /// <summary>
        /// Without a case the message is returned unchanged. Otherwise any earlier header is cut
        /// out and a fresh call-information block is appended. The cut starts four characters
        /// before the first short separator, the blank lines the format puts before it, and ends
        /// after the long separator. The header is then fully replaced, not stacked.
        /// </summary>
        private string AddHeaderToMessage(string message)
        {
            string MessageString = message;
            
            if (CaseData != null)
            {
                string lineseparator = "--------------------------------------";
                string lineseparator2 = "------------------------------------------------------------------------------------------------------";

                if (message.Contains(lineseparator))  // separator found, remove previous header 
                {
                    message = message.Remove(message.IndexOf(lineseparator)-4, message.IndexOf(lineseparator2) - message.IndexOf(lineseparator) + lineseparator2.Length+4);
                }

                string agentname = CaseData.CallData.AgentName;
                string callid = CaseData.CallData.CallID.ToString();
                string taskid = CaseData.InterviewData.TaskID.ToString();
                DateTime starttime = CaseData.InterviewData.StartInterview.Value;
                string agentid = CaseData.CallData.AgentID.ToString();
                string listid = CaseData.ContactData.ListID.ToString();
                string contactid = CaseData.ContactData.ContactID.ToString();
                string clid = CaseData.CallData.CLI;
                string did = CaseData.CallData.DID;
                MessageString = string.Format("{0}\r\n\r\n{5} Call Information {5}\r\nCall reference:\t\t{1:d}\r\nStart call:\t\t\t{2}\r\nMessage sent:\t\t{12}\r\nTask ID:\t\t\t{3:d}\r\nList ID & Contact ID:\t{7} - {8}\r\nPhone number:\t\t{10}-{11}\r\nAgent:\t\t\t{9} (ID={4})\r\n{6}", 
                                        message,callid, starttime.ToString(),taskid, agentid,  lineseparator, lineseparator2, listid,contactid, agentname, clid, did, DateTime.Now.ToString());
            }

            return MessageString;
        }

        public void SendMessage()
        {
            if (cati == null) return;

            // The dialog starts with a header-only body. It listens for the supervisor list only
            // while open, and anything other than Cancel sends its recipient and text with the
            // case.
            MessageWindow mw = new MessageWindow(AddHeaderToMessage(""));
            cati.ReceivedSupervisorList += mw.SetSupervisorList;
            cati.SendRequestSupervisorList();

            DialogResult result = mw.ShowDialog(this);

            cati.ReceivedSupervisorList -= mw.SetSupervisorList;
            if (result != DialogResult.Cancel)
            {
                cati.SendMessage(mw.MessageRecipient, mw.MessageText, CaseData);
            }
        }

        public void SendMessage(int supervisor, string message)
        {
            if (cati != null)
            {
                // This is the scripted version. The header is added to the given text and no
                // dialog is shown.
                cati.SendMessage(supervisor, AddHeaderToMessage(message), CaseData);
            }
        }

        /// <summary>
        /// This needs a CatiConnection. The pending reason is stored on the case and the pause
        /// button tinted green. Opening the pause drop-down again calls CancelPause, which clears
        /// both.
        /// </summary>
        public void RequestPause(int reason)
        {
            cati.SendStartPauseRequest(reason);
            CaseData.PauseRequested = reason;
            toolbarButtonPause.BackColor = System.Drawing.Color.FromArgb(100, 14, 144, 11);
        }

        public void CancelPause()
        {
            cati.SendStopPauseRequest();
            CaseData.PauseRequested = null;
            toolbarButtonPause.BackColor = System.Drawing.Color.FromName("Control");
        }

        public void SendDTMF(string dtmf, bool silent)
        {
            if (cati != null)
            {
                cati.SendDTMF(CaseData.CallData.callID, dtmf, silent);
            }
        }

        /// <summary>
        /// Dialing needs both a case and cati. If this call is speaking and not on hold, the agent
        /// is asked. Yes puts it on hold and dials, and No stops the dial.
        /// </summary>
        public void DialNumber(string number)
        {
            bool continueDialing = true;
            // if there is already an active call, offer to put it on hold first
            if (CaseData != null && cati != null)
            {
                var calldata = cati.GetCallData(CaseData.CallData.CallID);
                if (calldata != null)
                {
                    if (calldata.ActiveSpeech && !calldata.OnHold)
                    {
                        DialogResult result = MessageBox.Show("There is still an active call." + Environment.NewLine + "Would you like to put the active call on hold?",
                            "Dial number", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            cati.PutCallOnHold(CaseData.CallData.CallID);
                        }
                        else if (result == DialogResult.No)
                        {
                            continueDialing = false;
                        }
                    }
                }
            }
            else
            {
                continueDialing = false;
            }
            if (continueDialing)
            {
                cati.DialNumber(number);
            }
        }

        /// <summary>
        /// Returns -1 when there is no case or cati, or when this call is not on hold. Otherwise it
        /// returns the id from GetTransferCallID, and the transfer is sent only when that id is
        /// above 0.
        /// </summary>
        public int TransferCall()
        {
            int calltotransferid = -1; // the id of the other call
            bool continueTransfering = false; // checks if it is safe to transfer
            int thiscallid = 0; // the id of this call
            int transfercallid = 0; // the id of the dialed call to be transfered
            if (CaseData != null && cati != null)
            {
                thiscallid = CaseData.CallData.CallID;
                var calldata = cati.GetCallData(thiscallid);
                if (calldata != null && calldata.OnHold)
                {
                    transfercallid = cati.GetTransferCallID(thiscallid);
                    calltotransferid = transfercallid;
                    if (transfercallid > 0)
                    {
                        continueTransfering = true;
                    }
                }
            }

            if (continueTransfering)
            {
                cati.TransferCall(thiscallid, transfercallid);
                
            }
            return calltotransferid;
        }

        /// <summary>
        /// These call-control wrappers act on this case's call id and do nothing without cati.
        /// EndAgentCall takes any call id.
        /// </summary>
        public void EndCall()
        {
            if (cati != null)
            {
                cati.EndCall(CaseData.CallData.callID);
            }
        }
        
        public void EndAgentCall(int callid)
        {
            if (cati != null)
            {
                cati.EndCall(callid);
            }
        }

        public void TakeCall()
        {
            if (cati != null)
            {
                cati.TakeCall(CaseData.CallData.callID);
            }
        }

        public void PutCallOnHold()
        {
            if (cati != null)
            {
                cati.PutCallOnHold(CaseData.CallData.callID);
            }
        }

        public bool TakeBackCall()
        {
            bool succes = false;
            if (cati != null)
            {
                // Without cati this stays false, which makes the toolbar show its warning.
                succes = cati.TakeBackCall(CaseData.CallData.callID);
            }
            return succes;
        }

        public void TagCall(string tag)
        {
            if (cati != null)
            {
                cati.TagCall(CaseData.CallData.callID, tag);
            }
        }

        /// <summary>
        /// Only scalar variables with exactly this name are set. The text is parsed by type, and a
        /// failed parse gives 0 or DateTime.MinValue. A type code matching none of the four checks
        /// keeps the placeholder object.
        /// </summary>
        public void SetVariable(string varID, string val)
        {
            foreach (CTVariable variable in this.Project.Variables)
            {
                if (variable.Name == varID && variable.VariableType < (int)CTVariable.VarType.Array_String)
                {
                    object value = new object();
                    if (variable.VariableType == (int)CTVariable.VarType.String)
                    {
                        value = val;
                    }
                    if (variable.VariableType == (int)CTVariable.VarType.Integer)
                    {
                        int valueInt;
                        Int32.TryParse(val, out valueInt);
                        value = valueInt;
                    }
                    if (variable.VariableType == (int)CTVariable.VarType.DecimalNumber)
                    {
                        decimal valueDec;
                        Decimal.TryParse(val, out valueDec);
                        value = valueDec;
                    }
                    if (variable.VariableType == (int)CTVariable.VarType.DateTime)
                    {
                        DateTime valueDate;
                        DateTime.TryParse(val, out valueDate);
                        value = valueDate;
                    }

                    Variables.SetPropertyValue(variable.Name, value, false);
                }
            }
        }

        /// <summary>
        /// The config must be JSON. When it has a title, every open window with that text is
        /// focused and none is created. Otherwise a new window is opened with the shared scripting
        /// object and tracked until it closes.
        /// </summary>
        public void OpenWindow(string url, string config, string fields, string oncomplete)
        {
            dynamic settings = Newtonsoft.Json.JsonConvert.DeserializeObject(config);
            bool found = false;
            if (settings.title != null)
            {
                foreach (ExternalWindow ew in externalWindows)
                {
                    if (ew.Text == (string)settings.title)
                    {
                        ew.Focus();
                        found = true;
                    }
                }
            }
            if (!found)
            {
                var external = new ExternalWindow(url, config, fields, oncomplete);
                external.StartPosition = FormStartPosition.CenterParent;
                external.SetScriptingObject(scriptingObject);
                external.FormClosed += (s, e) => externalWindows.Remove(external);
                external.Show();
                externalWindows.Add(external);
            }
        }

        public string AddCalendarEvent(string calendar, string title, DateTime time, int duration, string extraparams)
        {
            // The id must name a calendar component on the current screen, and extraparams must be
            // a JSON object of string values.
            CTCalendar cal = (CTCalendar)currentScreen.GetComponentById(calendar);
            var parameters = JsonConvert.DeserializeObject<Dictionary<string, string>>(extraparams);
            return cal.AddEvent(title, time, duration, parameters);
        }

        public void RemoveCalendarEvent(string calendar, string eventid)
        {
            CTCalendar cal = (CTCalendar)currentScreen.GetComponentById(calendar);
            cal.RemoveEvent(eventid);
        }

        public string GetCalendarEvents(string calendar)
        {
            CTCalendar cal = (CTCalendar)currentScreen.GetComponentById(calendar);
            return cal.ListEvents();
        }

        public void SetMasterVolume(short val)
        {
            if (cati != null)
            {
                cati.SetMasterVolume(val);
            }
        }

        /// <summary>
        /// Without cati the volume getters report 0 and the mute getters report false.
        /// </summary>
        public short GetMasterVolume()
        {
            short val = 0;
            if (cati != null)
            {
                val = cati.GetMasterVolume();
            }
            return val;
        }

        public void SetMasterMute(bool state)
        {
            if (cati != null)
            {
                cati.SetMasterMute(state);
            }
        }

        public bool GetMasterMute()
        {
            bool state = false;
            if (cati != null)
            {
                state = cati.GetMasterMute();
            }
            return state;
        }

        public void SetMicrophoneVolume(short val)
        {
            if (cati != null)
            {
                cati.SetMicrophoneVolume(val);
            }
        }

        public short GetMicrophoneVolume()
        {
            short val = 0;
            if (cati != null)
            {
                val = cati.GetMicrophoneVolume();
            }
            return val;
        }

        public void SetMicrophoneMute(bool state)
        {
            if (cati != null)
            {
                cati.SetMicrophoneMute(state);
            }
        }

        public bool GetMicrophoneMute()
        {
            bool state = false;
            if (cati != null)
            {
                state = cati.GetMicrophoneMute();
            }
            return state;
        }

        public void StartIVR(string number)
        {
            if (cati != null)
            {
                // The IVR is started with the interview id, this call id and the number to dial.
                cati.StartIVR(CaseData.InterviewData.interviewID, CaseData.CallData.callID, number);
            }
        }

        public void RequestCallHistory()
        {
            if (cati != null)
            {
                cati.SendRequestCallHistory(CaseData.CallData.callID);
            }
        }

        /// <summary>
        /// The callback name is stored. If history is not cached, it is requested and the callback
        /// runs when cati_ReceivedCallHistory arrives. Otherwise it runs at once with the cached
        /// list as JSON and is then cleared.
        /// </summary>
        public void GetCallHistory(string callback)
        {
            callhistorycallback = callback;

            if (callhistory == null)
            {
                RequestCallHistory();
            }
            else
            {
                ExecuteFunction(callhistorycallback, JsonConvert.SerializeObject(callhistory));
                callhistorycallback = "";
            }
        }

        public void SendInterviewStatus(string status)
        {
            if (cati != null)
            {
                cati.SendInterviewStatus(CaseData.CallData.callID, status);
            }
        }

        #endregion // MessagingInterface

        #region CatiCallbacks

        /// <summary>
        /// The reply is ignored unless the pause drop-down is still open. An empty list requests a
        /// pause at once with reason -1 and closes the drop-down. Otherwise ids and names are
        /// paired by index, sorted by name, and each item's Tag holds its id.
        /// </summary>
        void cati_ReceivedPauses(int[] ids, string[] names)
        {
            if (!toolbarButtonPause.Pressed) return;

            if (ids == null || ids.Length == 0)
            {
                toolbarButtonPause.DropDownItems.Clear();
                this.RequestPause(-1);
                toolbarButtonPause.HideDropDown();
            }
            else
            {
                var pauses = new List<PauseItem>();
                for (int i = 0; i < ids.Length; i++)
                {
                    PauseItem pauseitem = new PauseItem();
                    pauseitem.id = ids[i];
                    pauseitem.name = names[i];
                    pauses.Add(pauseitem);
                }

                pauses.Sort((x, y) => x.name.CompareTo(y.name));

                toolbarButtonPause.DropDownItems.Clear();
                foreach (PauseItem pauseitem in pauses)
                {
                    toolbarButtonPause.DropDownItems.Add(pauseitem.name).Tag = pauseitem.id;
                }
            }
        }

        void cati_ReceivedMessage(string sender, string message)
        {
            // An incoming message opens the same dialog as SendMessage. It listens for supervisors
            // only while open, and a reply is sent unless the dialog was cancelled.
            MessageWindow mw = new MessageWindow(sender, message);
            cati.ReceivedSupervisorList += mw.SetSupervisorList;
            cati.SendRequestSupervisorList();

            DialogResult result = mw.ShowDialog(this);

            cati.ReceivedSupervisorList -= mw.SetSupervisorList;
            if (result != DialogResult.Cancel)
            {
                cati.SendMessage(mw.MessageRecipient, mw.MessageText, CaseData);
            }
        }

        void cati_ReceivedStartRecordingResult(int callID, string error)
        {
            // Results for other call ids are ignored. A successful start applies the visibility
            // and stop permission requested in StartRecording.
            if (callID != CaseData.CallData.CallID) return;

            if (error == null)
            {
                isRecording = true;
                isRecordingStateVisible = requestedRecordingVisible;
                allowStopRecording = requestedRecordingAllowStop;
                UpdateRecordingButton();
                requestedRecording = false;
            }
            else
            {
                // The start failed, so a later StartRecording may request it again.
                requestedRecording = false;
                MessageBox.Show(String.Format("Could not start recording for Call ID {0}.\n{1}", callID, error), "FenreVan", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void cati_ReceivedStopRecordingResult(int callID, int result)
        {
            if (callID != CaseData.CallData.CallID) return;

            // A result of 0 means the stop succeeded. Any other code is shown to the agent and
            // leaves isRecording set.
            if (result == 0)
            {
                isRecording = false;
                UpdateRecordingButton();
            }
            else
            {
                MessageBox.Show(String.Format("Could not stop recording for Call ID {0}.\nError code {1}.", callID, result), "FenreVan", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        void cati_ReceivedEndTaskConfirmation(int callID)
        {
            // The case is cleared before Close so FormClosing skips saving and refusing. A
            // confirmation with no case open also closes the form.
            if (CaseData == null || callID == CaseData.CallData.CallID)
            {
                CaseData = null;
                Close();
            }
        }

        void cati_MasterVolumeChanged(short val)
        {
            // These forward cati's volume and mute changes to the toolbar control, and do not call
            // back into cati.
            volumeControl.SetMasterVolume(val);
        }

        void cati_MasterMuteChanged(bool state)
        {
            volumeControl.SetMasterMute(state);
        }

        void cati_MicrophoneVolumeChanged(short val)
        {
            volumeControl.SetMicrophoneVolume(val);
        }

        void cati_MicrophoneMuteChanged(bool state)
        {
            volumeControl.SetMicrophoneMute(state);
        }

        void cati_CallStateChanged(CallData calldata)
        {
            // The buttons and the case's call flags follow only this form's call.
            if (CaseData != null)
            {
                if (calldata.CallID == CaseData.CallData.callID)
                {
                    setCallControls(calldata);

                    // The case's flags are kept in step with cati so that DialNumber and later
                    // saves see the current state.
                    CaseData.CallData.inProgress = calldata.inProgress;
                    CaseData.CallData.onHold = calldata.onHold;
                    CaseData.CallData.incoming = calldata.incoming;
                    CaseData.CallData.activetask = calldata.activetask;
                    CaseData.CallData.activespeech = calldata.activespeech;
                }
            }

            // A last call state of 21 for this call, or any call once the case is gone, clears the
            // case and closes the form without saving.
            if (calldata.LastCallState == 21)
            {
                if (CaseData == null || calldata.CallID == CaseData.CallData.CallID)
                {
                    CaseData = null;
                    Close();
                }
            }
        }

        void cati_VoipStateChanged(bool state)
        {
            // A VoIP change re-reads this call's data from cati and redraws the call controls, so
            // buttons appear or disappear with VoIP.
            if (CaseData != null)
            {
                var calldata = cati.GetCallData(CaseData.CallData.CallID);
                if (calldata != null)
                {
                    setCallControls(calldata);
                }
            }
        }

        void cati_CcaConnectionStatusChanged(ConnectionState newState)
        {
            // Only the loss of the CCA connection is shown. Other states change nothing here.
            if (callInfo != null)
            {
                if (newState == ConnectionState.NotConnected)
                {
                    callInfo.ShowServerConnectionLost();
                }
            }
        }

        /// <summary>
        /// The cache is replaced by the new list. Each of this form's open history windows gets it,
        /// and the agent list is fetched only when there are calls. A pending script callback is
        /// called once with the list as JSON and then cleared.
        /// </summary>
        void cati_ReceivedCallHistory(int callid, List<Call> calls)
        {
            callhistory = calls;
            var chwindows = Application.OpenForms.Cast<Form>().Where(f => (f is CallHistoryWindow) && f.Tag.ToString().StartsWith(RuntimeId.ToString())).ToList();
            if (chwindows.Count() > 0)
            {
                foreach (CallHistoryWindow chw in chwindows)
                {
                    if (caseData != null)
                    {
                        if (calls.Count > 0)
                        {
                            if (cati.AgentIds == null)
                            {
                                cati.ReceivedAgentList += chw.SetAgents;
                                cati.SendRequestAgentList();
                            }
                            else
                            {
                                chw.SetAgents(cati.AgentIds, cati.AgentNames);
                            }
                        }

                        chw.SetCallHistory(calls, caseData.Settings.CallResults);
                    }
                }
            }

            if (!string.IsNullOrEmpty(callhistorycallback))
            {
                ExecuteFunction(callhistorycallback, JsonConvert.SerializeObject(callhistory));
                callhistorycallback = "";
            }
        }

        #endregion // CatiCallbacks

        #region CatiControlsVisibility
        
        protected void setCallControls(CallData calldata)
        {
            // The call buttons are touched only after MainForm_Load has created volumeControl and
            // blinker and set CatiControlsReady, and the status text only once it has created
            // callInfo. A call-state event that arrives earlier changes nothing.
            if (CatiControlsReady)
            {
                // Everything is hidden first, then shown again only for a VoIP call or in the
                // designer, each part only if RuntimeSettings does not hide it.
                volumeControl.Visible = false;
                toolbarButtonTakeDropCall.Visible = false;
                toolbarButtonOnholdTakebackCall.Visible = false;
                blinker.BlinkButton(toolbarButtonTakeDropCall, false);

                if (calldata.VoIP || Designer)
                {
                    volumeControl.Visible = !this.Project.RuntimeSettings.HideVolumeControl;
                    toolbarButtonTakeDropCall.Visible = (!this.Project.RuntimeSettings.HideTakeCall || !this.Project.RuntimeSettings.HideDropCall);
                    if (!this.Project.RuntimeSettings.HideDropCall)
                    {
                        showDropCall();
                    }
                    if (!this.Project.RuntimeSettings.HideTakeCall)
                    {
                        showTakeCall();
                    }

                    toolbarButtonOnholdTakebackCall.Visible = (!this.Project.RuntimeSettings.HidePutCallOnHold || !this.Project.RuntimeSettings.HideTakeCallOnHold);
                    if (!this.Project.RuntimeSettings.HideTakeCallOnHold)
                    {
                        showTakeBack();
                    }
                    if (!this.Project.RuntimeSettings.HidePutCallOnHold)
                    {
                        showPutOnHold();
                    }

                    // The base state disables take/drop and enables hold. The Incoming, InProgress
                    // and OnHold blocks then apply in that order, so a later one wins. For
                    // example, a call both in progress and on hold ends with take/drop disabled
                    // and take-back shown.
                    toolbarButtonTakeDropCall.Enabled = false;
                    toolbarButtonOnholdTakebackCall.Enabled = true;

                    if (calldata.Incoming)
                    {
                        blinker.BlinkButton(toolbarButtonTakeDropCall, true);
                        toolbarButtonTakeDropCall.Enabled = true;
                        toolbarButtonOnholdTakebackCall.Enabled = false;
                        showTakeCall();
                    }
                    if (calldata.InProgress)
                    {
                        // The drop button is enabled after 750 ms rather than at once. The tick
                        // checks the same calldata object again and stops the timer after its
                        // first run.
                        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                        timer.Interval = 750;
                        timer.Tick += delegate(object source, EventArgs e)
                        {
                            if (calldata.InProgress)
                            {
                                toolbarButtonTakeDropCall.Enabled = true;
                            }
                            timer.Stop();
                        };
                        timer.Start();
                        toolbarButtonOnholdTakebackCall.Enabled = true;
                        showDropCall();
                        showPutOnHold();
                    }
                    if (calldata.OnHold)
                    {
                        toolbarButtonTakeDropCall.Enabled = false;
                        toolbarButtonOnholdTakebackCall.Enabled = true;
                        showTakeBack();
                    }
                }
            }

            // Status text is picked in priority order. Incoming comes first, then in progress,
            // then on hold ("On hold" with active speech, "Call ended" without). A call with no
            // speech shows "Call ended". Anything else uses cati's text for LastCallState.
            Color callstatuscolor = Color.Black;
            string callstatusmessage = "";
            if (calldata.Incoming)
            {
                callstatuscolor = Color.DarkGreen;
                callstatusmessage = "Incoming";
            }
            else if (calldata.InProgress)
            {
                callstatuscolor = Color.Black;
                callstatusmessage = "In progress";
            }
            else if (calldata.OnHold)
            {
                if (calldata.ActiveSpeech)
                {
                    callstatuscolor = Color.Orange;
                    callstatusmessage = "On hold";
                }
                else
                {
                    callstatuscolor = Color.Orange;
                    callstatusmessage = "Call ended";
                }
            }
            else if (!calldata.ActiveSpeech)
            {
                callstatuscolor = Color.Red;
                callstatusmessage = "Call ended";
            }

            if (callstatusmessage == "" && cati!=null)
            {
                callstatusmessage = cati.GetCallState(calldata.LastCallState);
            }
            
            if (callInfo != null)
            {
                callInfo.SetCallID(calldata.CallID);
                callInfo.SetCallStatus(callstatusmessage, callstatuscolor);
            }

            // In debug mode the call controls and callInfo are hidden after all the above,
            // whatever the call state.
            if (DebugMode && CatiControlsReady)
            {
                volumeControl.Visible = false;
                toolbarButtonTakeDropCall.Visible = false;
                toolbarButtonOnholdTakebackCall.Visible = false;
                callInfo.Visible = false;
            }
        }

        /// <summary>
        /// Each of these sets the image, tooltip and the Tag string that the two call-button click
        /// handlers compare.
        /// </summary>
        protected void showTakeCall()
        {
            this.toolbarButtonTakeDropCall.Image = Resources.take_call;
            this.toolbarButtonTakeDropCall.ToolTipText = "Take call";
            this.toolbarButtonTakeDropCall.Tag = "take";
        }

        protected void showDropCall()
        {
            this.toolbarButtonTakeDropCall.Image = Resources.endcall;
            this.toolbarButtonTakeDropCall.ToolTipText = "End call";
            this.toolbarButtonTakeDropCall.Tag = "drop";
        }

        protected void showPutOnHold()
        {
            this.toolbarButtonOnholdTakebackCall.Image = Resources.on_hold;
            this.toolbarButtonOnholdTakebackCall.ToolTipText = "Put on hold";
            this.toolbarButtonOnholdTakebackCall.Tag = "hold";
        }

        protected void showTakeBack()
        {
            this.toolbarButtonOnholdTakebackCall.Image = Resources.take_back;
            this.toolbarButtonOnholdTakebackCall.ToolTipText = "Take back call";
            this.toolbarButtonOnholdTakebackCall.Tag = "takeback";
        }

        #endregion // CatiControlsVisibility

        #region WindowEvents

        protected void AddCallResultsToMenu(Dictionary<int, FenreVan.Data.Settings.CallResult> callResults, ToolStripDropDownItem item)
        {
            // Detaching first means rebuilding the menu never adds a second subscription. The
            // handler is attached at every level, so a click on a nested leaf reaches it through
            // its own parent.
            // The positive drop-down and the items under it take only the positive handler.
            ToolStripItem root = item;
            while (root.OwnerItem != null)
            {
                root = root.OwnerItem;
            }
            if (root == toolbarDropDownButtonEndCallPositive)
            {
                item.DropDownItemClicked -= toolbarDropDownButtonEndCallPositive_DropDownItemClicked;
                item.DropDownItemClicked += toolbarDropDownButtonEndCallPositive_DropDownItemClicked;
            }
            else
            {
                item.DropDownItemClicked -= toolbarDropDownButtonEndCallNegative_DropDownItemClicked;
                item.DropDownItemClicked += toolbarDropDownButtonEndCallNegative_DropDownItemClicked;
            }

            // Each leaf's Tag is its parent's path plus its own key. For example, a top item with
            // key 4 gets {4} and its child with key 2 gets {4, 2}. Hidden results and everything
            // under them are left out.
            int[] lstSubTags = (int[])item.Tag;
            int subTagCount = (lstSubTags == null) ? 0 : lstSubTags.Length;
            foreach (var result in callResults)
            {
                if (result.Value.hide == false)
                {
                    ToolStripDropDownItem subitem = (ToolStripDropDownItem)item.DropDownItems.Add(result.Value.description);
                    int[] subTags = new int[subTagCount + 1];
                    for (int i = 0; i < subTagCount; i++)
                    {
                        subTags[i] = lstSubTags[i];
                    }
                    subTags[subTagCount] = result.Key;
                    subitem.Tag = subTags;
                    if (result.Value.subResults != null && result.Value.subResults.Count > 0)
                    {
                        AddCallResultsToMenu(result.Value.subResults, subitem);
                    }
                }
            }
        }

        /// <summary>
        /// A left click on any child closes an open slider unless the click falls inside that
        /// slider or the volume control. WM_PARENTNOTIFY packs x in the low word of LParam and y in
        /// the high word, so 0x00C80064 gives x 100 and y 200.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (!DesignMode)
            {
                if (m.Msg == WM_PARENTNOTIFY)
                {
                    if (m.WParam.ToInt32() == WM_LBUTTONDOWN)
                    {
                        // volume control hiding logic
                        if (volumeControl != null)
                        {

                            if (volumeControl.masterVolume != null && volumeControl.masterVolume.Visible)
                            {
                                short x = (short)(int)m.LParam;
                                short y = (short)((int)m.LParam >> 16);

                                if (!isOnTopOfControl(volumeControl.masterVolume.Bounds, x, y) && !isOnTopOfControl(volumeControl.Bounds, x, y))
                                {
                                    volumeControl.masterVolume.Hide();
                                }
                            }

                            if (volumeControl.microphoneVolume != null && volumeControl.microphoneVolume.Visible)
                            {
                                short x = (short)(int)m.LParam;
                                short y = (short)((int)m.LParam >> 16);

                                if (!isOnTopOfControl(volumeControl.microphoneVolume.Bounds, x, y) && !isOnTopOfControl(volumeControl.Bounds, x, y))
                                {
                                    volumeControl.microphoneVolume.Hide();
                                }
                            }
                        }
                    }
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Right and bottom edges are excluded. For bounds at (10, 10) of size 50 by 20, x 59 is
        /// inside and x 60 is not.
        /// </summary>
        private bool isOnTopOfControl(Rectangle bounds, short x, short y)
        {
            bool result = false;

            if (x >= bounds.X && x < bounds.X + bounds.Width && y >= bounds.Y && y < bounds.Y + bounds.Height)
            {
                result = true;
            }

            return result;
        }

        #endregion // WindowEvents

        /// <summary>
        /// One log file per day under the temp Logs folder. Each line holds a timestamp, "Designer"
        /// or "Runtime" from Program.Designer, the current screen id or nothing, and the message
        /// with newlines removed, separated by ';'.
        /// </summary>
        private void logMessage(string msg)
        {
           
                string logpath = System.IO.Path.Combine(Program.UserTempFolder, "Logs");
                if (!System.IO.Directory.Exists(logpath))
                {
                    System.IO.Directory.CreateDirectory(logpath);
                }
                using (var stream = System.IO.File.AppendText(logpath + "/" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt"))
                {
                    stream.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ";" + (Program.Designer ? "Designer" : "Runtime") + ";" + (this.CurrentScreen != null ? this.CurrentScreen.Id : "") + ";" + msg.Replace(System.Environment.NewLine, ""));
                }
            
        }

        /// <summary>
        /// Only the designer component container is disposed here. Child windows and cati
        /// subscriptions are handled in FormClosing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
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
            this.contextMenuToolbar = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuItemToolbarScriptExplorer = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItemToolbarCallInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItemToolbarVariablesWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItemToolbarOutputWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItemToolbarAppointmentMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.toolbarButtonSwitchLanguage = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolbarButtonRecord = new System.Windows.Forms.ToolStripButton();
            this.toolbarSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolbarButtonEndCallPositive = new System.Windows.Forms.ToolStripButton();
            this.toolbarDropDownButtonEndCallPositive = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolbarButtonEndCallNegative = new System.Windows.Forms.ToolStripButton();
            this.toolbarDropDownButtonEndCallNegative = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolbarButtonCallBackNow = new System.Windows.Forms.ToolStripButton();
            this.toolbarButtonAppointment = new System.Windows.Forms.ToolStripButton();
            this.toolbarSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolbarButtonSendMessage = new System.Windows.Forms.ToolStripButton();
            this.toolbarButtonPause = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolbarButtonTakeDropCall = new System.Windows.Forms.ToolStripButton();
            this.toolbarButtonOnholdTakebackCall = new System.Windows.Forms.ToolStripButton();
            this.toolbar = new System.Windows.Forms.ToolStrip();
            this.pnlViewModeFeedback = new System.Windows.Forms.Panel();
            this.lblViewModeFeedback = new System.Windows.Forms.Label();
            this.contextMenuItemToolbarScreenWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbarLabelBrief = new ToolStripSpringLabel();
            this.contextMenuToolbar.SuspendLayout();
            this.toolbar.SuspendLayout();
            this.pnlViewModeFeedback.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuToolbar
            // 
            this.contextMenuToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuItemToolbarScriptExplorer,
            this.contextMenuItemToolbarCallInfo,
            this.contextMenuItemToolbarVariablesWindow,
            this.contextMenuItemToolbarOutputWindow,
            this.contextMenuItemToolbarAppointmentMessage,
            this.contextMenuItemToolbarScreenWindow});
            this.contextMenuToolbar.Name = "contextMenuToolbar";
            this.contextMenuToolbar.Size = new System.Drawing.Size(208, 158);
            // 
            // contextMenuItemToolbarScriptExplorer
            // 
            this.contextMenuItemToolbarScriptExplorer.Name = "contextMenuItemToolbarScriptExplorer";
            this.contextMenuItemToolbarScriptExplorer.Size = new System.Drawing.Size(207, 22);
            this.contextMenuItemToolbarScriptExplorer.Text = "Script Explorer";
            this.contextMenuItemToolbarScriptExplorer.Click += new System.EventHandler(this.contextMenuItemToolbarScriptExplorer_Click);
            // 
            // contextMenuItemToolbarCallInfo
            // 
            this.contextMenuItemToolbarCallInfo.Name = "contextMenuItemToolbarCallInfo";
            this.contextMenuItemToolbarCallInfo.Size = new System.Drawing.Size(207, 22);
            this.contextMenuItemToolbarCallInfo.Text = "Call Information Window";
            this.contextMenuItemToolbarCallInfo.Click += new System.EventHandler(this.contextMenuItemToolbarCallInfo_Click);
            // 
            // contextMenuItemToolbarVariablesWindow
            // 
            this.contextMenuItemToolbarVariablesWindow.Name = "contextMenuItemToolbarVariablesWindow";
            this.contextMenuItemToolbarVariablesWindow.Size = new System.Drawing.Size(207, 22);
            this.contextMenuItemToolbarVariablesWindow.Text = "Variables Window";
            this.contextMenuItemToolbarVariablesWindow.Click += new System.EventHandler(this.contextMenuItemToolbarVariablesWindow_Click);
            // 
            // contextMenuItemToolbarOutputWindow
            // 
            this.contextMenuItemToolbarOutputWindow.Name = "contextMenuItemToolbarOutputWindow";
            this.contextMenuItemToolbarOutputWindow.Size = new System.Drawing.Size(207, 22);
            this.contextMenuItemToolbarOutputWindow.Text = "Output Window";
            this.contextMenuItemToolbarOutputWindow.Click += new System.EventHandler(this.contextMenuItemToolbarOutputWindow_Click);
            // 
            // contextMenuItemToolbarAppointmentMessage
            // 
            this.contextMenuItemToolbarAppointmentMessage.Name = "contextMenuItemToolbarAppointmentMessage";
            this.contextMenuItemToolbarAppointmentMessage.Size = new System.Drawing.Size(207, 22);
            this.contextMenuItemToolbarAppointmentMessage.Text = "Appointment message";
            this.contextMenuItemToolbarAppointmentMessage.Visible = false;
            this.contextMenuItemToolbarAppointmentMessage.Click += new System.EventHandler(this.contextMenuItemToolbarAppointmentMessage_Click);
            // 
            // dockPanel
            // 
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.AppWorkspace;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanel.Location = new System.Drawing.Point(0, 25);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.Size = new System.Drawing.Size(1251, 762);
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
            this.dockPanel.TabIndex = 1;
            // 
            // toolbarButtonSwitchLanguage
            // 
            this.toolbarButtonSwitchLanguage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarButtonSwitchLanguage.Image = global::FenreVan.Properties.Resources.agent_SwitchLanguage;
            this.toolbarButtonSwitchLanguage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolbarButtonSwitchLanguage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarButtonSwitchLanguage.Name = "toolbarButtonSwitchLanguage";
            this.toolbarButtonSwitchLanguage.Size = new System.Drawing.Size(61, 52);
            this.toolbarButtonSwitchLanguage.Text = "Switch Language";
            this.toolbarButtonSwitchLanguage.Visible = false;
            this.toolbarButtonSwitchLanguage.DropDownOpening += new System.EventHandler(this.toolbarButtonSwitchLanguage_DropDownOpening);
            this.toolbarButtonSwitchLanguage.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolbarButtonSwitchLanguage_DropDownItemClicked);
            // 
            // toolbarButtonRecord
            // 
            this.toolbarButtonRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarButtonRecord.Image = global::FenreVan.Properties.Resources.agent_Record;
            this.toolbarButtonRecord.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolbarButtonRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarButtonRecord.Name = "toolbarButtonRecord";
            this.toolbarButtonRecord.Size = new System.Drawing.Size(52, 52);
            this.toolbarButtonRecord.Text = "Start/Stop Recording";
            this.toolbarButtonRecord.Visible = false;
            this.toolbarButtonRecord.Click += new System.EventHandler(this.toolbarButtonRecord_Click);
            // 
            // toolbarSeparator1
            // 
            this.toolbarSeparator1.Name = "toolbarSeparator1";
            this.toolbarSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolbarButtonEndCallPositive
            // 
            this.toolbarButtonEndCallPositive.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarButtonEndCallPositive.Image = global::FenreVan.Properties.Resources.agent_CallEndPos;
            this.toolbarButtonEndCallPositive.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolbarButtonEndCallPositive.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarButtonEndCallPositive.Name = "toolbarButtonEndCallPositive";
            this.toolbarButtonEndCallPositive.Size = new System.Drawing.Size(52, 52);
            this.toolbarButtonEndCallPositive.Text = "End Call (positive)";
            this.toolbarButtonEndCallPositive.Visible = false;
            this.toolbarButtonEndCallPositive.Click += new System.EventHandler(this.toolbarButtonEndCallPositive_Click);
            // 
            // toolbarDropDownButtonEndCallPositive
            // 
            this.toolbarDropDownButtonEndCallPositive.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarDropDownButtonEndCallPositive.Image = global::FenreVan.Properties.Resources.agent_CallEndPos;
            this.toolbarDropDownButtonEndCallPositive.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolbarDropDownButtonEndCallPositive.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarDropDownButtonEndCallPositive.Name = "toolbarDropDownButtonEndCallPositive";
            this.toolbarDropDownButtonEndCallPositive.Size = new System.Drawing.Size(61, 52);
            this.toolbarDropDownButtonEndCallPositive.Text = "End Call (Positive)";
            this.toolbarDropDownButtonEndCallPositive.Visible = false;
            this.toolbarDropDownButtonEndCallPositive.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolbarDropDownButtonEndCallPositive_DropDownItemClicked);
            // 
            // toolbarButtonEndCallNegative
            // 
            this.toolbarButtonEndCallNegative.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarButtonEndCallNegative.Image = global::FenreVan.Properties.Resources.agent_CallEndNeg;
            this.toolbarButtonEndCallNegative.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolbarButtonEndCallNegative.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarButtonEndCallNegative.Name = "toolbarButtonEndCallNegative";
            this.toolbarButtonEndCallNegative.Size = new System.Drawing.Size(52, 52);
            this.toolbarButtonEndCallNegative.Text = "End Call (negative)";
            this.toolbarButtonEndCallNegative.Visible = false;
            this.toolbarButtonEndCallNegative.Click += new System.EventHandler(this.toolbarButtonEndCallNegative_Click);
            // 
            // toolbarDropDownButtonEndCallNegative
            // 
            this.toolbarDropDownButtonEndCallNegative.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarDropDownButtonEndCallNegative.Image = global::FenreVan.Properties.Resources.agent_CallEndNeg;
            this.toolbarDropDownButtonEndCallNegative.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolbarDropDownButtonEndCallNegative.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarDropDownButtonEndCallNegative.Name = "toolbarDropDownButtonEndCallNegative";
            this.toolbarDropDownButtonEndCallNegative.Size = new System.Drawing.Size(61, 52);
            this.toolbarDropDownButtonEndCallNegative.Text = "End Call (Negative)";
            this.toolbarDropDownButtonEndCallNegative.Visible = false;
            this.toolbarDropDownButtonEndCallNegative.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolbarDropDownButtonEndCallNegative_DropDownItemClicked);
            // 
            // toolbarButtonCallBackNow
            // 
            this.toolbarButtonCallBackNow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarButtonCallBackNow.Image = global::FenreVan.Properties.Resources.agent_CallBackNow;
            this.toolbarButtonCallBackNow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolbarButtonCallBackNow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarButtonCallBackNow.Name = "toolbarButtonCallBackNow";
            this.toolbarButtonCallBackNow.Size = new System.Drawing.Size(52, 52);
            this.toolbarButtonCallBackNow.Text = "Call Back Now";
            this.toolbarButtonCallBackNow.Visible = false;
            this.toolbarButtonCallBackNow.Click += new System.EventHandler(this.toolbarButtonCallBackNow_Click);
            // 
            // toolbarButtonAppointment
            // 
            this.toolbarButtonAppointment.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarButtonAppointment.Image = global::FenreVan.Properties.Resources.agent_Appointment;
            this.toolbarButtonAppointment.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolbarButtonAppointment.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarButtonAppointment.Name = "toolbarButtonAppointment";
            this.toolbarButtonAppointment.Size = new System.Drawing.Size(52, 52);
            this.toolbarButtonAppointment.Text = "Make Appointment";
            this.toolbarButtonAppointment.Visible = false;
            this.toolbarButtonAppointment.Click += new System.EventHandler(this.toolbarButtonAppointment_Click);
            // 
            // toolbarSeparator2
            // 
            this.toolbarSeparator2.Name = "toolbarSeparator2";
            this.toolbarSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolbarButtonSendMessage
            // 
            this.toolbarButtonSendMessage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarButtonSendMessage.Image = global::FenreVan.Properties.Resources.agent_Message;
            this.toolbarButtonSendMessage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolbarButtonSendMessage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarButtonSendMessage.Name = "toolbarButtonSendMessage";
            this.toolbarButtonSendMessage.Size = new System.Drawing.Size(52, 52);
            this.toolbarButtonSendMessage.Text = "Send Message";
            this.toolbarButtonSendMessage.Visible = false;
            this.toolbarButtonSendMessage.Click += new System.EventHandler(this.toolbarButtonSendMessage_Click);
            // 
            // toolbarButtonPause
            // 
            this.toolbarButtonPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarButtonPause.Image = global::FenreVan.Properties.Resources.agent_Pauze;
            this.toolbarButtonPause.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolbarButtonPause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarButtonPause.Name = "toolbarButtonPause";
            this.toolbarButtonPause.Size = new System.Drawing.Size(61, 52);
            this.toolbarButtonPause.Text = "Request/Cancel Pause";
            this.toolbarButtonPause.Visible = false;
            this.toolbarButtonPause.DropDownOpening += new System.EventHandler(this.toolbarButtonPause_DropDownOpening);
            this.toolbarButtonPause.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolbarButtonPause_DropDownItemClicked);
            // 
            // toolbarButtonTakeDropCall
            // 
            this.toolbarButtonTakeDropCall.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolbarButtonTakeDropCall.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarButtonTakeDropCall.Image = global::FenreVan.Properties.Resources.take_call;
            this.toolbarButtonTakeDropCall.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolbarButtonTakeDropCall.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarButtonTakeDropCall.Name = "toolbarButtonTakeDropCall";
            this.toolbarButtonTakeDropCall.Size = new System.Drawing.Size(52, 52);
            this.toolbarButtonTakeDropCall.Text = "Take call";
            this.toolbarButtonTakeDropCall.Visible = false;
            this.toolbarButtonTakeDropCall.Click += new System.EventHandler(this.toolbarButtonTakeDropCall_Click);
            // 
            // toolbarButtonOnholdTakebackCall
            // 
            this.toolbarButtonOnholdTakebackCall.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolbarButtonOnholdTakebackCall.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarButtonOnholdTakebackCall.Image = global::FenreVan.Properties.Resources.on_hold;
            this.toolbarButtonOnholdTakebackCall.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolbarButtonOnholdTakebackCall.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarButtonOnholdTakebackCall.Name = "toolbarButtonOnholdTakebackCall";
            this.toolbarButtonOnholdTakebackCall.Size = new System.Drawing.Size(52, 52);
            this.toolbarButtonOnholdTakebackCall.Text = "On hold";
            this.toolbarButtonOnholdTakebackCall.Visible = false;
            this.toolbarButtonOnholdTakebackCall.Click += new System.EventHandler(this.toolbarButtonOnholdTakebackCall_Click);
            // 
            // toolbar
            // 
            this.toolbar.ContextMenuStrip = this.contextMenuToolbar;
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolbarButtonSwitchLanguage,
            this.toolbarButtonRecord,
            this.toolbarSeparator1,
            this.toolbarButtonEndCallPositive,
            this.toolbarDropDownButtonEndCallPositive,
            this.toolbarButtonEndCallNegative,
            this.toolbarDropDownButtonEndCallNegative,
            this.toolbarButtonCallBackNow,
            this.toolbarButtonAppointment,
            this.toolbarSeparator2,
            this.toolbarButtonSendMessage,
            this.toolbarButtonPause,
            this.toolbarLabelBrief,
            this.toolbarButtonOnholdTakebackCall,
            this.toolbarButtonTakeDropCall});
            this.toolbar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolbar.Location = new System.Drawing.Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolbar.Size = new System.Drawing.Size(1251, 25);
            this.toolbar.TabIndex = 0;
            this.toolbar.Text = "toolbar";
            // 
            // pnlViewModeFeedback
            // 
            this.pnlViewModeFeedback.BackColor = System.Drawing.SystemColors.Info;
            this.pnlViewModeFeedback.Controls.Add(this.lblViewModeFeedback);
            this.pnlViewModeFeedback.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlViewModeFeedback.Location = new System.Drawing.Point(0, 25);
            this.pnlViewModeFeedback.Name = "pnlViewModeFeedback";
            this.pnlViewModeFeedback.Size = new System.Drawing.Size(1251, 25);
            this.pnlViewModeFeedback.TabIndex = 3;
            this.pnlViewModeFeedback.Visible = false;
            // 
            // lblViewModeFeedback
            // 
            this.lblViewModeFeedback.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblViewModeFeedback.Location = new System.Drawing.Point(0, 0);
            this.lblViewModeFeedback.Name = "lblViewModeFeedback";
            this.lblViewModeFeedback.Size = new System.Drawing.Size(1251, 25);
            this.lblViewModeFeedback.TabIndex = 0;
            this.lblViewModeFeedback.Text = "This mode is readonly, all changes will be lost afterwards";
            this.lblViewModeFeedback.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // contextMenuItemToolbarScreenWindow
            // 
            this.contextMenuItemToolbarScreenWindow.Name = "contextMenuItemToolbarScreenWindow";
            this.contextMenuItemToolbarScreenWindow.Size = new System.Drawing.Size(207, 22);
            this.contextMenuItemToolbarScreenWindow.Text = "Screen Window";
            this.contextMenuItemToolbarScreenWindow.Click += new System.EventHandler(this.contextMenuItemToolbarScreenWindow_Click);
            // 
            // toolbarLabelBrief
            // 
            this.toolbarLabelBrief.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolbarLabelBrief.ForeColor = Color.FromArgb(255,128,0);
            this.toolbarLabelBrief.Name = "toolbarLabelBrief";
            this.toolbarLabelBrief.Size = new System.Drawing.Size(547, 52);
            this.toolbarLabelBrief.Text = "BRIEF";
            this.toolbarLabelBrief.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1251, 787);
            this.Controls.Add(this.pnlViewModeFeedback);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.toolbar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "MainForm";
            this.Text = "FenreVan";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.contextMenuToolbar.ResumeLayout(false);
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.pnlViewModeFeedback.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// All dockable windows live in this panel. MainForm_Load fills it from
        /// DockPanel_Agent.config or the embedded default, and FormClosing saves it back.
        /// </summary>
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        private System.Windows.Forms.ContextMenuStrip contextMenuToolbar;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemToolbarScriptExplorer;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemToolbarCallInfo;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemToolbarVariablesWindow;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemToolbarOutputWindow;
        private System.Windows.Forms.ToolStripDropDownButton toolbarButtonSwitchLanguage;
        private System.Windows.Forms.ToolStripButton toolbarButtonRecord;
        private System.Windows.Forms.ToolStripSeparator toolbarSeparator1;
        private System.Windows.Forms.ToolStripButton toolbarButtonEndCallPositive;
        private System.Windows.Forms.ToolStripDropDownButton toolbarDropDownButtonEndCallPositive;
        private System.Windows.Forms.ToolStripButton toolbarButtonEndCallNegative;
        private System.Windows.Forms.ToolStripDropDownButton toolbarDropDownButtonEndCallNegative;
        private System.Windows.Forms.ToolStripButton toolbarButtonCallBackNow;
        private System.Windows.Forms.ToolStripButton toolbarButtonAppointment;
        private System.Windows.Forms.ToolStripSeparator toolbarSeparator2;
        private System.Windows.Forms.ToolStripButton toolbarButtonSendMessage;
        private System.Windows.Forms.ToolStripDropDownButton toolbarButtonPause;
        private System.Windows.Forms.ToolStripButton toolbarButtonTakeDropCall;
        private System.Windows.Forms.ToolStripButton toolbarButtonOnholdTakebackCall;
        private ToolStripSpringLabel toolbarLabelBrief;
        /// <summary>
        /// The designer's item order matters. MainForm_Load, AddJSAlert and the separator cleanup
        /// locate their positions through it.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolbar;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemToolbarAppointmentMessage;
        private System.Windows.Forms.Panel pnlViewModeFeedback;
        private System.Windows.Forms.Label lblViewModeFeedback;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemToolbarScreenWindow;

        #region Sub-classes and delegates

        /// <summary>
        /// This pairs a pause id with its name so cati_ReceivedPauses can sort by name and keep
        /// each id.
        /// </summary>
        private class PauseItem
        {
            public int id;
            public string name;
        }

        /// <summary>
        /// Receives the old project first and the new one second. The old project is null on the
        /// first assignment.
        /// </summary>
        public delegate void ProjectChanged(CTProject oldProject, CTProject newProject);

        /// <summary>
        /// Receives the screen being left and the screen being shown. The old screen is null for
        /// the first screen of the interview.
        /// </summary>
        public delegate void ScreenChanged(CTScreen oldScreen, CTScreen newScreen);

        #endregion // Sub-classes and delegates
    }
}
