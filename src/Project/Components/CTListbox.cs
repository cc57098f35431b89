/*
 * Models a list box in the form designer: its settings and options are read from stored HTML by
 * ParseHTML and written back by GenerateHTML, with the XML attributes choosing which settings are
 * saved directly. The caption is not kept in a field. DefaultLabel and TranslatedLabel read and
 * write the project's translations, keyed by the parent screen's id and this component's id.
 * Options live in an observable collection whose handler gives each newly added option an id and a
 * numeric value, and drops the translations of removed options. Translation changes are relayed as
 * property changes only after ParseHTML has subscribed this component to the project's
 * TranslationChanged event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Collections.ObjectModel;

namespace FenreVan.Project.Components
{
    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute("div")]
    public class CTListbox : CTComponent
    {
        /// <summary>
        /// Row count of the list box, saved as the "selectsize" attribute and always written as the
        /// select's size attribute; it defaults to 1 and is not range-checked, so 0 or a negative
        /// number is written as is.
        /// </summary>
        int size = 1;

        #region Attributes
        private bool required = false;
        [System.Xml.Serialization.XmlAttribute("isrequired")]
        [Category("\t\t\t\tComponent")]
        [Description("Indicates whether this component is required.")]
        public bool Required
        {
            get { return required; }
            set { required = value; OnPropertyChanged("Required"); }
        }
        private string requiredtext;
        [System.Xml.Serialization.XmlAttribute("requiredtext")]
        [Category("\t\t\t\tComponent")]
        [Description("Text displayed on required alert.")]
        public string RequiredText
        {
            get { return requiredtext; }
            set { requiredtext = value; OnPropertyChanged("RequiredText"); }
        }
        private int tabindex = 0;
        private bool disable = false;
        private bool uselinked;
        private string onselectionchange;
        private string variabletext;
        private string variablevalue;
        /// <summary>
        /// Stays null until the constructor creates the collection and attaches its change handler.
        /// </summary>
        private ObservableCollection<CTOption> items = null;
        #endregion

        #region Properties
        [System.Xml.Serialization.XmlIgnore]
        [Category("\t\t\t\tComponent")]
        [Description("Indicates whether this component is disabled.")]
        public bool Disable { get { return disable; } set { disable = value; OnPropertyChanged("Disable"); } }

        [System.Xml.Serialization.XmlIgnore]
        [Category("\t\t\t\tComponent")]
        [Browsable(false)]
        public string DefaultLabel
        {
            get
            {
                // The caption is read from the project's translations for this screen and id, so
                // Parent and Project must be set first; a null Parent fails on Parent.Id.
                return Project.GetDefaultComponentTranslation(Parent.Id, Id);
            }
            set
            {
                // The change is raised as "Caption", the display name of TranslatedLabel, and only
                // when the project reports that the stored text changed.
                if (Project.SetDefaultComponentTranslation(Parent.Id, Id, value))
                {
                    OnPropertyChanged("Caption");
                }
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        [Category("\t\t\t\tComponent")]
        [Browsable(true)]
        [DisplayName("Caption")]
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
                    // Captions edited in a language other than the default still update the
                    // translation, but raise no "Caption" notification.
                    if (Project.ActiveLanguage == Project.DefaultLanguage)
                        OnPropertyChanged("Caption");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [Category("\t\t\t\tComponent")]
        [Description("Set tab order")]
        public int TabIndex { get { return tabindex; } set { tabindex = value; OnPropertyChanged("TabIndex"); } }
        [System.Xml.Serialization.XmlAttribute("selectsize")]
        [Category("\t\t\t\tComponent")]
        [Description("Determines the height of the listbox in number of items")]
        public int Size { get { return size; } set { size = value; OnPropertyChanged("Size"); } }
        /// <summary>
        /// Not saved as XML; ParseHTML rebuilds the items from the option elements in Html.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [Category("\t\t\tData")]
        [Editor(typeof(Designer.MyGroupCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("The items of this component")]
        [System.ComponentModel.ReadOnly(true)]
        public ObservableCollection<CTOption> Items
        {
            get { return items; }
            // Assigning a new collection here does not attach the handler the constructor adds, so
            // options added to that collection get no generated id or value.
            set { items = value; }
        }

        [System.Xml.Serialization.XmlAttribute("uselinked")]
        [Browsable(false)]
        public bool UseLinked { get { return uselinked; } set { uselinked = value; OnPropertyChanged("UseLinked"); } }




        [System.Xml.Serialization.XmlIgnore]
        [Editor(typeof(Designer.MyScriptTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("\t\tActions")]
        [DisplayName("Selection change")]
        [Description("Event that occurs when the value of the selected item is changed")]
        public string OnSelectionchange { get { return onselectionchange; } set { onselectionchange = value; OnPropertyChanged("OnSelectionchange"); } }
        [System.Xml.Serialization.XmlAttribute("variabletext")]
        [TypeConverter(typeof(StringVariableListConverter))]
        [Category("\t\t\tData")]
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
                // The value goes to CreateNewVariable by reference, and the possibly changed value
                // is what gets compared and stored.
                CreateNewVariable(ref value);
                // Selected Text and Selected Id may not name the same variable unless the name is
                // empty; for example, with VariableValue "x", setting "x" here shows the warning
                // and keeps the old text variable.
                if (value != variablevalue || string.IsNullOrEmpty(value))
                {
                    variabletext = value;
                    OnPropertyChanged("VariableText");
                }
                else
                    System.Windows.Forms.MessageBox.Show("Cannot set same value as Selected Value", "Selected Variable", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }
        [System.Xml.Serialization.XmlAttribute("variablevalue")]
        [TypeConverter(typeof(SimpleVariableListConverter))]
        [Category("\t\t\tData")]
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
                // Same rule as VariableText, checked the other way round; null or empty is always
                // accepted.
                if (value != variabletext || string.IsNullOrEmpty(value))
                {
                    variablevalue = value;
                    OnPropertyChanged("VariableValue");
                }
                else
                    System.Windows.Forms.MessageBox.Show("Cannot set same value as Selected Text", "Selected Variable", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        private string columns;
        [System.Xml.Serialization.XmlAttribute("columns")]
        [Editor(typeof(Designer.MyListboxColumnEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("\t\t\tData")]
        [DisplayName("Multiple columns")]
        [Description("Multiple columns shown in dropdown")]
        public string Columns
        {
            get { return columns; }
            set
            {
                columns = value;
                OnPropertyChanged("Columns");
            }
        }

        private string variableitemsvalue;
        [System.Xml.Serialization.XmlAttribute("variableitemsvalue")]
        [Browsable(false)]
        public string VariableItemsValue
        {
            get
            {
                return variableitemsvalue;
            }
            set
            {
                // Unlike Selected Text and Selected Id, the items variables are not checked
                // against any other variable.
                CreateNewVariable(ref value);

                variableitemsvalue = value;
                OnPropertyChanged("VariableItemsValue");

            }
        }
        private string variableitemslabel;
        [System.Xml.Serialization.XmlAttribute("variableitemslabel")]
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
                OnPropertyChanged("VariableItemsLabel");
            }
        }
        #endregion

        #region Construcor
        public CTListbox()
        {
            ToolboxCaption = "Listbox";
          ToolboxIcon = new Bitmap(Properties.Resources.dropdown);
            ExplorerImageIndex = 8;
            // Appends the runtime type name as a CSS class, e.g. " CTListbox" after any classes
            // the base set.
            CssClass += " " + this.GetType().Name;
            
            Items = new ObservableCollection<CTOption>();
            // ObservableCollection raises this after the change, so an added option is already in
            // Items when ids are computed; its empty Id keeps it out of getNewItemId's maximum.
            Items.CollectionChanged += (s, e) =>
            {
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                {
                    foreach (CTOption item in e.NewItems)
                    {
                        // Only options without an id get new values, so options parsed from HTML
                        // keep the id and value they carried. For list box "lb1" holding "lb1_1"
                        // and "lb1_3" with values "1" and "7", a new option becomes "lb1_4" with
                        // value "8".
                        if (string.IsNullOrEmpty(item.Id))
                        {
                            int id = getNewItemId();
                            item.Id = this.Id + "_" + id;
                            item.ParentName = this.Id;
                            item.Name = item.Id;
                            item.Val = getNewItemVal().ToString();

                        }
                    }
                }
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
                {
                    // Removes every project translation whose selector is the removed option's id
                    // on that option's parent screen; Clear raises a Reset instead of a Remove, so
                    // this code does not run for it.
                    foreach (CTComponent item in e.OldItems)
                    {
                        if (!string.IsNullOrEmpty(item.Id))
                        {
                            // An option without a parent has no screen id to match translations
                            // against, so it is skipped.
                            if (item.Parent == null)
                                continue;
                            // Iterates over a copy made by ToList, so removing from Translations
                            // does not change the sequence being enumerated.
                            foreach (var trans in FenreVan.Designer.MainForm.Current.ActiveProject.Translations.ToList())
                            {
                                if (trans.Selector == item.Id && trans.Screen == item.Parent.Id)
                                    FenreVan.Designer.MainForm.Current.ActiveProject.Translations.Remove(trans);
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Returns one more than the largest non-negative whole-number Val. For values "2", "abc"
        /// and "5" it returns 6; text that does not parse reads as 0 and never raises the maximum,
        /// and an empty list gives 1.
        /// </summary>
        private int getNewItemVal ()
        {
            int max = 0;
            foreach (CTOption option in this.Items)
            {
                int val = -1;
                int.TryParse(option.Val, out val);
                if (val > -1)
                {
                    if (val > max)
                        max = val;
                }
            }
            return max + 1;
        }
        /// <summary>
        /// Returns one more than the largest number after this id plus "_" in ids that start with
        /// it. An empty list gives 1.
        /// </summary>
        private int getNewItemId ()
        {
            int max = 0;
            foreach (CTOption option in this.Items)
            {
                if (option.Id != null)
                {
                    if (option.Id.StartsWith(this.Id + "_"))
                    {
                        int id = 0;
                        // The number is the rest of the id after this list box's id and "_", so
                        // an id that itself holds an underscore is read right too.
                        int.TryParse(option.Id.Substring(Id.Length + 1), out id);
                        // A suffix that is not a number parses as 0 and is ignored; "lb10_3" is
                        // not counted for "lb1" because it does not start with "lb1_".
                        if (id > max)
                            max = id;
                    }

                }
            }
            return max +1;
        }

        #endregion

        #region Methods
        public override void ParseHTML()
        {
            // The library's default flags treat option as an element with no content, so its text
            // would fall outside it. The entry is removed from this shared static table before
            // parsing so options keep their inner text.
            HtmlAgilityPack.HtmlNode.ElementsFlags.Remove("option");

            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(this.Html);

            // Expects Html shaped like GenerateHTML's output, a div holding a caption div and then
            // a select; another shape leaves node or select null and fails on use.
            HtmlAgilityPack.HtmlNode node = doc.DocumentNode.SelectSingleNode("/div/div[1]");
            DefaultLabel = node.InnerHtml;

            HtmlAgilityPack.HtmlNode select = doc.DocumentNode.SelectSingleNode("/div/select");
            string tabindex = select.GetAttributeValue("tabindex", "");
            // Convert.ToInt32 throws on a tabindex that is not a whole number.
            if (tabindex != "")
                TabIndex = Convert.ToInt32(tabindex);
            string disabled = select.GetAttributeValue("disabled", "");
            // Any non-empty disabled attribute sets Disable; a missing attribute leaves the
            // current value unchanged rather than clearing it.
            if (disabled != "")
                Disable = true;

            MainElementStyle = System.Web.HttpUtility.HtmlDecode(select.GetAttributeValue("style", ""));
            // Clear raises a Reset, which the collection handler ignores, so translations of the
            // old options stay in the project and parsed options with the same ids reuse them.
            Items.Clear();
            foreach (HtmlAgilityPack.HtmlNode item in select.ChildNodes)
            {
                if (item.NodeType == HtmlAgilityPack.HtmlNodeType.Element)
                {
                    CTOption option = new CTOption();
                    // The option takes this list box's screen as its parent before parsing, so its
                    // label translation is stored under the same screen.
                    option.Parent = this.Parent;
                    option.Html = item.OuterHtml;
                    option.ParseHTML();

                    // Added only after parsing, so an option whose HTML had an id keeps it, while
                    // one without an id gets a generated id from the collection handler.
                    Items.Add(option);

                }
                else if (item.NodeType == HtmlAgilityPack.HtmlNodeType.Text)
                {
                    // Text that still lands after an option element becomes that option's label,
                    // but only when the option has no label yet and the text is not empty.
                    if (Items.Count > 0 && Items.Last().DefaultLabel == "" && item.OuterHtml != "")
                    {
                        Items.Last().DefaultLabel = item.OuterHtml;
                    }
                }
            }
            // trigger this.Project_TranslationChanged
            this.Project.TranslationChanged -= Project_TranslationChanged;
            this.Project.TranslationChanged += Project_TranslationChanged;
        }

        public override void Project_TranslationChanged(object sender, CTTranslation translation)
        {
            // Only translations for this component's id on its parent screen are relayed, and they
            // are raised as "Caption".
            if (translation == null)
                return;
            if (translation.Screen != Parent.Id)
                return;
            if (translation.Selector != Id)
                return;

            this.OnPropertyChanged("Caption");
        }

        public override HtmlAgilityPack.HtmlNode GenerateHTML()
        {
            HtmlAgilityPack.HtmlNode div = HtmlAgilityPack.HtmlNode.CreateNode("<div>");

            // The caption is inserted as markup without encoding, matching ParseHTML, which reads
            // it back as InnerHtml.
            div.AppendChild(HtmlAgilityPack.HtmlNode.CreateNode("<div class=\"caption\">" + DefaultLabel + "</div>"));

            // A tab index of 0 or less writes no tabindex attribute; style is attribute-encoded
            // here and HTML-decoded again by ParseHTML.
            HtmlAgilityPack.HtmlNode select = HtmlAgilityPack.HtmlNode.CreateNode("<select " + (Disable ? "disabled=\"disabled\"" : "") + (TabIndex > 0 ? " tabindex=\"" + TabIndex + "\"" : "") + " size=\"" + Size + "\" style=\"" + System.Web.HttpUtility.HtmlAttributeEncode(MainElementStyle) + "\"></select>");
            div.AppendChild( select);

            foreach (var item in Items)
            {
                // Each option returns a wrapper div, and only its children, the option element
                // itself, are moved into the select.
                foreach (HtmlAgilityPack.HtmlNode option_node in item.GenerateHTML().ChildNodes) 
                {
                    select.AppendChild(option_node);
                }
            }

            return div;
        }

        public override bool ShowWizard()
        {
            bool wizarded = false;

            FenreVan.Designer.GroupWizardEx wizard = new FenreVan.Designer.GroupWizardEx(this);
            wizard.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            wizard.ShowDialog();
            // Returns true only when the wizard closes with OK; the dialog is disposed either way.
            if (wizard.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                wizarded = true;
            }
            wizard.Dispose();
            return wizarded;
        }

        #endregion
    }
}
