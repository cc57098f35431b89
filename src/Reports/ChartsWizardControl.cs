/*
 * Lets the user pick variables to chart and, per chart, a chart type and 2D or 3D style, then
 * returns the choices as a map from variable to a signed code. The constructor fills the left list
 * and then assigns Charts, whose setter copies left-list items by name into the right list. Each
 * right-list item keeps its code in Tag: the absolute value, 1 to 5, selects the chart type in
 * context-menu order, and a negative sign means 3D. A right-click stores the item under the
 * cursor, the menu handlers rewrite its Tag and icon, and the Charts getter reads the Tags back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FenreVan.Project;

namespace FenreVan.Reports
{
    public partial class ChartsWizardControl : UserControl
    {
        /// <summary>
        /// Item under the cursor at the last right-click on the chart list, or null if the click
        /// missed every item; the submenu handlers change only this item.
        /// </summary>
        private ListViewItem dropDownListItem = null;
        /// <summary>
        /// Own copy of the constructor's list; the Charts getter matches chart items back to these
        /// by name.
        /// </summary>
        private List<CTVariable> variables = new List<CTVariable>();

        public ChartsWizardControl()
        {
            InitializeComponent();
        }

        public ChartsWizardControl(List<CTVariable> vars, Dictionary<CTVariable, int> reportCharts)
        {
            // With null, variables stays empty, so both lists start empty.
            if (vars != null)
            {
                variables = new List<CTVariable>(vars);
            }
            InitializeComponent();

            // Image index equals the absolute Tag value, so index 0 is never chosen by a Tag and
            // entries 1 to 5 must keep the context-menu order: bar, line, pie, doughnut, pyramid.
            ImageList list = new ImageList();
            list.Images.Add(Properties.Resources.bar_chart);
            list.Images.Add(Properties.Resources.bar_chart);
            list.Images.Add(Properties.Resources.line_chart);
            list.Images.Add(Properties.Resources.pie_chart);
            list.Images.Add(Properties.Resources.doughnut_chart);
            list.Images.Add(Properties.Resources.pyramid_chart);

            listCharts.SmallImageList = list;

            foreach (CTVariable v in variables)
            {
                ListViewItem item = new ListViewItem(new string[] { v.Name });
                // Clones keep this font, so the bold carries over to the chart list.
                if (!string.IsNullOrEmpty(v.Guid))
                {
                    item.Font = new System.Drawing.Font(item.Font, System.Drawing.FontStyle.Bold);
                }
                // Index 1 is the bar icon, matching the Tag of 1 that untagged items are treated
                // as; clones keep it.
                item.ImageIndex = 1;
                listProject.Items.Add(item);
            }

            // Must run after listProject is filled, since the setter copies items from it by name.
            Charts = reportCharts;
        }

        private void btnRight_Click(object sender, EventArgs e)
        {
            // Each selected field is cloned, so adding a field twice gives two chart entries;
            // clones carry no Tag and count as a 2D bar chart until changed.
            foreach (ListViewItem item in listProject.SelectedItems)
            {
                listCharts.Items.Add(item.Clone() as ListViewItem);
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            if (listCharts.SelectedItems.Count == 0)
            {
                return;
            }
            // Only the first selected item moves; at index 3 it is removed and put back at 2,
            // swapping with its upper neighbour.
            ListViewItem item = listCharts.SelectedItems[0];
            int index = listCharts.Items.IndexOf(item);
            if (index <= 0)
            {
                return;
            }
            listCharts.Items.Remove(item);
            listCharts.Items.Insert(index - 1, item);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            if (listCharts.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = listCharts.SelectedItems[0];
            int index = listCharts.Items.IndexOf(item);
            // With A,B,C,D,E and D at 3, removal gives A,B,C,E and inserting at 4 gives A,B,C,E,D.
            if (index >= listCharts.Items.Count - 1)
            {
                return;
            }
            listCharts.Items.Remove(item);
            listCharts.Items.Insert(index + 1, item);
        }

        private void btnDeleteChart_Click(object sender, EventArgs e)
        {
            if (listCharts.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = listCharts.SelectedItems[0];
            listCharts.Items.Remove(item);
        }

        private void listCharts_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnUp.Enabled = true;
            btnDown.Enabled = true;
            btnDeleteChart.Enabled = listCharts.SelectedItems.Count > 0;

            // Up and Down stay on only for a single selection with a neighbour in that direction;
            // with none or several selected both are off.
            if (listCharts.SelectedItems.Count == 1)
            {
                if (listCharts.SelectedIndices[0] == 0)
                {
                    btnUp.Enabled = false;
                }
                if (listCharts.SelectedIndices[0] == listCharts.Items.Count - 1)
                {
                    btnDown.Enabled = false;
                }
            }
            else
            {
                btnUp.Enabled = false;
                btnDown.Enabled = false;
            }
        }
        private void ShowContextMenu(System.Drawing.Point location, ListView listView)
        {
            // Every menu and submenu entry must be a ToolStripMenuItem, since these loops cast
            // each one.
            foreach (ToolStripMenuItem chartTypeItem in contextMenuListReport.Items)
            {
                chartTypeItem.Checked = false;
                foreach (ToolStripMenuItem dropDown in chartTypeItem.DropDownItems)
                {
                    dropDown.Checked = false;
                }
            }

            dropDownListItem = listView.GetItemAt(location.X, location.Y);
            if (dropDownListItem != null)
            {
                // An item without an int Tag is stored as Tag 1, a 2D bar chart.
                if (dropDownListItem.Tag == null || !(dropDownListItem.Tag is int))
                {
                    dropDownListItem.Tag = 1;
                }

                // Tag -3 gives menu index 2, the pie entry, with its second submenu entry, 3D,
                // checked.
                int indexMenuItem = Math.Abs(Convert.ToInt32(dropDownListItem.Tag)) - 1;
                bool threeD = Convert.ToInt32(dropDownListItem.Tag) < 0;
                (contextMenuListReport.Items[indexMenuItem] as ToolStripMenuItem).Checked = true;
                ((contextMenuListReport.Items[indexMenuItem] as ToolStripMenuItem).DropDownItems[0] as ToolStripMenuItem).Checked = !threeD;
                ((contextMenuListReport.Items[indexMenuItem] as ToolStripMenuItem).DropDownItems[1] as ToolStripMenuItem).Checked = threeD;
            }
            // The menu opens even over empty space; dropDownListItem is then null and submenu
            // clicks change nothing.
            contextMenuListReport.Show(listView, location);
        }

        private void listCharts_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu(e.Location, listCharts);
            }
        }
        private void SetDropDownListItemTag(int number)
        {
            if (dropDownListItem != null)
            {
                dropDownListItem.Tag = number;
                // The icon shows only the chart type; 2D and 3D share an image.
                dropDownListItem.ImageIndex = Math.Abs(number);
            }
        }

        public Dictionary<CTVariable, int> Charts
        {
            get
            {
                // Each chart item maps to the first variable with the same name, and items
                // matching none are left out. A variable listed again keeps its first chart.
                Dictionary<CTVariable, int> charts = new Dictionary<CTVariable, int>();
                foreach (ListViewItem item in listCharts.Items)
                {
                    foreach (CTVariable v in variables)
                    {
                        // Names compare case-sensitively, and if two variables share a name only
                        // the first can get a chart.
                        if (v.Name.Equals(item.Text))
                        {
                            if (!charts.ContainsKey(v))
                                charts.Add(v, (item.Tag != null && item.Tag is int) ? Convert.ToInt32(item.Tag) : 1);
                            break;
                        }
                    }
                }
                return charts;
            }
            set
            {
                // Items are appended to what the chart list already holds; a null or empty map
                // adds nothing, and a variable with no same-named field in the left list is
                // skipped.
                if (value != null && value.Count > 0)
                {
                    foreach (CTVariable v in value.Keys)
                    {
                        foreach (ListViewItem item in listProject.Items)
                        {
                            if (item.Text.Equals(v.Name))
                            {
                                ListViewItem chartItem = item.Clone() as ListViewItem;
                                chartItem.Tag = value[v];
                                // A value of -4 gives Tag -4 and image 4, the doughnut icon.
                                chartItem.ImageIndex = Math.Abs(value[v]);
                                listCharts.Items.Add(chartItem);
                                break;
                            }
                        }
                    }
                }
            }
        }

        #region Contextmenu Items
        private void dToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetDropDownListItemTag(1);
        }

        private void dToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SetDropDownListItemTag(-1);
        }

        private void dToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            SetDropDownListItemTag(3);
        }

        private void dToolStripMenuItem7_Click(object sender, EventArgs e)
        {
            SetDropDownListItemTag(-2);
        }

        private void dToolStripMenuItem6_Click(object sender, EventArgs e)
        {
            SetDropDownListItemTag(2);
        }

        private void dToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            SetDropDownListItemTag(-3);
        }

        private void dToolStripMenuItem8_Click(object sender, EventArgs e)
        {
            SetDropDownListItemTag(4);
        }

        private void dToolStripMenuItem9_Click(object sender, EventArgs e)
        {
            SetDropDownListItemTag(-4);
        }

        private void dToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            SetDropDownListItemTag(5);
        }

        private void dToolStripMenuItem5_Click(object sender, EventArgs e)
        {
            SetDropDownListItemTag(-5);
        }
        #endregion
    }
}
