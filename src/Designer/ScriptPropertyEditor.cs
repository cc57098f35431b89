/*
 * Provides a script editor control with two modes. Simple mode shows one scripting-object method
 * call as a form of typed input fields. Advanced mode is a syntax-highlighted JavaScript editor
 * with autocomplete and category insert lists. On load it reflects over ScriptingObject's methods
 * and properties, and reads the active project's variables and the last selected screen's
 * components, to build categorized ScriptItem lists and the autocomplete keywords. Switching modes
 * converts the code: generateForm parses a single call into fields, setTextFromSimple writes the
 * fields back as FenreVan.Name(args);, and code that does not fit the simple form falls back to
 * advanced mode. Each delayed text change re-highlights the code and compiles it to show or hide a
 * syntax error bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using FenreVan.Project;
using FastColoredTextBoxNS;

namespace FenreVan.Designer
{
    [ToolboxItem(false)]
    public partial class ScriptPropertyEditor : UserControl
    {
        /// <summary>
        /// Only builds the designer layout. The lists, autocomplete menu and starting mode are set
        /// up later in the Load handler, so text given through SetValue before the control loads
        /// decides whether Load tries simple mode.
        /// </summary>
        public ScriptPropertyEditor()
        {
            InitializeComponent();
        }

        #region content

        //javascript
        string[] keywords = new string[0]{};
        string[] methods = new string[0]{};
        string[] snippets = new string[] { "if(^)\n{\n;\n}", "if(^)\n{\n;\n}\nelse\n{\n;\n}", "for(^;;)\n{\n;\n}", "while(^)\n{\n;\n}", "do${\n^;\n}while();", "switch(^)\n{\ncase : break;\n}" };
        string[] declarationSnippets = new string[] { "function ^()\n{\n}" };
        #endregion

        /// <summary>
        /// Insert-list contents for each category, filled by the load methods during Load. The
        /// method and constant lists also hold non-selectable header items that carry only a
        /// Category. Sorting by Category then Name puts each header first in its group, because a
        /// null Name sorts before any string.
        /// </summary>
        private List<ScriptItem> VariableScriptItems;
        private List<ScriptItem> ConstantScriptItems;
        private List<ScriptItem> MethodScriptItems;
        private List<ScriptItem> ComponentScriptItems;
        /// <summary>
        /// Subset of the method items whose attribute marks them Simple, plus their own category
        /// headers. Its order is the order of comboSmplInserts.Items, which generateForm relies on
        /// when it selects an item by index.
        /// </summary>
        private List<ScriptItem> SimpleMethodScriptItems;

        /// <summary>
        /// Full dotted names with the FenreVan. prefix, collected while loading. Load merges both
        /// lists and sorts them into keywords for the autocomplete menu.
        /// </summary>
        private List<string> newkeywords = new List<string>();
        private List<string> newmethods = new List<string>();

        /// <summary>
        /// Message from the most recent compile that had errors, shown when the error bar is
        /// clicked. A later successful compile hides the bar but leaves this text as it was.
        /// </summary>
        private string jserrormessage;

        /// <summary>
        /// Returns the editor text as it stands. In simple mode the fields are written into it only
        /// by setTextFromSimple, which runs on OK and when switching to advanced mode.
        /// </summary>
        public string GetValue()
        {
            return htmlText.Text;
        }

        /// <summary>
        /// Replaces the whole editor text, which leads to the delayed change handling and so to a
        /// re-highlight and compile.
        /// </summary>
        public void SetValue(string val)
        {
            htmlText.Text = val;
        }

        /// <summary>
        /// Autocomplete popup attached to htmlText in Load; its items come from the keywords array.
        /// </summary>
        AutocompleteMenu popupMenu;

        /// <summary>
        /// Runs after typing pauses. It re-highlights the whole text as JavaScript and then
        /// compiles it. The error bar is hidden before compiling and shown again only when the
        /// compiler reports errors, so a successful compile removes a stale bar.
        /// </summary>
        private void htmlText_TextChangedDelayed(object sender, TextChangedEventArgs e)
        {
            htmlText.SyntaxHighlighter.JScriptSyntaxHighlight(htmlText.Range);
            // A new compiler is created and disposed for every check.
            using (JavaScriptCompiler c = new JavaScriptCompiler())
            {
                txtJSError.Visible = false;
                c.Compile(htmlText.Text);

                if (c.HasErrors)
                {
                    jserrormessage = c.ErrorMessage;
                    txtJSError.Visible = true;
                }
            }
        }

        private void ScriptPropertyEditor_Load(object sender, EventArgs e)
        {
            // Both body panels sit in panelBody. Filling them here lets the mode switch work by
            // visibility alone.
            panelAdvanced.Dock = DockStyle.Fill;
            panelSimpleWrapper.Dock = DockStyle.Fill;
            // Sets up the JavaScript style schema before any highlighting call uses it.
            htmlText.SyntaxHighlighter.InitStyleSchema(Language.JS);

            // Create autocomplete popup menu
            loadMethods();
            loadConstants();
            loadVariables();
            loadComponents();

            // Merges the method and keyword names into one sorted array that replaces the empty
            // keywords. All four loaders above must have run first, and BuildAutocompleteMenu
            // below reads the result.
            List<string> lst = new List<string>();
            lst.AddRange(newmethods);
            lst.AddRange(newkeywords);
            lst.Sort();

            keywords = lst.ToArray();


            // Uses imageList1, whose image at index 1 every keyword item shows.
            popupMenu = new AutocompleteMenu(htmlText);
            popupMenu.ImageList = imageList1;
            // The pattern includes '.', so the typed fragment covers a whole dotted path; that is
            // why keywords carry the full FenreVan. prefix.
            popupMenu.SearchPattern = @"[\w\.:=!<>]";
            popupMenu.Items.MaximumSize = new System.Drawing.Size(400, 300);
            popupMenu.Items.Width = 400;
           
            BuildAutocompleteMenu();
            // Selecting Methods fires comboCategory_SelectedIndexChanged, which binds both insert
            // combos. This must happen before setSimple, because generateForm selects an item of
            // comboSmplInserts by index.
            comboCategory.SelectedIndex = 0;
            // Both labels are cleared after the binding, so they start empty whatever the binding
            // selected.
            lblFunction.Text = "";
            lblDescription.Text = "";
            // Non-empty text starts in simple mode, which may fall back to advanced. Empty text
            // keeps the designer layout, where the simple panel is already visible.
            if (!string.IsNullOrEmpty(htmlText.Text))
            {
                setSimple();
            }

            comboSmplInserts.PropertySelector = (col => col.Cast<SPEComboBoxItem>().Select(p => p.Description));
            comboSmplInserts.SuggestBoxHeight = 50;

            comboAdvInserts.PropertySelector = (col => col.Cast<SPEComboBoxItem>().Select(p => p.Description));
            comboAdvInserts.SuggestBoxHeight = 50;
        }

        /// <summary>
        /// Indexes follow the designer's item order: 0 Methods, 1 Constants, 2 Variables, 3
        /// Components. Indexes 1 to 3 change only comboAdvInserts, while 0 also rebinds the
        /// simple-mode combo. An index of -1 does nothing.
        /// </summary>
        private void comboCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboCategory.SelectedIndex == 0)
            {
                showMethods();
            }

            if (comboCategory.SelectedIndex == 1)
            {
                showConstants();
            }

            if (comboCategory.SelectedIndex == 2)
            {
                showVariables();
            }

            if (comboCategory.SelectedIndex == 3)
            {
                showComponents();
            }  
        }

        /// <summary>
        /// Builds one selectable item per component of the last selected screen, each inserting
        /// Components.&lt;Id&gt;. With no selected screen, or a screen with no components, the list
        /// stays empty. Name holds the Id, so the sort orders items by Id.
        /// </summary>
        private void loadComponents()
        {
            ComponentScriptItems = new List<ScriptItem>();

            if (MainForm.Current.LastSelectedScreen != null && MainForm.Current.LastSelectedScreen.Components.Count() > 0)
            {
                foreach (var c in MainForm.Current.LastSelectedScreen.Components)
                {
                    ScriptItem si = new ScriptItem();

                    // The keyword carries the FenreVan. prefix that the Insert button adds, so
                    // both spell the same path.
                    newkeywords.Add("FenreVan.Components." + c.Id);//Id
                    si.Insert = "Components." + c.Id;
                    si.Selectable = true;
                    si.Name = c.Id;
                    si.Function = si.Insert;
                    ComponentScriptItems.Add(si);
                }

                ComponentScriptItems = ComponentScriptItems.OrderBy(v => v.Name).ToList();
            }
        }

        /// <summary>
        /// Builds one item per project variable, each inserting Variables.&lt;Name&gt;, with a
        /// description taken from its type, and sorts them by name.
        /// </summary>
        private void loadVariables()
        {
            VariableScriptItems = new List<ScriptItem>();

            foreach (var v in MainForm.Current.ActiveProject.Variables)
            {
                ScriptItem si = new ScriptItem();

                newkeywords.Add("FenreVan.Variables." + v.Name);
                si.Insert = "Variables." + v.Name;
                si.Name = v.Name;
                si.Function = si.Insert;
                // VariableType is an int compared with the enum values. Any value other than
                // String or Integer is described as an array.
                switch (v.VariableType)
                {
                    case (int)CTVariable.VarType.String: si.Description = "Type: String";
                        break;
                    case (int)CTVariable.VarType.Integer: si.Description = "Type: Int";
                        break;
                    default: si.Description = "Type: Array"; 
                        break;
                }
               
                VariableScriptItems.Add(si);
            }

            VariableScriptItems = VariableScriptItems.OrderBy(v => v.Name).ToList();
        }

        /// <summary>
        /// Builds constant items from ScriptingObject's public properties. String properties become
        /// items in a General category. Every other property is expanded one level: each inner
        /// property becomes an item whose Insert extends the outer attribute's Insert and whose
        /// category is the outer attribute's Name. Items without a described Name are dropped, and
        /// the result is sorted by Category then Name.
        /// </summary>
        private void loadConstants()
        {
            ConstantScriptItems = new List<ScriptItem>();
            PropertyInfo[] properties = typeof(ScriptingObject).GetProperties();
            List<string> cats = new List<string>();

            foreach (var p in properties)
            {
                if (p.PropertyType == typeof(string))
                {
                    string category = "General";

                    // cats records which categories already have a header. A category gets one
                    // header, added with the first property seen in it, and the header stays even
                    // if that property's item is dropped.
                    if (!cats.Contains(category))
                    {
                        ConstantScriptItems.Add(new ScriptItem { Category = category, Selectable = false });
                        cats.Add(category);  
                    }

                    ScriptItem si = new ScriptItem();
                    // Item fields come from the property's ScriptItemDescription attribute.
                    // Function mirrors Insert because a constant has no parameter list to show.
                    setScriptItem(p.GetCustomAttributes(true), ref si);
                    si.Function = si.Insert;
                    si.Category = category;

                    if (!string.IsNullOrEmpty(si.Name))
                    {
                        ConstantScriptItems.Add(si);
                        newkeywords.Add("FenreVan." + si.Insert);
                    }
                }
                else
                {
                    // properties is an object and we probably cannot calcuate their value here.
                    //so I reflect their properties and record the property info. 
                    foreach (var innerProperty in p.PropertyType.GetProperties())
                    {
                        ScriptItem si = new ScriptItem();
                        // Attributes are read from the outer property each time, so every inner
                        // item starts from the outer description. Example: outer Insert X with
                        // inner property Y gives Insert X.Y, the outer Name as category, Y as
                        // name, and the description suffixed with (Y).
                        setScriptItem(p.GetCustomAttributes(true), ref si);
                        si.Insert += "." + innerProperty.Name;
                        si.Function = si.Insert;
                        string category = si.Name;
                        if (!cats.Contains(category))
                        {
                            ConstantScriptItems.Add(new ScriptItem { Category = category, Selectable = false });
                            cats.Add(category);
                        }

                        if (!string.IsNullOrEmpty(si.Name))
                        {
                            si.Category = category;
                            si.Name = innerProperty.Name;
                            si.Description += " (" + innerProperty.Name + ")";
                            ConstantScriptItems.Add(si);
                            newkeywords.Add("FenreVan." + si.Insert);
                        }
                    }
                }
            }

            ConstantScriptItems = ConstantScriptItems.OrderBy(x => x.Category).ThenBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Fills si from each ScriptItemDescription attribute that has a non-empty Name; when there
        /// are several, the last one wins. With none, si is left unchanged, so its Name stays empty
        /// and every caller drops it.
        /// </summary>
        private void setScriptItem(object[] attributes, ref ScriptItem si)
        {
            foreach (var attribute in attributes)
            {
                var description = attribute as ScriptItemDescription;

                if (!string.IsNullOrEmpty(description.Name))
                {
                    // The description falls back to the Name when no description text is given.
                    si.Description = string.IsNullOrEmpty(description.Description) ? description.Name : description.Description;
                    si.Insert = description.Insert;
                    si.Name = description.Name;
                    si.Category = getCategory(description.Category);
                    si.Simple = description.Simple;
                    si.Selectable = true;
                }
            }
        }

        /// <summary>
        /// Maps the attribute category enum to its display name. A value not listed maps to an
        /// empty string, so such items share one unnamed category.
        /// </summary>
        private string getCategory(ScriptItemDescription.ScriptItemCategory cat)
        {
            string retval = "";
            switch (cat)
            {
                case ScriptItemDescription.ScriptItemCategory.Property:
                    retval = "Property";
                    break;
                case ScriptItemDescription.ScriptItemCategory.Component:
                    retval = "Component";
                    break;
                case ScriptItemDescription.ScriptItemCategory.CCA:
                    retval = "CCA";
                    break;
                case ScriptItemDescription.ScriptItemCategory.Interface:
                    retval = "Interface";
                    break;

                case ScriptItemDescription.ScriptItemCategory.Variables:
                    retval = "Variables";
                    break;
                case ScriptItemDescription.ScriptItemCategory.Navigation:
                    retval = "Navigation";
                    break;
                case ScriptItemDescription.ScriptItemCategory.Communication:
                    retval = "Communication";
                    break;
                case ScriptItemDescription.ScriptItemCategory.Telephony:
                    retval = "Telephony";
                    break;
                case ScriptItemDescription.ScriptItemCategory.System:
                    retval = "System";
                    break;
            }

            return retval;
        }

        /// <summary>
        /// Builds the method lists from the public instance methods declared directly on
        /// ScriptingObject. Each described method becomes an item with its parameters and a
        /// signature built from parameter type names; for example a method F(string a, int b) gets
        /// F(String a, Int32 b). Methods flagged Simple are also added to the simple list. Each
        /// list gets one header per category, added after the first method of that category and
        /// moved before it by the final sort.
        /// </summary>
        private void loadMethods()
        {
            MethodScriptItems = new List<ScriptItem>();
            List<string> cats = new List<string>();

            SimpleMethodScriptItems = new List<ScriptItem>();
            List<string> scats = new List<string>();
            
            // get the methods info for ScriptingObject class 
            MethodInfo[] methods = typeof(ScriptingObject).GetMethods(BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public);
            foreach (var m in methods)
            {
                ScriptItem si = new ScriptItem();
                setScriptItem(m.GetCustomAttributes(true), ref si);
                // This ParameterInfo array drives generateForm's argument checks and field
                // creation, so its order is the order of the simple-mode fields.
                si.Parameters = m.GetParameters();
                si.Function = m.Name + "(" + string.Join(", ", (from x in m.GetParameters() select x.ParameterType.Name + " " + x.Name).ToArray())
                                         + ")";

                if (!string.IsNullOrEmpty(si.Name))
                {
                    // Method names go to newmethods rather than newkeywords; Load merges both
                    // lists.
                    newmethods.Add("FenreVan." + si.Insert);
                    MethodScriptItems.Add(si);

                    if (!cats.Contains(si.Category))
                    {
                        MethodScriptItems.Add(new ScriptItem { Category = si.Category, Selectable = false }); //Category
                        cats.Add(si.Category); //Category
                    }

                    if (si.Simple)
                    {
                        SimpleMethodScriptItems.Add(si);

                        if (!scats.Contains(si.Category))
                        {
                            SimpleMethodScriptItems.Add(new ScriptItem { Category = si.Category, Selectable = false }); //Category
                            scats.Add(si.Category); //Category
                        }
                    }
                }
            }

            MethodScriptItems = MethodScriptItems.OrderBy(x => x.Category).ThenBy(x => x.Name).ToList();
            SimpleMethodScriptItems = SimpleMethodScriptItems.OrderBy(x => x.Category).ThenBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Rebinds both insert combos. Header rows show their category; item rows show three spaces
        /// and the name. For example, an item named Foo in category Bar appears as "   Foo"
        /// somewhere below a row reading "Bar".
        /// </summary>
        private void showMethods()
        {
            comboSmplInserts.DataSource = (from x in SimpleMethodScriptItems select new SPEComboBoxItem { Item = x, Description = (string.IsNullOrEmpty(x.Name) ? x.Category : "   ") + (string.IsNullOrEmpty(x.Name) ? "" : x.Name) }).ToList();
            comboSmplInserts.DisplayMember = "Description";

            comboAdvInserts.DataSource = (from x in MethodScriptItems select new SPEComboBoxItem { Item = x, Description = (string.IsNullOrEmpty(x.Name) ? x.Category : "   ") + (string.IsNullOrEmpty(x.Name) ? "" : x.Name) }).ToList();
            comboAdvInserts.DisplayMember = "Description";
        }

        private void showConstants()
        {
            comboAdvInserts.DataSource = (from x in ConstantScriptItems select new SPEComboBoxItem { Item = x, Description = (string.IsNullOrEmpty(x.Name) ? x.Category : "   ") + (string.IsNullOrEmpty(x.Name) ? "" : x.Name) }).ToList();
            comboAdvInserts.DisplayMember = "Description";
        }

        /// <summary>
        /// Variables and components have no headers, so their rows show only the name.
        /// </summary>
        private void showVariables()
        {
            comboAdvInserts.DataSource = (from x in VariableScriptItems select new SPEComboBoxItem { Item = x, Description = x.Name }).ToList();
            comboAdvInserts.DisplayMember = "Description";
        }

        private void showComponents()
        {
            comboAdvInserts.DataSource = (from x in ComponentScriptItems select new SPEComboBoxItem { Item = x, Description = x.Name }).ToList();
            comboAdvInserts.DisplayMember = "Description";
        }

        /// <summary>
        /// Checks that code is exactly one call ending in ");": one "(" outside quotes, one ")"
        /// directly followed by ";", and nothing after it. Quote state toggles on each double quote
        /// not preceded by a backslash. Example: PlaySound("a.wav"); has "(" at 9 and ");" at 17
        /// and 18, leaving nextindex at 19, equal to the length, so it passes. a(b()); has two "("
        /// and fails, as does a trailing space after ";". Empty code passes.
        /// </summary>
        private bool validateSimpleSyntax(string code)
        {
            bool retval = false;
            bool inquotes = false;

            List<string> meths = new List<string>();

            int obracket = 0;
            int cbracket = 0;
            int metcount = 0;
            int nextindex = 0;
            // get all the code not inbetween double quotes
            for (int i = 0; i < code.Length; i++)
            {
                if (code[i] == '"')
                {
                    if (i == 0 || code[i - 1] != '\\')
                    {
                        inquotes = !inquotes;
                    }
                }

                if (code[i] == '(' && !inquotes)
                {
                    meths.Add(code.Substring(nextindex, i - nextindex));
                    nextindex = i + 1;
                    obracket++;
                    metcount++;
                }

                if (code[i] == ')' && !inquotes)
                {
                    // A ")" at the very end, or one not followed by ";", is not counted, and the
                    // check then fails.
                    if (i + 1 < code.Length)
                    {
                        if (code[i + 1] == ';')
                        {
                            cbracket++;
                            i++;
                            nextindex = i + 1;
                        }
                    }
                }
            }

            if (((obracket == 1 && cbracket == 1 && metcount == 1) && (nextindex == code.Length)) || string.IsNullOrEmpty(code))
            {
                retval = true;
            }

            return retval;
        }

        /// <summary>
        /// Rebuilds panelSimple as a form for one method call and reports whether the call fits
        /// simple mode. It returns false, without touching the panel, when the syntax check fails.
        /// It also returns false when no simple method matches, or when the arguments are too many
        /// or have the wrong shape. Empty code clears the panel and returns true.
        /// </summary>
        private bool generateForm(string myitem)
        {
            bool retval = false;
            
            // render simple version 
            if (validateSimpleSyntax(myitem))
            {
                panelSimple.Controls.Clear();
                retval = true;
                if (!string.IsNullOrEmpty(myitem.Trim()))
                {

                    ScriptItem si = new ScriptItem();
                    int i = 0;
                    int index = -1;

                    // find selected method
                    foreach (var p in SimpleMethodScriptItems)
                    {
                        // Matches by the text before the first "(" in both strings. The loop does
                        // not stop at a match, so if several items share that name the last one is
                        // chosen. The index counts header rows too, which keeps it aligned with
                        // comboSmplInserts.Items.
                        if (p.Insert != null && p.Insert.Split('(')[0] == myitem.Split('(')[0])
                        {
                            si = p;
                            index = i;
                        }
                        i++;
                    }

                    lblFunction.Text = "";
                    lblDescription.Text = "";

                    if (index > -1)
                    {
                        // parameters stuff 
                        lblFunction.Text = si.Function;
                        lblDescription.Text = si.Description;

                        // The handler is detached while selecting, so the selection does not call
                        // generateForm again and overwrite the editor text.
                        comboSmplInserts.SelectedIndexChanged -= comboSmplInserts_SelectedIndexChanged;
                        comboSmplInserts.SelectedItem = comboSmplInserts.Items[index];
                        comboSmplInserts.SelectedIndexChanged += comboSmplInserts_SelectedIndexChanged;

                        // Arguments are the text between the first "(" and the last ")". Example:
                        // Foo("a", 2); gives "a", 2, which getParams splits into two entries.
                        int firstindex = myitem.IndexOf('(') + 1;
                        int lastindex = myitem.LastIndexOf(')');
                        // extract paramters
                        string forparams = myitem.Substring(firstindex, lastindex - firstindex);
                        // separate them
                        List<string> myparams = getParams(forparams);

                        int j = 0;
                        foreach (string s in myparams)
                        {
                            // A string argument must be a quoted literal and an int argument must
                            // parse, and there may be no more arguments than parameters. Otherwise
                            // the form is still built, but false is returned and the caller falls
                            // back to advanced mode.
                            if (j >= si.Parameters.Length)
                            {
                                retval = false;
                                break;
                            }
                            // Either an escaped or a plain opening quote counts as a quoted
                            // literal.
                            if (si.Parameters[j].ParameterType == typeof (string) && !s.StartsWith("\\\"") && !s.StartsWith("\""))
                            {
                                retval = false;
                            }

                            if (si.Parameters[j].ParameterType == typeof(int))
                            {
                                int outi = -1;
                                if (!int.TryParse(s, out outi))
                                {
                                    retval = false;
                                }
                            }

                            j++;
                        }
                        // Missing arguments show as empty fields.
                        while (myparams.Count < si.Parameters.Length) myparams.Add("");

                        // Each parameter adds a 90-pixel label and a 230-pixel input named after
                        // the parameter, placed in sequence by the FlowLayoutPanel. Inputs carry a
                        // Type in Tag and labels do not. setTextFromSimple and wizbtn_Click use
                        // this to tell inputs from labels and to decide how to write each value
                        // back.
                        if (!string.IsNullOrEmpty(si.Insert))
                        {
                            int k = 0;
                            foreach (var p in si.Parameters)
                            {
                                // String and object parameters with one of the known ID names get
                                // a drop-down of project values that still accepts typed text; all
                                // others get a text box. Surrounding quotes are removed from the
                                // argument for display.
                                if (p.ParameterType == typeof(string) || p.ParameterType == typeof(object))
                                {
                                    Label name = new Label();
                                    name.TextAlign = ContentAlignment.MiddleLeft;
                                    name.Text = p.Name + ":";
                                    name.Width = 90;

                                    panelSimple.Controls.Add(name);

                                    if (p.Name == "screenID")
                                    {
                                        ComboBox cmbScreens = new ComboBox();
                                        foreach (var s in MainForm.Current.ActiveProject.Screens)
                                        {
                                            cmbScreens.Items.Add(s.Id);
                                        }
                                        cmbScreens.Text = removeQuotes(myparams[k]);
                                        cmbScreens.Name = p.Name;
                                        cmbScreens.Width = 230;
                                        // Tagging with typeof(ComboBox) rather than the parameter
                                        // type makes setTextFromSimple write the combo's text in
                                        // quotes.
                                        cmbScreens.Tag = typeof (ComboBox);

                                        panelSimple.Controls.Add(cmbScreens);
                                    }
                                    else if (p.Name == "languageID")
                                    {
                                        ComboBox cmbLanguages = new ComboBox();
                                        foreach (var l in MainForm.Current.ActiveProject.Languages)
                                        {
                                            cmbLanguages.Items.Add(l.Id);
                                        }
                                        cmbLanguages.Text = removeQuotes(myparams[k]);
                                        cmbLanguages.Name = p.Name;
                                        cmbLanguages.Width = 230;
                                        cmbLanguages.Tag = typeof (ComboBox);
                                        panelSimple.Controls.Add(cmbLanguages);
                                    }
                                    else if (p.Name == "varID")
                                    {
                                        ComboBox cmbVariables = new ComboBox();
                                        List<string> lstVars = new List<string>();
                                        foreach (var v in MainForm.Current.ActiveProject.Variables)
                                        {
                                            lstVars.Add(v.Name);
                                        }
                                        cmbVariables.Items.AddRange(lstVars.OrderBy(x=>x).ToArray());
                                        cmbVariables.Text = removeQuotes(myparams[k]);
                                        cmbVariables.Name = p.Name;
                                        cmbVariables.Width = 230;
                                        cmbVariables.Tag = typeof (ComboBox);
                                        panelSimple.Controls.Add(cmbVariables);
                                    }
                                    else if (p.Name == "componentID")
                                    {
                                        ComboBox cmbComponents = new ComboBox();
                                        List<string> lstComponents = new List<string>();
                                        // With no selected screen the list stays empty.
                                        if (MainForm.Current.LastSelectedScreen != null)
                                            foreach (var v in MainForm.Current.LastSelectedScreen.Components)
                                            {
                                                lstComponents.Add(v.Id);
                                            }
                                        cmbComponents.Items.AddRange(lstComponents.OrderBy(x => x).ToArray());
                                        cmbComponents.Text = removeQuotes(myparams[k]);
                                        cmbComponents.Name = p.Name;
                                        cmbComponents.Width = 230;
                                        cmbComponents.Tag = typeof(ComboBox);
                                        panelSimple.Controls.Add(cmbComponents);
                                    }
                                    else if (p.Name == "resourcePathWav")
                                    {
                                        ComboBox cmbResource = new ComboBox();
                                        List<string> lstResources = new List<string>();
                                        foreach (var v in MainForm.Current.ActiveProject.Resources)
                                        {
                                            // Only resources whose extension is .wav, ignoring
                                            // case, are offered.
                                            if(System.IO.Path.GetExtension(v.Name).ToLower() == ".wav")
                                            {
                                                lstResources.Add(v.Name);
                                            }
                                        }
                                        cmbResource.Items.AddRange(lstResources.OrderBy(x => x).ToArray());
                                        cmbResource.Text = removeQuotes(myparams[k]);
                                        cmbResource.Name = p.Name;
                                        cmbResource.Width = 230;
                                        cmbResource.Tag = typeof(ComboBox);
                                        panelSimple.Controls.Add(cmbResource);
                                        name.Text = "Sound file:";
                                    }
                                    else
                                    {
                                        TextBox txt = new TextBox();
                                        txt.Text = removeQuotes(myparams[k]);
                                        txt.Name = p.Name;
                                        txt.Width = 230;
                                        // Tag is string or object here. setTextFromSimple
                                        // re-quotes a string value, while an object value goes to
                                        // its unquoted branch.
                                        txt.Tag = p.ParameterType;
                                        panelSimple.Controls.Add(txt);
                                    }
                                }
                                else if (p.ParameterType == typeof (int) || p.ParameterType == typeof (short))
                                {
                                    Label name = new Label();
                                    name.TextAlign = ContentAlignment.MiddleLeft;
                                    name.Text = p.Name + ":";
                                    name.Width = 90;
                                    NumericUpDown num = new NumericUpDown();
                                    num.Name = p.Name;
                                    num.Width = 230;

                                    decimal val = 0;
                                    // A value that does not parse leaves val at 0.
                                    decimal.TryParse(removeQuotes(myparams[k]), out val);

                                    // The range is widened before Value is set, because
                                    // NumericUpDown rejects a value outside Minimum and Maximum.
                                    num.Minimum = -1*decimal.MaxValue;
                                    num.Maximum = decimal.MaxValue;
                                    num.Value = val;
                                    num.Tag = p.ParameterType;
                                    panelSimple.Controls.Add(name);
                                    panelSimple.Controls.Add(num);
                                }
                                else if (p.ParameterType == typeof (bool))
                                {
                                    Label name = new Label();
                                    name.TextAlign = ContentAlignment.MiddleLeft;
                                    name.Text = p.Name + ":";
                                    name.Width = 90;
                                    ComboBox cmb = new ComboBox();
                                    cmb.Items.Add("false");
                                    cmb.Items.Add("true");
                                    cmb.Width = 230;
                                    cmb.Name = p.Name;
                                    // Only a lowered "true" or "false" matches one of the two
                                    // items.
                                    if (k < myparams.Count)
                                    {
                                        cmb.SelectedItem = removeQuotes(myparams[k]).ToLower();
                                    }
                                    cmb.Tag = p.ParameterType;
                                    panelSimple.Controls.Add(name);
                                    panelSimple.Controls.Add(cmb);
                                }
                                else
                                {
                                    Label name = new Label();
                                    name.TextAlign = ContentAlignment.MiddleLeft;
                                    name.Text = p.Name + ":";
                                    name.Width = 90;
                                    TextBox txt = new TextBox();
                                    // Other parameter types show the argument as written, quotes
                                    // included, and setTextFromSimple writes it back unquoted.
                                    txt.Text = myparams[k];
                                    txt.Name = p.Name;
                                    txt.Width = 230;
                                    txt.Tag = p.ParameterType;
                                    panelSimple.Controls.Add(name);
                                    panelSimple.Controls.Add(txt);
                                }
                                k++;
                            }

                            // Function begins with the method name, so the wizard button is added
                            // for RunQuery and for any method name starting with it.
                            if (si.Function.StartsWith("RunQuery"))
                            {
                                //Get SQL Statment Wizard
                            
                                Button wiz = new Button();
                                wiz.Text = "Wizard";
                                wiz.Click += wizbtn_Click;
                                panelSimple.Controls.Add(wiz);
                            }
                        }
                    }
                    else
                    {
                        retval = false;
                    }

                }
            }

            return retval;
        }

        /// <summary>
        /// Copies the simple-mode inputs into a QueryObject by position, opens the query builder
        /// dialog and, on OK, writes the values back in the same order. Only controls with a Type
        /// in Tag are counted, so labels and the wizard button are skipped. The first five inputs
        /// are cast to TextBox and the sixth to ComboBox, so the panel must hold the form built for
        /// RunQuery's parameters.
        /// </summary>
        void wizbtn_Click(object sender, EventArgs e)
        {
           
            QueryObject queryObject = new QueryObject();
            int j = 0;
            foreach (var p in panelSimple.Controls)
            {
                Type t = (p as Control).Tag as Type;
                if (t != null)
                {
                    switch (j)
                    {
                        case 0:
                            queryObject.ConnectionString = ((TextBox)p).Text;
                            break;
                        case 1:
                            queryObject.QueryString = ((TextBox)p).Text;
                            break;
                        case 2:
                            queryObject.ParameterNames = ((TextBox)p).Text;
                            break;
                        case 3:
                            queryObject.ParameterValues = ((TextBox)p).Text;
                            break;
                        case 4:
                            queryObject.Result = ((TextBox)p).Text;
                            break;
                        case 5:
                            // Only the exact text "true" sets the flag; anything else, including
                            // "True", gives false.
                            queryObject.StoredProcedure = ((ComboBox)p).Text == "true" ? true : false;
                            break;
                    }
                    j++;
                }
            }

            // Passed by ref, so the builder may replace queryObject; the values read below come from
            // whatever queryObject holds afterwards.
            QueryBuilder qb = new QueryBuilder(ref queryObject);
            qb.StartPosition = FormStartPosition.CenterParent;
            qb.Dock = DockStyle.Fill;
            //Get Back Values, and put them in
            if (qb.ShowDialog() == DialogResult.OK)
            {
                j = 0;
                foreach (var p in panelSimple.Controls)
                {
                    Type t = (p as Control).Tag as Type;

                    if (t != null)
                    {
                        switch (j)
                        {
                            case 0:
                                ((TextBox)p).Text = queryObject.ConnectionString;
                                break;
                            case 1:
                                ((TextBox)p).Text = queryObject.QueryString;
                                break;
                            case 2:
                                ((TextBox)p).Text = queryObject.ParameterNames;
                                break;
                            case 3:
                                ((TextBox)p).Text = queryObject.ParameterValues;
                                break;
                            case 4:
                                ((TextBox)p).Text = queryObject.Result;
                                break;
                            case 5:
                                ((ComboBox)p).Text = queryObject.StoredProcedure.ToString().ToLower();
                                break;
                        }
                        j++;
                    }
                }
            }

            // The dialog is disposed explicitly, because ShowDialog does not dispose the form when
            // it closes.
            qb.Dispose();
        }

        /// <summary>
        /// Trims the input and strips one pair of surrounding double quotes. Example: a padded
        /// "abc" gives abc, while abc" is returned unchanged.
        /// </summary>
        private string removeQuotes(string input)
        {
            string retval = input.Trim();

            if (retval.StartsWith("\"") && retval.EndsWith("\""))
            {
                retval = retval.Substring(1, retval.Length - 2);
            }
            return retval;
        }

        /// <summary>
        /// Splits an argument list on commas outside double quotes and outside a square-bracket or
        /// curly-brace region, trimming each part. Brackets toggle a flag rather than counting
        /// depth. Example: "a,b", [1,2], 3 gives three parts. Empty input gives an empty list, and
        /// a trailing comma adds no empty last part.
        /// </summary>
        private List<string> getParams(string input)
        {
            List<string> retval = new List<string>();
            bool inquotes = false;
            bool insquarebrackets = false;
            bool incurlybrackets = false;
            int lastindex = 0;

            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == '"')
                {
                    if (i == 0 || input[i - 1] != '\\')
                    {
                        inquotes = !inquotes;
                    }
                }

                if (input[i] == '{' && !inquotes)
                {
                    incurlybrackets = !incurlybrackets;
                }

                if (input[i] == '[' && !inquotes)
                {
                    insquarebrackets = !insquarebrackets;
                }

                if (input[i] == '}' && !inquotes && incurlybrackets)
                {
                    incurlybrackets = !incurlybrackets;
                }

                if (input[i] == ']' && !inquotes && insquarebrackets)
                {
                    insquarebrackets = !insquarebrackets;
                }

                if (input[i] == ',' && !inquotes && !insquarebrackets && !incurlybrackets)
                {
                    retval.Add(input.Substring(lastindex,i - lastindex).Trim());
                    lastindex = i + 1;
                }
            }

            if (lastindex < input.Length)
            {
                retval.Add(input.Substring(lastindex).Trim());
            }

            return retval;
        }

        /// <summary>
        /// The button caption records the mode: Advanced means simple mode is showing. Leaving
        /// simple mode first writes the fields into the text so edits carry over. Going back
        /// re-parses the text and may land in advanced mode again.
        /// </summary>
        private void btnAdvanced_Click(object sender, EventArgs e)
        {
            if (btnAdvanced.Text == "Advanced")
            {
                setTextFromSimple();
                setAdvanced();
            }
            else
            {
                setSimple();
            }
        }

        /// <summary>
        /// Rebuilds the editor text from the simple-mode inputs for the item selected in
        /// comboSmplInserts. With no selection or an empty Insert, the text is left alone. Inputs
        /// are visited in panel order, which is parameter order, and joined with ", ".
        /// </summary>
        private void setTextFromSimple()
        {
            if (comboSmplInserts.SelectedItem != null && comboSmplInserts.SelectedItem is SPEComboBoxItem)
            {
                ScriptItem si = ((SPEComboBoxItem) comboSmplInserts.SelectedItem).Item;
                string insert = si.Insert;
                if (!string.IsNullOrEmpty(insert))
                {
                    string s = "";

                    foreach (var p in panelSimple.Controls)
                    {
                        Type t = (p as Control).Tag as Type;

                        if (t != null)
                        {
                            if (t == typeof(string))
                            {
                                s = s + (s == "" ? "" : ", ") + "\"" + ((TextBox)p).Text + "\"";
                            }
                            else if (t == typeof(ComboBox))
                            {
                                s = s + (s == "" ? "" : ", ") + "\"" + ((ComboBox)p).Text + "\"";
                            }
                            else if (t == typeof(int) || t == typeof(short))
                            {
                                // Value is a decimal, so an input of 5 is written as 5, without
                                // quotes.
                                s = s + (s == "" ? "" : ", ") + (((NumericUpDown)p).Value);
                            }
                            else if (t == typeof(bool))
                            {
                                // The selected item is written unquoted; with nothing selected the
                                // argument is empty.
                                s = s + (s == "" ? "" : ", ") + (((ComboBox)p).SelectedItem);
                            }
                            else
                            {
                                s = s + (s == "" ? "" : ", ") + ((TextBox)p).Text;
                            }
                        }
                    }

                    // Produces FenreVan.Name(args); where Name is the insert up to its first '('.
                    // Example: insert PlaySound("") with field a.wav gives
                    // FenreVan.PlaySound("a.wav");. The whole code is replaced.
                    htmlText.Text = "FenreVan." + insert.Substring(0, insert.IndexOf('(')) + @"(" + s + ");";
                }
            }
        }

        /// <summary>
        /// Shows the advanced editor and insert controls, hides the simple ones, and re-highlights
        /// the text, which setTextFromSimple may just have replaced.
        /// </summary>
        private void setAdvanced()
        {
            panelSimpleWrapper.Visible = false;

            panelAdvanced.Visible = true;
            btnAdvanced.Text = "Simple";
            comboCategory.Visible = true;
            lblMethod.Visible = false;
            comboSmplInserts.Visible = false;
            comboAdvInserts.Visible = true;
            btnInsert.Visible = true;
            htmlText.SyntaxHighlighter.JScriptSyntaxHighlight(htmlText.Range);
        }

        /// <summary>
        /// Shows the simple layout first and then tries to rebuild the form from the current text.
        /// On failure it flashes an error and switches back to advanced mode.
        /// </summary>
        private void setSimple()
        {
            txtJSError.Visible = false;
            panelSimpleWrapper.Visible = true;
            panelSimple.Visible = true;
            panelAdvanced.Visible = false;
            btnAdvanced.Text = "Advanced";
            comboCategory.Visible = false;
            lblMethod.Visible = true;
            comboSmplInserts.Visible = true;
            comboAdvInserts.Visible = false;
            btnInsert.Visible = false;
            string code = htmlText.Text;

            // Inserts are stored without the "FenreVan." prefix (9 characters), so it is removed
            // before matching against them.
            if (code.StartsWith("FenreVan."))
            {
                code = code.Substring(9);
            }

            if (!generateForm(code))
            {
                ShowError("Script too complex for 'Simple' mode");
                setAdvanced();
            }
        }

        /// <summary>
        /// btnOK has DialogResult OK, so the containing form receives that result on click. In
        /// simple mode the fields are written into the text first, so GetValue returns them.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (panelSimpleWrapper.Visible)
            {
                setTextFromSimple();
            }
        }
        
        /// <summary>
        /// Choosing a simple method rebuilds the form from its Insert. When the Insert fits simple
        /// mode, the whole text becomes FenreVan.&lt;Insert&gt;. Otherwise the editor switches to
        /// advanced mode and inserts it at the caret, keeping the existing text. A header row
        /// resets the selection to none, which fires this handler again with no item, and it then
        /// returns.
        /// </summary>
        private void comboSmplInserts_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb.SelectedItem != null && cmb.SelectedItem is SPEComboBoxItem)
            {
                ScriptItem si = ((SPEComboBoxItem)cmb.SelectedItem).Item;
                if (si.Selectable)
                {
                    string insert = si.Insert;

                    if (!generateForm(insert))
                    {
                        setAdvanced();
                        htmlText.InsertText(string.IsNullOrEmpty(insert) ? "" : "FenreVan." + insert);
                    }
                    else
                    {
                        htmlText.Text = (string.IsNullOrEmpty(insert) ? "" : "FenreVan." + insert);
                    }
                }
                else
                {
                    cmb.SelectedIndex = -1;
                }
            }
        }
        /// <summary>
        /// Inserts the chosen item's Insert at the caret with the FenreVan. prefix.
        /// comboAdvInserts_SelectedIndexChanged clears header rows from the selection.
        /// </summary>
        private void btnInsert_Click(object sender, EventArgs e)
        {
            if (comboAdvInserts.SelectedItem != null)
            {
                SPEComboBoxItem opt = (SPEComboBoxItem) comboAdvInserts.SelectedItem;
                
                if (opt != null)
                {
                    ScriptItem si = opt.Item;
                    string insert = si.Insert;
                    htmlText.InsertText(insert == "" ? "" : "FenreVan." + insert);
                }
            }
            
        }

        /// <summary>
        /// Shows the signature and description of the chosen item; a header row resets the
        /// selection instead.
        /// </summary>
        private void comboAdvInserts_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb.SelectedItem != null && cmb.SelectedItem is SPEComboBoxItem)
            {
                ScriptItem si = ((SPEComboBoxItem)cmb.SelectedItem).Item;
                if (si.Selectable)
                {
                    lblFunction.Text = si.Function;
                    lblDescription.Text = si.Description;
                }
                else
                {
                    cmb.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// Shows text in the error label and clears it after 750 ms with a WinForms timer. The
        /// timer ticks on the UI thread and stops itself on its first tick. Each call starts its
        /// own timer.
        /// </summary>
        public void ShowError(string text)
        {
            lblError.Text = text;
            Timer tim = new Timer();
            tim.Interval = 750;
            tim.Tick += (c, e) =>
            {
                lblError.Text = string.Empty;
                tim.Stop();
            };
            tim.Start();
        }

        /// <summary>
        /// Turns each keyword into a menu item using image 1 and replaces the menu's items, so it
        /// must run after keywords is built.
        /// </summary>
        private void BuildAutocompleteMenu()
        {
            List<AutocompleteItem> items = new List<AutocompleteItem>();

            foreach (var item in keywords)
                items.Add(new KeywordAutocompleteItem(item) { ImageIndex = 1 });

            popupMenu.Items.SetAutocompleteItems(items);
        }

        class KeywordAutocompleteItem : AutocompleteItem
        {
            public KeywordAutocompleteItem(string keyword)
                : base(keyword)
            {
            }

            /// <summary>
            /// Shows a keyword when it starts with the typed fragment, ignoring case. For example,
            /// typing fenrevan.var matches FenreVan.Variables.&lt;name&gt;.
            /// </summary>
            public override CompareResult Compare(string fragmentText)
            {
                if (Text.ToLower().StartsWith(fragmentText.ToLower()))
                {
                    return CompareResult.Visible;
                }
                return CompareResult.Hidden;
            }
        }

        /// <summary>
        /// Shows the message stored by the last compile that had errors.
        /// </summary>
        private void txtJSError_Click(object sender, EventArgs e)
        {
            MessageBox.Show(jserrormessage, @"Javascript error");
        }
    }
}
