/*
 * Models a designer hyperlink component and converts it to and from an a element in Html. Its text
 * lives in the project's translations, keyed by the parent's id and this Id, while Link, TabIndex
 * and the style stay on the component. ParseHTML reads href, style, tabindex and the inner HTML.
 * GenerateHTML writes them back and leaves the tab index out when it is not positive.
 */
namespace FenreVan.Project.Components
{
	using System;
	using FenreVan.Designer;
    using System.Windows.Forms;
    using HtmlAgilityPack;
    using System.Xml.Serialization;
	using System.Drawing;
	using System.Drawing.Design;
	using System.ComponentModel;

    /// <summary>
    /// Link is a component
    /// </summary>
    [Serializable]
    [XmlRoot("div")]
    public class CTLink : CTComponent
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CTLink()
        {
            ToolboxCaption = "Link";
            ToolboxIcon = new Bitmap(global::FenreVan.Properties.Resources.url);
            ExplorerImageIndex = 4;
            CssClass = CssClass + " " + GetType().Name;
        }

        #endregion

        #region Public Accessors

        [XmlIgnore]
        [Category("				Component")]
        [Browsable(false)]
        public string DefaultLabel
        {
            get { return Project.GetDefaultComponentTranslation(Parent.Id, Id); }
            // Announces a "Label" change only when the project call reports that the default text
            // was set.
            set { if (Project.SetDefaultComponentTranslation(Parent.Id, Id, value))
                { OnPropertyChanged("Label", "", ""); } }
        }

        [XmlIgnore]
        [Category("				Component")]
        [Browsable(true)]
        [DisplayName("Text")]
        [Description("The text associated with the component")]
        public string TranslatedLabel
        {
            get { return Project.GetComponentTranslation(Parent.Id, Id, null); }
            set
            {
                if (Project.SetComponentTranslation(Parent.Id, Id, value, null))
                {
                    // Only the default-language text is rendered by GenerateHTML, so edits in
                    // other languages raise no event.
                    if (Project.ActiveLanguage == Project.DefaultLanguage)
                    {
                        OnPropertyChanged("Label", "", "");
                    }
                }
            }
        }

        /// <summary>
        /// Not written as an XML attribute; its value is carried by the href of the generated HTML
        /// and restored from it by ParseHTML.
        /// </summary>
        [XmlIgnore]
        [Category("				Component")]
        [Description("Enter a screen id or an external page URL (has a prefix 'http,https,ftp').")]
        public string Link
        {
            get { return link; }
            set
            {
                link = value;
                OnPropertyChanged("Link", "", "");
            }
        }

        [XmlIgnore]
        [Editor(typeof(MyScriptTextEditor), typeof(UITypeEditor))]
        [Category("		Actions")]
        [Description("Event that occurs when the component is clicked")]
        [DisplayName("Click")]
        public string OnClick
        {
            get { return onclick; }
            set
            {
                onclick = value;
                OnPropertyChanged("OnClick", "", "");
            }
        }

        /// <summary>
        /// Likewise not in the XML; it round-trips through the tabindex attribute.
        /// </summary>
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

        private string link;
        private int tabindex;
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

            HtmlNode aNode = htmlDocument.DocumentNode.SelectSingleNode("/div/a");

            // Sets the default-language translation, which needs Parent to be set already.
            DefaultLabel = aNode.InnerHtml;
            // Writes the field directly, so parsing raises no "Link" change.
            link = aNode.GetAttributeValue("href", "");
            MainElementStyle = System.Web.HttpUtility.HtmlDecode(aNode.GetAttributeValue("style", ""));
            string tabindex = aNode.GetAttributeValue("tabindex", "");

            // An absent attribute leaves TabIndex unchanged; a non-numeric value makes
            // Convert.ToInt32 throw FormatException.
            if (tabindex != "")
            {
                TabIndex = Convert.ToInt32(tabindex);
            }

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
            // Only this link's own translation on its parent screen refreshes the label.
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
            // TabIndex 3 adds tabindex="3", while 0 or a negative value writes no attribute, which
            // ParseHTML then treats as absent; href and text go in unencoded and only the style is
            // encoded.
            diweb.AppendChild(HtmlNode.CreateNode("<a href=\"" + this.Link + "\" " + (this.TabIndex > 0 ? " tabindex=\"" + TabIndex + "\"" : "") + " style=\"" + System.Web.HttpUtility.HtmlAttributeEncode(MainElementStyle) + "\">" + DefaultLabel + "</a>"));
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
            PropertiesWizard wiz = new PropertiesWizard(this, new string[] { "TranslatedLabel", "Link" }) { StartPosition = FormStartPosition.CenterParent };
            // The wizard covers only TranslatedLabel and Link; no using block wraps it, so it is
            // disposed explicitly below.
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
