namespace FenreVan.Project {
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Collections.Specialized;
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.IO;
  using System.IO.Compression;
  using System.Linq;
  using System.Reflection;
  using System.Text.RegularExpressions;
  using System.Windows.Forms;
  using System.Xml.Serialization;

  /// <summary>
  /// How TranslateText replaces the "[screen.selector]" and "[selector]" marks in a text.
  /// </summary>
  public enum CTTranslationReplacement {
    /// <summary>
    /// The text of the active language, else of the default language, else nothing.
    /// </summary>
    Standard
  }

  /// <summary>
  /// A project, open in its own working folder. On disk:
  ///  - a .ctx file is a zip of the working folder (without .lock and the extracted designer/
  ///    and runtime/ program files);
  ///  - the working folder, under Program.UserTempFolderDesigner or UserTempFolderRuntime, holds
  ///    .lock (kept open while the project is open), Project.xml (this class through
  ///    XmlSerializer), Revisions.xml, Screens/&lt;Id&gt;.html, MasterPage/MasterPage.html, Images/,
  ///    Scripts/, Css/, Data/ and Reports/&lt;Name&gt;.rdl;
  ///  - Resources are not stored: they are rebuilt from the files in Images/, Scripts/, Css/ and
  ///    Data/ when the folder is read.
  /// GetResourceString extracts program files embedded under the manifest name "FenreVan.Web."
  /// plus their path, e.g. "FenreVan.Web.designer/blank.html".
  /// </summary>
  [XmlRoot("Project")]
  public class CTProject {
    protected const string PROJECT_CAT = "\t\tProject";
    protected const string ACTIONS_CAT = "\tActions";
    protected const string RUNTIME_CAT = "Runtime";

    public const string ProjectFile = "Project.xml";
    public const string RevisionsFile = "Revisions.xml";
    public const string ResourcePrefix = "FenreVan.Web.";
    private static readonly string[] resourceFolders = { "Images", "Scripts", "Css", "Data" };

    private string name;
    private string version;
    private string createdby;
    private string modifiedby;
    private string startscreen;
    private string onstartinterview;
    private string onstartinterviewasync;
    private string onendinterview;
    private bool showdberrormsg;
    private int querytimeout;
    private string activelanguage;
    private ObservableCollection<CTScreen> screens;
    private ObservableCollection<CTLanguage> languages;
    private ObservableCollection<CTTranslation> translations;
    private ObservableCollection<CTVariable> variables;
    private ObservableCollection<CTResource> resources;
    private ObservableCollection<CTReport> reports;
    private ObservableCollection<CTRevision> revisions = new ObservableCollection<CTRevision>();
    private CTRevision revision;
    private Type dynamicclass;
    private FileStream lockstream;

    public event PropertyChangedEventHandler PropertyChanged;
    public delegate void TranslationChangedEventHandler(object sender, CTTranslation translation);
    public event TranslationChangedEventHandler TranslationChanged;

    public CTProject() {
      Screens = new ObservableCollection<CTScreen>();
      Languages = new ObservableCollection<CTLanguage>();
      Translations = new ObservableCollection<CTTranslation>();
      Variables = new ObservableCollection<CTVariable>();
      Resources = new ObservableCollection<CTResource>();
      Reports = new ObservableCollection<CTReport>();
      Rulers = new List<CTRuler>();
      RuntimeSettings = new CTRuntime();
    }

    #region properties
    [XmlAttribute("Name")]
    [Category(PROJECT_CAT)]
    [Description("Name of the project")]
    public string Name {
      get { return name; }
      set { name = value; OnPropertyChanged("Name"); }
    }

    [XmlAttribute("Version")]
    [Category(PROJECT_CAT)]
    [ReadOnly(true)]
    public string Version {
      get { return version; }
      set { version = value; OnPropertyChanged("Version"); }
    }

    [XmlAttribute("CreatedBy")]
    [Category(PROJECT_CAT)]
    [ReadOnly(true)]
    public string CreatedBy {
      get { return createdby; }
      set { createdby = value; OnPropertyChanged("CreatedBy"); }
    }

    [XmlAttribute("DateCreated")]
    [Category(PROJECT_CAT)]
    [ReadOnly(true)]
    public DateTime DateCreated { get; set; }

    [XmlAttribute("ModifiedBy")]
    [Category(PROJECT_CAT)]
    [ReadOnly(true)]
    public string ModifiedBy {
      get { return modifiedby; }
      set { modifiedby = value; OnPropertyChanged("ModifiedBy"); }
    }

    [XmlAttribute("DateModified")]
    [Category(PROJECT_CAT)]
    [ReadOnly(true)]
    public DateTime DateModified { get; set; }

    /// <summary>
    /// The .ctx file the project was opened from or saved to; null for a new project.
    /// </summary>
    [XmlIgnore]
    [Category(PROJECT_CAT)]
    [ReadOnly(true)]
    public string Source { get; set; }

    [XmlIgnore]
    [Browsable(false)]
    public string TempFolder { get; set; }

    [XmlIgnore]
    [Browsable(false)]
    public bool Changed { get; set; }

    /// <summary>
    /// The language flagged IsDefault, else the first one.
    /// </summary>
    [XmlIgnore]
    [Browsable(false)]
    public string DefaultLanguage {
      get {
        CTLanguage language = Languages.FirstOrDefault(l => l.IsDefault) ?? Languages.FirstOrDefault();
        return language == null ? null : language.Id;
      }
      set {
        foreach (CTLanguage l in Languages) l.IsDefault = l.Id == value;
        OnPropertyChanged("DefaultLanguage");
      }
    }

    /// <summary>
    /// The language shown and edited; the default language until one is chosen.
    /// </summary>
    [XmlIgnore]
    [Browsable(false)]
    public string ActiveLanguage {
      get { return string.IsNullOrEmpty(activelanguage) ? DefaultLanguage : activelanguage; }
      set { activelanguage = value; }
    }

    [XmlAttribute("StartScreen")]
    [Category(RUNTIME_CAT)]
    [Description("The screen an interview starts with")]
    [TypeConverter(typeof(StringListConverter))]
    public string StartScreen {
      get { return startscreen; }
      set { startscreen = value; OnPropertyChanged("StartScreen"); }
    }

    [XmlElement("OnStartInterview")]
    [Category(ACTIONS_CAT)]
    [DisplayName("Start interview")]
    [Description("Code to be executed when an interview starts")]
    [Editor(typeof(Designer.MyScriptTextEditor), typeof(UITypeEditor))]
    public string OnStartInterview {
      get { return onstartinterview; }
      set { onstartinterview = value; OnPropertyChanged("OnStartInterview"); }
    }

    [XmlElement("OnStartInterviewAsync")]
    [Category(ACTIONS_CAT)]
    [DisplayName("Start interview (async)")]
    [Description("Code to be executed in the background when an interview starts")]
    [Editor(typeof(Designer.MyScriptTextEditor), typeof(UITypeEditor))]
    public string OnStartInterviewAsync {
      get { return onstartinterviewasync; }
      set { onstartinterviewasync = value; OnPropertyChanged("OnStartInterviewAsync"); }
    }

    [XmlElement("OnEndInterview")]
    [Category(ACTIONS_CAT)]
    [DisplayName("End interview")]
    [Description("Code to be executed when an interview ends")]
    [Editor(typeof(Designer.MyScriptTextEditor), typeof(UITypeEditor))]
    public string OnEndInterview {
      get { return onendinterview; }
      set { onendinterview = value; OnPropertyChanged("OnEndInterview"); }
    }

    [XmlAttribute("ShowDBerrorMsg")]
    [Category(RUNTIME_CAT)]
    [DisplayName("Show database errors")]
    [Description("Show the message of a failing database query to the agent")]
    public bool ShowDBerrorMsg {
      get { return showdberrormsg; }
      set { showdberrormsg = value; OnPropertyChanged("ShowDBerrorMsg"); }
    }

    [XmlAttribute("QueryTimeout")]
    [Category(RUNTIME_CAT)]
    [DisplayName("Query timeout")]
    [Description("Timeout of database queries in seconds; 0 keeps the default")]
    public int QueryTimeout {
      get { return querytimeout; }
      set { querytimeout = value; OnPropertyChanged("QueryTimeout"); }
    }

    /// <summary>
    /// The CATI task the project belongs to; 0 when none.
    /// </summary>
    [XmlAttribute("TaskID")]
    [Browsable(false)]
    public int TaskID { get; set; }

    [XmlElement("Runtime")]
    [Browsable(false)]
    public CTRuntime RuntimeSettings { get; set; }

    [XmlIgnore]
    [Category(RUNTIME_CAT)]
    [DisplayName("Toolbar")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public RuntimeToolbarSettings RuntimeToolbar {
      get { return new RuntimeToolbarSettings(this); }
    }

    [XmlIgnore]
    [Category(RUNTIME_CAT)]
    [DisplayName("Windows")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public RuntimeWindowSettings RuntimeWindows {
      get { return new RuntimeWindowSettings(this); }
    }

    [XmlIgnore]
    [Browsable(false)]
    public TreeNode ExplorerNode { get; set; }

    [XmlIgnore]
    [Browsable(false)]
    public TreeNode ResourceNode { get; set; }

    [XmlIgnore]
    [Browsable(false)]
    public string[] AvailableStartScreens {
      set { StringListConverter.value = value; }
    }

    /// <summary>
    /// The call info screen flagged default, or the only call info screen; otherwise null.
    /// </summary>
    [XmlIgnore]
    [Browsable(false)]
    public CTScreen DefaultCallInfoScreen {
      get {
        List<CTScreen> callinfo = Screens.Where(s => s.IsCallInfoScreen).ToList();
        return callinfo.FirstOrDefault(s => s.IsDefaultCallInfo) ?? (callinfo.Count == 1 ? callinfo[0] : null);
      }
    }

    /// <summary>
    /// A class with one property per variable (see DynamicObjectBase.CreateClass), made again
    /// after the variables change.
    /// </summary>
    [XmlIgnore]
    [Browsable(false)]
    public Type DynamicClass {
      get {
        if (dynamicclass == null) dynamicclass = DynamicObjectBase.CreateClass(Variables);
        return dynamicclass;
      }
    }
    #endregion

    #region collections
    [XmlArray("Screens"), XmlArrayItem("Screen", typeof(CTScreen))]
    [Browsable(false)]
    public ObservableCollection<CTScreen> Screens {
      get { return screens; }
      set { screens = value; }
    }

    [XmlArray("Languages"), XmlArrayItem("Language", typeof(CTLanguage))]
    [Browsable(false)]
    public ObservableCollection<CTLanguage> Languages {
      get { return languages; }
      set { languages = value; }
    }

    [XmlArray("Translations"), XmlArrayItem("Translation", typeof(CTTranslation))]
    [Browsable(false)]
    public ObservableCollection<CTTranslation> Translations {
      get { return translations; }
      set { translations = value; }
    }

    [XmlArray("Variables"), XmlArrayItem("Variable", typeof(CTVariable))]
    [Browsable(false)]
    public ObservableCollection<CTVariable> Variables {
      get { return variables; }
      set { variables = value; }
    }

    [XmlIgnore]
    [Browsable(false)]
    public ObservableCollection<CTResource> Resources {
      get { return resources; }
      set { resources = value; }
    }

    [XmlArray("Reports"), XmlArrayItem("Report", typeof(CTReport))]
    [Browsable(false)]
    public ObservableCollection<CTReport> Reports {
      get { return reports; }
      set { reports = value; }
    }

    [XmlArray("Rulers"), XmlArrayItem("Ruler", typeof(CTRuler))]
    [Browsable(false)]
    public List<CTRuler> Rulers { get; set; }

    /// <summary>
    /// Revision history, kept in Revisions.xml; setRevisionChange adds to the newest.
    /// </summary>
    [XmlIgnore]
    [Browsable(false)]
    public ObservableCollection<CTRevision> Revisions {
      get { return revisions; }
    }
    #endregion

    #region open, create, save
    /// <summary>
    /// Opens a .ctx file into a new working folder. Null when the file is missing or unreadable.
    /// </summary>
    public static CTProject Open(string path, bool designer) {
      if (!File.Exists(path)) return null;
      string folder = NewTempFolder(designer);
      try {
        ZipFile.ExtractToDirectory(path, folder);
      } catch (Exception) {
        Directory.Delete(folder, true);
        return null;
      }
      CTProject project = readProject(folder, designer);
      if (project == null) {
        Directory.Delete(folder, true);
        return null;
      }
      project.Source = path;
      return project;
    }

    /// <summary>
    /// Opens a project received as the bytes of a .ctx file (a CATI task).
    /// </summary>
    public static CTProject Open(byte[] ctx, bool designer) {
      if (ctx == null) return null;
      string folder = NewTempFolder(designer);
      try {
        using (ZipArchive archive = new ZipArchive(new MemoryStream(ctx), ZipArchiveMode.Read)) {
          archive.ExtractToDirectory(folder);
        }
      } catch (Exception) {
        Directory.Delete(folder, true);
        return null;
      }
      CTProject project = readProject(folder, designer);
      if (project == null) Directory.Delete(folder, true);
      return project;
    }

    /// <summary>
    /// A new, unsaved project: a copy of the working folder of a template project.
    /// </summary>
    public static CTProject Create(string templateTempFolder) {
      string folder = NewTempFolder(true);
      foreach (string file in Directory.GetFiles(templateTempFolder, "*", SearchOption.AllDirectories)) {
        if (Path.GetFileName(file) == ".lock") continue;
        string target = Path.Combine(folder, file.Substring(templateTempFolder.Length).TrimStart(Path.DirectorySeparatorChar, '/'));
        Directory.CreateDirectory(Path.GetDirectoryName(target));
        File.Copy(file, target);
      }
      CTProject project = readProject(folder, true);
      if (project == null) Directory.Delete(folder, true);
      return project;
    }

    /// <summary>
    /// Reads the project in a working folder (an opened .ctx or a folder left behind, to be
    /// recovered) and takes its lock. Null when the folder holds no readable project.
    /// </summary>
    public static CTProject readProject(string folder, bool designer) {
      FileStream lockstream = null;
      try {
        lockstream = new FileStream(Path.Combine(folder, ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
        CTProject project;
        using (FileStream stream = File.OpenRead(Path.Combine(folder, ProjectFile))) {
          project = (CTProject)new XmlSerializer(typeof(CTProject)).Deserialize(stream);
        }
        project.TempFolder = folder;
        project.lockstream = lockstream;
        string revisionsfile = Path.Combine(folder, RevisionsFile);
        if (File.Exists(revisionsfile)) {
          using (FileStream stream = File.OpenRead(revisionsfile)) {
            CTRevisionWrapper wrapper = (CTRevisionWrapper)new XmlSerializer(typeof(CTRevisionWrapper)).Deserialize(stream);
            if (wrapper.Revisions != null) project.revisions = wrapper.Revisions;
          }
        }
        project.load(designer);
        return project;
      } catch (Exception) {
        if (lockstream != null) lockstream.Close();
        return null;
      }
    }

    private static string NewTempFolder(bool designer) {
      string folder = Path.Combine(designer ? Program.UserTempFolderDesigner : Program.UserTempFolderRuntime, Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(folder);
      return folder;
    }

    /// <summary>
    /// Links the deserialized model: screens get their Html and extensions (for the runtime, also
    /// written into their page), resources are rebuilt from the folders, reports get their
    /// Location, and the handlers are wired.
    /// </summary>
    private void load(bool designer) {
      foreach (CTScreen screen in Screens) {
        screen.Parent = this;
        string file = Path.Combine(TempFolder, "Screens", screen.Id + ".html");
        if (File.Exists(file)) screen.Html = File.ReadAllText(file);
        screen.Modified = false;
        screen.SetExtensions(designer);
        if (!designer && screen.Html != null) File.WriteAllText(file, screen.RuntimePage());
        screen.Events.CollectionChanged += screen.Events_CollectionChanged;
        screen.Renderers.CollectionChanged += screen.Renderers_CollectionChanged;
        foreach (CTEvent evt in screen.Events.Concat(screen.Renderers))
          evt.PropertyChanged += screen.evt_PropertyChanged;
        screen.PropertyChanged += scr_PropertyChanged;
      }
      foreach (CTTranslation translation in Translations)
        translation.TranslationChanged += translation_TranslationChanged;
      foreach (CTVariable variable in Variables)
        variable.PropertyChanged += variable_PropertyChanged;
      foreach (CTReport report in Reports) {
        report.Location = ReportLocation(report.Name);
        report.NameChanged += report_NameChanged;
      }
      foreach (string folder in resourceFolders) {
        string path = Path.Combine(TempFolder, folder);
        if (!Directory.Exists(path)) continue;
        foreach (string file in Directory.GetFiles(path).OrderBy(f => f)) {
          CTResource resource = new CTResource(file, folder, TempFolder);
          resource.Location = Path.Combine(TempFolder, folder, resource.Name);
          resource.SetFileInfo();
          resource.NameChanged += resource_NameChanged;
          Resources.Add(resource);
        }
      }
      Screens.CollectionChanged += screens_CollectionChanged;
      Translations.CollectionChanged += translations_CollectionChanged;
      Variables.CollectionChanged += variables_CollectionChanged;
      Resources.CollectionChanged += resources_CollectionChanged;
      Reports.CollectionChanged += reports_CollectionChanged;
      RuntimeSettings.PropertyChanged += runtime_PropertyChanged;
    }

    /// <summary>
    /// Writes the model into the working folder: Project.xml, Revisions.xml and one
    /// Screens/&lt;Id&gt;.html per screen (files of screens no longer in the project are removed).
    /// </summary>
    public void Save() {
      using (FileStream stream = File.Create(Path.Combine(TempFolder, ProjectFile))) {
        new XmlSerializer(typeof(CTProject)).Serialize(stream, this);
      }
      using (FileStream stream = File.Create(Path.Combine(TempFolder, RevisionsFile))) {
        new XmlSerializer(typeof(CTRevisionWrapper)).Serialize(stream, new CTRevisionWrapper() { Revisions = revisions });
      }
      string screensfolder = Path.Combine(TempFolder, "Screens");
      Directory.CreateDirectory(screensfolder);
      foreach (string file in Directory.GetFiles(screensfolder, "*.html")) {
        if (!Screens.Any(s => s.Id + ".html" == Path.GetFileName(file))) File.Delete(file);
      }
      foreach (CTScreen screen in Screens) {
        File.WriteAllText(Path.Combine(screensfolder, screen.Id + ".html"), screen.Html ?? "");
      }
    }

    /// <summary>
    /// Saves and packs the working folder into the .ctx file at path. False when that fails.
    /// </summary>
    public bool SaveAs(string path) {
      try {
        Save();
        string temp = path + ".tmp";
        using (ZipArchive archive = ZipFile.Open(temp, ZipArchiveMode.Create)) {
          foreach (string file in Directory.GetFiles(TempFolder, "*", SearchOption.AllDirectories)) {
            string entry = file.Substring(TempFolder.Length).TrimStart(Path.DirectorySeparatorChar, '/').Replace(Path.DirectorySeparatorChar, '/');
            if (entry == ".lock" || entry.StartsWith("designer/") || entry.StartsWith("runtime/")) continue;
            archive.CreateEntryFromFile(file, entry);
          }
        }
        if (File.Exists(path)) File.Delete(path);
        File.Move(temp, path);
        revision = null;
        return true;
      } catch (Exception) {
        return false;
      }
    }

    /// <summary>
    /// Releases the working folder's lock, so that it can be deleted.
    /// </summary>
    public void removeLock() {
      if (lockstream != null) {
        lockstream.Close();
        lockstream = null;
      }
    }

    /// <summary>
    /// Warnings about the project, one per line; empty when none.
    /// </summary>
    public string Validate() {
      List<string> warnings = new List<string>();
      foreach (string id in Screens.GroupBy(s => s.Id).Where(g => g.Count() > 1).Select(g => g.Key))
        warnings.Add("Screen id '" + id + "' is used more than once");
      if (!string.IsNullOrEmpty(StartScreen) && findScreen(StartScreen) == null)
        warnings.Add("Start screen '" + StartScreen + "' does not exist");
      foreach (CTScreen screen in Screens.Where(s => !string.IsNullOrEmpty(s.CallInfoScreen) && findScreen(s.CallInfoScreen) == null))
        warnings.Add("Call info screen '" + screen.CallInfoScreen + "' of screen '" + screen.Id + "' does not exist");
      return string.Join("\n", warnings);
    }
    #endregion

    #region screens
    public CTScreen findScreen(string id) {
      return Screens.FirstOrDefault(s => s.Id == id);
    }

    /// <summary>
    /// Leaves the default flag on one call info screen at most, and on no other screen.
    /// </summary>
    public void CheckDefaultCallInfo() {
      bool found = false;
      foreach (CTScreen screen in Screens.Where(s => s.IsDefaultCallInfo)) {
        if (!screen.IsCallInfoScreen || found) screen.IsDefaultCallInfo = false;
        else found = true;
      }
    }

    /// <summary>
    /// Fills the StartScreen list with the screens that are no call info screen.
    /// </summary>
    public void SetAvailableStartScreens() {
      AvailableStartScreens = Screens.Where(s => !s.IsCallInfoScreen).OrderBy(s => s.DisplayOrder).Select(s => s.Id).ToArray();
    }

    /// <summary>
    /// A screen added without an Id gets the first free "ScreenN". Additions and removals are
    /// recorded as revision changes and mark the project changed; a removed screen's translations
    /// go with it.
    /// </summary>
    void screens_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
      if (e.NewItems != null)
        foreach (CTScreen screen in e.NewItems) {
          if (screen.Parent == null) screen.Parent = this;
          if (string.IsNullOrEmpty(screen.Id)) {
            int n = 1;
            while (findScreen("Screen" + n) != null) n++;
            screen.Id = "Screen" + n;
          }
          setRevisionChange(new CTChange(RevisionSender.Screen, RevisionEvent.Add, screen.Id, ""));
        }
      if (e.OldItems != null)
        foreach (CTScreen screen in e.OldItems) {
          screen.PropertyChanged -= scr_PropertyChanged;
          foreach (CTTranslation t in Translations.Where(t => t.Screen == screen.Id).ToList()) Translations.Remove(t);
          setRevisionChange(new CTChange(RevisionSender.Screen, RevisionEvent.Delete, screen.Id, ""));
        }
      Changed = true;
      if (e.OldItems != null) OnPropertyChanged("Screens");
    }

    /// <summary>
    /// Any screen change marks the project changed.
    /// </summary>
    public void scr_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      CTScreen screen = (CTScreen)sender;
      setRevisionChange(new CTChange(RevisionSender.Screen, RevisionEvent.Change, screen.Id, e.PropertyName));
      Changed = true;
      OnPropertyChanged("Screens");
      // The screen's explorer node (text, component nodes, window title) follows it. New Html from
      // its own Code tab (InternalEdit) is taken as handled; from elsewhere it reloads its window.
      if (Designer.MainForm.Current != null) Designer.MainForm.Current.ReloadExplorerNode(screen.ExplorerNode);
      // The multi-language grid's lines hold the screen id, so a renamed screen's texts are loaded
      // again.
      if (Designer.MainForm.Current != null && e.PropertyName == "Id") Designer.MainForm.Current.LoadLanguages(screen);
      if (e.PropertyName == "Html" && screen.InternalEdit) screen.InternalEdit = false;
      else if (e.PropertyName == "Html" && screen.ScreenWindow != null) screen.ScreenWindow.LoadScreen();
    }
    #endregion

    #region dates and revisions
    public void setDateCreated(DateTime date) {
      DateCreated = date;
    }

    public void setDateModified(DateTime date) {
      DateModified = date;
    }

    /// <summary>
    /// Records a change in the revision of this session, which starts at the first change after
    /// opening or saving.
    /// </summary>
    public void setRevisionChange(CTChange change) {
      if (revision == null) {
        revision = new CTRevision() { Datetime = DateTime.Now.ToString(), Version = Version };
        revisions.Add(revision);
      }
      revision.Changes.Add(change);
    }
    #endregion

    #region resources and reports
    /// <summary>
    /// Extracts an embedded program file, e.g. "designer/blank.html" (manifest name
    /// "FenreVan.Web.designer/blank.html"), to the same path in the working folder, once. Returns
    /// the full path when absolute is set, otherwise the path relative to a screen page
    /// ("../designer/blank.html").
    /// </summary>
    public string GetResourceString(string name, bool absolute = false) {
      string path = Path.Combine(TempFolder, name);
      using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ResourcePrefix + name)) {
        if (stream != null && !File.Exists(path)) {
          Directory.CreateDirectory(Path.GetDirectoryName(path));
          using (FileStream file = File.Create(path)) {
            stream.CopyTo(file);
          }
        }
      }
      return absolute ? path : "../" + name;
    }

    /// <summary>
    /// An added resource's file is copied into its folder; a removed one's file is deleted.
    /// </summary>
    void resources_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
      if (e.NewItems != null)
        foreach (CTResource resource in e.NewItems) {
          string location = Path.Combine(TempFolder, resource.Folder, resource.Name);
          Directory.CreateDirectory(Path.GetDirectoryName(location));
          if (!string.IsNullOrEmpty(resource.Source) && Path.GetFullPath(resource.Source) != Path.GetFullPath(location))
            File.Copy(resource.Source, location, true);
          resource.Location = location;
          resource.SetFileInfo();
          refreshResourceNode(resource.Folder);
        }
      if (e.OldItems != null)
        foreach (CTResource resource in e.OldItems) {
          if (File.Exists(resource.Location)) File.Delete(resource.Location);
          refreshResourceNode(resource.Folder);
        }
      Changed = true;
    }

    private void refreshResourceNode(string folder) {
      if (Designer.MainForm.Current != null && ResourceNode != null) Designer.MainForm.Current.ReloadResourceNode(folder);
    }

    /// <summary>
    /// A renamed resource takes its file along.
    /// </summary>
    public void resource_NameChanged(object sender, string oldName, string newName) {
      CTResource resource = (CTResource)sender;
      string location = Path.Combine(TempFolder, resource.Folder, newName);
      if (File.Exists(resource.Location) && Path.GetFullPath(resource.Location) != Path.GetFullPath(location))
        File.Move(resource.Location, location);
      resource.Location = location;
      Changed = true;
      refreshResourceNode(resource.Folder);
    }

    private string ReportLocation(string reportName) {
      return Path.Combine(TempFolder, "Reports", reportName + ".rdl");
    }

    /// <summary>
    /// An added report gets its Location in Reports/; a removed one's file is deleted.
    /// </summary>
    void reports_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
      if (e.NewItems != null)
        foreach (CTReport report in e.NewItems) {
          Directory.CreateDirectory(Path.Combine(TempFolder, "Reports"));
          report.Location = ReportLocation(report.Name);
          report.NameChanged += report_NameChanged;
        }
      if (e.OldItems != null)
        foreach (CTReport report in e.OldItems) {
          report.NameChanged -= report_NameChanged;
          if (File.Exists(report.Location)) File.Delete(report.Location);
        }
    }

    void report_NameChanged(object sender, string oldName, string newName) {
      CTReport report = (CTReport)sender;
      string location = ReportLocation(newName);
      if (File.Exists(report.Location)) File.Move(report.Location, location);
      report.Location = location;
      Changed = true;
    }
    #endregion

    #region translations
    /// <summary>
    /// The text for selector on screen in language (the active language when null); "" when
    /// there is none.
    /// </summary>
    public string GetComponentTranslation(string screen, string selector, string language = null) {
      CTTranslation translation = findTranslation(screen, selector, language ?? ActiveLanguage);
      return translation == null ? "" : translation.Val;
    }

    /// <summary>
    /// Stores the text; true only when it changed.
    /// </summary>
    public bool SetComponentTranslation(string screen, string selector, string value, string language = null) {
      language = language ?? ActiveLanguage;
      CTTranslation translation = findTranslation(screen, selector, language);
      if (translation == null) {
        Translations.Add(new CTTranslation() { Screen = screen, Selector = selector, Language = language, Val = value });
        return true;
      }
      if (translation.Val == value) return false;
      translation.Val = value;
      return true;
    }

    public string GetDefaultComponentTranslation(string screen, string selector) {
      return GetComponentTranslation(screen, selector, DefaultLanguage);
    }

    public bool SetDefaultComponentTranslation(string screen, string selector, string value) {
      return SetComponentTranslation(screen, selector, value, DefaultLanguage);
    }

    private CTTranslation findTranslation(string screen, string selector, string language) {
      return Translations.FirstOrDefault(t => t.Screen == screen && t.Selector == selector && t.Language == language);
    }

    /// <summary>
    /// The translations of one screen (all when screenId is null), one line per selector.
    /// Translations added to or removed from a line, and lines removed, go to the project.
    /// </summary>
    public ObservableCollectionEx<CTTranslationLine> GetTranslations(string screenId) {
      ObservableCollectionEx<CTTranslationLine> lines = new ObservableCollectionEx<CTTranslationLine>();
      foreach (CTTranslation translation in Translations.Where(t => screenId == null || t.Screen == screenId)) {
        CTTranslationLine line = lines.FirstOrDefault(l => l.Screen == translation.Screen && l.Selector == translation.Selector);
        if (line == null) {
          line = new CTTranslationLine() { Screen = translation.Screen, Selector = translation.Selector };
          lines.Add(line);
        }
        line.Translations.Add(translation);
      }
      foreach (CTTranslationLine line in lines)
        line.Translations.CollectionChanged += line_CollectionChanged;
      lines.CollectionChanged += (sender, e) => {
        if (e.NewItems != null)
          foreach (CTTranslationLine line in e.NewItems) line.Translations.CollectionChanged += line_CollectionChanged;
        if (e.OldItems != null)
          foreach (CTTranslationLine line in e.OldItems)
            foreach (CTTranslation translation in line.Translations) Translations.Remove(translation);
      };
      return lines;
    }

    void line_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
      if (e.NewItems != null)
        foreach (CTTranslation translation in e.NewItems) Translations.Add(translation);
      if (e.OldItems != null)
        foreach (CTTranslation translation in e.OldItems) Translations.Remove(translation);
    }

    /// <summary>
    /// Replaces every "[screen.selector]" or "[selector]" mark in text by its translation.
    /// </summary>
    public string TranslateText(string text, CTTranslationReplacement mode) {
      if (text == null) return null;
      return Regex.Replace(text, @"\[([^\[\]]+)\]", m => {
        CTTranslation translation = Translations.FirstOrDefault(t => t.FullSelector == m.Value && t.Language == ActiveLanguage && !string.IsNullOrEmpty(t.Val))
          ?? Translations.FirstOrDefault(t => t.FullSelector == m.Value && t.Language == DefaultLanguage);
        return translation == null ? "" : translation.Val;
      });
    }

    public void removeTranslationsForLanguage(string language) {
      foreach (CTTranslation translation in Translations.Where(t => t.Language == language).ToList())
        Translations.Remove(translation);
    }

    void translations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
      if (e.NewItems != null)
        foreach (CTTranslation translation in e.NewItems) {
          translation.TranslationChanged += translation_TranslationChanged;
          OnTranslationChanged(translation);
        }
      if (e.OldItems != null)
        foreach (CTTranslation translation in e.OldItems) {
          translation.TranslationChanged -= translation_TranslationChanged;
          OnTranslationChanged(translation);
        }
      Changed = true;
    }

    void translation_TranslationChanged(object sender, string property, string oldvalue) {
      Changed = true;
      OnTranslationChanged((CTTranslation)sender);
    }

    protected void OnTranslationChanged(CTTranslation translation) {
      if (TranslationChanged != null) TranslationChanged(this, translation);
    }
    #endregion

    #region variables
    /// <summary>
    /// An added variable without a Guid gets one; any change makes DynamicClass anew.
    /// </summary>
    void variables_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
      if (e.NewItems != null)
        foreach (CTVariable variable in e.NewItems) {
          if (string.IsNullOrEmpty(variable.Guid)) variable.Guid = System.Guid.NewGuid().ToString();
          variable.PropertyChanged += variable_PropertyChanged;
        }
      if (e.OldItems != null)
        foreach (CTVariable variable in e.OldItems) variable.PropertyChanged -= variable_PropertyChanged;
      dynamicclass = null;
      Changed = true;
    }

    void variable_PropertyChanged(object sender, string varName, string oldName, string newName) {
      dynamicclass = null;
      Changed = true;
    }
    #endregion

    void runtime_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      OnPropertyChanged("RuntimeSettings");
    }

    protected void OnPropertyChanged(string name) {
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null) handler(this, new PropertyChangedEventArgs(name));
    }
  }
}
