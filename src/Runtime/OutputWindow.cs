/*
 * A dockable pane that mirrors mainForm.Messages and keeps no copy of its own. It refills when it
 * is first shown, after Clear, and whenever a caller runs SetMessages. Clear empties the main
 * form's list first and then refills, so the pane shows that list now empty.
 */
using System;
using System.Windows.Forms;
using FenreVan.Data;
using WeifenLuo.WinFormsUI.Docking;

namespace FenreVan.Runtime
{
    /// <summary>
    /// Lists the runtime form's output messages (script errors and ShowInOutput calls) in debug mode.
    /// </summary>
    public class OutputWindow : DockContent
    {
        private MainForm mainForm;
        private ListView lvOutput;

        public OutputWindow(MainForm mf)
        {
            mainForm = mf;

            lvOutput = new ListView { Dock = DockStyle.Fill, FullRowSelect = true, View = View.Details };
            lvOutput.Columns.Add("Type", 50);
            lvOutput.Columns.Add("Message", 400);
            lvOutput.Columns.Add("TimeStamp", 100);
            lvOutput.Columns.Add("Trace", 250);

            var toolStrip = new ToolStrip();
            toolStrip.Items.Add("Clear", null, (s, e) => { mainForm.ClearOutputMessages(); SetMessages(); });

            Controls.Add(lvOutput);
            Controls.Add(toolStrip);
            Text = "Output";
            DockAreas = DockAreas.Float | DockAreas.DockBottom | DockAreas.DockTop | DockAreas.DockLeft | DockAreas.DockRight;
            Shown += (s, e) => SetMessages();
        }

        /// <summary>
        /// Refills the list from mainForm.Messages; a message with a line number shows its trace as
        /// "url[line]".
        /// </summary>
        public void SetMessages()
        {
            lvOutput.Items.Clear();
            // A null list leaves the pane empty instead of failing.
            if (mainForm.Messages == null) return;

            foreach (OutputMessage om in mainForm.Messages)
            {
                var item = new ListViewItem(om.Type.ToString());
                item.SubItems.Add(om.Message);
                // Only the short time is shown, in the current culture, so messages within the
                // same minute share a timestamp.
                item.SubItems.Add(om.Time.ToShortTimeString());
                item.SubItems.Add(om.Url + (String.IsNullOrEmpty(om.Line) ? "" : "[" + om.Line + "]"));
                lvOutput.Items.Add(item);
            }
        }
    }
}
