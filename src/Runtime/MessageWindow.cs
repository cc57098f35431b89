/*
 * Serves both for sending and for replying. The two-argument constructor adds a read-only view of
 * the received message above the supervisor picker and the message box. Send and Cancel close the
 * form as a dialog with OK or Cancel, after which the caller reads MessageRecipient and
 * MessageText.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenreVan.Runtime
{
    /// <summary>
    /// Writes a message to a supervisor, or shows one received from a supervisor and writes the
    /// answer. The supervisors arrive through SetSupervisorList; the sender of a received message is
    /// picked when it is among them.
    /// </summary>
    public class MessageWindow : Form
    {
        private ComboBox cbSupervisor;
        private TextBox txtMessage;
        private string sender;
        private int[] supervisorIds;

        /// <summary>
        /// The id of the chosen supervisor; 0 while none is chosen.
        /// </summary>
        public int MessageRecipient
        {
            // The combo index is used directly as an index into supervisorIds, so this relies on
            // ids and names coming in the same order and length.
            get { return cbSupervisor.SelectedIndex >= 0 ? supervisorIds[cbSupervisor.SelectedIndex] : 0; }
        }

        public string MessageText
        {
            get { return txtMessage.Text; }
        }

        public MessageWindow(string text)
        {
            InitializeComponent(null, null);
            txtMessage.Text = text;
        }

        public MessageWindow(string sender, string message)
        {
            this.sender = sender;
            InitializeComponent(sender, message);
        }

        public void SetSupervisorList(int[] ids, string[] names)
        {
            this.UIThread(() =>
            {
                supervisorIds = ids ?? new int[0];
                cbSupervisor.Items.Clear();
                if (names != null)
                {
                    cbSupervisor.Items.AddRange(names);
                }
                // A reply selects the sender's name; if that name isn't in the list, IndexOf gives
                // -1, nothing is selected and MessageRecipient is 0. A new message selects the
                // first supervisor.
                cbSupervisor.SelectedIndex = sender != null ? cbSupervisor.Items.IndexOf(sender) : (cbSupervisor.Items.Count > 0 ? 0 : -1);
            });
        }

        private void InitializeComponent(string sender, string message)
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(6) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            if (sender != null)
            {
                table.Controls.Add(new Label { Text = "Message from " + sender + ":", AutoSize = true });
                table.Controls.Add(new TextBox { Text = message, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Height = 100 });
            }

            cbSupervisor = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            txtMessage = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Height = 150 };
            table.Controls.Add(new Label { Text = "Supervisor:", AutoSize = true });
            table.Controls.Add(cbSupervisor);
            table.Controls.Add(new Label { Text = "Message:", AutoSize = true });
            table.Controls.Add(txtMessage);

            var btnSend = new Button { Text = "Send", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnSend);
            table.Controls.Add(buttons);

            Controls.Add(table);
            CancelButton = btnCancel;
            Text = sender != null ? "Message received" : "Send message";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Size = new Size(460, sender != null ? 480 : 360);
        }
    }
}
