/*
 * A dockable tool window that lists event handlers in a five-column details view, one row per
 * event, either for every screen of the active project or for a single screen. Both loading
 * methods clear the list first, so each call replaces what was shown, and the window fills itself
 * from the project when it first loads.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using FenreVan.Project;

namespace FenreVan.Designer
{
    /// <summary>
    /// Lists the event handlers of the active project, or of one screen.
    /// </summary>
    public class EventsWindow : DockContent
    {
        private ListView listView;

        public EventsWindow()
        {
            listView = new ListView();
            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.Columns.Add("Screen", 100);
            listView.Columns.Add("Control", 100);
            listView.Columns.Add("Type", 70);
            listView.Columns.Add("Handler", 300);
            listView.Columns.Add("Component", 100);
            Controls.Add(listView);
            Text = "Events";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowHint = DockState.DockBottom;
            Load += (sender, e) => LoadProject();
        }

        public void LoadProject()
        {
            listView.Items.Clear();
            // With no designer form or no active project the list is left empty.
            if (MainForm.Current == null || MainForm.Current.ActiveProject == null)
            {
                return;
            }
            foreach (CTScreen screen in MainForm.Current.ActiveProject.Screens)
            {
                AddEvents(screen);
            }
        }

        public void LoadScreen(CTScreen screen)
        {
            listView.Items.Clear();
            AddEvents(screen);
        }

        private void AddEvents(CTScreen screen)
        {
            foreach (CTEvent evt in screen.Events)
            {
                // The handler is script code; its lines are joined to fit one row.
                string handler = (evt.Handler ?? "").Replace("\r", "").Replace("\n", " ");
                ListViewItem item = new ListViewItem(new string[] { screen.Id, evt.Control, evt.Type, handler, evt.Component });
                // The row keeps its event in Tag, so a selected row leads back to the event it
                // shows.
                item.Tag = evt;
                listView.Items.Add(item);
            }
        }
    }
}
