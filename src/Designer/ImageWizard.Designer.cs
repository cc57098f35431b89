namespace FenreVan.Designer
{
	partial class ImageWizard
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageWizard));
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pictureResources = new System.Windows.Forms.PictureBox();
			this.listResources = new System.Windows.Forms.ListView();
			this.btnLocal = new System.Windows.Forms.Button();
			this.textLocal = new System.Windows.Forms.TextBox();
			this.textUrl = new System.Windows.Forms.TextBox();
			this.radioLocal = new System.Windows.Forms.RadioButton();
			this.radioResources = new System.Windows.Forms.RadioButton();
			this.radioUrl = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureResources)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(207, 283);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(288, 283);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// pictureResources
			// 
			this.pictureResources.Enabled = false;
			this.pictureResources.Location = new System.Drawing.Point(263, 165);
			this.pictureResources.Name = "pictureResources";
			this.pictureResources.Size = new System.Drawing.Size(100, 97);
			this.pictureResources.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureResources.TabIndex = 8;
			this.pictureResources.TabStop = false;
			// 
			// listResources
			// 
			this.listResources.Enabled = false;
			this.listResources.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listResources.HideSelection = false;
			this.listResources.Location = new System.Drawing.Point(32, 165);
			this.listResources.MultiSelect = false;
			this.listResources.Name = "listResources";
			this.listResources.Size = new System.Drawing.Size(225, 97);
			this.listResources.TabIndex = 7;
			this.listResources.UseCompatibleStateImageBehavior = false;
			this.listResources.View = System.Windows.Forms.View.List;
			this.listResources.SelectedIndexChanged += new System.EventHandler(this.listResources_SelectedIndexChanged);
			// 
			// btnLocal
			// 
			this.btnLocal.Location = new System.Drawing.Point(288, 59);
			this.btnLocal.Name = "btnLocal";
			this.btnLocal.Size = new System.Drawing.Size(75, 23);
			this.btnLocal.TabIndex = 6;
			this.btnLocal.Text = "Browse";
			this.btnLocal.UseVisualStyleBackColor = true;
			this.btnLocal.Click += new System.EventHandler(this.btnLocal_Click);
			// 
			// textLocal
			// 
			this.textLocal.Location = new System.Drawing.Point(32, 62);
			this.textLocal.Name = "textLocal";
			this.textLocal.Size = new System.Drawing.Size(240, 20);
			this.textLocal.TabIndex = 5;
			// 
			// textUrl
			// 
			this.textUrl.Enabled = false;
			this.textUrl.Location = new System.Drawing.Point(32, 111);
			this.textUrl.Name = "textUrl";
			this.textUrl.Size = new System.Drawing.Size(331, 20);
			this.textUrl.TabIndex = 4;
			// 
			// radioLocal
			// 
			this.radioLocal.AutoSize = true;
			this.radioLocal.Checked = true;
			this.radioLocal.Location = new System.Drawing.Point(16, 39);
			this.radioLocal.Name = "radioLocal";
			this.radioLocal.Size = new System.Drawing.Size(153, 17);
			this.radioLocal.TabIndex = 3;
			this.radioLocal.TabStop = true;
			this.radioLocal.Text = "Image from local file system";
			this.radioLocal.UseVisualStyleBackColor = true;
			this.radioLocal.CheckedChanged += new System.EventHandler(this.radioLocal_CheckedChanged);
			// 
			// radioResources
			// 
			this.radioResources.AutoSize = true;
			this.radioResources.Enabled = false;
			this.radioResources.Location = new System.Drawing.Point(16, 141);
			this.radioResources.Name = "radioResources";
			this.radioResources.Size = new System.Drawing.Size(164, 17);
			this.radioResources.TabIndex = 2;
			this.radioResources.Text = "Image from existing resources";
			this.radioResources.UseVisualStyleBackColor = true;
			this.radioResources.CheckedChanged += new System.EventHandler(this.radioResources_CheckedChanged);
			// 
			// radioUrl
			// 
			this.radioUrl.AutoSize = true;
			this.radioUrl.Location = new System.Drawing.Point(16, 88);
			this.radioUrl.Name = "radioUrl";
			this.radioUrl.Size = new System.Drawing.Size(68, 17);
			this.radioUrl.TabIndex = 1;
			this.radioUrl.Text = "Image url";
			this.radioUrl.UseVisualStyleBackColor = true;
			this.radioUrl.CheckedChanged += new System.EventHandler(this.radioUrl_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(13, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(75, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "Insert image";
			// 
			// ImageWizard
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(374, 318);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.pictureResources);
			this.Controls.Add(this.listResources);
			this.Controls.Add(this.btnLocal);
			this.Controls.Add(this.textLocal);
			this.Controls.Add(this.textUrl);
			this.Controls.Add(this.radioLocal);
			this.Controls.Add(this.radioResources);
			this.Controls.Add(this.radioUrl);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ImageWizard";
			this.Text = "Set image link";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ImageWizard_FormClosed);
			this.Load += new System.EventHandler(this.InsertImage_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureResources)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton radioUrl;
		private System.Windows.Forms.RadioButton radioResources;
		private System.Windows.Forms.RadioButton radioLocal;
		private System.Windows.Forms.TextBox textUrl;
		private System.Windows.Forms.TextBox textLocal;
		private System.Windows.Forms.Button btnLocal;
		private System.Windows.Forms.ListView listResources;
		private System.Windows.Forms.PictureBox pictureResources;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
	}
}
