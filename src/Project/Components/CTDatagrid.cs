/*
 * Models a designer data grid whose columns are CTDatagridColumn children, and converts it to and
 * from the HTML kept in Html. ParseHTML reads a caption div and the table header row, then
 * rebuilds Columns by giving each header cell's outer HTML to a new column's ParseHTML.
 * GenerateHTML writes the same layout back, with columns sorted by Order and an empty tbody. The
 * caption is not held in a field but in the project's translations, keyed by the parent's id and
 * this component's id. A collection-changed handler numbers added columns that have no id and
 * drops the translations of removed columns.
 */
namespace FenreVan.Project.Components
{
	using System;
	using System.Linq;
	using FenreVan.Designer;
	using System.Collections.ObjectModel;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using System.Drawing;
	using System.ComponentModel;
	using System.Drawing.Design;
	using HtmlAgilityPack;
	using System.Collections.Generic;

	/// <summary>
	/// Datagrid is a Component
	/// </summary>
	[Serializable]
	[XmlRoot("div")]
    public class CTDatagrid : CTComponent
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CTDatagrid()
        {
            ToolboxCaption = "DataGrid";
            ToolboxIcon = new Bitmap(global::FenreVan.Properties.Resources.datagrid);
            // Appends the runtime type name to the inherited class list, so a grid gets
            // "CTDatagrid" as an extra CSS class.
            CssClass = CssClass + " " + this.GetType().Name;
            ToolboxCategory = ToolboxType.composed;
            ToolboxVisible = true;
            ExplorerImageIndex = 16;
            // The collection has to exist before the handler is attached on the next line; column
            // id numbering and translation cleanup depend on that subscription.
            Columns = new ObservableCollection<CTDatagridColumn>();

            Columns.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Columns_CollectionChanged);
        }

        #endregion

        #region Public Accessors

        [XmlIgnore]
        [System.ComponentModel.Category("				Component")]
        [System.ComponentModel.Browsable(false)]
        public string DefaultLabel
        {
            // Reads the default-language text from the project translations, using the parent's id
            // as the screen and Id as the selector, so Parent must be set before this is read or
            // written.
            get { return Project.GetDefaultComponentTranslation(Parent.Id, Id); }
            // Raises the "Caption" change, matching the display name used in the grid, only when
            // the project call returns true.
            set { if (Project.SetDefaultComponentTranslation(Parent.Id, Id, value))
                { OnPropertyChanged("Caption", "", ""); }}
        }

        [XmlIgnore]
        [System.ComponentModel.Category("				Component")]
        [System.ComponentModel.DisplayName("Caption")]
        [System.ComponentModel.Browsable(true)]
        [Description("The text associated with the component")]
        public string TranslatedLabel
        {
            // Passes null as the last argument; the text returned here is what the property grid
            // shows under the display name Caption.
            get { return Project.GetComponentTranslation(Parent.Id, Id, null); }
            set
            {
                if (Project.SetComponentTranslation(Parent.Id, Id, value, null))
                {
                    // The designer surface renders DefaultLabel (see GenerateHTML), so a change is
                    // announced only while the active language is the default one.
                    if (Project.ActiveLanguage == Project.DefaultLanguage)
                    {
                        OnPropertyChanged("Caption", "", "");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Columns
        /// </summary>
        [XmlIgnore]
        [Editor(typeof(MyDatagridEditor), typeof(UITypeEditor))]
        [Category("			Data")]
        [Description("The columns in the datagrid")]
        public ObservableCollection<CTDatagridColumn> Columns
        {
            get { return columns; }
            set
            {
                // Assigning a new collection does not subscribe Columns_CollectionChanged to it;
                // only the collection created in the constructor carries that handler.
                columns = value;
            }
        }

        private ObservableCollection<CTDatagridColumn> columns;

        /// <summary>
        /// Gets or sets the Disable.
        /// </summary>
        [XmlAttribute("isdisabled")]
        [Category("				Component")]
        [Description("Indicates whether this component is disabled.")]
        public bool Disable
        {
            get { return disable; }
            set
            {
                disable = value;
                OnPropertyChanged("Disable", "", "");
            }
        }

        private bool disable;

        /// <summary>
        /// Selection change event handler. Can only contain javascript.
        /// </summary>
        [XmlIgnore]
        [Editor(typeof(MyScriptTextEditor), typeof(UITypeEditor))]
        [Category("		Actions")]
        [DisplayName("Selection change")]
        [Description("Event that occurs when the value of the selected item is changed")]
        public string OnSelectionchange
        {
            get { return onselectionchange; }
            set
            {
                onselectionchange = value;
                OnPropertyChanged("OnSelectionchange", "", "");
            }
        }

        private string onselectionchange;

        /// <summary>
        /// Gets or sets a value indicating whether MultiSelect.
        /// </summary>
        [XmlAttribute("multiselect")]
        [Category("				Component")]
        [Browsable(false)]
        [Description("Indicates whether you can select multiple items")]
        public bool MultiSelect
        {
            get { return multiselect; }
            set
            {
                multiselect = value;
                OnPropertyChanged("MultiSelect", "", "");
            }
        }

        private bool multiselect;

        /// <summary>
        /// Variable linked to a value
        /// </summary>
        [XmlAttribute("variablevalue")]
        [TypeConverter(typeof(VariableListConverter))]
        [Category("			Data")]
        [DisplayName("Selected Id")]
        [Description("Variable that holds the id of the selected item")]
        public string VariableValue
        {
            get { return variablevalue; }
            set
            {
                // The value is passed by ref, so the stored variable name is whatever
                // CreateNewVariable leaves in it.
                CreateNewVariable(ref value);
                variablevalue = value;
                OnPropertyChanged("VariableValue", "", "");
            }
        }

        private string variablevalue;

        /// <summary>
        /// Variable linked to a index
        /// </summary>
        [XmlAttribute("variableid")]
        [TypeConverter(typeof(VariableListConverter))]
        [Browsable(false)]
        public string VariableId
        {
            get { return variableid; }
            set
            {
                // Uses the same ref pattern as VariableValue; the property is hidden from the
                // property grid but is still written as the "variableid" XML attribute.
                CreateNewVariable(ref value);
                variableid = value;
                OnPropertyChanged("VariableId", "", "");
            }
        }

        private string variableid;

        /// <summary>
        /// Gets or sets a value indicating whether Required.
        /// </summary>
        [XmlAttribute("isrequired")]
        [Category("				Component")]
        [Description("Indicates whether this component is required.")]
        public bool Required
        {
            get { return required; }
            set
            {
                required = value;
                OnPropertyChanged("Required", "", "");
            }
        }

        private bool required;

        #endregion

        #region Public Methods

        /// <summary>
        /// Parse the HTML to get the properties from it
        /// </summary>
        public override void ParseHTML()
        {
            HtmlAgilityPack.HtmlDocument htmlDocument = new HtmlAgilityPack.HtmlDocument();

            // Html is expected in the shape GenerateHTML produces: an outer div holding a caption
            // div followed by a div that wraps the table.
            htmlDocument.LoadHtml(Html);

            //get the label
            HtmlNode labelnode = htmlDocument.DocumentNode.SelectSingleNode("/div/div[1]");
            // SelectSingleNode returns null when the path is absent, so Html without a caption div
            // makes this line throw.
            DefaultLabel = labelnode.InnerHtml;

            //Loop trough datagrid headers and add it to the colomn of this datagrid
            HtmlNode datagridheader = htmlDocument.DocumentNode.SelectSingleNode("/div/div[2]/table/thead/tr");

            // ObservableCollection.Clear raises a Reset action rather than Remove, so clearing
            // here does not delete the translations of the old columns.
            Columns.Clear();
            foreach (HtmlNode hn in datagridheader.ChildNodes)
            {
                // This runs once per header cell, so after the loop MainElementStyle holds the
                // decoded style of the last cell; with no cells it keeps its earlier value.
                MainElementStyle = System.Web.HttpUtility.HtmlDecode(hn.GetAttributeValue("style", ""));

                //add column
                CTDatagridColumn item = new CTDatagridColumn();
                // Parent is set before ParseHTML because the column's DefaultLabel setter keys its
                // translation by Parent.Id.
                item.Parent = Parent;
                item.Html = hn.OuterHtml;
                // ParseHTML copies the th id into item.Id before Add, so the handler keeps that
                // id; only a cell with an empty id attribute gets a newly numbered one.
                item.ParseHTML();
                Columns.Add(item);
            }

            //Refresh label on translation change
            Project.TranslationChanged -= Project_TranslationChanged;
            // Removing before adding keeps a single subscription when ParseHTML runs more than
            // once on the same instance.
            Project.TranslationChanged += Project_TranslationChanged;
        }

        /// <summary>
        /// Called when a translated caption changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="translation"></param>
        public override void Project_TranslationChanged(object sender, CTTranslation translation)
        {
            // Only a translation whose screen is the parent's id and whose selector is this Id
            // triggers a refresh; null and other components' translations are ignored.
            if (translation != null && translation.Screen == Parent.Id && translation.Selector == Id)
            {
                OnPropertyChanged("Caption", "", "");
            }
        }

        /// <summary>
        /// Generates the Html of this component and return the first DivNode
        /// </summary>
        /// <returns></returns>
        public override HtmlNode GenerateHTML()
        {
            HtmlNode diweb = HtmlNode.CreateNode("<div>");

            // DefaultLabel is inserted unencoded, so markup in the caption becomes child nodes,
            // which ParseHTML reads back through InnerHtml.
            diweb.AppendChild(HtmlNode.CreateNode("<div class=\"caption\">" + DefaultLabel + "</div>"));

            HtmlNode tablecontainer = HtmlNode.CreateNode("<div class=\"tableContainer\"></div>");
            diweb.AppendChild(tablecontainer);

            HtmlNode table = HtmlNode.CreateNode("<table cellspacing=\"0\" cellpadding=\"0\" class=\"scrollTable\"></table>");

            tablecontainer.AppendChild(table);

            HtmlNode tablethead = HtmlNode.CreateNode("<thead class=\"fixedHeader\"></thead>");

            table.AppendChild(tablethead);

            HtmlNode tablethr = HtmlNode.CreateNode("<tr></tr>");

            tablethead.AppendChild(tablethr);

            //Sort To column.Order
            List<CTDatagridColumn> sortedColumns = Columns.OrderBy(col => col.Order).ToList();

            // OrderBy is a stable sort, so columns with equal Order keep their collection order;
            // Orders 2, 0, 2 come out as the second column, then the first, then the third.
            foreach (CTDatagridColumn column in sortedColumns)
            {
                // Each column returns a wrapper div; only its children, the th element, are moved
                // into the header row.
                foreach (HtmlNode node in column.GenerateHTML().ChildNodes)
                {
                    tablethr.AppendChild(node);
                }
            }

            // The body is written empty, and ParseHTML never reads it.
            HtmlNode tablebody = HtmlNode.CreateNode("<tbody class=\"scrollContent\"></tbody>");

            table.AppendChild(tablebody);

            return diweb;
        }

        /// <summary>
        /// Show the wizard of this component.
        /// </summary>
        /// <returns>True if the properties changed</returns>
        public override bool ShowWizard()
        {
            bool property_changed = false;

            using (DatagridWizard datagridWizard = new DatagridWizard(this))
            {
                datagridWizard.StartPosition = FormStartPosition.CenterParent;
                // ShowDialog blocks until the wizard closes; the using block disposes the form
                // afterwards.
                datagridWizard.ShowDialog();

                // Only an OK result counts as a change; any other way of closing returns false.
                if (datagridWizard.DialogResult == DialogResult.OK)
                {
                    property_changed = true;
                }
            }
            return property_changed;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Returns one more than the largest numeric suffix among column ids of the form Id + "_" +
        /// number. For Id "grid1" with columns "grid1_1", "grid1_3" and "col", it returns 4; with
        /// no matching ids it returns 1, and a non-numeric suffix counts as 0 because TryParse
        /// fails.
        /// </summary>
        private int getNewItemId()
        {
            int id = 0;
            foreach (CTDatagridColumn c in Columns)
            {
                if (!string.IsNullOrEmpty(c.Id) && c.Id.StartsWith(Id + "_"))
                {
                    int idonly = 0;
                    int.TryParse(c.Id.Substring(Id.Length + 1), out idonly);
                    if (idonly > id)
                    {
                        id = idonly;
                    }
                }
            }
            return id + 1;
        }

        private void Columns_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            //Set id if new item has been added
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                // CollectionChanged fires after insertion, so the new item is already in Columns
                // while getNewItemId runs, but its empty id is skipped there.
                foreach (CTDatagridColumn item in e.NewItems)
                {
                    if (string.IsNullOrEmpty(item.Id))
                    {
                        int id = getNewItemId();
                        // For example, a grid "grid1" holding only "grid1_1" names the added
                        // column "grid1_2".
                        item.Id = this.Id + "_" + id;
                    }
                }
            }

            //A removed component is tracked by the explorer tree into UndoRedoPool
            //Here we only remove the translations
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                // Removed items are read through the base CTComponent type, which is all that is
                // needed for their id and parent.
                foreach (CTComponent component in e.OldItems)
                {
                    // Columns without an id or a parent are skipped, because no translation can be
                    // keyed to them.
                    if (!string.IsNullOrEmpty(component.Id) && component.Parent != null)
                    {
                        // Iterates a ToList copy so that entries can be removed from Translations
                        // during the loop; this goes through the main form's active project rather
                        // than Project.
                        foreach (var translation in MainForm.Current.ActiveProject.Translations.ToList())
                        {
                            if (translation.Selector == component.Id && translation.Screen == component.Parent.Id)
                            {
                                MainForm.Current.ActiveProject.Translations.Remove(translation);
                            }
                        }
                    }
                }
            }
        }
        #endregion

	}
}
