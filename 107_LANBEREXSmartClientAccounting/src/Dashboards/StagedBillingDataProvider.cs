/*
 * Supplies staged-billing figures for a dashboard, split by a segmentation method fixed at
 * construction. GetData asks the injected accounting service for the month up to now and runs that
 * synchronous call on a thread-pool task. GetSampleData builds five random actual and projected
 * points over fixed labels without calling any service. Both methods ignore config.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    public class StagedBillingDataProvider : IDashboardDataProvider
    {
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreSvc { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingSvc { get; set; }

        private readonly SegmentationMethod _segmentBy;

        public StagedBillingDataProvider(SegmentationMethod segmentBy)
        {
            _segmentBy = segmentBy;
        }

        public async Task<object> GetData(string config)
        {
            DateTime max = DateTime.Now;
            // AddMonths clamps the day, so a window ending on 31 March starts on the last day of
            // February.
            DateTime min = max.AddMonths(-1);

            var criteria = new DashboardStagedBillingCriteria
            {
                Period = new Range<DateTime>(min, max),
                SegmentBy = _segmentBy
            };

            // The criteria are captured by the lambda, and the awaited result comes back boxed as
            // object.
            return await Task.Run(() => AccountingSvc.GetDashboardStagedBillingData(criteria));
        }

        public async Task<object> GetSampleData(string config)
        {
            string[] categories;
            var rnd = new Random();

            // Any segmentation other than MatterCategory gets the list of people's names.
            if (_segmentBy == SegmentationMethod.MatterCategory)
                categories = new[] { "Conveyancing", "Litigation", "Commercial", "Family", "IP/Trademark" };
            else
                categories = new[] { "Alex Morgan", "Sam Taylor", "Chris Ward", "Jordan Price", "Pat Kelly" };

            // Each value is rnd.Next(1, 100), which is 1 to 99, times 999.99, so a draw of 50
            // gives 49,999.50. Both series use the same five labels in the same order, so the
            // actual and projected bars pair up.
            var output = new DashboardChartData
            {
                UpdatedOn = DateTime.Now.AddMinutes(-10),
                Series = Enumerable.Range(0, 5).Select(i => new DashboardChartDataPoint
                {
                    Name = categories[i],
                    Value = rnd.Next(1, 100) * 99999m / 100
                }).ToList(),
                Series2 = Enumerable.Range(0, 5).Select(i => new DashboardChartDataPoint
                {
                    Name = categories[i],
                    Value = rnd.Next(1, 100) * 99999m / 100
                }).ToList()
            };

            return output;
        }
    }
}
