using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using FenreVan.Project;

namespace FenreVan.Designer
{
    /// <summary>
    /// Finds a text in the open projects; double-clicking a hit opens its file at the line, or the
    /// screen of an event handler.
    /// </summary>
    public class SearchWindow : DockContent
    {
        private ToolStripTextBox textQuery;
        private ListView listView;

        public SearchWindow()
        {
            textQuery = new ToolStripTextBox() { Width = 200 };
            // Mono lays the box out at its text box's preferred width, 0 while empty, whatever
            // Width says; the minimum size keeps it wide.
            textQuery.TextBox.MinimumSize = new System.Drawing.Size(200, 0);
            textQuery.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Enter) Find(textQuery.Text); };
            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add(textQuery);
            toolStrip.Items.Add("Find", null, (sender, e) => Find(textQuery.Text));
            listView = new ListView();
            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.Columns.Add("Project", 100);
            listView.Columns.Add("File", 250);
            listView.Columns.Add("Line", 40);
            listView.Columns.Add("Code", 400);
            listView.DoubleClick += listView_DoubleClick;
            Controls.Add(listView);
            Controls.Add(toolStrip);
            Text = "Find";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowHint = DockState.DockBottom;
        }

        public void Find(string query)
        {
            listView.Items.Clear();
            if (string.IsNullOrEmpty(query))
            {
                return;
            }
            foreach (CTSearchResult result in MainForm.Current.FindInProjects(query))
            {
                ListViewItem item = new ListViewItem(new string[] { result.Project.Name, result.File, result.LineNumber.ToString(), result.LineInCode.Trim() });
                item.Tag = result;
                listView.Items.Add(item);
            }
        }

        private void listView_DoubleClick(object sender, System.EventArgs e)
        {
            if (listView.SelectedItems.Count == 0)
            {
                return;
            }
            CTSearchResult result = (CTSearchResult)listView.SelectedItems[0].Tag;
            if (result.Type == SearchResultType.content)
            {
                MainForm.Current.OpenFile(result.File, result.LineNumber);
                return;
            }
            // A handler's File is screen id + "_" + control + "_" + event type; ids may hold "_" too,
            // so each "_" is tried until a screen matches.
            CTScreen screen = null;
            for (int i = result.File.IndexOf('_'); i > 0 && screen == null; i = result.File.IndexOf('_', i + 1))
            {
                screen = MainForm.Current.GetScreenById(result.File.Substring(0, i), result.Project);
            }
            if (screen != null)
            {
                MainForm.Current.OpenScreen(screen);
                MainForm.Current.LoadEventsWindow(screen);
            }
        }
    }
}
