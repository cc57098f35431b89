namespace FenreVan.Designer
{
    partial class Toolbox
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Toolbox));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panelLabelBasicComponents = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelBasicComponents = new System.Windows.Forms.Panel();
            this.panelLabelComposedComponents = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panelComposedComponents = new System.Windows.Forms.Panel();
            this.tableLayoutPanel.SuspendLayout();
            this.panelLabelBasicComponents.SuspendLayout();
            this.panelLabelComposedComponents.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoScroll = true;
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.panelLabelBasicComponents, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.panelBasicComponents, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.panelLabelComposedComponents, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.panelComposedComponents, 0, 3);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.Size = new System.Drawing.Size(284, 262);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // panelLabelBasicComponents
            // 
            this.panelLabelBasicComponents.Controls.Add(this.label1);
            this.panelLabelBasicComponents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLabelBasicComponents.Location = new System.Drawing.Point(3, 3);
            this.panelLabelBasicComponents.Name = "panelLabelBasicComponents";
            this.panelLabelBasicComponents.Size = new System.Drawing.Size(278, 14);
            this.panelLabelBasicComponents.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Basic Components";
            // 
            // panelBasicComponents
            // 
            this.panelBasicComponents.AutoSize = true;
            this.panelBasicComponents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBasicComponents.Location = new System.Drawing.Point(3, 23);
            this.panelBasicComponents.Name = "panelBasicComponents";
            this.panelBasicComponents.Size = new System.Drawing.Size(278, 1);
            this.panelBasicComponents.TabIndex = 3;
            // 
            // panelLabelComposedComponents
            // 
            this.panelLabelComposedComponents.Controls.Add(this.label2);
            this.panelLabelComposedComponents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLabelComposedComponents.Location = new System.Drawing.Point(3, 29);
            this.panelLabelComposedComponents.Name = "panelLabelComposedComponents";
            this.panelLabelComposedComponents.Size = new System.Drawing.Size(278, 14);
            this.panelLabelComposedComponents.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(138, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Composed Components";
            // 
            // panelComposedComponents
            // 
            this.panelComposedComponents.AutoSize = true;
            this.panelComposedComponents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelComposedComponents.Location = new System.Drawing.Point(3, 49);
            this.panelComposedComponents.Name = "panelComposedComponents";
            this.panelComposedComponents.Size = new System.Drawing.Size(278, 210);
            this.panelComposedComponents.TabIndex = 1;
            // 
            // Toolbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.tableLayoutPanel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Toolbox";
            this.Text = "Toolbox";
            this.Load += new System.EventHandler(this.Toolbox_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.panelLabelBasicComponents.ResumeLayout(false);
            this.panelLabelBasicComponents.PerformLayout();
            this.panelLabelComposedComponents.ResumeLayout(false);
            this.panelLabelComposedComponents.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Panel panelLabelBasicComponents;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelBasicComponents;
        private System.Windows.Forms.Panel panelLabelComposedComponents;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panelComposedComponents;
    }
}
