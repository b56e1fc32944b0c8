namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    partial class PeriodActualTargetWidget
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
            this.circularGaugeWidget1 = new CircularGaugeControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.todayButton = new DevExpress.XtraEditors.CheckButton();
            this.yearButton = new DevExpress.XtraEditors.CheckButton();
            this.weekButton = new DevExpress.XtraEditors.CheckButton();
            this.monthButton = new DevExpress.XtraEditors.CheckButton();
            ((System.ComponentModel.ISupportInitialize)(this.captionControl)).BeginInit();
            this.captionControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.containerControl)).BeginInit();
            this.containerControl.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionControl
            // 
            this.captionControl.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.captionControl.AppearanceCaption.Options.UseFont = true;
            this.captionControl.Size = new System.Drawing.Size(410, 312);
            this.captionControl.Text = "Chargeable Work";
            // 
            // containerControl
            // 
            this.containerControl.Appearance.BackColor = System.Drawing.Color.White;
            this.containerControl.Appearance.Options.UseBackColor = true;
            this.containerControl.Controls.Add(this.circularGaugeWidget1);
            this.containerControl.Controls.Add(this.tableLayoutPanel2);
            this.containerControl.Size = new System.Drawing.Size(406, 286);
            // 
            // circularGaugeWidget1
            // 
            this.circularGaugeWidget1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.circularGaugeWidget1.Location = new System.Drawing.Point(0, 0);
            this.circularGaugeWidget1.MaxValue = 120000F;
            this.circularGaugeWidget1.MaxValueFormat = "{0:c0}";
            this.circularGaugeWidget1.Name = "circularGaugeWidget1";
            this.circularGaugeWidget1.ShowMaxValue = true;
            this.circularGaugeWidget1.Size = new System.Drawing.Size(311, 286);
            this.circularGaugeWidget1.TabIndex = 6;
            this.circularGaugeWidget1.Value = 7800F;
            this.circularGaugeWidget1.ValueFormat = "{0:c0}";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.tableLayoutPanel2.Controls.Add(this.todayButton, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.yearButton, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.weekButton, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.monthButton, 0, 3);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(311, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 6;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(95, 286);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // todayButton
            // 
            this.todayButton.Appearance.BackColor = System.Drawing.Color.White;
            this.todayButton.Appearance.Options.UseBackColor = true;
            this.todayButton.AppearancePressed.BackColor = System.Drawing.Color.Gainsboro;
            this.todayButton.AppearancePressed.Options.UseBackColor = true;
            this.todayButton.Checked = true;
            this.todayButton.GroupIndex = 0;
            this.todayButton.Location = new System.Drawing.Point(3, 23);
            this.todayButton.Name = "todayButton";
            this.todayButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.todayButton.Size = new System.Drawing.Size(72, 21);
            this.todayButton.TabIndex = 4;
            this.todayButton.Text = "Today";
            this.todayButton.CheckedChanged += new System.EventHandler(this.periodButton_CheckedChanged);
            // 
            // yearButton
            // 
            this.yearButton.Appearance.BackColor = System.Drawing.Color.White;
            this.yearButton.Appearance.Options.UseBackColor = true;
            this.yearButton.AppearancePressed.BackColor = System.Drawing.Color.Gainsboro;
            this.yearButton.AppearancePressed.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.yearButton.AppearancePressed.Options.UseBackColor = true;
            this.yearButton.AppearancePressed.Options.UseFont = true;
            this.yearButton.GroupIndex = 0;
            this.yearButton.Location = new System.Drawing.Point(3, 104);
            this.yearButton.Name = "yearButton";
            this.yearButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.yearButton.Size = new System.Drawing.Size(72, 21);
            this.yearButton.TabIndex = 5;
            this.yearButton.TabStop = false;
            this.yearButton.Text = "This Year";
            this.yearButton.CheckedChanged += new System.EventHandler(this.periodButton_CheckedChanged);
            // 
            // weekButton
            // 
            this.weekButton.Appearance.BackColor = System.Drawing.Color.White;
            this.weekButton.Appearance.Options.UseBackColor = true;
            this.weekButton.AppearancePressed.BackColor = System.Drawing.Color.Gainsboro;
            this.weekButton.AppearancePressed.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.weekButton.AppearancePressed.Options.UseBackColor = true;
            this.weekButton.AppearancePressed.Options.UseFont = true;
            this.weekButton.GroupIndex = 0;
            this.weekButton.Location = new System.Drawing.Point(3, 50);
            this.weekButton.Name = "weekButton";
            this.weekButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.weekButton.Size = new System.Drawing.Size(72, 21);
            this.weekButton.TabIndex = 2;
            this.weekButton.TabStop = false;
            this.weekButton.Text = "This Week";
            this.weekButton.CheckedChanged += new System.EventHandler(this.periodButton_CheckedChanged);
            // 
            // monthButton
            // 
            this.monthButton.Appearance.BackColor = System.Drawing.Color.White;
            this.monthButton.Appearance.Options.UseBackColor = true;
            this.monthButton.AppearancePressed.BackColor = System.Drawing.Color.Gainsboro;
            this.monthButton.AppearancePressed.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.monthButton.AppearancePressed.Options.UseBackColor = true;
            this.monthButton.AppearancePressed.Options.UseFont = true;
            this.monthButton.GroupIndex = 0;
            this.monthButton.Location = new System.Drawing.Point(3, 77);
            this.monthButton.Name = "monthButton";
            this.monthButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.monthButton.Size = new System.Drawing.Size(72, 21);
            this.monthButton.TabIndex = 3;
            this.monthButton.TabStop = false;
            this.monthButton.Text = "This Month";
            this.monthButton.CheckedChanged += new System.EventHandler(this.periodButton_CheckedChanged);
            // 
            // PeriodActualTargetWidget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Caption = "Chargeable Work";
            this.Name = "PeriodActualTargetWidget";
            this.Size = new System.Drawing.Size(410, 312);
            ((System.ComponentModel.ISupportInitialize)(this.captionControl)).EndInit();
            this.captionControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.containerControl)).EndInit();
            this.containerControl.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CircularGaugeControl circularGaugeWidget1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.CheckButton todayButton;
        private DevExpress.XtraEditors.CheckButton yearButton;
        private DevExpress.XtraEditors.CheckButton weekButton;
        private DevExpress.XtraEditors.CheckButton monthButton;
    }
}
