namespace FenreVan.Designer
{
    partial class ScriptPropertyEditor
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptPropertyEditor));
            this.panelBottom = new System.Windows.Forms.Panel();
            this.lblError = new System.Windows.Forms.Label();
            this.btnAdvanced = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblFunction = new System.Windows.Forms.Label();
            this.comboSmplInserts = new SuggestComboBox();
            this.btnInsert = new System.Windows.Forms.Button();
            this.lblMethod = new System.Windows.Forms.Label();
            this.comboCategory = new System.Windows.Forms.ComboBox();
            this.comboAdvInserts = new SuggestComboBox();
            this.htmlText = new FastColoredTextBoxNS.FastColoredTextBox();
            this.panelAdvanced = new System.Windows.Forms.Panel();
            this.panelSimpleWrapper = new System.Windows.Forms.Panel();
            this.panelSimple = new System.Windows.Forms.FlowLayoutPanel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelBody = new System.Windows.Forms.Panel();
            this.txtJSError = new System.Windows.Forms.TextBox();
            this.panelBottom.SuspendLayout();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.htmlText)).BeginInit();
            this.panelAdvanced.SuspendLayout();
            this.panelSimpleWrapper.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelBottom.Controls.Add(this.lblError);
            this.panelBottom.Controls.Add(this.btnAdvanced);
            this.panelBottom.Controls.Add(this.btnOK);
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 313);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(550, 30);
            this.panelBottom.TabIndex = 2;
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(85, 7);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(0, 13);
            this.lblError.TabIndex = 3;
            // 
            // btnAdvanced
            // 
            this.btnAdvanced.Location = new System.Drawing.Point(3, 3);
            this.btnAdvanced.Name = "btnAdvanced";
            this.btnAdvanced.Size = new System.Drawing.Size(75, 23);
            this.btnAdvanced.TabIndex = 2;
            this.btnAdvanced.Text = "Advanced";
            this.btnAdvanced.UseVisualStyleBackColor = true;
            this.btnAdvanced.Click += new System.EventHandler(this.btnAdvanced_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(391, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(472, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.lblDescription);
            this.panelTop.Controls.Add(this.lblFunction);
            this.panelTop.Controls.Add(this.comboSmplInserts);
            this.panelTop.Controls.Add(this.btnInsert);
            this.panelTop.Controls.Add(this.lblMethod);
            this.panelTop.Controls.Add(this.comboCategory);
            this.panelTop.Controls.Add(this.comboAdvInserts);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(550, 81);
            this.panelTop.TabIndex = 4;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(7, 57);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(39, 13);
            this.lblDescription.TabIndex = 7;
            this.lblDescription.Text = "Label1";
            this.lblDescription.UseMnemonic = false;
            // 
            // lblFunction
            // 
            this.lblFunction.AutoSize = true;
            this.lblFunction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFunction.Location = new System.Drawing.Point(7, 40);
            this.lblFunction.Name = "lblFunction";
            this.lblFunction.Size = new System.Drawing.Size(49, 13);
            this.lblFunction.TabIndex = 6;
            this.lblFunction.Text = "Label 1";
            this.lblFunction.UseMnemonic = false;
            // 
            // comboSmplInserts
            // 
            this.comboSmplInserts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboSmplInserts.DisplayMember = "Description";
            this.comboSmplInserts.FilterRule = null;
            this.comboSmplInserts.FormattingEnabled = true;
            this.comboSmplInserts.Location = new System.Drawing.Point(84, 6);
            this.comboSmplInserts.Name = "comboSmplInserts";
            this.comboSmplInserts.PropertySelector = null;
            this.comboSmplInserts.Size = new System.Drawing.Size(463, 21);
            this.comboSmplInserts.SuggestBoxHeight = 96;
            this.comboSmplInserts.SuggestListOrderRule = null;
            this.comboSmplInserts.TabIndex = 5;
            this.comboSmplInserts.ValueMember = "Item";
            this.comboSmplInserts.SelectedIndexChanged += new System.EventHandler(this.comboSmplInserts_SelectedIndexChanged);
            // 
            // btnInsert
            // 
            this.btnInsert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInsert.Location = new System.Drawing.Point(472, 5);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(75, 23);
            this.btnInsert.TabIndex = 4;
            this.btnInsert.Text = "Insert";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Visible = false;
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // lblMethod
            // 
            this.lblMethod.AutoSize = true;
            this.lblMethod.Location = new System.Drawing.Point(4, 9);
            this.lblMethod.Name = "lblMethod";
            this.lblMethod.Size = new System.Drawing.Size(51, 13);
            this.lblMethod.TabIndex = 3;
            this.lblMethod.Text = "Methods:";
            this.lblMethod.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboCategory
            // 
            this.comboCategory.FormattingEnabled = true;
            this.comboCategory.Items.AddRange(new object[] {
            "Methods",
            "Constants",
            "Variables",
            "Components"});
            this.comboCategory.Location = new System.Drawing.Point(4, 6);
            this.comboCategory.Name = "comboCategory";
            this.comboCategory.Size = new System.Drawing.Size(74, 21);
            this.comboCategory.TabIndex = 2;
            this.comboCategory.Visible = false;
            this.comboCategory.SelectedIndexChanged += new System.EventHandler(this.comboCategory_SelectedIndexChanged);
            // 
            // comboAdvInserts
            // 
            this.comboAdvInserts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboAdvInserts.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboAdvInserts.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboAdvInserts.DisplayMember = "Description";
            this.comboAdvInserts.FilterRule = null;
            this.comboAdvInserts.FormattingEnabled = true;
            this.comboAdvInserts.Location = new System.Drawing.Point(84, 6);
            this.comboAdvInserts.Name = "comboAdvInserts";
            this.comboAdvInserts.PropertySelector = null;
            this.comboAdvInserts.Size = new System.Drawing.Size(382, 21);
            this.comboAdvInserts.SuggestBoxHeight = 96;
            this.comboAdvInserts.SuggestListOrderRule = null;
            this.comboAdvInserts.TabIndex = 1;
            this.comboAdvInserts.ValueMember = "Item";
            this.comboAdvInserts.Visible = false;
            this.comboAdvInserts.SelectedIndexChanged += new System.EventHandler(this.comboAdvInserts_SelectedIndexChanged);
            // 
            // htmlText
            // 
            this.htmlText.AutoScrollMinSize = new System.Drawing.Size(27, 14);
            this.htmlText.BackBrush = null;
            this.htmlText.CharHeight = 14;
            this.htmlText.CharWidth = 8;
            this.htmlText.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.htmlText.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.htmlText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.htmlText.IsReplaceMode = false;
            this.htmlText.Location = new System.Drawing.Point(0, 0);
            this.htmlText.Name = "htmlText";
            this.htmlText.Paddings = new System.Windows.Forms.Padding(0);
            this.htmlText.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.htmlText.Size = new System.Drawing.Size(550, 232);
            this.htmlText.TabIndex = 3;
            this.htmlText.Zoom = 100;
            this.htmlText.TextChangedDelayed += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.htmlText_TextChangedDelayed);
            // 
            // panelAdvanced
            // 
            this.panelAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAdvanced.Controls.Add(this.htmlText);
            this.panelAdvanced.Location = new System.Drawing.Point(31, 65);
            this.panelAdvanced.Name = "panelAdvanced";
            this.panelAdvanced.Size = new System.Drawing.Size(550, 232);
            this.panelAdvanced.TabIndex = 6;
            this.panelAdvanced.Visible = false;
            // 
            // panelSimpleWrapper
            // 
            this.panelSimpleWrapper.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSimpleWrapper.BackColor = System.Drawing.SystemColors.Control;
            this.panelSimpleWrapper.Controls.Add(this.panelSimple);
            this.panelSimpleWrapper.Location = new System.Drawing.Point(223, 30);
            this.panelSimpleWrapper.Name = "panelSimpleWrapper";
            this.panelSimpleWrapper.Size = new System.Drawing.Size(550, 232);
            this.panelSimpleWrapper.TabIndex = 4;
            // 
            // panelSimple
            // 
            this.panelSimple.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelSimple.BackColor = System.Drawing.SystemColors.Control;
            this.panelSimple.Location = new System.Drawing.Point(22, 14);
            this.panelSimple.Name = "panelSimple";
            this.panelSimple.Size = new System.Drawing.Size(346, 218);
            this.panelSimple.TabIndex = 7;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "edit.png");
            this.imageList1.Images.SetKeyName(1, "edit.png");
            this.imageList1.Images.SetKeyName(2, "edit.png");
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.txtJSError);
            this.panelBody.Controls.Add(this.panelSimpleWrapper);
            this.panelBody.Controls.Add(this.panelAdvanced);
            this.panelBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBody.Location = new System.Drawing.Point(0, 81);
            this.panelBody.Name = "panelBody";
            this.panelBody.Size = new System.Drawing.Size(550, 232);
            this.panelBody.TabIndex = 7;
            // 
            // txtJSError
            // 
            this.txtJSError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtJSError.BackColor = System.Drawing.Color.Red;
            this.txtJSError.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtJSError.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.txtJSError.ForeColor = System.Drawing.SystemColors.Window;
            this.txtJSError.Location = new System.Drawing.Point(0, 215);
            this.txtJSError.Multiline = true;
            this.txtJSError.Name = "txtJSError";
            this.txtJSError.Size = new System.Drawing.Size(547, 17);
            this.txtJSError.TabIndex = 7;
            this.txtJSError.Text = " Syntax errors detected, click for more details";
            this.txtJSError.Visible = false;
            this.txtJSError.Click += new System.EventHandler(this.txtJSError_Click);
            // 
            // ScriptPropertyEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelBody);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Name = "ScriptPropertyEditor";
            this.Size = new System.Drawing.Size(550, 343);
            this.Load += new System.EventHandler(this.ScriptPropertyEditor_Load);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.htmlText)).EndInit();
            this.panelAdvanced.ResumeLayout(false);
            this.panelSimpleWrapper.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelBody.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panelTop;
        private SuggestComboBox comboAdvInserts;
        private FastColoredTextBoxNS.FastColoredTextBox htmlText;
        private System.Windows.Forms.ComboBox comboCategory;
        private System.Windows.Forms.Panel panelAdvanced;
        private System.Windows.Forms.Button btnAdvanced;
        private System.Windows.Forms.FlowLayoutPanel panelSimple;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Label lblMethod;
        private System.Windows.Forms.Button btnInsert;
        private SuggestComboBox comboSmplInserts;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblFunction;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panelSimpleWrapper;
        private System.Windows.Forms.Panel panelBody;
        private System.Windows.Forms.TextBox txtJSError;
    }
}
