namespace FenreVan.Project {

  /// <summary>
  /// Where a search result was found: in a file of the working folder or in the project itself
  /// (event code).
  /// </summary>
  public enum SearchResultType {
    content,
    project
  }

  /// <summary>
  /// One line found by a search; LineNumber starts at 1, Position is the index of the hit in
  /// LineInCode.
  /// </summary>
  public class CTSearchResult {
    public CTProject Project { get; set; }
    public string File { get; set; }
    public int LineNumber { get; set; }
    public int Position { get; set; }
    public string LineInCode { get; set; }
    public SearchResultType Type { get; set; }
  }
}
