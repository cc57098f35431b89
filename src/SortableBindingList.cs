namespace FenreVan {
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Linq;

  /// <summary>
  /// A BindingList over a copy of the given items that a DataGridView can sort by clicking a
  /// column header. Adds and removes do not reach the source list.
  /// </summary>
  public class SortableBindingList<T> : BindingList<T> {
    private bool sorted;
    private PropertyDescriptor sortProperty;
    private ListSortDirection sortDirection;

    public SortableBindingList(IEnumerable<T> items) : base(new List<T>(items)) {
    }

    protected override bool SupportsSortingCore { get { return true; } }
    protected override bool IsSortedCore { get { return sorted; } }
    protected override PropertyDescriptor SortPropertyCore { get { return sortProperty; } }
    protected override ListSortDirection SortDirectionCore { get { return sortDirection; } }

    protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction) {
      List<T> items = (List<T>)Items;
      List<T> ordered = direction == ListSortDirection.Ascending
        ? items.OrderBy(i => prop.GetValue(i)).ToList()
        : items.OrderByDescending(i => prop.GetValue(i)).ToList();
      items.Clear();
      items.AddRange(ordered);
      sortProperty = prop;
      sortDirection = direction;
      sorted = true;
      OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
    }

    protected override void RemoveSortCore() {
      sorted = false;
    }
  }
}
