using System.Collections.Generic;
using System.Windows.Forms;
using FenreVan.Project;

namespace FenreVan.Reports
{
    /// <summary>
    /// Picks the report's fields, each with an aggregate for the totals, and for a summary report
    /// the fields it is grouped by.
    /// </summary>
    public class FieldSelectWizardControl : UserControl
    {
        /// <summary>
        /// The aggregate choices; the position less one is the controller's aggregate id
        /// (Sum 0, Average 1, Minimum 2, Maximum 3, Count 4, none -1).
        /// </summary>
        private static readonly string[] Aggregates = { "(none)", "Sum", "Average", "Minimum", "Maximum", "Count" };

        private DataGridView grid;
        private Label labelError;
        private List<CTVariable> variables = new List<CTVariable>();

        public FieldSelectWizardControl(List<CTVariable> vars, Dictionary<CTVariable, int> selected, List<CTVariable> grouping)
        {
            if (vars != null)
                variables = new List<CTVariable>(vars);

            grid = new DataGridView() { Name = "gridFields", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            grid.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "Use", HeaderText = "Use", Width = 50 });
            grid.Columns.Add(new DataGridViewTextBoxColumn() { Name = "Field", HeaderText = "Field", ReadOnly = true, Width = 240 });
            grid.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "Group", HeaderText = "Group by", Width = 70 });
            DataGridViewComboBoxColumn aggregate = new DataGridViewComboBoxColumn() { Name = "Aggregate", HeaderText = "Total", Width = 120 };
            aggregate.Items.AddRange(Aggregates);
            grid.Columns.Add(aggregate);

            foreach (CTVariable v in variables)
            {
                int aggregateId = -1;
                bool use = false;
                if (selected != null)
                {
                    foreach (CTVariable s in selected.Keys)
                    {
                        if (s.Name == v.Name)
                        {
                            use = true;
                            aggregateId = selected[s];
                        }
                    }
                }
                bool group = grouping != null && grouping.Exists(g => g.Name == v.Name);
                grid.Rows.Add(use, v.Name, group, Aggregates[aggregateId + 1]);
            }

            labelError = new Label() { Name = "labelError", Text = "A summary report needs at least one field to group by and one other field.", Dock = DockStyle.Bottom, ForeColor = System.Drawing.Color.Red, Visible = false };
            Controls.Add(grid);
            Controls.Add(labelError);
        }

        /// <summary>
        /// Only a summary report offers grouping.
        /// </summary>
        public bool IsSummary
        {
            get { return grid.Columns["Group"].Visible; }
            set { grid.Columns["Group"].Visible = value; }
        }

        /// <summary>
        /// The checked fields with their aggregate id; in a summary report the grouping fields
        /// come first, in list order, as the report's row groups nest in that order.
        /// </summary>
        public Dictionary<CTVariable, int> SelectedVariables
        {
            get
            {
                grid.EndEdit();
                Dictionary<CTVariable, int> result = new Dictionary<CTVariable, int>();
                foreach (CTVariable v in GroupingVariables)
                    result.Add(v, GetAggregateId(variables.IndexOf(v)));
                for (int i = 0; i < variables.Count; i++)
                {
                    if (IsChecked(i, "Use") && !result.ContainsKey(variables[i]))
                        result.Add(variables[i], GetAggregateId(i));
                }
                return result;
            }
        }

        /// <summary>
        /// Checked fields marked to group by; empty for a detail report.
        /// </summary>
        public List<CTVariable> GroupingVariables
        {
            get
            {
                grid.EndEdit();
                List<CTVariable> result = new List<CTVariable>();
                if (IsSummary)
                {
                    for (int i = 0; i < variables.Count; i++)
                    {
                        if (IsChecked(i, "Use") && IsChecked(i, "Group"))
                            result.Add(variables[i]);
                    }
                }
                return result;
            }
        }

        public bool IsValid(int variableCount, int groupingCount)
        {
            labelError.Visible = !(groupingCount >= 1 && variableCount > groupingCount);
            return !labelError.Visible;
        }

        private bool IsChecked(int row, string column)
        {
            return true.Equals(grid.Rows[row].Cells[column].Value);
        }

        private int GetAggregateId(int row)
        {
            return System.Array.IndexOf(Aggregates, grid.Rows[row].Cells["Aggregate"].Value as string) - 1;
        }
    }
}
