namespace FenreVan.Project {

  /// <summary>
  /// What a revision change was made to; the names are stored in the project file.
  /// </summary>
  public enum RevisionSender {
    NA,
    Project,
    Screen,
    Component
  }

  /// <summary>
  /// The kind of a revision change; the names are stored in the project file.
  /// </summary>
  public enum RevisionEvent {
    NA,
    Add,
    Delete,
    Change
  }

  /// <summary>
  /// How the items of a radio or checkbox group are laid out.
  /// </summary>
  public enum GroupDirection {
    Vertical,
    Horizontal
  }
}

namespace FenreVan.Common {
  using System.ComponentModel;

  /// <summary>
  /// Runtime window choice; the descriptions are the texts in the property grid
  /// (WindowStateConverter).
  /// </summary>
  public enum WindowState {
    [Description("Last state")]
    last_state,
    [Description("Show")]
    show,
    [Description("Hide")]
    hide,
    [Description("Not allowed")]
    not_allowed
  }
}
