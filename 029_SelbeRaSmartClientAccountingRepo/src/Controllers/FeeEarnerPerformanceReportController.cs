/*
 * Builds the data for a fee earner performance report from criteria entered in a parameter view.
 * The view is created on first access to ParameterView, PrepareCriteria validates it and stores
 * its criteria, and Execute sends those criteria to the accounting service. Execute then turns
 * per-month targets and work days into per-fee-earner totals, computes each department's share of
 * fees and WIP, and, when details are off, collapses rows. DisplayReport hands the result to the
 * report created in ConstructReport. The fields shared across these calls mean PrepareCriteria
 * must succeed before Execute, and ConstructReport and Execute must both run before DisplayReport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelbeRa.SmartClient.Accounting.Report.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using LANBEREX.Accounting.Interface.DataTypes;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class FeeEarnerPerformanceReportController : LANBEREX.SmartClient.Infrastructure.Library.UI.XtraReportController
    {
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// Execute gets all of its rows from this service; the ServiceDependency attribute has the
        /// CompositeUI container inject it.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        #region Private Member Variables

        private FeeEarnerPerformanceReportParameterView _view = null;
        private FeeEarnerPerformanceReport _report = null;
        /// <summary>
        /// Set only by a successful PrepareCriteria; Execute and DisplayReport dereference it
        /// without a null check.
        /// </summary>
        private FeeEarnerWIPBillingCollectionReportCriteria criteria = null;
        /// <summary>
        /// Filled and reshaped in place by Execute, then passed whole to the report in
        /// DisplayReport.
        /// </summary>
        private FeeEarnerWIPBillingCollectionReportData data = null;

        #endregion Private Member Variables

        #region Public Properties

        public override object ParameterView
        {
            get
            {
                // The view is created once and registered in the work item's SmartParts; until
                // this getter is read, _view stays null and PrepareCriteria returns false.
                if (_view == null)
                {
                    _view = this.WorkItem.SmartParts.AddNew<FeeEarnerPerformanceReportParameterView>();
                }

                return _view;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public override void ConstructReport(ReportContext context)
        {
            // DisplayReport writes to _report, so this must run first; Report returns null until
            // then.
            _report = base.ConstructReport<FeeEarnerPerformanceReport>(this.ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // ValidateChildren runs WinForms validation on the view's child controls; if any
            // fails, the previous criteria are kept and false is returned.
            if (_view != null
                && _view.ValidateChildren())
            {
                criteria = _view.GetCriteria();
                return true;
            }
            else
            {
                return false;
            }
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            data = AccountingService.GetFeeEarnerWIPBillingCollectionReport(criteria);
            data.GroupBy = LANBEREX.Infrastructure.Interface.EnumUtils.GetDisplayName(criteria.Grouping);
            // Groups rows by fee earner and month and takes the Max of the selected value in each
            // group, so a value repeated on every row of a month counts once; the monthly values
            // are then summed per fee earner. Example: rows for fee earner 7 with January targets
            // 100, 100, 100 and a February target of 120 give 100 + 120 = 220. A null target
            // counts as 0.
            Func<Func<FeeEarnerWIPBillingCollectionReportDataRow, decimal>, Dictionary<long, decimal>> query = (sumSelector) =>
            {
                return data.Rows.GroupBy(dp => new { dp.FeeEarnerID, dp.MonthPeriod })
                    .Select(gp => new
                    {
                        gp.Key.FeeEarnerID,
                        Amount = gp.Max(sumSelector),
                    }).GroupBy(dp => dp.FeeEarnerID)
                    .ToDictionary(gp => gp.Key, gp => gp.Sum(d => d.Amount));
            };

            // All eight dictionaries are built before any row is changed, because the write-back
            // below overwrites the same fields that these selectors read.
            var adjustedBilling = query(j => j.FeeEarnerAdjustedBillingTarget.GetValueOrDefault());
            var adjustedChargeable = query(j => j.FeeEarnerAdjustedChargeableTarget.GetValueOrDefault());
            var adjustedCollection = query(j => j.FeeEarnerAdjustedCollectionTarget.GetValueOrDefault());
            var adjustedNonChargeable = query(j => j.FeeEarnerAdjustedNonChargeableTarget.GetValueOrDefault());

            var billingTarget = query(j => j.FeeEarnerBillingTarget.GetValueOrDefault());
            var chargeableTarget = query(j => j.FeeEarnerChargeableTarget.GetValueOrDefault());
            var collectionTarget = query(j => j.FeeEarnerCollectionTarget.GetValueOrDefault());
            var nonChargeableTarget = query(j => j.FeeEarnerNonChargeableTarget.GetValueOrDefault());

            // Uses the same max-then-sum rule for work days; for example, January rows showing 21
            // and February rows showing 20 give 41.
            var numOfWorkDays = data.Rows.GroupBy(dp => new { dp.FeeEarnerID, dp.MonthPeriod })
                .Select(gp => new
                {
                    gp.Key.FeeEarnerID,
                    Days = gp.Max(wd => wd.NumOfWorkDays),
                }).GroupBy(dp => dp.FeeEarnerID)
                .ToDictionary(gp => gp.Key, gp => gp.Sum(d => d.Days));

            // Each row's monthly target and work-day values are replaced by its fee earner's
            // whole-period totals, so afterwards every row of one fee earner carries the same
            // figures. The dictionary keys come from these same rows, so every row finds its fee
            // earner.
            data.Rows.ForEach(r =>
            {
                if (adjustedBilling.ContainsKey(r.FeeEarnerID))
                    r.FeeEarnerAdjustedBillingTarget = adjustedBilling[r.FeeEarnerID];
                if (adjustedChargeable.ContainsKey(r.FeeEarnerID))
                    r.FeeEarnerAdjustedChargeableTarget = adjustedChargeable[r.FeeEarnerID];
                if (adjustedCollection.ContainsKey(r.FeeEarnerID))
                    r.FeeEarnerAdjustedCollectionTarget = adjustedCollection[r.FeeEarnerID];
                if (adjustedNonChargeable.ContainsKey(r.FeeEarnerID))
                    r.FeeEarnerAdjustedNonChargeableTarget = adjustedNonChargeable[r.FeeEarnerID];

                if (billingTarget.ContainsKey(r.FeeEarnerID))
                    r.FeeEarnerBillingTarget = billingTarget[r.FeeEarnerID];
                if (chargeableTarget.ContainsKey(r.FeeEarnerID))
                    r.FeeEarnerChargeableTarget = chargeableTarget[r.FeeEarnerID];
                if (collectionTarget.ContainsKey(r.FeeEarnerID))
                    r.FeeEarnerCollectionTarget = collectionTarget[r.FeeEarnerID];
                if (nonChargeableTarget.ContainsKey(r.FeeEarnerID))
                    r.FeeEarnerNonChargeableTarget = nonChargeableTarget[r.FeeEarnerID];

                if (numOfWorkDays.ContainsKey(r.FeeEarnerID))
                    r.NumOfWorkDays = numOfWorkDays[r.FeeEarnerID];
            });

            // The totals cover every detail row and are taken before any collapsing, so each
            // department's share is measured against the full period.
            var totalFees = data.Rows.Sum(r => r.BilledFees);
            var totalWip = data.Rows.Sum(r => r.ChargeableValue);

            // Department names are trimmed and null becomes an empty string, so "Tax " and "Tax"
            // fall into one group and rows with no department form one group. A share is a
            // fraction and not a percentage: 250 of 1000 in fees gives 0.25. It is null when the
            // total is zero, which avoids dividing by zero.
            data.DepartmentSummaries = data.Rows.GroupBy(dp => dp.FeeEarnerDepartment?.Trim() ?? string.Empty).Select(gp => new FeeEarnerPerformanceReportDepartmentRow()
            {
                DepartmentName = gp.Key,
                PercentFee = totalFees != decimal.Zero ? gp.Sum(r => r.BilledFees) / totalFees : null,
                PercentWIP = totalWip != decimal.Zero ? gp.Sum(r => r.ChargeableValue) / totalWip : null,
            }).ToList();

            // Without details, rows are merged into one per combination of the listed keys.
            // MatterID and ClientID are set to 0, and the amounts are summed. Targets, work days
            // and IntroducerMatters are taken from the group's first row. After the write-back
            // every row of a fee earner holds the same totals, so summing them would multiply them
            // by the number of rows.
            if (!criteria.ShowDetails)
            {
                // The department is trimmed inside the key too, so rows that differ only by
                // spacing merge, matching the grouping used for the department summaries.
                data.Rows = data.Rows.GroupBy(r => new
                {
                    r.MatterCategory,
                    r.MonthPeriod,
                    r.DivisionID,
                    r.FeeEarnerID,
                    r.FeeEarnerNumber,
                    r.FeeEarnerName,
                    r.ActingPersonID,
                    r.ActingPerson,
                    r.ResponsiblePersonID,
                    r.ResponsiblePerson,
                    r.IntroducerID,
                    r.IntroducerName,
                    FeeEarnerDepartment = r.FeeEarnerDepartment?.Trim(),
                    r.FeeEarnerJobTitle
                }).Select(gp => new FeeEarnerWIPBillingCollectionReportDataRow(null, gp.Key.FeeEarnerID, gp.Key.MonthPeriod)
                {
                    MatterCategory = gp.Key.MatterCategory,
                    DivisionID = gp.Key.DivisionID,
                    FeeEarnerNumber = gp.Key.FeeEarnerNumber,
                    FeeEarnerName = gp.Key.FeeEarnerName,
                    ActingPersonID = gp.Key.ActingPersonID,
                    ActingPerson = gp.Key.ActingPerson,
                    ResponsiblePersonID = gp.Key.ResponsiblePersonID,
                    ResponsiblePerson = gp.Key.ResponsiblePerson,
                    IntroducerID = gp.Key.IntroducerID,
                    IntroducerName = gp.Key.IntroducerName,
                    FeeEarnerDepartment = gp.Key.FeeEarnerDepartment?.Trim(),
                    FeeEarnerJobTitle = gp.Key.FeeEarnerJobTitle,

                    MatterID = 0,
                    ClientID = 0,
                    BilledFees = gp.Sum(i => i.BilledFees),
                    BilledDisbursements = gp.Sum(i => i.BilledDisbursements),
                    CollectedFees = gp.Sum(i => i.CollectedFees),
                    CollectedDisbursements = gp.Sum(i => i.CollectedDisbursements),
                    ChargeableHours = gp.Sum(i => i.ChargeableHours),
                    ChargeableValue = gp.Sum(i => i.ChargeableValue),
                    ChargeableUnits = gp.Sum(i => i.ChargeableUnits),
                    NonChargeableHours = gp.Sum(i => i.NonChargeableHours),
                    NonChargeableValue = gp.Sum(i => i.NonChargeableValue),
                    NonChargeableUnits = gp.Sum(i => i.NonChargeableUnits),
                    WrittenOffWIP = gp.Sum(i => i.WrittenOffWIP),
                    WrittenOffFees = gp.Sum(i => i.WrittenOffFees),
                    WrittenOffDisbursements = gp.Sum(i => i.WrittenOffDisbursements),
                    WrittenOffHours = gp.Sum(i => i.WrittenOffHours),
                    WrittenOffUnits = gp.Sum(i => i.WrittenOffUnits),
                    BillableUnits = gp.Sum(i => i.BillableUnits),
                    BillableValue = gp.Sum(i => i.BillableValue),
                    WIPBilled = gp.Sum(i => i.WIPBilled),
                    WIPBilledHours = gp.Sum(i => i.WIPBilledHours),
                    WIPWrittenUp = gp.Sum(i => i.WIPWrittenUp),
                    WIPWrittenDown = gp.Sum(i => i.WIPWrittenDown),
                    CumulativeWIPBalance = gp.Sum(i => i.CumulativeWIPBalance),
                    DebtorBalance = gp.Sum(i => i.DebtorBalance),
                    CurrentDebtorBalance = gp.Sum(i => i.CurrentDebtorBalance),
                    CurrentWIPBalance = gp.Sum(i => i.CurrentWIPBalance),
                    MattersActingOpened = gp.Sum(i => i.MattersActingOpened),
                    MattersActingClosed = gp.Sum(i => i.MattersActingClosed),
                    MattersResponsibleOpened = gp.Sum(i => i.MattersResponsibleOpened),
                    MattersResponsibleClosed = gp.Sum(i => i.MattersResponsibleClosed),
                    IntroducerMatters = gp.Select(i => i.IntroducerMatters).FirstOrDefault(),
                    NumOfWorkDays = gp.Select(i => i.NumOfWorkDays).FirstOrDefault(),
                    FeeEarnerAdjustedBillingTarget = gp.Select(i => i.FeeEarnerAdjustedBillingTarget).FirstOrDefault(),
                    FeeEarnerAdjustedChargeableTarget = gp.Select(i => i.FeeEarnerAdjustedChargeableTarget).FirstOrDefault(),
                    FeeEarnerAdjustedCollectionTarget = gp.Select(i => i.FeeEarnerAdjustedCollectionTarget).FirstOrDefault(),
                    FeeEarnerAdjustedNonChargeableTarget = gp.Select(i => i.FeeEarnerAdjustedNonChargeableTarget).FirstOrDefault(),
                    FeeEarnerBillingTarget = gp.Select(i => i.FeeEarnerBillingTarget).FirstOrDefault(),
                    FeeEarnerChargeableTarget = gp.Select(i => i.FeeEarnerChargeableTarget).FirstOrDefault(),
                    FeeEarnerCollectionTarget = gp.Select(i => i.FeeEarnerCollectionTarget).FirstOrDefault(),
                    FeeEarnerNonChargeableTarget = gp.Select(i => i.FeeEarnerNonChargeableTarget).FirstOrDefault(),
                }).ToList();
            }
        }

        public override object Report
        {
            get { return _report; }
        }

        public override void DisplayReport(ReportContext context)
        {
            // Tells the report whether Execute left detail rows or collapsed them, so the layout
            // can match the shape of the data.
            _report.ShowDetails = criteria.ShowDetails;
            _report.SetData(data);
        }

        #endregion Public Methods        
    }
}
