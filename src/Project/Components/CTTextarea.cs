/*
 * Lets the designer edit a multi-line text area and converts it to and from HTML markup. ParseHTML
 * reads the textarea element inside the stored Html. It takes the element's content as the
 * default-language text and reads its style, tab index and disabled state, then subscribes to
 * translation changes. GenerateHTML writes those same values back into a textarea wrapped in a
 * div. The text is kept in the project's translation store, keyed by screen and component Id, and
 * changes to it raise a "Text" property change.
 */
using FenreVan.Designer;
using HtmlAgilityPack;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace FenreVan.Project.Components
{
    [XmlRoot("div"), Serializable]
    public class CTTextarea : CTComponent
    {
        string emptytext;
        bool required;
        string requiredtext;
        string variable;

        public CTTextarea()
        {
            this.ToolboxCaption = "TextArea";
            this.ToolboxIcon = new Bitmap(Properties.Resources.textarea);
            this.ExplorerImageIndex = 14;
            this.CssClass += " " + GetType().Name;
        }

        /// <summary>
        /// Stored as an XML attribute; it is not written into the markup that GenerateHTML
        /// produces.
        /// </summary>
        [XmlAttribute("emptytext"), Category("\t\t\t\tComponent")]
        public string EmptyText
        {
            get
            {
                return emptytext;
            }
            set
            {
                emptytext = value;
                OnPropertyChanged("EmptyText", "", "");
            }
        }
        /// <summary>
        /// Default-language text, read from and written to the translation store by Parent.Id and
        /// Id. "Text" is raised only when the store reports a change.
        /// </summary>
        [XmlIgnore, Category("\t\t\t\tComponent"), Browsable(false)]
        public string DefaultLabel
        {
            get
            {
                return Project.GetDefaultComponentTranslation(Parent.Id, Id);
            }
            set
            {
                if (Project.SetDefaultComponentTranslation(this.Parent.Id, this.Id, value))
                {
                    OnPropertyChanged("Text", "", "");
                }
            }
        }


        /// <summary>
        /// Active-language text under the same key. "Text" is raised only when the store changes
        /// and the active language is the default language.
        /// </summary>
        [XmlIgnore, Category("\t\t\t\tComponent"), Browsable(true), Editor(typeof(MyTextEditor), typeof(UITypeEditor)), DisplayName("Text"), Description("The text associated with the component")]
        public string TranslatedLabel
        {
            get
            {
                return Project.GetComponentTranslation(this.Parent.Id, this.Id, null);
            }
            set
            {
                if (Project.SetComponentTranslation(this.Parent.Id, this.Id, value, null) && Project.ActiveLanguage == Project.DefaultLanguage)
                {
                    OnPropertyChanged("Text", "", "");
                }
            }
        }


        /// <summary>
        /// CreateNewVariable may replace the name through the ref parameter before it is stored.
        /// </summary>
        [XmlAttribute("variable"), TypeConverter(typeof(VariableListConverter)), Category("\t\t\tData"), DisplayName("Text field"), Description("Variable linked to the component text")]
        public string Variable
        {
            get
            {
                return variable;
            }
            set
            {
                CreateNewVariable(ref value, 0);
                this.variable = value;
                OnPropertyChanged("Variable", "", "");
            }
        }

        [XmlAttribute("isrequired"), Category("\t\t\t\tComponent"), Description("Indicates whether this component is required.")]
        public bool Required
        {
            get
            {
                return required;
            }
            set
            {
                required = value;
                OnPropertyChanged("Required", "", "");
            }
        }

        [XmlAttribute("requiredtext"), Category("\t\t\t\tComponent"), Description("Text displayed on required alert.")]
        public string RequiredText
        {
            get
            {
                return requiredtext;
            }
            set
            {
                requiredtext = value;
                OnPropertyChanged("RequiredText", "", "");
            }
        }


        /// <summary>
        /// Left out of XML serialization; it is kept through the disabled attribute that
        /// GenerateHTML writes and ParseHTML reads.
        /// </summary>
        bool disable;
        [XmlIgnore, Category("\t\t\t\tComponent"), Description("Indicates whether this component is disabled.")]
        public bool Disable
        {
            get
            {
                return disable;
            }
            set
            {
                disable = value;
                OnPropertyChanged("Disable", "", "");
            }
        }
        /// <summary>
        /// Also left out of XML serialization. Only values above 0 are written as a tabindex
        /// attribute, so 0 and negative values are lost on a round trip.
        /// </summary>
        int tabindex;
        [XmlIgnore, Category("\t\t\t\tComponent"), Description("Set tab order")]
        public int TabIndex
        {
            get
            {
                return tabindex;
            }
            set
            {
                tabindex = value;
                OnPropertyChanged("TabIndex", "", "");
            }
        }
        #region markup methods

        /// <summary>
        /// Html must contain a textarea directly under the root div. Its inner HTML becomes the
        /// default text without decoding, matching GenerateHTML, which inserts the text without
        /// encoding.
        /// </summary>
        public override void ParseHTML()
        {
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(Html);

            //input
            HtmlNode input = doc.DocumentNode.SelectSingleNode("/div/textarea");
            DefaultLabel = input.InnerHtml;




            MainElementStyle = System.Web.HttpUtility.HtmlDecode(input.GetAttributeValue("style", ""));
            // A tabindex that is not a number makes Convert.ToInt32 throw a FormatException. A
            // missing attribute leaves TabIndex unchanged.
            string tabindex = input.GetAttributeValue("tabindex", "");
            if(tabindex != "")
            {
                TabIndex = Convert.ToInt32(tabindex);
            }

            // Any non-empty disabled attribute sets Disable, but a missing one does not reset it
            // to false.
            if(input.GetAttributeValue("disabled","") != "")
            {
                Disable = true;
            }

            // Detaching before attaching keeps a single subscription across repeated parses.
            this.Project.TranslationChanged -= Project_TranslationChanged;
            this.Project.TranslationChanged += Project_TranslationChanged;
        }

        public override void Project_TranslationChanged(object sender, CTTranslation translation)
        {
            if (translation != null && translation.Screen == Parent.Id && translation.Selector == Id)
            {
                OnPropertyChanged("Text", "", "");
            }
        }

        /// <summary>
        /// Example: with Disable true and TabIndex 3, the output is a div holding a textarea with
        /// disabled="disabled", tabindex="3" and the encoded style, and the text as its content. A
        /// TabIndex of 0 omits the tabindex attribute.
        /// </summary>
        public override HtmlNode GenerateHTML()
        {
            HtmlNode div = HtmlNode.CreateNode("<div>");
            div.AppendChild(HtmlNode.CreateNode("<textarea "+(Disable?"disabled=\"disabled\"":"")+(TabIndex > 0 ? " tabindex=\""+TabIndex+"\"" : "")+" style=\"" + System.Web.HttpUtility.HtmlAttributeEncode(MainElementStyle) + "\">" + DefaultLabel + "</textarea>"));
            return div;
        }

        #endregion
    }
}
