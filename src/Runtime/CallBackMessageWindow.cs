using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FenreVan.Data;

namespace FenreVan.Runtime
{
    /// <summary>
    /// Shows the message of the appointment that led to this call. Its time, importance and call-back
    /// message are shown as well when the CATI side lists their fields (ccaAppointment,
    /// AskImportance, ccaCallAckMsg) among the visible columns.
    /// </summary>
    public class CallBackMessageWindow : Form
    {
        public CallBackMessageWindow(MainForm mainForm)
        {
            ContactData contact = mainForm.CaseData.ContactData;
            Settings settings = mainForm.CaseData.Settings;

            var lines = new List<string>();
            if (settings.IsFieldVisible("ccaAppointment") && contact.LastAppointmentTime.HasValue)
            {
                lines.Add("Appointment: " + contact.LastAppointmentTime.Value.ToString("g"));
            }
            if (settings.IsFieldVisible("AskImportance"))
            {
                lines.Add("Importance: " + contact.LastAppointmentImportance);
            }
            lines.Add(contact.LastAppointmentMessage);
            if (settings.IsFieldVisible("ccaCallAckMsg") && !string.IsNullOrEmpty(contact.LastAppointmentCallBackMessage))
            {
                lines.Add("");
                lines.Add(contact.LastAppointmentCallBackMessage);
            }

            var txtMessage = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            txtMessage.Text = string.Join("\r\n", lines);
            var btnClose = new Button { Dock = DockStyle.Bottom, Text = "Close" };
            btnClose.Click += (s, e) => Close();

            Controls.Add(txtMessage);
            Controls.Add(btnClose);
            Text = "Appointment message";
            Size = new Size(400, 250);
            ShowInTaskbar = false;
        }
    }
}
