namespace FenreVan {
  using System.Collections.Generic;

  public static class Statics {
    /// <summary>
    /// Open/save dialog filters, keyed by "Project" or by the resource folder name.
    /// </summary>
    public static readonly Dictionary<string, string> FileFilter = new Dictionary<string, string> {
      { "Project", "FenreVan project (*.ctx)|*.ctx|All files (*.*)|*.*" },
      { "Images", "Images (*.jpg;*.png;*.gif;*.bmp)|*.jpg;*.png;*.gif;*.bmp|All files (*.*)|*.*" },
      { "Css", "Style sheets (*.css)|*.css|All files (*.*)|*.*" },
      { "Scripts", "Scripts (*.js)|*.js|All files (*.*)|*.*" },
      { "Data", "All files (*.*)|*.*" }
    };
  }
}
