/*
 * Fetches fee totals split by the segmentation method chosen at construction, for the pie chart
 * widget. GetData picks a reporting window from the accounting config and asks the service for
 * chart data on a pool thread. GetSampleData returns five random slices instead.
 */
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    public class FeesPieChartDataProvider : IDashboardDataProvider
    {
        public FeesPieChartDataProvider(SegmentationMethod segmentBy)
        {
            _segmentBy = segmentBy;
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Static, so every instance draws sample values from one generator.
        /// </summary>
        private static Random rnd = new Random();
        private readonly SegmentationMethod _segmentBy;

        public async Task<object> GetData(string config)
        {
            var s = AccountingService.GetAccountingConfig();
            DateTime periodStart, periodEnd;
            // Reporting option 0 runs from the DateUtils financial year start to the day before
            // the same date a year later. Any other value gives 1 January to 31 December of the
            // current year. In both cases the end is the last day itself, not the day after.
            if (s.DashboardReportingOption == 0)
            {
                periodStart = LANBEREX.Infrastructure.Library.DateUtils.FinancialYearStart(s.FinancialYearStart.Month, DateTime.Now);
                periodEnd = periodStart.AddYears(1).AddDays(-1);
            }
            else
            {
                periodStart = new DateTime(DateTime.Now.Year, 1, 1);
                periodEnd = new DateTime(DateTime.Now.Year, 12, 31);
            }

            var criteria = new FeesPieChartCriteria
            {
                Period = new Range<DateTime>(periodStart, periodEnd),
                SegmentBy = this._segmentBy
            };
            // The service call runs on a pool thread, and its result is returned as the widget's
            // data object.
            return await Task.Run(() =>
            {
                return AccountingService.GetDashboardFeesPieChartData(criteria);
            });
        }

        /// <summary>
        /// Department segmentation gets department names, and every other method gets the five
        /// person-style names.
        /// </summary>
        public async Task<object> GetSampleData(string config)
        {
            string[] categories;
            if (_segmentBy == SegmentationMethod.Department)
                categories = new[] { "Conveyancing", "Litigation", "Commercial", "Family", "IP/Trademark" };
            else
                categories = new[] { "Alex Sample", "Jordan Example", "Casey Demo", "Morgan Test", "Taylor Placeholder" };
            
            // Each slice is a whole multiple of 99999. rnd.Next(1, 100) returns 1 to 99, so values
            // range from 99999 up to 9,899,901.
            return new DashboardChartData
            {
                Series = Enumerable.Range(0, 5).Select(i => new DashboardChartDataPoint { Name = categories[i], Value = rnd.Next(1, 100) * 99999m }).ToList()
            };
        }
    }
}
