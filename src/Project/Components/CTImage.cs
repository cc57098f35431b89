/*
 * Models a designer image component and converts it to and from an img element in Html. Location
 * holds the src and, when Parent is set, is matched by Reference against the resources of
 * Parent.Parent to fill Resource. Resize decides which sizing declarations GenerateHTML puts in
 * front of the encoded MainElementStyle. ParseHTML strips that same prefix back off for the None
 * and Stretch modes.
 */
namespace FenreVan.Project.Components
{
	using System;
	using System.Linq;
	using FenreVan.Designer;
    using System.Windows.Forms;
    using HtmlAgilityPack;
    using System.Xml.Serialization;
	using System.Drawing;
	using System.ComponentModel;
	using System.Drawing.Design;

    /// <summary>
    /// Image is a component
    /// </summary>
    [Serializable]
    [XmlRoot("div")]
    public class CTImage : CTComponent
    {
        /// <summary>
        /// None is the default, so a new image takes the aspect-ratio branch of GenerateHTML.
        /// </summary>
        private CTComponent.ImageResize resize = CTComponent.ImageResize.None;
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CTImage()
        {
            ToolboxCaption = "Image";
            ToolboxIcon = new Bitmap(global::FenreVan.Properties.Resources.image2);
            ExplorerImageIndex = 10;
            CssClass = CssClass + " " + GetType().Name;
        }

        #endregion

        #region Public accessors

        [XmlIgnore]
        [Category("				Component")]
        [Editor(typeof(MyImageLinkEditor), typeof(UITypeEditor))]
        [Description("Image path")]
        public string Location
        {
            get { return location; }
            set
            {
                location = value;
                if (Parent != null)
                {
                    // SingleOrDefault yields null when no resource has this Reference, and throws
                    // InvalidOperationException when more than one does.
                    resource = Parent.Parent.Resources.Where(r => r.Reference == location).SingleOrDefault();
                }
                OnPropertyChanged("Location", "", "");
            }
        }

        [XmlAttribute("resize")]
        [Category("				Component")]
        [Description("Determines how to resize the image")]
        public CTComponent.ImageResize Resize
        {
            get { return this.resize; }
            set
            {
                this.resize = value;
                OnPropertyChanged("Resize", "", "");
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

        private string location;
        private string onclick;

        [XmlIgnore]
        [NonSerialized]
        private CTResource resource;
        /// <summary>
        /// Can be set directly, but it is also recomputed each time Location is set or the HTML is
        /// parsed.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public CTResource Resource
        {
            get { return resource; }
            set { resource = value; }
        }

        [XmlAttribute("isclickable")]
        [Browsable(false)]
        public bool isClickable
        {
            get { return isclickable; }
            set { isclickable = value;
            OnPropertyChanged("isClickable", "", "");
            }
        }

        private bool isclickable;

        #endregion

        #region Methods

        /// <summary>
        /// Parse the Html to get the attributes of the component
        /// </summary>
        public override void ParseHTML()
        {
            HtmlAgilityPack.HtmlDocument htmlDocument = new HtmlAgilityPack.HtmlDocument();
            htmlDocument.LoadHtml(Html);

            HtmlNode imgNode = htmlDocument.DocumentNode.SelectSingleNode("/div/img");

            // Writes the field rather than Location, so no "Location" change is raised while
            // parsing.
            this.location = imgNode.GetAttributeValue("src", "");
            if (Parent != null)
            {
                resource = Parent.Parent.Resources.Where(r => r.Reference == location).SingleOrDefault();
            }
            // Every prefix GenerateHTML writes for None or Stretch, such as
            // "width:100%;height:100%;" or "width:auto;height:auto;", is 23 characters long, which
            // is what Substring(23) on the next line removes; a decoded style shorter than that
            // makes Substring throw.
            string style = System.Web.HttpUtility.HtmlDecode(imgNode.GetAttributeValue("style", ""));
            //The resize attribute determines if the style is automatically added.
            MainElementStyle = (resize == ImageResize.None || resize == ImageResize.Stretch) ? style.Substring(23) : style;
        }

        /// <summary>
        /// Generates the Html of this component and return the first DivNode
        /// </summary>
        /// <returns></returns>
        public override HtmlNode GenerateHTML()
        {
            string sizestyle = "";

            // Stretch fills the container; modes other than Stretch and None get no sizing prefix
            // at all.
            if (this.resize == ImageResize.Stretch)
            {
                sizestyle = "width:100%;height:100%;";
            }

            if (this.resize == ImageResize.None)
            {
                sizestyle = "width:auto;height:auto;";
                // Style is read as semicolon-separated name:value pairs in pixels. For
                // "width:200px;height:100px", width is 200 and height 100, so the wider image gets
                // "width:auto;height:100%;".
                if (!string.IsNullOrEmpty(Style))
                {
                    int width = 0, height = 0;

                    // A value that is not a plain number, such as "50%", or an entry without a
                    // colon throws; the empty catch keeps whatever width and height were found
                    // before it.
                    try
                    {
                        string[] styles = Style.Split(';');
                        foreach (string s in styles)
                        {
                            if (s != "")
                            {
                                string styleName = s.Split(':')[0];
                                string styleValue = s.Split(':')[1];

                                if (styleName.ToLower().Trim() == "width")
                                {
                                    width = Convert.ToInt32(styleValue.ToLower().Replace("px", ""));
                                }
                                if (styleName.ToLower().Trim() == "height")
                                {
                                    height = Convert.ToInt32(styleValue.ToLower().Replace("px", ""));
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // If either dimension is missing or zero, or the two are equal, the prefix
                    // stays "width:auto;height:auto;".
                    if (height != 0 && width != 0)
                    {
                        if (height > width)
                        {
                            // A taller image gets a width that fills the container and a height
                            // that follows it.
                            sizestyle = "width:100%;height:auto;";
                        }
                        if (height < width)
                        {
                            sizestyle = "width:auto;height:100%;";
                        }
                    }
                }
            }

            // When Style has no "width" text, a 150 by 150 size is appended to Style itself, so
            // the change stays on the component after generation.
            if (!Style.Contains("width"))
            {
                Style += "width:150px;height:150px;";
            }

            HtmlNode diweb = HtmlNode.CreateNode("<div>");
            // The sizing prefix goes directly before the encoded MainElementStyle in one style
            // attribute, and ParseHTML relies on this order when it cuts the prefix off; Location
            // is inserted unencoded.
            diweb.AppendChild(HtmlNode.CreateNode("<img style=\"" + sizestyle + System.Web.HttpUtility.HtmlAttributeEncode(MainElementStyle) + "\" src=\"" + this.Location + "\" />"));
            return diweb;
        }

        /// <summary>
        /// Show the wizard of this component.
        /// </summary>
        /// <returns>True if the properties changed</returns>
        public override bool ShowWizard()
        {
            bool property_changed = false;
            //Instantiate an wizard  pass itself as parameter
            using (ImageWizard imageWizard = new ImageWizard(this))
            {
                imageWizard.StartPosition = FormStartPosition.CenterParent;
                // The wizard is modal and receives this component; only an OK result reports a
                // change.
                imageWizard.ShowDialog();

                if (imageWizard.DialogResult == DialogResult.OK)
                {
                    property_changed = true;
                }
            }
            return property_changed;
        }
        #endregion
    }
}
