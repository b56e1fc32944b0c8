/*
 * Produces a listing of matters with a credit office balance, with fees and activity figures for
 * each matter. ParameterView lazily builds a parameter view preset to the HasCreditOfficeBalance
 * characteristic, and PrepareCriteria validates that view and stores its criteria. Execute loads
 * the last office ledger dates, the last work item dates, aged WIP data and the matters summary.
 * DisplayReport merges them by MatterID into rows. The calls must run in order: ParameterView,
 * then PrepareCriteria, then Execute, with ConstructReport also done before DisplayReport, since
 * each step uses fields set earlier.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using CMS.Business.Util;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Accounting.Ireland.Client.Views;
using IxmeVex.Accounting.Ireland.Interface.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class OutsourceCreditBalancesOnOfficeReportController : XtraReportController
    {
        /// <summary>
        /// Null until ParameterView is first read; PrepareCriteria uses it without a null check.
        /// </summary>
        private MattersReportParameterView _view;
        private OutsourceMatterListingReport _report;
        /// <summary>
        /// Filled by Execute; DisplayReport reads it for both the header filters and the rows.
        /// </summary>
        private MattersSummaryReportData reportData;
        /// <summary>
        /// Stored by PrepareCriteria and required by both Execute and DisplayReport.
        /// </summary>
        private IrishMattersReportCriteria criteria;

        /// <summary>
        /// MatterID-keyed data from Execute. A missing key yields a null date in the row, and a
        /// matter with no aged WIP rows yields zero unbilled fees.
        /// </summary>
        private AgedWIPReportData agedWIPData;
        private Dictionary<long, DateTime?> lastOfficeLedgerEntries;
        private Dictionary<long, DateTime> lastMatterWorkItemDates;

        public override object ParameterView
        {
            get
            {
                // Created a single time, so the user's entries survive repeated reads.
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<MattersReportParameterView>();
                    // Preselects the credit office balance characteristic, and the next line hides
                    // the balance filters this report does not use.
                    _view.SetCharacteristics(MatterCharacteristics.HasCreditOfficeBalance, true);
                    _view.CalculatedOutlayBalanceVisible = _view.ClientBalanceVisible = _view.DebtorBalanceVisible = _view.DisbursementBalanceVisible = _view.InactiveSinceVisible = _view.MatterCreditsBalanceVisible = _view.WIPBalanceVisible = _view.ResponsiblePersonVisible = false;
                }
                return _view;
            }
        }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }

        [ServiceDependency]

        public IAccountingService AccountingService { get; set; }

        public override void ConstructReport(ReportContext context)
        {
            // Created from the configured report name; it must exist before DisplayReport calls
            // SetData.
            _report = ConstructReport<OutsourceMatterListingReport>(this.ReportInfo.ReportName);
        }

        public override void DisplayReport(ReportContext context)
        {
            var uiMatterBillingReportData = new UIMatterBillingReportData();
            uiMatterBillingReportData.ReportData = reportData;
            // Each summary is translated in turn, so row order follows reportData.Matters.
            uiMatterBillingReportData.MatterSummaries = reportData.Matters.Select(sm =>
            {
                var translated = EntityTranslatorService.Translate<UIMatterAccountSummary>(sm);
                return translated;
            }).ToList();

            var listingData = new OutsourceMatterListingReportData();
            listingData.ReportTitle = "Office Credit Balances Report";
            // The header shows ActivityPeriodEnd, whereas the aged WIP figures are computed as at
            // OpenPeriodEnd.
            listingData.BalancesAsAt = this.criteria.ActivityPeriodEnd;
            // Blank or null filter names appear as "All"; a non-empty Department is trimmed.
            listingData.Client = string.IsNullOrEmpty(this.reportData.ClientName) ? "All" : this.reportData.ClientName;
            listingData.MatterStatuses = this.reportData.MatterStatuses;
            listingData.Division = string.IsNullOrEmpty(this.reportData.DivisionName) ? "All" : this.reportData.DivisionName;
            listingData.Department = string.IsNullOrEmpty(this.criteria.Department) ? "All" : this.criteria.Department.Trim();
            listingData.FeeEarner = string.IsNullOrEmpty(this.reportData.ActingPerson) ? "All" : this.reportData.ActingPerson;
            listingData.WorkType = string.IsNullOrEmpty(this.reportData.MatterCategory) ? "All" : this.reportData.MatterCategory;
            listingData.Rows = new List<OutsourceMatterListingReportDataRow>();
            foreach (var matterSummary in uiMatterBillingReportData.MatterSummaries)
            {
                // MatterName comes from the first Matters entry with the same MatterID, which
                // exists since the summaries were built from that list. InstructionDate is null
                // unless later than DateTimeUtil.MIN_VALUE. ClientNumber is null if
                // FormattedMatter or Client is null. UnbilledFees totals all aging periods over
                // all WIP rows for the matter; for example, [10, 20] and [5] give 35.
                listingData.Rows.Add(new OutsourceMatterListingReportDataRow
                {
                    MatterName = this.reportData.Matters.Where(m => m.MatterID == matterSummary.MatterID).First()
                        .Matter.MatterTitle,
                    MatterNumber = matterSummary.MatterNumber,
                    ClientBalance = matterSummary.TrustBalance,
                    ClientName = matterSummary.ClientName,
                    ClientNumber = matterSummary.FormattedMatter?.Client?.ClientNumber,
                    InstructionDate = matterSummary.InstructionDate > DateTimeUtil.MIN_VALUE
                        ? matterSummary.InstructionDate
                        : null,
                    DepositBalance = matterSummary.ControlledMoniesBalance,
                    FeeEarnerName = matterSummary.ActingPerson,
                    LastOfficeEntry = lastOfficeLedgerEntries.ContainsKey(matterSummary.MatterID)
                        ? lastOfficeLedgerEntries[matterSummary.MatterID]
                        : null,
                    LastTimeEntry = lastMatterWorkItemDates.ContainsKey(matterSummary.MatterID)
                        ? lastMatterWorkItemDates[matterSummary.MatterID]
                        : null,
                    OfficeBalance = matterSummary.OfficeBalance,
                    UnbilledFees =
                        this.agedWIPData.Rows.Where(x => x.MatterID == matterSummary.MatterID).Sum(x =>
                            x.AgingPeriodTotals.Sum()),
                    WorkType = matterSummary.MatterCategory
                });
            }

            // The message is shown only when the listing has no rows.
            listingData.Message = uiMatterBillingReportData.MatterSummaries.Count == 0
                ? "There are no Office Credit Balances"
                : string.Empty;

            // Both settings are applied before CreateDocument renders the document.
            _report.SetData(criteria, listingData);
            _report.DisplayControlBalanceSummary = false;
            _report.CreateDocument();
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // On invalid input false is returned and the earlier criteria stay in place.
            if (_view.ValidateChildren())
            {
                this.criteria = _view.GetCriteria();
                return true;
            }

            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Neither date lookup is filtered by the criteria.
            this.lastOfficeLedgerEntries = IrishAccountingService.GetLastMatterOfficeLedgerDates();
            this.lastMatterWorkItemDates = IrishAccountingService.GetLastMatterWorkItemDates();
            var agedWIPReportCriteria = new AgedWIPReportCriteria();
            // The aged WIP query mirrors the fee earner, division and trimmed department (null
            // stays null), as at OpenPeriodEnd.
            agedWIPReportCriteria.ActingPersonID = criteria.ActingEmployeeID;
            agedWIPReportCriteria.BalanceAsAt = criteria.OpenPeriodEnd;
            agedWIPReportCriteria.FeeEarnerDepartment = criteria.Department?.Trim();
            agedWIPReportCriteria.DivisionID = criteria.DivisionID;
            this.agedWIPData = AccountingService.GetAgedWIPReport(agedWIPReportCriteria);

            // The summary is fetched with the complete criteria, including the view's
            // characteristic filter.
            this.reportData = IrishAccountingService.GetMattersSummaryReport(criteria);
        }

        public override object Report
        {
            // Returns null if ConstructReport has not yet run.
            get { return _report; }
        }
    }
}
