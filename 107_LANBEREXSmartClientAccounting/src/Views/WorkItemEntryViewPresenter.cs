/*
 * Fills a month calendar of time-entry totals and targets for one employee, then sums them into
 * day, week and month figures for the view. PopulateCalendarInfo records the chosen date, employee
 * and budget flag and passes a CalendarAsyncLoadArgs to ExecuteAsync. RunPopulateCalendarInfo
 * fetches the month's entry summary, holidays and employee targets, plus fee-earner budgets in
 * budget mode. It writes one CalendarDayInfo per day into a per-employee CalendarInfo cached in
 * calendarInfoMap. CompletePopulateCalendarInfo then builds a FeeTargetSummary from that cache
 * through GetChartSummary and hands both to the view. A committed-entries event repeats the last
 * request with reload set, and a separate async pair loads a matter summary for the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The useBudget flag picks one of two ways to work out targets: unit targets from the employee
    /// record, or amount targets from fee-earner budgets spread over business days.
    /// </summary>
    public class WorkItemEntryViewPresenter : BaseAccountingPresenter<IWorkItemEntryView>
    {
        /// <summary>
        /// Key passed to ExecuteAsync for the matter summary load; the calendar load uses its own
        /// key below.
        /// </summary>
        private const string LoadMatterSummaryTaskID = "WorkItemEntryViewPresenter.LoadMatterSummaryTaskID";

        #region Properties & Fields

        /// <summary>
        /// Asks the accounting service for the config on each read.
        /// </summary>
        public bool EnableScheduleView => this.AccountingService
                                              .GetAccountingConfig()
                                              .EnableTimesheetsScheduleView;
        /// <summary>
        /// Last date passed to PopulateCalendarInfo; the commit event handler reuses it together
        /// with visibleEmployeeId and _useBudget.
        /// </summary>
        private DateTime _selectedDate = DateTime.Today;

        private ManualResetEvent _loadedEvent = new ManualResetEvent(false);

        private IList<FormattedEmployee> _allEmployees = null;
        private bool _useBudget = false;
        private bool _canManageOthersEntries = false;
        #endregion

        public WorkItemEntryViewPresenter()
        {
            // The permission is checked once at construction, so CanManageOthersEntries keeps that
            // answer for the presenter's lifetime.
            _canManageOthersEntries = new WorkItemEntryPermission() {ManageOthersEntries = true}.IsGranted();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        private const string LoadCalendarInfoTaskID = "WorkItemEntryViewPresenter.LoadCalendarInfoTaskID";

        public bool CanManageOthersEntries => _canManageOthersEntries;

        public override void OnCloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Re-runs the last calendar request with reload set, so the totals include the entries
        /// just committed.
        /// </summary>
        [EventSubscription("Accounting.WorkItemEntriesCommitted")]
        public void OnWorkItemEntriesCommitted(object sender, ChangesCommittedEventArgs e)
        {
            PopulateCalendarInfo(_selectedDate, visibleEmployeeId, _useBudget, true);
        }

        /// <summary>
        /// Employee whose calendar was last requested; set by PopulateCalendarInfo and again by the
        /// run step.
        /// </summary>
        private long visibleEmployeeId;

        /// <summary>
        /// Overload that requests the calendar without reload.
        /// </summary>
        public void PopulateCalendarInfo(DateTime selectedDate, long employeeId, bool useBudget)
        {           
            PopulateCalendarInfo(selectedDate, employeeId, useBudget, false);
        }

        public void PopulateCalendarInfo(DateTime selectedDate, long employeeId, bool useBudget, bool reload)
        {
            // State is stored before the zero check, so even a request that is skipped becomes the
            // one a later commit event replays.
            this._useBudget = useBudget;
            this._selectedDate = selectedDate;
            visibleEmployeeId = employeeId;

            // An employee id of 0 loads nothing and leaves the view as it is.
            if (employeeId == 0)
            {
                return;
            }
            // Loading always covers the whole month of the selected date, e.g. 17 March gives a
            // start of 1 March at midnight local time.
            DateTime startDate = new DateTime(selectedDate.Date.Year, selectedDate.Date.Month, 1, 0, 0, 0, DateTimeKind.Local);

            CalendarAsyncLoadArgs asyncArgs = new CalendarAsyncLoadArgs()
            {
                SelectedDate = selectedDate,
                MonthStartDate = startDate,
                EmployeeID = employeeId,
                UseBudget = _useBudget,
                Reload = reload
            };

            // The run callback does the service calls and fills the cache, and the complete
            // callback hands the results to the view; the args object carries data between them.
            ExecuteAsync(LoadCalendarInfoTaskID, RunPopulateCalendarInfo, CompletePopulateCalendarInfo, asyncArgs);
        }

        /// <summary>
        /// Carries the request into the run step and the filled CalendarInfo out to the complete
        /// step.
        /// </summary>
        private class CalendarAsyncLoadArgs : ExecutionState
        {
            public DateTime SelectedDate { get; set; }
            public DateTime MonthStartDate { get; set; }
            public long EmployeeID { get; set;}
            public bool Reload { get; set; }
            public CalendarInfo CalendarInfo { get; set; }
            public bool UseBudget { get; set; }
        }

        private void RunPopulateCalendarInfo(ExecutionState args)
        {
            CalendarAsyncLoadArgs asyncArgs = (CalendarAsyncLoadArgs)args;
            long employeeId = asyncArgs.EmployeeID;
            DateTime startDate = asyncArgs.MonthStartDate;
            // Last day of the month: for a 1 March start, 1 April minus one day gives 31 March.
            DateTime endDate = startDate.AddMonths(1).AddDays(-1);
            bool reload = asyncArgs.Reload;
            bool isBudget = asyncArgs.UseBudget;

            AccountingConfig config = AccountingService.GetAccountingConfig();

            if (employeeId == 0)
            {
                return;
            }

            CalendarInfo calendarInfo;
            // One CalendarInfo is kept per employee and reused, so days written for earlier months
            // stay in it and days in this range are overwritten.
            if (calendarInfoMap.ContainsKey(employeeId))
            {
                calendarInfo = calendarInfoMap[employeeId];
            }
            else
            {
                calendarInfoMap[employeeId] = calendarInfo = new CalendarInfo();
            }
            asyncArgs.CalendarInfo = calendarInfo;

            this.visibleEmployeeId = employeeId;

            // Entry totals are requested for the month only; any day missing from DayData is
            // treated as zeros below.
            WorkItemEntryCalendarData data = AccountingService.GetFeeWorkItemCalendarSummary(employeeId, startDate, endDate);
            FormattedEmployee employee = ModuleServices.GetEmployeeByID(employeeId);

            DateTime[] publicHolidays = new DateTime[0];
            // Holidays are limited to this month, so margin days outside it are never flagged as
            // holidays.
            publicHolidays = AccountingService.GetPublicHolidayConfig().HolidayList.Where(h => h.HolidayDate >= startDate.Date && h.HolidayDate <= endDate.Date).
                                               Select(h => h.HolidayDate).ToArray();
            
            // Total of the per-weekday targets, ignoring unset days; a value above zero selects
            // the per-weekday branches below.
            int dailyTargetUnits = employee.ByDayTargetUnits.ToDictionary().
                                                             Where(day => day.Value != null).
                                                             Sum(day => (int) day.Value);
            
            // Holds the per-day unit target and the daily amount targets for this month and for
            // the months before and after, which only the margin days use.
            decimal? dailyChargeableAmountTarget;
            decimal? billingMonthAmountTarget;
            decimal? billingMonthAmountTargetBeforeLeave;
            decimal? billingMonthAmountTargetAfterLeave;

            // Unit mode: the per-day unit target comes from the weekly figure if set, else the
            // average of the set weekdays (Mon–Fri at 6 units each gives 6), else the daily
            // figure; all three amount targets are the employee's daily target amount.
            if (!isBudget)
            {
                if (employee.WeeklyTargetUnits != null)
                {
                    dailyChargeableAmountTarget = employee.WeeklyTargetUnits / 5;
                }
                else if (dailyTargetUnits > 0)
                {
                    Dictionary<DayOfWeek, int?> dailyMap = employee.ByDayTargetUnits.ToDictionary();
                    dailyChargeableAmountTarget = Convert.ToDecimal(dailyMap.Where(day => day.Value != null).
                                                                   Average(day => (int) day.Value));
                }
                else
                {
                    // Dividing by 1 leaves the value unchanged; a null daily target gives a null
                    // result, which later counts as a met target.
                    dailyChargeableAmountTarget = ((decimal?) employee.DailyTargetUnits) / 1;
                }

                billingMonthAmountTarget = employee.DailyTargetAmount;
                billingMonthAmountTargetBeforeLeave = employee.DailyTargetAmount;
                billingMonthAmountTargetAfterLeave = employee.DailyTargetAmount;
            }
            else
            {
                // Business days in the month, less public holidays when the config adjusts for
                // them.
                var thisMonthBusinessDays = BusinessDaysInMonth(startDate.Year, startDate.Month, config);

                if (employee.WeeklyTargetUnits != null)
                {
                    // In budget mode the weekly figure is also divided by 5 working days to give
                    // the daily unit target, as in the other branch.
                    dailyChargeableAmountTarget = (decimal) employee.WeeklyTargetUnits / 5;
                }
                else if (dailyTargetUnits > 0)
                {
                    // Sums each calendar day's weekday target over the month and spreads the total
                    // over business days. Both operands are ints, so the quotient truncates: 130
                    // units over 22 business days gives 5, not 5.9.
                    Dictionary<DayOfWeek, int?> dailyMap = employee.ByDayTargetUnits.ToDictionary();
                    int target = 0;
                    for (DateTime date = startDate; date < startDate.AddMonths(1); date = date.AddDays(1))
                    {
                        target +=  dailyMap[date.DayOfWeek] ?? 0;
                    }
                    dailyChargeableAmountTarget = target / thisMonthBusinessDays;
                }
                else
                {
                    dailyChargeableAmountTarget = employee.DailyTargetUnits;
                }

                // The before-month count takes its month number from one month back but its year
                // from startDate; the after-month count takes both from the day after endDate.
                var beforeMonthBusinessDays = BusinessDaysInMonth(startDate.Year, (startDate.AddMonths(-1)).Month, config);
                var afterMonthBusinessDays = BusinessDaysInMonth((endDate.AddDays(1)).Year, (endDate.AddDays(1)).Month, config);

                // Chargeable-target budgets for this month and the calendar months either side,
                // with the preset-leave setting passed through to the service lookup.
                var thisMonthBudgets = this.AccountingService.FindFeeEarnerBudgets(employeeId, new Range<DateTime>(startDate, endDate), FeeEarnerBudgetType.ChargeableTarget, config.AdjustBudgetsByPresetLeave);
                var beforeMonthBudgets = this.AccountingService.FindFeeEarnerBudgets(employeeId, new Range<DateTime>(startDate.AddMonths(-1), startDate.AddDays(-1)), FeeEarnerBudgetType.ChargeableTarget, config.AdjustBudgetsByPresetLeave);
                var afterMonthBudgets = this.AccountingService.FindFeeEarnerBudgets(employeeId, new Range<DateTime>(endDate.AddDays(1), endDate.AddDays(1).AddMonths(1).AddDays(-1)), FeeEarnerBudgetType.ChargeableTarget, config.AdjustBudgetsByPresetLeave);
                
                // The daily amount target is the month's budget total over its business days, with
                // null budgets as 0: 22,000 over 22 days gives 1,000 per day.
                billingMonthAmountTarget = thisMonthBudgets.Sum(b => b.Budget ?? 0) / thisMonthBusinessDays;
                billingMonthAmountTargetBeforeLeave = beforeMonthBudgets.Sum(b => b.Budget ?? 0) / beforeMonthBusinessDays;
                billingMonthAmountTargetAfterLeave = afterMonthBudgets.Sum(b => b.Budget ?? 0) / afterMonthBusinessDays;
            }

            // Walks from 7 days before the month to 7 days after it, so the partial weeks shown
            // around the month also get day info; for March that is 22 February to 7 April.
            for (DateTime date = startDate.AddDays(-7); date <= endDate.AddDays(7); date = date.AddDays(1))
            {
                // Days with no entry data count as zero units and zero amount.
                int chargeableUnits = data.DayData.ContainsKey(date) ? data.DayData[date].TimedChargeableUnits : 0;
                decimal chargeableAmount = data.DayData.ContainsKey(date) ? data.DayData[date].ChargeableAmount : 0;
                int nonChargeableUnits = data.DayData.ContainsKey(date) ? data.DayData[date].TimedNonChargeableUnits : 0;
                decimal nonChargeableAmount = data.DayData.ContainsKey(date) ? data.DayData[date].NonChargeableAmount : 0;

                decimal billableMinimum = (decimal) AccountingConfig.BillingStandardThreshold;
                // Only in budget mode: weekends always count as holidays, and so do this month's
                // public holidays when the config adjusts for them; such days meet both targets
                // and get a 0 amount target.
                bool isPublicHoliday = isBudget && ((!DateUtils.IsWeekday(date)) || (config.AdjustBudgetsForPublicHoliday && publicHolidays.Contains(date)));
                // The unit target is met when chargeable units reach the threshold times the daily
                // unit target; with a threshold of 0.8 and a target of 6, 5 units meets it and 4
                // does not. No target counts as met.
                bool metBillableUnitTarget = (dailyChargeableAmountTarget.HasValue ? chargeableUnits >= billableMinimum * dailyChargeableAmountTarget.Value : true) | isPublicHoliday;
                // Compares the day's chargeable amount with this month's daily amount target even
                // on margin days; the before/after targets below only feed the stored target.
                bool metDailyChargeableTarget = (billingMonthAmountTarget.HasValue ? chargeableAmount >= billingMonthAmountTarget.Value : true) | isPublicHoliday;
                // Margin days before the month take the previous month's daily target, and days
                // after it take the next month's.
                decimal? amountTarget = billingMonthAmountTarget;
                if (date < startDate)
                {
                    amountTarget = billingMonthAmountTargetBeforeLeave;
                }
                else if (date > endDate)
                {
                    amountTarget = billingMonthAmountTargetAfterLeave;
                }

                // Per-day leave scaling applies only when leave adjustment is on and preset leave
                // is off; with preset leave the flag goes to FindFeeEarnerBudgets instead. Days
                // without entry data and null targets are left unchanged.
                if (config.AdjustBudgetsForLeave && !config.AdjustBudgetsByPresetLeave)
                {
                    if (data.DayData.ContainsKey(date))
                    {
                        amountTarget = amountTarget*data.DayData[date].LeaveMultiplier;
                    }
                }
                // BillingAmountTarget is not set here, so GetChartSummary reads it as 0 for these
                // days; holidays store a target of 0.
                calendarInfo.SetDayInfo(date, new CalendarDayInfo()
                                                {
                                                    HasEntries = data.DayData.ContainsKey(date),
                                                    MetBillingTarget = metBillableUnitTarget && metDailyChargeableTarget,
                                                    ChargeableUnits = chargeableUnits,
                                                    ChargeableAmount = chargeableAmount,
                                                    ChargeableAmountTarget = (isPublicHoliday) ? 0 : amountTarget,
                                                    NonChargeableUnits = nonChargeableUnits,
                                                    NonChargeableAmount = nonChargeableAmount
                }
                );
            }
        }

        /// <summary>
        /// Subtracts DateUtils' count of the month's listed holidays from its business-day count,
        /// and lists holidays only when AdjustBudgetsForPublicHoliday is on; e.g. 23 business days
        /// with one holiday gives 22.
        /// </summary>
        private int BusinessDaysInMonth(int year, int month, AccountingConfig config)
        {
            DateTime startDate = new DateTime(year, month, 1);
            DateTime endDate = new DateTime(year, month, 1).AddMonths(1).AddDays(-1);

            DateTime[] publicHolidays = new DateTime[0];

            if (config.AdjustBudgetsForPublicHoliday)
            {
                publicHolidays = AccountingService.GetPublicHolidayConfig().HolidayList.Where(h => h.HolidayDate >= startDate.Date && h.HolidayDate <= endDate.Date).
                                                   Select(h => h.HolidayDate).ToArray();
            }
            return DateUtils.BusinessDaysInPeriod(startDate, endDate) - DateUtils.PublicHolidaysInPeriod(startDate, endDate, publicHolidays);
        }
        /// <summary>
        /// Builds the summary from the filled cache, then passes the calendar and the summary to
        /// the view unless the view control has been disposed.
        /// </summary>
        private void CompletePopulateCalendarInfo(ExecutionState args)
        {
            CalendarAsyncLoadArgs asyncArgs = (CalendarAsyncLoadArgs)args;
            // The summary is built before the disposed check, so its work is done even when the
            // result is dropped.
            FeeTargetSummary feeSummary = GetChartSummary(asyncArgs.SelectedDate, asyncArgs.EmployeeID, asyncArgs.CalendarInfo, asyncArgs.UseBudget);

            // Tab may have been disposed
            if (((Control) View).IsDisposed)
            {
                return;
            }

            View.OnUpdateData(asyncArgs.CalendarInfo, feeSummary);
        }

        /// <summary>
        /// Totals the cached day info into day, week and month figures around targetDate and fills
        /// the matching targets. In budget mode the targets are summed from day info; otherwise
        /// they come from the employee's unit targets converted to hours.
        /// </summary>
        private FeeTargetSummary GetChartSummary(DateTime targetDate, long employeeId, CalendarInfo calendarInfo, bool useBudget)
        {
            // Counts weekdays only, with holidays not removed; used to scale the non-budget
            // weekly-to-monthly targets.
            int business_days_in_month = 0;
            int business_days_in_week = 5;
            // First day of the target month.
            DateTime dtMaxDay = DateUtils.GetFirstDayOfMonth(targetDate);

            for (DateTime i = dtMaxDay; i < dtMaxDay.AddMonths(1); i = i.AddDays(1))
                if (DateUtils.IsWeekday(i)) business_days_in_month++;

            FeeTargetSummary summary = new FeeTargetSummary();
            FormattedEmployee employee = ModuleServices.GetEmployeeByID(employeeId);

            decimal dayToDate = 0;
            decimal weekToDate = 0;
            decimal monthToDate = 0;
            decimal dayToDateNonChargeable = 0;
            decimal weekToDateNonChargeable = 0;
            decimal monthToDateNonChargeable = 0;

            decimal dayTarget = 0;
            decimal weekTarget = 0;
            decimal monthTarget = 0;
            decimal dayNonChargeableTarget = 0;
            decimal weekNonChargeableTarget = 0;
            decimal monthNonChargeableTarget = 0;
            
            // Runs from the start of the week holding the 1st to one week past the start of the
            // week holding next month's 1st. GetDayInfo throws on any date the run step did not
            // write, and that step fills seven days either side of the month.
            for (DateTime date = DateUtils.StartOfWeek(dtMaxDay); date < DateUtils.StartOfWeek(dtMaxDay.AddMonths(1)).AddDays(7); date = date.AddDays(1))
            {
                CalendarDayInfo dayInfo = calendarInfo.GetDayInfo(date);

                // Converts units to hours: with a MinutesPerUnit of 6, 10 units gives 1 hour.
                decimal chargeable = (dayInfo.ChargeableUnits * AccountingConfig.MinutesPerUnit) / 60M;
                decimal nonChargeable = (dayInfo.NonChargeableUnits * AccountingConfig.MinutesPerUnit) / 60M;
                // Budget mode sums amounts instead of hours.
                if (useBudget) 
                { 
                    chargeable = dayInfo.ChargeableAmount;
                    nonChargeable = dayInfo.NonChargeableAmount;
                }
                decimal feeTarget = (dayInfo.ChargeableAmountTarget ?? 0);
                decimal billingTarget = (dayInfo.BillingAmountTarget ?? 0);
                // Week totals cover the week containing targetDate, which can reach into the
                // margin days of the adjoining month.
                DateTime weekStartDate = DateUtils.StartOfWeek(targetDate);

                // Day totals match only the date part of targetDate.
                if (date == targetDate.Date)
                {
                    dayToDate += chargeable;
                    dayToDateNonChargeable += nonChargeable;
                    dayTarget += feeTarget;
                    dayNonChargeableTarget += billingTarget;
                }
                if (date >= weekStartDate && date < weekStartDate.AddDays(7))
                {
                    weekToDate += chargeable;
                    weekToDateNonChargeable += nonChargeable;
                    weekTarget += feeTarget;
                    weekNonChargeableTarget += billingTarget;
                }
                // Month totals take only days of the target month, so margin days count toward
                // week totals but not toward the month.
                if (date.Month == targetDate.Month && date.Year == targetDate.Year)
                {
                    monthToDate += chargeable;
                    monthToDateNonChargeable += nonChargeable;
                    monthTarget += feeTarget;
                    monthNonChargeableTarget += billingTarget;
                }
            }
            summary.MonthToDateChargeable = monthToDate;
            summary.WeekToDateChargeable = weekToDate;
            summary.DayToDateChargeable = dayToDate;
            summary.MonthToDateNonChargeable = monthToDateNonChargeable;
            summary.WeekToDateNonChargeable = weekToDateNonChargeable;
            summary.DayToDateNonChargeable = dayToDateNonChargeable;

            // Budget targets are the summed per-day amount targets; the non-chargeable targets
            // come from BillingAmountTarget.
            if (useBudget)
            {
                summary.DailyChargeableTarget = dayTarget;
                summary.WeeklyChargeableTarget = weekTarget;
                summary.MonthlyChargeableTarget = monthTarget;
                
                summary.DailyNonChargeableTarget = dayNonChargeableTarget;
                summary.WeeklyNonChargeableTarget = weekNonChargeableTarget;
                summary.MonthlyNonChargeableTarget = monthNonChargeableTarget;
            }
            else
            {
                //get targets
                int weekTargetUnits = employee.ByDayTargetUnits.ToDictionary().
                                                                Where(day => day.Value != null).
                                                                Sum(day => (int) day.Value);
                // The order here is daily, then weekly, then per-weekday, unlike the run step,
                // which checks weekly first. With none of them set, the chargeable targets are not
                // assigned.
                if (employee.DailyTargetUnits != null)
                {
                    // E.g. 30 units a day at 6 minutes a unit is 3 hours, 15 hours a week, and 3
                    // times the month's weekdays for the month.
                    summary.DailyChargeableTarget = (((decimal) employee.DailyTargetUnits) * AccountingConfig.MinutesPerUnit) / 60;
                    summary.WeeklyChargeableTarget = summary.DailyChargeableTarget * business_days_in_week;
                    summary.MonthlyChargeableTarget = summary.DailyChargeableTarget * business_days_in_month;
                }
                else if (employee.WeeklyTargetUnits != null)
                {
                    summary.WeeklyChargeableTarget = (((decimal) employee.WeeklyTargetUnits) * AccountingConfig.MinutesPerUnit) / 60;
                    // Weekly hours are spread over 5 days, then scaled by the month's weekdays.
                    summary.DailyChargeableTarget = summary.WeeklyChargeableTarget / business_days_in_week;
                    summary.MonthlyChargeableTarget = summary.DailyChargeableTarget * business_days_in_month;
                }
                else if (weekTargetUnits > 0)
                {
                    Dictionary<DayOfWeek, int?> weekMap = employee.ByDayTargetUnits.ToDictionary();
                    
                    // The daily target is for targetDate's weekday; the monthly target adds each
                    // day's weekday units across the month, so a month with five Mondays counts
                    // Monday five times.
                    summary.DailyChargeableTarget = ((decimal)(weekMap[targetDate.DayOfWeek] ?? 0)) * AccountingConfig.MinutesPerUnit / 60;
                    summary.WeeklyChargeableTarget = ((decimal) weekTargetUnits) * AccountingConfig.MinutesPerUnit / 60;
                    int monthTargetUnits = 0;
                    for (DateTime date = dtMaxDay; date < dtMaxDay.AddMonths(1); date = date.AddDays(1))
                    {
                        if (weekMap[date.DayOfWeek] != null)
                        {
                            monthTargetUnits += (int) weekMap[date.DayOfWeek];
                        }
                    }
                    summary.MonthlyChargeableTarget = monthTargetUnits *AccountingConfig.MinutesPerUnit / 60;
                }

                //get non-chargeable
                int weekNonChargeableTargetUnits = employee.ByDayNonChargeableTargetUnits.ToDictionary().
                                                                                           Where(day => day.Value != null).
                                                                                           Sum(day => (int) day.Value);
                // Non-chargeable targets use the same order, read from the non-chargeable fields.
                if (employee.DailyNonChargeableTargetUnits != null)
                {
                    summary.DailyNonChargeableTarget = (((decimal) employee.DailyNonChargeableTargetUnits) * AccountingConfig.MinutesPerUnit) / 60;
                    summary.WeeklyNonChargeableTarget = summary.DailyNonChargeableTarget * business_days_in_week;
                    summary.MonthlyNonChargeableTarget = summary.DailyNonChargeableTarget * business_days_in_month;
                }
                else if (employee.WeeklyNonChargeableTargetUnits != null)
                {
                    summary.WeeklyNonChargeableTarget = (((decimal) employee.WeeklyNonChargeableTargetUnits) * AccountingConfig.MinutesPerUnit) / 60;
                    summary.DailyNonChargeableTarget = summary.WeeklyNonChargeableTarget / business_days_in_week;
                    summary.MonthlyNonChargeableTarget = summary.DailyNonChargeableTarget * business_days_in_month;
                }
                else if (weekNonChargeableTargetUnits > 0)
                {
                    Dictionary<DayOfWeek, int?> weekMap = employee.ByDayNonChargeableTargetUnits.ToDictionary();

                    summary.DailyNonChargeableTarget = ((decimal)(weekMap[targetDate.DayOfWeek] ?? 0)) * AccountingConfig.MinutesPerUnit / 60;
                    summary.WeeklyNonChargeableTarget = ((decimal) weekNonChargeableTargetUnits) * AccountingConfig.MinutesPerUnit / 60;
                    int monthTargetUnits = 0;
                    for (DateTime date = dtMaxDay; date < dtMaxDay.AddMonths(1); date = date.AddDays(1))
                    {
                        if (weekMap[date.DayOfWeek] != null)
                        {
                            monthTargetUnits += (int) weekMap[date.DayOfWeek];
                        }
                    }
                    summary.MonthlyNonChargeableTarget = monthTargetUnits *AccountingConfig.MinutesPerUnit / 60;
                }
            }

            return summary;
        }
        
        /// <summary>
        /// Per-employee cache written by the run step and read through the args by GetChartSummary;
        /// nothing in this class removes its entries.
        /// </summary>
        private Dictionary<long, CalendarInfo> calendarInfoMap = new Dictionary<long, CalendarInfo>();

        /// <summary>
        /// Day info keyed by date, holding the dates written by the run step.
        /// </summary>
        public class CalendarInfo : Dictionary<DateTime, CalendarDayInfo>
        {
            public bool HasDayInfo(DateTime date)
            {
                return this.ContainsKey(date);
            }

            /// <summary>
            /// Plain indexer lookup, so a missing date throws KeyNotFoundException rather than
            /// returning null.
            /// </summary>
            public CalendarDayInfo GetDayInfo(DateTime date)
            {
                return this[date];
            }

            /// <summary>
            /// Replaces any existing info for that date.
            /// </summary>
            public void SetDayInfo(DateTime date, CalendarDayInfo dayInfo)
            {
                this[date] = dayInfo;
            }

            public void PurgeDayInfo(DateTime date)
            {
                this.Remove(date);
            }

            public void Purge()
            {
                this.Clear();
            }
        }

        /// <summary>
        /// Holds one day's totals and targets; the total properties are computed from the
        /// chargeable and non-chargeable parts.
        /// </summary>
        public class CalendarDayInfo
        {
            public bool MetBillingTarget { get; set; } 
            public bool HasEntries { get; set; }
            public int NonChargeableUnits { get; set; }
            public decimal NonChargeableAmount { get; set; }
            public int ChargeableUnits { get; set; }
            public decimal ChargeableAmount { get; set; }
            public int TotalUnits { get { return this.ChargeableUnits + this.NonChargeableUnits; } }
            public decimal TotalAmount { get { return this.ChargeableAmount + this.NonChargeableAmount; } }
            public decimal? ChargeableAmountTarget { get; set; }
            public decimal? BillingAmountTarget { get; set; }
        }

        #region LoadSummarisedMatter
        /// <summary>
        /// Loads a matter summary through ExecuteAsync and hands it to the view's UpdateData when
        /// done.
        /// </summary>
        public void LoadMatterSummary(long matterId)
        {
            LoadMatterSummaryArgs asyncArgs = new LoadMatterSummaryArgs 
                                                  {
                                                      MatterID = matterId
                                                  };
            ExecuteAsync(LoadMatterSummaryTaskID, RunLoadMatterSummary, CompleteLoadMatterSummary, asyncArgs);
        }
        
        private class LoadMatterSummaryArgs : ExecutionState
        {
            public long MatterID { get; set; }
            public SummarisedFormattedMatter SummarisedMatter { get; set; }
        }

        private void RunLoadMatterSummary(ExecutionState args)
        {
            LoadMatterSummaryArgs asyncArgs = (LoadMatterSummaryArgs)args;
            // The matter is looked up by id, then summarised; the result goes back on the args
            // object for the complete step.
            SummarisedFormattedMatter summarisedMatter = GetMatterSummary(GetMatterByID(asyncArgs.MatterID));
            asyncArgs.SummarisedMatter = summarisedMatter;
        }

        private void CompleteLoadMatterSummary(ExecutionState args)
        {
            // Hands the summary stored by the run step to the view.
            View.UpdateData(((LoadMatterSummaryArgs)args).SummarisedMatter);
        }
        #endregion
    }
}
