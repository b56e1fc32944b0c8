using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraCharts;

namespace CMS.Ui.Forms.DataDriven.BDM
{
    /// <summary>
    /// One chart of the prospects window: a titled series of values by name (a stage, a probability),
    /// drawn as a funnel, bar or pie, its values shown as money when Currency is set.
    /// </summary>
    public class ProspectChartControl : UserControl
    {
        private readonly ChartControl chart = new ChartControl();

        public ProspectChartControl()
        {
            chart.Dock = DockStyle.Fill;
            Controls.Add(chart);
        }

        public bool Currency { get; set; }

        public ProspectChartType ChartType { get; set; }

        public void Clear()
        {
            chart.Series.Clear();
            chart.Titles.Clear();
            chart.RefreshData();
        }

        public void SetData(string title, Dictionary<string, int> data)
        {
            SetData(title, data.ToDictionary(d => d.Key, d => (decimal)d.Value));
        }

        public void SetData(string title, Dictionary<string, decimal> data)
        {
            chart.Series.Clear();
            chart.Titles.Clear();
            chart.Titles.Add(new ChartTitle { Text = title });
            Series series = new Series(title, ChartType == ProspectChartType.Pie ? ViewType.Pie : ChartType == ProspectChartType.Bar ? ViewType.Bar : ViewType.Funnel);
            series.PointOptions.ValueNumericOptions.Format = Currency ? NumericFormat.Currency : NumericFormat.General;
            foreach (KeyValuePair<string, decimal> value in data)
            {
                series.Points.Add(new SeriesPoint(value.Key, (double)value.Value));
            }
            chart.Series.Add(series);
            chart.RefreshData();
        }
    }
}
