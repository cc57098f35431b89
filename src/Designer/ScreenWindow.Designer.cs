namespace FenreVan.Designer
{
    partial class ScreenWindow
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
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.reloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPageCode = new System.Windows.Forms.TabPage();
            this.lblError = new System.Windows.Forms.Label();
            this.htmlText = new FastColoredTextBoxNS.FastColoredTextBox();
            this.tabPageDesign = new System.Windows.Forms.TabPage();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.tabControl = new System.Windows.Forms.CustomTabControl();
            this.toolStripStyles = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonBold = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonItalic = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnderline = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonFontUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFontDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonColor = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBackground = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButtonBorder = new System.Windows.Forms.ToolStripSplitButton();
            this.bottomBorderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topBorderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leftBorderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightBorderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noBorderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allBordersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonJustify = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCenter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRedo = new System.Windows.Forms.ToolStripButton();
            this.colorDialogFont = new System.Windows.Forms.ColorDialog();
            this.contextMenuStrip1.SuspendLayout();
            this.tabPageCode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.htmlText)).BeginInit();
            this.tabPageDesign.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.toolStripStyles.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reloadToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(111, 26);
            // 
            // reloadToolStripMenuItem
            // 
            this.reloadToolStripMenuItem.Name = "reloadToolStripMenuItem";
            this.reloadToolStripMenuItem.Size = new System.Drawing.Size(110, 22);
            this.reloadToolStripMenuItem.Text = "Reload";
            this.reloadToolStripMenuItem.Click += new System.EventHandler(this.reloadToolStripMenuItem_Click);
            // 
            // tabPageCode
            // 
            this.tabPageCode.Controls.Add(this.lblError);
            this.tabPageCode.Controls.Add(this.htmlText);
            this.tabPageCode.Location = new System.Drawing.Point(4, 4);
            this.tabPageCode.Name = "tabPageCode";
            this.tabPageCode.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCode.Size = new System.Drawing.Size(593, 255);
            this.tabPageCode.TabIndex = 1;
            this.tabPageCode.Text = "Code";
            this.tabPageCode.UseVisualStyleBackColor = true;
            // 
            // lblError
            // 
            this.lblError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblError.AutoSize = true;
            this.lblError.BackColor = System.Drawing.Color.Red;
            this.lblError.ForeColor = System.Drawing.Color.White;
            this.lblError.Location = new System.Drawing.Point(390, 3);
            this.lblError.Name = "lblError";
            this.lblError.Padding = new System.Windows.Forms.Padding(3);
            this.lblError.Size = new System.Drawing.Size(208, 19);
            this.lblError.TabIndex = 1;
            this.lblError.Text = "HTML invalid, changes will not be saved!";
            this.lblError.Visible = false;
            // 
            // htmlText
            // 
            this.htmlText.AutoScrollMinSize = new System.Drawing.Size(2, 14);
            this.htmlText.BackBrush = null;
            this.htmlText.CharHeight = 14;
            this.htmlText.CharWidth = 8;
            this.htmlText.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.htmlText.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.htmlText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.htmlText.IsReplaceMode = false;
            this.htmlText.Location = new System.Drawing.Point(3, 3);
            this.htmlText.Name = "htmlText";
            this.htmlText.Paddings = new System.Windows.Forms.Padding(0);
            this.htmlText.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.htmlText.Size = new System.Drawing.Size(587, 249);
            this.htmlText.TabIndex = 0;
            this.htmlText.Zoom = 100;
            this.htmlText.TextChangedDelayed += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.htmlText_TextChangedDelayed);
            this.htmlText.DragDrop += new System.Windows.Forms.DragEventHandler(this.htmlText_DragDrop);
            this.htmlText.DragEnter += new System.Windows.Forms.DragEventHandler(this.htmlText_DragEnter);
            // 
            // tabPageDesign
            // 
            this.tabPageDesign.AllowDrop = true;
            this.tabPageDesign.Controls.Add(this.webBrowser);
            this.tabPageDesign.Location = new System.Drawing.Point(4, 4);
            this.tabPageDesign.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageDesign.Name = "tabPageDesign";
            this.tabPageDesign.Size = new System.Drawing.Size(593, 255);
            this.tabPageDesign.TabIndex = 0;
            this.tabPageDesign.Text = "Design";
            this.tabPageDesign.UseVisualStyleBackColor = true;
            // 
            // webBrowser
            // 
            this.webBrowser.ContextMenuStrip = this.contextMenuStrip1;
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(593, 255);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
            this.webBrowser.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.webBrowser_PreviewKeyDown);
            // 
            // tabControl
            // 
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.ContextMenuStrip = this.contextMenuStrip1;
            this.tabControl.Controls.Add(this.tabPageDesign);
            this.tabControl.Controls.Add(this.tabPageCode);
            this.tabControl.DisplayStyleProvider.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.tabControl.DisplayStyleProvider.BorderColorHot = System.Drawing.SystemColors.ControlDark;
            this.tabControl.DisplayStyleProvider.BorderColorSelected = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.tabControl.DisplayStyleProvider.CloserColor = System.Drawing.Color.DarkGray;
            this.tabControl.DisplayStyleProvider.FocusTrack = true;
            this.tabControl.DisplayStyleProvider.HotTrack = true;
            this.tabControl.DisplayStyleProvider.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tabControl.DisplayStyleProvider.Opacity = 1F;
            this.tabControl.DisplayStyleProvider.Overlap = 0;
            this.tabControl.DisplayStyleProvider.Padding = new System.Drawing.Point(6, 3);
            this.tabControl.DisplayStyleProvider.Radius = 2;
            this.tabControl.DisplayStyleProvider.ShowTabCloser = false;
            this.tabControl.DisplayStyleProvider.TextColor = System.Drawing.SystemColors.ControlText;
            this.tabControl.DisplayStyleProvider.TextColorDisabled = System.Drawing.SystemColors.ControlDark;
            this.tabControl.DisplayStyleProvider.TextColorSelected = System.Drawing.SystemColors.ControlText;
            this.tabControl.HotTrack = true;
            this.tabControl.Location = new System.Drawing.Point(0, 25);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(601, 282);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // toolStripStyles
            // 
            this.toolStripStyles.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripStyles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonBold,
            this.toolStripButtonItalic,
            this.toolStripButtonUnderline,
            this.toolStripSeparator1,
            this.toolStripButtonFontUp,
            this.toolStripButtonFontDown,
            this.toolStripButtonColor,
            this.toolStripButtonBackground,
            this.toolStripSplitButtonBorder,
            this.toolStripSeparator2,
            this.toolStripButtonJustify,
            this.toolStripButtonCenter,
            this.toolStripButtonLeft,
            this.toolStripButtonRight,
            this.toolStripSeparator3,
            this.toolStripButtonUndo,
            this.toolStripButtonRedo});
            this.toolStripStyles.Location = new System.Drawing.Point(0, 0);
            this.toolStripStyles.Name = "toolStripStyles";
            this.toolStripStyles.Size = new System.Drawing.Size(601, 25);
            this.toolStripStyles.TabIndex = 1;
            this.toolStripStyles.Text = "toolStrip1";
            // 
            // toolStripButtonBold
            // 
            this.toolStripButtonBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBold.Image = global::FenreVan.Properties.Resources.bold;
            this.toolStripButtonBold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBold.Name = "toolStripButtonBold";
            this.toolStripButtonBold.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonBold.Text = "Bold";
            this.toolStripButtonBold.ToolTipText = "Bold";
            this.toolStripButtonBold.Click += new System.EventHandler(this.toolStripButtonBold_Click);
            // 
            // toolStripButtonItalic
            // 
            this.toolStripButtonItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonItalic.Image = global::FenreVan.Properties.Resources.italic;
            this.toolStripButtonItalic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonItalic.Name = "toolStripButtonItalic";
            this.toolStripButtonItalic.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonItalic.Text = "Italic";
            this.toolStripButtonItalic.Click += new System.EventHandler(this.toolStripButtonItalic_Click);
            // 
            // toolStripButtonUnderline
            // 
            this.toolStripButtonUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUnderline.Image = global::FenreVan.Properties.Resources.underline;
            this.toolStripButtonUnderline.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUnderline.Name = "toolStripButtonUnderline";
            this.toolStripButtonUnderline.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUnderline.Text = "Underline";
            this.toolStripButtonUnderline.Click += new System.EventHandler(this.toolStripButtonUnderline_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonFontUp
            // 
            this.toolStripButtonFontUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFontUp.Image = global::FenreVan.Properties.Resources.fontup;
            this.toolStripButtonFontUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFontUp.Name = "toolStripButtonFontUp";
            this.toolStripButtonFontUp.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFontUp.Text = "Font up";
            this.toolStripButtonFontUp.Click += new System.EventHandler(this.toolStripButtonFontUp_Click);
            // 
            // toolStripButtonFontDown
            // 
            this.toolStripButtonFontDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFontDown.Image = global::FenreVan.Properties.Resources.fontdown;
            this.toolStripButtonFontDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFontDown.Name = "toolStripButtonFontDown";
            this.toolStripButtonFontDown.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFontDown.Text = "Font down";
            this.toolStripButtonFontDown.Click += new System.EventHandler(this.toolStripButtonFontDown_Click);
            // 
            // toolStripButtonColor
            // 
            this.toolStripButtonColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonColor.Image = global::FenreVan.Properties.Resources.color;
            this.toolStripButtonColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonColor.Name = "toolStripButtonColor";
            this.toolStripButtonColor.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonColor.Text = "Font color";
            this.toolStripButtonColor.Click += new System.EventHandler(this.toolStripButtonColor_Click);
            // 
            // toolStripButtonBackground
            // 
            this.toolStripButtonBackground.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBackground.Image = global::FenreVan.Properties.Resources.background;
            this.toolStripButtonBackground.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBackground.Name = "toolStripButtonBackground";
            this.toolStripButtonBackground.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonBackground.Text = "Background color";
            this.toolStripButtonBackground.Click += new System.EventHandler(this.toolStripButtonBackground_Click);
            // 
            // toolStripSplitButtonBorder
            // 
            this.toolStripSplitButtonBorder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonBorder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bottomBorderToolStripMenuItem,
            this.topBorderToolStripMenuItem,
            this.leftBorderToolStripMenuItem,
            this.rightBorderToolStripMenuItem,
            this.noBorderToolStripMenuItem,
            this.allBordersToolStripMenuItem});
            this.toolStripSplitButtonBorder.Image = global::FenreVan.Properties.Resources.border;
            this.toolStripSplitButtonBorder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonBorder.Name = "toolStripSplitButtonBorder";
            this.toolStripSplitButtonBorder.Size = new System.Drawing.Size(32, 22);
            this.toolStripSplitButtonBorder.Text = "Border";
            // 
            // bottomBorderToolStripMenuItem
            // 
            this.bottomBorderToolStripMenuItem.Image = global::FenreVan.Properties.Resources.borderbottom;
            this.bottomBorderToolStripMenuItem.Name = "bottomBorderToolStripMenuItem";
            this.bottomBorderToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.bottomBorderToolStripMenuItem.Text = "Bottom Border";
            this.bottomBorderToolStripMenuItem.Click += new System.EventHandler(this.bottomBorderToolStripMenuItem_Click);
            // 
            // topBorderToolStripMenuItem
            // 
            this.topBorderToolStripMenuItem.Image = global::FenreVan.Properties.Resources.bordertop;
            this.topBorderToolStripMenuItem.Name = "topBorderToolStripMenuItem";
            this.topBorderToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.topBorderToolStripMenuItem.Text = "Top Border";
            this.topBorderToolStripMenuItem.Click += new System.EventHandler(this.topBorderToolStripMenuItem_Click);
            // 
            // leftBorderToolStripMenuItem
            // 
            this.leftBorderToolStripMenuItem.Image = global::FenreVan.Properties.Resources.borderleft;
            this.leftBorderToolStripMenuItem.Name = "leftBorderToolStripMenuItem";
            this.leftBorderToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.leftBorderToolStripMenuItem.Text = "Left Border";
            this.leftBorderToolStripMenuItem.Click += new System.EventHandler(this.leftBorderToolStripMenuItem_Click);
            // 
            // rightBorderToolStripMenuItem
            // 
            this.rightBorderToolStripMenuItem.Image = global::FenreVan.Properties.Resources.borderright;
            this.rightBorderToolStripMenuItem.Name = "rightBorderToolStripMenuItem";
            this.rightBorderToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.rightBorderToolStripMenuItem.Text = "Right Border";
            this.rightBorderToolStripMenuItem.Click += new System.EventHandler(this.rightBorderToolStripMenuItem_Click);
            // 
            // noBorderToolStripMenuItem
            // 
            this.noBorderToolStripMenuItem.Image = global::FenreVan.Properties.Resources.bordernone;
            this.noBorderToolStripMenuItem.Name = "noBorderToolStripMenuItem";
            this.noBorderToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.noBorderToolStripMenuItem.Text = "No Border";
            this.noBorderToolStripMenuItem.Click += new System.EventHandler(this.noBorderToolStripMenuItem_Click);
            // 
            // allBordersToolStripMenuItem
            // 
            this.allBordersToolStripMenuItem.Image = global::FenreVan.Properties.Resources.border;
            this.allBordersToolStripMenuItem.Name = "allBordersToolStripMenuItem";
            this.allBordersToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.allBordersToolStripMenuItem.Text = "All Borders";
            this.allBordersToolStripMenuItem.Click += new System.EventHandler(this.allBordersToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonJustify
            // 
            this.toolStripButtonJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonJustify.Image = global::FenreVan.Properties.Resources.justify;
            this.toolStripButtonJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonJustify.Name = "toolStripButtonJustify";
            this.toolStripButtonJustify.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonJustify.Text = "Justify";
            this.toolStripButtonJustify.ToolTipText = "Justify";
            this.toolStripButtonJustify.Click += new System.EventHandler(this.toolStripButtonJustify_Click);
            // 
            // toolStripButtonCenter
            // 
            this.toolStripButtonCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCenter.Image = global::FenreVan.Properties.Resources.center;
            this.toolStripButtonCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCenter.Name = "toolStripButtonCenter";
            this.toolStripButtonCenter.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCenter.Text = "Center";
            this.toolStripButtonCenter.ToolTipText = "Center";
            this.toolStripButtonCenter.Click += new System.EventHandler(this.toolStripButtonCenter_Click);
            // 
            // toolStripButtonLeft
            // 
            this.toolStripButtonLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonLeft.Image = global::FenreVan.Properties.Resources.left1;
            this.toolStripButtonLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLeft.Name = "toolStripButtonLeft";
            this.toolStripButtonLeft.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonLeft.Text = "Align left";
            this.toolStripButtonLeft.ToolTipText = "Align left";
            this.toolStripButtonLeft.Click += new System.EventHandler(this.toolStripButtonLeft_Click);
            // 
            // toolStripButtonRight
            // 
            this.toolStripButtonRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRight.Image = global::FenreVan.Properties.Resources.right;
            this.toolStripButtonRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRight.Name = "toolStripButtonRight";
            this.toolStripButtonRight.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRight.Text = "Align right";
            this.toolStripButtonRight.ToolTipText = "Align right";
            this.toolStripButtonRight.Click += new System.EventHandler(this.toolStripButtonRight_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonUndo
            // 
            this.toolStripButtonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUndo.Image = global::FenreVan.Properties.Resources.undo;
            this.toolStripButtonUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUndo.Name = "toolStripButtonUndo";
            this.toolStripButtonUndo.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUndo.Text = "Undo";
            this.toolStripButtonUndo.ToolTipText = "Undo";
            this.toolStripButtonUndo.Click += new System.EventHandler(this.toolStripButtonUndo_Click);
            // 
            // toolStripButtonRedo
            // 
            this.toolStripButtonRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRedo.Image = global::FenreVan.Properties.Resources.redo;
            this.toolStripButtonRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRedo.Name = "toolStripButtonRedo";
            this.toolStripButtonRedo.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRedo.Text = "Redo";
            this.toolStripButtonRedo.ToolTipText = "Redo";
            this.toolStripButtonRedo.Click += new System.EventHandler(this.toolStripButtonRedo_Click);
            // 
            // ScreenWindow
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(601, 307);
            this.Controls.Add(this.toolStripStyles);
            this.Controls.Add(this.tabControl);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ScreenWindow";
            this.Text = "ScreenWindow";
            this.Load += new System.EventHandler(this.ScreenWindow_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabPageCode.ResumeLayout(false);
            this.tabPageCode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.htmlText)).EndInit();
            this.tabPageDesign.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.toolStripStyles.ResumeLayout(false);
            this.toolStripStyles.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem reloadToolStripMenuItem;
        private System.Windows.Forms.TabPage tabPageCode;
        private FastColoredTextBoxNS.FastColoredTextBox htmlText;
        private System.Windows.Forms.TabPage tabPageDesign;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.CustomTabControl tabControl;
        private System.Windows.Forms.ToolStrip toolStripStyles;
        private System.Windows.Forms.ToolStripButton toolStripButtonBold;
        private System.Windows.Forms.ToolStripButton toolStripButtonItalic;
        private System.Windows.Forms.ToolStripButton toolStripButtonUnderline;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonJustify;
        private System.Windows.Forms.ToolStripButton toolStripButtonCenter;
        private System.Windows.Forms.ToolStripButton toolStripButtonLeft;
        private System.Windows.Forms.ToolStripButton toolStripButtonRight;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.ColorDialog colorDialogFont;
        private System.Windows.Forms.ToolStripButton toolStripButtonFontUp;
        private System.Windows.Forms.ToolStripButton toolStripButtonFontDown;
        private System.Windows.Forms.ToolStripButton toolStripButtonColor;
        private System.Windows.Forms.ToolStripButton toolStripButtonBackground;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonUndo;
        private System.Windows.Forms.ToolStripButton toolStripButtonRedo;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonBorder;
        private System.Windows.Forms.ToolStripMenuItem bottomBorderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem topBorderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem leftBorderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rightBorderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noBorderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allBordersToolStripMenuItem;
    }
}
