/*
 * Supplies a dashboard widget with the signed-in employee's actual and target figures for a chosen
 * period. GetData reads the period from the widget's JSON config and turns it into a start and end
 * date. It then fetches that employee's period WBC rows on a thread-pool thread. Finally it sums
 * the billing, chargeable or collection actuals and targets, according to the stat chosen at
 * construction.
 */
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Newtonsoft.Json;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
	public class PeriodActualBudgetWBCDataProvider : IDashboardDataProvider
	{
		/// <summary>
		/// Fixed at construction, this picks which pair of columns GetData sums.
		/// </summary>
		private readonly MonthlyActualTargetDataProvider.Stats _stats;

		[ServiceDependency]
		public IAccountingService AccountingSvc { get; set; }

		[ServiceDependency]
		public IAccountingClientService AccountingClientSvc { get; set; }

		public PeriodActualBudgetWBCDataProvider(MonthlyActualTargetDataProvider.Stats stats)
		{
			_stats = stats;
		}

		public async Task<object> GetData(string config)
		{
			// These defaults stand when config is null, fails to parse or deserialises to null;
			// the default Period is Today, the enum's first member.
			var widgetConfig = new PeriodActualTargetWidgetConfig();
			if (config is not null)
			{
				try
				{
					widgetConfig = JsonConvert.DeserializeObject<PeriodActualTargetWidgetConfig>(config) ?? widgetConfig;
				}
				catch { }
			}

			var (startDate, endDate) = GetStartAndEndPeriods(widgetConfig);

			var me = BDIdentity.GetCurrent().Employee;
			var criteria = new FeeEarnerWIPBillingCollectionReportCriteria()
			{
				Period = new Range<DateTime>(startDate, endDate),
				FeeEarnerID = me.EmployeeID,
			};

			// Task.Run moves the synchronous service call onto a thread-pool thread, so awaiting
			// it does not block the caller.
			var r = await Task.Run(() => AccountingSvc.GetDashboardPeriodWBCData(criteria));
			var result = r.Data;
			// Billing and Chargeable are checked by name; Collection and any other value fall to
			// the last branch.
			if (_stats == MonthlyActualTargetDataProvider.Stats.Billing)
			{
				return new PeriodActualTargetPair
				{
					UpdatedOn = r.UpdatedOn,
					ActualValue = result.Rows.Sum(r => r.BilledFees),
					TargetValue = result.Rows.Sum(r => r.FeeEarnerBillingTarget) ?? 0m,
				};
			}
			else if (_stats == MonthlyActualTargetDataProvider.Stats.Chargeable)
			{
				return new PeriodActualTargetPair
				{
					UpdatedOn = r.UpdatedOn,
					ActualValue = result.Rows.Sum(r => r.ChargeableValue),
					TargetValue = result.Rows.Sum(r => r.FeeEarnerChargeableTarget) ?? 0m,
				};
			}
			else
			{
				return new PeriodActualTargetPair
				{
					UpdatedOn = r.UpdatedOn,
					ActualValue = result.Rows.Sum(r => r.CollectedFees),
					TargetValue = result.Rows.Sum(r => r.FeeEarnerCollectionTarget) ?? 0m,
				};
			}
		}

		public async Task<object> GetSampleData(string config)
		{
			// Fixed preview values of 1500 actual against 2800 target, stamped ten minutes before
			// the call.
			return new PeriodActualTargetPair
			{
				UpdatedOn = DateTime.Now.AddMinutes(-10),
				ActualValue = 1500,
				TargetValue = 2800
			};
		}

		private Tuple<DateTime, DateTime> GetStartAndEndPeriods(PeriodActualTargetWidgetConfig widgetConfig)
		{
			var config = AccountingClientSvc.GetAccountingConfig();
			DateTime startDate;
			DateTime endDate;
			DateTime now = DateTime.Now;
			if (widgetConfig.Period == PeriodActualTargetWidgetConfig.PeriodOption.Today)
			{
				// Today gives a one-day range whose start and end are both midnight of the current
				// date.
				endDate = new DateTime(now.Year, now.Month, now.Day);
				startDate = endDate;
			}
			else if (widgetConfig.Period == PeriodActualTargetWidgetConfig.PeriodOption.Week)
			{
				startDate = now.StartOfWeek();
				endDate = startDate.AddDays(6);
			}
			else if (widgetConfig.Period == PeriodActualTargetWidgetConfig.PeriodOption.Month)
			{
				startDate = new DateTime(now.Year, now.Month, 1);
				// Ends on the month's last day: for April, the first of April plus one month is
				// the first of May, and less a day gives 30 April.
				endDate = startDate.AddMonths(1).AddDays(-1);
			}
			else
			{
				// For the year option, reporting option 0 starts at the financial-year start that
				// DateUtils derives from the configured start month and now, and runs one year
				// less a day. Any other value uses the calendar year.
				if (config.DashboardReportingOption == 0)
				{
					startDate = DateUtils.FinancialYearStart(config.FinancialYearStart.Month, now);
					endDate = startDate.AddYears(1).AddDays(-1);
				}
				else
				{
					startDate = new DateTime(DateTime.Now.Year, 1, 1);
					endDate = new DateTime(DateTime.Now.Year, 12, 31);
				}

			}

			return new Tuple<DateTime, DateTime>(startDate, endDate);
		}
	}

	/// <summary>
	/// Widget settings deserialised from the config string; the provider reads only Period.
	/// </summary>
	public class PeriodActualTargetWidgetConfig
	{
		public PeriodOption Period { get; set; }

		public enum PeriodOption
		{
			Today,
			Week,
			Month,
			Year
		}

		public enum Stats
		{
			Chargeable,
			Billing,
			Collection
		}
	}

	/// <summary>
	/// The result shape that both GetData and GetSampleData return.
	/// </summary>
	public class PeriodActualTargetPair : IDashboardData
	{
		public decimal ActualValue { get; set; }
		public decimal TargetValue { get; set; }
		public DateTime UpdatedOn { get; set; }
	}
}
