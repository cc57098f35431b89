/*
 * A fixed dialog that shows one calendar's settings in six input controls, filled from the
 * calendar when it is built, and copies all six back to the calendar when OK is clicked. The
 * certificate and events boxes are editable lists whose items come from the calendar's project:
 * resource references in project order, and variable names sorted. Cancel leaves the calendar
 * untouched.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FenreVan.Project;
using FenreVan.Project.Components;

namespace FenreVan.Designer
{
    /// <summary>
    /// Edits a calendar's settings: its type, the Google service account, certificate resource
    /// and calendar, whether the calendar shows, and the variable that holds the events. OK
    /// writes them all to the calendar.
    /// </summary>
    public class CalendarWizard : Form
    {
        private CTCalendar calendar;
        private ComboBox comboType, comboCertificate, comboEvents;
        private TextBox txtServiceAccount, txtCalendar;
        private CheckBox chkShowCalendar;

        public CalendarWizard(CTCalendar calendar)
        {
            this.calendar = calendar;

            Text = "Calendar " + calendar.Id;
            ClientSize = new Size(372, 246);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;

            comboType = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 12), Width = 230 };
            comboType.Items.AddRange(new string[] { "Basic", "Google" });
            // Type is matched against the two list items; a value that is neither leaves the list
            // with nothing selected.
            comboType.SelectedItem = calendar.Type;
            txtServiceAccount = new TextBox() { Text = calendar.GoogleServiceAccount, Location = new Point(130, 42), Width = 230 };
            // With the default drop-down style the box also takes free text, so the certificate
            // may name something not in the list; Text, not the selected item, is what OK stores.
            comboCertificate = new ComboBox() { Text = calendar.GoogleCertificateLocation, Location = new Point(130, 72), Width = 230 };
            txtCalendar = new TextBox() { Text = calendar.GoogleCalendar, Location = new Point(130, 102), Width = 230 };
            chkShowCalendar = new CheckBox() { Text = "Display calendar interface", Checked = calendar.ShowCalendar, Location = new Point(130, 132), Width = 230 };
            comboEvents = new ComboBox() { Text = calendar.Events, Location = new Point(130, 162), Width = 230 };
            comboCertificate.Items.AddRange(calendar.Project.Resources.Select(r => r.Reference).ToArray());
            comboEvents.Items.AddRange(calendar.Project.Variables.Select(v => v.Name).OrderBy(n => n).ToArray());

            Controls.AddRange(new Control[] { comboType, txtServiceAccount, comboCertificate, txtCalendar, chkShowCalendar, comboEvents });
            string[] captions = { "Type:", "Service account:", "Certificate:", "Calendar:", "", "Events variable:" };
            for (int i = 0; i < captions.Length; i++)
            {
                // Caption i sits at y = 15 + 30 * i, three pixels below its control: i = 0 gives
                // 15 beside the type list at 12, i = 5 gives 165 beside the events box at 162, and
                // the empty caption at i = 4 faces the check box, which carries its own text.
                Controls.Add(new Label() { Text = captions[i], Location = new Point(12, 15 + 30 * i), Width = 115 });
            }

            Button btnOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(204, 210) };
            Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(285, 210) };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Runs before the dialog closes with DialogResult.OK, so the calendar is already updated
        /// when ShowDialog returns.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            calendar.Type = (string)comboType.SelectedItem;
            calendar.GoogleServiceAccount = txtServiceAccount.Text;
            calendar.GoogleCertificateLocation = comboCertificate.Text;
            calendar.GoogleCalendar = txtCalendar.Text;
            calendar.ShowCalendar = chkShowCalendar.Checked;
            calendar.Events = comboEvents.Text;
        }
    }
}
