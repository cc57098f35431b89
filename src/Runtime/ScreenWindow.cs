using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FenreVan.Project;
using WeifenLuo.WinFormsUI.Docking;
using mshtml;
using System.Linq;

namespace FenreVan.Runtime
{
    public partial class ScreenWindow : DockContent
    {
        /// <summary>
        /// The main form that owns this window; it also holds the current project, case data and
        /// scripting object.
        /// </summary>
        protected MainForm mainForm;
        protected CTScreen screen;
        protected ScriptingObject scriptingObject;
        public bool pageLoaded;
        /// <summary>
        /// Gives each injected wrapper function a unique name, so repeated calls on the same page
        /// do not collide.
        /// </summary>
        private int scriptCounter;
        private string projectUrl;
        protected string ProjectUrl
        {
            get
            {
                // Computed once a project is loaded and then cached. It is the file URI of the
                // project's temp folder and is used as the prefix that marks a page as belonging
                // to the project.
                if (string.IsNullOrEmpty(projectUrl) && mainForm.Project != null)
                {
                    projectUrl = new Uri(mainForm.Project.TempFolder).AbsoluteUri;
                }
                return projectUrl;
            }
        }
        /// <summary>
        /// Script calls queued until the page has loaded; ExecuteFunctions drains them.
        /// </summary>
        private List<FunctionCall> fncts = new List<FunctionCall>();

        public ScreenWindow(MainForm mainForm)
        {
            this.mainForm = mainForm;
            InitializeComponent();

            if (this.webBrowser != null && !this.webBrowser.IsDisposed)
            {
                // Script errors are reported through JavascriptErrorHandler rather than as browser
                // dialogs.
                this.webBrowser.ScriptErrorsSuppressed = true;
                this.webBrowser.Navigating += new WebBrowserNavigatingEventHandler(webBrowser_Navigating);
                this.webBrowser.Navigated += new WebBrowserNavigatedEventHandler(webBrowser_Navigated);
                this.webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
                
            }

            this.FormClosed += OnFormClosed;
            this.Load += OnLoad;
        }

        /// <summary>
        /// Form Load event.
        /// </summary>
        protected virtual void OnLoad(object sender, EventArgs e)
        {
            // The main form keeps a reference to one screen window; OnFormClosed clears it again.
            this.mainForm.ScreenWindow = this;
            OnLoad();
        }
        
        /// <summary>
        /// Execute logic needed during Form Load.
        /// </summary>
        protected virtual void OnLoad()
        {
            if (this.mainForm.CurrentScriptingObject != null)
            {
                this.SetScriptingObject(this.mainForm.CurrentScriptingObject);
            }
            SetScreen(this.mainForm.CurrentScreen);
        }

        /// <summary>
        /// Form Closed event.
        /// </summary>
        protected virtual void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            this.mainForm.ScreenWindow = null;
            if (this.scriptingObject != null)
            {
                this.scriptingObject.Variables.OnUpdateProperty -= OnVariableChanged;
            }
        }


        /// <summary>
        /// Sends page script errors to the output, with the URL shortened to a path relative to the
        /// project folder. Handled is set even without a scripting object, so the browser shows no
        /// error dialog.
        /// </summary>
        private void JavascriptErrorHandler(object sender, HtmlElementErrorEventArgs e)
        {
            if (mainForm.CurrentScriptingObject != null)
            {
                string url = e.Url == null ? "" : e.Url.ToString();
                if (url.StartsWith(ProjectUrl))
                {
                    url = url.Substring(ProjectUrl.Length);
                }
                mainForm.CurrentScriptingObject.ShowInOutput((short)FenreVan.Designer.OutputMessageType.error, e.Description, url, e.LineNumber.ToString());
            }
            e.Handled = true;
        }

        /// <summary>
        /// Cancels top-level navigation to anything outside the project folder. Navigations inside
        /// a frame and to about:blank are never cancelled.
        /// </summary>
        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // To suppress the actual web navigation, set Cancel to true.
            if (e.TargetFrameName == "" &&
                !e.Url.AbsoluteUri.StartsWith(ProjectUrl) &&
                e.Url.AbsoluteUri != "about:blank")
                e.Cancel = true;
        }

        private void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // The document changes on each navigation, so the handler is attached again here.
            // Removing it first keeps it from being attached twice.
            webBrowser.Document.Window.Error -= JavascriptErrorHandler;
            webBrowser.Document.Window.Error += JavascriptErrorHandler;
        }


        /// <summary>
        /// Does nothing until both a screen and case data exist. It applies the stored lock state,
        /// flushes the queued calls, and then marks the page as loaded, so later AddFunction calls
        /// run at once.
        /// </summary>
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (this.screen != null && this.mainForm.CaseData != null)
            {
                if (this.mainForm.CaseData.InterviewData.lockedScreens.Contains(this.screen.Id))
                {
                    this.SetScreenLocked(true);
                }
                this.ExecuteFunctions();
                this.pageLoaded = true;

                //If a screen is displayed Mark that the user was here
                if (this.screen != null)
                {
                    this.mainForm.SendInterviewStatus(this.screen.Id);
                }
            }
        }

        /// <summary>
        /// Sets the object the page's scripts reach through window.external.
        /// </summary>
        public void SetScriptingObject(ScriptingObject scriptingObject)
        {
            if (this.scriptingObject != null)
            {
                this.scriptingObject.Variables.OnUpdateProperty -= OnVariableChanged;
            }
            // Creates a new ScriptingObject from the given one and this browser. The page sees the
            // new instance, not the argument.
            this.scriptingObject = new ScriptingObject(scriptingObject, webBrowser);
            if (webBrowser != null && !webBrowser.IsDisposed)
            {
                webBrowser.ObjectForScripting = this.scriptingObject;
            }
            if (this.scriptingObject != null)
            {
                // Removing the handler first prevents a duplicate when the new object shares the
                // old one's Variables.
                this.scriptingObject.Variables.OnUpdateProperty -= OnVariableChanged;
                this.scriptingObject.Variables.OnUpdateProperty += OnVariableChanged;
            }
        }

        /// <summary>
        /// Overrides the current page with a new script
        /// </summary>
        public void ExecuteScript(string script)
        {
            if (webBrowser != null && !webBrowser.IsDisposed)
            {
                // Navigating to about:blank gives an empty document to write into. The script then
                // reaches window.external under the name FenreVan. Messages are pumped until the
                // blank page has loaded, so the script is not written into the page before it;
                // without a page engine (Mono) the state stays Uninitialized.
                webBrowser.Navigate("about:blank");
                while (webBrowser.ReadyState != WebBrowserReadyState.Complete && webBrowser.ReadyState != WebBrowserReadyState.Uninitialized)
                {
                    Application.DoEvents();
                }
                if (webBrowser.Document == null)
                {
                    // No page engine (Mono): the interview goes on without the script.
                    scriptingObject.ShowInOutput((short)FenreVan.Designer.OutputMessageType.warn, "The script could not be run: there is no page document.", "", "");
                    return;
                }
                webBrowser.Document.Write("<html><body><script>var FenreVan = window.external;\r\n " + script + "</script></body></html>");
            }
        }

        /// <summary>
        /// Puts a function in the buffer. Will directly execute if the page is already loaded.
        /// </summary>
        public void AddFunction(string fnct, string jsondata)
        {
            // Calls added while a page is still loading wait for DocumentCompleted.
            fncts.Add(new FunctionCall { function = fnct, jsonData = jsondata });
            if (pageLoaded)
            {
                this.ExecuteFunctions();
            }
        }
        /// <summary>
        /// Executes the buffered functions.
        /// </summary>
        private void ExecuteFunctions()
        {
            // Runs the calls in the order they were added, oldest first.
            while (fncts.Count > 0)
            {
                doFunction(fncts[0]);
                fncts.RemoveAt(0);
            }
        }

        /// <summary>
        /// Javascript call to a function that prepares extra javascript script with the function call.
        /// </summary>
        private void doFunction(FunctionCall fnct)
        {
            if (webBrowser != null && !webBrowser.IsDisposed)
            {
                // Each call is wrapped in a uniquely named function, appended to the head and then
                // invoked by name. This requires the page to have a head element.
                HtmlElement head = webBrowser.Document.GetElementsByTagName("head")[0];
                HtmlElement script = webBrowser.Document.CreateElement("script");
                ((IHTMLScriptElement)script.DomElement).text = "function extrascript" + scriptCounter + "() { var myfunct = " + fnct.function + "; myfunct(" + fnct.jsonData + "); }";
                head.AppendChild(script);
                webBrowser.Document.InvokeScript("extrascript" + scriptCounter);
                scriptCounter++;
            }
        }

        public void SetScreen(CTScreen screen)
        {
            // Passing the current screen again does nothing, so the page is not reloaded.
            if (this.screen == screen)
            {
                return;
            }

            if (webBrowser != null && !webBrowser.Disposing)
            {
                this.screen = screen;
                // Calls added from here on wait for the new page's DocumentCompleted.
                this.pageLoaded = false;
                // A null screen shows a blank page.
                if (screen == null)
                {
                    webBrowser.Navigate("about:blank");
                    return;
                }
                //Navigate to the delivered screen.
                webBrowser.Navigate(screen.URL);
            }
        }
        /// <summary>
        /// Forwards a variable change to the page's FenreVan_onVariableChanged function. Any
        /// failure raised by the page script is ignored.
        /// </summary>
        private void OnVariableChanged(string variableName)
        {
            if (webBrowser != null && !webBrowser.Disposing)
            {
                try
                {
                    if (webBrowser.Document != null)
                    {
                        try
                        {
                            webBrowser.Document.InvokeScript("FenreVan_onVariableChanged", new object[] { variableName });
                        }
                        catch (Exception)
                        {
                            return;
                        }
                    }
                }
                catch (ObjectDisposedException)
                {
                    // ignored
                    return;
                }
            }
        }

        public void RefreshScreen()
        {
            this.webBrowser.Refresh();
        }

        public void SetScreenLocked(bool locked)
        {
            if (webBrowser != null && webBrowser.Document != null)
            {
                webBrowser.Document.InvokeScript("FenreVan_setScreenLocked", new object[] { locked });
            }
        }

        public bool ValidateScreen()
        {
            // Without a document, or without the validation function on the page, the screen
            // counts as valid.
            bool isValid = true;
            if (webBrowser != null && webBrowser.Document != null)
            {
                isValid = webBrowser.Document.InvokeScript("FenreVan_ValidateScreen", new object[0]) as bool? ?? true;
            }
            return isValid;
        }

        #region ContextMenu handing

        /// <summary>
        /// Cut and Copy are enabled only when there is a selection, and Paste only when the
        /// clipboard holds text. No menu opens without a document.
        /// </summary>
        private void contextMenuWebBrowser_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.webBrowser.Document == null)
            {
                e.Cancel = true;
                return;
            }

            IHTMLSelectionObject selObj = (IHTMLSelectionObject)((IHTMLDocument2)this.webBrowser.Document.DomDocument).selection;
            bool enabled = selObj != null && !selObj.type.Equals("None");
            this.contextMenuItemCut.Enabled = enabled;
            this.contextMenuItemCopy.Enabled = enabled;
            
            bool containsText = Clipboard.ContainsText();
            this.contextMenuItemPaste.Enabled = containsText;
        }

        private void contextMenuItemCut_Click(object sender, EventArgs e)
        {
            this.webBrowser.Document.ExecCommand("cut", true, null);
        }

        private void contextMenuItemCopy_Click(object sender, EventArgs e)
        {
            this.webBrowser.Document.ExecCommand("copy", true, null);
        }

        private void contextMenuItemPaste_Click(object sender, EventArgs e)
        {
            this.webBrowser.Document.ExecCommand("paste", true, null);
        }

        #endregion
    }
}
