using System.Windows.Forms;
using Newtonsoft.Json;

namespace FenreVan.Runtime
{
    /// <summary>
    /// A browser window opened by the script call OpenWindow(url, config, fields, oncomplete). The
    /// config JSON may give title, width and height. Once the page has loaded, its function named by
    /// oncomplete is called with fields. The page reaches the scripting object as window.external.
    /// </summary>
    public class ExternalWindow : Form
    {
        private WebBrowser webBrowser;
        private string fields;
        private string oncomplete;

        public ExternalWindow(string url, string config, string fields, string oncomplete)
        {
            this.fields = fields;
            this.oncomplete = oncomplete;

            dynamic settings = JsonConvert.DeserializeObject(config);
            Text = settings.title != null ? (string)settings.title : url;
            Width = settings.width != null ? (int)settings.width : 800;
            Height = settings.height != null ? (int)settings.height : 600;

            webBrowser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
            webBrowser.DocumentCompleted += webBrowser_DocumentCompleted;
            Controls.Add(webBrowser);
            webBrowser.Navigate(url);
        }

        public void SetScriptingObject(ScriptingObject scriptingObject)
        {
            webBrowser.ObjectForScripting = new ScriptingObject(scriptingObject, webBrowser);
        }

        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (!string.IsNullOrEmpty(oncomplete))
            {
                webBrowser.Document.InvokeScript(oncomplete, new object[] { fields });
            }
        }
    }
}
