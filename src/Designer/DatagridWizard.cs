using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FenreVan.Project.Components;

namespace FenreVan.Designer
{
    /// <summary>
    /// Edits the Columns of a datagrid: a row per column, in column order, with its label, width
    /// and values variable. On OK the columns of deleted rows are removed, the others take their
    /// row's values, new rows become new columns, and the row order becomes the column order.
    /// </summary>
    public class DatagridWizard : Form
    {
        private CTDatagrid datagrid;
        private DataGridView grid;

        public DatagridWizard(CTDatagrid datagrid)
        {
            this.datagrid = datagrid;

            Text = "Columns of " + datagrid.Id;
            ClientSize = new Size(480, 300);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            grid = new DataGridView() { Dock = DockStyle.Fill, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            grid.Columns.Add("Label", "Label");
            grid.Columns.Add("Width", "Width");
            grid.Columns.Add("Variable", "Column Values");
            foreach (CTDatagridColumn column in datagrid.Columns.OrderBy(c => c.Order))
            {
                int row = grid.Rows.Add(column.TranslatedLabel, column.Width, column.VariableValue);
                grid.Rows[row].Tag = column;
            }

            FlowLayoutPanel panel = new FlowLayoutPanel() { Height = 34, Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft };
            Button btnOK = new Button() { Text = "OK", DialogResult = DialogResult.OK };
            Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            panel.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.AddRange(new Control[] { grid, panel });
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            grid.EndEdit();
            List<DataGridViewRow> rows = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
            foreach (CTDatagridColumn column in datagrid.Columns.Where(c => !rows.Any(r => r.Tag == c)).ToList())
            {
                datagrid.Columns.Remove(column);
            }
            int order = 0;
            foreach (DataGridViewRow row in rows)
            {
                CTDatagridColumn column = row.Tag as CTDatagridColumn;
                if (column == null)
                {
                    // Added first: the datagrid gives the column its Id, which keys the label's translation.
                    column = new CTDatagridColumn() { Parent = datagrid.Parent };
                    datagrid.Columns.Add(column);
                }
                column.TranslatedLabel = Convert.ToString(row.Cells[0].Value);
                column.Width = Convert.ToString(row.Cells[1].Value);
                column.VariableValue = Convert.ToString(row.Cells[2].Value);
                column.Order = order++;
            }
            datagrid.OnPropertyChanged("Columns");
        }
    }
}
