/*
 * Builds the general ledger report from criteria entered in its parameter view. Execute does the
 * work. It fetches account summaries and ID-to-name lookups for tax codes, cost centres, divisions
 * and journals, and wraps each summary and journal entry in a formatted type. It fills the header
 * text and, when entries are shown, names on each entry. DisplayReport then binds the result to
 * the report built by ConstructReport. PrepareCriteria must succeed first, because Execute reads
 * the criteria field.
 */
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Report.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class GeneralLedgerReportController : XtraReportController
    {
        private GeneralLedgerReportParameterView _view;

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    // Created once and cached, so criteria are read from the same view the user
                    // edited.
                    _view = this.WorkItem.SmartParts.AddNew<GeneralLedgerReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<GeneralLedgerReport>(this.ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view != null && _view.ValidateChildren())
            {
                criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            _report.SetData(_reportData);
            _report.CreateDocument();
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            var summaries = AccountingService.GetGeneralLedgerSummary(criteria);
            // Lookups keyed by ID; ToDictionary throws if the service returns a duplicate ID. Cost
            // centre, division and journal keys are cast to long? so nullable IDs on entries can
            // index them.
            var taxDef = AccountingService.FindTaxCodeDefinitions().ToDictionary(td => td.TaxCodeDefinitionID, td => td.CodeName);
            var costCentres = AccountingService.FindCostCentres(new CostCentreCriteria()).ToDictionary(cc => (long?)cc.CostCenterID, cc => cc.Name);
            var divisions = AccountingService.FindAccountingDivisions().ToDictionary(a => (long?)a.Division.DivisionID, a => a.Division.DivisionName);
            var journals = AccountingService.FindJournals().Select(ja => EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Journal>(ja)).ToDictionary(jj => (long?)jj.JournalID, jj => jj.JournalName);
            // Each selected tax code maps to its name or "-" if unknown. For example, codes [3, 9]
            // with only 3 defined as "A" give "A, -". Null TaxCodes leaves this null, and the
            // header shows "All".
            var taxCodeNames = this.criteria.TaxCodes != null ? this.criteria.TaxCodes.Select(tc => taxDef.ContainsKey(tc) ? taxDef[tc] : "-").ToArray() : null;
            string accountName = null;
            // Deleted accounts are included so old IDs still resolve. Names are formatted "Name
            // (Code)" and joined with ", "; with no AccountIDs the header shows "All".
            if (criteria.AccountIDs != null)
            {
                var separator = ", ";
                var accounts = AccountingService.FindAccounts(new AccountSearchCriteria { AccountIDs = criteria.AccountIDs, ShowDeleted = true });
                accountName = string.Join(separator, accounts.Select(account => string.Format("{0} ({1})", account.AccountName, account.AccountCode)).ToArray());
            }

            _reportData = new GeneralLedgerReportParameter
            {
                AccountSummaries = summaries.Select(acs => new FormattedAccountSummary(acs)
                {
                    JournalEntries = acs.JournalEntries == null ? null : new BindingList<FormattedJournalEntry>(
                            acs.JournalEntries.Select(jea =>
                            {
                                var je = new FormattedJournalEntry(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.JournalEntry>(jea));
                                // Opening balance rows take EntryTypeID as their UniqueID; every
                                // other entry keeps the UniqueID from its formatted wrapper.
                                je.UniqueID = (jea.EntryTypeID == JournalEntrySimpleAggregate.OpeningBalanceKey) ? jea.EntryTypeID : je.UniqueID;
                                return je;
                            }).ToList())
                }).ToList(),
                FromDate = criteria.StartDate,
                ToDate = criteria.EndDate,
                JournalName = criteria.JournalName,
                CostCentresNames = criteria.CostCentresNames,
                DivisionsNames = criteria.DivisionsNames,
                ShowJournalEntries = criteria.ShowJournalEntries,
                AccountingBasis = criteria.IsCashBasis ? "Cash" : "Accrual",
                AccountName = accountName ?? "All",
                TaxCodes = taxCodeNames != null ? string.Join(", ", taxCodeNames) : "All"
            };

            // Names are filled in only when entries are shown. Summaries with null
            // JournalEntries are skipped.
            if (criteria.ShowJournalEntries)
            {
                // Unknown tax codes become "-", missing or unknown cost centres and divisions
                // become "Unspecified", and a missing transaction or journal gives "Unknown".
                _reportData.AccountSummaries.Where(acc => acc.JournalEntries != null).SelectMany(acc => acc.JournalEntries).ForEach(je =>
                {
                    je.TaxCodeName = taxDef.ContainsKey(je.TaxCode) ? taxDef[je.TaxCode] : "-";
                    // The null checks come before ContainsKey because Dictionary throws on a null
                    // key.
                    je.CostCentreName = je.CostCentreID != null && costCentres.ContainsKey(je.CostCentreID) ? costCentres[je.CostCentreID] : "Unspecified";
                    je.DivisionName = je.Inner.DivisionID != null && divisions.ContainsKey(je.Inner.DivisionID) ? divisions[je.Inner.DivisionID] : "Unspecified";
                    // The null-conditional covers both a missing Transaction and a null JournalID
                    // before the lookup.
                    je.JournalName = (je.Transaction?.JournalID) != null && journals.ContainsKey(je.Transaction?.JournalID) ? journals[je.Transaction.JournalID] : "Unknown";
                });
            }
        }

        public override object Report
        {
            get
            {
                return _report;
            }
        }

        /// <summary>
        /// Set by ConstructReport, filled by DisplayReport and returned through Report.
        /// </summary>
        private GeneralLedgerReport _report;

        private LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.GeneralLedgerReportCriteria criteria;

        private GeneralLedgerReportParameter _reportData;

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
    }
}
