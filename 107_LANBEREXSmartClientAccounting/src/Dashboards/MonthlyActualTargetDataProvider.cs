/*
 * Builds the month-by-month actual versus target figures for a dashboard chart. GetData works out
 * a year-long reporting period from the accounting configuration. It narrows the query to the
 * signed-in employee or their department, according to the Scope given at construction, and
 * fetches monthly fee-earner data from the accounting service. It then groups that data by month
 * and fills each row from the measure chosen by Stats. GetSampleData returns random figures in the
 * same shape for previews.
 */
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using LANBEREX.Infrastructure.Domain;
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
using System.Threading.Tasks;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    public class MonthlyActualTargetDataProvider : IDashboardDataProvider
    {
        /// <summary>
        /// Scope picks the filter GetData puts on the criteria: Personal filters by the current
        /// employee's ID, Department by their department name, and Firm adds no filter.
        /// </summary>
        public enum Scope
        {
            Personal,
            Department,
            Firm
        }

        public enum Stats
        {
            Chargeable,
            Billing,
            Collection
        }

        private readonly MonthlyActualTargetDataProvider.Scope _scope;
        private readonly MonthlyActualTargetDataProvider.Stats _stats;

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public MonthlyActualTargetDataProvider(MonthlyActualTargetDataProvider.Scope scope, MonthlyActualTargetDataProvider.Stats stats)
        {
            this._scope = scope;
            this._stats = stats;
        }

        /// <summary>
        /// The config argument is not read here; the period and filters come from the accounting
        /// config and the signed-in employee.
        /// </summary>
        public async Task<object> GetData(string config)
        {
            var feeArrangementOpt = AccountingService.GetAccountingConfig();

            DateTime startRange;
            DateTime endRange;

            // A reporting option of 0 uses the financial year, and any other value uses the
            // calendar year of today.
            if (feeArrangementOpt.DashboardReportingOption == 0)
            {
                // Financial year
                startRange = DateUtils.FinancialYearStart(feeArrangementOpt.FinancialYearStart.Month, DateTime.Now);
                // The range ends the day before the next year's start, so a start of 1 July gives
                // an end of 30 June the following year.
                endRange = startRange.AddYears(1).AddDays(-1);
            }
            else
            {
                // Calendar year
                startRange = new DateTime(DateTime.Now.Year, 1, 1);
                endRange = new DateTime(DateTime.Now.Year, 12, 31);
            }

            var currentEmployee = BDIdentity.GetCurrent().Employee;

            var criteria = new FeeEarnerWIPBillingCollectionReportCriteria
            {
                Period = new Range<DateTime>(startRange, endRange),
                TimeResolution = TimeResolution.Months
            };

            if (_scope == Scope.Department)
            {
                criteria.Department = currentEmployee.DepartmentName;
            }
            else if (_scope == Scope.Personal)
            {
                criteria.FeeEarnerID = currentEmployee.EmployeeID;
            }

            // The service call runs on a thread-pool task, so the awaiting caller is not blocked
            // while it completes.
            var feeArrangements = await System.Threading.Tasks.Task.Run(() => AccountingService.GetDashboardPeriodWBCData(criteria));

            return new MonthlyActualTargetData
            {
                UpdatedOn = feeArrangements.UpdatedOn,
                Rows = feeArrangements.Data.Rows.GroupBy(i => i.MonthPeriod).Select(gp =>
                {
                    var ret = new MonthlyActualTargetRow
                    {
                        Month = gp.Key ?? DateTime.Now
                    };

                    if (_stats == Stats.Chargeable)
                    {
                        ret.Actual = gp.Sum(r => r.ChargeableValue);
                        // Budget is read from the first row of the month rather than summed, and a
                        // null target there becomes 0.
                        ret.Budget = gp.Select(r => r.FeeEarnerChargeableTarget).FirstOrDefault() ?? 0m;
                    }
                    else if (_stats == Stats.Billing)
                    {
                        ret.Actual = gp.Sum(r => r.BilledFees);
                        ret.Budget = gp.Select(r => r.FeeEarnerBillingTarget).FirstOrDefault() ?? 0m;
                    }
                    else if (_stats == Stats.Collection)
                    {
                        ret.Actual = gp.Sum(r => r.CollectedFees);
                        ret.Budget = gp.Select(r => r.FeeEarnerCollectionTarget).FirstOrDefault() ?? 0m;
                    }

                    return ret;
                }).ToList()
            };
        }

        /// <summary>
        /// Returns twelve months starting at DateUtils.FinancialYearStart for month 7. Each value
        /// is 99999 times a whole number from 1 to 99, divided by 100, so it lies between 999.99
        /// and 98999.01.
        /// </summary>
        public async Task<object> GetSampleData(string config)
        {
            var rnd = new Random();

            return new MonthlyActualTargetData
            {
                UpdatedOn = DateTime.Now.AddMinutes(-10),
                Rows = Enumerable.Range(0, 12).Select(i => DateUtils.FinancialYearStart(7, DateTime.Today).AddMonths(i)).Select(d => new MonthlyActualTargetRow
                {
                    Month = d,
                    Actual = 99999m * rnd.Next(1, 100) / 100m,
                    Budget = 99999m * rnd.Next(1, 100) / 100m
                }).ToList()
            };
        }
    }

    public class MonthlyActualTargetData : IDashboardData
    {
        public List<MonthlyActualTargetRow> Rows { get; set; }

        public DateTime UpdatedOn { get; set; }
    }

    public class MonthlyActualTargetRow
    {
        public DateTime Month { get; set; }

        public decimal Actual { get; set; }

        public decimal Budget { get; set; }
    }
}
