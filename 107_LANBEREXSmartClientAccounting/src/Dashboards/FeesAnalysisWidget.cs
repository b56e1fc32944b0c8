/*
 * Turns fee analysis data into a flat grid of measure, month, actual, budget and variance columns.
 * SetConfig and GetConfig move the widget's settings in and out as JSON. SetData filters by the
 * Measure held at call time, so a config set afterwards only takes effect on the next SetData.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using IxmeVex.Infrastructure.Client.Interface.Views;
using Newtonsoft.Json;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    /// <summary>
    /// The firm's fees analysis: a month a row of the measures the config chooses (chargeable, billed, collected or
    /// all), each actual against its budget with the variance; the config (measure, scope, period) is kept as JSON.
    /// </summary>
    public class FeesAnalysisWidget : DashboardWidget
    {
        private readonly GridControl grid = new GridControl { Dock = DockStyle.Fill };
        private FeeAnalysisWidgetConfig _config = new FeeAnalysisWidgetConfig();

        public FeesAnalysisWidget()
        {
            captionControl.Text = "Fees Analysis";
            containerControl.Controls.Add(grid);
        }

        /// <summary>
        /// The data must be a DashboardFeeAnalysisData, or the cast throws. With Measure All, the
        /// Chargeable rows come first, then Billed, then Collected. A single measure gives only its
        /// block, and any other Measure value leaves the grid with an empty list.
        /// </summary>
        public override void SetData(object data)
        {
            base.SetData(data);
            var d = (DashboardFeeAnalysisData)data;
            var rows = new List<object>();
            if (_config.Measure == WidgetMeasureOption.All || _config.Measure == WidgetMeasureOption.Chargeable)
                rows.AddRange(Rows("Chargeable", d.Chargeable));
            if (_config.Measure == WidgetMeasureOption.All || _config.Measure == WidgetMeasureOption.Billed)
                rows.AddRange(Rows("Billed", d.Billed));
            if (_config.Measure == WidgetMeasureOption.All || _config.Measure == WidgetMeasureOption.Collected)
                rows.AddRange(Rows("Collected", d.Collected));
            grid.DataSource = rows;
        }

        /// <summary>
        /// Tags each month row with the measure name. A null sequence yields no rows instead of
        /// throwing. For example, ("Billed", [Jan, Feb]) gives two rows, both with Measure
        /// "Billed".
        /// </summary>
        private static IEnumerable<object> Rows(string measure, IEnumerable<DashboardFeeAnalysisDataRow> rows)
        {
            return (rows ?? Enumerable.Empty<DashboardFeeAnalysisDataRow>())
                .Select(r => (object)new { Measure = measure, Month = r.Name, r.Actual, r.Budget, r.Variance });
        }

        public override void SetConfig(string config)
        {
            try
            {
                // A null or malformed string throws inside the try and is ignored. JSON "null"
                // deserialises to null and falls back through ??. In both cases the previous
                // settings stay in force.
                _config = JsonConvert.DeserializeObject<FeeAnalysisWidgetConfig>(config) ?? _config;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes every public config property, SelectedMonth included, in a form that SetConfig
        /// and the data provider's GetData can both read back.
        /// </summary>
        public override string GetConfig()
        {
            return JsonConvert.SerializeObject(_config);
        }
    }
}
