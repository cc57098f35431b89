namespace FenreVan.Reports
{
    partial class ComposeQueryWizardControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtQuery = new System.Windows.Forms.TextBox();
            this.radioSpecify = new System.Windows.Forms.RadioButton();
            this.radioDefault = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(123, 17);
            this.label1.TabIndex = 5;
            this.label1.Text = "Compose Query";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(23, 22);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(432, 13);
            this.lblDescription.TabIndex = 6;
            this.lblDescription.Text = "By default a query is made to select all fields. You can also specify a custom q" +
                "uery yourself";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtQuery);
            this.groupBox1.Controls.Add(this.radioSpecify);
            this.groupBox1.Controls.Add(this.radioDefault);
            this.groupBox1.Location = new System.Drawing.Point(24, 81);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(528, 341);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Choose an option to proceed";
            // 
            // txtQuery
            // 
            this.txtQuery.Enabled = false;
            this.txtQuery.Location = new System.Drawing.Point(7, 87);
            this.txtQuery.Multiline = true;
            this.txtQuery.Name = "txtQuery";
            this.txtQuery.Size = new System.Drawing.Size(515, 248);
            this.txtQuery.TabIndex = 2;
            this.txtQuery.Text = "SELECT * FROM [FenreVanResponsesView]";
            // 
            // radioSpecify
            // 
            this.radioSpecify.AutoSize = true;
            this.radioSpecify.Location = new System.Drawing.Point(6, 53);
            this.radioSpecify.Name = "radioSpecify";
            this.radioSpecify.Size = new System.Drawing.Size(126, 17);
            this.radioSpecify.TabIndex = 1;
            this.radioSpecify.Text = "Specify custom query";
            this.radioSpecify.UseVisualStyleBackColor = true;
            this.radioSpecify.CheckedChanged += new System.EventHandler(this.radioSpecify_CheckedChanged);
            // 
            // radioDefault
            // 
            this.radioDefault.AutoSize = true;
            this.radioDefault.Checked = true;
            this.radioDefault.Location = new System.Drawing.Point(6, 30);
            this.radioDefault.Name = "radioDefault";
            this.radioDefault.Size = new System.Drawing.Size(108, 17);
            this.radioDefault.TabIndex = 0;
            this.radioDefault.TabStop = true;
            this.radioDefault.Text = "Use default query";
            this.radioDefault.UseVisualStyleBackColor = true;
            // 
            // ComposeQueryWizardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblDescription);
            this.Name = "ComposeQueryWizardControl";
            this.Size = new System.Drawing.Size(555, 425);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioSpecify;
        private System.Windows.Forms.RadioButton radioDefault;
        private System.Windows.Forms.TextBox txtQuery;
    }
}
