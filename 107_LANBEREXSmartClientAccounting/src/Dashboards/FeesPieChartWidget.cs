/*
 * Draws DashboardChartData as a pie chart. InitializeComponent binds a single pie series to the
 * data's Series list through a BindingSource, using each point's Name as the argument and Value as
 * the value. SetData swaps in the new data object and may add a text annotation.
 */
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using DevExpress.XtraCharts;
using IxmeVex.Infrastructure.Client.Interface.Views;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    public class FeesPieChartWidget : DashboardWidget
    {
        private IContainer components = null;
        private DevExpress.XtraCharts.ChartControl chartControl1;
        private BindingSource bindingSource;

        public FeesPieChartWidget()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The data must be a DashboardChartData, or the cast throws. Assigning it to the
        /// BindingSource redraws the bound series.
        /// </summary>
        public override void SetData(object data)
        {
            base.SetData(data);
            var d = (DashboardChartData)data;

            bindingSource.DataSource = d;
            // Each call with a non-blank Annotation adds another annotation named "Period";
            // SetData removes none that were added before.
            if (!string.IsNullOrWhiteSpace(d.Annotation))
            {
                // With no connector, zero indents and a hidden border, the annotation shows as
                // bare text at chart point (0, 43).
                ChartAnchorPoint pos = new ChartAnchorPoint(0, 43);
                FreePosition position1 = new FreePosition();
                position1.InnerIndents.Left = 0;
                position1.InnerIndents.Top = 0;
                TextAnnotation tp = new TextAnnotation("Period", d.Annotation);
                tp.AnchorPoint = pos;
                tp.ConnectorStyle = AnnotationConnectorStyle.None;
                tp.ShapeKind = ShapeKind.Rectangle;
                tp.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;

                this.chartControl1.AnnotationRepository.AddRange(new Annotation[] { tp });
            }
        }

        /// <summary>
        /// Disposes the container that owns the BindingSource, then lets the base widget clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Slice labels show each share as a whole percentage ({VP:p0}). The legend shows the
        /// argument, and tooltips show the argument with its value as whole currency.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PieSeriesLabel pieSeriesLabel1 = new DevExpress.XtraCharts.PieSeriesLabel();
            DevExpress.XtraCharts.PieSeriesView pieSeriesView1 = new DevExpress.XtraCharts.PieSeriesView();
            this.chartControl1 = new DevExpress.XtraCharts.ChartControl();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.captionControl)).BeginInit();
            this.captionControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.containerControl)).BeginInit();
            this.containerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).BeginInit();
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
            this.chartControl1.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.Default;
            this.chartControl1.CrosshairOptions.ShowArgumentLabels = true;
            this.chartControl1.CrosshairOptions.ShowValueLabels = true;
            this.chartControl1.CrosshairOptions.ShowValueLine = true;

            this.chartControl1.DataSource = this.bindingSource;
            this.chartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartControl1.Legend.Visibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartControl1.Location = new System.Drawing.Point(0, 0);
            this.chartControl1.Name = "chartControl1";
            this.chartControl1.Padding.Bottom = 20;
            this.chartControl1.Padding.Left = 20;
            this.chartControl1.Padding.Right = 20;
            this.chartControl1.Padding.Top = 20;
            this.chartControl1.RuntimeHitTesting = true;
            this.chartControl1.Size = new System.Drawing.Size(590, 451);
            this.chartControl1.TabIndex = 0;
            // 
            // series1
            // 
            series1.ArgumentDataMember = "Series.Name";
            pieSeriesLabel1.TextPattern = "{VP:p0}";
            series1.Label = pieSeriesLabel1;
            series1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
            series1.LegendTextPattern = "{A}";
            series1.Name = "Series 1";
            series1.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.True;
            series1.ToolTipPointPattern = "{A}: {V:c0}";
            series1.TopNOptions.Enabled = true;
            series1.ValueDataMembersSerializable = "Series.Value";
            pieSeriesView1.RuntimeExploding = true;
            series1.View = pieSeriesView1;
            this.chartControl1.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series1};
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.DataTypes.Dashboard.DashboardChartData);
            // 
            // FeesPieChartWidget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FeesPieChartWidget";
            ((System.ComponentModel.ISupportInitialize)(this.captionControl)).EndInit();
            this.captionControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.containerControl)).EndInit();
            this.containerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
