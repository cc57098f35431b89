/*
 * Keeps the contact's calls, the result descriptions and the agent names in fields, and rebuilds
 * the whole list from them whenever any of these arrives, so SetCallHistory and SetAgents may come
 * in either order. SetAgents posts its work to the UI thread, while SetCallHistory and SetCallInfo
 * touch the controls directly and so must be called on it. Until the names arrive, agents show as
 * their numeric ids, and until the history arrives the list stays empty.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FenreVan.Data;

namespace FenreVan.Runtime
{
    /// <summary>
    /// The earlier calls of the current contact. Agents are shown by name once the agent list has
    /// arrived, results by their description; times are the agent's local times.
    /// </summary>
    public class CallHistoryWindow : Form
    {
        private Label lblCallInfo;
        private ListView lvCalls;

        private List<Call> calls;
        private Dictionary<int, Settings.CallResult> callResults;
        /// <summary>
        /// Filled by SetAgents and never cleared, so a later agent list adds entries or overwrites
        /// them by id.
        /// </summary>
        private Dictionary<int, string> agents = new Dictionary<int, string>();

        public CallHistoryWindow()
        {
            lblCallInfo = new Label { Dock = DockStyle.Top, Height = 40, Padding = new Padding(4) };
            lvCalls = new ListView { Dock = DockStyle.Fill, FullRowSelect = true, View = View.Details };
            lvCalls.Columns.Add("Call ID", 70);
            lvCalls.Columns.Add("Start", 130);
            lvCalls.Columns.Add("Phone number", 110);
            lvCalls.Columns.Add("Agent", 120);
            lvCalls.Columns.Add("Result", 200);

            Controls.Add(lvCalls);
            Controls.Add(lblCallInfo);
            Text = "Call history";
            Size = new Size(660, 320);
        }

        public void SetCallInfo(int callID, string phone, string email)
        {
            lblCallInfo.Text = string.Format("Call ID: {0}\r\nPhone number: {1}    E-mail: {2}", callID, phone, email);
        }

        public void SetAgents(List<int> ids, List<string> names)
        {
            this.UIThread(() =>
            {
                // ids and names are paired by index, so names needs at least ids.Count entries; a
                // repeated id keeps the last name given.
                for (int i = 0; i < ids.Count; i++)
                {
                    agents[ids[i]] = names[i];
                }
                // Rebuilds at once so that rows already shown with numeric agent ids switch to
                // names.
                FillList();
            });
        }

        public void SetCallHistory(List<Call> calls, Dictionary<int, Settings.CallResult> callResults)
        {
            this.calls = calls;
            this.callResults = callResults;
            FillList();
        }

        private void FillList()
        {
            lvCalls.Items.Clear();
            // Agent names alone fill nothing; rows appear only once SetCallHistory has supplied
            // the calls.
            if (calls == null) return;

            foreach (Call call in calls)
            {
                string agent;
                if (!agents.TryGetValue(call.AgentID, out agent))
                {
                    agent = call.AgentID.ToString();
                }

                var item = new ListViewItem(call.CallID.ToString());
                // UTCOffsetAgent is in seconds: a start of 12:00 UTC with offset 3600 shows 13:00,
                // in the current culture's short date and time.
                item.SubItems.Add(call.StartTimeUTC.AddSeconds(call.UTCOffsetAgent).ToString("g"));
                item.SubItems.Add(call.TelephoneNumber);
                item.SubItems.Add(agent);
                item.SubItems.Add(ResultText(call.Result, call.SubResult));
                lvCalls.Items.Add(item);
            }
        }

        /// <summary>
        /// "description" or "description - sub-description"; codes without a description show as
        /// "result.subresult".
        /// </summary>
        private string ResultText(int result, int subResult)
        {
            Settings.CallResult cr;
            // With no table or an unknown code, result 3 with sub-result 2 shows as "3.2".
            if (callResults == null || !callResults.TryGetValue(result, out cr))
            {
                return result + "." + subResult;
            }

            Settings.CallResult sub;
            // Sub-result 0, or one missing from the result's table, falls back to the main
            // description alone.
            if (subResult != 0 && cr.subResults != null && cr.subResults.TryGetValue(subResult, out sub))
            {
                return cr.description + " - " + sub.description;
            }
            return cr.description;
        }
    }
}
