/*
 * Models one radio button: a value, an id, a group name, a style, visibility, a tab index and a
 * disabled flag, read from a div holding an input and a label and written back in the same shape.
 * The label text is stored in the project's translations, keyed by the parent screen's id and this
 * button's id. The constructor defaults the parent to the designer's last selected screen, and
 * ParseHTML subscribes the button to translation changes, which it relays as "Label".
 */
using System;
using System.ComponentModel;


namespace FenreVan.Project.Components
{
    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute("div")]
    public class CTRadioButton : CTComponent
    {
        #region Properties
        private string val;
        [System.Xml.Serialization.XmlIgnore]
        [Category("\t\t\t\tComponent")]
        [Description("The value associated with the component")]
        [DisplayName("Value")]
        public string Val
        {
            get { return val; }
            set { val = value; OnPropertyChanged("Val"); }
        }

        /// <summary>
        /// Hides the base Id only to show it read-only in the property grid; the value is still
        /// stored in the base.
        /// </summary>
        [ReadOnly(true)]
        [Description("Unique identifier for this component")]
        public string Id { get { return base.Id; } set { base.Id = value; } }

        
        [System.Xml.Serialization.XmlIgnore]
        [Browsable(false)]
        public string MyAnchor { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        [Browsable(false)]
        public string AtAnchor { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        [Browsable(false)]
        public string RefAnchor { get; set; }

        /// <summary>
        /// Written as the input's name attribute, so radio buttons that share it form one group in
        /// the generated HTML.
        /// </summary>
        private string parentname;


        [System.Xml.Serialization.XmlIgnore]
        [Category("\t\t\t\tComponent")]
        [Description("Identifier of the parent component")]
        [ReadOnly(true)]
        public string ParentName
        {
            get { return parentname; }
            set { parentname = value; OnPropertyChanged("ParentName"); }
        }


        [System.Xml.Serialization.XmlIgnore]
        [Category("\t\t\t\tComponent")]
        [Browsable(false)]

        public string DefaultLabel
        {
            get
            {
                // Needs Parent to be set, because the translation is looked up by the parent
                // screen's id and this button's id.
                return Project.GetDefaultComponentTranslation(Parent.Id, Id);
            }
            set
            {
                if (Project.SetDefaultComponentTranslation(Parent.Id, Id, value))
                {
                    OnPropertyChanged("Label");
                }
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        [Category("\t\t\t\tComponent")]
        [Browsable(true)]
        [DisplayName("Label")]
        [Description("The text associated with the component")]
        public string TranslatedLabel
        {
            get
            {
                return Project.GetComponentTranslation(Parent.Id, Id);
            }
            set
            {
                if (Project.SetComponentTranslation(Parent.Id, Id, value))
                {
                    // A label edited in a language other than the default updates the translation
                    // but raises no "Label" notification.
                    if (Project.ActiveLanguage == Project.DefaultLanguage)
                        OnPropertyChanged("Label");
                }
            }
        }
        private string name;
        [System.Xml.Serialization.XmlIgnore]
        [Browsable(false)]
        public string Name { get { return name; } set { name = value; OnPropertyChanged("Name"); } }

        private bool disable = false;
        [System.Xml.Serialization.XmlIgnore]
        [Category("\t\t\t\tComponent")]
        [Description("Indicates whether this component is disabled.")]
        public bool Disable { get { return disable; } set { disable = value; OnPropertyChanged("Disable"); } }
        private int tabindex = 0;
        [System.Xml.Serialization.XmlIgnore]
        [Category("\t\t\t\tComponent")]
        [Description("Set tab order")]
        public int TabIndex { get { return tabindex; } set { tabindex = value; OnPropertyChanged("TabIndex"); } }
        #endregion

        #region Constructor
        public CTRadioButton ()
            : base()
        {
            ToolboxVisible = false;
            // With no main form, Parent stays as the base left it.
            if (FenreVan.Designer.MainForm.Current != null)
                Parent = FenreVan.Designer.MainForm.Current.LastSelectedScreen;
        }

        #endregion

        #region Methods

        public override void ParseHTML()
        {
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(this.Html);
            // Expects Html shaped like GenerateHTML's output, a div holding the input and then a
            // label; another shape leaves node or label null and fails on use.
            HtmlAgilityPack.HtmlNode node = doc.DocumentNode.SelectSingleNode("/div/input");
            Val = System.Web.HttpUtility.HtmlDecode(node.GetAttributeValue("value", ""));
            // Read before the label, because DefaultLabel stores its text under the current Id.
            Id = node.GetAttributeValue("id", "");
            ParentName = node.GetAttributeValue("name", "");
            MainElementStyle = System.Web.HttpUtility.HtmlDecode(node.GetAttributeValue("style", ""));
            string attr = node.GetAttributeValue("isvisible", "");
            // Only "false", in any case, hides the button; GenerateHTML writes Visible as "True"
            // or "False".
            if (attr.ToLower() == "false")
                Visible = false;
            else
                Visible = true;

            string tabindex = node.GetAttributeValue("tabindex", "");
            // Convert.ToInt32 throws on a tabindex that is not a whole number; a missing attribute
            // keeps the current TabIndex.
            if (tabindex != "")
                TabIndex = Convert.ToInt32(tabindex);
            string disabled = node.GetAttributeValue("disabled", "");
            // A missing disabled attribute leaves Disable unchanged rather than clearing it.
            if (disabled != "")
                Disable = true;

            HtmlAgilityPack.HtmlNode label = doc.DocumentNode.SelectSingleNode("/div/label");
            DefaultLabel = label.InnerHtml;

            // trigger this.Project_TranslationChanged
            this.Project.TranslationChanged -= Project_TranslationChanged;
            this.Project.TranslationChanged += Project_TranslationChanged;
        }

        public override void Project_TranslationChanged(object sender, CTTranslation translation)
        {
            // Only translations for this button's id on its parent screen are relayed.
            if (translation == null)
                return;
            if (translation.Screen != Parent.Id)
                return;
            if (translation.Selector != Id)
                return;

            this.OnPropertyChanged("Label");
        }

        public override HtmlAgilityPack.HtmlNode GenerateHTML()
        {
            HtmlAgilityPack.HtmlNode div = HtmlAgilityPack.HtmlNode.CreateNode("<div>");
            // A tab index of 0 or less writes no tabindex attribute; Val and style are
            // attribute-encoded, while Id and ParentName are inserted as they are.
            div.AppendChild(HtmlAgilityPack.HtmlNode.CreateNode("<input isvisible=\"" + Visible + "\" " + (Disable ? "disabled=\"disabled\"" : "") + (TabIndex > 0 ? " tabindex=\"" + TabIndex + "\"" : "") + " type=\"radio\" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(Val) + "\" id=\"" + Id + "\" name=\"" + ParentName + "\" data-role=\"CTRadioButton\" style=\"" + System.Web.HttpUtility.HtmlAttributeEncode(MainElementStyle) + "\" />"));
            // The label's for attribute points at the input's id, and its text is inserted as
            // markup without encoding, matching ParseHTML, which reads it as InnerHtml.
            div.AppendChild(HtmlAgilityPack.HtmlNode.CreateNode("<label for=\"" + Id + "\">" + DefaultLabel + "</label>"));
        
            return div;
        }
        #endregion




    }
}
