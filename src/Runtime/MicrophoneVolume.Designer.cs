namespace FenreVan.Runtime
{
    partial class MicrophoneVolume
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
            this.tbMicrophone = new System.Windows.Forms.TrackBar();
            this.btnMute = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.tbMicrophone)).BeginInit();
            this.SuspendLayout();
            // 
            // tbMicrophone
            // 
            this.tbMicrophone.AutoSize = false;
            this.tbMicrophone.Location = new System.Drawing.Point(12, 11);
            this.tbMicrophone.Maximum = 100;
            this.tbMicrophone.Name = "tbMicrophone";
            this.tbMicrophone.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbMicrophone.Size = new System.Drawing.Size(33, 137);
            this.tbMicrophone.TabIndex = 0;
            this.tbMicrophone.TickFrequency = 20;
            this.tbMicrophone.Scroll += new System.EventHandler(this.tbMicrophone_Scroll);
            // 
            // btnMute
            // 
            this.btnMute.Image = global::FenreVan.Properties.Resources.MicMuteOff;
            this.btnMute.Location = new System.Drawing.Point(12, 154);
            this.btnMute.Name = "btnMute";
            this.btnMute.Size = new System.Drawing.Size(26, 23);
            this.btnMute.TabIndex = 1;
            this.btnMute.UseVisualStyleBackColor = true;
            this.btnMute.Click += new System.EventHandler(this.btnMute_Click);
            // 
            // MicrophoneVolume
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.btnMute);
            this.Controls.Add(this.tbMicrophone);
            this.Name = "MicrophoneVolume";
            this.Size = new System.Drawing.Size(50, 186);
            ((System.ComponentModel.ISupportInitialize)(this.tbMicrophone)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TrackBar tbMicrophone;
        private System.Windows.Forms.Button btnMute;

    }
}
