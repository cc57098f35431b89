using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FenreVan.Project;

namespace FenreVan.Designer
{
    /// <summary>
    /// Edits the Items of a checkbox group, radio group or listbox: a row per item with its label
    /// and value. On OK the items of deleted rows are removed, the others take their row's
    /// values, and new rows become new items (an empty value keeps the one the group gives).
    /// </summary>
    public class GroupWizardEx : Form
    {
        private CTComponent component;
        private IList items;
        private Type itemType;
        private DataGridView grid;

        public GroupWizardEx(CTComponent component)
        {
            this.component = component;
            items = (IList)component.GetType().GetProperty("Items").GetValue(component, null);
            itemType = items.GetType().GetGenericArguments()[0];

            Text = "Items of " + component.Id;
            ClientSize = new Size(420, 300);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            grid = new DataGridView() { Dock = DockStyle.Fill, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            grid.Columns.Add("Label", "Label");
            grid.Columns.Add("Value", "Value");
            foreach (CTComponent item in items)
            {
                int row = grid.Rows.Add(itemType.GetProperty("TranslatedLabel").GetValue(item, null), itemType.GetProperty("Val").GetValue(item, null));
                grid.Rows[row].Tag = item;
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
            foreach (CTComponent item in items.Cast<CTComponent>().Where(i => !rows.Any(r => r.Tag == i)).ToList())
            {
                items.Remove(item);
            }
            foreach (DataGridViewRow row in rows)
            {
                CTComponent item = row.Tag as CTComponent;
                if (item == null)
                {
                    // Added first: the group gives the item its Id, which keys the label's translation.
                    item = (CTComponent)Activator.CreateInstance(itemType);
                    item.Parent = component.Parent;
                    items.Add(item);
                }
                itemType.GetProperty("TranslatedLabel").SetValue(item, Convert.ToString(row.Cells[0].Value), null);
                string val = Convert.ToString(row.Cells[1].Value);
                if (val != "")
                {
                    itemType.GetProperty("Val").SetValue(item, val, null);
                }
            }
            component.OnPropertyChanged("Items");
        }
    }
}
