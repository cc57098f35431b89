namespace FenreVan.Designer
{
    partial class ReportWindow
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportWindow));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRun = new System.Windows.Forms.ToolStripButton();
            this.listReports = new System.Windows.Forms.ListView();
            this.reportName = new System.Windows.Forms.ColumnHeader();
            this.reportTime = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripReport = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.runReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStripReport.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAdd,
            this.toolStripButtonEdit,
            this.toolStripButtonDelete,
            this.toolStripButtonCopy,
            this.toolStripSeparator1,
            this.toolStripButtonRun});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(284, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAdd
            // 
            this.toolStripButtonAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAdd.Enabled = false;
            this.toolStripButtonAdd.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAdd.Image")));
            this.toolStripButtonAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAdd.Name = "toolStripButtonAdd";
            this.toolStripButtonAdd.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAdd.Text = "Add/Create Report";
            this.toolStripButtonAdd.Click += new System.EventHandler(this.toolStripButtonAdd_Click);
            // 
            // toolStripButtonEdit
            // 
            this.toolStripButtonEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEdit.Enabled = false;
            this.toolStripButtonEdit.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEdit.Image")));
            this.toolStripButtonEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEdit.Name = "toolStripButtonEdit";
            this.toolStripButtonEdit.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonEdit.Text = "Edit Report";
            this.toolStripButtonEdit.Click += new System.EventHandler(this.toolStripButtonEdit_Click);
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDelete.Enabled = false;
            this.toolStripButtonDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDelete.Image")));
            this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDelete.Text = "Delete Report";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Enabled = false;
            this.toolStripButtonCopy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCopy.Image")));
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.Text = "Copy Report";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.toolStripButtonCopy_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonRun
            // 
            this.toolStripButtonRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRun.Enabled = false;
            this.toolStripButtonRun.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRun.Image")));
            this.toolStripButtonRun.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRun.Name = "toolStripButtonRun";
            this.toolStripButtonRun.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRun.Text = "Run Report";
            this.toolStripButtonRun.Click += new System.EventHandler(this.toolStripButtonRun_Click);
            // 
            // listReports
            // 
            this.listReports.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.reportName,
            this.reportTime});
            this.listReports.ContextMenuStrip = this.contextMenuStripReport;
            this.listReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listReports.FullRowSelect = true;
            this.listReports.Location = new System.Drawing.Point(0, 25);
            this.listReports.Name = "listReports";
            this.listReports.Size = new System.Drawing.Size(284, 236);
            this.listReports.TabIndex = 1;
            this.listReports.UseCompatibleStateImageBehavior = false;
            this.listReports.View = System.Windows.Forms.View.Details;
            this.listReports.SelectedIndexChanged += new System.EventHandler(this.listReports_SelectedIndexChanged);
            this.listReports.DoubleClick += new System.EventHandler(this.listReports_DoubleClick);
            this.listReports.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listReports_KeyDown);
            // 
            // reportName
            // 
            this.reportName.Text = "Name";
            this.reportName.Width = 150;
            // 
            // reportTime
            // 
            this.reportTime.Text = "Creation Time";
            this.reportTime.Width = 120;
            // 
            // contextMenuStripReport
            // 
            this.contextMenuStripReport.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addReportToolStripMenuItem,
            this.editReportToolStripMenuItem,
            this.removeReportToolStripMenuItem,
            this.duplicateReportToolStripMenuItem,
            this.toolStripSeparator2,
            this.runReportToolStripMenuItem,
            this.exportReportToolStripMenuItem});
            this.contextMenuStripReport.Name = "contextMenuStripReport";
            this.contextMenuStripReport.Size = new System.Drawing.Size(163, 142);
            this.contextMenuStripReport.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripReport_Opening);
            // 
            // addReportToolStripMenuItem
            // 
            this.addReportToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addReportToolStripMenuItem.Image")));
            this.addReportToolStripMenuItem.Name = "addReportToolStripMenuItem";
            this.addReportToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.addReportToolStripMenuItem.Text = "Add Report";
            this.addReportToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAdd_Click);
            // 
            // editReportToolStripMenuItem
            // 
            this.editReportToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("editReportToolStripMenuItem.Image")));
            this.editReportToolStripMenuItem.Name = "editReportToolStripMenuItem";
            this.editReportToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.editReportToolStripMenuItem.Text = "Edit Report";
            this.editReportToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonEdit_Click);
            // 
            // removeReportToolStripMenuItem
            // 
            this.removeReportToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("removeReportToolStripMenuItem.Image")));
            this.removeReportToolStripMenuItem.Name = "removeReportToolStripMenuItem";
            this.removeReportToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.removeReportToolStripMenuItem.Text = "Remove Report";
            this.removeReportToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // duplicateReportToolStripMenuItem
            // 
            this.duplicateReportToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("duplicateReportToolStripMenuItem.Image")));
            this.duplicateReportToolStripMenuItem.Name = "duplicateReportToolStripMenuItem";
            this.duplicateReportToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.duplicateReportToolStripMenuItem.Text = "Duplicate Report";
            this.duplicateReportToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonCopy_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(159, 6);
            // 
            // runReportToolStripMenuItem
            // 
            this.runReportToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("runReportToolStripMenuItem.Image")));
            this.runReportToolStripMenuItem.Name = "runReportToolStripMenuItem";
            this.runReportToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.runReportToolStripMenuItem.Text = "Run Report";
            this.runReportToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonRun_Click);
            // 
            // exportReportToolStripMenuItem
            // 
            this.exportReportToolStripMenuItem.Name = "exportReportToolStripMenuItem";
            this.exportReportToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.exportReportToolStripMenuItem.Text = "Export RDL file";
            this.exportReportToolStripMenuItem.Click += new System.EventHandler(this.exportRDLFileToolStripMenuItem_Click);
            // 
            // ReportWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.listReports);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ReportWindow";
            this.Text = "Reports";
            this.Load += new System.EventHandler(this.ReportWindow_Load);
            this.VisibleChanged += new System.EventHandler(this.ReportWindow_VisibleChanged);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStripReport.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAdd;
        private System.Windows.Forms.ToolStripButton toolStripButtonEdit;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonRun;
        private System.Windows.Forms.ListView listReports;
        private System.Windows.Forms.ColumnHeader reportName;
        private System.Windows.Forms.ColumnHeader reportTime;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripReport;
        private System.Windows.Forms.ToolStripMenuItem addReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplicateReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem runReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportReportToolStripMenuItem;
    }
}
