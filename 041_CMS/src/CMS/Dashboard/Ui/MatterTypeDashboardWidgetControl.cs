/*
 * Builds a flat pie chart of matter counts per matter type from the matter dashboard session when
 * constructed. Each slice's share appears in the legend rather than on the slice.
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
    public partial class MatterTypeDashboardWidgetControl : UserControl
    {
        public MatterTypeDashboardWidgetControl()
        {
            InitializeComponent();
            var chart = new ChartControl();
            IMatterDashbaordMgmtSession session = SessionResolver.Resolve<IMatterDashbaordMgmtSession>("MatterDashboardMgmtSession");
            Series series = new Series("Chamber", ViewType.Pie3D);
            // Each key becomes a slice's argument and its count the slice size.
            foreach (var pair in session.GetMatterTypeCount(false))
            {
                series.Points.Add(new SeriesPoint(pair.Key, new double[] { pair.Value }));
            }


            series.Label.Visible = false;
            // Legend entries show the argument and its percentage share with no decimals, so a
            // type with 30 of 120 matters reads as its name followed by 25%.
            series.LegendTextPattern = "{A}: {VP:P0}";

            var view = chart.Legend as LegendBase;
            view.Direction = LegendDirection.TopToBottom;

            chart.Series.Add(series);

            chart.Legend.Visibility = DevExpress.Utils.DefaultBoolean.True;
            // This fixed size applies only until Dock.Fill below sizes the chart to this control.
            chart.Size = new System.Drawing.Size(393, 207);
            var title = new ChartTitle();
            title.Text = "Matter Types";
            title.Font = new Font(title.Font.FontFamily, 10, FontStyle.Regular);
            title.Dock = ChartTitleDockStyle.Top;
            chart.Titles.Add(title);

            ((Pie3DSeriesView)series.View).Depth = 0;
            ((Pie3DSeriesView)series.View).Rotation = 65;
            ((Pie3DSeriesView)series.View).ExplodedDistancePercentage = 10;
            ((Pie3DSeriesView)series.View).ExplodeMode = PieExplodeMode.All;

            // Fills the control, so the chart resizes with the widget cell.
            chart.Dock = DockStyle.Fill;
            Controls.Add(chart);
        }
    }
}
