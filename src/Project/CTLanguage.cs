namespace FenreVan.Project {
  using System.Xml.Serialization;

  /// <summary>
  /// A language of the project: Id is a culture name such as "en-US". One language is flagged the
  /// default; its texts are the ones written into the screen HTML.
  /// </summary>
  public class CTLanguage {
    [XmlAttribute("Id")]
    public string Id { get; set; }

    [XmlAttribute("IsDefault")]
    public bool IsDefault { get; set; }
  }
}
