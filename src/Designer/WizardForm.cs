/*
 * Builds a step-by-step dialog in code: step titles down the left, the current step's control
 * filling the middle, and Previous, Next and Cancel along the bottom. The form keeps no step state
 * of its own. Previous and Next hand off to the WizardController's PreviousScreen and NextScreen.
 * The public methods let the caller show a step's control, enable Previous, and switch Next
 * between busy, next and finish. Only Finish sets DialogResult to OK before closing.
 */
using System.ComponentModel;
using System.Windows.Forms;
using FenreVan.Reports;

namespace FenreVan.Designer
{
    public partial class WizardForm : Form
    {

        /// <summary>
        /// Builds no controls: the panels, buttons and controller stay null, so the other methods
        /// need the three-argument constructor.
        /// </summary>
        public WizardForm()
        {
        }

        private WizardController controller;
        private Panel panelContent;
        private Panel panelSteps;
        private Button btnPrevious;
        private Button btnNext;
        private Button btnCancel;
        /// <summary>
        /// When true, Next closes the dialog with OK instead of asking the controller for the next
        /// screen; set through SetNextToFinish.
        /// </summary>
        private bool nextIsFinish = false;

        /// <summary>
        /// A step-by-step wizard: the ';'-separated panel titles are listed on the left, the
        /// current panel fills the rest, and Previous/Next call the controller.
        /// </summary>
        public WizardForm(string title, string panelTitles, WizardController controller)
        {
            InitializeComponent();
            this.controller = controller;
            Text = title;
            ClientSize = new System.Drawing.Size(820, 500);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;

            panelContent = new Panel() { Dock = DockStyle.Fill, Padding = new Padding(8) };
            panelSteps = new Panel() { Dock = DockStyle.Left, Width = 170, BackColor = System.Drawing.SystemColors.ControlLight, Padding = new Padding(8) };
            Panel panelButtons = new Panel() { Dock = DockStyle.Bottom, Height = 44 };

            // Top-docked labels stack with the last one added at the top, so adding in reverse
            // lists titles[0] first; "a;b;" yields three labels, the last one blank.
            string[] titles = panelTitles.Split(';');
            for (int i = titles.Length - 1; i >= 0; i--)
            {
                panelSteps.Controls.Add(new Label() { Text = titles[i], Dock = DockStyle.Top, Height = 26, TextAlign = System.Drawing.ContentAlignment.MiddleLeft });
            }

            // Fixed positions right-align the buttons in the 820-wide client area, which the fixed
            // dialog border keeps the user from resizing.
            btnCancel = new Button() { Text = "Cancel", Size = new System.Drawing.Size(88, 26), Location = new System.Drawing.Point(720, 9) };
            btnNext = new Button() { Text = "Next >", Size = new System.Drawing.Size(88, 26), Location = new System.Drawing.Point(622, 9) };
            btnPrevious = new Button() { Text = "< Previous", Size = new System.Drawing.Size(88, 26), Location = new System.Drawing.Point(528, 9) };
            btnCancel.Click += (s, e) => Close();
            btnPrevious.Click += (s, e) => this.controller.PreviousScreen();
            btnNext.Click += btnNext_Click;
            panelButtons.Controls.AddRange(new Control[] { btnPrevious, btnNext, btnCancel });
            // Makes Escape click Cancel.
            CancelButton = btnCancel;

            // Docking is laid out from the last-added control first, so the button strip spans the
            // full bottom width, the step list takes the left of what remains, and the content
            // fills the rest.
            Controls.Add(panelContent);
            Controls.Add(panelSteps);
            Controls.Add(panelButtons);
        }

        private void btnNext_Click(object sender, System.EventArgs e)
        {
            if (nextIsFinish)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                controller.NextScreen();
            }
        }

        /// <summary>
        /// Shows the panel and marks step number index as the current one.
        /// </summary>
        public void setContentControl(UserControl control, int index)
        {
            panelContent.Controls.Clear();
            control.Dock = DockStyle.Fill;
            panelContent.Controls.Add(control);
            int i = 0;
            foreach (Label label in panelSteps.Controls)
            {
                // The labels were added last first, so they are listed in reverse.
                bool current = panelSteps.Controls.Count - 1 - i == index;
                // With three titles and index 0, the first title's label is reached at i = 2,
                // where 3 - 1 - 2 = 0, so only it turns bold; an index outside the range leaves
                // every label regular.
                label.Font = new System.Drawing.Font(Font, current ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular);
                i++;
            }
        }

        public UserControl getContentControl()
        {
            // Null when no step is shown or when the shown control is not a UserControl.
            return panelContent.Controls.Count > 0 ? panelContent.Controls[0] as UserControl : null;
        }

        public void SetPreviousEnabled(bool enabled)
        {
            btnPrevious.Enabled = enabled;
        }

        /// <summary>
        /// Turns Next into Finish (closing the wizard) or back; either way it ends a busy state.
        /// </summary>
        public void SetNextToFinish(bool finish)
        {
            nextIsFinish = finish;
            btnNext.Text = finish ? "Finish" : "Next >";
            btnNext.Enabled = true;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// While busy, Next is disabled and the wait cursor shows.
        /// </summary>
        public void SetNextToBusy(bool busy)
        {
            btnNext.Enabled = !busy;
            Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
            if (busy)
                Refresh();
        }

    }
}
