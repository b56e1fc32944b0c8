/*
 * Builds the outsourced matter listing report in a fixed order of calls. ParameterView creates the
 * filter view, and PrepareCriteria validates it and stores the criteria. Execute uses those
 * criteria to fetch matter summaries, aged WIP, unbilled disbursements and last-entry dates into
 * fields. DisplayReport then joins those fields by matter ID into one row per matter, along with
 * header filter text and VAT and control totals. ConstructReport must run before DisplayReport,
 * because DisplayReport and ShowCombinedBalance write into the report object it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using CMS.Business.Util;
using DevExpress.XtraReports.UI;
using IxmeVex.Accounting.Ireland.Client.Views;
using IxmeVex.Accounting.Ireland.Interface.Services;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class OutsourceMatterListingReportController : XtraReportController
    {
        /// <summary>
        /// Created on first read of ParameterView; PrepareCriteria uses it without a null check, so
        /// ParameterView must be read first.
        /// </summary>
        private MattersReportParameterView _view;
        private OutsourceMatterListingReport _report;
        /// <summary>
        /// Set by Execute and read by DisplayReport and ShowCombinedBalance, so these fields are
        /// empty until Execute has run.
        /// </summary>
        private MattersSummaryReportData reportData;
        private IrishMattersReportCriteria criteria;
        private AgedWIPReportData agedWIPData;
        /// <summary>
        /// Keyed by matter ID, and a matter may map to a null date; DisplayReport treats a missing
        /// key the same as null.
        /// </summary>
        private Dictionary<long, DateTime?> lastOfficeLedgerEntries;
        private Dictionary<long, DateTime> lastMatterWorkItemDates;
        private Dictionary<long, UnbilledDisbursements> unbilledDisbursements;


        [ServiceDependency]
        public IConfigurationService ConfigurationService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public override object ParameterView
        {
            get
            {
                // Lazy creation means repeated reads return the same view, and its settings
                // survive between runs.
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<MattersReportParameterView>();
                    // A chained assignment that sets all eight visibility flags to true.
                    _view.WIPBalanceVisible = _view.ResponsiblePersonVisible
                        = _view.MatterCreditsBalanceVisible = _view.InactiveSinceVisible
                        = _view.DisbursementBalanceVisible = _view.DebtorBalanceVisible
                        = _view.ClientBalanceVisible = _view.CalculatedOutlayBalanceVisible = true;
                }

                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<OutsourceMatterListingReport>(ReportInfo.ReportName);
        }

        public override void DisplayReport(ReportContext context)
        {

            // Each server matter summary is translated into a UI summary, so the rows follow the
            // order of reportData.Matters.
            var matterData = new UIMatterBillingReportData { ReportData = this.reportData };
            var matterSummaries = (reportData).Matters.Select(
                sm => EntityTranslatorService.Translate<UIMatterAccountSummary>(sm)).ToList();
            matterData.MatterSummaries = matterSummaries;

            // Every empty filter name is shown as "All" in the report header.
            var matterReportData = new OutsourceMatterListingReportData
            {
                ReportTitle = "Matter Listing Report",
                BalancesAsAt = criteria.ActivityPeriodEnd,
                Client = string.IsNullOrEmpty(reportData.ClientName) ? "All" : reportData.ClientName,
                MatterStatuses = reportData.MatterStatuses,
                Division = string.IsNullOrEmpty(reportData.DivisionName) ? "All" : reportData.DivisionName,
                Department = string.IsNullOrEmpty(criteria.Department) ? "All" : criteria.Department,
                FeeEarner = string.IsNullOrEmpty(reportData.ActingPerson) ? "All" : reportData.ActingPerson,
                ResponsiblePerson = string.IsNullOrEmpty(reportData.ReponsiblePerson) ? "All" : reportData.ReponsiblePerson,
                ClientPartner = string.IsNullOrEmpty(reportData.ClientPartner) ? "All" : reportData.ClientPartner,
                WorkType = string.IsNullOrEmpty(reportData.MatterCategory) ? "All" : reportData.MatterCategory,
                ClientLabels = string.IsNullOrEmpty(reportData.ClientLabelNames) ? "All" : reportData.ClientLabelNames,
                MatterLabels = string.IsNullOrEmpty(reportData.MatterLabelNames) ? "All" : reportData.MatterLabelNames,
                Rows = new List<OutsourceMatterListingReportDataRow>()
            };

            foreach (var matterSummary in matterData.MatterSummaries)
            {
                matterReportData.Rows.Add(new OutsourceMatterListingReportDataRow()
                {
                    MatterName = reportData.Matters.Where(m => m.MatterID == matterSummary.MatterID).First().Matter.MatterTitle,
                    MatterNumber = matterSummary.MatterNumber,
                    ClientBalance = matterSummary.TrustBalance,
                    ClientName = matterSummary.ClientName,
                    ClientNumber = matterSummary.FormattedMatter?.Client?.ClientNumber,
                    InstructionDate = matterSummary.InstructionDate > DateTimeUtil.MIN_VALUE ? matterSummary.InstructionDate : null,
                    DepositBalance = matterSummary.ControlledMoniesBalance,
                    FeeEarnerName = matterSummary.ActingPerson,
                    LastOfficeEntry = lastOfficeLedgerEntries.ContainsKey(matterSummary.MatterID)
                                          ? lastOfficeLedgerEntries[matterSummary.MatterID]
                                          : null,
                    LastTimeEntry = lastMatterWorkItemDates.ContainsKey(matterSummary.MatterID)
                                        ? new DateTime?(lastMatterWorkItemDates[matterSummary.MatterID])
                                        : null,
                    OfficeBalance = matterSummary.OfficeBalance,
                    UnbilledFees = (from x in this.agedWIPData.Rows
                                    where x.MatterID == matterSummary.MatterID
                                    select x.AgingPeriodTotals.Sum()).Sum(),
                    WorkType = matterSummary.MatterCategory
                });
            }

            // Adds the tax on every unbilled disbursement returned for the activity period, not
            // only those of the listed matters; entries without a tax value are skipped.
            matterReportData.VATNotRecharged = (from ds in unbilledDisbursements
                                                where ds.Value.Tax.HasValue
                                                select ds.Value.Tax.Value).Sum();

            // Office balances of 500 and 300 with 40 of VAT not recharged give a control balance
            // of 760.
            matterReportData.ControlBalance = matterReportData.Rows.Sum(r=>r.OfficeBalance.Value)
                                              - matterReportData.VATNotRecharged;

            // The configuration is read afresh on each display.
            if (CombinedLedgerViewConfig)
            {
                ShowCombinedBalance(matterReportData);
            }

            _report.SetData(criteria, matterReportData);

            // Set after SetData and before CreateDocument so the flag is in effect when the
            // document is rendered.
            _report.DisplayControlBalanceSummary = false;
            _report.CreateDocument();
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // When validation fails, the previous criteria stay in place and false is returned.
            if (_view.ValidateChildren())
            {
                criteria = _view.GetCriteria();
                return true;
            }

            return false;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // Each service result replaces the data from any earlier run.
            lastOfficeLedgerEntries = IrishAccountingService.GetLastMatterOfficeLedgerDates();
            lastMatterWorkItemDates = IrishAccountingService.GetLastMatterWorkItemDates();

            this.unbilledDisbursements = this.IrishAccountingService.GetUnbilledDisbursements(
                criteria.ActivityPeriodStart,
                criteria.ActivityPeriodEnd);

            // Aged WIP is filtered only by fee earner, department, division and the balance date,
            // so the WIP data can hold rows for matters that are not listed; DisplayReport picks
            // rows by matter ID.
            var agedWIPcriteria = new AgedWIPReportCriteria
            {
                ActingPersonID = criteria.ActingEmployeeID,
                BalanceAsAt = criteria.ActivityPeriodEnd,
                FeeEarnerDepartment = criteria.Department,
                DivisionID = criteria.DivisionID
            };

            agedWIPData = AccountingService.GetAgedWIPReport(agedWIPcriteria);
            reportData = IrishAccountingService.GetMattersSummaryReport(criteria);
        }

        public override object Report
        {
            get
            {
                return _report;
            }
        }

        /// <summary>
        /// Drops three cells from their table rows, renames the client balance header and replaces
        /// each row's ClientBalance with trust plus office balance. It matches rows to matters by
        /// position, which works because the rows were built in reportData.Matters order; e.g.
        /// trust 200 and office 50 give a combined balance of 250.
        /// </summary>
        private void ShowCombinedBalance(OutsourceMatterListingReportData data)
        {
            //Hide Control Balance and Client Balance WIP columns when new config is on.
            //Rename Client Balance column to Combined Balance
            
            ((_report.FindControl("xrTableRow1", true) as XRTableRow).Cells).Remove((_report.FindControl("xrTableCell12", true) as XRTableCell));
            ((_report.FindControl("xrTableRow6", true) as XRTableRow).Cells).Remove((_report.FindControl("xrTableCell16", true) as XRTableCell));
            ((_report.FindControl("xrTableRow2", true) as XRTableRow).Cells).Remove((_report.FindControl("xrTableCell13", true) as XRTableCell));
            (_report.FindControl("xrTableCell38", true) as XRTableCell).Text = "Combined Balance";
            
            var combinedBalances = reportData.Matters.Select(m => m.SummaryAmounts[LANBEREX.WebService.ServiceContracts.DataTypes.SummaryAmountType.TrustBalance].Value + m.SummaryAmounts[LANBEREX.WebService.ServiceContracts.DataTypes.SummaryAmountType.OfficeBalance].Value);

            for (int i = 0; i < data.Rows.Count; i++)
            {
                // The query is enumerated again on each pass, and index i assumes the same count
                // and order as Rows.
                data.Rows[i].ClientBalance = combinedBalances.ToList()[i];
            }
        }

        /// <summary>
        /// Returns false when no global setting exists; otherwise Boolean.Parse accepts "true" or
        /// "false" in any letter case and throws FormatException for other text.
        /// </summary>
        bool CombinedLedgerViewConfig
        {
            get
            {
                var config = ConfigurationService.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.Global,
                    "config://SelbeRa/Accounting/CombinedLedgerViewConfig", "Global", null);

                if (config == null)
                {
                    return false;
                }
                else
                {
                    return Boolean.Parse(config.ConfigData);
                }
            }
        }

    }
}
