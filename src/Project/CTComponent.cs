namespace FenreVan.Project {
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Text.RegularExpressions;
  using System.Windows.Forms;
  using System.Xml;
  using System.Xml.Serialization;
  using HtmlAgilityPack;

  /// <summary>
  /// Base of the screen components. A component is stored in the screen's markup as a div with
  /// class "component": the XML attributes below (and those of the subclass) are the div's
  /// attributes, the subclass writes and reads the div's content (GenerateHTML/ParseHTML).
  /// </summary>
  [Serializable]
  [XmlRoot("div")]
  public class CTComponent {

    public enum ToolboxType {
      basic,
      composed
    }

    public enum ImageResize {
      None,
      Stretch,
      Original
    }

    public delegate void ComponentPropertyChangedHandler(object sender, string varName, string oldVal, string newVal);
    public event ComponentPropertyChangedHandler PropertyChanged;

    public void OnPropertyChanged(string varName, string oldVal = "", string newVal = "") {
      if (PropertyChanged != null)
        PropertyChanged(this, varName, oldVal, newVal);
    }

    private string id;
    private string style = "";
    private string cssclass = "component";
    private string mainelementstyle = "";
    private bool visible = true;
    [NonSerialized]
    private CTScreen parent;
    [NonSerialized]
    private TreeNode explorernode;

    /// <summary>
    /// A new Id must be a valid identifier and unique on the screen, otherwise the old one stays.
    /// The component's translations follow the new Id.
    /// </summary>
    [XmlAttribute("id")]
    [Category("\t\t\t\tComponent")]
    [Description("Unique identifier for this component")]
    public string Id {
      get { return id; }
      set {
        if (parent != null && !string.IsNullOrEmpty(value) && !isValidId(value))
          return;
        string oldid = id;
        id = value;
        if (Project != null && !string.IsNullOrEmpty(oldid) && oldid != id)
          foreach (CTTranslation t in Project.Translations.Where(t => t.Screen == parent.Id && t.Selector == oldid).ToList())
            t.Selector = id;
        OnPropertyChanged("Id", oldid, id);
      }
    }

    [XmlAttribute("class")]
    [Browsable(false)]
    public string CssClass {
      get { return cssclass; }
      set { cssclass = value; }
    }

    /// <summary>
    /// The class name the screen deserialises the div into.
    /// </summary>
    [XmlAttribute("data-role")]
    [Browsable(false)]
    public string DataRole {
      get { return GetType().Name; }
      set { }
    }

    /// <summary>
    /// Style of the component's div (position and size on the screen).
    /// </summary>
    [XmlAttribute("style")]
    [Browsable(false)]
    public string Style {
      get { return style; }
      set { style = value; }
    }

    [XmlAttribute("isvisible")]
    [Category("\t\t\t\tComponent")]
    [Description("Indicates whether this component is visible.")]
    public bool Visible {
      get { return visible; }
      set {
        visible = value;
        OnPropertyChanged("Visible");
      }
    }

    /// <summary>
    /// Style of the element inside the div (the input, label, image...).
    /// </summary>
    [XmlIgnore]
    [Browsable(false)]
    public string MainElementStyle {
      get { return mainelementstyle; }
      set {
        mainelementstyle = value;
        OnPropertyChanged("MainElementStyle");
      }
    }

    /// <summary>
    /// The component's markup as found in the screen.
    /// </summary>
    [XmlIgnore]
    [Browsable(false)]
    public string Html { get; set; }

    [XmlIgnore]
    [Browsable(false)]
    public string Xpath { get; set; }

    [XmlIgnore]
    [Browsable(false)]
    public CTScreen Parent {
      get { return parent; }
      set { parent = value; }
    }

    [XmlIgnore]
    [Browsable(false)]
    public CTProject Project {
      get { return parent == null ? null : parent.Parent; }
    }

    [XmlIgnore]
    [Browsable(false)]
    public TreeNode ExplorerNode {
      get { return explorernode; }
      set { explorernode = value; }
    }

    [XmlIgnore]
    [Browsable(false)]
    public int ExplorerImageIndex { get; set; }

    [XmlIgnore]
    [Browsable(false)]
    public string ToolboxCaption { get; set; }

    [XmlIgnore]
    [Browsable(false)]
    public Bitmap ToolboxIcon { get; set; }

    [XmlIgnore]
    [Browsable(false)]
    public ToolboxType ToolboxCategory { get; set; }

    [XmlIgnore]
    [Browsable(false)]
    public bool ToolboxVisible { get; set; }

    #region Lists for the property grid
    [XmlIgnore]
    [Browsable(false)]
    public string[] AvailableVariables {
      set { VariableListConverter.value = value; }
    }

    [XmlIgnore]
    [Browsable(false)]
    public string[] AvailableStringVariables {
      set { StringVariableListConverter.value = value; }
    }

    [XmlIgnore]
    [Browsable(false)]
    public string[] AvailableSimpleVariables {
      set { SimpleVariableListConverter.value = value; }
    }

    [XmlIgnore]
    [Browsable(false)]
    public string[] AvailableDateTimeVariables {
      set { DateTimeVariableListConverter.value = value; }
    }

    [XmlIgnore]
    [Browsable(false)]
    public string[] AvailableDataTypes {
      set { DataTypeListConverter.value = value; }
    }

    [XmlIgnore]
    [Browsable(false)]
    public string[] AvailableCalendarTypes {
      set { CalendarListConverter.value = value; }
    }

    // No property offers array variables, anchors or components in a list yet.
    [XmlIgnore]
    [Browsable(false)]
    public string[] AvailableArrayVariables {
      set { }
    }

    [XmlIgnore]
    [Browsable(false)]
    public string[] AvailableAnchors {
      set { }
    }

    [XmlIgnore]
    [Browsable(false)]
    public string[] AvailableComponents {
      set { }
    }
    #endregion

    public CTComponent() {
      ToolboxCategory = ToolboxType.basic;
      ToolboxVisible = true;
    }

    /// <summary>
    /// Reads the component's properties from Html.
    /// </summary>
    public virtual void ParseHTML() {
    }

    /// <summary>
    /// Returns a div whose children are the component's content.
    /// </summary>
    public virtual HtmlNode GenerateHTML() {
      return HtmlNode.CreateNode("<div>");
    }

    /// <summary>
    /// Returns false when the user cancelled; a component without a wizard is always inserted.
    /// </summary>
    public virtual bool ShowWizard() {
      return true;
    }

    public virtual void Project_TranslationChanged(object sender, CTTranslation translation) {
    }

    /// <summary>
    /// The component's div with its attributes and no content.
    /// </summary>
    public string SerializeObject() {
      XmlSerializer ser = new XmlSerializer(GetType());
      XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
      ns.Add("", "");
      StringBuilder sb = new StringBuilder();
      using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings() { OmitXmlDeclaration = true })) {
        ser.Serialize(writer, this, ns);
      }
      return sb.ToString();
    }

    /// <summary>
    /// True when the screen already lists a component with this Id.
    /// </summary>
    public bool IsDouble() {
      return parent != null && parent.Components.Any(c => c != this && c.Id == Id);
    }

    /// <summary>
    /// Removes the texts of the component and of its items (ids "Id_...") on its screen.
    /// </summary>
    public void DeleteTranslations() {
      if (Project == null)
        return;
      foreach (CTTranslation t in Project.Translations.Where(t => t.Screen == parent.Id && (t.Selector == Id || t.Selector.StartsWith(Id + "_"))).ToList())
        Project.Translations.Remove(t);
    }

    /// <summary>
    /// A copy of this component for the screen (this component's own when null), not yet placed
    /// in its markup. An empty newId gives the screen's next free id; item ids follow it. With
    /// copyAll the texts in every language and the event handlers are copied too.
    /// </summary>
    public CTComponent Duplicate(string newId, bool copyAll, CTScreen screen) {
      CTScreen target = screen ?? parent;
      if (string.IsNullOrEmpty(newId))
        newId = target.GetNewComponentId();

      HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
      doc.LoadHtml(SerializeObject());
      HtmlNode element = doc.DocumentNode.FirstChild;
      foreach (HtmlNode n in GenerateHTML().ChildNodes)
        element.AppendChild(n);
      // ids, names and labels of the items start with the component's id
      string html = Regex.Replace(element.OuterHtml, "\"" + Regex.Escape(Id) + "(?=[\"_])", "\"" + newId);

      HtmlAgilityPack.HtmlDocument newdoc = new HtmlAgilityPack.HtmlDocument();
      newdoc.LoadHtml(html);
      HtmlNode node = newdoc.DocumentNode.FirstChild;
      string outerHtml = node.OuterHtml;
      node.InnerHtml = "";
      CTComponent comp = (CTComponent)new XmlSerializer(GetType()).Deserialize(new StringReader(node.OuterHtml));
      comp.Html = outerHtml;
      comp.Parent = target;
      comp.ParseHTML();

      if (copyAll && Project != null) {
        foreach (CTTranslation t in Project.Translations.Where(t => t.Screen == parent.Id && (t.Selector == Id || t.Selector.StartsWith(Id + "_"))).ToList())
          target.Parent.SetComponentTranslation(target.Id, newId + t.Selector.Substring(Id.Length), t.Val, t.Language);
        foreach (CTEvent e in parent.Events.Where(e => e.Control == Id).ToList()) {
          CTEvent ne = new CTEvent(e) { Control = newId };
          ne.PropertyChanged += target.evt_PropertyChanged;
          target.Events.Add(ne);
        }
        foreach (CTEvent r in parent.Renderers.Where(r => r.Control == Id).ToList()) {
          CTEvent nr = new CTEvent(r) { Control = newId };
          nr.PropertyChanged += target.evt_PropertyChanged;
          target.Renderers.Add(nr);
        }
      }
      return comp;
    }

    /// <summary>
    /// When "New *" is chosen from a variable list, adds a new project variable of the given
    /// CTVariable.VarType and puts its name into value.
    /// </summary>
    public void CreateNewVariable(ref string value, int type = 0) {
      if (value != "New *" || Project == null)
        return;
      int number = 1;
      while (Project.Variables.Any(v => v.Name == "var_" + number))
        number++;
      CTVariable variable = new CTVariable() { Guid = System.Guid.NewGuid().ToString(), Name = "var_" + number, VariableType = type };
      Project.Variables.Add(variable);
      value = variable.Name;
      if (Designer.MainForm.Current != null)
        Designer.MainForm.Current.LoadVariables(Project);
    }

    private bool isValidId(string newId) {
      if (parent.Components.Any(c => c != this && c.Id == newId)) {
        MessageBox.Show("Component id '" + newId + "' not unique", "Change component id", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
      if (!new Microsoft.CSharp.CSharpCodeProvider().IsValidIdentifier(newId)) {
        MessageBox.Show("Component id '" + newId + "' not valid", "Change component id", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
      return true;
    }
  }
}
