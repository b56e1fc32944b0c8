/*
 * Runs the fee earner WIP, billing and collection report and adds calendar figures to it. Criteria
 * come from the lazily created parameter view. Execute wraps the service result, labels the
 * grouping, and then works out workdays completed and workdays in the month from the criteria
 * period and the configured public holidays. DisplayReport copies the display options from the
 * criteria and binds the data. PrepareCriteria must succeed first, since Execute and DisplayReport
 * both dereference criteria.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class FeeEarnerCollectionReportController : XtraReportController
    {
        #region Data Members
        private FeeEarnerCollectionReportParameterView _view;
        private FeeEarnerCollectionReport _report;
        private FeeEarnerCollectionReportCriteria criteria;
        private FeeEarnerCollectionReport.FeeEarnerCollectionReportData data;
        #endregion

        #region Properties

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public override object ParameterView
        {
            get
            {
                if (null == _view)
                {
                    _view = WorkItem.SmartParts.AddNew<FeeEarnerCollectionReportParameterView>();
                }
                return _view;
            }
        }
        #endregion

        #region Methods
        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<FeeEarnerCollectionReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            if (null != _view && _view.ValidateChildren())
            {
                criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // The service result is wrapped in the report's own data type, which also carries the
            // grouping label and workday counts set below.
            data = new FeeEarnerCollectionReport.FeeEarnerCollectionReportData(AccountingService.GetFeeEarnerWIPBillingCollectionReport(criteria));
            // Stores the display text of the chosen grouping enum value, which EnumUtils supplies.
            data.GroupBy = EnumUtils.GetDisplayName<WIPBillingCollectionGrouping>(criteria.Grouping);

            // Cancellation is checked only here; if a cancel was requested, data keeps the service
            // result but its workday counts stay unset.
            if (cancellationToken.IsCancellationRequested)
                return;

            // Figure out calendar data

            // Calendar data
            DateTime firstDayFrom = criteria.Period.Min;
            // The end of the selected period; together with Min it marks the span counted as
            // workdays already completed.
            DateTime lastDayFrom = criteria.Period.Max;
            // The last calendar day of the month containing Max; for example, a Max on the 14th of
            // a 30-day month gives the 30th of that month.
            DateTime lastDayThisMonth = new DateTime(lastDayFrom.Year, lastDayFrom.Month, DateTime.DaysInMonth(lastDayFrom.Year, lastDayFrom.Month));

            // Only the holiday dates are kept, as the array that the DateUtils counts below
            // compare against.
            DateTime[] publicHolidays =
                AccountingService.GetPublicHolidayConfig().HolidayList.Select(hi => hi.HolidayDate).ToArray();

            int numberOfPublicHolidaysToDate = DateUtils.PublicHolidaysInPeriod(
                firstDayFrom,
                lastDayFrom,
                publicHolidays);

            // Holidays are counted from the period start to the end of the month, matching the
            // span of WorkdaysThisMonth below.
            int numberOfPublicHolidaysThisMonth = DateUtils.PublicHolidaysInPeriod(
                firstDayFrom,
                lastDayThisMonth,
                publicHolidays);

            // Business days as DateUtils counts them from Min to Max, less the holidays in that
            // same span; for example, 20 business days with 2 holidays give 18.
            data.WorkdaysCompleted = DateUtils.BusinessDaysInPeriod(
                firstDayFrom,
                lastDayFrom) - numberOfPublicHolidaysToDate;

            // This span starts at the period start, not the first of the month, and runs to the
            // end of Max's month.
            data.WorkdaysThisMonth = DateUtils.BusinessDaysInPeriod(
                firstDayFrom,
                lastDayThisMonth) - numberOfPublicHolidaysThisMonth;
        }

        public override object Report
        {
            get { return _report; }
        }

        public override void DisplayReport(ReportContext context)
        {
            // The display options are set before SetData so they are in place when the report
            // receives its data.
            _report.ShowDetails = criteria.ShowDetails;
            _report.GroupBy = criteria.DisplayGroupBy;
            _report.SetData(data);
        }

        #endregion
    }
}
