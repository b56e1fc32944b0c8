/*
 * Produces a listing of matters with a debit client (trust) balance, with fees and activity
 * figures for each matter. ParameterView lazily builds a parameter view preset to the
 * HasDebitTrustBalance characteristic, and PrepareCriteria validates that view and captures its
 * criteria. Execute then loads the last office ledger dates, the last work item dates, aged WIP
 * data and the matters summary. DisplayReport joins these by MatterID into report rows. The calls
 * must run in order: ParameterView before PrepareCriteria, PrepareCriteria before Execute, and
 * both ConstructReport and Execute before DisplayReport, because each step reads fields the one
 * before it set.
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
using log4net;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Accounting.Ireland.Client.Views;
using IxmeVex.Accounting.Ireland.Interface.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class OutsourceClientDebitBalancesReport : XtraReportController
    {
        /// <summary>
        /// Null until ParameterView is first read, and PrepareCriteria dereferences it without a
        /// check.
        /// </summary>
        private MattersReportParameterView _view;
        private OutsourceMatterListingReport _report;
        /// <summary>
        /// Set by Execute and read by DisplayReport for both the header filters and the row source.
        /// </summary>
        private MattersSummaryReportData reportData;
        /// <summary>
        /// Captured by PrepareCriteria; Execute and DisplayReport both depend on it being non-null.
        /// </summary>
        private IrishMattersReportCriteria criteria;

        /// <summary>
        /// Lookups keyed by MatterID and filled by Execute. A matter absent from either dictionary
        /// gets a null date in its row, and a matter with no aged WIP rows gets zero unbilled fees.
        /// </summary>
        private AgedWIPReportData agedWIPData;
        private Dictionary<long, DateTime?> lastOfficeLedgerEntries;
        private Dictionary<long, DateTime> lastMatterWorkItemDates;

        public override object ParameterView
        {
            get
            {
                // Built once and then reused, so later reads return the same view with the user's
                // entries intact.
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<MattersReportParameterView>();
                    // Preselects the debit trust balance characteristic, and the next line hides
                    // the balance filters this report does not use.
                    _view.SetCharacteristics(MatterCharacteristics.HasDebitTrustBalance, true);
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
            // Builds the report object by its configured name; DisplayReport calls SetData on it,
            // so this must run first.
            _report = ConstructReport<OutsourceMatterListingReport>(this.ReportInfo.ReportName);
        }

        public override void DisplayReport(ReportContext context)
        {
            var uiMatterBillingReportData = new UIMatterBillingReportData();
            uiMatterBillingReportData.ReportData = reportData;
            // Row order follows reportData.Matters, because each summary is translated in sequence
            // into its UI form.
            uiMatterBillingReportData.MatterSummaries = reportData.Matters.Select(sm =>
            {
                var translated = EntityTranslatorService.Translate<UIMatterAccountSummary>(sm);
                return translated;
            }).ToList();

            var listingData = new OutsourceMatterListingReportData();
            listingData.ReportTitle = "Client Debit Balances Report";
            // The header date comes from ActivityPeriodEnd, while Execute passes OpenPeriodEnd to
            // the aged WIP query.
            listingData.BalancesAsAt = this.criteria.ActivityPeriodEnd;
            // A null or empty filter name is shown as "All"; Department is also trimmed when it
            // has a value.
            listingData.Client = string.IsNullOrEmpty(this.reportData.ClientName) ? "All" : this.reportData.ClientName;
            listingData.MatterStatuses = this.reportData.MatterStatuses;
            listingData.Division = string.IsNullOrEmpty(this.reportData.DivisionName) ? "All" : this.reportData.DivisionName;
            listingData.Department = string.IsNullOrEmpty(this.criteria.Department) ? "All" : this.criteria.Department.Trim();
            listingData.FeeEarner = string.IsNullOrEmpty(this.reportData.ActingPerson) ? "All" : this.reportData.ActingPerson;
            listingData.WorkType = string.IsNullOrEmpty(this.reportData.MatterCategory) ? "All" : this.reportData.MatterCategory;
            listingData.Rows = new List<OutsourceMatterListingReportDataRow>();
            foreach (var matterSummary in uiMatterBillingReportData.MatterSummaries)
            {
                // MatterName takes the first Matters entry with the same MatterID, which exists
                // because the summaries come from that list. InstructionDate becomes null unless
                // it is after DateTimeUtil.MIN_VALUE. ClientNumber is null when FormattedMatter or
                // its Client is null. UnbilledFees adds every aging period of every WIP row for
                // the matter; for example, rows with [100, 50] and [25] give 175.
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
                        this.agedWIPData.Rows.Where(x => x.MatterID == matterSummary.MatterID).Sum(x => x.AgingPeriodTotals.Sum()),
                    WorkType = matterSummary.MatterCategory
                });
            }

            // The message is set only when no matters came back, so an empty report still explains
            // itself.
            listingData.Message = uiMatterBillingReportData.MatterSummaries.Count == 0
                ? "There are no Client Debit Balances"
                : string.Empty;

            // Data and the summary flag are set before CreateDocument so the document is rendered
            // with them.
            _report.SetData(criteria, listingData);
            _report.DisplayControlBalanceSummary = false;
            _report.CreateDocument();
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // On failed validation the previous criteria are kept and false is returned.
            if (_view.ValidateChildren())
            {
                this.criteria = _view.GetCriteria();
                return true;
            }

            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // These two date lookups take no criteria, so they cover whatever matters the service
            // returns.
            this.lastOfficeLedgerEntries = IrishAccountingService.GetLastMatterOfficeLedgerDates();
            this.lastMatterWorkItemDates = IrishAccountingService.GetLastMatterWorkItemDates();
            var agedWIPReportCriteria = new AgedWIPReportCriteria();
            // Aged WIP uses the same fee earner, department (trimmed, or left null) and division
            // as the main criteria, as at OpenPeriodEnd.
            agedWIPReportCriteria.ActingPersonID = criteria.ActingEmployeeID;
            agedWIPReportCriteria.BalanceAsAt = criteria.OpenPeriodEnd;
            agedWIPReportCriteria.FeeEarnerDepartment = criteria.Department?.Trim();
            agedWIPReportCriteria.DivisionID = criteria.DivisionID;
            this.agedWIPData = AccountingService.GetAgedWIPReport(agedWIPReportCriteria);

            // The matters summary uses the full criteria, including the characteristic chosen in
            // the view.
            this.reportData = IrishAccountingService.GetMattersSummaryReport(criteria);
        }

        public override object Report
        {
            // Null until ConstructReport has run.
            get { return _report; }
        }
    }
}
