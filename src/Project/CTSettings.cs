/*
 * Holds the editor's user settings and the property-grid helpers that edit them. CTSettings keeps
 * its values in fields with defaults, is written and read as XML under a Settings root, and raises
 * PropertyChanged from its setters so listeners can react; changes to the language list are
 * reported the same way. The two list converters feed a closed drop-down from a static array that
 * other code fills. CsvConverter shows string lists as comma-joined text. The two editors open
 * folder and file dialogs from the grid.
 */
namespace FenreVan.Project {
  using Designer;
  using System.Drawing.Design;
  using System;
  using System.ComponentModel;
  using System.Collections.ObjectModel;
  using System.Xml.Serialization;
  using System.Linq;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;

  /// <summary>
  /// Shows StringListConverter.value as a closed drop-down. The array is static, so every property
  /// using this converter, on every object, offers the same list, and the last assignment wins.
  /// </summary>
  public sealed class StringListConverter : StringConverter {
    public static string[] value;

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
      //true means show a combobox
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
      //true will limit to list. false will show the list, but allow free-form entry
      return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      return new StandardValuesCollection(StringListConverter.value);
    }
  }

  /// <summary>
  /// Works like StringListConverter but reads its own static array, so zoom choices and string
  /// choices are kept apart.
  /// </summary>
  public sealed class ZoomListConverter : StringConverter {
    public static string[] value;

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
      //true means show a combobox
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
      //true will limit to list. false will show the list, but allow free-form entry
      return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      return new StandardValuesCollection(ZoomListConverter.value);
    }
  }


  [Serializable]
  [XmlRoot("Settings")]
  public class CTSettings {

    /// <summary>
    /// Starts from Program.DefaultTemplate when an instance is built; XML reading replaces it only
    /// if a DefaultTemplate element is present.
    /// </summary>
    private string defaulttemplate = Program.DefaultTemplate;
    private bool wordwrap;
    private bool showgrid = true;
    private bool showruler;
    private ObservableCollection<CTRecent> recentprojects;
    /// <summary>
    /// Stays 60000 when no AutosaveInterval element is read; the setter accepts any int, including
    /// zero or negatives.
    /// </summary>
    private int autosaveinterval = 60000;
    private string connectionstring = "";
    private ObservableCollection<string> initlanguages;

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Creates both collections and hooks the language list, so adding, removing or replacing an
    /// entry raises PropertyChanged with the name "InitLanguages".
    /// </summary>
    public CTSettings() {
      this.recentprojects = new ObservableCollection<CTRecent>();
      this.initlanguages = new ObservableCollection<string>();
      initlanguages.CollectionChanged += initlanguages_CollectionChanged;
    }

    void initlanguages_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
      this.OnPropertyChanged("InitLanguages");
    }

    [Browsable(false)]
    [XmlArrayItem("Recent",typeof(CTRecent))]
    public ObservableCollection<CTRecent> RecentProjects {
      get {
        return recentprojects;
      }
      set {
        recentprojects = value;
      }
    }

    [XmlElement("WordWrap")]
    [DescriptionAttribute("Enabled WordWrap in Screen Code Editor")]
    public bool WordWrap {
      get {
        return wordwrap;
      }
      // Like the other settings setters, this stores the value and raises PropertyChanged even
      // when the new value equals the old one.
      set {
        this.wordwrap = value;
        this.OnPropertyChanged("WordWrap");
      }
    }

    [XmlElement("ShowGrid")]
    [DescriptionAttribute("Show 5x5 px grid in screen designer")]
    public bool ShowGrid {
      get {
        return showgrid;
      }
      set {
        this.showgrid = value;
        this.OnPropertyChanged("ShowGrid");
      }
    }

    [XmlElement("ShowRuler")]
    [DescriptionAttribute("Show ruler in screen designer (Minor ticks:, Major ticks: 100px)")]
    public bool ShowRuler {
      get {
        return showruler;
      }
      set {
        this.showruler = value;
        this.OnPropertyChanged("ShowRuler");
      }
    }

    [XmlElement("AutosaveInterval")]
    [DescriptionAttribute("Auto-save interval")]
    public int AutosaveInterval {
      get {
        return autosaveinterval;
      }
      set {
        this.autosaveinterval = value;
        this.OnPropertyChanged("AutosaveInterval");
      }
    }

    [XmlElement("ConnectionString")]
    [DescriptionAttribute("Connection string to connect with FenreVan DB")]
    [EditorAttribute(typeof(MyConnectionStringEditor), typeof(UITypeEditor))]
    public string ConnectionString {
      get {
        return connectionstring;
      }
      set {
        this.connectionstring = value;
        this.OnPropertyChanged("ConnectionString");
      }
    }

    [XmlElement("DefaultTemplate")]
    [EditorAttribute(typeof(FileSelectorTypeEditor), typeof(UITypeEditor))]
    [DescriptionAttribute("Default template location")]
    public string DefaultTemplate {
      get {
        return defaulttemplate;
      }
      set {
        this.defaulttemplate = value;
        this.OnPropertyChanged("DefaultTemplate");
      }
    }

    /// <summary>
    /// Copies the delegate to a local first, so a handler removed between the null check and the
    /// call cannot leave a null to invoke.
    /// </summary>
    protected void OnPropertyChanged(string name) {
      System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null) {
        handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
      }
    }

  }

  /// <summary>
  /// Turns an ObservableCollection&lt;string&gt; or List&lt;string&gt; into one comma-joined
  /// string; for example en and fr become "en,fr", and an empty list becomes "". Entries are not
  /// escaped, so an entry holding a comma reads back as two. Any other value or target type goes to
  /// the base TypeConverter.
  /// </summary>
  public class CsvConverter : TypeConverter {

    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
      if (value is ObservableCollection<string> && destinationType == typeof(string)) {
        return string.Join(",", (value as ObservableCollection<string>).ToArray());
      }
      if (value is System.Collections.Generic.List<string> && destinationType == typeof(string)) {
        return string.Join(",", (value as System.Collections.Generic.List<string>).ToArray());
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }

  public class MyPathEditor : UITypeEditor {
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
      // A null value becomes "", so cancelling the dialog hands back an empty string rather than
      // null.
      if (value == null) value = "";
      using (FolderBrowserDialog dlg = new FolderBrowserDialog()) {
        if (dlg.ShowDialog() == DialogResult.OK) {
          value = dlg.SelectedPath;
        }
      }
      return value;
    }

    /// <summary>
    /// Modal makes the grid show a button that opens EditValue.
    /// </summary>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
      return UITypeEditorEditStyle.Modal;
    }

    private void ClosePathEditor(Form thisForm) {
      thisForm.Close();
    }
  }

  public class FileSelectorTypeEditor : UITypeEditor {
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
      // Without a context or an edited object the base style is used, which offers no dialog
      // button.
      if ((context == null) || (context.Instance == null))
        return base.GetEditStyle(context);

      return UITypeEditorEditStyle.Modal;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
      // Return the value unchanged if there is no context, instance or provider.
      if ((context == null) || (context.Instance == null) ||
          (provider == null)) {
        return value;
      }

      IWindowsFormsEditorService service;
      service = (IWindowsFormsEditorService)provider.GetService(
          typeof(IWindowsFormsEditorService));

      OpenFileDialog dialog = new OpenFileDialog();
      // The filter comes from the shared Statics.FileFilter table under the Project key, and
      // CheckFileExists makes the dialog refuse a typed name that does not exist.
      dialog.Filter = Statics.FileFilter["Project"];
      dialog.CheckFileExists = true;
      // The cast throws if the property value is not a string. Null passes, and File.Exists(null)
      // returns false.
      string file = (string)value;
      // A path that no longer exists is not given to the dialog. If the user then cancels, the old
      // value is returned.
      dialog.FileName = System.IO.File.Exists(file) ? file : null;
      using (dialog) {
        if (dialog.ShowDialog() == DialogResult.OK) {
          file = dialog.FileName;
        }
      }
      return file;
    }
  }
}
