namespace FenreVan.Project {
  using System.Collections.Generic;
  using System.Collections.ObjectModel;

  /// <summary>
  /// An ObservableCollection that can be filled from a list.
  /// </summary>
  public class ObservableCollectionEx<T> : ObservableCollection<T> {
    public ObservableCollectionEx() {
    }

    public ObservableCollectionEx(IEnumerable<T> items) : base(items) {
    }
  }
}
