namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    partial class ActualProjectionBillingWidget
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
         DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
         DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
         DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
         this.chartControl1 = new DevExpress.XtraCharts.ChartControl();
         this.bindingSource = new System.Windows.Forms.BindingSource();
         ((System.ComponentModel.ISupportInitialize)(this.captionControl)).BeginInit();
         this.captionControl.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.containerControl)).BeginInit();
         this.containerControl.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
         this.SuspendLayout();
         // 
         // captionControl
         // 
         this.captionControl.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
         this.captionControl.AppearanceCaption.Options.UseFont = true;
         // 
         // containerControl
         // 
         this.containerControl.Appearance.BackColor = System.Drawing.Color.White;
         this.containerControl.Appearance.Options.UseBackColor = true;
         this.containerControl.Controls.Add(this.chartControl1);
         // 
         // chartControl1
         // 
         this.chartControl1.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
         this.chartControl1.DataSource = this.bindingSource;
         xyDiagram1.AxisX.Tickmarks.MinorVisible = false;
         xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
         xyDiagram1.AxisY.Label.TextPattern = "{V:c0}";
         xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
         xyDiagram1.Rotated = true;
         this.chartControl1.Diagram = xyDiagram1;
         this.chartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.chartControl1.Location = new System.Drawing.Point(0, 0);
         this.chartControl1.Name = "chartControl1";
         this.chartControl1.Padding.Bottom = 15;
         this.chartControl1.Padding.Left = 15;
         this.chartControl1.Padding.Right = 15;
         this.chartControl1.Padding.Top = 15;
         series1.ArgumentDataMember = "Series.Name";
         series1.Name = "Actual";
         series1.ValueDataMembersSerializable = "Series.Value";
         series2.ArgumentDataMember = "Series2.Name";
         series2.Name = "Projected";
         series2.ValueDataMembersSerializable = "Series2.Value";
         this.chartControl1.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1,
        series2};
         this.chartControl1.Size = new System.Drawing.Size(590, 451);
         this.chartControl1.TabIndex = 0;
         // 
         // bindingSource
         // 
         this.bindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.DataTypes.Dashboard.DashboardChartData);
         // 
         // ActualProjectionBillingWidget
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Name = "ActualProjectionBillingWidget";
         ((System.ComponentModel.ISupportInitialize)(this.captionControl)).EndInit();
         this.captionControl.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.containerControl)).EndInit();
         this.containerControl.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
         this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraCharts.ChartControl chartControl1;
        private System.Windows.Forms.BindingSource bindingSource;
    }
}
