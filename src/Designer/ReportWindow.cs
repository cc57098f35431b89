/*
 * Shows one project's reports in a dockable list and lets the user add, edit, delete, duplicate,
 * run and export them. LoadReports(CTProject) stores the project in the project field and rebuilds
 * the list, tagging each row with its CTReport, and the handlers that act on a selection read
 * reports back from those tags. Toolbar buttons and context menu items share the same click
 * handlers. After acting, the add, edit, delete and copy handlers rebuild the list and set
 * project.Changed, while run and export only read the selected report's file. Toolbar state
 * follows the selection count, and menu item state is recomputed each time the menu opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenreVan.Project;
using FenreVan.Reports;
using WeifenLuo.WinFormsUI.Docking;

namespace FenreVan.Designer
{
    /// <summary>
    /// the list with available reports, to let the user create/edit/delete/copy/run reports.
    /// </summary>
    public partial class ReportWindow : DockContent
    {
        /// <summary>
        /// Replaced by a new controller on each add or edit.
        /// </summary>
        private ReportWizardController reportController;
        /// <summary>
        /// The project whose reports are listed; null until LoadReports(CTProject) is called, and
        /// while null the list stays empty.
        /// </summary>
        private CTProject project;

        /// <summary>
        /// All toolbar buttons start disabled in the designer settings; Add is enabled once a
        /// project is known, and the rest follow the selection.
        /// </summary>
        public ReportWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the rows from project.Reports in the project's own order, showing the name and
        /// creation time.
        /// </summary>
        private void LoadReports()
        {
            List<string> selList = new List<string>();
            foreach (ListViewItem item in listReports.SelectedItems)
            {
                selList.Add((item.Tag as CTReport).Name);
            }
            // Clearing the items also drops the selection, so the selection-based buttons are
            // recomputed at the end.
            listReports.Items.Clear();

            // With no project, Add is left as it was and no rows are added.
            if (project != null)
            {
                toolStripButtonAdd.Enabled = true;
                foreach (CTReport report in project.Reports)
                {
                    ListViewItem item = new ListViewItem(new string[] { report.Name, report.DateCreated.ToString() });
                    item.Tag = report;
                    listReports.Items.Add(item);
                }
            }
            // After the clear nothing is selected, so this disables Run, Edit, Delete and Copy.
            UpdateToolStripButtons();
        }

        /// <summary>
        /// Public entry point: sets the shown project first, because the parameterless overload
        /// reads the field.
        /// </summary>
        public void LoadReports(CTProject selProj)
        {
            project = selProj;
            LoadReports();

            this.Refresh();
        }

        /// <summary>
        /// Run and Edit need exactly one selected row; Delete and Copy need at least one. Add is
        /// set elsewhere.
        /// </summary>
        private void UpdateToolStripButtons()
        {
            bool itemsSelected = listReports.SelectedItems.Count > 0;
            toolStripButtonRun.Enabled = (listReports.SelectedItems.Count == 1);
            toolStripButtonDelete.Enabled = itemsSelected;
            toolStripButtonCopy.Enabled = itemsSelected;
            toolStripButtonEdit.Enabled = (listReports.SelectedItems.Count == 1);
        }

        /// <summary>
        /// Runs the new-report wizard on the main form's active project and imports the file path
        /// it returns as a report of the listed project.
        /// </summary>
        private void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
            object objResult = null;
            if (MainForm.Current.ActiveProject != null)
            {
                reportController = new ReportWizardController();
                objResult = reportController.StartNewReportWizard(MainForm.Current.ActiveProject, false);
            }

            else
            {
                MessageBox.Show("You should select a project in the script overview first.", "No Project selected", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Only a string result naming an existing file is imported; any other result just
            // reloads the list.
            if (objResult != null && objResult is string && File.Exists((string)objResult))
            {
                // The copy goes into a Reports folder under the project's temp folder, created on
                // first use.
                string tempReportDir = project.TempFolder + "\\Reports";
                if (!Directory.Exists(tempReportDir))
                    Directory.CreateDirectory(tempReportDir);

                // The copy is named as the project names its reports' files, "<name>.rdl".
                string tempReportFile = Path.Combine(project.TempFolder + "\\Reports", Path.GetFileNameWithoutExtension((string)objResult) + ".rdl");
                // On a name clash the user either replaces the old file and its report, or keeps
                // both and the new file gets a numbered name.
                if (File.Exists(tempReportFile))
                {
                    if (MessageBox.Show("A report file with the same name already exists. Would you like to delete this file?",
                        "File already exists",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The report of that file goes with it, so the project keeps one report of
                        // that name.
                        project.Reports.Remove(project.Reports.FirstOrDefault(r => r.Name == Path.GetFileNameWithoutExtension(tempReportFile)));
                        File.Delete(tempReportFile);
                    }
                    else
                    {
                        string tempReportFileOriginal = tempReportFile;
                        // Numbering starts at 2: if "Sales.rdl" and "Sales (2).rdl" exist, the
                        // loop tries "Sales (2).rdl" then "Sales (3).rdl" and stops on the first
                        // free name.
                        int tempCount = 2;
                        while (File.Exists(tempReportFile))
                        {
                            tempReportFile = tempReportFileOriginal.Replace(".rdl", " (" + tempCount + ").rdl");
                            tempCount++;
                        }
                    }

                    File.Delete(tempReportFile);
                }

                // The report name is taken from the final file name, so a renamed copy becomes
                // report "Sales (3)".
                CTReport report = new CTReport() { Name = Path.GetFileNameWithoutExtension(tempReportFile) };
                project.Reports.Add(report);
                // If the copy or SetFileInfo throws, the report is taken out again so the project
                // keeps no entry without its file, and a message says why.
                try
                {
                    File.Copy((string)objResult, tempReportFile);
                    report.SetFileInfo();
                }
                catch (Exception ex)
                {
                    project.Reports.Remove(report);
                    MessageBox.Show("The report could not be imported: " + ex.Message, "Import report", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Reached whether or not anything was imported, so the project is marked changed even
            // when the wizard returned nothing.
            LoadReports();
            project.Changed = true;
        }

        /// <summary>
        /// Edits the first selected report, by the wizard or by the application registered for its
        /// file.
        /// </summary>
        private void toolStripButtonEdit_Click(object sender, EventArgs e)
        {
            ListViewItem item = listReports.SelectedItems[0];
            if (item != null)
            {
                bool refresh = false;
                if (project != null)
                {
                    string reportLocation = (item.Tag as CTReport).Location;

                    reportController = new ReportWizardController();
                    bool isDefaultEditor = true;
                    // The choice is only offered for files the wizard can edit; other files go
                    // straight to the default application.
                    if (reportController.IsReportEditableByWizard(reportLocation))
                    {
                        DialogResult dialogResult = MessageBox.Show("Would you like to edit this report with the FenreVan wizard?\n\n"
                            + "If you don't prefer the wizard, the report will be opened by its default editor.",
                            "Wizard or default editor?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        // Yes opens the wizard, No strips the wizard's custom property editor and
                        // then opens the default application, and Cancel opens nothing.
                        if (dialogResult == DialogResult.Yes)
                        {
                            reportController.StartEditReportWizard(project, reportLocation);
                            isDefaultEditor = false;
                        }
                        else if (dialogResult == DialogResult.No)
                            reportController.RemoveCustomPropertyEditor(reportLocation);
                        else
                        {
                            isDefaultEditor = false;
                            refresh = true;
                        }
                    }

                    // Process.Start with a file path opens it in the application registered for
                    // its extension; without one, a message says so.
                    if (isDefaultEditor)
                        OpenInDefaultApplication(reportLocation);
                }

                // Only a cancelled choice skips the reload and leaves project.Changed untouched.
                if (!refresh)
                {
                    LoadReports();
                    project.Changed = true;
                }
            }
        }

        /// <summary>
        /// After confirmation, removes the selected reports from project.Reports; this method
        /// deletes no file.
        /// </summary>
        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            if (listReports.SelectedItems.Count > 0 &&
                MessageBox.Show("Are you sure you want to delete " + listReports.SelectedItems.Count + " item(s) from this project.\n" +
                "Deleted reports cannot be recovered!",
                "Delete files?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                foreach (ListViewItem item in listReports.SelectedItems)
                {
                    CTReport report = item.Tag as CTReport;
                    project.Reports.Remove(report);
                }
                LoadReports();
                UpdateToolStripButtons();
                project.Changed = true;
            }
        }

        /// <summary>
        /// Each selected report whose file ends in ".rdl" (any case) and exists gets a new report
        /// named with " - Copy" appended, e.g. "Sales" becomes "Sales - Copy", and its file is
        /// copied to the new report's location.
        /// </summary>
        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listReports.SelectedItems)
            {
                if (item != null)
                {
                    CTReport selReport = item.Tag as CTReport;
                    string sourceLocation = selReport.Location;
                    if (sourceLocation.ToLower().EndsWith(".rdl") && File.Exists(sourceLocation))
                    {
                        CTReport copiedReport = new CTReport() { Name = selReport.Name + " - Copy" };
                        project.Reports.Add(copiedReport);
                        // The new report is added before its file is copied, because the copy
                        // target is read from the new report's Location.
                        File.Copy(selReport.Location, copiedReport.Location);
                        copiedReport.SetFileInfo();
                    }
                    // Set for each selected row, including reports that were skipped because their
                    // file was missing or not ".rdl".
                    project.Changed = true;
                }
            }
            LoadReports();
        }

        /// <summary>
        /// Opens only the first selected report, even when the context path allows more rows to be
        /// selected.
        /// </summary>
        private void toolStripButtonRun_Click(object sender, EventArgs e)
        {
            if (listReports.SelectedItems.Count > 0)
            {
                ListViewItem item = listReports.SelectedItems[0];
                if (item != null)
                    OpenInDefaultApplication((item.Tag as CTReport).Location);
            }
        }

        /// <summary>
        /// Failures to start the program surface as Win32Exception and become a message; other
        /// exceptions are not caught here.
        /// </summary>
        private void OpenInDefaultApplication(string path)
        {
            try
            {
                System.Diagnostics.Process.Start(path);
            }
            catch (Win32Exception)
            {
                MessageBox.Show("No program is set up to open " + path + ".", "Open report", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Saves a copy of the single selected report's file to a place the user chooses, proposing
        /// the original file name.
        /// </summary>
        private void exportRDLFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listReports.SelectedItems.Count != 1)
                return;

            string reportLocation = (listReports.SelectedItems[0].Tag as CTReport).Location;

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = Path.GetFileName(reportLocation);
            saveFileDialog.DefaultExt = "rdl";
            saveFileDialog.Filter = "Report File (*.rdl)|*.rdl|XML File (*.xml)|*.xml";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string copyReportLocation = saveFileDialog.FileName;
                // If the report's file is missing, nothing is written and no message is shown.
                if (File.Exists(reportLocation))
                {
                    if (!Directory.Exists(Path.GetDirectoryName(copyReportLocation)))
                        Directory.CreateDirectory(Path.GetDirectoryName(copyReportLocation));

                    // Overwrite is allowed because the save dialog is where the user picks the
                    // target, including an existing file.
                    File.Copy(reportLocation, copyReportLocation, true);
                }
            }
            saveFileDialog.Dispose();
        }

        /// <summary>
        /// Same rules as the toolbar, plus Add is always enabled and Export, like Run, needs
        /// exactly one selected row.
        /// </summary>
        private void contextMenuStripReport_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (listReports.SelectedItems.Count <= 0)
            {
                addReportToolStripMenuItem.Enabled = true;
                editReportToolStripMenuItem.Enabled = false;
                removeReportToolStripMenuItem.Enabled = false;
                duplicateReportToolStripMenuItem.Enabled = false;
                runReportToolStripMenuItem.Enabled = false;
                exportReportToolStripMenuItem.Enabled = false;
            }
            else if (listReports.SelectedItems.Count == 1)
            {
                addReportToolStripMenuItem.Enabled = true;
                editReportToolStripMenuItem.Enabled = true;
                removeReportToolStripMenuItem.Enabled = true;
                duplicateReportToolStripMenuItem.Enabled = true;
                runReportToolStripMenuItem.Enabled = true;
                exportReportToolStripMenuItem.Enabled = true;
            }
            else
            {
                addReportToolStripMenuItem.Enabled = true;
                editReportToolStripMenuItem.Enabled = false;
                removeReportToolStripMenuItem.Enabled = true;
                duplicateReportToolStripMenuItem.Enabled = true;
                runReportToolStripMenuItem.Enabled = false;
                exportReportToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Covers a project set before the window was loaded, since LoadReports ran while the
        /// button state was not yet shown.
        /// </summary>
        private void ReportWindow_Load(object sender, EventArgs e)
        {
            if (project != null)
                toolStripButtonAdd.Enabled = true;
            UpdateToolStripButtons();
        }

        private void listReports_DoubleClick(object sender, EventArgs e)
        {
            toolStripButtonEdit_Click(sender, e);
        }

        /// <summary>
        /// Shows the first selected report in the main form's property grid; an empty selection
        /// leaves the grid as it was.
        /// </summary>
        private void listReports_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listReports.SelectedItems.Count > 0)
            {
                CTReport report = listReports.SelectedItems[0].Tag as CTReport;
                MainForm.Current.LoadPropertygrid(report);
            }
            UpdateToolStripButtons();
        }

        /// <summary>
        /// Reloads from the main form's active project when visibility changes while IsActivated is
        /// false.
        /// </summary>
        private void ReportWindow_VisibleChanged(object sender, EventArgs e)
        {
            if (!IsActivated && MainForm.Current != null && MainForm.Current.ActiveProject != null)
                LoadReports(MainForm.Current.ActiveProject);
        }

        /// <summary>
        /// The Delete key goes through the same confirmation as the toolbar button.
        /// </summary>
        private void listReports_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                toolStripButtonDelete_Click(sender, e);
        }
    }
}
