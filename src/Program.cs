namespace FenreVan {
  using System;
  using System.IO;
  using System.Linq;
  using System.Windows.Forms;

  public static class Program {
    /// <summary>
    /// Per-user settings folder: Settings.xml, WindowSettings.xml, DockPanel_*.config and the
    /// *.ctd case backups.
    /// </summary>
    public static readonly string UserAppFolder = CreateFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FenreVan"));
    /// <summary>
    /// Per-user temporary folder; the logs are written in Logs/ beneath it.
    /// </summary>
    public static readonly string UserTempFolder = CreateFolder(Path.Combine(Path.GetTempPath(), "FenreVan"));
    /// <summary>
    /// Working folders of the projects open in the designer; left-over ones are offered for recovery.
    /// </summary>
    public static readonly string UserTempFolderDesigner = CreateFolder(Path.Combine(UserTempFolder, "Designer"));
    /// <summary>
    /// Copies of projects that are test-run or run by the runtime.
    /// </summary>
    public static readonly string UserTempFolderRuntime = CreateFolder(Path.Combine(UserTempFolder, "Runtime"));
    /// <summary>
    /// Default template of new projects: Blank.ctx in the per-user folder, copied there from the
    /// program's folder when missing.
    /// </summary>
    public static readonly string DefaultTemplate = CopyTemplate(Path.Combine(UserAppFolder, "Blank.ctx"));

    /// <summary>
    /// True while the designer is the running program.
    /// </summary>
    public static bool Designer = false;

    private static string CreateFolder(string path) {
      Directory.CreateDirectory(path);
      return path;
    }

    private static string CopyTemplate(string path) {
      string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(path));
      if (!File.Exists(path) && File.Exists(shipped)) File.Copy(shipped, path);
      return path;
    }

    [STAThread]
    public static void Main(string[] args) {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      if (args.Length > 0 && args[0] == "/runtime") {
        RunRuntime(args);
        return;
      }
      if (args.Length > 2 && args[0] == "/view") {
        RunViewMode(args[1], args[2]);
        return;
      }
      Designer = true;
      Application.Run(new FenreVan.Designer.MainForm(args));
    }

    /// <summary>
    /// Runtime mode, "/runtime [port] [/debug]": every task the CATI client hands out opens an
    /// interview window, and the program keeps running between interviews.
    /// </summary>
    private static void RunRuntime(string[] args) {
      short port = 0;
      if (args.Length > 1) short.TryParse(args[1], out port);
      bool debug = Array.IndexOf(args, "/debug") > 0;

      var ip = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName())
        .FirstOrDefault(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
      var systemData = new FenreVan.Data.SystemData {
        computerName = Environment.MachineName,
        userDomain = Environment.UserDomainName,
        userName = Environment.UserName,
        userIP = ip == null ? "" : ip.ToString(),
        windowsVersion = Environment.OSVersion.VersionString,
        fenrevanVersion = Application.ProductVersion
      };

      var cati = new Runtime.CatiConnection(port);
      cati.CatiConnectionStatusChanged += state => {
        if (state == Runtime.ConnectionState.Connected) cati.CheckForInterviewBackups();
      };
      cati.ReceivedStartInterview += (project, caseData) =>
        new Runtime.MainForm(cati, project, caseData, systemData, debug).Show();
      Application.Run();
    }

    /// <summary>
    /// View mode, "/view project.ctx case.ctd": shows a saved case read-only, without CATI, with the
    /// splash while it loads.
    /// </summary>
    private static void RunViewMode(string projectPath, string caseDataPath) {
      Runtime.SplashForm.ShowSplashScreen();
      var project = FenreVan.Project.CTProject.Open(projectPath, false);
      System.Collections.Generic.List<string> keys, values;
      var caseData = FenreVan.Data.CTCaseData.ReadCaseData(caseDataPath, out keys, out values);
      var form = new Runtime.MainForm(null, project, caseData, null, false, true);
      form.Shown += (s, e) => Runtime.SplashForm.CloseForm();
      Application.Run(form);
    }
  }
}
