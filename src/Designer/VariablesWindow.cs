/*
 * Edits a project's variables in a grid and lists the screen components whose HTML mentions the
 * selected row's name. LoadProject stores the project and binds a sortable list of its variables
 * through a BindingSource. Rows the user adds reach project.Variables when an edit in them ends,
 * and deleted rows leave it through the list's ItemDeleted event. The row add and remove handlers
 * are attached only after each rebind, so user edits mark the project changed but loading does
 * not. Validation keeps names valid C# identifiers, unique among variables with other Guids, and
 * fills in var_N where a row has no usable name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Linq;
using Newtonsoft.Json.Linq;
using WeifenLuo.WinFormsUI.Docking;

namespace FenreVan.Designer
{
    public partial class VariablesWindow : DockContent
    {
        
        /// <summary>
        /// The project whose variables are shown; null until LoadProject, and while null
        /// loadVariables does nothing.
        /// </summary>
        FenreVan.Project.CTProject project;

        public VariablesWindow()
        {
            InitializeComponent();
        }

        private void VariablesWindow_Load(object sender, EventArgs e)
        {
            loadVariables();
        }

        /// <summary>
        /// Replaces the shown project and rebinds the grid to it; the Load handler also calls
        /// loadVariables, which only binds once project is set.
        /// </summary>
        public void LoadProject(Project.CTProject prj)
        {
            project = prj;
            loadVariables();
        }

        /// <summary>
        /// Detaches the grid only when the project being closed is the one shown. EndEdit ends any
        /// pending cell edit before the source is swapped; the row handlers go first, so neither
        /// the swap nor disposing the grid at exit marks the closed project.
        /// </summary>
        public void CloseProject(Project.CTProject prj)
        {
            if (project == prj)
            {
                dataGridView.RowsAdded -= new DataGridViewRowsAddedEventHandler(dataGridView_RowsAdded);
                dataGridView.RowsRemoved -= new DataGridViewRowsRemovedEventHandler(dataGridView_RowsRemoved);
                dataGridView.EndEdit();
                dataGridView.DataSource = new BindingSource();
            }
        }

        /// <summary>
        /// Builds the six columns by hand, with auto-generation off so only these appear. Cells[0]
        /// and Cells[1] are read by position elsewhere, so Guid must stay first and Name second.
        /// The column Names "Name", "Variable Type" and "Bound field" are looked up by string, so
        /// renaming them breaks those lookups.
        /// </summary>
        private void setColumns()
        {
            dataGridView.Columns.Clear();

            dataGridView.AutoGenerateColumns = false;

            // Each handler is removed before being added so that a repeated call never subscribes
            // it twice; removing one that is not attached does nothing.
            dataGridView.CellBeginEdit -= new DataGridViewCellCancelEventHandler(dataGridView_CellBeginEdit);
            dataGridView.CellBeginEdit += new DataGridViewCellCancelEventHandler(dataGridView_CellBeginEdit);

            dataGridView.CellEndEdit -= new DataGridViewCellEventHandler(dataGridView_CellEndEdit);
            dataGridView.CellEndEdit += new DataGridViewCellEventHandler(dataGridView_CellEndEdit);

            dataGridView.UserAddedRow -= new DataGridViewRowEventHandler(dataGridView_UserAddedRow);
            dataGridView.UserAddedRow += new DataGridViewRowEventHandler(dataGridView_UserAddedRow);

            dataGridView.EditingControlShowing -= new DataGridViewEditingControlShowingEventHandler(dataGridView_EditingControlShowing);
            dataGridView.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dataGridView_EditingControlShowing);

            // Holds the variable's Guid, hidden and read-only; validation reads it to tell a row's
            // own name from another variable's.
            DataGridViewTextBoxColumn col1 = new DataGridViewTextBoxColumn();
            col1.Name = "Guid";
            col1.DataPropertyName = "Guid";
            col1.HeaderText = "ID";
            col1.ReadOnly = true;
            col1.Visible = false;

            DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
            col2.Name = "Name";
            col2.DataPropertyName = "Name";
            col2.HeaderText = "Name";

            DataGridViewComboBoxColumn col3 = new DataGridViewComboBoxColumn();
            col3.Name = "Variable Type";
            col3.DataPropertyName = "VariableType";
            col3.HeaderText = "Type";

            // The choices are every VarType value, shown by its description and stored by its int
            // value, which is what the other handlers compare against VarType cast to int.
            col3.DataSource = Enum.GetValues(typeof(FenreVan.Project.CTVariable.VarType)).Cast<FenreVan.Project.CTVariable.VarType>().Select(s => new
            {
                Text = FenreVan.Project.CTVariable.GetVarTypeDescription(s),
                Value = Convert.ToInt32(s),
            }).ToList();
            col3.DisplayMember = "Text";
            col3.ValueMember = "Value";


            col3.ReadOnly = false;

            // With DisplayStyle Nothing, the drop-down button is drawn only while a cell is being
            // edited.
            col3.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

            DataGridViewTextBoxColumn col4 = new DataGridViewTextBoxColumn();
            col4.Name = "DefaultValue";
            col4.DataPropertyName = "DefaultValue";
            col4.HeaderText = "Default Value";
            col4.Width = 150;

            DataGridViewTextBoxColumn col5 = new DataGridViewTextBoxColumn();
            col5.Name = "Bound field";
            col5.DataPropertyName = "BoundField";
            col5.HeaderText = "Bound List Field";

            DataGridViewCheckBoxColumn col6 = new DataGridViewCheckBoxColumn();
            col6.Name = "Save";
            col6.DataPropertyName = "Save";
            col6.HeaderText = "Save Data";

            dataGridView.Columns.Add(col1);
            dataGridView.Columns.Add(col2);
            dataGridView.Columns.Add(col3);
            dataGridView.Columns.Add(col4);
            dataGridView.Columns.Add(col5);
            dataGridView.Columns.Add(col6);
            // Keeps the empty new row at the bottom, through which users add variables.
            dataGridView.AllowUserToAddRows = true;

        }

        void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            dataGridView.CurrentRow.ErrorText = "";
            // Ends a pending add here: Mono's grid never ends it itself and would cancel the typed
            // row (and crash) when Enter moves on into the next new row.
            ((BindingSource)dataGridView.DataSource).EndEdit();
            // The new row's variable joins the project once an edit in it ends.
            FenreVan.Project.CTVariable variable = (FenreVan.Project.CTVariable)dataGridView.Rows[e.RowIndex].DataBoundItem;
            // Every ended edit in any row comes here, so the Contains check keeps an existing
            // variable from being added a second time.
            if (!project.Variables.Contains(variable))
                project.Variables.Add(variable);
        }

        void dataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Mono's combo cell leaves the list at the choice last made in any row; it starts at
            // this cell's type instead.
            if (e.Control is ComboBox)
                ((ComboBox)e.Control).SelectedValue = dataGridView.CurrentCell.Value;
        }

        void dataGridView_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Mono's grid adds an item each time it enters the new row and once more for the row
            // it has just added, leaving the earlier one behind empty. Once the grid is done, every
            // item but the new row's that is no project variable is dropped.
            BeginInvoke(new MethodInvoker(() =>
            {
                System.Collections.IList list = ((BindingSource)dataGridView.DataSource).List;
                // Starts at Count - 2 to skip the last item, the new row's, and walks backward so
                // RemoveAt never shifts an index still to be visited; with Count 5, indices 3 down
                // to 0 are checked.
                for (int i = list.Count - 2; i >= 0; i--)
                    if (!project.Variables.Contains((FenreVan.Project.CTVariable)list[i]))
                        list.RemoveAt(i);
            }));
        }

        void dataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex == dataGridView.Columns["Bound field"].Index)
            {
                int idType = dataGridView.Columns["Variable Type"].Index;

                // The type cell is compared as an int against VarType.Array_String cast to int, so
                // any type with a greater value cancels the edit and its Bound List Field cannot
                // be typed into; types up to and including Array_String can.
                if((int)dataGridView[idType, e.RowIndex].Value > (int)FenreVan.Project.CTVariable.VarType.Array_String)
                    e.Cancel = true;

            }
            // Marking the current cell dirty as soon as an edit begins in the new row makes the
            // grid treat that row as started before anything is typed.
            if (dataGridView.NewRowIndex == e.RowIndex)
                dataGridView.NotifyCurrentCellDirty(true);
            
        }


        /// <summary>
        /// This handler and the one below are attached only by loadVariables after binding and are
        /// detached by CloseProject, so only rows added or removed after a load mark the project
        /// changed.
        /// </summary>
        void dataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            MainForm.Current.SetProjectChanged(project);
        }


        void dataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            MainForm.Current.SetProjectChanged(project);
        }
            
        /// <summary>
        /// Can be called again for the same project: columns are built only once, and the row
        /// handlers are detached for the rebind and attached again after it.
        /// </summary>
        private void loadVariables()
        {
            if (project != null)
            {
                // Detached during the rebind so that swapping DataSource does not mark the project
                // changed; re-attached at the end.
                dataGridView.RowsAdded -= new DataGridViewRowsAddedEventHandler(dataGridView_RowsAdded);
                dataGridView.RowsRemoved -= new DataGridViewRowsRemovedEventHandler(dataGridView_RowsRemoved);

                if (dataGridView.Columns.Count == 0)
                    setColumns();

                BindingSource bs = new BindingSource();

                // Variables with a null or empty name are dropped from the project before binding,
                // so none shows as a row. They are collected first and removed in a second loop,
                // rather than while the first loop enumerates project.Variables.
                List<FenreVan.Project.CTVariable> vars = new List<FenreVan.Project.CTVariable>();

                foreach (FenreVan.Project.CTVariable v in project.Variables)
                {
                    if (String.IsNullOrEmpty(v.Name))
                        vars.Add(v);
                }

                foreach (FenreVan.Project.CTVariable v in vars)
                {
                    project.Variables.Remove(v);
                }

                SortableBindingList<FenreVan.Project.CTVariable> list = new SortableBindingList<FenreVan.Project.CTVariable>(project.Variables);
                // Grid deletes are mirrored back into project.Variables.
                list.ListChanged += new ListChangedEventHandler(vars_ListChanged);
                // A new row's variable has its Guid from the start, for the duplicate check.
                bs.AddingNew += (sender, e) => e.NewObject = new FenreVan.Project.CTVariable() { Guid = System.Guid.NewGuid().ToString() };
                bs.DataSource = list;
                // AllowNew lets the BindingSource create items for the grid's new row, each
                // through the AddingNew handler above.
                bs.AllowNew = true;
                // Ends any pending cell edit before the source is replaced.
                dataGridView.EndEdit();
                dataGridView.DataSource = bs;

                dataGridView.RowsAdded += new DataGridViewRowsAddedEventHandler(dataGridView_RowsAdded);
                dataGridView.RowsRemoved += new DataGridViewRowsRemovedEventHandler(dataGridView_RowsRemoved);
            }
        }

        /// <summary>
        /// A delete removes the project variables that the grid's list no longer holds.
        /// </summary>
        void vars_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                // Except yields the project variables missing from the list, and ToList fixes that
                // set before removal, so project.Variables is not changed while being enumerated.
                // Example: the project holds a, b and c, and after a delete the list holds a and
                // c; b is removed.
                foreach (FenreVan.Project.CTVariable v in project.Variables.Except((SortableBindingList<FenreVan.Project.CTVariable>)sender).ToList())
                    project.Variables.Remove(v);
            }
        }

        private void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Checks run only while the cell is being edited, so moving through cells without
            // editing them changes nothing.
            if (dataGridView.IsCurrentCellInEditMode == true)
            {
                dataGridView.CurrentRow.ErrorText = "";
                // The C# provider's IsValidIdentifier sets the name rule: "my var", "2x" and the
                // keyword "class" are rejected, and "my_var" passes.
                System.CodeDom.Compiler.CodeDomProvider provider = System.CodeDom.Compiler.CodeDomProvider.CreateProvider("C#");

                if (e.ColumnIndex == dataGridView.Columns["Name"].Index)
                {
                    // The typed text is read from the editing control, since the cell's value is
                    // not committed until validation passes.
                    string name = dataGridView.EditingControl.Text;

                    // A failed check sets the row's error text and cancels validation, which keeps
                    // the cell in edit mode until the name is corrected.
                    if(!provider.IsValidIdentifier(name))
                    {
                        dataGridView.CurrentRow.ErrorText = "Invalid Name.\nName shouldn't contain special characters or spaces";
                        e.Cancel = true;
                        return;
                    }

                    // The duplicate check needs the row's Guid; a row without one skips it.
                    if (!String.IsNullOrEmpty((string)dataGridView.CurrentRow.Cells[0].Value))
                    {
                        string rowGuid = dataGridView.CurrentRow.Cells[0].Value.ToString();
                        //Checking existing var
                        if (isDuplicate(rowGuid, name))
                        {

                            dataGridView.CurrentRow.ErrorText = "Invalid Name.\nVariable name has to be unique";
                            e.Cancel = true;
                            return;
                        }
                    }

                }
                else
                {
                    // Validating any other column: the row's Guid and current name are read, each
                    // as an empty string when its cell is null.
                    string varGuid = "";
                    if (dataGridView.CurrentRow.Cells[0].Value != null)
                        varGuid = dataGridView.CurrentRow.Cells[0].Value.ToString();

                    string varName = "";
                    if (dataGridView.CurrentRow.Cells[1].Value != null)
                        varName = dataGridView.CurrentRow.Cells[1].Value.ToString();
                    

                    //Default name for var if no one is set
                    if ( !provider.IsValidIdentifier(varName))
                    {
                        // An invalid or empty name is replaced with var_N, where N is the smallest
                        // number from 1 up not used as a name by a variable with another Guid.
                        // With var_1 and var_2 taken elsewhere, the row gets var_3; if
                        // project.Variables is null, it gets var_1.
                        int number = 1;
                        bool free = false;
                        if (project.Variables != null)
                        {
                            while (!free)
                            {
                                if (isDuplicate(varGuid, "var_" + number))
                                {
                                    number++;
                                    continue;
                                }
                                else
                                    free = true;

                            }
                        }
                        dataGridView.CurrentRow.Cells[1].Value = "var_" + number;

                    }                    
                }
            }
        }

        /// <summary>
        /// True when some variable with a different Guid already has exactly this name, so
        /// re-validating a row's unchanged name passes. The comparison is ordinal and
        /// case-sensitive, so "Count" and "count" do not clash; a null variable list gives false.
        /// </summary>
        private bool isDuplicate(string guid, string name)
        {
            bool isDuplicate = false;
            if (project.Variables != null)
            {
                foreach (FenreVan.Project.CTVariable var in project.Variables)
                {
                    if (name == var.Name && guid != var.Guid)
                        isDuplicate = true;
                }
            }
            return isDuplicate;
        }

        private void dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (dataGridView.SelectedCells.Count > 0)
            {
                // Uses the row of the first selected cell and reads its Name cell; a null or empty
                // name clears the usage panel through setHelp.
                string varName = (string)dataGridView[dataGridView.Columns["Name"].Index, dataGridView.SelectedCells[0].RowIndex].Value;
                setHelp(varName);
            }
        }

        /// <summary>
        /// Rebuilds the usage panel for one variable name by scanning the screens of the main
        /// form's active project, parsing each screen's HTML anew on every call.
        /// </summary>
        private void setHelp(string varid)
        {
            if (!String.IsNullOrEmpty(varid))
            {
                lblUsed.Text = varid + " used in:";


                flowLayoutPanel1.Controls.Clear();
                foreach (FenreVan.Project.CTScreen screen in MainForm.Current.ActiveProject.Screens)
                {
                    HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(screen.Html);

                    // Selects div elements whose class list contains the whole token component:
                    // padding the normalized class with spaces makes "component x" match and
                    // "components" not.
                    HtmlAgilityPack.HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//*/div[contains(concat(' ',normalize-space(@class),' '),' component ')]");

                    if (nodes != null)
                    {
                        foreach (HtmlAgilityPack.HtmlNode htmlnode in nodes)
                        {
                            // A component counts as a use when its outer HTML contains the name in
                            // double quotes or as .name}; for total that is "total" or text such
                            // as x.total}. This is a substring test, so the quoted name anywhere
                            // in the markup counts.
                            if (htmlnode.OuterHtml.Contains("\"" + varid + "\"") || htmlnode.OuterHtml.Contains("." + varid + "}"))
                            {
                                LinkLabel itemLabel = new LinkLabel();
                                itemLabel.AutoSize = true;
                                // The link text is the screen id, a dot and the component's Id
                                // attribute (empty when absent), and Tag keeps the screen;
                                // linkitem_Click reads both back.
                                itemLabel.Text = screen.Id + "." + htmlnode.GetAttributeValue("Id", "");
                                itemLabel.Tag = screen;
                                itemLabel.Click += new EventHandler(linkitem_Click);
                                flowLayoutPanel1.Controls.Add(itemLabel);
                            }
                        }
                    }
                }
            }
            else
            {
                lblUsed.Text = "";
                flowLayoutPanel1.Controls.Clear();
            }
        }


        /// <summary>
        /// Opens the linked screen if it has no window yet, brings its window forward and selects
        /// the component named in the link text.
        /// </summary>
        void linkitem_Click(object sender, EventArgs e)
        {
            
            FenreVan.Project.CTScreen screen = (FenreVan.Project.CTScreen)((LinkLabel)sender).Tag;
            if (screen.ScreenWindow == null)
            {
                MainForm.Current.OpenScreen(screen,0);
            }
            // Checked again rather than with else, because opening may still leave no window, in
            // which case the click does nothing more.
            if (screen.ScreenWindow != null)
            {
                screen.ScreenWindow.Activate();
                // The component id is the second piece of the link text split on '.', as setHelp
                // wrote it.
                FenreVan.Project.CTComponent comp = screen.GetComponentById(((LinkLabel)sender).Text.Split(new char[] { '.' })[1]);
                if (comp != null)
                {
                    screen.ScreenWindow.SelectComponentInBrowser(comp);
                }
            }
        }

        /// <summary>
        /// Applies setHelp's screen scan and match rules but only reports whether any component
        /// matches; an empty name gives false.
        /// </summary>
        private bool inUse(string varid)
        {
            bool inUse = false;
            if (!String.IsNullOrEmpty(varid))
            {
                foreach (FenreVan.Project.CTScreen screen in MainForm.Current.ActiveProject.Screens)
                {
                    HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(screen.Html);

                    HtmlAgilityPack.HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//*/div[contains(concat(' ',normalize-space(@class),' '),' component ')]");

                    if (nodes != null)
                    {
                        foreach (HtmlAgilityPack.HtmlNode node in nodes)
                        {
                            if (node.OuterHtml.Contains("\"" + varid + "\"") || node.OuterHtml.Contains("." + varid + "}"))
                                inUse = true;
                        }
                    }
                }
            }
            return inUse;
        }

        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            int idType = dataGridView.Columns["Variable Type"].Index;
            // Changing a row's type to Array_String or any type with a greater value clears its
            // bound field.
            if (e.ColumnIndex == idType && (int)dataGridView[idType, e.RowIndex].Value >= (int)FenreVan.Project.CTVariable.VarType.Array_String)
            {
                int colIdBound = dataGridView.Columns["Bound field"].Index;
                dataGridView[colIdBound, e.RowIndex].Value = null;
            }

        }

        /// <summary>
        /// Shows and selects rows whose name contains searchText, ignoring case through ToUpper,
        /// and hides the rest; rows with a null name are left as they are.
        /// </summary>
        private void filterGrid(string searchText)
        {
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                if (row.Cells[1].Value != null)
                {
                    if (row.Cells[1].Value.ToString().ToUpper().Contains(searchText.ToUpper()))
                    {
                        dataGridView.Rows[row.Index].Visible = true;
                        dataGridView.Rows[row.Index].Selected = true;
                    }
                    else
                    {
                        // The current cell is cleared first because the grid will not hide the row
                        // that holds it.
                        dataGridView.CurrentCell = null;
                        dataGridView.Rows[row.Index].Visible = false;

                    }
                }
            }
        }

    }
}
