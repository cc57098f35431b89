/*
 * A docked grid shows the project's variables read-only: name, type, default value, bound list
 * field and a Value column filled at paint time from the main form's live variables. Load and
 * UpdateData bind the grid to a fresh list over the project variables, building the columns on
 * first use. Every property update from the main form's variables repaints the grid so values
 * follow changes; FormClosed removes that handler.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FenreVan.Project;
using WeifenLuo.WinFormsUI.Docking;

namespace FenreVan.Runtime
{
    public partial class VariablesWindow : DockContent
    {
        private MainForm mainForm;
        
        private CTProject project;
        public CTProject Project
        {
            get
            {
                return project;
            }
            set { project = value; }
        }

        public VariablesWindow(MainForm mainForm)
        {
            this.mainForm = mainForm;
            InitializeComponent();
        }

        private void VariablesWindow_Load(object sender, EventArgs e)
        {
            loadVariables();
        }

        private void VariablesWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (mainForm.Variables != null)
            {
                mainForm.Variables.OnUpdateProperty -= OnVariableChanged;
            }
        }

        /// <summary>
        /// Without case data the grid is bound to an empty BindingSource, which clears the rows but
        /// keeps the columns.
        /// </summary>
        public void UpdateData()
        {
            if (mainForm.CaseData == null)
            {
                dataGridView.DataSource = new BindingSource();
                return;
            }
            loadVariables();
        }
        
        /// <summary>
        /// AutoGenerateColumns is off so only these six columns appear; removing CellFormatting
        /// before adding it keeps a single handler.
        /// </summary>
        private void setColumns()
        {
            dataGridView.Columns.Clear();
            dataGridView.AutoGenerateColumns = false;
            dataGridView.CellFormatting -= dataGridView_CellFormatting;
            dataGridView.CellFormatting += dataGridView_CellFormatting;

            DataGridViewTextBoxColumn colID = new DataGridViewTextBoxColumn();
            colID.Name = "ID";
            colID.DataPropertyName = "Guid";
            colID.HeaderText = "ID";
            colID.Width = 250;
            colID.ReadOnly = true;
            colID.Visible = false;

            DataGridViewTextBoxColumn colAlias = new DataGridViewTextBoxColumn();
            colAlias.Name = "Alias";
            colAlias.DataPropertyName = "Name";
            colAlias.HeaderText = "Name";
            colAlias.Width = 150;
            colAlias.ReadOnly = true;

            // The combo list holds one Text/Value pair per VarType member, Value being its int;
            // the cell's VariableType is matched on Value and shown as Text, and DisplayStyle
            // Nothing hides the dropdown button.
            DataGridViewComboBoxColumn comboType = new DataGridViewComboBoxColumn();
            comboType.Name = "Type";
            comboType.DataPropertyName = "VariableType";
            comboType.HeaderText = "Type";
            comboType.Width = 75;
            comboType.DataSource = Enum.GetValues(typeof(CTVariable.VarType)).Cast<CTVariable.VarType>().Select(s => new { Text = CTVariable.GetVarTypeDescription(s), Value = Convert.ToInt32(s) }).ToList();
            comboType.DisplayMember = "Text";
            comboType.ValueMember = "Value";
            comboType.ReadOnly = true;
            comboType.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

            DataGridViewTextBoxColumn colDefault = new DataGridViewTextBoxColumn();
            colDefault.Name = "DefaultValue";
            colDefault.DataPropertyName = "DefaultValue";
            colDefault.HeaderText = "Default Value";
            colDefault.Width = 150;
            colDefault.ReadOnly = true;

            DataGridViewTextBoxColumn colBound = new DataGridViewTextBoxColumn();
            colBound.Name = "Bound field";
            colBound.DataPropertyName = "BoundField";
            colBound.HeaderText = "Bound List Field";
            colBound.Width = 150;
            colBound.ReadOnly = true;

            // No DataPropertyName is set; this column's text comes only from
            // dataGridView_CellFormatting.
            DataGridViewTextBoxColumn colValue = new DataGridViewTextBoxColumn();
            colValue.Name = "Value";
            colValue.HeaderText = "Value";
            colValue.Width = 250;
            colValue.ReadOnly = true;

            dataGridView.Columns.Add(colID);
            dataGridView.Columns.Add(colAlias);
            dataGridView.Columns.Add(comboType);
            dataGridView.Columns.Add(colDefault);
            dataGridView.Columns.Add(colBound);
            dataGridView.Columns.Add(colValue);
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
        }

        /// <summary>
        /// For Value cells, looks up the row's Alias cell (the variable Name) in the main form's
        /// variables: a CTArray shows GetItems(), null shows an empty string, anything else its
        /// ToString(); FormattingApplied tells the grid to use e.Value as given.
        /// </summary>
        private void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == dataGridView.Columns["Value"].Index)
            {
                e.FormattingApplied = true;
                string varName = (string)dataGridView.Rows[e.RowIndex].Cells["Alias"].Value;
                object varValue = mainForm.Variables.GetPropertyValue(varName, false);
                if (varValue != null)
                {
                    if (varValue is CTArray)
                    {
                        e.Value = ((CTArray)varValue).GetItems();
                    }
                    else
                    {
                        e.Value = varValue.ToString();
                    }
                }
                else
                {
                    e.Value = "";
                }
            }
        }

        private void loadVariables()
        {
            // Columns are built once, on the first load, when the grid has none.
            if (this.dataGridView.Columns.Count == 0)
            {
                this.setColumns();
            }
            BindingSource source = new BindingSource();
            // Each load binds a new source over the project's variables, replacing the previous
            // one; AllowNew false and AllowUserToAddRows false keep rows from being added.
            SortableBindingList<CTVariable> variables = new SortableBindingList<CTVariable>(mainForm.Project.Variables);
            source.DataSource = variables;
            source.AllowNew = false;
            dataGridView.DataSource = source;
            if (mainForm.Variables != null)
            {
                // Removing first keeps a single handler however often the data is loaded.
                mainForm.Variables.OnUpdateProperty -= OnVariableChanged;
                mainForm.Variables.OnUpdateProperty += OnVariableChanged;
            }
        }

        /// <summary>
        /// Give visual feedback on value changed
        /// </summary>
        private void OnVariableChanged(string variableName)
        {
            // Repainting runs CellFormatting again for every visible Value cell; the variable name
            // is not used to pick a row.
            dataGridView.Refresh();
        }
    }
}
