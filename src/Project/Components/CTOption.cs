/*
 * Models one option of a list box: a value, an id, the owning list box's id as a name, a style,
 * visibility and a disabled flag, read from a single option element and written back as one. The
 * label is not a field. It is stored in the project's translations, keyed by the parent screen's
 * id and this option's id. The constructor defaults the parent to the designer's last selected
 * screen, and ParseHTML subscribes the option to translation changes, which it relays as "Label".
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;

namespace FenreVan.Project.Components
{
    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute("div")]
    public class CTOption : CTComponent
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
        /// Holds the owning list box's id; it is written as the option's name attribute and read
        /// back from it.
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
                // screen's id and this option's id.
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
        #endregion

        #region Constructor
        public CTOption ()
            : base()
        {
            ToolboxVisible = false;
            // With no main form, Parent stays as the base left it, and later label access depends
            // on it being set elsewhere.
            if (FenreVan.Designer.MainForm.Current != null)
                Parent = FenreVan.Designer.MainForm.Current.LastSelectedScreen;
        }

        #endregion

        #region Methods

        public override void ParseHTML()
        {
            // The option entry is removed from the library's shared element flags so the option
            // element keeps its text as inner HTML.
            HtmlAgilityPack.HtmlNode.ElementsFlags.Remove("option");
            
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(this.Html);
            // Expects Html whose root is a single option element, as CTListbox passes from each
            // parsed element's OuterHtml.
            HtmlAgilityPack.HtmlNode node = doc.DocumentNode.SelectSingleNode("/option");
            Val = System.Web.HttpUtility.HtmlDecode(node.GetAttributeValue("value", ""));
            // A missing id gives "", which lets the list box's collection handler give the option
            // a new id when it is added.
            Id = node.GetAttributeValue("id", "");
            ParentName = node.GetAttributeValue("name", "");
            MainElementStyle = System.Web.HttpUtility.HtmlDecode(node.GetAttributeValue("style", ""));
            // Set after Id, because the translation is keyed by Id; setting it earlier would store
            // the label under the previous id.
            DefaultLabel = node.InnerHtml;

            string attr = node.GetAttributeValue("isvisible", "");
            // Only "false", in any case, hides the option; GenerateHTML writes Visible as "True"
            // or "False", which round-trips here.
            if (attr.ToLower() == "false")
                Visible = false;
            else
                Visible = true;

            string disabled = node.GetAttributeValue("disabled", "");
            // A missing disabled attribute leaves Disable unchanged rather than clearing it.
            if (disabled != "")
                Disable = true;

            // trigger this.Project_TranslationChanged
            this.Project.TranslationChanged -= Project_TranslationChanged;
            this.Project.TranslationChanged += Project_TranslationChanged;
        }

        public override void Project_TranslationChanged(object sender, CTTranslation translation)
        {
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
            HtmlAgilityPack.HtmlNode.ElementsFlags.Remove("option");
            HtmlAgilityPack.HtmlNode div = HtmlAgilityPack.HtmlNode.CreateNode("<div>");
            // Val and style are attribute-encoded, while Id and ParentName are inserted as they
            // are.
            HtmlAgilityPack.HtmlNode option = HtmlAgilityPack.HtmlNode.CreateNode("<option isvisible=\"" + Visible + "\" " + (Disable ? "disabled=\"disabled\"" : "" ) +" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(Val) + "\" id=\"" + Id + "\" name=\"" + ParentName + "\" data-role=\"CTOption\" style=\"" + System.Web.HttpUtility.HtmlAttributeEncode(MainElementStyle) + "\">");
                // A null label becomes empty content so the option is still written with its
                // closing tag.
                option.InnerHtml = DefaultLabel == null ? "" : DefaultLabel;
                div.AppendChild(option);
            // The option is returned inside a wrapper div; CTListbox moves only the div's children
            // into its select.
            return div;
        }
        #endregion




    }
}
