namespace FenreVan.Project {

  /// <summary>
  /// A script or style sheet the program adds to a screen's page: Type "script" or "link", Source
  /// its location, Inner the text inside the tag (e.g. the options of a script).
  /// </summary>
  public class CTExtension {
    public string Name { get; set; }
    public string Source { get; set; }
    public string Type { get; set; }
    public string Inner { get; set; }

    public CTExtension() {
    }

    public CTExtension(CTExtension extension) {
      Name = extension.Name;
      Source = extension.Source;
      Type = extension.Type;
      Inner = extension.Inner;
    }
  }
}
