/*
 * Lets the user choose between building a report with the wizard or uploading an .rdl file picked
 * with a file dialog; the caller reads the choice from IsUpload and the path from FileName.
 */
using System;
using System.Windows.Forms;

namespace FenreVan.Reports
{
    /// <summary>
    /// First step of a new report: create one with the wizard, or upload an existing .rdl file.
    /// </summary>
    public class UploadOrCreateWizardControl : UserControl
    {
        private RadioButton radioCreate;
        private RadioButton radioUpload;
        private TextBox textFile;
        private Button btnBrowse;

        public UploadOrCreateWizardControl()
        {
            // Create is the default, so the path box and Browse start disabled.
            radioCreate = new RadioButton() { Name = "radioCreate", Text = "Create a new report with this wizard", Checked = true, AutoSize = true, Location = new System.Drawing.Point(10, 10) };
            radioUpload = new RadioButton() { Name = "radioUpload", Text = "Upload an existing report file (.rdl)", AutoSize = true, Location = new System.Drawing.Point(10, 40) };
            textFile = new TextBox() { Name = "textFile", Enabled = false, Location = new System.Drawing.Point(30, 68), Width = 420 };
            btnBrowse = new Button() { Name = "btnBrowse", Text = "Browse...", Enabled = false, Location = new System.Drawing.Point(458, 66), Width = 80 };
            // Checking Create unchecks Upload and raises this event too, so the box and button
            // follow Upload's state both ways.
            radioUpload.CheckedChanged += (s, e) => { textFile.Enabled = btnBrowse.Enabled = radioUpload.Checked; };
            btnBrowse.Click += btnBrowse_Click;
            Controls.AddRange(new Control[] { radioCreate, radioUpload, textFile, btnBrowse });
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Report File (*.rdl)|*.rdl|All files (*.*)|*.*";
            // On Cancel the path already in the box stays.
            if (dialog.ShowDialog() == DialogResult.OK)
                textFile.Text = dialog.FileName;
        }

        public bool IsUpload
        {
            get { return radioUpload.Checked; }
        }

        public string FileName
        {
            // Returned as typed, whichever radio is checked; the path is not checked here.
            get { return textFile.Text; }
        }
    }
}
