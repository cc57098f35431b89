namespace FenreVan {
  using System;
  using System.IO;

  public static class Logger {
    /// <summary>
    /// Appends a line to the day's log in Logs/ under the user temp folder, in the form the
    /// runtime's own log uses: time;mode;url:line;message.
    /// </summary>
    public static void Log(string message, string url, string line) {
      string logpath = Path.Combine(Program.UserTempFolder, "Logs");
      Directory.CreateDirectory(logpath);
      using (StreamWriter stream = File.AppendText(Path.Combine(logpath, DateTime.Now.ToString("yyyy-MM-dd") + ".txt"))) {
        stream.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ";" + (Program.Designer ? "Designer" : "Runtime") + ";" + url + ":" + line + ";" + (message ?? "").Replace(Environment.NewLine, ""));
      }
    }
  }
}
