/*
 * Lets the designer edit a single-line text input and converts it to and from an input element
 * inside a div. ParseHTML reads the input's decoded value as the default-language text and reads
 * its style, tab index, disabled state and maximum length, then subscribes to translation changes.
 * GenerateHTML writes those values back, encoding the style and the value. The data type, masks,
 * required settings, empty text and variable are stored only as XML attributes. The text itself is
 * kept in the project's translation store, keyed by screen and component Id.
 */
using FenreVan.Designer;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using HtmlAgilityPack;
using System.Drawing;
using System.Drawing.Design;

namespace FenreVan.Project.Components
{
    [XmlRoot("div"), Serializable]
    public class CTTextfield : CTComponent
    {
        string emptytext;
        bool required;
        string requiredtext;
        string variable;
        string datatype;
        string datatypemask;
        bool disable;
        int tabindex;
        string charactermask;
        int maxlength;
        public CTTextfield()
        {
            this.ToolboxCaption = "TextField";
            this.ToolboxIcon = new Bitmap(Properties.Resources.textfield);
            this.ExplorerImageIndex = 15;
            this.CssClass += " " + GetType().Name;
            
        }
        /// <summary>
        /// Write-only property that assigns a static member of DataTypeListConverter. The list it
        /// sets is therefore shared by every text field, not held per instance.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public string[] AvailableDataTypes
        {
            set
            {
                DataTypeListConverter.value = value;
            }
        }
        /// <summary>
        /// Stored as an XML attribute; GenerateHTML does not write it into the markup.
        /// </summary>
        [XmlAttribute("emptytext"), Category("\t\t\t\tComponent"), Description("The text associated with the component when empty")]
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
        /// Active-language text under the same key. "Text" is raised only on a change while the
        /// active language is the default language.
        /// </summary>
        [XmlIgnore, Category("\t\t\t\tComponent"), Browsable(true), DisplayName("Text"), Description("The text associated with the component")]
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
        [XmlAttribute("variable"), TypeConverter(typeof(SimpleVariableListConverter)), Category("\t\t\tData"), DisplayName("Text field"), Description("Variable linked to the component text")]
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
        /// Serialized as "data-type"; the chosen value is not emitted by GenerateHTML here.
        /// </summary>
        [XmlAttribute("data-type"), Category("\t\t\t\tComponent"), TypeConverter(typeof(DataTypeListConverter)), DisplayName("Input type"), Description("Indicates the type of input.")]
        public string DataType
        {
            get
            {
                return datatype;
            }
            set
            {
                datatype = value;
                OnPropertyChanged("DataType", "", "");
            }
        }
        /// <summary>
        /// Serialized as "data-mask". The placeholder letters are listed in the Description
        /// attribute, and the mask is not checked here.
        /// </summary>
        [XmlAttribute("data-mask"), Category("\t\t\t\tComponent"), DisplayName("Input mask"), Description("a - Represents an alpha character (A-Z,a-z)\n9 - Represents a numeric character (0-9)\n* - Represents an alphanumeric character (A-Z,a-z,0-9) ")]
        public string DataTypeMask
        {
            get
            {
                return datatypemask;
            }
            set
            {
                datatypemask = value;
                OnPropertyChanged("DataTypeMask", "", "");
            }
        }
        /// <summary>
        /// A regular expression stored as given and serialized as "char-mask"; it is neither
        /// validated nor emitted by this class.
        /// </summary>
        [XmlAttribute("char-mask"), Category("\t\t\t\tComponent"), DisplayName("Character mask"), Description("Input character limitations (regex).")]
        public string CharacterMask
        {
            get
            {
                return charactermask;
            }
            set
            {
                charactermask = value;
                OnPropertyChanged("CharacterMask", "", "");
            }
        }

        /// <summary>
        /// Left out of XML serialization; it round-trips only through the maxlength attribute.
        /// Values of 0 or less are not written, so they mean no limit in the markup.
        /// </summary>
        [XmlIgnore, Category("\t\t\t\tComponent"), DisplayName("Max length"), Description("Maximum number of characters")]
        public int MaxLength
        {
            get
            {
                return maxlength;
            }
            set
            {
                maxlength = value;
                OnPropertyChanged("MaxLength", "", "");
            }
        }
        
        /// <summary>
        /// Kept through the disabled attribute in the markup, not through XML serialization.
        /// </summary>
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
        /// Only values above 0 are written as tabindex, so 0 or less does not survive a round trip.
        /// </summary>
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
        /// Html must contain an input directly under the root div. The value attribute is
        /// HTML-decoded before it becomes the default text, which undoes the attribute encoding
        /// GenerateHTML applies.
        /// </summary>
        public override void ParseHTML()
        {
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(Html);

            //input
            HtmlNode input = doc.DocumentNode.SelectSingleNode("/div/input");
            DefaultLabel = System.Web.HttpUtility.HtmlDecode(input.GetAttributeValue("value", ""));
            MainElementStyle = System.Web.HttpUtility.HtmlDecode(input.GetAttributeValue("style", ""));
            // A non-numeric tabindex makes Convert.ToInt32 throw a FormatException; a missing one
            // leaves TabIndex as it was.
            string tabindex = input.GetAttributeValue("tabindex", "");
            if (tabindex != "")
            {
                TabIndex = Convert.ToInt32(tabindex);
            }

            // Any non-empty disabled attribute sets Disable, while a missing one leaves the
            // previous value.
            if (input.GetAttributeValue("disabled", "") != "")
            {
                Disable = true;
            }

            // Same handling as tabindex: a non-numeric value throws and a missing one keeps the
            // current MaxLength.
            string ml = input.GetAttributeValue("maxlength", "");
            if (ml != "")
            {
                MaxLength = Convert.ToInt32(ml);
            }

            // Detaching before attaching keeps a single subscription across repeated parses.
            this.Project.TranslationChanged -= Project_TranslationChanged;
            this.Project.TranslationChanged += Project_TranslationChanged;
        }

        /// <summary>
        /// Only translations for this screen and component raise "Text"; null and other keys are
        /// ignored.
        /// </summary>
        public override void Project_TranslationChanged(object sender, CTTranslation translation)
        {
            if (translation != null && translation.Screen == Parent.Id && translation.Selector == Id)
            {
                OnPropertyChanged("Text", "", "");
            }
        }

        /// <summary>
        /// Example: with MaxLength 20, TabIndex 0 and Disable false, the input gets type="text",
        /// maxlength="20", the encoded style and the encoded value, and no tabindex or disabled
        /// attribute.
        /// </summary>
        public override HtmlNode GenerateHTML()
        {
            HtmlNode div = HtmlNode.CreateNode("<div>");
            div.AppendChild(HtmlNode.CreateNode("<input "+(Disable?"disabled=\"disabled\"":"")+" type=\"text\" "+(MaxLength>0?"maxlength=\""+MaxLength+"\"":"")+(TabIndex > 0 ? " tabindex=\"" + TabIndex + "\"" : "") + " style=\"" + System.Web.HttpUtility.HtmlAttributeEncode(MainElementStyle) + "\" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(DefaultLabel) + "\" />"));
            return div;
        }

        #endregion
    }
}
