/*
 * Builds a bar chart of matter aging from the matter dashboard session as soon as it is
 * constructed, with days open on the X axis and the number of matters on the Y axis. Each entry
 * the session returns becomes one bar, and the Y axis is logarithmic.
 */
using CMS.Business;
using CMS.Business.Domain;
using CMS.Business.Plugin;
using CMS.Business.User;
using CMS.Business.Util;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Dashboard.Ui
{
    public class MatterAgingDashboardWidgetControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// All data is fetched here, so the chart is already complete when the widget's GetControl
        /// returns.
        /// </summary>
        public MatterAgingDashboardWidgetControl()
        {
            InitializeComponent();
            var chart = new ChartControl();
            IMatterDashbaordMgmtSession session = SessionResolver.Resolve<IMatterDashbaordMgmtSession>("MatterDashboardMgmtSession");
            Series series = new Series("Side-by-Side Bar Series 1", ViewType.Bar);
            // Each key becomes a bar label through ToString and its value the bar height, in the
            // order the session returns them.
            foreach (var pair in session.GetMatterAgingDays())
            {
                series.Points.Add(new SeriesPoint(pair.Key.ToString(), new double[] { pair.Value }));
            }

            chart.Series.Add(series);

            // The legend is hidden because the chart has only one series.
            chart.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;

            XYDiagram diagram = (XYDiagram)chart.Diagram;
            diagram.Rotated = false;

            var title = new ChartTitle();
            title.Text = "Matter Aging (Days)";
            title.Font = new Font(title.Font.FontFamily, 10, FontStyle.Regular);
            chart.Titles.Add(title);

            // The same diagram object as above, cast again to set the axis titles.
            XYDiagram xyDiagram = (XYDiagram)chart.Diagram;
            xyDiagram.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram.AxisX.Title.Alignment = System.Drawing.StringAlignment.Center;
            xyDiagram.AxisX.Title.Text = "Days Open";
            xyDiagram.AxisX.Title.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;


            xyDiagram.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram.AxisY.Title.Alignment = System.Drawing.StringAlignment.Center;
            xyDiagram.AxisY.Title.Text = "No. of matters";
            xyDiagram.AxisY.Title.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;

            // Base-10 logarithmic Y axis: each equal step up means ten times more matters, so
            // counts of 5 and 500 both stay readable on one scale.
            xyDiagram.AxisY.Logarithmic = true;
            xyDiagram.AxisY.LogarithmicBase = 10;

            chart.Dock = DockStyle.Fill;
            Controls.Add(chart);
        }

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
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
