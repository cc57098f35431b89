/*
 * Hosts one project screen as a dockable window with two tabs: an embedded browser that renders
 * the screen for visual editing, and a syntax-highlighted text editor holding its raw HTML.
 * Loading the screen writes its HTML into the editor and, when the design tab is active, navigates
 * the browser to a blank designer page; the DocumentCompleted handler then rebuilds that page's
 * body and head from the screen's HTML and extensions. Edits in the code tab are parsed and stored
 * back into the screen only if they parse cleanly. Toolbar buttons rewrite the inline style string
 * of whichever component was last selected through the Select methods. Ctrl shortcuts in the
 * browser, together with drag-and-drop onto the editor, are forwarded to the main form or the
 * scripting object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using WeifenLuo.WinFormsUI.Docking;
using FastColoredTextBoxNS;
using HtmlAgilityPack;
using FenreVan.Project;
using System.Reflection;

namespace FenreVan.Designer
{
    public partial class ScreenWindow : DockContent
    {
        /// <summary>
        /// The screen model shown by this window; it must be assigned before the form loads,
        /// because Load immediately calls LoadScreen and reads its Html.
        /// </summary>
        CTScreen screen;

        /// <summary>
        /// Kept so the JavaScript error handler can reach the main form's current scripting object.
        /// </summary>
        protected MainForm mainForm;

        /// <summary>
        /// Set by LoadScreen after it replaces the editor text, so the delayed text-change event
        /// caused by that load is not treated as a user edit; the handler clears it on every call.
        /// </summary>
        private bool ignorenexttextchangeddelayed = false;

        /// <summary>
        /// Counts automatic re-navigations after a page load rendered fewer or more components than
        /// the screen holds; DocumentCompleted stops retrying once it reaches 3, and LoadBrowser
        /// resets it to 0.
        /// </summary>
        private int reloadtries = 0;

        /// <summary>
        /// Last click position in the designer, set from outside this code; mi_Click snaps it to a
        /// 5px grid and uses it as the new component's position.
        /// </summary>
        public int clickX;
        public int clickY;

        /// <summary>
        /// Target of every style toolbar button; set by the two Select methods and cleared by
        /// RemoveSelectInBrowser, and while it is null those buttons do nothing.
        /// </summary>
        private CTComponent selectedComponent;

        public ScreenWindow(MainForm mainForm)
        {
            this.mainForm = mainForm;
            InitializeComponent();
        }

        public CTScreen Screen
        {
            get { return this.screen; }
            set { this.screen = value; }
        }

        /// <summary>
        /// Replaces only the editor text and refreshes highlighting; unlike LoadScreen it neither
        /// reloads the browser nor sets the ignore flag, so the next delayed text-change runs its
        /// normal parse-and-store path.
        /// </summary>
        public void SetCode()
        {
            this.htmlText.Text = this.screen.Html;
            this.UpdateHighlighting();
        }

        /// <summary>
        /// Switching to the code tab first matters because MoveCaretToLine acts only while index 1
        /// is selected; a positive line number also moves the caret after loading.
        /// </summary>
        public void OpenEditor(int lineNumber = 0)
        {
            this.tabControl.SelectedIndex = 1; //editor
            if (lineNumber > 0)
            {
                this.LoadScreen(lineNumber);
            }
            else
            {
                this.LoadScreen();
            }
        }

        /// <summary>
        /// Resets the editor from the stored HTML and hides the invalid-HTML label, since the text
        /// now matches the saved model.
        /// </summary>
        public void LoadScreen()
        {
            this.htmlText.Text = this.screen.Html;
            this.lblError.Visible = false;
            this.LoadBrowser();
            this.UpdateHighlighting();

            //Code/Editor text changed event will be raised after loading, we dont want to do that
            ignorenexttextchangeddelayed = true;
        }

        /// <summary>
        /// Loads first so the editor holds the current text before the caret is moved; the line
        /// must exist in that text.
        /// </summary>
        public void LoadScreen(int lineNumber)
        {
            this.LoadScreen();
            this.MoveCaretToLine(lineNumber);
        }

        /// <summary>
        /// Does nothing while the code tab is shown; the real page content is built in
        /// webBrowser_DocumentCompleted once the blank page has loaded, and the retry counter
        /// starts again for each fresh load.
        /// </summary>
        public void LoadBrowser()
        {
            if (this.tabControl.SelectedIndex == 0)
            {
                reloadtries = 0;
                if (this.webBrowser != null && !this.webBrowser.IsDisposed)
                {
                    this.webBrowser.Navigate(this.screen.GetResourceString("designer/blank.html", true));
                }
            }
        }

        /// <summary>
        /// Parses the parent screen's HTML to find the component's div directly under the content
        /// div and puts the caret on that line; HtmlAgilityPack line numbers start at 1, while the
        /// editor's lines start at 0, hence the minus one.
        /// </summary>
        public void SelectComponentInCode(CTComponent comp)
        {
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(comp.Parent.Html);
            HtmlNode span = doc.DocumentNode.SelectSingleNode("/html/body/div[@id=\"content\"]/div[@id=\"" + comp.Id + "\"]");
            if (span != null)
            {
                this.MoveCaretToLine(span.Line - 1);
            }
            // The selection is recorded even when no matching div was found, so the style buttons
            // still target this component.
            selectedComponent = comp;
        }

        /// <summary>
        /// Asks the page's SelectComponent script to highlight the component, passing the screen
        /// id, the component id and false as the third argument; it is skipped if no document is
        /// loaded yet.
        /// </summary>
        public void SelectComponentInBrowser(CTComponent comp)
        {
            if (this.webBrowser != null && !this.webBrowser.IsDisposed && this.webBrowser.Document != null)
            {
                this.webBrowser.Document.InvokeScript("SelectComponent", new object[] { screen.Id, comp.Id, false });
            }
            selectedComponent = comp;
        }

        /// <summary>
        /// Clears the highlight in the page and the window's own selection, which turns the style
        /// buttons into no-ops.
        /// </summary>
        public void RemoveSelectInBrowser()
        {
            if (this.webBrowser != null && !this.webBrowser.IsDisposed && this.webBrowser.Document != null)
            {
                this.webBrowser.Document.InvokeScript("RemoveSelection");
            }
            selectedComponent = null;
        }

        /// <summary>
        /// Flags the screen and its parent as changed and appends an asterisk to the tab title,
        /// e.g. a screen with id "main" shows as "main*".
        /// </summary>
        public void SetScreenWindowModified()
        {
            this.Screen.Modified = true;
            this.Text = this.Screen.Id + "*";
            this.Screen.Parent.Changed = true;
        }

        /// <summary>
        /// The scripting object is what the page's script calls back into, and what the Ctrl
        /// shortcuts in webBrowser_PreviewKeyDown cast and call.
        /// </summary>
        public void SetScriptingObject(DesignerScriptingObject scriptingObject)
        {
            if (this.webBrowser != null && !this.webBrowser.IsDisposed)
            {
                this.webBrowser.ObjectForScripting = scriptingObject;
            }
        }

        /// <summary>
        /// Runs once when the form first loads: applies editor settings, suppresses browser script
        /// error dialogs, loads the screen, then builds the context menu's Add submenu.
        /// </summary>
        private void ScreenWindow_Load(object sender, EventArgs e)
        {
            htmlText.WordWrap = MainForm.Current.Settings.WordWrap;
            htmlText.SyntaxHighlighter.InitStyleSchema(FastColoredTextBoxNS.Language.HTML);

            if (this.webBrowser != null && !this.webBrowser.IsDisposed)
            {
                this.webBrowser.ScriptErrorsSuppressed = true;
            }
            this.LoadScreen();

            // add toolbox options to context menu
            string nameSpace = "FenreVan.Project.Components";
            // Each non-nested type name in the components namespace is later instantiated through
            // a parameterless constructor and cast to CTComponent, so every such type must have
            // one and derive from CTComponent; sorting orders the menu by class name.
            List<string> list = GetClasses(nameSpace);
            list.Sort();

            ToolStripMenuItem addMenuItem = new ToolStripMenuItem();
            addMenuItem.Text = "Add";
            foreach (string cl in list)
            {
                CTComponent comp = (CTComponent)Activator.CreateInstance(Type.GetType(nameSpace + "." + cl));
                if (comp.ToolboxVisible)
                {
                    ToolStripMenuItem mi = new ToolStripMenuItem();
                    // The component type is kept in Tag so mi_Click can pass it on without
                    // creating another instance here.
                    mi.Tag = comp.GetType();
                    mi.Text = comp.ToolboxCaption;
                    mi.Image = comp.ToolboxIcon;
                    mi.Click += new EventHandler(mi_Click);
                    addMenuItem.DropDownItems.Add(mi);
                }
            }
            // The Add submenu is attached only when at least one component type is marked visible
            // in the toolbox.
            if (addMenuItem.DropDownItems.Count > 0)
            {
                contextMenuStrip1.Items.Add(addMenuItem);
            }
        }

        /// <summary>
        /// Example: clickX 47 gives remainder 2, which is not above 2, so 2 is subtracted giving
        /// 45; clickX 48 gives remainder 3, so 2 is added giving 50. Remainders 0–2 round down and
        /// 3–4 round up.
        /// </summary>
        void mi_Click(object sender, EventArgs e)
        {
            // snap the click position to the nearest multiple of 5px
            int xlast = (clickX % 5);
            int ylast = (clickY % 5);
            int addX = xlast > 2 ? 5 - xlast : xlast * -1;
            int addY = ylast > 2 ? 5 - ylast : ylast * -1;

            MainForm.Current.AddComponent((Type)(((ToolStripMenuItem)sender).Tag), clickX + addX, clickY + addY);
        }

        /// <summary>
        /// Scans every type in the running assembly and keeps the simple names of top-level types
        /// whose namespace matches exactly; types in sub-namespaces are left out.
        /// </summary>
        private static List<string> GetClasses(string nameSpace)
        {
            Assembly asm = Assembly.GetExecutingAssembly();

            List<string> namespacelist = new List<string>();
            List<string> classlist = new List<string>();

            foreach (Type type in asm.GetTypes())
            {
                if (type.Namespace == nameSpace && !type.IsNested)
                    classlist.Add(type.Name);
            }

            foreach (String classname in classlist)
            {
                namespacelist.Add(classname);
            }
            return namespacelist;
        }

        private void webBrowser_DragOver(object sender, DragEventArgs e)
        {
        }

        private void webBrowser_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        private void webBrowser_DragDrop(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Parses the edited text with HtmlAgilityPack; only when there are no parse errors is it
        /// written to the screen with InternalEdit set, and the window marked modified. With errors
        /// the red label appears and the screen keeps its last valid HTML.
        /// </summary>
        private void htmlText_TextChangedDelayed(object sender, TextChangedEventArgs e)
        {
            if (!ignorenexttextchangeddelayed)
            {
                UpdateHighlighting();
                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(this.htmlText.Text);
                if (doc.ParseErrors.Count() == 0)
                {
                    this.lblError.Visible = false;
                    this.screen.InternalEdit = true;
                    this.screen.Html = this.htmlText.Text;
                    SetScreenWindowModified();
                }
                else
                {
                    this.lblError.Visible = true;
                }
            }
            // Cleared in both branches, so the flag suppresses exactly one delayed event.
            ignorenexttextchangeddelayed = false;
        }

        /// <summary>
        /// First applies HTML highlighting to the whole text, then rehighlights each inline script
        /// block as JavaScript inside a single BeginUpdate/EndUpdate batch.
        /// </summary>
        private void UpdateHighlighting()
        {
            this.htmlText.BeginUpdate();
            this.htmlText.SyntaxHighlighter.HTMLSyntaxHighlight(this.htmlText.Range);

            // Singleline lets the lazy match span several lines, so each range runs from an
            // opening script tag with that exact single-quoted type to its closing tag.
            foreach (Range r in htmlText.GetRanges("<script type='text/javascript'.*?>(.*?)</script>", RegexOptions.Singleline))
            {
                // Moving the start down one line and the end up one line excludes the lines
                // holding the script tags, so they keep HTML colouring; this assumes each tag sits
                // on its own line.
                Place newStart = new Place(r.Start.iChar, r.Start.iLine + 1);
                Place newEnd = new Place(r.End.iChar, r.End.iLine - 1);
                r.Start = newStart;
                r.End = newEnd;
                r.ClearStyle(StyleIndex.All);
                htmlText.SyntaxHighlighter.JScriptSyntaxHighlight(r);
            }
            this.htmlText.EndUpdate();
        }

        /// <summary>
        /// Acts only while the code tab is selected; negative numbers clamp to 0, and the whole
        /// target line is selected and scrolled into view. The index must be below the editor's
        /// line count, because Lines is indexed directly.
        /// </summary>
        public void MoveCaretToLine(int lineNumber)
        {
            if (this.tabControl.SelectedIndex == 1)
            {
                if (lineNumber < 0)
                {
                    lineNumber = 0;
                }
                this.htmlText.SelectionStart = lineNumber;
                this.htmlText.Selection = new Range(htmlText, 0, lineNumber, htmlText.Lines[lineNumber].Length, lineNumber);
                this.htmlText.DoSelectionVisible();
            }
        }

        /// <summary>
        /// Builds the design view on top of the blank designer page: the body comes from the
        /// screen's HTML plus optional rulers, guides and grid, and the head from the screen's head
        /// elements and extensions.
        /// </summary>
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            WebBrowser wb = sender as WebBrowser;

            //point to errorhandler
            wb.Document.Window.Error += new HtmlElementErrorEventHandler(JavascriptErrorHandler);

            // The query string is cut from the event URL before comparing with the browser's own
            // URL, so only completion of the top-level page rebuilds the view.
            if (e.Url.AbsolutePath.Split('?')[0] == wb.Url.AbsolutePath)
            {

                //load screen
                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(Screen.Html);
                HtmlNode body = doc.DocumentNode.SelectSingleNode("/html/body");

                if (MainForm.Current.Settings.ShowRuler)
                {
                    // The resource calls are made for their side effect of providing the ruler
                    // images, whose returned strings are unused; the divs below refer to them by
                    // bare file name.
                    Screen.GetResourceString(@"designer/vruler.png", false);
                    Screen.GetResourceString(@"designer/hruler.png", false);
                    body.AppendChild(HtmlAgilityPack.HtmlNode.CreateNode(@"<div id=""topruler"" style=""background:url(hruler.png); background-repeat: repeat-x;"">"));
                    body.AppendChild(HtmlAgilityPack.HtmlNode.CreateNode(@"<div id=""leftruler"" style=""background:url(vruler.png);background-repeat: repeat-y;"">"));
                }

                // Each project-level guide with a positive X adds a dashed vertical line at that
                // pixel offset, and a positive Y adds a horizontal one; a guide with 0 in both
                // adds nothing.
                foreach (CTRuler ruler in Screen.Parent.Rulers)
                {
                    if (ruler.X > 0)
                    {
                        body.AppendChild(HtmlAgilityPack.HtmlNode.CreateNode(@"<div id=""rulerx"" style=""position:absolute; width:1px; border-left:1px dashed #c0c0c0;height:100%;top:0px;left:" + ruler.X + @"px"">"));
                    }
                    if (ruler.Y > 0)
                    {
                        body.AppendChild(HtmlAgilityPack.HtmlNode.CreateNode(@"<div id=""rulery"" style=""position:absolute; width:100%; border-top:1px dashed #c0c0c0;height:1px;top:" + ruler.Y + @"px;left:0px"">"));
                    }
                }

                // Relative "../" paths in the screen HTML are rewritten to file URLs under the
                // project's temp folder so the browser can load those resources from disk.
                wb.Document.Body.InnerHtml = body.InnerHtml.Replace("../", @"file://" + screen.Parent.TempFolder + "/");
                wb.Document.Body.SetAttribute("id", screen.Id);

                // Like the rulers, the grid image is provided first and then used as the body
                // background.
                if (MainForm.Current.Settings.ShowGrid)
                {
                    Screen.GetResourceString(@"designer/grid.png", false);
                    wb.Document.Body.Style = @"background: url(grid.png);";
                }

                //add head
                HtmlNode head = doc.DocumentNode.SelectSingleNode("/html/head");
                // Assumes the blank page already has a head element, since the first one is used
                // directly.
                HtmlElement wbHead = wb.Document.GetElementsByTagName("head")[0];
                // Head children are rebuilt from tag name and attributes only. Their inner text
                // and child nodes are not copied. Text and comment nodes (#text, #comment) are no
                // tags: the page's CreateElement throws on their names.
                foreach (HtmlNode item in head.ChildNodes.Where(n => n.NodeType == HtmlNodeType.Element))
                {
                    HtmlElement newElement = wb.Document.CreateElement(item.Name);
                    foreach (HtmlAttribute attribute in item.Attributes)
                    {
                        newElement.SetAttribute(attribute.Name, attribute.Value);
                    }
                    wbHead.AppendChild(newElement);
                }
                //load extensions
                foreach (CTExtension extension in Screen.Extensions)
                {
                    if (extension.Type == "script")
                    {
                        HtmlElement element = wb.Document.CreateElement("script");
                        element.SetAttribute("src", extension.Source);
                        element.SetAttribute("type", "text/javascript");
                        if (!string.IsNullOrEmpty(extension.Inner))
                        {
                            ((mshtml.IHTMLScriptElement)element.DomElement).text = extension.Inner;
                        }
                        wbHead.AppendChild(element);
                    }
                    if (extension.Type == "link")
                    {
                        HtmlElement element = wb.Document.CreateElement("link");
                        element.SetAttribute("href", extension.Source);
                        element.SetAttribute("rel", "stylesheet");
                        element.SetAttribute("type", "text/css");
                        wbHead.AppendChild(element);
                    }
                }

                //select last selected component
                string lastId = MainForm.Current.GetSelectedComponentId();
                if (!String.IsNullOrEmpty(lastId))
                {
                    wb.Document.InvokeScript("SelectComponent", new object[] { screen.Id, lastId, true });
                }
                // Counts divs under the content element whose className contains "component" to
                // check that the page rendered as many components as the screen model holds.
                HtmlElement htmlBody = wb.Document.GetElementById("content");
                int compCount = 0;
                foreach (object o in htmlBody.GetElementsByTagName("div"))
                {
                    if (((HtmlElement)o).GetAttribute("classname").Contains("component"))
                    {
                        compCount++;
                    }
                }
                // On a mismatch the blank page is loaded again, which fires this handler again;
                // after three retries the page is left as rendered.
                if (reloadtries < 3)
                {
                    if (compCount != screen.Components.Count)
                    {
                        reloadtries++;
                        wb.Navigate(this.screen.GetResourceString("designer/blank.html", true));
                    }
                }
            }
        }

        /// <summary>
        /// Forwards page script errors to the output panel when a scripting object exists; Handled
        /// is always set, so the browser's own error handling does not run.
        /// </summary>
        private void JavascriptErrorHandler(object sender, HtmlElementErrorEventArgs e)
        {
            if (this.mainForm.CurrentScriptingObject != null)
            {
                this.mainForm.CurrentScriptingObject.ShowInOutput((short)OutputMessageType.error, e.Description, e.Url.ToString(), e.LineNumber.ToString());
            }
            e.Handled = true;
        }

        /// <summary>
        /// Two drag formats are handled: a tree node means a resource from the explorer, added at
        /// position 0,0, and a button means a toolbox component held in the main form's
        /// LastDragged.
        /// </summary>
        private void htmlText_DragDrop(object sender, DragEventArgs e)
        {
            //resource
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                MainForm.Current.AddSelectedResource(0, 0);
            }

            //component
            if (e.Data.GetDataPresent("System.Windows.Forms.Button", false))
            {
                object dragged = MainForm.Current.LastDragged;
                if (dragged != null)
                {
                    // The dragged object gets this screen as parent and a fresh id before
                    // insertion, so the id is unique within this screen.
                    CTComponent component = (CTComponent)dragged;
                    component.Parent = this.screen;
                    component.Id = this.screen.GetNewComponentId();
                    try
                    {
                        InsertComponent(component);
                    }
                    catch (Exception)
                    {
                    }
                    // LastDragged is cleared whether or not insertion succeeded, so a later drop
                    // cannot insert the same instance again.
                    MainForm.Current.LastDragged = null;
                }
            }
        }

        private void htmlText_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Index 0 is the design tab and 1 the code tab; switching to design always reloads the
        /// blank page so the view reflects edits made in code, and switching to code reloads the
        /// editor from the model.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            CustomTabControl tabControl = (CustomTabControl)sender;
            if (tabControl.ActiveIndex == 0)
            { //design
                if (this.webBrowser != null && !this.webBrowser.IsDisposed)
                {
                    this.webBrowser.Navigate(this.screen.GetResourceString("designer/blank.html", true));
                }
            }
            if (tabControl.ActiveIndex == 1)
            { //editor
                LoadScreen();
            }
        }

        /// <summary>
        /// If a wizard is shown and returns false, nothing changes. Otherwise the component's
        /// serialized form becomes a wrapper node holding its generated HTML, gets id, data-role
        /// and style attributes, and is appended to the content div of the screen HTML, which is
        /// then stored back.
        /// </summary>
        public void InsertComponent(CTComponent comp, bool showWizard = true)
        {
            bool showcomp = true;
            if (showWizard)
            {
                showcomp = comp.ShowWizard();
            }
            if (showcomp)
            {
                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(Screen.Html);
                HtmlNode content = doc.DocumentNode.SelectSingleNode("//div[@id='content']");
                if (content == null) { MessageBox.Show("ERROR: Content div not found!"); return; }

                HtmlAgilityPack.HtmlDocument sdoc = new HtmlAgilityPack.HtmlDocument();
                sdoc.LoadHtml(comp.SerializeObject());
                // Only the first node of the serialized output is used as the wrapper, so
                // SerializeObject is expected to start with the element that represents the
                // component.
                HtmlNode componentNode = sdoc.DocumentNode.FirstChild;
                foreach (HtmlNode child in comp.GenerateHTML().ChildNodes)
                {
                    componentNode.AppendChild(child);
                }
                componentNode.SetAttributeValue("id", comp.Id);
                componentNode.SetAttributeValue("data-role", comp.GetType().Name);
                componentNode.SetAttributeValue("style", comp.Style);
                content.AppendChild(componentNode);
                // Read right after appending, so LastChild is the new component and this takes the
                // line of the node just before it, which is where the caret is then moved.
                int lineNumber = content.LastChild.PreviousSibling.Line;
                content.AppendChild(HtmlNode.CreateNode("\n\r"));
                string html = doc.DocumentNode.OuterHtml;
                //issue #26; text contains self-closing tags that are wrongly validated
                //issue #29; <input and <img tags do not get reformatted during rendering
                html = Regex.Replace(html, @"<input(.*?)>", @"<input$1 />");
                html = Regex.Replace(html, @"<img(.*?)>", @"<img$1 />");
                Screen.Html = html;

                if (Screen.ScreenWindow != null)
                {
                    Screen.ScreenWindow.MoveCaretToLine(lineNumber);
                    Screen.ScreenWindow.Focus();
                }
                // Selects the screen's last component in the explorer, then records an Add
                // revision keyed "screenId.componentId" with the component's type name.
                if (Screen.Components.Count > 0)
                {
                    MainForm.Current.SelectExplorerNode(Screen.Components.Last().ExplorerNode);
                }
                screen.Parent.setRevisionChange(new CTChange(RevisionSender.Component, RevisionEvent.Add, comp.Parent.Id + "." + comp.Id, comp.GetType().Name));
            }
        }

        /// <summary>
        /// Works on a style string of "key: value;" pairs. Each entry is added if its key is
        /// absent, otherwise the existing value is replaced; with toggle set, an exact existing
        /// match is removed instead. When the component's style is null the loop changes nothing.
        /// </summary>
        private void setStyle(CTComponent comp, string[] styles, Boolean toggle = false)
        {
            if (comp != null)
            {
                string style = comp.MainElementStyle;
                foreach (string s in styles)
                {
                    string sKey = s.Split(':')[0];
                    string sValue = s.Split(':')[1];

                    if (style != null)
                    {
                        if (style.Contains(sKey))
                        {
                            if (style.Contains(s) && toggle)
                            {
                                style = style.Replace(s, "");
                            }
                            else
                            {
                                // Example: style "color: #000000;" and entry "color: #FF0000;"
                                // give sBase " #000000", so "color: #000000;" is replaced with the
                                // new entry; the match relies on the single space after the colon
                                // used by these entries.
                                string sBase = style.Split(new string[] { sKey + ":" }, StringSplitOptions.None)[1].Split(';')[0];
                                style = style.Replace(sKey + ":" + sBase + ";", s);
                            }
                        }
                        else
                        {
                            style += s;
                        }
                    }
                }
                comp.MainElementStyle = style;
            }
        }
       
        private void reloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LoadScreen();    
        }

        /// <summary>
        /// The colour is written as six hex digits without alpha, e.g. R 255, G 128, B 0 becomes
        /// "#FF8000"; Cancel leaves the style untouched.
        /// </summary>
        private void toolStripButtonColor_Click(object sender, EventArgs e)
        {
            if (colorDialogFont.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                Color c = colorDialogFont.Color;
                setStyle(this.selectedComponent, new string[] { "color: " + String.Format("#{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B) + ";" });
            }
        }

        /// <summary>
        /// Shares the font colour dialog, so it opens with the last colour picked by either button.
        /// </summary>
        private void toolStripButtonBackground_Click(object sender, EventArgs e)
        {
            if (colorDialogFont.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                Color c = colorDialogFont.Color;
                setStyle(this.selectedComponent, new string[] { "background: " + String.Format("#{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B) + ";" });
            }
        }

        private void toolStripButtonUndo_Click(object sender, EventArgs e)
        {
            this.Screen.SetPreviousHtml();
        }

        private void toolStripButtonRedo_Click(object sender, EventArgs e)
        {
            this.Screen.SetNextHtml();
        }
        
        /// <summary>
        /// Toggle mode lets a second click remove the exact "font-weight: bold;" it added.
        /// </summary>
        private void toolStripButtonBold_Click(object sender, EventArgs e)
        {
            setStyle(this.selectedComponent, new string[] { "font-weight: bold;" }, true);
        }

        private void toolStripButtonItalic_Click(object sender, EventArgs e)
        {
            setStyle(this.selectedComponent, new string[] { "font-style: italic;" }, true);
        }

        private void toolStripButtonUnderline_Click(object sender, EventArgs e)
        {
            setStyle(this.selectedComponent, new string[] { "text-decoration: underline;" }, true);
        }

        /// <summary>
        /// All four alignment buttons toggle: clicking the active alignment removes it, and a
        /// different one replaces the existing text-align value.
        /// </summary>
        private void toolStripButtonJustify_Click(object sender, EventArgs e)
        {
            setStyle(this.selectedComponent, new string[] { "text-align: justify;" }, true);
        }

        private void toolStripButtonCenter_Click(object sender, EventArgs e)
        {
            setStyle(this.selectedComponent, new string[] { "text-align: center;" }, true);
        }

        private void toolStripButtonLeft_Click(object sender, EventArgs e)
        {
            setStyle(this.selectedComponent, new string[] { "text-align: left;" }, true);
        }

        private void toolStripButtonRight_Click(object sender, EventArgs e)
        {
            setStyle(this.selectedComponent, new string[] { "text-align: right;" }, true);
        }

        /// <summary>
        /// Example: "font-size: 14px;" parses " 14px" to 14 and becomes "font-size: 15px;". With no
        /// font-size present, 17px is appended; the existing value must be a whole number of pixels
        /// or int.Parse throws.
        /// </summary>
        private void toolStripButtonFontUp_Click(object sender, EventArgs e)
        {
            string tar = "font-size: 17px;";
            if (this.selectedComponent != null)
            {
                string sKey = tar.Split(':')[0];
                if (this.selectedComponent.MainElementStyle.Contains(sKey))
                {
                    string sBase = this.selectedComponent.MainElementStyle.Split(new string[] { sKey + ":" }, StringSplitOptions.None)[1].Split(';')[0];
                    int fs = int.Parse(sBase.Replace("px", ""));
                    this.selectedComponent.MainElementStyle = this.selectedComponent.MainElementStyle.Replace(sKey + ":" + sBase + ";", sKey + ": " + (fs + 1) + "px;");
                }
                else
                {
                    this.selectedComponent.MainElementStyle += tar;
                }
            }
        }

        /// <summary>
        /// Mirrors the font-up handler but subtracts 1px, and appends 15px when no font-size is
        /// set.
        /// </summary>
        private void toolStripButtonFontDown_Click(object sender, EventArgs e)
        {
            string tar = "font-size: 15px;";
            if (this.selectedComponent != null)
            {
                string sKey = tar.Split(':')[0];
                if (this.selectedComponent.MainElementStyle.Contains(sKey))
                {
                    string sBase = this.selectedComponent.MainElementStyle.Split(new string[] { sKey + ":" }, StringSplitOptions.None)[1].Split(';')[0];
                    int fs = int.Parse(sBase.Replace("px", ""));
                    this.selectedComponent.MainElementStyle = this.selectedComponent.MainElementStyle.Replace(sKey + ":" + sBase + ";", sKey + ": " + (fs - 1) + "px;");
                }
                else
                {
                    this.selectedComponent.MainElementStyle += tar;
                }
            }
        }

        /// <summary>
        /// Each border item sets all four sides at once, so choosing one side also zeroes the other
        /// three.
        /// </summary>
        private void bottomBorderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setStyle(this.selectedComponent, new string[] { "border-bottom: 1px solid #000;",
                "border-top: 0px;",
                "border-left: 0px;",
                "border-right: 0px;" });
        }

        private void topBorderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setStyle(this.selectedComponent, new string[] { "border-bottom: 0px;",
                "border-top: 1px solid #000;",
                "border-left: 0px;",
                "border-right: 0px;" });
        }

        private void leftBorderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setStyle(this.selectedComponent, new string[] { "border-bottom: 0px;",
                "border-top: 0px;",
                "border-left: 1px solid #000;",
                "border-right: 0px;" });
        }

        private void rightBorderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setStyle(this.selectedComponent, new string[] { "border-bottom: 0px;",
                "border-top: 0px;",
                "border-left: 0px;",
                "border-right: 1px solid #000;" });
        }

        private void noBorderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setStyle(this.selectedComponent, new string[] { "border-bottom: 0px;",
                "border-top: 0px;",
                "border-left: 0px;",
                "border-right: 0px;" });
        }

        private void allBordersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setStyle(this.selectedComponent, new string[] { "border-bottom: 1px solid #000;",
                "border-top: 1px solid #000;",
                "border-left: 1px solid #000;",
                "border-right: 1px solid #000;" });
        }

        /// <summary>
        /// Set after a Ctrl shortcut is handled, so the next PreviewKeyDown call returns without
        /// acting and is then cleared.
        /// </summary>
        bool _skipOnce=false;
        private void webBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (_skipOnce == true)
            {
                this._skipOnce = false;
                return;
            }
            // KeyData's string form matches only Control plus the letter; with Shift or Alt also
            // held the text differs and nothing happens. The scripting object is cast to
            // DesignerScriptingObject, so it must have been set through SetScriptingObject.
            if (e.KeyData.ToString() == "C, Control")
            {
                if (this.webBrowser.ObjectForScripting != null)
                {
                    ((DesignerScriptingObject)this.webBrowser.ObjectForScripting).Copy();
                }
                _skipOnce = true;
            }
            if (e.KeyData.ToString() == "V, Control")
            {
                if (this.webBrowser.ObjectForScripting != null)
                {
                    ((DesignerScriptingObject)this.webBrowser.ObjectForScripting).Paste(this.screen.Id);
                }
                _skipOnce = true;
            }
            if (e.KeyData.ToString() == "Z, Control")
            {
                if (this.webBrowser.ObjectForScripting != null)
                {
                    ((DesignerScriptingObject)this.webBrowser.ObjectForScripting).Undo(this.screen.Id);
                }
                _skipOnce = true;
            }
            if (e.KeyData.ToString() == "Y, Control")
            {
                if (this.webBrowser.ObjectForScripting != null)
                {
                    ((DesignerScriptingObject)this.webBrowser.ObjectForScripting).Redo(this.screen.Id);
                }
                _skipOnce = true;
            }
        }
    }
}
