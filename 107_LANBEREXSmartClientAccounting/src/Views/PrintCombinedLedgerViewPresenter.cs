/*
 * Finds matters for the print combined ledger view and builds a combined ledger report for each
 * one, both interactively and as a batch report task. Each search goes through DoFindMatters,
 * which also remembers the criteria so that later paged enumeration reuses them. Process reads the
 * matter's office and trust ledger entries and merges them into one date-ordered list. It then
 * adds the matter's account summary and fills a report created from the registry. The batch entry
 * points deserialize criteria, page through matters and attach each report along with its
 * distribution arguments.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;

using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Accounting.Interface.Constants;

using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Domain;

using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;

using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Reports;

using LANBEREX.SmartClient.BusinessCore.BusinessEntities;


namespace LANBEREX.SmartClient.Accounting.Views
{
    public class PrintCombinedLedgerViewPresenter : BaseAccountingPresenter<PrintCombinedLedgerView>, IBatchReportTaskPresenter
    {

        /// <summary>
        /// Created once in the constructor, so the same selection list instance is handed to the
        /// view on every result update.
        /// </summary>
        IList<FormattedMatter> selection;
        PagedList<FormattedMatter> _resultBindingList;
        PrintCombinedLedgerFilterCriteria _criteria;
        /// <summary>
        /// Set while an asynchronous search is pending; a call to FindMatters made during that time
        /// is dropped rather than queued.
        /// </summary>
        bool _reloadingInProgress = false;
        string IBatchReportTaskPresenter.ReportName { get { return "report://Accounting/CombinedMatterLedgerReport"; } }

        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }

        public PrintCombinedLedgerViewPresenter()
            : base()
        {
            selection = new ItemTrackingList<FormattedMatter>();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void FindMatters(PrintCombinedLedgerFilterCriteria criteria, PageInfo pageInfo)
        {
            if (_reloadingInProgress)
                return;
            _reloadingInProgress = true;
            try
            {
                // The first callback runs the search; the second pushes the results to the view
                // and clears the busy flag, so the flag stays set until results are shown.
                ExecuteAsync(args =>
                {
                    _resultBindingList = DoFindMatters(criteria, pageInfo);
                },
                    args =>
                    {
                        View.OnUpdateData(_resultBindingList, selection);
                        _reloadingInProgress = false;
                    },
                    null);
            }
            catch (Exception ex)
            {
                // Clears the flag if starting the asynchronous call throws, so later searches are
                // not blocked.
                _reloadingInProgress = false;
                throw ex;
            }
        }
        private PagedList<FormattedMatter> DoFindMatters(PrintCombinedLedgerFilterCriteria criteria, PageInfo pageInfo)
        {
            // Stored so the parameterless FindMatters can page with the most recent criteria,
            // including criteria deserialized by FindItems.
            _criteria = criteria;
            // ActingPersonID and ResponsiblePersonID map onto the employee ID fields of the
            // service criteria; each service matter is translated and wrapped as a
            // FormattedMatter.
            return PagedListBuilder.Build(BusinessCoreService.FindMattersByCriteriaSet(new MatterSearchCriteria
            {
                ClientID = criteria.ClientID,
                DivisionID = criteria.DivisionID,
                ActingEmployeeID = criteria.ActingPersonID,
                ResponsibleEmployeeID = criteria.ResponsiblePersonID,
                MatterID = criteria.MatterID
            }
                , pageInfo).Results, ma => new FormattedMatter(EntityTranslatorService.Translate<Matter>(ma)));
        }

        public CombinedMatterLedgerReport Process(FormattedMatter matter)
        {
            var legerEntries = AccountingService.FindLedgerEntries(new LedgerEntryCriteria { MatterID = matter.MatterID, LedgerType = LANBEREX.Accounting.Interface.Constants.LedgerType.Office }).LedgerEntries.Select(
                            le => new FormattedLedgerEntry(base.EntityTranslatorService.Translate<LedgerEntry>(le))).ToList();

            List<FormattedLedgerEntry> disburseMentResults = null;
            disburseMentResults = AccountingService.FindLedgerEntries(new LedgerEntryCriteria { MatterID = matter.MatterID, LedgerType = LANBEREX.Accounting.Interface.Constants.LedgerType.Trust }).LedgerEntries.Select(
                           de => new FormattedLedgerEntry(base.EntityTranslatorService.Translate<LedgerEntry>(de))).ToList();

            List<CombinedLedgerEntryData> combinedResults = new List<CombinedLedgerEntryData>();

            // Each office entry fills exactly one column: Disbursements for disbursement entries
            // and Debtors for every other type, with the entry's Balance as the value.
            foreach (FormattedLedgerEntry le in legerEntries)
            {
                if(le.EntryType == (short)LANBEREX.Accounting.Interface.Constants.LedgerEntryType.Disbursement)
                    combinedResults.Add(new CombinedLedgerEntryData { LedgerEntry = le, Disbursements = le.Balance });
                else
                    combinedResults.Add(new CombinedLedgerEntryData { LedgerEntry = le, Debtors = le.Balance });
            }

            // Entries from the matter's trust ledger fill the Trust column.
            disburseMentResults.ForEach(de => combinedResults.Add(new CombinedLedgerEntryData { LedgerEntry = de, Trust = de.Balance }));

            // OrderBy is stable, so entries with the same date keep office-before-trust order; for
            // example, a trust entry dated the 1st sorts ahead of an office entry dated the 3rd.
            combinedResults = combinedResults.OrderBy(ce => ce.LedgerEntry.EntryDate).ToList();

            UIMatterAccountSummary accountSummary = AccountingClientService.GetMatterSummary(matter.MatterID);
            var combinedMatterLedgerReportData = new CombinedLedgerReportData()
            {
                Matter = matter,
                AccountSummary = accountSummary,
                combinedLedgerEntryData = combinedResults
            };

            var context = new ReportContext();

            if (combinedMatterLedgerReportData.Matter != null)
            {
                // The division is passed in the report context state so the created report can use
                // it.
                context.State["DivisionID"] = combinedMatterLedgerReportData.Matter.DivisionID;
            }

            // The same report URI that ReportName exposes for the batch task.
            var report = ReportRegistryService.CreateReport<CombinedMatterLedgerReport>("report://Accounting/CombinedMatterLedgerReport", context);

            report.SetData(null, combinedMatterLedgerReportData);

            return report;
        }

        public IEnumerable<IDistributableItem> FindMatters()
        {
            // Pages are fetched on demand as the enumerable is walked; the identity projection
            // only rewraps the already formatted page.
            return new PagedEnumerable<FormattedMatter>(pageInfo =>
                PagedListBuilder.Build(DoFindMatters(_criteria, pageInfo), f => f)
            );
        }

        IEnumerable<IDistributableItem> IBatchReportTaskPresenter.FindItems(string criteria)
        {
            // The criteria string is deserialized into the same filter type that the interactive
            // search uses.
            PrintCombinedLedgerFilterCriteria uiCriteria = SerializationUtils.GetObject<PrintCombinedLedgerFilterCriteria>(criteria);
            return new PagedEnumerable<FormattedMatter>(pageInfo =>
                PagedListBuilder.Build(DoFindMatters(uiCriteria, pageInfo), f => f)
            );
        }
        void IBatchReportTaskPresenter.Process(IDistributableItem item)
        {
            // The cast throws InvalidCastException for any item that is not a FormattedMatter.
            FormattedMatter fileMatter = (FormattedMatter)item;
            fileMatter.Distributable = Process(fileMatter);
            // The title has the form CombinedLedger-, today's date as yyyy-MM-dd, a dash, the
            // matter number in square brackets and then the details; for matter number M1 with
            // details Lease, the text after the date is -[M1]Lease.
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = string.Format("CombinedLedger-{0}-[{1}]{2}", DateTime.Today.ToString("yyyy-MM-dd"), fileMatter.MatterNumber, fileMatter.Details);
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID"] = fileMatter.MatterID;
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"] = fileMatter.ClientID;
            // The status is marked Succeeded once Process has returned a report; an exception
            // thrown earlier leaves it unchanged.
            item.DistributionProcessStatus = LANBEREX.SmartClient.Infrastructure.Interface.Constants.DistributionProcessStatus.Succeeded;
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType"] = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.CombinedLedgerReport";
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName"] = "Combined Ledger";
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.Function"] = global::LANBEREX.Infrastructure.Interface.Configuration.SMTPConfig.Functions.Statement;
        }

    }
}
