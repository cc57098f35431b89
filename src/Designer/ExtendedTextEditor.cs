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
        /// Uses a blank component, so no text is preloaded. Load also falls back to the main form's
        /// active project.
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
            ToolStripDropDownMenu toolStripDM = new ToolStripDropDownMenu();
            toolStripDM.ShowImageMargin = false;
            this.toolStripMenuInsert.DropDown = toolStripDM;



            ToolStripMenuItem tsi = new ToolStripMenuItem();
            tsi.Text = "Text";
            toolStripDM.Items.Add(tsi);

            ToolStripMenuItem tsi2 = new ToolStripMenuItem();
            tsi2.Text = "Constant";
            toolStripDM.Items.Add(tsi2);

            ToolStripMenuItem tsi3 = new ToolStripMenuItem();
            tsi3.Text = "Variable";
            toolStripDM.Items.Add(tsi3);




            CTProject activeProject = MainForm.Current.ActiveProject;
            // When the component sits inside a project, that project's translations and variables
            // are used instead of the main form's active project.
            if (component != null && component.Parent != null && component.Parent.Parent != null)
                activeProject = component.Parent.Parent;
            var translations = activeProject.Translations.Where(t => t.Language == activeProject.ActiveLanguage)
                .OrderBy(t => t.Screen).ThenBy(t => t.Selector);


            ToolStripDropDownMenu toolStripDM3 = new ToolStripDropDownMenu();
            toolStripDM3.ShowImageMargin = false;
            tsi.DropDown = toolStripDM3;


            ToolStripDropDownMenu toolStripDM2 = new ToolStripDropDownMenu();
            ToolStripMenuItem ts1 = new ToolStripMenuItem();
            foreach (var tr in translations)
            {
                // Items arrive sorted by Screen, so a new screen submenu is opened only when the
                // screen changes. This relies on the ordering above to give each screen exactly
                // one submenu.
                if (ts1.Text != tr.Screen)
                {
                    ts1 = new ToolStripMenuItem();
                    ts1.Text = tr.Screen;
                    toolStripDM2 = new ToolStripDropDownMenu();
                    toolStripDM2.ShowImageMargin = false;
                    ts1.DropDown = toolStripDM2;
                    toolStripDM3.Items.Add(ts1);
                }
                // The edited component's own selector is left out so its text cannot reference
                // itself.
                if (tr.Selector != this.component.Id)
                {
                    ToolStripMenuItem ts2 = new ToolStripMenuItem();
                    // Entries on the "*" screen show the bare selector. Others are prefixed with
                    // their screen: screen "Main", selector "btnOk" gives "Main.btnOk", which is
                    // inserted as "[Main.btnOk]".
                    ts2.Text = (tr.Screen == "*" ? "" : tr.Screen + ".") + tr.Selector;
                    ts2.Click += new EventHandler(ts_Click);
                    toolStripDM2.Items.Add(ts2);
                }



            }


            List<object> lists = new List<object>();
            List<ScriptItem> iss = new List<ScriptItem>();
            // String properties each become a one-item list. Any other property is expanded one
            // level into its own properties, and each of those yields an item.
            foreach (var pia in typeof(ScriptingObject).GetProperties())
            {
                if (pia.PropertyType == typeof(string))
                {
                    var si = new ScriptItem();
                    setScriptItem(pia.GetCustomAttributes(true), ref si);
                    si.Function = si.Insert;
                    if (!String.IsNullOrEmpty(si.Name))
                    {
                        iss = new List<ScriptItem>();
                        iss.Add(si);
                        lists.Add(iss);
                    }
                }
                else
                {
                    var innerPias = pia.PropertyType.GetProperties();
                    iss = new List<ScriptItem>();
                    foreach (var innerPia in innerPias)
                    {
                        var si = new ScriptItem();
                        // The outer property's attribute is used on purpose, so each inner item
                        // gets the outer Insert with ".Inner" appended. For example, "Screen"
                        // becomes "Screen.Width".
                        setScriptItem(pia.GetCustomAttributes(true), ref si);
                        si.Insert += "." + innerPia.Name;
                        si.Function = si.Insert;
                        if (!String.IsNullOrEmpty(si.Name))
                        {
                            si.Name += " (" + innerPia.Name + ")";
                            si.Description += " (" + innerPia.Name + ")";
                            iss.Add(si);
                        }

                    }
                    // The list is added even when no inner item had a name; empty lists are
                    // skipped when the menu is built.
                    lists.Add(iss);
                }
            }

            ToolStripDropDownMenu toolStripMenu = new ToolStripDropDownMenu();
            toolStripMenu.ShowImageMargin = false;
            tsi2.DropDown = toolStripMenu;

            foreach (List<ScriptItem> sil in lists)
            {
                if (sil.Count() != 0)
                {
                    // A single item goes straight into the Constant menu under its full Function
                    // text.
                    if (sil.Count() == 1)
                    {
                        var si = sil[0];
                        ToolStripMenuItem ts = new ToolStripMenuItem();
                        ts.Text = si.Function;
                        ts.Tag = si;
                        ts.Click += new EventHandler(ss_Click);
                        toolStripMenu.Items.Add(ts);
                    }
                    else
                    {
                        //skupi ih :P
                        var firstFunction = sil[0].Insert.Split('.')[0];
                        // Grouped items share a prefix, so the submenu takes the text before the
                        // first dot of the first item. With "Screen.Width" that is "Screen", and
                        // item 218 shows "Width".
                        ToolStripMenuItem ts = new ToolStripMenuItem();
                        ts.Text = firstFunction;



                        ToolStripDropDownMenu toolStripM = new ToolStripDropDownMenu();
                        toolStripM.ShowImageMargin = false;
                        ts.DropDown = toolStripM;

                        foreach (var si in sil.OrderBy(x => x.Name))
                        {
                            ToolStripMenuItem tsSub = new ToolStripMenuItem();
                            tsSub.Text = si.Function.Split('.')[1];
                            tsSub.Tag = si;
                            tsSub.Click += new EventHandler(ss_Click);
                            toolStripM.Items.Add(tsSub);
                        }

                        toolStripMenu.Items.Add(ts);
                    }
                }
            }

            


            var variables = activeProject.Variables.OrderBy(v => v.Name);
            ToolStripDropDownMenu toolStripMenu1 = new ToolStripDropDownMenu();
            toolStripMenu1.ShowImageMargin = false;
            tsi3.DropDown = toolStripMenu1;

            foreach (var v in variables)
            {
                ToolStripMenuItem ts = new ToolStripMenuItem();
                ts.Text = v.Name;
                ts.Click += new EventHandler(fs_Click);
                toolStripMenu1.Items.Add(ts);
            }

            // The HTML style schema has to be set before the first highlighting pass below.
            this.htmlText.SyntaxHighlighter.InitStyleSchema(Language.HTML);

            // highlight syntax for the current range

            UpdateHighlighting();
        }
        private void ss_Click(object sender, EventArgs e)
        {
            // Constants are inserted as "{FenreVan.<Insert>}", for example
            // "{FenreVan.Screen.Width}".
            this.htmlText.InsertText("{FenreVan." + ((ScriptItem)((ToolStripMenuItem)sender).Tag).Insert + "}");
        }
        private void ts_Click(object sender, EventArgs e)
        {
            this.htmlText.InsertText("[" + ((ToolStripMenuItem)sender).Text + "]");
        }
        private void fs_Click(object sender, EventArgs e)
        {
            // Variables are inserted as "{FenreVan.Variables.<name>}".
            this.htmlText.InsertText("{FenreVan.Variables." + ((ToolStripMenuItem)sender).Text+ "}");
        }
        /// <summary>
        /// Every attribute with a non-empty Name overwrites the item, so the last such attribute
        /// wins. Description falls back to Name when empty.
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
        /// Restyles the whole text. BeginUpdate and EndUpdate hold back redrawing while the styles
        /// are reapplied.
        /// </summary>
        private void UpdateHighlighting()
        {
            // attach range of text to highlighter
            this.htmlText.BeginUpdate();
            this.htmlText.SyntaxHighlighter.HTMLSyntaxHighlight(this.htmlText.Range);

            this.htmlText.EndUpdate();
        }
        
        /// <summary>
        /// Fires after typing pauses, so highlighting is not redone on every keystroke.
        /// </summary>
        private void htmlText_TextChangedDelayed(object sender, TextChangedEventArgs e)
        {
            UpdateHighlighting();
        }



        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.component!=null)
            {
                // An exact type match is required, so subclasses of CTButton or CTLabel are not
                // written back. The constructor loads text under the same rule.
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

        private void ExtendedTextEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.component = null;
        }
    }
}
