/*
 * Edits two lists of report parameters in two grids: one for filters, with an operator column, and
 * one for plain query parameters. Each row picks a variable from the given names. The constructor
 * loads saved entries into the grids from position 1 onward and skips the stored parameter name.
 * The Filters and Parameters getters turn the rows back into entries through GetRows, which
 * rebuilds that name from the variable. An entry that is read and then written again keeps its
 * layout, and a row with no variable is dropped.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using FenreVan.Project;

namespace FenreVan.Reports
{
    /// <summary>
    /// Report parameters, each on a variable with a default value: a filter compares its
    /// variable with the parameter, a plain parameter is handed to the query.
    /// </summary>
    public class FiltersParametersWizardControl : UserControl
    {
        private static readonly string[] Operators = { "=", "<>", ">", ">=", "<", "<=", "LIKE" };

        private DataGridView gridFilters;
        private DataGridView gridParameters;

        public FiltersParametersWizardControl(List<CTVariable> variables, List<string[]> filters, List<string[]> parameters)
        {
            List<string> names = new List<string>();
            if (variables != null)
                variables.ForEach(v => names.Add(v.Name));

            gridFilters = CreateGrid("gridFilters", names, true);
            gridParameters = CreateGrid("gridParameters", names, false);
            // Saved entries must hold the visible flag as "True" or "False" in their last
            // position, because bool.Parse reads it; position 0 is never read here.
            if (filters != null)
                filters.ForEach(f => gridFilters.Rows.Add(f[1], f[2], f[3], bool.Parse(f[4])));
            if (parameters != null)
                parameters.ForEach(p => gridParameters.Rows.Add(p[1], p[2], bool.Parse(p[3])));

            // Four rows: each label is sized to its text, and the two grids split the remaining
            // height evenly.
            TableLayoutPanel layout = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4 };
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            layout.Controls.Add(new Label() { Text = "Filters (the report shows only rows where the variable matches the parameter):", AutoSize = true }, 0, 0);
            layout.Controls.Add(gridFilters, 0, 1);
            layout.Controls.Add(new Label() { Text = "Parameters (passed to the query as @variable):", AutoSize = true }, 0, 2);
            layout.Controls.Add(gridParameters, 0, 3);
            Controls.Add(layout);
        }

        /// <summary>
        /// Both grids share the Variable, Default and Visible columns. Only the filter grid gets
        /// Operator, placed between Variable and Default, which is the order GetRows writes values
        /// into an entry.
        /// </summary>
        private DataGridView CreateGrid(string name, List<string> variableNames, bool withOperator)
        {
            DataGridView grid = new DataGridView() { Name = name, Dock = DockStyle.Fill, RowHeadersVisible = false };
            DataGridViewComboBoxColumn variable = new DataGridViewComboBoxColumn() { Name = "Variable", HeaderText = "Variable", Width = 200 };
            variable.Items.AddRange(variableNames.ToArray());
            grid.Columns.Add(variable);
            if (withOperator)
            {
                DataGridViewComboBoxColumn op = new DataGridViewComboBoxColumn() { Name = "Operator", HeaderText = "Operator", Width = 80 };
                op.Items.AddRange(Operators);
                grid.Columns.Add(op);
            }
            grid.Columns.Add(new DataGridViewTextBoxColumn() { Name = "Default", HeaderText = "Default value", Width = 150 });
            grid.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "Visible", HeaderText = "Visible", Width = 60 });
            return grid;
        }

        /// <summary>
        /// The filled-in rows; every entry starts with the parameter's name and ends with the
        /// default value and "True"/"False" for visible.
        /// </summary>
        private List<string[]> GetRows(DataGridView grid, bool withOperator)
        {
            // Commits a cell that is still being edited, so its value is read below.
            grid.EndEdit();
            List<string[]> rows = new List<string[]>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                string variable = row.Cells["Variable"].Value as string;
                // The new-row placeholder and rows without a chosen variable give no entry, so
                // clearing a row's variable removes it from the result.
                if (row.IsNewRow || string.IsNullOrEmpty(variable))
                    continue;
                // The name is derived from the variable, e.g. City gives "CityParameter". A blank
                // operator cell becomes "=" and a blank default becomes an empty string.
                List<string> entry = new List<string>() { variable + "Parameter", variable };
                if (withOperator)
                    entry.Add((row.Cells["Operator"].Value as string) ?? "=");
                entry.Add((row.Cells["Default"].Value as string) ?? "");
                entry.Add(true.Equals(row.Cells["Visible"].Value).ToString());
                rows.Add(entry.ToArray());
            }
            return rows;
        }

        /// <summary>
        /// Entries of [name, variable, operator, default, visible].
        /// </summary>
        public List<string[]> Filters
        {
            get { return GetRows(gridFilters, true); }
        }

        /// <summary>
        /// Entries of [name, variable, default, visible].
        /// </summary>
        public List<string[]> Parameters
        {
            get { return GetRows(gridParameters, false); }
        }
    }
}
