/*
 * A fixed-size toolbar control with two parts: a link at the top, which shows the call id and
 * raises CallHistoryRequested when clicked, and a status label below it whose text and colour the
 * callers set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenreVan.Runtime
{
    /// <summary>
    /// The call's id and status on the toolbar. Clicking the id asks for the call history.
    /// </summary>
    public class CallInfo : UserControl
    {
        public delegate void CallHistoryRequest(object sender);
        public event CallHistoryRequest CallHistoryRequested;

        private LinkLabel lnkCallID;
        private Label lblCallStatus;

        public CallInfo()
        {
            lnkCallID = new LinkLabel { Dock = DockStyle.Top, Height = 24, Text = "Call ID:", TextAlign = ContentAlignment.MiddleLeft };
            lnkCallID.LinkClicked += (s, e) =>
            {
                // Raised with this control as the sender; a click does nothing while no handler is
                // attached.
                if (CallHistoryRequested != null) CallHistoryRequested(this);
            };
            new ToolTip().SetToolTip(lnkCallID, "Call history");
            lblCallStatus = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };

            Controls.Add(lblCallStatus);
            Controls.Add(lnkCallID);
            Size = new Size(150, 52);
            // Pinned to the initial 150 by 52 so that the layout around it can't shrink it.
            MinimumSize = Size;
        }

        public void SetCallID(int callID)
        {
            lnkCallID.Text = "Call ID: " + callID;
        }

        public void SetCallStatus(string status, Color color)
        {
            lblCallStatus.Text = status;
            lblCallStatus.ForeColor = color;
        }

        public void ShowServerConnectionLost()
        {
            SetCallStatus("Server connection lost", Color.Red);
        }
    }
}
