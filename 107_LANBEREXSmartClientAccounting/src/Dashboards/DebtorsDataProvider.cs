/*
 * Builds chart data for a dashboard. GetData fetches an aged-debtors report through the injected
 * accounting service, totals each of five aging buckets across all report rows, and returns one
 * labelled point per bucket. GetSampleData returns the same five-point shape filled with random
 * values and does not use the service.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.Practices.CompositeUI;

using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    public class DebtorsDataProvider : IDashboardDataProvider
    {
        /// <summary>
        /// Filled by the CompositeUI container. GetData dereferences it without a null check, so it
        /// must be set before GetData runs.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingSvc { get; set; }

        public DebtorsDataProvider()
        {
            
        }

        public async Task<object> GetData(string config)
        {
            // Uses criteria with default values. The call is synchronous, so GetData finishes
            // without awaiting anything.
            var res = this.AccountingSvc.GetAgedDebtorsReport(new AgedDebtorsReportCriteria());

            var byCategoryGroups = res.Rows.GroupBy(r => r.MatterCategory);

            // Index i of AgingPeriods holds the category's sum of AgingPeriod{i}Total. For
            // example, Current totals of 10 in category A and 5 in category B become 10 and 5
            // here.
            var results = byCategoryGroups.Select(gp => new
                {
                    MatterCategoryDescription = gp.Key,
                    AgingPeriods = new decimal[] { gp.Sum(r => r.AgingPeriod0Total), 
                                    gp.Sum(r => r.AgingPeriod1Total), 
                                    gp.Sum(r => r.AgingPeriod2Total), 
                                    gp.Sum(r => r.AgingPeriod3Total), 
                                    gp.Sum(r => r.AgingPeriod4Total)} 
                });

            string[] agingPeriods = { "Current", "30 Days", "60 Days", "90 Days", "120 Days+" };
            // Each point sums index i over all categories, so the A and B example gives Current =
            // 15. The results query is deferred, so it is enumerated again for each of the five
            // points.
            return new DashboardChartData
            {
                Series = Enumerable.Range(0, 5).Select(i =>
                                                       new DashboardChartDataPoint
                                                       {
                                                           Key = 0,
                                                           Name = agingPeriods[i],
                                                           Value = results.Sum(r => r.AgingPeriods[i])

                                                       }).ToList()
            };
        }

        /// <summary>
        /// Static, so all instances share one generator.
        /// </summary>
        static Random rnd = new Random();

        /// <summary>
        /// Ignores config. Next(1, 100) yields 1 to 99, so each value falls between 9999 and
        /// 989901.
        /// </summary>
        public async Task<object> GetSampleData(string config)
        {
            string[] agingPeriods = { "Current", "30 Days", "60 Days", "90 Days", "120 Days+" };
            return new DashboardChartData
            {
                Series = Enumerable.Range(0, 5).Select(i =>
                                                       new DashboardChartDataPoint
                                                       {
                                                           Key = 0,
                                                           Name = agingPeriods[i],
                                                           Value = rnd.Next(1, 100) * 9999,

                                                       }).ToList()
            };
        }
    }
}
