/*
 * Shows the HTML of the active project's master page, read from the project's temp folder, in a
 * syntax-highlighted editor, and writes it back on OK. The project and the path are fixed when the
 * form is built, so OK saves to that file even if another project becomes active meanwhile. Cancel
 * only closes the form and leaves the file as it was.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using FenreVan.Project;

namespace FenreVan.Designer
{
    /// <summary>
    /// Edits the active project's MasterPage/MasterPage.html, the page new screens start from.
    /// OK writes the file and marks the project changed.
    /// </summary>
    public class MasterpageEditor : Form
    {
        private CTProject project;
        private string path;
        private FastColoredTextBox htmlText;

        public MasterpageEditor()
        {
            project = MainForm.Current.ActiveProject;
            path = Path.Combine(project.TempFolder, "MasterPage/MasterPage.html");

            Text = "Masterpage";
            ClientSize = new Size(700, 500);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            htmlText = new FastColoredTextBox() { Dock = DockStyle.Fill };
            htmlText.SyntaxHighlighter.InitStyleSchema(Language.HTML);
            // Highlighting is redone over the whole text after each pause in typing, and once more
            // when the form loads.
            htmlText.TextChangedDelayed += (sender, e) => UpdateHighlighting();
            // The file is read in the constructor, so a missing file throws before the form is
            // shown.
            htmlText.Text = File.ReadAllText(path);
            Load += (sender, e) => UpdateHighlighting();

            FlowLayoutPanel panel = new FlowLayoutPanel() { Height = 34, Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft };
            Button btnOK = new Button() { Text = "OK", DialogResult = DialogResult.OK };
            Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            panel.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.AddRange(new Control[] { htmlText, panel });
            CancelButton = btnCancel;
        }

        private void UpdateHighlighting()
        {
            htmlText.BeginUpdate();
            htmlText.SyntaxHighlighter.HTMLSyntaxHighlight(htmlText.Range);
            htmlText.EndUpdate();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            File.WriteAllText(path, htmlText.Text);
            // The project is flagged as changed only after the write, and the designer form is
            // told of it as well.
            project.Changed = true;
            MainForm.Current.SetProjectChanged(project);
        }
    }
}
