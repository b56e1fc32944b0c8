/*
 * Produces a trust audit pack by merging several separate reports into one document. Execute loads
 * the chosen reconciliation and then fetches eight data sets in parallel for its journal: trust
 * ledgers, cashbook, ledger transfers, dormant ledgers, overdrawn ledgers, controlled money,
 * investment ledgers and client/matter audit entries. Each result is kept in its own field.
 * DisplayReport builds one report per data set, applies the requested start page to each, and
 * merges them with the printing service. When a start page was given, it then stores the last page
 * number in a per-journal number sequence. PrepareCriteria and Execute must run before
 * DisplayReport, because it reads every field they set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Views.Reports;
using LANBEREX.SmartClient.BusinessCore.Interface.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using SelbeRa.Accounting.Resources;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class TrustAuditReportController : XtraReportController
    {
        private TrustAuditReportParameterView _view;
        private XtraReport _report;
        private ReconciliationAggregate _aggregate;
        private TrustAuditCriteria _criteria;
        /// <summary>
        /// This value is copied from the criteria in Execute and assigned to each section's data
        /// and to the formatted reconciliation, so every merged section receives the same start
        /// page.
        /// </summary>
        private int? StartPage;

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }
        [ServiceDependency]
        public IPrintingService PrintingService { get; set; }

        [ServiceDependency]
        public IReportRegistryService ReportRegistryService { get; set; }

        public override object ParameterView
        {
            get { return _view ?? (_view = WorkItem.SmartParts.AddNew<TrustAuditReportParameterView>()); }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = base.ConstructReport<XtraReport>(ReportInfo.ReportName, context);
        }

        public override object Report
        {
            get { return _report; }
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            var isReadyForExecution = false;
            if (_view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                isReadyForExecution = true;
            }
            return isReadyForExecution;

        }
        /// <summary>
        /// Execute fills these fields and DisplayReport reads them. Each parallel action in Execute
        /// writes a different field, so no two actions assign the same one.
        /// </summary>
        FormattedReconciliationAggregate formattedReconciliation;
        TransactionReportCriteria ledgerTransferReportCriteria;
        TrustLedgersReportData ledgerReportData;
        CashbookReportData cashbookReportData;
        CashTransactionReportData transferReportData;
        TrustLedgersReportData dormantTrustLedgerData;
        TrustOverdrawReportData trustOverdrawReportData;
        ControlledMoneyLedgersReportData controlledMoneyReportData;
        ControlledMoneyLedgersReportData investmentMoneyReportData;
        AuditEntryData auditReportData;



        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // The reconciliation's JournalID and AccountID drive every query below, so
            // ReconciliationID in the criteria decides which journal is audited.
            _aggregate = AccountingService.GetReconciliationDetails(_criteria.ReconciliationID);
            formattedReconciliation = EntityTranslatorService.Translate<FormattedReconciliationAggregate>(_aggregate);

            Range<DateTime> Period = _criteria.AuditPeriod;
            StartPage = _criteria.StartPage;
           int? numberOfDays = _criteria.NoActivityDays;

            FormattedReconciliation reconciliation = formattedReconciliation.Reconciliation;

            DateTime? periodStart = (DateTime?)formattedReconciliation.LastReconciliationDate;
            DateTime periodEnd = reconciliation.ReconciliationDate;

            // The date range used by all period-based queries is the audit period's Min and Max
            // from the criteria.
            periodStart = Period.Min;
            periodEnd = Period.Max;
            // Carries the start page into the data bound to the layout report in DisplayReport.
            formattedReconciliation.StartPage = StartPage;

             // This criteria object is kept in a field because DisplayReport passes it, together
             // with the fetched data, to the ledger transfer report. It limits results to ledger
             // transfers within the audit period.
             ledgerTransferReportCriteria = new TransactionReportCriteria
            {
                JournalID = reconciliation.JournalID,
                MinDate = periodStart,
                MaxDate = periodEnd,
                TransactionTypes = new[] { TransactionType.LedgerTransfer },
                StartPage = StartPage
            };

            // Parallel.Invoke returns only after all actions finish. If any action throws, the
            // exceptions are rethrown together as an AggregateException and DisplayReport has no
            // complete set of fields to work from.
            Parallel.Invoke(
                () =>
                {
                    ledgerReportData = AccountingService.GetTrustLedgerReport(new TrustLedgersReportCriteria
                    {
                        JournalID = reconciliation.JournalID,
                        PeriodEnding = periodEnd
                    });
                },
                () =>
                {
                    cashbookReportData = AccountingService.GetCashbookReport(new CashbookReportCriteria
                    {
                        JournalID = reconciliation.JournalID,
                        AccountID = reconciliation.AccountID,
                        MinDate = periodStart,
                        MaxDate = periodEnd
                    });
                },
                () =>
                {
                    transferReportData = AccountingService.GetTransactionListReport(ledgerTransferReportCriteria);
                },
                () =>
                {
                    // This is the same trust ledger query as the first action, with NoActivityDays
                    // added. Its result feeds the dormant trust ledgers section.
                    dormantTrustLedgerData = AccountingService.GetTrustLedgerReport(new TrustLedgersReportCriteria
                    {
                        JournalID = reconciliation.JournalID,
                        PeriodEnding = periodEnd,
                        NoActivityDays = numberOfDays                        
                    });
                },
                () =>
                {
                    trustOverdrawReportData = AccountingService.GetTrustOverdrawReport(new TrustOverdrawReportCriteria
                    {
                        JournalID = reconciliation.JournalID,
                        Period = new Range<DateTime?>(periodStart, periodEnd)
                    });
                },
                () =>
                {
                    // The controlled money and investment data come from the same service call and
                    // differ only in AccountType. Both are later rendered with
                    // ControlledMoneyListingReport.
                    controlledMoneyReportData = AccountingService.GetControlledMoneyLedgersReport(new ControlledMoneyLedgersReportCriteria
                    {
                        JournalID = reconciliation.JournalID,
                        PeriodEnding = periodEnd,
                        AccountType = "ControlledMoney"
                    });
                },
                () =>
                {
                    investmentMoneyReportData = AccountingService.GetControlledMoneyLedgersReport(new ControlledMoneyLedgersReportCriteria
                    {
                        JournalID = reconciliation.JournalID,
                        PeriodEnding = periodEnd,
                        AccountType = "Investment"
                    });
                },
               
                () =>
                {
                        // Only client-changed and matter-changed events within the period are
                        // returned. They are limited to divisions whose office or trust journal is
                        // the reconciliation's journal.
                        auditReportData = BusinessCoreService.FindAuditLogEntries(
                        new AuditEntryCriteria
                        {
                            EventName = new[] { "BusinessCore.ClientChanged", "BusinessCore.MatterChanged" },
                            MinDateTime = periodStart,
                            MaxDateTime = periodEnd,
                            DivisionIDs = AccountingService.FindAccountingDivisions().Where(ad => ad.AccountingDivision.OfficeJournalID == reconciliation.JournalID || ad.AccountingDivision.TrustJournalID == reconciliation.JournalID).Select(ad => ad.Division.DivisionID).ToArray(),
                        });
                });
        }

        /// <summary>
        /// Builds each section from the fields set by Execute, then merges the sections into
        /// _report, replacing the report created in ConstructReport.
        /// </summary>
        public override void DisplayReport(ReportContext context)
        {
            var layoutReport = ReportRegistryService.CreateReport<BankReconciliationReport>("report://LANBEREX.SmartClient.Accounting/BankReconciliationReport");

            var controlledMoneyListingReport = ReportRegistryService.CreateReport<TrustLedgersReport>("Trust Ledger Summary");
            var formattedLedgersData = new FormattedTrustLedgersReportData(ledgerReportData)
            {
                StartPage = StartPage
            };
            controlledMoneyListingReport.SetData(formattedLedgersData);

            cashbookReportData.StartPage = StartPage;

            // The cashbook section is produced by a temporary cashbook controller created through
            // the work item, so the work item builds it and supplies its dependencies. The already
            // fetched data is handed to it through the context state under "CashbookReportData",
            // and that controller's Execute is not called. Its report is taken before the
            // controller is removed from the work item.
            var cashbookReportController = this.WorkItem.Items.AddNew<CashbookReportController>();
            var cashbookReportContext = new ReportContext();
            cashbookReportContext.State["CashbookReportData"] = cashbookReportData;
            cashbookReportController.ConstructReport(cashbookReportContext);
            cashbookReportController.DisplayReport(cashbookReportContext);
            var cashbookListingReport = (XtraReport)cashbookReportController.Report;
            this.WorkItem.Items.Remove(cashbookReportController);

            var trustLedgersReport = ReportRegistryService.CreateReport<DormantTrustLedgersReport>(@"report://Accounting/Report/DormantTrustLedgersReport");
            var formattedTrustLedgersReportData = new FormattedTrustLedgersReportData(dormantTrustLedgerData)
            {
                StartPage = StartPage
            };
            trustLedgersReport.SetData(formattedTrustLedgersReportData);

            var trustOverdrawReport = ReportRegistryService.CreateReport<TrustOverdrawReport>(@"report://Accounting/TrustOverdrawReport");
            this.trustOverdrawReportData.StartPage = StartPage;

            trustOverdrawReport.SetData(this.trustOverdrawReportData);

            var clientAuditReport = ReportRegistryService.CreateReport<IClientMatterAuditReport>(@"ClientMatterAuditReport");

            auditReportData.StartPage = StartPage;
            clientAuditReport.SetData(auditReportData);


            
            layoutReport.SetData(formattedReconciliation);

            LedgerTransferReport ledgerTransferReport = null;
            // The ledger transfer, controlled money and investment sections are created only when
            // their data holds at least one row; otherwise they stay null and are left out of the
            // merge.
            if (transferReportData.Transactions.Length > 0)
            {
                ledgerTransferReport = ReportRegistryService.CreateReport<LedgerTransferReport>(@"report://Accounting/Report/LedgerTransferReport");
                ledgerTransferReport.SetData(ledgerTransferReportCriteria, transferReportData);
            }

            ControlledMoneyListingReport controlledMoneyReport = null;
            if (controlledMoneyReportData.Ledgers.Length > 0)
            {
                controlledMoneyReport = ReportRegistryService.CreateReport<ControlledMoneyListingReport>("Controlled Money Listing");
                controlledMoneyReportData.Criteria.StartPage = StartPage;
                controlledMoneyReport.SetData(controlledMoneyReportData);
            }

            ControlledMoneyListingReport investmentReport = null;
            if (investmentMoneyReportData.Ledgers.Length > 0)
            {
                investmentReport = ReportRegistryService.CreateReport<ControlledMoneyListingReport>("Controlled Money Listing");
                investmentMoneyReportData.Criteria.StartPage = StartPage;
                investmentReport.SetData(investmentMoneyReportData);
            }

            // Sections are passed to the merge in this list order. The layout, trust ledger
            // summary, cashbook, dormant ledger and client/matter audit sections are always added;
            // the others depend on the checks above.
            var reports = new List<XtraReport>();
            reports.Add(layoutReport);
            reports.Add(controlledMoneyListingReport);
            reports.Add(cashbookListingReport);
            if (ledgerTransferReport != null)
                reports.Add(ledgerTransferReport);
            reports.Add(trustLedgersReport);
            if (trustOverdrawReport != null)
                reports.Add(trustOverdrawReport);
            if (controlledMoneyReport != null)
                reports.Add(controlledMoneyReport);

            if (investmentReport != null)
                reports.Add(investmentReport);

            reports.Add((XtraReport)clientAuditReport);




            // The merged result replaces _report and is titled with the TrustAuditReport resource.
            // CreateDocument must run before Pages is read below, since the page count comes from
            // the generated document.
            _report = (XtraReport)PrintingService.MergeReport(UIResources.TrustAuditReport, reports.ToArray().Cast<object>().ToArray());
            _report.CreateDocument();

            if (_criteria.StartPage.HasValue)
            {
                // The sequence name includes the criteria's JournalID, so each journal keeps its
                // own start page counter.
                var sequenceName = string.Format("sequence://TrustAuditReportStartPage/Journal[{0}]", _criteria.JournalID);
                var numberSequence = BusinessCoreService.GetNumberSequenceByName(sequenceName);
                var totalPages = _report.Pages.Count;
                // This gives the number printed on the last page. For example, a start page of 5
                // and a 12-page document give 12 + 5 - 1 = 16.
                var nextPage = totalPages + _criteria.StartPage.Value - 1;

                numberSequence.Value = nextPage;
                BusinessCoreService.SaveNumberSequence(numberSequence);
            }
        }
    }

    /// <summary>
    /// Holds the values the trust audit controller reads. ReconciliationID selects the
    /// reconciliation whose journal and account the queries use, AuditPeriod sets their date range,
    /// and NoActivityDays applies only to the dormant ledger query. JournalID is used only to name
    /// the start page sequence.
    /// </summary>
    public class TrustAuditCriteria
    {
        public long ReconciliationID { get; set; }
        public Range<DateTime> AuditPeriod { get; set; }
        public int? StartPage { get; set; }
        public long JournalID { get; set; }
        public int? NoActivityDays { get; set; }
    }
}
