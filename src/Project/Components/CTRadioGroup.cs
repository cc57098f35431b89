/*
 * Lets the designer edit a group of radio buttons and converts the group to and from HTML markup.
 * ParseHTML reads the stored Html. It takes the first inner div as the default-language caption
 * and rebuilds Items from each child div whose class contains "item". GenerateHTML writes that
 * same shape back out. Adding buttons to Items fires CollectionChanged, which gives any button
 * without an Id a generated Id and a numeric value based on the buttons already present. Caption
 * text is kept in the project's translation store, keyed by the screen (Parent.Id) and this
 * component's Id, and translation changes for that key raise a "Caption" property change.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing;
using FenreVan.Designer;
using System.Drawing.Design;
using HtmlAgilityPack;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace FenreVan.Project.Components
{
    [XmlRoot("div"), Serializable]
    public class CTRadioGroup : CTComponent
    {
        bool required;
        string requiredtext;
        /// <summary>
        /// The selection-change script and the names of the variables that receive the selected
        /// item's text and value; the setters of the two variable names stop them from being set to
        /// the same non-empty name.
        /// </summary>
        string onselectionchange, variabletext, variablevalue;
        private GroupDirection direction = GroupDirection.Vertical;
        private ObservableCollection<CTRadioButton> items;
        /// <summary>
        /// Names of variables set through hidden properties; like the others they are stored as XML
        /// attributes.
        /// </summary>
        string variableitemsvalue;
        string variableitemslabel;

        bool useLinked;

        public CTRadioGroup()
        {
            this.ToolboxCaption = "RadioGroup";
            this.ToolboxIcon = new Bitmap(Properties.Resources.radioboxgroup);
            this.ExplorerImageIndex = 13;
            this.CssClass += " " + GetType().Name;


            // The handler is attached to the collection created here; a collection assigned later
            // through the Items setter gets no handler from this class.
            Items = new ObservableCollection<CTRadioButton>();
            Items.CollectionChanged += Items_CollectionChanged;
        }

        /// <summary>
        /// Acts only on Add. Each added button with an empty Id gets an Id of the form
        /// "&lt;groupId&gt;_&lt;n&gt;", and the group Id as its ParentName. Its Name is set to its
        /// Id and its Val to the next free number. Buttons that arrive with an Id, such as those
        /// built in ParseHTML, are left unchanged. Remove, Reset from Clear and other actions do
        /// nothing.
        /// </summary>
        void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach(CTRadioButton cb in e.NewItems)
                    {
                        if(string.IsNullOrEmpty(cb.Id))
                        {
                            // The added button is already in Items when this runs, but its empty
                            // Id is skipped by the scan. Example: with group Id "rg1" and items
                            // "rg1_1" and "rg1_3", the new Id is "rg1_4".
                            int id = getNewItemId();
                            cb.Id = Id + "_"+id;
                            cb.ParentName = Id;
                            cb.Name = cb.Id;
                            cb.Val = getNewItemVal().ToString();
                        }
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:
                    break;
            }

        }

        /// <summary>
        /// Returns one more than the largest non-negative integer Val among the items. A Val that
        /// does not parse counts as 0, so it never raises the result. An empty group gives 1, and
        /// Vals "1", "5" and "x" give 6.
        /// </summary>
        int getNewItemVal()
        {
            int v = 0;
            foreach (CTRadioButton cb in this.Items)
            {
                int itemVal = -1;
                Int32.TryParse(cb.Val, out itemVal);
                if (itemVal > -1 && itemVal > v)
                {
                    v = itemVal;
                }
            }

            return v+1;
        }
        
        /// <summary>
        /// Only Ids that begin with the group's Id followed by "_" are counted. The result is the
        /// largest numeric suffix plus one, or 1 when none match.
        /// </summary>
        int getNewItemId()
        {
            int id = 0;
            foreach (CTRadioButton cb in this.Items)
            {
                if (string.IsNullOrEmpty(cb.Id) || !cb.Id.StartsWith(Id + "_"))
                {
                    continue;
                }

                int cbId = 0;

                // The suffix is the part of the Id after the group's Id and "_". A suffix that
                // does not parse counts as 0.
                Int32.TryParse(cb.Id.Substring(Id.Length + 1), out cbId);

                if(cbId > id)
                {
                    id = cbId;
                }
            }

            return id + 1;
        }

        /// <summary>
        /// The default-language caption is not stored on the component. It is read from and written
        /// to the project's translation store, keyed by Parent.Id and Id, so Parent and Project
        /// must be set. "Caption" is raised only when the store reports that the text changed.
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
                    OnPropertyChanged("Caption", "", "");
                }
            }
        }

        /// <summary>
        /// Uses the same key as DefaultLabel but the active language (null language argument).
        /// "Caption" is raised only when the store reports a change and the active language is the
        /// default language.
        /// </summary>
        [XmlIgnore, Category("\t\t\t\tComponent")]
        [DisplayName("Caption"), Description("The text associated with the component")]
        [Editor(typeof(MyExtendedTextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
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
                    OnPropertyChanged("Caption", "", "");
                }
            }
        }

        /// <summary>
        /// Left out of XML serialization; ParseHTML rebuilds the items from the component's Html.
        /// </summary>
        [XmlIgnore, Category("\t\t\tData")]
        [Description("The items of this component")]
        [Editor(typeof(MyGroupCollectionEditor), typeof(UITypeEditor))]
        public ObservableCollection<CTRadioButton> Items
        {
            get
            {
                return items;
            }
            set
            {
                items = value;
            }
        }


        /// <summary>
        /// Hidden from the property grid and stored as the "uselinked" attribute; nothing else in
        /// this class reads it.
        /// </summary>
        [XmlAttribute("uselinked"), Browsable(false)]
        public bool UseLinked
        {
            get
            {
                return useLinked;
            }
            set
            {
                useLinked = value;
                OnPropertyChanged("UseLinked", "", "");
            }
        }

        [XmlAttribute("direction"), Category("\t\t\t\tComponent"), Description("Determines the direction in which the items are displayed")]
        public GroupDirection Direction
        {
            get
            {
                return direction;
            }
            set
            {
                direction = value;
                OnPropertyChanged("Direction", "", "");
            }
        }
        [XmlIgnore, Category("\t\tActions"), DisplayName("Selection change"), Description("Event that occurs when the value of the selected item is changed"), Editor(typeof(MyScriptTextEditor), typeof(UITypeEditor))]
        public string OnSelectionchange
        {
            get
            {
                return onselectionchange;
            }
            set
            {
                onselectionchange = value;
                OnPropertyChanged("OnSelectionchange", "", "");
            }
        }

        /// <summary>
        /// CreateNewVariable may replace the name through the ref parameter before the comparison.
        /// A non-empty name equal to VariableValue shows a warning and keeps the old value. For
        /// example, with VariableValue "sel", setting "sel" here is refused, while null or empty is
        /// always accepted.
        /// </summary>
        [XmlAttribute("variabletext"), TypeConverter(typeof(StringVariableListConverter)), Category("\t\t\tData"), DisplayName("Selected Text"), Description("Variable that holds the text of the selected item")]
        public string VariableText
        {
            get
            {
                return variabletext;
            }
            set
            {
                CreateNewVariable(ref value, 0);
                if (value != variablevalue || string.IsNullOrEmpty(value))
                {
                    this.variabletext = value;
                    OnPropertyChanged("VariableText", "", "");
                }
                else
                {
                    MessageBox.Show("Cannot set same value as Selected Value", "Selected Variable", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        /// <summary>
        /// Mirror of VariableText: a non-empty name equal to VariableText is refused with a warning
        /// and the old value is kept.
        /// </summary>
        [XmlAttribute("variablevalue"), TypeConverter(typeof(SimpleVariableListConverter)), Category("\t\t\tData"), DisplayName("Selected Id"), Description("Variable that holds the id of the selected item")]
        public string VariableValue
        {
            get
            {
                return variablevalue;
            }
            set
            {
                CreateNewVariable(ref value, 0);
                if (value != variabletext || string.IsNullOrEmpty(value))
                {
                    this.variablevalue = value;
                    OnPropertyChanged("VariableValue", "", "");
                }
                else
                {
                    MessageBox.Show("Cannot set same value as Selected Text", "Selected Variable", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        /// <summary>
        /// Hidden from the grid; the name may be replaced by CreateNewVariable and is not checked
        /// against the other variables.
        /// </summary>
        [XmlAttribute("variableitemsvalue"), Browsable(false)]
        public string VariableItemsValue
        {
            get
            {
                return variableitemsvalue;
            }
            set
            {
                CreateNewVariable(ref value, 0);
                variableitemsvalue = value;
                OnPropertyChanged("VariableItemsValue", "", "");
            }
        }

        [XmlAttribute("variableitemslabel"), Browsable(false)]
        public string VariableItemsLabel
        {
            get
            {
                return variableitemslabel;
            }
            set
            {
                CreateNewVariable(ref value, 0);
                variableitemslabel = value;
                OnPropertyChanged("VariableItemsLabel", "", "");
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

        bool disable;
        [XmlAttribute("isdisabled"), Category("\t\t\t\tComponent"), Description("Indicates whether this component is disabled.")]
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


        #region markup methods

        /// <summary>
        /// Html must have a root div whose first child div is the caption, which is the shape
        /// GenerateHTML writes. If that path is missing, SelectSingleNode returns null. Setting
        /// DefaultLabel stores the caption in the translation store, not on the component.
        /// </summary>
        public override void ParseHTML()
        {

            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(Html);

            HtmlNode body = doc.DocumentNode.SelectSingleNode("/div/div[1]");
            DefaultLabel = body.InnerHtml;

            // Clear raises a Reset, which the collection handler ignores. The old buttons are then
            // replaced by those parsed from the markup.
            Items.Clear();
            foreach(HtmlNode node in doc.DocumentNode.SelectSingleNode("/div").ChildNodes)
            {
                // A substring match, so any class value containing "item" qualifies.
                if(node.GetAttributeValue("class","").Contains("item"))
                {
                    // Overwritten for each item, so the group keeps the last item's style.
                    // GenerateHTML then writes that single style onto every item wrapper.
                    MainElementStyle = System.Web.HttpUtility.HtmlDecode(node.GetAttributeValue("style", ""));
                    CTRadioButton it = new CTRadioButton();
                    // The button gets the group's Parent and its own markup and parses before it
                    // is added. The Add handler therefore sees whatever Id the markup gave it.
                    it.Parent = this.Parent;
                    it.Html = node.OuterHtml;
                    it.ParseHTML();
                    Items.Add(it);
                }
            }

            // Removing before adding keeps exactly one subscription when ParseHTML runs again,
            // because removing a handler that is not attached does nothing.
            this.Project.TranslationChanged -= Project_TranslationChanged;
            this.Project.TranslationChanged += Project_TranslationChanged;
        }

        /// <summary>
        /// Only translations for this screen and this component refresh the caption; null and other
        /// keys are ignored.
        /// </summary>
        public override void Project_TranslationChanged(object sender, CTTranslation translation)
        {
            if (translation != null && translation.Screen == Parent.Id && translation.Selector == Id)
            {
                OnPropertyChanged("Caption", "", "");
            }
        }

        /// <summary>
        /// Builds a root div holding a caption div, then one item div per button; two buttons give
        /// three children. The caption text is inserted without encoding, so markup in it becomes
        /// nodes, while the style is attribute-encoded.
        /// </summary>
        public override HtmlNode GenerateHTML()
        {
            

            
            HtmlNode div = HtmlNode.CreateNode("<div>");
            div.AppendChild(HtmlNode.CreateNode("<div class=\"caption\">" + DefaultLabel + "</div>"));

            foreach (CTRadioButton cbutton in Items)
            {
                HtmlNode itemNode = 
                    HtmlNode.CreateNode("<div class=\"item\" style=\"" + System.Web.HttpUtility.HtmlAttributeEncode(MainElementStyle) + "\"></div>");
                div.AppendChild(itemNode);

                // Only the children of the button's generated root are moved into the wrapper; the
                // button's own root element is dropped.
                foreach(HtmlNode node in cbutton.GenerateHTML().ChildNodes)
                {
                    itemNode.AppendChild(node);
                }
            }
            
            return div;
        }

        /// <summary>
        /// Shows the group wizard as a modal dialog centred on its parent. Returns true only when
        /// the dialog closes with OK, and disposes the dialog after reading the result.
        /// </summary>
        public override bool ShowWizard()
        {
            bool hasChanged = false;
            
            GroupWizardEx rbWiz = new GroupWizardEx(this);
            rbWiz.StartPosition = FormStartPosition.CenterParent;

            rbWiz.ShowDialog();
            if(rbWiz.DialogResult == DialogResult.OK)
            {
                hasChanged = true;
            }

            rbWiz.Dispose();

            return hasChanged;
            
        }


        #endregion
    }
}
