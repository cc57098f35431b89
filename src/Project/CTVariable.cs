/*
 * Describes one project variable: its identity, name, value type, bound field, default value and
 * whether it is saved, all written as XML attributes. Changes are reported through PropertyChanged
 * with the property's name. Only a rename also passes the old and new names; the other setters
 * pass empty strings.
 */
namespace FenreVan.Project {
  using System;
  using FenreVan.Project.Components;
  using System.Xml.Serialization;
  using System.ComponentModel;
  using FenreVan.Designer;

  public class CTVariable {

    #region VarType enum
    /// <summary>
    /// Each array type is its scalar type plus 10, for example Integer 1 and Array_Integer 11. The
    /// values 4 to 9 have no member.
    /// </summary>
    public enum VarType : int {
      String = 0,
      Integer = 1,
      DecimalNumber = 2,
      DateTime = 3,
      Array_String = 10,
      Array_Integer = 11,
      Array_DecimalNumber = 12,
      Array_DateTime = 13
    }
    #endregion

    #region getters
    /// <summary>
    /// Maps a VarType to display text. A value with no member, such as 4, gives "".
    /// </summary>
    public static string GetVarTypeDescription(VarType type) {
      switch (type) {
        case VarType.String: return "String";
        case VarType.Integer: return "Integer";
        case VarType.DecimalNumber: return "Decimal Number";
        case VarType.DateTime: return "Date/Time";
        case VarType.Array_String: return "array(String)";
        case VarType.Array_Integer: return "array(Integer)";
        case VarType.Array_DecimalNumber: return "array(Decimal Number)";
        case VarType.Array_DateTime: return "array(Date/Time)";
        default: return "";
      }
    }
    #endregion

    private string guid;
    private string name;
    private int variabletype;
    private string boundfield;
    private string defaultvalue;
    private bool save = true;
    private bool generatename = false;

    #region VariablePropertyChanged event

    public delegate void VariablePropertyChangedHandler(object sender, string varName, string oldName, string newName);
    /// <summary>
    /// EventHandler of VariablePropertyChanged event
    /// </summary>
    public event VariablePropertyChangedHandler PropertyChanged;

    protected void OnPropertyChanged(string varName, string oldName, string newName) {
      // Check if there are any Subscribers
      if (PropertyChanged != null) {
        // Call the Event
        PropertyChanged(this, varName, oldName, newName);
      }
    }
    #endregion

    #region "XML Serialization part"

    [XmlAttribute("Guid")]
    public string Guid {
      get {
        return guid;
      }
      set {
        guid = value;
      }
    }

    [XmlAttribute("Name")]
    public string Name {
      get {
        return name;
      }
      set {
        string oldname = name;
        this.name = value;
        // The event fires only when the name actually changes, so setting the same name again, or
        // null over null, stays silent.
        if (oldname != name) OnPropertyChanged("Name", oldname, name);
      }
    }

    [XmlAttribute("Type")]
    [TypeConverter(typeof(VarTypeConverter))]
    public int VariableType {
      get {
        return variabletype;
      }
      set {
        this.variabletype = value;
        OnPropertyChanged("Type", "", "");
      }
    }

    [XmlAttribute("BoundField")]
    public string BoundField {
      get {
        return boundfield;
      }
      set {
        this.boundfield = value;
        OnPropertyChanged("BoundField", "", "");

      }
    }

    [XmlAttribute("DefaultValue")]
    public string DefaultValue {
      get {
        return defaultvalue;
      }
      set {
        this.defaultvalue = value;
        OnPropertyChanged("DefaultValue", "", "");
      }
    }

    [XmlAttribute("Save")]
    public bool Save {
      get {
        return save;
      }
      set {
        this.save = value;
        OnPropertyChanged("Save", "", "");
      }
    }

    /// <summary>
    /// Not serialized and raises no event, so its value does not survive a save and reload.
    /// </summary>
    [XmlIgnore]
    public bool GenerateName {
      get {
        return generatename;
      }
      set {
        generatename = value;
      }
    }

    #endregion
  }

}
