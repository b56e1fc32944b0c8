/*
 * Supplies fee analysis data, either live from the accounting service or as random sample figures.
 * GetData reads the financial year start and turns the JSON config into a date range. It then
 * fetches monthly per-person rows on a pool thread and sums them by month into chargeable, billed
 * and collected series. Once GetSampleData has cached anything, every later GetData call answers
 * from sample data instead of the service.
 */
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Security;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Newtonsoft.Json;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    public class FeesAnalysisWidgetDataProvider : IDashboardDataProvider
    {
        /// <summary>
        /// Captures the current principal and identity once. The identity's entity name becomes the
        /// first sample fee earner. The compiled restriction filters the sample people in
        /// GetSampleData.
        /// </summary>
        public FeesAnalysisWidgetDataProvider()
        {
            _principal = BDPrincipal.GetCurrent();
            _identity = (BDIdentity)_principal.Identity;
            var predicate = PredicateBuilder.True<DashboardFeeAnalysisPerson>();
            _restriction = predicate.Compile();
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        private readonly LANBEREX.Infrastructure.Security.BDPrincipal _principal;
        private readonly LANBEREX.Infrastructure.Security.BDIdentity _identity;
        private Func<DashboardFeeAnalysisPerson, bool> _restriction;

        public async Task<object> GetData(string config)
        {
            var fYStart = AccountingService.GetAccountingConfig().FinancialYearStart;
            FeeAnalysisWidgetConfig c = new FeeAnalysisWidgetConfig();
            // A null config, or one that fails to parse, leaves the defaults, which is financial
            // year to date.
            if (config != null)
            {
                try
                {
                    c = JsonConvert.DeserializeObject<FeeAnalysisWidgetConfig>(config);
                }
                catch
                {
                }
            }

            // With any sample cached, the service is not called. The task cached for this period
            // is awaited, or fresh sample data is built, which is cached only when the config
            // parses.
            if (this._sampleData.Count > 0)
            {
                if (this._sampleData.ContainsKey(c.Period))
                    return await this._sampleData[c.Period];
                else
                    return await this.GetSampleData(config);
            }

            // First day of the current month, the anchor for the month-based periods.
            var monthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

            var criteria = new DashboardFeeAnalysisCriteria();
            // Each range ends on the first day after the period. YTD spans a full year from the
            // DateUtils start, not up to today, and LastFinancialYear is the year before it. A
            // Period matching none of these branches leaves criteria.Period as constructed.
            if(c.Period == WidgetPeriodOption.FinancialYTD)
            {
                var financialYearStart = DateUtils.FinancialYearStart(fYStart.Month, DateTime.Today);
                criteria.Period = new Range<DateTime>(financialYearStart, financialYearStart.AddYears(1));
            }    
            else if (c.Period == WidgetPeriodOption.LastFinancialYear)
            {
                var financialYearStart = DateUtils.FinancialYearStart(fYStart.Month, DateTime.Today);
                criteria.Period = new Range<DateTime>(financialYearStart.AddYears(-1), financialYearStart);
            }
            else if (c.Period == WidgetPeriodOption.Last12Months)
                criteria.Period = new Range<DateTime>(monthStart.AddYears(-1).AddMonths(1), monthStart.AddMonths(1));
            else if (c.Period == WidgetPeriodOption.LastMonth)
                criteria.Period = new Range<DateTime>(monthStart.AddMonths(-1), monthStart);
            else if (c.Period == WidgetPeriodOption.ThisMonth)
                criteria.Period = new Range<DateTime>(monthStart, monthStart.AddMonths(1));

            // The service call and the grouping run on a pool thread. Each series groups the
            // people by Month and sums actual and budget separately. Groups keep the order in
            // which months first appear, and each row is named with the culture's abbreviated
            // month ("MMM").
            return await Task.Run(() =>
            {
                var data = AccountingService.GetDashboardFeesAnalysisData(criteria);
                data.FinancialYearStart = fYStart;
                data.Chargeable = data.People.GroupBy(p => p.Month).Select(gp => new DashboardFeeAnalysisDataRow { Name = gp.Key.ToString("MMM"), Actual = gp.Sum(p => p.WIP), Budget = gp.Sum(p => p.WIPBudget)}).ToArray();
                data.Billed = data.People.GroupBy(p => p.Month).Select(gp => new DashboardFeeAnalysisDataRow { Name = gp.Key.ToString("MMM"), Actual = gp.Sum(p => p.Billing), Budget = gp.Sum(p => p.BillingBudget)}).ToArray();
                data.Collected = data.People.GroupBy(p => p.Month).Select(gp => new DashboardFeeAnalysisDataRow { Name = gp.Key.ToString("MMM"), Actual = gp.Sum(p => p.Collection), Budget = gp.Sum(p => p.CollectionBudget)}).ToArray();
                return data; 
            });
        }

        /// <summary>
        /// Sample results keyed by period. Only GetSampleData fills it, and only when given a
        /// parsable config.
        /// </summary>
        private Dictionary<WidgetPeriodOption, Task<object>> _sampleData = new Dictionary<WidgetPeriodOption, Task<object>>();

        /// <summary>
        /// Builds 36 months of random figures per person, from 24 months before the current month
        /// through 11 after. Months after the current one get zero actuals and write-offs but still
        /// random budgets. Actuals fall in 26000 to 47999 and budgets in 26000 to 45999.
        /// </summary>
        public Task<object> GetSampleData(string config)
        {
            var fYStart = AccountingService.GetAccountingConfig().FinancialYearStart;
            var rand = new Random();
            var people = new string[] { _identity.Entity.FullName, "John", "Joseph", "Melanie", "Leonie", "Michael", "Zee", "Eric", "Ming", "Peter", "James", "User Administrator" };
            var monthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            var t = Task.FromResult<object>(new DashboardFeeAnalysisData
            {
                UpdatedOn = DateTime.Now,
                FinancialYearStart = fYStart,
                People = Enumerable.Range(-24, 36).SelectMany(i => Enumerable.Range(0, people.Length - 1).Select(j =>
                new DashboardFeeAnalysisPerson
                {
                    FeeEarner = people[j],
                    Department = new string[] { "Conveyancing", "Commercial", "Family", "Litigation" }[j % 4],
                    Month = monthStart.AddMonths(i),
                    WIP = i > 0 ? 0 : rand.Next(26000, 48000),
                    WIPBudget = rand.Next(26000, 46000),
                    Billing = i > 0 ? 0 : rand.Next(26000, 48000),
                    BillingBudget = rand.Next(26000, 46000),
                    Collection = i > 0 ? 0 : rand.Next(26000, 48000),
                    CollectionBudget = rand.Next(26000, 46000),
                    WriteOff = i > 0 ? 0 : rand.Next(4000, 6000)
                })).Where(_restriction).ToArray()
            });

            // Caching under the config's period makes repeat calls return the same random figures.
            // A null config, or one that fails to parse or is JSON null, returns the data without
            // caching it.
            if (config != null)
            {
                try
                {
                    var c = JsonConvert.DeserializeObject<FeeAnalysisWidgetConfig>(config);
                    this._sampleData[c.Period] = t;
                }
                catch
                {
                }
            }
            return t;
        }
    }
}
