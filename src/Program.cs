namespace FenreVan {
  using System;
  using System.IO;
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
    /// True while the designer is the running program.
    /// </summary>
    public static bool Designer = false;

    private static string CreateFolder(string path) {
      Directory.CreateDirectory(path);
      return path;
    }

    [STAThread]
    public static void Main(string[] args) {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Designer = true;
      Application.Run(new FenreVan.Designer.MainForm(args));
    }
  }
}
