/*
 * Represents a clickable button on a screen and converts it to and from a small HTML fragment: a
 * div that wraps an input of type button. GenerateHTML writes the disabled flag, tab order, style
 * and default-language label into that input, and ParseHTML reads the same attributes back, so the
 * two must agree on the /div/input shape. The label text is not held in a field but in the
 * project's translation tables, keyed by the parent screen's id and this component's id. ParseHTML
 * subscribes to the project's translation event, so later edits there raise a Label change.
 */
using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Xml.Serialization;

using FenreVan.Designer;
using HtmlAgilityPack;

namespace FenreVan.Project.Components
{
    [Serializable]
    [XmlRoot("div")]
    public class CTButton : CTComponent
    {
        /// <summary>
        /// Script text for the click action, edited through MyScriptTextEditor; neither ParseHTML
        /// nor GenerateHTML below reads or writes it.
        /// </summary>
        private string onclick;
        private bool disable = false;
        /// <summary>
        /// Stays 0 until ParseHTML finds a tabindex attribute or the property is set.
        /// </summary>
        private int tabindex = 0;

        [XmlIgnore]
        [Category("				Component")]
        [Browsable(false)]
        public string DefaultLabel
        {
            get
            {
                // Reading the label needs both Project and Parent, because the translation key is
                // the pair (parent screen id, own Id).
                return Project.GetDefaultComponentTranslation(Parent.Id, Id);
            }
            set
            {
                // The Label change is raised only when SetDefaultComponentTranslation returns
                // true, so a false result stays silent.
                if (Project.SetDefaultComponentTranslation(Parent.Id, Id, value))
                    OnPropertyChanged("Label", "", "");
            }
        }

        [XmlIgnore]
        [Category("				Component")]
        [Browsable(true)]
        [DisplayName("Text")]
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
                // The text is stored for the active language, but Label is raised only when that
                // language is the default one, whose text DefaultLabel returns and GenerateHTML
                // writes.
                if (Project.SetComponentTranslation(Parent.Id, Id, value))
                    if (Project.ActiveLanguage == Project.DefaultLanguage)
                        OnPropertyChanged("Label", "", "");
            }
        }

        [Editor(typeof(MyScriptTextEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        [Category("		Actions")]
        [DisplayName("Click")]
        [Description("Event that occurs when the component is clicked")]
        public string OnClick
        {
            get
            {
                return onclick;
            }

            set
            {
                onclick = value;
                OnPropertyChanged("OnClick", "", "");
            }
        }
        [XmlIgnore]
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

        public CTButton()
            : base()
        {
            base.ToolboxCaption = "Button";
            base.ToolboxIcon = new Bitmap(global::FenreVan.Properties.Resources.button);
            base.ExplorerImageIndex = 6;
            // Appends a space and the class name, so a CssClass of "a" becomes "a CTButton".
            base.CssClass = base.CssClass + " " + this.GetType().Name;
        }
        
        ~CTButton()
        {
            // Detaches the handler that ParseHTML attached, and only when a project is still set.
            if (this.Project != null)
                this.Project.TranslationChanged -= Project_TranslationChanged;
        }

        public override void ParseHTML()
        {
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(this.Html);

            HtmlNode button = doc.DocumentNode.SelectSingleNode("/div/input");
            // The decoded value attribute becomes the default-language label; a missing attribute
            // gives an empty label.
            this.DefaultLabel = System.Web.HttpUtility.HtmlDecode(button.GetAttributeValue("value", ""));
            this.MainElementStyle = System.Web.HttpUtility.HtmlDecode(button.GetAttributeValue("style", ""));
            // An absent tabindex keeps the current value; a present but non-numeric one makes
            // Convert.ToInt32 throw a FormatException.
            string ti = button.GetAttributeValue("tabindex", "");
            if (ti != "")
            {
                this.TabIndex = Convert.ToInt32(ti);
            }
            // Any non-empty disabled value switches Disable on, and its absence leaves the current
            // setting as it was.
            if (button.GetAttributeValue("disabled", "") != "")
            {
                Disable = true;
            }
            // The handler is removed before it is added, so parsing twice still leaves a single
            // subscription.
            Project.TranslationChanged -= Project_TranslationChanged;
            Project.TranslationChanged += Project_TranslationChanged;
        }

        public override void Project_TranslationChanged(object sender, CTTranslation translation)
        {
            if (translation == null)
                return;
            // Only a translation matching both this screen and this component's id raises Label.
            if (translation.Screen != Parent.Id)
                return;
            if (translation.Selector != Id)
                return;
            OnPropertyChanged("Label", "", "");
        }

        public override HtmlAgilityPack.HtmlNode GenerateHTML()
        {
            // The wrapper div is what lets ParseHTML's /div/input path find the input again.
            HtmlAgilityPack.HtmlNode node = HtmlNode.CreateNode("<div>");
            // The tabindex is written only when above zero, so 0 and negatives round-trip as "not
            // set"; label and style are encoded, so a quote in either stays inside the attribute.
            node.AppendChild(HtmlNode.CreateNode("<input "+(Disable ? "disabled=\"disabled\"" : "")  +(TabIndex > 0 ? " tabindex=\"" + TabIndex + "\"" : "")+ " type=\"button\" style=\"" + System.Web.HttpUtility.HtmlAttributeEncode(this.MainElementStyle) + "\" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(DefaultLabel) + "\" />"));
            return node;
        }
        public override bool ShowWizard()
        {
            bool result = false;
            // The properties dialog is limited to TranslatedLabel. The method returns true only
            // when the dialog closes with OK, and disposes the dialog in both cases.
            PropertiesWizard wizard = new PropertiesWizard(this,new string[]{"TranslatedLabel"});
            wizard.StartPosition = FormStartPosition.CenterParent;
            wizard.ShowDialog();
            if (wizard.DialogResult == System.Windows.Forms.DialogResult.OK)
                result = true;
            wizard.Dispose();
            return result;
        }
    }
}
