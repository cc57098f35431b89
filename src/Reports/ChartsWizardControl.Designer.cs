namespace FenreVan.Reports
{
    partial class ChartsWizardControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartsWizardControl));
            this.PieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.dToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.listCharts = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.toolStripMenuItemBar = new System.Windows.Forms.ToolStripMenuItem();
            this.dToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.PyramidToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.dToolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.listProject = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuListReport = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.lineChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dToolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.dToolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.dDoughnutChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dToolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.dToolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnDeleteChart = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnRight = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.contextMenuListReport.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PieToolStripMenuItem
            // 
            this.PieToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dToolStripMenuItem2,
            this.dToolStripMenuItem3});
            this.PieToolStripMenuItem.Name = "PieToolStripMenuItem";
            this.PieToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.PieToolStripMenuItem.Text = "Pie Chart";
            // 
            // dToolStripMenuItem2
            // 
            this.dToolStripMenuItem2.Name = "dToolStripMenuItem2";
            this.dToolStripMenuItem2.Size = new System.Drawing.Size(152, 22);
            this.dToolStripMenuItem2.Text = "2D";
            this.dToolStripMenuItem2.Click += new System.EventHandler(this.dToolStripMenuItem2_Click);
            // 
            // dToolStripMenuItem3
            // 
            this.dToolStripMenuItem3.Name = "dToolStripMenuItem3";
            this.dToolStripMenuItem3.Size = new System.Drawing.Size(152, 22);
            this.dToolStripMenuItem3.Text = "3D";
            this.dToolStripMenuItem3.Click += new System.EventHandler(this.dToolStripMenuItem3_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 17);
            this.label1.TabIndex = 16;
            this.label1.Text = "Charts";
            // 
            // listCharts
            // 
            this.listCharts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listCharts.FullRowSelect = true;
            this.listCharts.Location = new System.Drawing.Point(270, 20);
            this.listCharts.Name = "listCharts";
            this.listCharts.Size = new System.Drawing.Size(216, 315);
            this.listCharts.TabIndex = 7;
            this.listCharts.UseCompatibleStateImageBehavior = false;
            this.listCharts.View = System.Windows.Forms.View.Details;
            this.listCharts.SelectedIndexChanged += new System.EventHandler(this.listCharts_SelectedIndexChanged);
            this.listCharts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listCharts_MouseDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Charts";
            this.columnHeader1.Width = 192;
            // 
            // toolStripMenuItemBar
            // 
            this.toolStripMenuItemBar.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dToolStripMenuItem,
            this.dToolStripMenuItem1});
            this.toolStripMenuItemBar.Name = "toolStripMenuItemBar";
            this.toolStripMenuItemBar.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItemBar.Text = "Bar Chart";
            // 
            // dToolStripMenuItem
            // 
            this.dToolStripMenuItem.Name = "dToolStripMenuItem";
            this.dToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.dToolStripMenuItem.Text = "2D";
            this.dToolStripMenuItem.Click += new System.EventHandler(this.dToolStripMenuItem_Click);
            // 
            // dToolStripMenuItem1
            // 
            this.dToolStripMenuItem1.Name = "dToolStripMenuItem1";
            this.dToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.dToolStripMenuItem1.Text = "3D";
            this.dToolStripMenuItem1.Click += new System.EventHandler(this.dToolStripMenuItem1_Click);
            // 
            // PyramidToolStripMenuItem
            // 
            this.PyramidToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dToolStripMenuItem4,
            this.dToolStripMenuItem5});
            this.PyramidToolStripMenuItem.Name = "PyramidToolStripMenuItem";
            this.PyramidToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.PyramidToolStripMenuItem.Text = "Pyramid Chart";
            // 
            // dToolStripMenuItem4
            // 
            this.dToolStripMenuItem4.Name = "dToolStripMenuItem4";
            this.dToolStripMenuItem4.Size = new System.Drawing.Size(152, 22);
            this.dToolStripMenuItem4.Text = "2D";
            this.dToolStripMenuItem4.Click += new System.EventHandler(this.dToolStripMenuItem4_Click);
            // 
            // dToolStripMenuItem5
            // 
            this.dToolStripMenuItem5.Name = "dToolStripMenuItem5";
            this.dToolStripMenuItem5.Size = new System.Drawing.Size(152, 22);
            this.dToolStripMenuItem5.Text = "3D";
            this.dToolStripMenuItem5.Click += new System.EventHandler(this.dToolStripMenuItem5_Click);
            // 
            // listProject
            // 
            this.listProject.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.listProject.FullRowSelect = true;
            this.listProject.Location = new System.Drawing.Point(7, 20);
            this.listProject.Name = "listProject";
            this.listProject.Size = new System.Drawing.Size(221, 315);
            this.listProject.TabIndex = 0;
            this.listProject.UseCompatibleStateImageBehavior = false;
            this.listProject.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Field Name";
            this.columnHeader2.Width = 197;
            // 
            // contextMenuListReport
            // 
            this.contextMenuListReport.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemBar,
            this.lineChartToolStripMenuItem,
            this.PieToolStripMenuItem,
            this.dDoughnutChartToolStripMenuItem,
            this.PyramidToolStripMenuItem});
            this.contextMenuListReport.Name = "contextMenuListReport";
            this.contextMenuListReport.Size = new System.Drawing.Size(161, 136);
            // 
            // lineChartToolStripMenuItem
            // 
            this.lineChartToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dToolStripMenuItem6,
            this.dToolStripMenuItem7});
            this.lineChartToolStripMenuItem.Name = "lineChartToolStripMenuItem";
            this.lineChartToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.lineChartToolStripMenuItem.Text = "Line Chart";
            // 
            // dToolStripMenuItem6
            // 
            this.dToolStripMenuItem6.Name = "dToolStripMenuItem6";
            this.dToolStripMenuItem6.Size = new System.Drawing.Size(152, 22);
            this.dToolStripMenuItem6.Text = "2D";
            this.dToolStripMenuItem6.Click += new System.EventHandler(this.dToolStripMenuItem6_Click);
            // 
            // dToolStripMenuItem7
            // 
            this.dToolStripMenuItem7.Name = "dToolStripMenuItem7";
            this.dToolStripMenuItem7.Size = new System.Drawing.Size(152, 22);
            this.dToolStripMenuItem7.Text = "3D";
            this.dToolStripMenuItem7.Click += new System.EventHandler(this.dToolStripMenuItem7_Click);
            // 
            // dDoughnutChartToolStripMenuItem
            // 
            this.dDoughnutChartToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dToolStripMenuItem8,
            this.dToolStripMenuItem9});
            this.dDoughnutChartToolStripMenuItem.Name = "dDoughnutChartToolStripMenuItem";
            this.dDoughnutChartToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.dDoughnutChartToolStripMenuItem.Text = "Doughnut Chart";
            // 
            // dToolStripMenuItem8
            // 
            this.dToolStripMenuItem8.Name = "dToolStripMenuItem8";
            this.dToolStripMenuItem8.Size = new System.Drawing.Size(152, 22);
            this.dToolStripMenuItem8.Text = "2D";
            this.dToolStripMenuItem8.Click += new System.EventHandler(this.dToolStripMenuItem8_Click);
            // 
            // dToolStripMenuItem9
            // 
            this.dToolStripMenuItem9.Name = "dToolStripMenuItem9";
            this.dToolStripMenuItem9.Size = new System.Drawing.Size(152, 22);
            this.dToolStripMenuItem9.Text = "3D";
            this.dToolStripMenuItem9.Click += new System.EventHandler(this.dToolStripMenuItem9_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(373, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "By sending those fields to the right list they will appear as a chart in you repo" +
                "rt.";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnDeleteChart);
            this.groupBox1.Controls.Add(this.listCharts);
            this.groupBox1.Controls.Add(this.btnDown);
            this.groupBox1.Controls.Add(this.btnUp);
            this.groupBox1.Controls.Add(this.listProject);
            this.groupBox1.Controls.Add(this.btnRight);
            this.groupBox1.Location = new System.Drawing.Point(24, 81);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(528, 341);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "The left list shows all fields, the right list shows all charts";
            // 
            // btnDeleteChart
            // 
            this.btnDeleteChart.Image = global::FenreVan.Properties.Resources.DELETE1;
            this.btnDeleteChart.Location = new System.Drawing.Point(492, 148);
            this.btnDeleteChart.Name = "btnDeleteChart";
            this.btnDeleteChart.Size = new System.Drawing.Size(30, 30);
            this.btnDeleteChart.TabIndex = 8;
            this.btnDeleteChart.UseVisualStyleBackColor = true;
            this.btnDeleteChart.Click += new System.EventHandler(this.btnDeleteChart_Click);
            // 
            // btnDown
            // 
            this.btnDown.Image = global::FenreVan.Properties.Resources.down;
            this.btnDown.Location = new System.Drawing.Point(492, 91);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(30, 30);
            this.btnDown.TabIndex = 6;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Image = global::FenreVan.Properties.Resources.up;
            this.btnUp.Location = new System.Drawing.Point(492, 55);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(30, 30);
            this.btnUp.TabIndex = 5;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnRight
            // 
            this.btnRight.Image = ((System.Drawing.Image)(resources.GetObject("btnRight.Image")));
            this.btnRight.Location = new System.Drawing.Point(234, 55);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(30, 30);
            this.btnRight.TabIndex = 3;
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(340, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "By right clicking a chart (in the right list) you will get some chart options.";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(23, 22);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(286, 13);
            this.lblDescription.TabIndex = 17;
            this.lblDescription.Text = "Please choose all fields you would like to create a chart for.";
            // 
            // ChartsWizardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblDescription);
            this.Name = "ChartsWizardControl";
            this.Size = new System.Drawing.Size(555, 425);
            this.contextMenuListReport.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem PieToolStripMenuItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listCharts;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBar;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.ToolStripMenuItem PyramidToolStripMenuItem;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.ListView listProject;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ContextMenuStrip contextMenuListReport;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnDeleteChart;
        private System.Windows.Forms.Button btnRight;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.ToolStripMenuItem lineChartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dDoughnutChartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem dToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem dToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem dToolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem dToolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem dToolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem dToolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem dToolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem dToolStripMenuItem9;
    }
}
