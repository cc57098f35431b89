namespace FenreVan.Project.Components
{
	using FenreVan.Designer;
	using System.ComponentModel;
	using System.Windows.Forms.Design;
	using HtmlAgilityPack;
	using System.Xml.Serialization;

    /// <summary>
    /// Datagrid column is a Component
    /// </summary>
    public class CTDatagridColumn : CTComponent
    {
        private string width;
        private int order;
        private string variablevalue;
        private string name;

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public CTDatagridColumn()
        {
            // Columns are created only inside a datagrid and never appear in the toolbox.
            ToolboxVisible = false;
            if (MainForm.Current != null)
            {
                // A new column takes the last selected screen as its parent, which supplies
                // Parent.Id for its translation keys.
                Parent = MainForm.Current.LastSelectedScreen;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Id and Name. We don't want the user to change this id
        /// </summary>
        [ReadOnly(true)]
        public new string Id
        {
            get { return base.Id; }
            set
            {
                base.Id = value;
                name = value;
            }
        }

        /// <summary>
        /// Anchor where to put the bubble popup tooltip
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string MyAnchor { get; set; }

        /// <summary>
        /// Anchor where to put the bubble
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string AtAnchor { get; set; }

        /// <summary>
        /// Ref Anchor of the pointer of the bubble
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string RefAnchor { get; set; }

        /// <summary>
        /// Gets or sets the Name of this component.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
            }
        }

        [XmlIgnore]
        [Category("				Component")]
        [Browsable(false)]
        public string DefaultLabel
        {
            // The label translation is keyed by screen id and column id, so both must be set
            // before it is read or written.
            get { return Project.GetDefaultComponentTranslation(Parent.Id, Id); }
            set
            { if (Project.SetDefaultComponentTranslation(Parent.Id, Id, value))
                { OnPropertyChanged("Label", "", ""); } }
        }

        [XmlIgnore]
        [Category("				Component")]
        [DisplayName("Label")]
        [Browsable(true)]
        [Description("The text associated with the component")]
        public string TranslatedLabel
        {
            get { return Project.GetComponentTranslation(Parent.Id, Id, null); }
            set
            {
                if (Project.SetComponentTranslation(Parent.Id, Id, value, null))
                {
                    // A "Label" change is raised only in the default language, because only the
                    // default text is written into the th cell.
                    if (Project.ActiveLanguage == Project.DefaultLanguage)
                    {
                        OnPropertyChanged("Label", "", "");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Width.
        /// </summary>
        [XmlIgnore]
        [Category("				Component")]
        [Description("Width of the column in pixels")]
        public string Width
        {
            get { return this.width; }
            set
            {
                this.width = value;
                OnPropertyChanged("Width", "", "");
            }
        }

        /// <summary>
        /// Variable linked to a value
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(VariableListConverter))]
        [Category("			Data")]
        [DisplayName("Column Values")]
        [Description("Variable linked to the column values")]
        public string VariableValue
        {
            get { return variablevalue; }
            set
            {
                CreateNewVariable(ref value);
                variablevalue = value;
                OnPropertyChanged("VariableValue", "", "");
            }
        }

        /// <summary>
        /// Gets or sets the Order.
        /// </summary>
        [XmlIgnore]
        public int Order
        {
            get { return this.order; }
            set
            {
                this.order = value;
                OnPropertyChanged("Order", "", "");
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Parse the Html to get the attributes of the component
        /// </summary>
        public override void ParseHTML()
        {
            HtmlDocument htmlDocument = new HtmlDocument();
            htmlDocument.LoadHtml(Html);

            // The column HTML must be a single top-level th, as produced by GenerateHTML.
            HtmlNode thNode = htmlDocument.DocumentNode.SelectSingleNode("/th");

            this.Width = thNode.GetAttributeValue("width", "");

            string orderAttribute = thNode.GetAttributeValue("data-order", "");

            // A missing or non-integer data-order leaves Order unchanged, which is 0 for a new
            // column.
            int orderValue;
            if (int.TryParse(orderAttribute, out orderValue))
            {
                Order = orderValue;
            }

            // Id is set before DefaultLabel because the label is stored under this id.
            Id = thNode.GetAttributeValue("id", "");
            MainElementStyle = System.Web.HttpUtility.HtmlDecode(thNode.GetAttributeValue("style", ""));

            VariableValue = thNode.GetAttributeValue("variablevalue", "");

            //DefaultLabel
            DefaultLabel = thNode.InnerHtml;

            //Refresh label on translation change
            Project.TranslationChanged -= Project_TranslationChanged;
            Project.TranslationChanged += Project_TranslationChanged;
        }

        /// <summary>
        /// Called when a translated caption changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="translation"></param>
        public override void Project_TranslationChanged(object sender, CTTranslation translation)
        {
            if (translation != null && translation.Screen == Parent.Id && translation.Selector == Id)
            {
                OnPropertyChanged("Label", "", "");
            }
        }

        /// <summary>
        /// Generates the Html of this component and return the first DivNode
        /// </summary>
        /// <returns></returns>
        public override HtmlNode GenerateHTML()
        {
            // The th is wrapped in a div because the datagrid takes the wrapper's child nodes.
            HtmlNode diweb = HtmlNode.CreateNode("<div>");
            // Attribute values are concatenated without escaping, so a quote in any of them
            // changes the markup.
            HtmlNode thnode = HtmlNode.CreateNode("<th variablevalue=\"" + this.VariableValue + "\" data-order=\"" + this.Order + "\" width=\"" + Width + "\" id=\"" + Id + "\" data-role=\"CTDatagridColumn\" style=\"" + System.Web.HttpUtility.HtmlAttributeEncode(MainElementStyle) + "\"></th>");
            thnode.InnerHtml = DefaultLabel == null ? "" : DefaultLabel;
            diweb.AppendChild(thnode);
            return diweb;
        }

        #endregion
    }
}
