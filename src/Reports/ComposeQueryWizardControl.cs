/*
 * Wraps a query text box for a wizard step; the box is editable only while the custom-query option
 * is checked, and Query reads and writes its text.
 */
using System;
using System.Windows.Forms;

namespace FenreVan.Reports
{
    public partial class ComposeQueryWizardControl : UserControl
    {
        public ComposeQueryWizardControl()
        {
            InitializeComponent();
        }

        public ComposeQueryWizardControl(string query)
        {
            InitializeComponent();
            Query = query;
        }

        public string Query
        {
            get
            {
                return txtQuery.Text;
            }
            set
            {
                txtQuery.Text = value;
            }
        }
        /// <summary>
        /// Query still returns the box text when the default option is checked.
        /// </summary>
        private void radioSpecify_CheckedChanged(object sender, EventArgs e)
        {
            txtQuery.Enabled = radioSpecify.Checked;
        }
    }
}
