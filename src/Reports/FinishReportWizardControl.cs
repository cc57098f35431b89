using System.Windows.Forms;

namespace FenreVan.Reports
{
    /// <summary>
    /// Last step: the report is already written; Finish closes the wizard.
    /// </summary>
    public class FinishReportWizardControl : UserControl
    {
        public FinishReportWizardControl()
        {
            Controls.Add(new Label() { Text = "All steps are done. Press Finish to close the wizard.", AutoSize = true, Location = new System.Drawing.Point(10, 10) });
        }
    }
}
