namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    partial class FirmSnapshotWidget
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
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.billedThisMonthWidget = new LANBEREX.SmartClient.Accounting.Dashboards.CardControl();
            this.billedLastMonthWidget = new LANBEREX.SmartClient.Accounting.Dashboards.CardControl();
            this.collectedThisMonthWidget = new LANBEREX.SmartClient.Accounting.Dashboards.CardControl();
            this.collectedLastMonthWidget = new LANBEREX.SmartClient.Accounting.Dashboards.CardControl();
            this.mattersLastMonthCard = new LANBEREX.SmartClient.Accounting.Dashboards.CardControl();
            this.mattersThisMonthCard = new LANBEREX.SmartClient.Accounting.Dashboards.CardControl();
            ((System.ComponentModel.ISupportInitialize)(this.captionControl)).BeginInit();
            this.captionControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.containerControl)).BeginInit();
            this.containerControl.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionControl
            // 
            this.captionControl.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.captionControl.AppearanceCaption.Options.UseFont = true;
            this.captionControl.Size = new System.Drawing.Size(482, 406);
            this.captionControl.Text = "Firm Metrics";
            // 
            // containerControl
            // 
            this.containerControl.Appearance.BackColor = System.Drawing.Color.White;
            this.containerControl.Appearance.Options.UseBackColor = true;
            this.containerControl.Controls.Add(this.tableLayoutPanel);
            this.containerControl.Size = new System.Drawing.Size(478, 375);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 3;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel.Controls.Add(this.billedThisMonthWidget, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.billedLastMonthWidget, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.collectedThisMonthWidget, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.collectedLastMonthWidget, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.mattersLastMonthCard, 2, 4);
            this.tableLayoutPanel.Controls.Add(this.mattersThisMonthCard, 0, 4);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.Padding = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel.RowCount = 5;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(478, 375);
            this.tableLayoutPanel.TabIndex = 1;
            // 
            // billedThisMonthWidget
            // 
            this.billedThisMonthWidget.ActualValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.billedThisMonthWidget.BackColor = System.Drawing.Color.White;
            this.billedThisMonthWidget.Caption = "Billed";
            this.billedThisMonthWidget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.billedThisMonthWidget.FormatString = null;
            this.billedThisMonthWidget.Line1 = "<size=10>This Month</size>";
            this.billedThisMonthWidget.Line2 = "<size=13>32423</size>";
            this.billedThisMonthWidget.Line3 = "<size=10><color=darkgray>Target: 3242</color></size>";
            this.billedThisMonthWidget.Location = new System.Drawing.Point(8, 8);
            this.billedThisMonthWidget.Name = "billedThisMonthWidget";
            this.billedThisMonthWidget.Size = new System.Drawing.Size(268, 109);
            this.billedThisMonthWidget.TabIndex = 0;
            // 
            // billedLastMonthWidget
            // 
            this.billedLastMonthWidget.ActualValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.billedLastMonthWidget.BackColor = System.Drawing.Color.White;
            this.billedLastMonthWidget.Caption = null;
            this.billedLastMonthWidget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.billedLastMonthWidget.FormatString = null;
            this.billedLastMonthWidget.Line1 = "<size=10>Last Month</size>";
            this.billedLastMonthWidget.Line2 = "<size=13>32423</size>";
            this.billedLastMonthWidget.Line3 = "<size=10><color=darkgray>Target: 3242</color></size>";
            this.billedLastMonthWidget.Location = new System.Drawing.Point(292, 8);
            this.billedLastMonthWidget.Name = "billedLastMonthWidget";
            this.billedLastMonthWidget.Size = new System.Drawing.Size(178, 109);
            this.billedLastMonthWidget.TabIndex = 1;
            // 
            // collectedThisMonthWidget
            // 
            this.collectedThisMonthWidget.ActualValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.collectedThisMonthWidget.BackColor = System.Drawing.Color.White;
            this.collectedThisMonthWidget.Caption = "Collected";
            this.collectedThisMonthWidget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.collectedThisMonthWidget.FormatString = null;
            this.collectedThisMonthWidget.Line1 = "<size=10>This Month</size>";
            this.collectedThisMonthWidget.Line2 = "<size=13>32423</size>";
            this.collectedThisMonthWidget.Line3 = "<size=10><color=darkgray>Target: 3242</color></size>";
            this.collectedThisMonthWidget.Location = new System.Drawing.Point(8, 133);
            this.collectedThisMonthWidget.Name = "collectedThisMonthWidget";
            this.collectedThisMonthWidget.Size = new System.Drawing.Size(268, 109);
            this.collectedThisMonthWidget.TabIndex = 4;
            // 
            // collectedLastMonthWidget
            // 
            this.collectedLastMonthWidget.ActualValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.collectedLastMonthWidget.BackColor = System.Drawing.Color.White;
            this.collectedLastMonthWidget.Caption = null;
            this.collectedLastMonthWidget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.collectedLastMonthWidget.FormatString = null;
            this.collectedLastMonthWidget.Line1 = "<size=10>Last Month</size>";
            this.collectedLastMonthWidget.Line2 = "<size=13>32423</size>";
            this.collectedLastMonthWidget.Line3 = "<size=10><color=darkgray>Target: 3242</color></size>";
            this.collectedLastMonthWidget.Location = new System.Drawing.Point(292, 133);
            this.collectedLastMonthWidget.Name = "collectedLastMonthWidget";
            this.collectedLastMonthWidget.Size = new System.Drawing.Size(178, 109);
            this.collectedLastMonthWidget.TabIndex = 5;
            // 
            // mattersLastMonthCard
            // 
            this.mattersLastMonthCard.ActualValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.mattersLastMonthCard.BackColor = System.Drawing.Color.White;
            this.mattersLastMonthCard.Caption = "";
            this.mattersLastMonthCard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mattersLastMonthCard.FormatString = null;
            this.mattersLastMonthCard.Line1 = "<size=10>Last Month</size>";
            this.mattersLastMonthCard.Line2 = "<size=13>2</size>";
            this.mattersLastMonthCard.Line3 = "";
            this.mattersLastMonthCard.Location = new System.Drawing.Point(292, 258);
            this.mattersLastMonthCard.Name = "mattersLastMonthCard";
            this.mattersLastMonthCard.Size = new System.Drawing.Size(178, 109);
            this.mattersLastMonthCard.TabIndex = 6;
            // 
            // mattersThisMonthCard
            // 
            this.mattersThisMonthCard.ActualValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.mattersThisMonthCard.BackColor = System.Drawing.Color.White;
            this.mattersThisMonthCard.Caption = "Matters";
            this.mattersThisMonthCard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mattersThisMonthCard.FormatString = null;
            this.mattersThisMonthCard.Line1 = "<size=10>This Month</size>";
            this.mattersThisMonthCard.Line2 = "<size=13>10</size>";
            this.mattersThisMonthCard.Line3 = "";
            this.mattersThisMonthCard.Location = new System.Drawing.Point(8, 258);
            this.mattersThisMonthCard.Name = "mattersThisMonthCard";
            this.mattersThisMonthCard.Size = new System.Drawing.Size(268, 109);
            this.mattersThisMonthCard.TabIndex = 7;
            // 
            // FirmSnapshotWidget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Caption = "Firm Metrics";
            this.Name = "FirmSnapshotWidget";
            this.Size = new System.Drawing.Size(482, 406);
            ((System.ComponentModel.ISupportInitialize)(this.captionControl)).EndInit();
            this.captionControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.containerControl)).EndInit();
            this.containerControl.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private CardControl billedThisMonthWidget;
        private CardControl billedLastMonthWidget;
        private CardControl collectedThisMonthWidget;
        private CardControl collectedLastMonthWidget;
        private CardControl mattersLastMonthCard;
        private CardControl mattersThisMonthCard;
    }
}
