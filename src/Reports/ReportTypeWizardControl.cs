/*
 * Collects the settings of a report in one form step: a summary-or-detail choice, a title, a
 * description and a landscape flag, each preset from the constructor arguments. The caller reads
 * them back through the read-only properties and calls IsValid, which shows or hides the red error
 * label and reports whether a title was entered.
 */
using System;
using System.Windows.Forms;

namespace FenreVan.Reports
{
    /// <summary>
    /// The report's settings: summary (grouped) or details, title, description and orientation.
    /// </summary>
    public class ReportTypeWizardControl : UserControl
    {
        private RadioButton radioSummary;
        private RadioButton radioDetails;
        private TextBox textTitle;
        private TextBox textDescription;
        private CheckBox checkLandscape;
        private Label labelError;

        public ReportTypeWizardControl(bool summary, string title, string description, bool landscape)
        {
            // Both radio buttons sit in this control, so they act as one group; presetting them to
            // summary and its negation makes exactly one start selected, so IsSummary only needs
            // to read this one.
            radioSummary = new RadioButton() { Name = "radioSummary", Text = "Summary report (grouped, with totals)", AutoSize = true, Location = new System.Drawing.Point(10, 10), Checked = summary };
            radioDetails = new RadioButton() { Name = "radioDetails", Text = "Detail report (one row per interview)", AutoSize = true, Location = new System.Drawing.Point(10, 36), Checked = !summary };
            Label labelTitle = new Label() { Text = "Title:", AutoSize = true, Location = new System.Drawing.Point(10, 76) };
            textTitle = new TextBox() { Name = "textTitle", Text = title, Location = new System.Drawing.Point(110, 73), Width = 400 };
            Label labelDescription = new Label() { Text = "Description:", AutoSize = true, Location = new System.Drawing.Point(10, 106) };
            textDescription = new TextBox() { Name = "textDescription", Text = description, Location = new System.Drawing.Point(110, 103), Width = 400, Height = 60, Multiline = true };
            checkLandscape = new CheckBox() { Name = "checkLandscape", Text = "Landscape page", AutoSize = true, Location = new System.Drawing.Point(110, 175), Checked = landscape };
            // Hidden until IsValid finds an empty title.
            labelError = new Label() { Name = "labelError", Text = "Please enter a title for the report.", AutoSize = true, ForeColor = System.Drawing.Color.Red, Location = new System.Drawing.Point(110, 210), Visible = false };
            Controls.AddRange(new Control[] { radioSummary, radioDetails, labelTitle, textTitle, labelDescription, textDescription, checkLandscape, labelError });
        }

        public bool IsSummary
        {
            get { return radioSummary.Checked; }
        }

        public string ReportTitle
        {
            // Trimmed, so a title of only spaces counts as empty in IsValid; the description below
            // is returned untrimmed.
            get { return textTitle.Text.Trim(); }
        }

        public string ReportDescription
        {
            get { return textDescription.Text; }
        }

        public bool IsLandscape
        {
            get { return checkLandscape.Checked; }
        }

        /// <summary>
        /// A report needs a title (it also names the report); without one the error shows.
        /// </summary>
        public bool IsValid()
        {
            // The label is set on each call, so a later call with a title hides an error shown
            // before.
            labelError.Visible = ReportTitle.Length == 0;
            return !labelError.Visible;
        }
    }
}
