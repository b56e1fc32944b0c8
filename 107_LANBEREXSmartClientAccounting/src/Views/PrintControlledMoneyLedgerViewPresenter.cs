/*
 * Searches controlled money ledgers page by page and builds a "Controlled Money Ledger" report for
 * each one, for both an interactive view and a batch distribution task. The view path goes through
 * FindMatters(criteria, pageInfo), which hands the work to ExecuteAsync and then passes the page
 * and the shared selection list to the view. The batch path deserializes criteria in FindItems and
 * pages through the same DoFindMatters. DoFindMatters stores the criteria in _criteria, and
 * Process later reads the period bounds from that field, so a search must run before any report is
 * built.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    using LANBEREX.Accounting.Interface.Constants;
    using LANBEREX.BusinessCore.Interface.DataTypes;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Interface.Configuration;
    using LANBEREX.Infrastructure.Library;
    using LANBEREX.Infrastructure.Library.Threading;
    using LANBEREX.SmartClient.Accounting.BusinessEntities;
    using LANBEREX.SmartClient.Accounting.Reports;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
    using LANBEREX.SmartClient.Infrastructure.Interface.Services;
    using LANBEREX.SmartClient.Infrastructure.Module.Constants;
    using DistributionItemArgKey = LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey;
    using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
    using LANBEREX.WebService.ServiceContracts.DataTypes;


    /// <summary>
    /// Persisted settings holding two opaque layout blobs, one for the search view and one for the
    /// selection view; only the members marked DataMember take part in data contract serialization.
    /// </summary>
    [DataContract]
    internal class PrintControlledMoneyLedgerViewConfig : BaseConfig
    {
        [DataMember]
        public byte[] SearchViewLayout { get; set; }

        [DataMember]
        public byte[] SelectionViewLayout { get; set; }
    }

    public class PrintControlledMoneyLedgerViewPresenter : BaseAccountingPresenter<PrintControlledMoneyLedgerView>, IBatchReportTaskPresenter
    {
        /// <summary>
        /// Created once in the constructor and passed to the view after every completed search, so
        /// the same list instance is kept across searches.
        /// </summary>
        private readonly IList<FormattedControlledMoneyLedger> selection;

        /// <summary>
        /// Set before a search starts and cleared in the completion callback or in the catch block;
        /// while it is set, further FindMatters calls return without searching.
        /// </summary>
        private bool _reloadingInProgress;

        private PagedList<FormattedControlledMoneyLedger> _resultBindingList;

        /// <summary>
        /// The criteria from the most recent DoFindMatters call; Process dereferences it, so a
        /// search must have set it first.
        /// </summary>
        private PrintControlledMoneyLedgerFilterCriteria _criteria;

        public PrintControlledMoneyLedgerViewPresenter()
        {
            selection = new ItemTrackingList<FormattedControlledMoneyLedger>();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void FindMatters(PrintControlledMoneyLedgerFilterCriteria criteria, PageInfo pageInfo)
        {
            if (_reloadingInProgress)
            {
                return;
            }

            _reloadingInProgress = true;
            try
            {
                // The first callback fetches one page into _resultBindingList; the second pushes
                // that page to the view and only then releases the reload guard.
                ExecuteAsync(
                    (args) =>
                        {
                            _resultBindingList = DoFindMatters(criteria, pageInfo);
                        },
                    (args) =>
                        {
                            base.View.OnUpdateData(_resultBindingList, selection);
                            _reloadingInProgress = false;
                        },
                    null);
            }
            catch (Exception e)
            {
                // Covers only exceptions thrown while starting ExecuteAsync; it clears the guard
                // so later searches can still run, then rethrows.
                _reloadingInProgress = false;
                throw e;
            }
        }

        private PagedList<FormattedControlledMoneyLedger> DoFindMatters(PrintControlledMoneyLedgerFilterCriteria criteria, PageInfo pageInfo)
        {
            // Storing the criteria here means the interactive, paged and batch paths all update
            // the period that Process uses.
            _criteria = criteria;
            // Splits the UI criteria into a matter filter (statuses, division) and an accounting
            // filter (open accounts, balance period, activity, account types, balance or
            // unreported activity), then asks the service for the one page described by pageInfo.
            return PagedListBuilder.Build<ControlledMoneyLedgerAggregate, FormattedControlledMoneyLedger>(
                AccountingService.FindControlledMoneyLedgersWithCriteria(
                    new MatterSearchCriteria
                    {
                        MatterStatuses = criteria.MatterStatuses,
                        DivisionID = criteria.DivisionID,
                    },
                    new MatterAccountingCriteria
                        {
                            OnlyShowOpenAccounts = criteria.ShowOpenAccounts,
                            BalancePeriodStart = criteria.PeriodStart,
                            BalancePeriodEnd = criteria.PeriodEnd,
                            OnlyShowAccountsActiveInPeriod = criteria.ShowAccountsWithActivityInPeriod,
                            ControlledMoneyAccountType = criteria.AccountTypes,
                            HasTrustBalanceOrUnreportedActivity = criteria.ShowAccountsWithBalanceOrUnreportedActivity,
                        },
                    pageInfo),
                (ma) =>
                    {
                        // Each aggregate is translated to a domain ledger and wrapped; the current
                        // and period balances are copied straight from the aggregate onto the
                        // wrapper.
                        return new FormattedControlledMoneyLedger(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.ControlledMoneyLedger>(ma))
                                   {
                                       CurrentBalance = ma.CurrentBalance,
                                       PeriodBalance = ma.PeriodBalance,
                                   };
                    });
        }

        /// <summary>
        /// Builds one report: it creates the report by name from the registry, re-fetches the
        /// ledger by ID to get DateOpened and InitialInvestment, loads the transactions for the
        /// last search's period, and sets the flattened, date-ordered entries as the report data.
        /// </summary>
        public ControlledMoneyLedgerReport Process(FormattedControlledMoneyLedger controlledMoneyLedger, bool preview = false)
        {
            var context = new ReportContext();
            if (controlledMoneyLedger.AccountingMatter.Matter != null)
            {
                // DivisionID goes into the report context only when the matter is loaded;
                // otherwise the context state holds no such key.
                context.State["DivisionID"] = controlledMoneyLedger.AccountingMatter.Matter.DivisionID;
            }

            var retVal = ReportRegistryService.CreateReport<ControlledMoneyLedgerReport>("Controlled Money Ledger", context);

            var filteredControlledMoneyLedger = AccountingService.GetControlledMoneyLedger(controlledMoneyLedger.ControlledMoneyLedgerID);
            var ledger = new FormattedControlledMoneyLedger(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.ControlledMoneyLedger>(filteredControlledMoneyLedger))
                            {
                                DateOpened = filteredControlledMoneyLedger.DateOpened,
                                InitialInvestment = filteredControlledMoneyLedger.InitialInvestment,
                            };

            var aggregate = AccountingService.FindControlledMoneyTransactions(controlledMoneyLedger.ControlledMoneyLedgerID, _criteria.PeriodStart != null ? _criteria.PeriodStart : null, _criteria.PeriodEnd != null ? _criteria.PeriodEnd : null);
            // Before translation, each aggregate's ledger entry is pointed back at that
            // aggregate's transaction.
            aggregate.Transactions.ForEach(tx => tx.LedgerEntry.Transaction = tx.Transaction);
            // A transaction can yield several ledger entries; all of them are merged into one list
            // sorted by EntryDate ascending, and entries with equal dates keep their transaction
            // order because OrderBy is stable.
            var ledgerEntries = aggregate.Transactions.SelectMany(
                ag =>
                    {
                        return EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Transaction>(ag).LedgerEntries.Select(le => new FormattedLedgerEntry(le));
                    })
                    .OrderBy(le => le.EntryDate)
                    .ToList();
            // The opening balance comes from the transaction aggregate, not from the ledger
            // fetched above.
            retVal.SetData(
                new ControlledMoneyLedgerReportData
                {
                    Ledger = ledger,
                    LedgerEntries = ledgerEntries,
                    PeriodStart = _criteria.PeriodStart != null ? _criteria.PeriodStart : null, 
                    PeriodEnd = _criteria.PeriodEnd != null ? _criteria.PeriodEnd : null,
                    OpeningBalance = aggregate.OpeningBalance
                });
            return retVal;
        }

        /// <summary>
        /// Returns a lazy paged sequence over the last search; the lambda reads the _criteria field
        /// each time a page is fetched, and the identity mapping rebuilds the page from the same
        /// items.
        /// </summary>
        public IEnumerable<IDistributableItem> FindMatters()
        {
            return new PagedEnumerable<FormattedControlledMoneyLedger>(
                (pageInfo) =>
                PagedListBuilder.Build<FormattedControlledMoneyLedger, FormattedControlledMoneyLedger>(
                    DoFindMatters(_criteria, pageInfo),
                    (i) => i));
        }

        string IBatchReportTaskPresenter.ReportName
        {
            get { return "Controlled Money Ledger"; }
        }

        /// <summary>
        /// The criteria string is deserialized into the UI filter type; each page request goes
        /// through DoFindMatters, which also sets _criteria for the Process calls that follow.
        /// </summary>
        IEnumerable<IDistributableItem> IBatchReportTaskPresenter.FindItems(string criteria)
        {
            var uiCriteria = SerializationUtils.GetObject<PrintControlledMoneyLedgerFilterCriteria>(criteria);
            return new PagedEnumerable<FormattedControlledMoneyLedger>((pageInfo) => DoFindMatters(uiCriteria, pageInfo));
        }

        /// <summary>
        /// Builds the report for one batch item, attaches it as the distributable and fills in the
        /// distribution arguments: title, matter, client, item type, type name and function.
        /// </summary>
        void IBatchReportTaskPresenter.Process(IDistributableItem item)
        {
            var controlledMoneyLedger = (FormattedControlledMoneyLedger)item;
            var report = Process(controlledMoneyLedger);
            item.Distributable = report;

            // The title has the form CMLedger-<today as yyyy-MM-dd>-[<matter number>].
            item.DistributionArgs[DistributionItemArgKey.DistributableTitle] = string.Format("CMLedger-{0}-[{1}]", DateTime.Today.ToString("yyyy-MM-dd"), controlledMoneyLedger.MatterNumber);
            item.DistributionArgs[DistributionItemArgKey.MatterID] = controlledMoneyLedger.Inner.AccountingMatter.MatterID;
            // Reads Matter.ClientID only when the matter is loaded, as Process checks Matter
            // first.
            if (controlledMoneyLedger.Inner.AccountingMatter.Matter != null)
            {
                item.DistributionArgs[DistributionItemArgKey.ClientID] = controlledMoneyLedger.Inner.AccountingMatter.Matter.ClientID;
            }
            // The status is set only after Process has returned; if Process throws, this method
            // sets no status.
            item.DistributionProcessStatus = DistributionProcessStatus.Succeeded;
            item.DistributionArgs[DistributionItemArgKey.DistributableItemType] = DistributionItemType.ControlledMoneyStatement;
            item.DistributionArgs[DistributionItemArgKey.DistributableItemTypeName] = "Controlled Money Ledger";
            item.DistributionArgs[DistributionItemArgKey.Function] = SMTPConfig.Functions.ControlledMoney;
        }
    }
}
