using System.Collections.Generic;
using System.Windows.Forms;
using FenreVan.Project;

namespace FenreVan.Reports
{
    /// <summary>
    /// Shows the report's columns over the width of the page; dragging a column border sets its
    /// share of the page.
    /// </summary>
    public class PreviewAndWidthWizardControl : UserControl
    {
        /// <summary>
        /// The preview's width, standing for the page's table width.
        /// </summary>
        internal const int TOTALWIDTH = 515;

        private ListView listPreview;

        public PreviewAndWidthWizardControl()
        {
            Controls.Add(new Label() { Text = "Drag the column borders to set the width of each column. The list is as wide as the page.", AutoSize = true, Location = new System.Drawing.Point(10, 10) });
            listPreview = new ListView() { Name = "listPreview", View = View.Details, HeaderStyle = ColumnHeaderStyle.Nonclickable, Location = new System.Drawing.Point(10, 40), Size = new System.Drawing.Size(TOTALWIDTH + 4, 120), Scrollable = true };
            Controls.Add(listPreview);
        }

        /// <summary>
        /// One column per variable, in order. Widths from an earlier pass (total first) are kept
        /// when they fit these columns; otherwise the page is shared equally.
        /// </summary>
        public void SetVariables(Dictionary<CTVariable, int> vars, List<int> widths)
        {
            listPreview.Columns.Clear();
            listPreview.Items.Clear();
            bool keep = widths != null && widths.Count == vars.Count + 1;
            int i = 0;
            List<string> sample = new List<string>();
            foreach (CTVariable v in vars.Keys)
            {
                int width = keep ? widths[i + 1] * TOTALWIDTH / widths[0] : TOTALWIDTH / vars.Count;
                listPreview.Columns.Add(v.Name, width);
                sample.Add("[" + v.Name + "]");
                i++;
            }
            if (sample.Count > 0)
                listPreview.Items.Add(new ListViewItem(sample.ToArray()));
        }

        /// <summary>
        /// Entry 0 is the preview's total width, then one width per column in the same unit.
        /// </summary>
        public List<int> Widths
        {
            get
            {
                List<int> widths = new List<int>() { TOTALWIDTH };
                foreach (ColumnHeader column in listPreview.Columns)
                    widths.Add(column.Width);
                return widths;
            }
        }
    }
}
