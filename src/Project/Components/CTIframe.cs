namespace FenreVan.Project.Components
{
	using System;
	using FenreVan.Designer;
    using System.Windows.Forms;
    using HtmlAgilityPack;
    using System.Xml.Serialization;
	using System.Drawing;
	using System.ComponentModel;

    /// <summary>
    /// Iframe is a component
    /// </summary>
    [Serializable]
    [XmlRoot("div")]
    public class CTIframe : CTComponent
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CTIframe()
        {
            ToolboxCaption = "Iframe";
            ToolboxIcon = new Bitmap(global::FenreVan.Properties.Resources.externalwebpage_16);
            ExplorerImageIndex = 9;
            CssClass = CssClass + " " + GetType().Name;
        }

        #endregion

        #region Public Accessors

        [XmlIgnore]
        [Category("				Component")]
        [Description("Url loaded in the iframe (start with http://)")]
        public string Link
        {
            get { return link; }
            set
            {
                link = value;
                OnPropertyChanged("Link", "", "");
            }
        }

        private string link;

        #endregion

        #region Public Methods

        /// <summary>
        /// Parse the Html to get the attributes of the component
        /// </summary>
        public override void ParseHTML()
        {
            HtmlAgilityPack.HtmlDocument htmlDocument = new HtmlAgilityPack.HtmlDocument();
            htmlDocument.LoadHtml(Html);

            // The parser expects a div containing an iframe and reads its style and src.
            HtmlNode iframeNode = htmlDocument.DocumentNode.SelectSingleNode("/div/iframe");
            MainElementStyle = System.Web.HttpUtility.HtmlDecode(iframeNode.GetAttributeValue("style", ""));
            // The field is written directly, so parsing raises no "Link" change notification.
            link = iframeNode.GetAttributeValue("src", "");
        }

        /// <summary>
        /// Generates the Html of this component and return the first DivNode
        /// </summary>
        /// <returns></returns>
        public override HtmlNode GenerateHTML()
        {
            HtmlNode diweb = HtmlNode.CreateNode("<div>");
            // The component Id becomes the iframe's name attribute.
            diweb.AppendChild(HtmlNode.CreateNode("<iframe name=\"" + Id + "\" src=\"" + this.Link + "\" frameborder=\"0\" style=\"" + System.Web.HttpUtility.HtmlAttributeEncode(MainElementStyle) + "\"></iframe>"));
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
            PropertiesWizard wiz = new PropertiesWizard(this, new string[] { "Link" }) { StartPosition = FormStartPosition.CenterParent };
            wiz.ShowDialog();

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
