/*
 * Holds the fee analysis widget's settings: measure, scope, period, and optional department, fee
 * earner and month. The widget and its data provider both read and write it as JSON, so its public
 * properties form the stored config.
 */
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using LANBEREX.Infrastructure.Interface;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Humanizer;
using Newtonsoft.Json;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    public class FeeAnalysisWidgetConfig
    {
        private WidgetPeriodOption _period;

        /// <summary>
        /// Defaults used when no stored config exists: the whole firm, financial year to date, all
        /// measures. The period is set through the field, so the setter's clearing step is skipped.
        /// </summary>
        public FeeAnalysisWidgetConfig()
        {
            Scope = WidgetScopeOption.Firm;
            _period = WidgetPeriodOption.FinancialYTD;
            Measure = WidgetMeasureOption.All;
        }

        public WidgetMeasureOption Measure { get; set; }

        public WidgetScopeOption Scope { get; set; }

        public string DepartmentName { get; set; }

        public string FeeEarnerName { get; set; }

        /// <summary>
        /// The setter always clears SelectedMonth. It also runs during JSON deserialisation, so a
        /// stored month survives only if it is read after Period.
        /// </summary>
        public WidgetPeriodOption Period { get { return _period; } set { SelectedMonth = null; _period = value; } }

        public string SelectedMonth { get; set; }
    }
}
