/*
 * Represents one selectable item, rendered as a checkbox or, when Exclusive is set, a radio
 * button, followed by a label bound to it. Its id, value, name, style, visibility, tab order and
 * disabled flag travel as attributes of the input. The label's inner HTML is stored as the
 * default-language translation, keyed by the parent screen id and this item's Id. ParseHTML reads
 * these from a div that holds the input and the label, and GenerateHTML writes the same attributes
 * back. The class is hidden from the toolbox; CTCheckboxGroup below creates, numbers and nests
 * these items.
 */
using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Xml.Serialization;

using FenreVan.Designer;
using HtmlAgilityPack;

namespace FenreVan.Project.Components
{
    [Serializable]
    [XmlRoot("div")]
    public class CTCheckBox : CTComponent
    {
        private string val;
        private string parentname;
        private string name;
        private bool exclusive = false;
        private bool disable = false;
        private int tabindex = 0;
        
        /// <summary>
        /// Id is redeclared with new only to add ReadOnly, so the property grid shows the id
        /// without letting it be edited; the value itself still lives in base.Id.
        /// </summary>
        [ReadOnly(true)]
        [Description("Unique identifier for this component")]
        public new string Id
        {
            get
            {
                return base.Id;
            }

            set
            {
                base.Id = value;
            }
        }


        [XmlIgnore]
        [Browsable(false)]
        public string MyAnchor
        {
            get; set;
        }

        [XmlIgnore]
        [Browsable(false)]
        public string AtAnchor
        {
            get; set;
        }

        [XmlIgnore]
        [Browsable(false)]
        public string RefAnchor
        {
            get; set;
        }

        [XmlIgnore]
        [Category("				Component")]
        [Browsable(false)]
        public string DefaultLabel
        {
            get
            {
                // The label is looked up by (parent screen id, own Id), so both Parent and Id must
                // be set before this is read.
                return Project.GetDefaultComponentTranslation(Parent.Id, Id);
            }
            set
            {
                if (Project.SetDefaultComponentTranslation(Parent.Id, Id, value))
                    OnPropertyChanged("Label", "", "");
            }
        }
        [XmlIgnore]
        [Category("				Component")]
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
                // Label is raised only when the setter returns true and the active language is the
                // default one.
                if (Project.SetComponentTranslation(Parent.Id, Id, value))
                    if (Project.ActiveLanguage == Project.DefaultLanguage)
                        OnPropertyChanged("Label", "", "");
            }
        }
        /// <summary>
        /// Becomes the input's value attribute. CTCheckboxGroup fills it with the next number when
        /// it adds an item that has no id.
        /// </summary>
        [XmlIgnore]
        [Category("				Component")]
        [DisplayName("Value")]
        [Description("The value associated with the component")]
        public string Val
        {
            get
            { return val; }
            set
            {
                val = value;
                OnPropertyChanged("Val", "", "");
            }
        }
        /// <summary>
        /// Becomes the input's name attribute. The group sets it to its own Id, so all of a group's
        /// items share one name, which is how HTML groups radio inputs into one exclusive choice.
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        [Category("				Component")]
        [Description("Identifier of the parent component")]
        public string ParentName
        {
            get
            {
                return parentname;
            }
            set
            {
                parentname = value;
                OnPropertyChanged("ParentName", "", "");
            }
        }
        /// <summary>
        /// Set to Id by the group; GenerateHTML does not write it.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                OnPropertyChanged("Name", "", "");
            }
        }
        /// <summary>
        /// True renders the input as type radio, false as type checkbox.
        /// </summary>
        [XmlIgnore]
        [Category("				Component")]
        [Description("Indicates whether this component is a radiobutton(exclusive) or checkbox")]
        public bool Exclusive
        {
            get { return exclusive; }
            set
            {
                exclusive = value;
                OnPropertyChanged("Exclusive", "", "");
            }
        }
        [XmlIgnore]
        [Category("				Component")]
        [Description("Indicates whether this component is disabled.")]
        public bool Disable
        {
            get
            { return disable; }
            set
            {
                disable = value;
                OnPropertyChanged("Disable", "", "");
            }
        }
        [XmlIgnore]
        [Category("				Component")]
        [Description("Set tab order")]
        public int TabIndex
        {
            get { return tabindex; }
            set
            {
                tabindex = value;
                OnPropertyChanged("TabIndex", "", "");
            }
        }

        
        public CTCheckBox()
            : base()
        {
            base.ToolboxVisible = false;
            // Taking the last selected screen as Parent gives the Parent.Id-keyed translation
            // lookups a screen before ParseHTML runs or a group assigns one.
            if (MainForm.Current != null)
                Parent = MainForm.Current.LastSelectedScreen;
        }

        public override void ParseHTML()
        {
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(this.Html);

            // ParseHTML expects exactly the layout GenerateHTML produces: a root div holding an
            // input and then a label.
            HtmlNode input = doc.DocumentNode.SelectSingleNode("/div/input");
            this.Val = System.Web.HttpUtility.HtmlDecode(input.GetAttributeValue("value", ""));
            // Id is read here, before DefaultLabel is set at the end, because the label's
            // translation key includes Id.
            this.Id = input.GetAttributeValue("id", "");
            this.ParentName = input.GetAttributeValue("name", "");
            this.MainElementStyle = System.Web.HttpUtility.HtmlDecode(input.GetAttributeValue("style", ""));
            // Only "false", in any letter case, hides the item. For example, isvisible="False"
            // gives false, while a missing attribute or any other value gives true.
            this.Visible = !(input.GetAttributeValue("isvisible", "").ToLower()=="false");
            string ti = input.GetAttributeValue("tabindex", "");
            if (ti != "")
            {
                this.TabIndex = Convert.ToInt32(ti);
            }
            // A type other than radio leaves Exclusive as it was instead of clearing it.
            if (input.GetAttributeValue("type", "") == "radio")
            {
                this.Exclusive = true;
            }
            if (input.GetAttributeValue("disabled", "") != "")
            {
                this.Disable = true;
            }
            
            HtmlNode label = doc.DocumentNode.SelectSingleNode("/div/label");
            // InnerHtml is taken without decoding, matching GenerateHTML, which writes
            // DefaultLabel unencoded, so markup inside the label round-trips.
            this.DefaultLabel = label.InnerHtml;

            Project.TranslationChanged -= Project_TranslationChanged;
            Project.TranslationChanged += Project_TranslationChanged;
        }

        public override void Project_TranslationChanged(object sender, CTTranslation translation)
        {
            if (translation == null)
                return;
            if (translation.Screen != Parent.Id)
                return;
            if (translation.Selector != Id)
                return;
            OnPropertyChanged("Label", "", "");
        }

        public override HtmlAgilityPack.HtmlNode GenerateHTML()
        {
            HtmlAgilityPack.HtmlNode node = HtmlNode.CreateNode("<div>");
            
            // Visible.ToString() writes "True" or "False", which the case-insensitive check in
            // ParseHTML reads back. Value and style are attribute-encoded, while Id and ParentName
            // are written as they are.
            node.AppendChild(HtmlNode.CreateNode("<input isvisible=\""+Visible.ToString()+"\" " + (Disable ? "disabled=\"disabled\"" : "") + (TabIndex > 0 ? " tabindex=\"" + TabIndex + "\"" : "") + "  type=\"" + (Exclusive ? "radio" : "checkbox") + "\" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(Val) + "\" id=\"" + Id + "\" name=\"" + ParentName + "\" data-role=\"CTCheckBox\" style=\"" + System.Web.HttpUtility.HtmlAttributeEncode(MainElementStyle) + "\" />"));
            // The label's for attribute names the input's id, so in HTML a click on the label
            // toggles the input.
            node.AppendChild(HtmlNode.CreateNode("<label for=\"" + Id + "\">" + DefaultLabel + "</label>"));
            return node;
        }
    }
}
