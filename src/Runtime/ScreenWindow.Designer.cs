namespace FenreVan.Runtime
{
    partial class ScreenWindow
    {
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.ContextMenuStrip contextMenuWebBrowser;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemCut;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItemPaste;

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
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.contextMenuWebBrowser = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuWebBrowser.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.ContextMenuStrip = this.contextMenuWebBrowser;
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(789, 495);
            this.webBrowser.TabIndex = 0;
            // 
            // contextMenuWebBrowser
            // 
            this.contextMenuWebBrowser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuItemCut,
            this.contextMenuItemCopy,
            this.contextMenuItemPaste});
            this.contextMenuWebBrowser.Name = "contextMenuWebBrowser";
            this.contextMenuWebBrowser.Size = new System.Drawing.Size(153, 92);
            this.contextMenuWebBrowser.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuWebBrowser_Opening);
            // 
            // contextMenuItemCut
            // 
            this.contextMenuItemCut.Name = "contextMenuItemCut";
            this.contextMenuItemCut.Size = new System.Drawing.Size(152, 22);
            this.contextMenuItemCut.Text = "Cut";
            this.contextMenuItemCut.Click += new System.EventHandler(this.contextMenuItemCut_Click);
            // 
            // contextMenuItemCopy
            // 
            this.contextMenuItemCopy.Name = "contextMenuItemCopy";
            this.contextMenuItemCopy.Size = new System.Drawing.Size(152, 22);
            this.contextMenuItemCopy.Text = "Copy";
            this.contextMenuItemCopy.Click += new System.EventHandler(this.contextMenuItemCopy_Click);
            // 
            // contextMenuItemPaste
            // 
            this.contextMenuItemPaste.Name = "contextMenuItemPaste";
            this.contextMenuItemPaste.Size = new System.Drawing.Size(152, 22);
            this.contextMenuItemPaste.Text = "Paste";
            this.contextMenuItemPaste.Click += new System.EventHandler(this.contextMenuItemPaste_Click);
            // 
            // ScreenWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(789, 495);
            this.Controls.Add(this.webBrowser);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.Document)));
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ScreenWindow";
            this.Text = "ScreenWindow";
            this.contextMenuWebBrowser.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

}
