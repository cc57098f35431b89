namespace FenreVan.Runtime
{
    partial class VolumeControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.btnMicrophone = new System.Windows.Forms.Button();
            this.btnMaster = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnMicrophone
            // 
            this.btnMicrophone.FlatAppearance.BorderSize = 0;
            this.btnMicrophone.Image = FenreVan.Properties.Resources.MicMuteOff;
            this.btnMicrophone.Location = new System.Drawing.Point(0, 26);
            this.btnMicrophone.Name = "btnMicrophone";
            this.btnMicrophone.Size = new System.Drawing.Size(50, 23);
            this.btnMicrophone.TabIndex = 1;
            this.btnMicrophone.UseVisualStyleBackColor = true;
            this.btnMicrophone.Click += new System.EventHandler(this.btnMicrophone_Click);
            // 
            // btnMaster
            // 
            this.btnMaster.FlatAppearance.BorderSize = 0;
            this.btnMaster.Image = FenreVan.Properties.Resources.MasterMuteOff;
            this.btnMaster.Location = new System.Drawing.Point(0, 3);
            this.btnMaster.Name = "btnMaster";
            this.btnMaster.Size = new System.Drawing.Size(50, 23);
            this.btnMaster.TabIndex = 0;
            this.btnMaster.UseVisualStyleBackColor = true;
            this.btnMaster.Click += new System.EventHandler(this.btnMaster_Click);
            // 
            // VolumeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnMicrophone);
            this.Controls.Add(this.btnMaster);
            this.Name = "VolumeControl";
            this.Size = new System.Drawing.Size(50, 52);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnMaster;
        private System.Windows.Forms.Button btnMicrophone;
    }
}
