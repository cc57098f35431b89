/*
 * Defines a date and time input component for the screen designer. Its picker settings and
 * variable travel as XML attributes. The label, style, tab order and disabled state are carried in
 * the component's HTML: GenerateHTML writes an input inside a div, and ParseHTML reads the same
 * attributes back. Labels live in the project's translation store, keyed by screen id and
 * component id. The component subscribes to project translation changes so that it can report its
 * Text as changed.
 */
using System;
using System.Linq;
using HtmlAgilityPack;
using System.Xml.Serialization;
using FenreVan.Designer;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;
using FenreVan.Project;

namespace FenreVan.Project.Components {
  [Serializable]
  [XmlRoot("div")]
  public class CTDateTime : CTComponent {
    /// <summary>
    /// The leading tabs are part of the category name, and a tab sorts before letters. So
    /// "\t\t\t\tComponent" sorts ahead of this category, which has only two tabs.
    /// </summary>
    protected const string COMP_PCK = "\t\tDateTime picker";

    private string emptytext;
    private bool required;
    private string requiredtext;
    private string variable;
    private bool disable;
    private int tabindex;
    private bool disabledatepicker, disabletimepicker, showmask;
    /// <summary>
    /// Default picker format, kept when no format attribute is read.
    /// </summary>
    private string format = "d-m-Y H:i";

    public CTDateTime() {
      ToolboxCaption = "DateTime field";
      ToolboxIcon = new Bitmap(FenreVan.Properties.Resources.datetime);
      ExplorerImageIndex = 17;
      this.CssClass = this.CssClass + " " + this.GetType().Name;
    }

    [Browsable(false),XmlIgnore]
    public string[] AvailableDataTypes {
      set { DataTypeListConverter.value = value; }
    }

    [Category("\t\t\t\tComponent")]
    [XmlAttribute("emptytext")]
    [Description("The text associated with the component when empty")]
    public string EmptyText {
      get {
        return emptytext;
      }
      set {
        emptytext = value;
        OnPropertyChanged("EmptyText", "", "");
      }
    }

    [Category("\t\t\t\tComponent")]
    [Browsable(false), XmlIgnore]
    public string DefaultLabel {
      get {
        // Reads the default-language text through Parent.Id, so it throws on a component with no
        // parent.
        return Project.GetDefaultComponentTranslation(this.Parent.Id, this.Id);
      }
      set {
        // Text is reported as changed only when the store accepts the new value.
        if (Project.SetDefaultComponentTranslation(this.Parent.Id, this.Id, value)) {
          OnPropertyChanged("Text", "", "");
        }
      }
    }

    [Category("\t\t\t\tComponent")]
    [Browsable(true)]
    [DisplayName("Text")]
    [Description("The text associated with the component")]
    [XmlIgnore]
    public string TranslatedLabel {
      get {
        return Project.GetComponentTranslation(this.Parent.Id, this.Id);
      }
      set {
        if (Project.SetComponentTranslation(this.Parent.Id, this.Id, value)) {
          // Text is reported as changed only when the store accepts the value and the active
          // language is the default one.
          if (this.Project.ActiveLanguage == this.Project.DefaultLanguage) {
            OnPropertyChanged("Text", "", "");
          }
        }
      }
    }

    [Category("\t\t\tData")]
    [DisplayName("DateTime field")]
    [Description("Variable linked to the DateTime")]
    [TypeConverter(typeof(DateTimeVariableListConverter))]
    [XmlAttribute("variable")]
    public string Variable {
      get {
        return variable;
      }
      set {
        // CreateNewVariable may rewrite value through ref before it is stored, passing DateTime as
        // the variable type.
        this.CreateNewVariable(ref value, (int)CTVariable.VarType.DateTime);
        variable = value;
        OnPropertyChanged("Variable", "", "");
      }
    }

    [Category("\t\t\t\tComponent")]
    [Description("Indicates whether this component is required.")]
    [XmlAttribute("isrequired")]
    public bool Required {
      get {
        return required;
      }
      set {
        required = value;
        OnPropertyChanged("Required", "", "");
      }
    }

    [Category("\t\t\t\tComponent")]
    [Description("Text displayed on required alert.")]
    [XmlAttribute("requiredtext")]
    public string RequiredText {
      get {
        return requiredtext;
      }
      set {
        requiredtext = value;
        OnPropertyChanged("RequiredText", "", "");
      }
    }

    [Category("\t\t\t\tComponent")]
    [Description("Indicates whether this component is disabled.")]
    [XmlIgnore]
    public bool Disable {
      get {
        return disable;
      }
      set {
        disable = value;
        OnPropertyChanged("Disable", "", "");
      }
    }

    [Category("\t\t\t\tComponent")]
    [Description("Set tab order")]
    [XmlIgnore]
    public int TabIndex {
      get {
        return this.tabindex;
      }
      set {
        this.tabindex = value;
        OnPropertyChanged("TabIndex", "", "");
      }
    }
    [Category(COMP_PCK)]
    [DisplayName("Disable date picker")]
    [Description("Disable datepicker")]
    [XmlAttribute("datepicker")]
    public bool DisableDatePicker {
      get {
        return this.disabledatepicker;
      }
      set {
        this.disabledatepicker = value;
        OnPropertyChanged("DisableDatePicker", "", "");
      }
    }

    [Category(COMP_PCK)]
    [DisplayName("Disable time picker")]
    [Description("Disable timepicker")]
    [XmlAttribute("timepicker")]
    public bool DisableTimePicker {
      get {
        return this.disabletimepicker;
      }
      set {
        this.disabletimepicker = value;
        OnPropertyChanged("DisableTimePicker", "", "");
      }
    }

    [Category(COMP_PCK)]
    [Description("Picker format, default 'd-m-Y H:i'")]
    [XmlAttribute("format")]
    public string Format {
      get {
        return this.format;
      }
      set {
        this.format = value;
        OnPropertyChanged("Format", "", "");
      }
    }

    [Category(COMP_PCK)]
    [Description("Display input mask")]
    [XmlAttribute("showmask")]
    public bool ShowMask {
      get {
        return this.showmask;
      }
      set {
        this.showmask = value;
        OnPropertyChanged("ShowMask", "", "");
      }
    }

    public override void ParseHTML() {

      HtmlDocument htmldoc = new HtmlDocument();
      htmldoc.LoadHtml(Html);

      // Expects an input directly under the root div, as GenerateHTML writes it. Without one,
      // input is null and the next line throws.
      HtmlNode input = htmldoc.DocumentNode.SelectSingleNode("/div/input");

      // Attribute text is HTML-decoded, which reverses the encoding GenerateHTML applies.
      this.DefaultLabel = System.Web.HttpUtility.HtmlDecode(input.GetAttributeValue("value", ""));

      this.MainElementStyle = System.Web.HttpUtility.HtmlDecode(input.GetAttributeValue("style", ""));

      string tabindex = input.GetAttributeValue("tabindex", "");
      if (tabindex != "") {
        // Convert.ToInt32 throws on a non-numeric tabindex. An absent attribute leaves TabIndex
        // unchanged.
        this.TabIndex = Convert.ToInt32(tabindex);
      }

      // Any non-empty disabled value turns Disable on. An absent attribute never turns it off.
      if (input.GetAttributeValue("disabled", "") != "") {
        this.Disable = true;
      }

      // Removing first keeps a single subscription when ParseHTML runs more than once. Removing a
      // handler that was not added does nothing.
      Project.TranslationChanged -= new CTProject.TranslationChangedEventHandler(Project_TranslationChanged);
      Project.TranslationChanged += new CTProject.TranslationChangedEventHandler(Project_TranslationChanged);
    }

    public override void Project_TranslationChanged(object sender, CTTranslation translation) {
      // update component labels if translation from current screen was updated
      if (translation != null && translation.Screen == this.Parent.Id && translation.Selector == this.Id) {
        OnPropertyChanged("Text", "", "");
      }
    }

    public override HtmlNode GenerateHTML() {
      HtmlNode divnode = HtmlNode.CreateNode("<div>");
      // The tabindex attribute is written only when TabIndex is above 0, so 3 gives tabindex="3"
      // and 0 writes nothing. None of the picker settings appear in this markup.
      divnode.AppendChild(HtmlNode.CreateNode("<input " + (this.Disable ? "disabled=\"disabled\"" : "")
          + " type=\"text\" " + (this.TabIndex > 0 ? " tabindex=\"" + this.TabIndex + "\"" : "")
          + " style=\"" + System.Web.HttpUtility.HtmlAttributeEncode(MainElementStyle)
          + "\" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(this.DefaultLabel)
          + "\" />"));


        return divnode;
    }

  }
}
