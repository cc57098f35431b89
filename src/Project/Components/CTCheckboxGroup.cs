/*
 * Represents a captioned group of CTCheckBox items, plus settings that name the variables for the
 * selected text and the selected id. GenerateHTML emits a caption div and then one "item" div per
 * CTCheckBox, holding that item's input and label. ParseHTML rebuilds the caption and the Items
 * collection from the same layout by handing each item div to a new CTCheckBox. A
 * collection-changed handler gives items added without an id an id and a value derived from the
 * group's own Id. Properties marked XmlAttribute are serialized by XmlSerializer, while the
 * caption and items are rebuilt from the markup.
 */
using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Collections.ObjectModel;

using FenreVan.Designer;
using System.Collections.Specialized;
using HtmlAgilityPack;

namespace FenreVan.Project.Components
{
    [Serializable]
    [XmlRoot("div")]
    public class CTCheckboxGroup : CTComponent
    {
        private GroupDirection direction = GroupDirection.Vertical;
        private bool required = false;
        private string requiredtext;
        private string onselectionchange;
        private string variabletext;
        private string variablevalue;
        /// <summary>
        /// Created and observed in the constructor; Items_CollectionChanged numbers the items added
        /// to it.
        /// </summary>
        private ObservableCollection<CTCheckBox> items;
        private string variableitemsvalue;
        private string variableitemslabel;
        private bool uselinked = false;
        private bool disable = false;

        [XmlIgnore]
        [Category("				Component")]
        [Browsable(false)]
        public string DefaultLabel
        {
            get
            {
                return Project.GetDefaultComponentTranslation(Parent.Id, Id);
            }
            set
            {
                // The group caption uses the same translation key scheme as its items, but raises
                // "Caption" instead of "Label".
                if (Project.SetDefaultComponentTranslation(Parent.Id, Id, value))                
                    OnPropertyChanged("Caption", "", "");
            }
        }
        [XmlIgnore]
        [Category("				Component")]
        [Browsable(true)]
        [DisplayName("Caption")]
        [Description("The text associated with the component")]
        [Editor(typeof(MyExtendedTextEditor), typeof(UITypeEditor))]
        public string TranslatedLabel
        {
            get
            {
                return Project.GetComponentTranslation(Parent.Id, Id);
            }
            set
            {
                // Caption is raised only when the setter returns true and the active language is
                // the default one.
                if (Project.SetComponentTranslation(Parent.Id, Id, value))
                    if (Project.ActiveLanguage == Project.DefaultLanguage)
                        OnPropertyChanged("Caption", "", "");
            }
        }
        [XmlIgnore]
        [Category("			Data")]
        [Editor(typeof(MyGroupCollectionEditor), typeof(UITypeEditor))]
        [Description("The items of this component")]
        public ObservableCollection<CTCheckBox> Items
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
        [XmlAttribute("uselinked")]
        [Browsable(false)]
        public bool UseLinked
        {
            get { return uselinked; }
            set
            {
                uselinked = value;
                OnPropertyChanged("UseLinked", "", "");
            }
        }
        [XmlAttribute("direction")]
        [Category("				Component")]
        [Description("Determines the direction in which the items are displayed")]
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
        [XmlIgnore]
        [Editor(typeof(MyScriptTextEditor), typeof(UITypeEditor))]
        [Category("		Actions")]
        [DisplayName("Selection change")]
        [Description("Event that occurs when the value of the selected item is changed")]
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
        [XmlAttribute("variabletext")]
        [TypeConverter(typeof(VariableListConverter))]
        [Category("			Data")]
        [DisplayName("Selected Text")]
        [Description("Variable that holds the text of the selected item")]
        public string VariableText
        {
            get
            {
                return variabletext;
            }

            set
            {
                // value is passed by ref, so the comparison below uses whatever CreateNewVariable
                // leaves in it.
                CreateNewVariable(ref value);
                // A non-empty name equal to VariableValue is refused with a warning and the old
                // name is kept; null or empty is always accepted. For example, with VariableValue
                // "sel", setting "sel" here shows the message and VariableText stays as it was.
                if (value != variablevalue || string.IsNullOrEmpty(value))
                {
                    variabletext = value;
                    OnPropertyChanged("VariableText", "", "");
                }
                else
                {
                    MessageBox.Show("Cannot set same value as Selected Value", "Selected Variable", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }
        [XmlAttribute("variablevalue")]
        [TypeConverter(typeof(VariableListConverter))]
        [Category("			Data")]
        [DisplayName("Selected Id")]
        [Description("Variable that holds the id of the selected item")]
        public string VariableValue
        {
            get
            {
                return variablevalue;
            }

            set
            {
                CreateNewVariable(ref value);
                // Mirrors VariableText: the same non-empty name cannot be used for both the
                // selected id and the selected text.
                if (value != variabletext || string.IsNullOrEmpty(value))
                {
                    variablevalue = value;
                    OnPropertyChanged("VariableValue", "", "");
                }
                else
                {
                    MessageBox.Show("Cannot set same value as Selected Text", "Selected Variable", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }
        [XmlAttribute("variableitemsvalue")]
        [Browsable(false)]
        public string VariableItemsValue
        {
            get
            {
                return variableitemsvalue;
            }

            set
            {
                // Unlike the selected-text and selected-id variables, the item variables get no
                // check against each other.
                CreateNewVariable(ref value);
                variableitemsvalue = value;
                OnPropertyChanged("VariableItemsValue", "", "");
            }
        }
        [XmlAttribute("variableitemslabel")]
        [Browsable(false)]
        public string VariableItemsLabel
        {
            get
            {
                return variableitemslabel;
            }

            set
            {
                CreateNewVariable(ref value);
                variableitemslabel = value;
                OnPropertyChanged("VariableItemsLabel", "", "");
            }
        }
        [XmlAttribute("isrequired")]
        [Category("				Component")]
        [Description("Indicates whether this component is required.")]
        public bool Required
        {
            get
            { return required; }
            set
            {
                required = value;
                OnPropertyChanged("Required", "", "");
            }
        }
        [XmlAttribute("requiredtext")]
        [Category("				Component")]
        [Description("Text displayed on required alert.")]
        public string RequiredText
        {
            get
            { return requiredtext; }
            set
            {
                requiredtext = value;
                OnPropertyChanged("RequiredText", "", "");
            }
        }
        [XmlAttribute("isdisabled")]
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

        public CTCheckboxGroup()
            : base()
        {
            ToolboxCaption = "CheckboxGroup";
            ToolboxIcon = new Bitmap(global::FenreVan.Properties.Resources.checkboxgroup);
            ExplorerImageIndex = 7;
            CssClass = CssClass + " " + this.GetType().Name;
            // The collection is created and observed here, so later additions, including those
            // from ParseHTML, pass through the handler.
            Items = new ObservableCollection<CTCheckBox>();
            Items.CollectionChanged += Items_CollectionChanged;


        }

        void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add is handled, so Clear and removals leave the remaining items' ids and values
            // as they are.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (CTCheckBox cb in e.NewItems)
                {
                    // Items that already carry an Id, such as those parsed from markup, keep their
                    // id, name and value.
                    if (string.IsNullOrEmpty(cb.Id))
                    {
                        // The new item is already in Items when this event fires, but its empty Id
                        // makes getNewItemId skip it.
                        int newItemId = getNewItemId();
                        cb.Id = this.Id + "_" + newItemId;
                        cb.ParentName = this.Id;
                        cb.Name = cb.Id;
                        // The value is one above the highest numeric Val in the group; for
                        // example, existing values "1" and "2" give "3".
                        cb.Val = getNewItemVal().ToString();
                    }
                }
            }
        }

        private int getNewItemVal()
        {
            // Int32.TryParse leaves 0 for an empty or non-numeric Val, so such values never raise
            // max. For example, "2", "7" and "abc" give 8, and an empty group gives 1.
            int max = 0;

            foreach (CTCheckBox cb in Items)
            {
                int val = -1;
                Int32.TryParse(cb.Val, out val);
                if (val > -1 && val > max)
                    max = val;
            }
            return max + 1;
        }
        /// <summary>
        /// Only ids prefixed with this group's id count. The number is read from the rest of the id
        /// after that prefix, so a group id that itself contains '_' is read right too.
        /// </summary>
        private int getNewItemId()
        {
            // For example, with group id "grp" and items "grp_2", "grp_5", "other_9" and "grp_x",
            // max ends at 5 and the new item becomes "grp_6".
            int max = 0;

            foreach (CTCheckBox cb in Items)
            {
                if (!string.IsNullOrEmpty(cb.Id))
                {
                    if (cb.Id.StartsWith(this.Id + "_"))
                    {
                        int id = 0;
                        Int32.TryParse(cb.Id.Substring(this.Id.Length + 1), out id);
                        if (id > max)
                            max = id;
                    }
                }
            }
            return max + 1;
        }

        public override void ParseHTML()
        {
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(this.Html);

            // The first child div is the caption, because GenerateHTML always writes it before the
            // item divs.
            HtmlNode txt = doc.DocumentNode.SelectSingleNode("/div/div[1]");
            this.DefaultLabel = txt.InnerHtml;

            // Clearing first keeps a repeated parse from duplicating items.
            Items.Clear();
            foreach (HtmlNode checkboxItem_div in doc.DocumentNode.SelectSingleNode("/div").ChildNodes)
            {
                // Item divs are found by a class containing "item", which the caption's class
                // "caption" does not match.
                if (checkboxItem_div.GetAttributeValue("class","").Contains("item"))
                {
                    // The group style is read from each item div in turn, so the last one wins;
                    // GenerateHTML then writes that single style onto every item div.
                    this.MainElementStyle = System.Web.HttpUtility.HtmlDecode(checkboxItem_div.GetAttributeValue("style", ""));
                    CTCheckBox cb = new CTCheckBox();

                    // Parent must be set before cb.ParseHTML, because the item's DefaultLabel
                    // setter keys its translation on Parent.Id.
                    cb.Parent = Parent;
                    // The item div's OuterHtml has a div at its root, so CTCheckBox's /div/input
                    // and /div/label paths match.
                    cb.Html = checkboxItem_div.OuterHtml;
                    cb.ParseHTML();

                    // The item is added only after it is parsed, so the handler sees the parsed Id
                    // and leaves it alone.
                    Items.Add(cb);
                }
            }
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
            OnPropertyChanged("Caption", "", "");
        }

        public override HtmlAgilityPack.HtmlNode GenerateHTML()
        {
            HtmlAgilityPack.HtmlNode node = HtmlNode.CreateNode("<div>");
            // The caption is written raw, matching ParseHTML, which reads it back through
            // InnerHtml.
            node.AppendChild(HtmlNode.CreateNode("<div class=\"caption\">" + DefaultLabel + "</div>"));
            foreach (CTCheckBox itm in Items)
            {
                HtmlAgilityPack.HtmlNode div = HtmlNode.CreateNode("<div class=\"item\" style=\""+System.Web.HttpUtility.HtmlAttributeEncode(this.MainElementStyle)+"\"></div>");
                node.AppendChild(div);
                
                // The item's own wrapper div is dropped and its input and label are moved into the
                // item div, which yields the div-input-label shape that CTCheckBox.ParseHTML
                // reads.
                foreach (HtmlAgilityPack.HtmlNode chNode in itm.GenerateHTML().ChildNodes)
                {
                    div.AppendChild(chNode);
                }
            }
            return node;
        }
        public override bool ShowWizard()
        {
            bool result = false;
            // Returns true only when GroupWizardEx closes with OK; the dialog is disposed in both
            // cases.
            GroupWizardEx wizard = new GroupWizardEx(this);
            wizard.StartPosition = FormStartPosition.CenterParent;
            wizard.ShowDialog();
            if (wizard.DialogResult == System.Windows.Forms.DialogResult.OK)
                result = true;
            wizard.Dispose();
            return result;
        }
    }
}
