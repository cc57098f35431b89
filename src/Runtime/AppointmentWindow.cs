/*
 * Modal dialog that collects the data for an appointment; the caller presets the phone number,
 * whether the agent-only box and the call-back message box are usable, and an optional latest
 * time, then reads the entries through the properties after the dialog closes. The constructor
 * builds the controls, limits and presets the time, and lays everything out in a two-column table
 * of labels and inputs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenreVan.Runtime
{
    /// <summary>
    /// Asks the agent for an appointment: phone number, time (from now up to maxAppointment),
    /// importance, whether only this agent may call back (when agentOnly allows it), a message and,
    /// when allowCallAck, a message for the call-back.
    /// </summary>
    public class AppointmentWindow : Form
    {
        private TextBox txtPhone;
        private DateTimePicker dtpTime;
        private NumericUpDown numImportance;
        private CheckBox chkAgentOnly;
        private TextBox txtInfo;
        private TextBox txtCallBackMessage;

        public string PhoneNumber { get { return txtPhone.Text; } }
        /// <summary>
        /// Never null here: it returns the picker's value.
        /// </summary>
        public DateTime? Time { get { return dtpTime.Value; } }
        /// <summary>
        /// Values 1 to 9 fit a short without loss.
        /// </summary>
        public short Importance { get { return (short)numImportance.Value; } }
        public bool IsForAgentOnly { get { return chkAgentOnly.Checked; } }
        public string Info { get { return txtInfo.Text; } }
        public string CallBackMessage { get { return txtCallBackMessage.Text; } }

        public AppointmentWindow(bool agentOnly, bool allowCallAck, string phone, DateTime? maxAppointment)
        {
            txtPhone = new TextBox { Text = phone, Dock = DockStyle.Fill };
            dtpTime = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd-MM-yyyy HH:mm", Dock = DockStyle.Fill };
            // The lower bound is midnight today, not the current time.
            dtpTime.MinDate = DateTime.Now.Date;
            if (maxAppointment.HasValue)
            {
                dtpTime.MaxDate = maxAppointment.Value;
            }
            // One hour from now, capped at MaxDate: at 14:20 with a limit of 15:00 the default is
            // 15:00, and without a limit it is 15:20.
            dtpTime.Value = DateTime.Now.AddHours(1) > dtpTime.MaxDate ? dtpTime.MaxDate : DateTime.Now.AddHours(1);
            numImportance = new NumericUpDown { Minimum = 1, Maximum = 9, Value = 1 };
            // When disabled the box stays unchecked, so IsForAgentOnly is false.
            chkAgentOnly = new CheckBox { Text = "Only I may call back", Enabled = agentOnly, AutoSize = true };
            txtInfo = new TextBox { Multiline = true, Dock = DockStyle.Fill, Height = 60 };
            txtCallBackMessage = new TextBox { Multiline = true, Dock = DockStyle.Fill, Height = 60, Enabled = allowCallAck };

            var btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // Right to left, so Cancel, added first, sits at the right and OK to its left.
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(6) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(table, "Phone number", txtPhone);
            AddRow(table, "Time", dtpTime);
            AddRow(table, "Importance", numImportance);
            AddRow(table, "", chkAgentOnly);
            AddRow(table, "Message", txtInfo);
            AddRow(table, "Call-back message", txtCallBackMessage);
            AddRow(table, "", buttons);

            Controls.Add(table);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Text = "Make appointment";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Size = new Size(440, 360);
        }

        /// <summary>
        /// With two columns the table fills cells left to right, so each call adds one row and the
        /// call order is the row order; an empty label keeps the control in the second column.
        /// </summary>
        private static void AddRow(TableLayoutPanel table, string label, Control control)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }
    }
}
