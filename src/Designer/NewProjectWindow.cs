/*
 * Collects a project name, a template project file and a set of culture languages. The constructor
 * builds the controls and opens the first template, and Browse can open another. Each open first
 * deletes the previous template's working folder through removeTempDir, then checks the template's
 * languages. ProjectName and Languages read the entries back. NewProject_FormClosing is public and
 * not attached here, so it blocks an incomplete OK only once a caller subscribes it to
 * FormClosing. templateproject is the state shared with the caller, which reads it and must call
 * removeTempDir when done.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenreVan.Project;

namespace FenreVan.Designer
{
    /// <summary>
    /// Asks the name, template and languages of a new project. The template is opened into its own
    /// working folder; MainForm creates the project from that folder and then calls removeTempDir.
    /// </summary>
    public class NewProjectWindow : Form
    {
        /// <summary>
        /// The opened template, or null when none opened. While set, it owns a working folder on
        /// disk.
        /// </summary>
        public CTProject templateproject = null;

        private TextBox textName;
        private TextBox textTemplate;
        private CheckedListBox listLanguages;

        public NewProjectWindow(string name, string templatePath)
        {
            Text = "New Project";
            ClientSize = new System.Drawing.Size(420, 360);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            Controls.Add(new Label() { Text = "Name:", Location = new System.Drawing.Point(10, 13), AutoSize = true });
            textName = new TextBox() { Text = name, Location = new System.Drawing.Point(90, 10), Width = 320 };
            Controls.Add(textName);
            Controls.Add(new Label() { Text = "Template:", Location = new System.Drawing.Point(10, 43), AutoSize = true });
            // Read-only, so the shown path changes only through OpenTemplate and always names the
            // template that was last tried.
            textTemplate = new TextBox() { ReadOnly = true, Location = new System.Drawing.Point(90, 40), Width = 240 };
            Controls.Add(textTemplate);
            Button buttonBrowse = new Button() { Text = "Browse...", Location = new System.Drawing.Point(335, 38), Width = 75 };
            buttonBrowse.Click += buttonBrowse_Click;
            Controls.Add(buttonBrowse);
            Controls.Add(new Label() { Text = "Languages:", Location = new System.Drawing.Point(10, 73), AutoSize = true });
            // CheckOnClick toggles a box on the first click instead of needing a select and a
            // second click.
            listLanguages = new CheckedListBox() { Location = new System.Drawing.Point(90, 70), Size = new System.Drawing.Size(320, 245), CheckOnClick = true };
            // Specific cultures by display name, as the Multi-language menu lists them.
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures).OrderBy(c => c.DisplayName))
            {
                // The item shows the culture's DisplayName through ToString, while Culture.Name,
                // e.g. "en-US", is the id compared and stored.
                listLanguages.Items.Add(new LanguageItem(culture));
            }
            Controls.Add(listLanguages);
            Button buttonOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(254, 325), Width = 75 };
            Button buttonCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(335, 325), Width = 75 };
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;

            // Runs after the list is filled, since OpenTemplate sets checks on its items.
            OpenTemplate(templatePath);
        }

        public string ProjectName
        {
            // Trimmed, so a name of only spaces counts as empty in the closing check.
            get { return textName.Text.Trim(); }
        }

        /// <summary>
        /// The checked languages.
        /// </summary>
        public ObservableCollection<CTLanguage> Languages
        {
            get
            {
                // Builds a new collection on each read, in list order, with one CTLanguage per
                // checked item carrying only its culture name as Id.
                return new ObservableCollection<CTLanguage>(listLanguages.CheckedItems.Cast<LanguageItem>().Select(l => new CTLanguage() { Id = l.Culture.Name }));
            }
        }

        /// <summary>
        /// Opens the template and checks its languages, or the current culture when it has none.
        /// A template that cannot be opened leaves templateproject null.
        /// </summary>
        private void OpenTemplate(string templatePath)
        {
            // Without this, picking another template would leave the previous one's folder behind.
            removeTempDir();
            textTemplate.Text = templatePath;
            // A path that does not exist leaves templateproject null, which the closing check then
            // rejects.
            templateproject = File.Exists(templatePath) ? CTProject.Open(templatePath, true) : null;
            // Example: a template with "de-DE" and "fr-FR" checks exactly those two. A template
            // with no languages, or none opened, checks only the current culture. An id matching
            // no listed culture checks nothing.
            string[] languages = templateproject != null && templateproject.Languages.Count > 0
                ? templateproject.Languages.Select(l => l.Id).ToArray()
                : new string[] { CultureInfo.CurrentCulture.Name };
            for (int i = 0; i < listLanguages.Items.Count; i++)
            {
                // Every item is set or cleared, so checks from an earlier template do not linger.
                listLanguages.SetItemChecked(i, languages.Contains(((LanguageItem)listLanguages.Items[i]).Culture.Name));
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = Statics.FileFilter["Project"];
            if (fd.ShowDialog() == DialogResult.OK)
            {
                // A cancelled file dialog keeps the current template.
                OpenTemplate(fd.FileName);
            }
        }

        /// <summary>
        /// Keeps the dialog open on OK while the name is empty, the template did not open or no
        /// language is checked.
        /// </summary>
        public void NewProject_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel and closing the window pass without checks.
            if (DialogResult != DialogResult.OK)
            {
                return;
            }
            string message = null;
            // Only the first failing check is reported, in the order name, template, languages.
            if (ProjectName == "")
            {
                message = "Enter a project name.";
            }
            else if (templateproject == null)
            {
                message = "The template '" + textTemplate.Text + "' could not be opened; choose another.";
            }
            else if (listLanguages.CheckedItems.Count == 0)
            {
                message = "Check at least one language.";
            }
            if (message != null)
            {
                MessageBox.Show(message, "New Project", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Cancelling the close keeps the dialog open so the user can correct the entry.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Releases and deletes the template's working folder.
        /// </summary>
        public void removeTempDir()
        {
            // The field is cleared afterwards, so a second call does nothing. The lock is released
            // before the folder and everything under it is deleted.
            if (templateproject != null)
            {
                templateproject.removeLock();
                Directory.Delete(templateproject.TempFolder, true);
                templateproject = null;
            }
        }

        private class LanguageItem
        {
            public CultureInfo Culture;

            public LanguageItem(CultureInfo culture)
            {
                Culture = culture;
            }

            public override string ToString()
            {
                return Culture.DisplayName;
            }
        }
    }
}
