namespace FenreVan.Designer
{
    partial class WizardForm
    {

        public Project.CTComponent component;

        public void SetComponent(Project.CTComponent comp)
        {
            component = comp;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardForm));
            this.SuspendLayout();
            // 
            // WizardForm
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WizardForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizardForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WizardForm_FormClosed);
            this.ResumeLayout(false);

        }

        private void WizardForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            component = null;
        }

        private void WizardForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            component = null;
        }

    }

}
