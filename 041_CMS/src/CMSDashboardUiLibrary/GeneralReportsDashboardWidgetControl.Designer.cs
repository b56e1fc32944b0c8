namespace CMSDashboardUiLibrary
{
    partial class GeneralReportsDashboardWidgetControl
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.clearAllButton = new System.Windows.Forms.Button();
            this.addReportButton = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bottomPanel);
            this.panel1.Location = new System.Drawing.Point(0, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(694, 341);
            this.panel1.TabIndex = 2;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.clearAllButton);
            this.bottomPanel.Controls.Add(this.addReportButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 305);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(694, 36);
            this.bottomPanel.TabIndex = 0;
            this.bottomPanel.TabStop = true;
            // 
            // clearAllButton
            // 
            this.clearAllButton.Location = new System.Drawing.Point(101, 3);
            this.clearAllButton.Name = "clearAllButton";
            this.clearAllButton.Size = new System.Drawing.Size(92, 23);
            this.clearAllButton.TabIndex = 1;
            this.clearAllButton.Text = "Clear All";
            this.clearAllButton.UseVisualStyleBackColor = true;
            this.clearAllButton.Click += new System.EventHandler(this.ClearReportsButton_Click);
            // 
            // addReportButton
            // 
            this.addReportButton.Location = new System.Drawing.Point(3, 3);
            this.addReportButton.Name = "addReportButton";
            this.addReportButton.Size = new System.Drawing.Size(92, 23);
            this.addReportButton.TabIndex = 0;
            this.addReportButton.TabStop = false;
            this.addReportButton.Text = "Add Report";
            this.addReportButton.UseVisualStyleBackColor = true;
            this.addReportButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // GeneralReportsDashboardWidgetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "GeneralReportsDashboardWidgetControl";
            this.Size = new System.Drawing.Size(697, 347);
            this.panel1.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button clearAllButton;
        private System.Windows.Forms.Button addReportButton;
    }
}
