/*
 * Lets the user edit a button's or label's translated label as HTML-highlighted text and insert
 * placeholder tokens into it. The constructor loads the component's current TranslatedLabel, and
 * OK writes the edited text back before the dialog closes. On load, the Insert tag menu is filled
 * from three sources: the project's translations for its active language, the members that
 * reflection finds on ScriptingObject and its nested types, and the project's variables. Each menu
 * item's click handler inserts a bracketed or braced token at the caret. Every delayed text change
 * re-runs HTML highlighting over the whole text.
 */
using FenreVan.Project;
using FenreVan.Project.Components;
using FastColoredTextBoxNS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using FenreVan.Properties;

namespace FenreVan.Designer
{
    public partial class ExtendedTextEditor : WizardForm
    {
        private string[] properties;
        /// <summary>
        /// The component is stored before InitializeComponent, and its text is loaded after it,
        /// because SetValue writes into htmlText, which InitializeComponent creates. The type tests
        /// compare exact runtime types, so a subclass of CTButton or CTLabel starts with an empty
        /// editor.
        /// </summary>
        public ExtendedTextEditor(CTComponent comp, string[] props)
        {
            this.component = comp;
            this.properties = props;
            InitializeComponent();

            if (comp.GetType()== typeof(CTButton))
            {
                this.SetValue(((CTButton)comp).TranslatedLabel);
            }
            if (comp.GetType() == typeof(CTLabel))
            {
                this.SetValue(((CTLabel)comp).TranslatedLabel);
            }
        }
        
        /// <summary>
        /// A fresh CTComponent gives the Load handler a component whose Id and Parent it can read.
        /// Because this component has no parent, the menus come from the main form's active
        /// project.
        /// </summary>
        public ExtendedTextEditor()
        {
            this.component = new CTComponent();
            InitializeComponent();
        }
        public void SetValue(string html)
        {
            this.htmlText.Text = html;
        }
        public string GetValue()
        {
            return this.htmlText.Text;
        }

        private void btnBold_Click(object sender, EventArgs e)
        {

        }

        private void btnItalic_Click(object sender, EventArgs e)
        {

        }

        private void btnUnderline_Click(object sender, EventArgs e)
        {

        }

        private void btnLanguage_Click(object sender, EventArgs e)
        {

        }

        private void btnScript_Click(object sender, EventArgs e)
        {

        }

        private void btnHtml_Click(object sender, EventArgs e)
        {

        }

        private void ExtendedTextEditor_Load(object sender, EventArgs e)
        {
            ToolStripDropDownMenu insertMenu = new ToolStripDropDownMenu();
            insertMenu.ShowImageMargin = false;
            this.toolStripMenuInsert.DropDown = insertMenu;



            ToolStripMenuItem textMenuItem = new ToolStripMenuItem();
            textMenuItem.Text = "Text";
            insertMenu.Items.Add(textMenuItem);

            ToolStripMenuItem constantMenuItem = new ToolStripMenuItem();
            constantMenuItem.Text = "Constant";
            insertMenu.Items.Add(constantMenuItem);

            ToolStripMenuItem variableMenuItem = new ToolStripMenuItem();
            variableMenuItem.Text = "Variable";
            insertMenu.Items.Add(variableMenuItem);




            // A component nested two levels below a project takes its menus from that project.
            // Otherwise the main form's active project is used.
            CTProject activeProject = MainForm.Current.ActiveProject;
            if (component != null && component.Parent != null && component.Parent.Parent != null)
                activeProject = component.Parent.Parent;
            // Sorting by Screen is what makes the grouping below work. The loop opens a new screen
            // submenu each time an entry's screen differs from the previous one, so unsorted input
            // would split one screen into several submenus.
            var translations = activeProject.Translations.Where(t => t.Language == activeProject.ActiveLanguage)
                .OrderBy(t => t.Screen).ThenBy(t => t.Selector);


            ToolStripDropDownMenu textMenu = new ToolStripDropDownMenu();
            textMenu.ShowImageMargin = false;
            textMenuItem.DropDown = textMenu;


            ToolStripDropDownMenu screenMenu = new ToolStripDropDownMenu();
            ToolStripMenuItem screenMenuItem = new ToolStripMenuItem();
            foreach (var tr in translations)
            {
                if (screenMenuItem.Text != tr.Screen)
                {
                    screenMenuItem = new ToolStripMenuItem();
                    screenMenuItem.Text = tr.Screen;
                    screenMenu = new ToolStripDropDownMenu();
                    screenMenu.ShowImageMargin = false;
                    screenMenuItem.DropDown = screenMenu;
                    textMenu.Items.Add(screenMenuItem);
                }
                // A translation whose Selector equals the edited component's Id is left out, so
                // the label is not offered its own entry. The screen submenu has already been
                // added before this test.
                if (tr.Selector != this.component.Id)
                {
                    ToolStripMenuItem selectorMenuItem = new ToolStripMenuItem();
                    // A screen of "*" shows the bare selector. Any other screen is prefixed, so
                    // screen "Main" with selector "title" gives "Main.title", which textItem_Click
                    // inserts as "[Main.title]".
                    selectorMenuItem.Text = (tr.Screen == "*" ? "" : tr.Screen + ".") + tr.Selector;
                    selectorMenuItem.Click += new EventHandler(textItem_Click);
                    screenMenu.Items.Add(selectorMenuItem);
                }



            }


            List<object> itemLists = new List<object>();
            List<ScriptItem> items = new List<ScriptItem>();
            // Each public property of ScriptingObject yields one list. A string property gives a
            // one-item list, added only when its attribute supplies a Name. Any other property
            // gives one item per property of its type, and that list is added even when it is
            // empty.
            foreach (var property in typeof(ScriptingObject).GetProperties())
            {
                if (property.PropertyType == typeof(string))
                {
                    var si = new ScriptItem();
                    setScriptItem(property.GetCustomAttributes(true), ref si);
                    si.Function = si.Insert;
                    if (!String.IsNullOrEmpty(si.Name))
                    {
                        items = new List<ScriptItem>();
                        items.Add(si);
                        itemLists.Add(items);
                    }
                }
                else
                {
                    var innerProperties = property.PropertyType.GetProperties();
                    items = new List<ScriptItem>();
                    foreach (var innerProperty in innerProperties)
                    {
                        var si = new ScriptItem();
                        // Attributes are read from the outer property, so every item in a group
                        // starts with the same Name, Description and Insert, and the inner
                        // property name is appended to tell them apart. For example, an outer
                        // Insert of "Form" with inner property Height gives Insert "Form.Height"
                        // and a Name ending in " (Height)".
                        setScriptItem(property.GetCustomAttributes(true), ref si);
                        si.Insert += "." + innerProperty.Name;
                        si.Function = si.Insert;
                        if (!String.IsNullOrEmpty(si.Name))
                        {
                            si.Name += " (" + innerProperty.Name + ")";
                            si.Description += " (" + innerProperty.Name + ")";
                            items.Add(si);
                        }

                    }
                    itemLists.Add(items);
                }
            }

            ToolStripDropDownMenu constantMenu = new ToolStripDropDownMenu();
            constantMenu.ShowImageMargin = false;
            constantMenuItem.DropDown = constantMenu;

            foreach (List<ScriptItem> itemList in itemLists)
            {
                // Empty lists are skipped. A one-item list becomes a direct entry showing its full
                // Function, so a nested type with a single property appears as "Prefix.Name"
                // rather than inside a submenu.
                if (itemList.Count() != 0)
                {
                    if (itemList.Count() == 1)
                    {
                        var si = itemList[0];
                        ToolStripMenuItem ts = new ToolStripMenuItem();
                        ts.Text = si.Function;
                        ts.Tag = si;
                        ts.Click += new EventHandler(constantItem_Click);
                        constantMenu.Items.Add(ts);
                    }
                    else
                    {
                        //skupi ih :P
                        var firstFunction = itemList[0].Insert.Split('.')[0];
                        // Grouped items share a prefix, so the submenu takes the text before the
                        // first dot of the first item. With "Screen.Width" that is "Screen", and
                        // its item shows "Width".
                        ToolStripMenuItem ts = new ToolStripMenuItem();
                        ts.Text = firstFunction;



                        ToolStripDropDownMenu groupMenu = new ToolStripDropDownMenu();
                        groupMenu.ShowImageMargin = false;
                        ts.DropDown = groupMenu;

                        // Children are ordered by Name. Each child shows only the segment after
                        // the first dot of Function, which here equals Insert.
                        foreach (var si in itemList.OrderBy(x => x.Name))
                        {
                            ToolStripMenuItem tsSub = new ToolStripMenuItem();
                            tsSub.Text = si.Function.Split('.')[1];
                            tsSub.Tag = si;
                            tsSub.Click += new EventHandler(constantItem_Click);
                            groupMenu.Items.Add(tsSub);
                        }

                        constantMenu.Items.Add(ts);
                    }
                }
            }

            


            // Variables are listed by name. The click handler reads the name back from the item
            // text, so no Tag is set.
            var variables = activeProject.Variables.OrderBy(v => v.Name);
            ToolStripDropDownMenu variableMenu = new ToolStripDropDownMenu();
            variableMenu.ShowImageMargin = false;
            variableMenuItem.DropDown = variableMenu;

            foreach (var v in variables)
            {
                ToolStripMenuItem ts = new ToolStripMenuItem();
                ts.Text = v.Name;
                ts.Click += new EventHandler(variableItem_Click);
                variableMenu.Items.Add(ts);
            }

            // Sets up the HTML styles that UpdateHighlighting applies, then highlights the text
            // the constructor loaded.
            this.htmlText.SyntaxHighlighter.InitStyleSchema(Language.HTML);

            // highlight syntax for the current range

            UpdateHighlighting();
        }
        private void constantItem_Click(object sender, EventArgs e)
        {
            // Constants are inserted as "{FenreVan.<Insert>}", for example
            // "{FenreVan.Screen.Width}".
            this.htmlText.InsertText("{FenreVan." + ((ScriptItem)((ToolStripMenuItem)sender).Tag).Insert + "}");
        }
        private void textItem_Click(object sender, EventArgs e)
        {
            // The item text already carries any screen prefix, so the token is just that text in
            // square brackets.
            this.htmlText.InsertText("[" + ((ToolStripMenuItem)sender).Text + "]");
        }
        private void variableItem_Click(object sender, EventArgs e)
        {
            // Variables are inserted as "{FenreVan.Variables.<name>}".
            this.htmlText.InsertText("{FenreVan.Variables." + ((ToolStripMenuItem)sender).Text+ "}");
        }
        /// <summary>
        /// Fields are copied from each ScriptItemDescription attribute that has a non-empty Name,
        /// so when several match, the last one wins. Description falls back to Name when it is
        /// empty.
        /// </summary>
        private void setScriptItem(object[] attributes, ref ScriptItem si)
        {
            foreach (var attribute in attributes)
            {

                var scriptIt = attribute as ScriptItemDescription;
                if (!String.IsNullOrEmpty(scriptIt.Name))
                {
                    si.Description = String.IsNullOrEmpty(scriptIt.Description) ? scriptIt.Name : scriptIt.Description;
                    si.Insert = scriptIt.Insert;
                    si.Name = scriptIt.Name;
                    si.Simple = scriptIt.Simple;
                }
            }
        }

        /// <summary>
        /// Re-highlights the whole text rather than only the changed range. BeginUpdate and
        /// EndUpdate bracket the pass as a single update.
        /// </summary>
        private void UpdateHighlighting()
        {
            // attach range of text to highlighter
            this.htmlText.BeginUpdate();
            this.htmlText.SyntaxHighlighter.HTMLSyntaxHighlight(this.htmlText.Range);

            this.htmlText.EndUpdate();
        }
        
        /// <summary>
        /// Uses the delayed event, so highlighting runs once edits settle rather than on every
        /// keystroke.
        /// </summary>
        private void htmlText_TextChangedDelayed(object sender, TextChangedEventArgs e)
        {
            UpdateHighlighting();
        }



        /// <summary>
        /// The button's DialogResult is OK, so the form closes after this handler has run. The text
        /// is written back only for the exact CTButton and CTLabel types, the same ones the
        /// constructor reads from.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.component!=null)
            {
                if (this.component.GetType() == typeof(CTButton))
                {
                    ((CTButton)this.component).TranslatedLabel = this.htmlText.Text;
                }
                 if (this.component.GetType() == typeof(CTLabel))
                {
                    ((CTLabel)this.component).TranslatedLabel = this.htmlText.Text;
                }
            }
        }

        private void textToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Clears the component reference once the dialog has closed. The OK handler has already
        /// run by then, so any edit has already been written back.
        /// </summary>
        private void ExtendedTextEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.component = null;
        }
    }
}
