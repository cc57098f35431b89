/*
 * Models a designer label component and converts it to and from a label element in Html. The text
 * is not held in a field but in the project's translations, keyed by the parent's id and this Id,
 * and it is written back from the default-language text. ParseHTML also subscribes to
 * TranslationChanged, so the designer refreshes when this label's translation changes.
 */
namespace FenreVan.Project.Components
{
	using System;
	using FenreVan.Designer;
    using System.Windows.Forms;
    using HtmlAgilityPack;
    using System.Xml.Serialization;
	using System.Drawing;
	using System.ComponentModel;
	using System.Drawing.Design;

    /// <summary>
    /// Label is a component
    /// </summary>
    [Serializable]
    [XmlRoot("div")]
    public class CTLabel : CTComponent
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CTLabel()
        {
            ToolboxCaption = "Label";
            ToolboxIcon = new Bitmap(global::FenreVan.Properties.Resources.label);
            ExplorerImageIndex = 11;
            // Adds the type name "CTLabel" to the inherited CSS classes.
            CssClass = CssClass + " " + GetType().Name;
        }

        #endregion

        #region Public Accessors

        [XmlIgnore]
        [Category("				Component")]
        [Browsable(false)]
        public string DefaultLabel
        {
            // Requires Parent to be set, because its id is the screen key of the translation.
            get { return Project.GetDefaultComponentTranslation(Parent.Id, Id); }
            set { if (Project.SetDefaultComponentTranslation(Parent.Id, Id, value))
                { OnPropertyChanged("Label", "", ""); } }
        }

        [XmlIgnore]
        [Category("				Component")]
        [Browsable(true)]
        [Editor(typeof(MyExtendedTextEditor), typeof(UITypeEditor))]
        [DisplayName("Text")]
        [Description("The text associated with the component")]
        public string TranslatedLabel
        {
            get { return Project.GetComponentTranslation(Parent.Id, Id, null); }
            set
            {
                if (Project.SetComponentTranslation(Parent.Id, Id, value, null))
                {
                    // GenerateHTML renders only the default-language text, so edits in other
                    // languages change nothing on the surface and raise no event.
                    if (Project.ActiveLanguage == Project.DefaultLanguage)
                    {
                        OnPropertyChanged("Label", "", "");
                    }
                }
            }
        }

        [XmlIgnore]
        [Editor(typeof(MyScriptTextEditor), typeof(UITypeEditor))]
        [Category("		Actions")]
        [DisplayName("Click")]
        [Description("Event that occurs when the component is clicked")]
        public string OnClick
        {
            get { return onclick; }
            set
            {
                onclick = value;
                OnPropertyChanged("OnClick", "", "");
            }
        }

        private string onclick;
        #endregion

        #region Methods

        /// <summary>
        /// Parse the Html to get the attributes of the component
        /// </summary>
        public override void ParseHTML()
        {
            HtmlAgilityPack.HtmlDocument htmlDocument = new HtmlAgilityPack.HtmlDocument();

            htmlDocument.LoadHtml(Html);

            // Expects the outer div and label produced by GenerateHTML; without a label element
            // the node is null and reading its InnerHtml throws.
            HtmlNode labelNode = htmlDocument.DocumentNode.SelectSingleNode("/div/label");

            //Set the label
            DefaultLabel = labelNode.InnerHtml;

            // The style is stored decoded, and GenerateHTML encodes it again, so the text
            // round-trips.
            MainElementStyle = System.Web.HttpUtility.HtmlDecode(labelNode.GetAttributeValue("style", ""));

            //Refresh label on translation change
            Project.TranslationChanged -= Project_TranslationChanged;
            // Removing first keeps a single subscription from this instance when parsing is
            // repeated.
            Project.TranslationChanged += Project_TranslationChanged;
        }

        /// <summary>
        /// Called when a translated caption changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="translation"></param>
        public override void Project_TranslationChanged(object sender, CTTranslation translation)
        {
            // Null translations and those of other components are ignored.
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
            HtmlNode diweb = HtmlNode.CreateNode("<div>");
            // The label text is inserted as raw HTML and only the style is encoded, so markup in
            // the text survives as child nodes.
            diweb.AppendChild(HtmlNode.CreateNode("<label style=\"" + System.Web.HttpUtility.HtmlAttributeEncode(MainElementStyle) + "\">" + DefaultLabel + "</label>"));
            return diweb;
        }

        /// <summary>
        /// Show the wizard of this component.
        /// </summary>
        /// <returns>True if the properties changed</returns>
        public override bool ShowWizard()
        {
            bool property_changed = false;
            //Generate the array of properties to watch on the wizard
            PropertiesWizard wiz = new PropertiesWizard(this, new string[] { "TranslatedLabel" }) { StartPosition = FormStartPosition.CenterParent };
            // The wizard is limited to the TranslatedLabel property; no using block wraps it, so
            // it is disposed explicitly below.
            wiz.ShowDialog();

            // Any result other than OK reports no change.
            if (wiz.DialogResult == DialogResult.OK)
            {
                property_changed = true;
            }
            wiz.Dispose();

            return property_changed;
        }
        #endregion
	}
}
