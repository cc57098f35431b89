using System.Collections.Generic;
using System.Windows.Forms;

namespace FenreVan.Runtime
{
    /// <summary>
    /// A hidden window with its own page, in which scripts (OnStartInterviewAsync, ExecuteScriptAsync)
    /// and function calls (ExecuteFunctionAsync) run without holding up the screen window. They are
    /// queued until the blank page has loaded and then run in the order they were added, all in the
    /// same page, so a function defined by one script can be called later. The page reaches the
    /// scripting object as FenreVan, as in the screen window.
    /// </summary>
    public class AsyncScreenWindow : Form
    {
        private WebBrowser webBrowser;
        private bool pageLoaded;
        private List<string> scripts = new List<string>();

        public AsyncScreenWindow(MainForm mainForm, ScriptingObject scriptingObject)
        {
            ShowInTaskbar = false;

            webBrowser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
            Controls.Add(webBrowser);
            webBrowser.ObjectForScripting = new ScriptingObject(scriptingObject, webBrowser);
            webBrowser.DocumentCompleted += webBrowser_DocumentCompleted;
            // The window is never shown; the browser only needs its handle.
            CreateHandle();
            webBrowser.Navigate("about:blank");
        }

        public void AddScript(string script)
        {
            scripts.Add(script);
            if (pageLoaded)
            {
                RunScripts();
            }
        }

        public void AddFunction(string fnct, string jsondata)
        {
            AddScript("(" + fnct + ")(" + jsondata + ");");
        }

        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (pageLoaded) return;
            pageLoaded = true;
            webBrowser.Document.InvokeScript("eval", new object[] { "var FenreVan = window.external;" });
            RunScripts();
        }

        private void RunScripts()
        {
            while (scripts.Count > 0)
            {
                string script = scripts[0];
                scripts.RemoveAt(0);
                webBrowser.Document.InvokeScript("eval", new object[] { script });
            }
        }
    }
}
