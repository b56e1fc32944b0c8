/*
 * Finds matters with trust account summaries, builds a trust ledger statement report for each one,
 * and serves both an interactive grid and batch report runs. The interactive path starts at
 * FindMatters(criteria, pageInfo), which hands the view a MatterAsyncListServer that queries page
 * by page when the grid asks. The batch path enters through IBatchReportTaskPresenter.FindItems,
 * which stores deserialized criteria in _batchCriteria and returns a lazily paged enumerable
 * backed by DoFindMatters. Process reads _batchCriteria if set, otherwise the list server's
 * criteria, so one of the two search entry points must run before it. Both search paths drop
 * summaries whose matter the business core service does not return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;

using LANBEREX.Accounting.Interface.Constants;
using SelbeRa.Accounting.Resources;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Module.Constants;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using IxmeVex.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.SmartClient.Infrastructure.Library;

namespace LANBEREX.SmartClient.Accounting.Views
{
    #region View Config

    /// <summary>
    /// Saved view settings serialized through DataContract: grid layouts as raw bytes, plus
    /// nullable flags so an unsaved choice can be told apart from false.
    /// </summary>
    [DataContract]
    internal class PrintTrustLedgerViewConfig : BaseConfig
    {
        public PrintTrustLedgerViewConfig() { }

        [DataMember]
        public byte[] SearchViewLayout { get; set; }

        [DataMember]
        public byte[] SelectionViewLayout { get; set; }

        [DataMember]
        public bool? MarkStatementAsIssued { get; set; }

        [DataMember]
        public bool? ShowReversals { get; set; }
    }

    #endregion View Config

    #region Presenter

    public class PrintTrustLedgerViewPresenter : BaseAccountingPresenter<PrintTrustLedgerView>, IBatchReportTaskPresenter
    {
        #region Local Fields

        private PagedList<UIMatterAccountSummary> _resultBindingList = null;
        /// <summary>
        /// Set by FindMatters(criteria, pageInfo); its Criteria are the fallback for Process and
        /// the source of sort order for batch runs.
        /// </summary>
        private MatterAsyncListServer _matterQuery = null;
        /// <summary>
        /// Set by FindItems and never cleared here, so once a batch has run it takes precedence
        /// over the interactive criteria in every later Process call.
        /// </summary>
        private PrintTrustLedgerFilterCriteria _batchCriteria = null;

        #endregion Local Fields

        #region Constructors

        public PrintTrustLedgerViewPresenter()
        {
            
        }

        #endregion Constructors

        #region Events Methods

        /// <summary>
        /// Runs when the View is loaded (not shown) and ready for presenter to
        /// bind to.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        #endregion Events Methods

        #region Methods

        /// <summary>
        /// Only replaces the list server; no query runs here, because the grid pulls the count and
        /// pages through AsyncListSource when it needs them.
        /// </summary>
        public void FindMatters(PrintTrustLedgerFilterCriteria criteria, PageInfo pageInfo)
        {
            _matterQuery = new MatterAsyncListServer(this, criteria);
            AsyncListSource<UIMatterAccountSummary> resultSource = new AsyncListSource<UIMatterAccountSummary>(_matterQuery);

            View.OnUpdateData(resultSource);
        }

        /// <summary>
        /// Builds one trust statement report for a matter from its trust ledger entries and
        /// summary, and optionally records the issue time on the matter.
        /// </summary>
        public TrustLedgerStatement Process(UIMatterAccountSummary matterSummary, bool preview = false)
        {
            // Falls back to default options when there is no view or it returns none, so
            // printOptions is non-null from here on.
            var printOptions = View?.GetPrintOptions() ?? new PrintTrustLedgerPrintingOptions();
            ReportContext reportContext = new ReportContext(printOptions?.StatementTemplateID);
            // Throws if neither a batch nor an interactive search has run, since both are null
            // then.
            var criteria = _batchCriteria ?? _matterQuery.Criteria;

            // Entries run from the period start to BalanceAsAt; the period's Max is not used as a
            // bound and only shows in the description text.
            LedgerEntriesAggregate ledgerEntriesAggregate = AccountingService.FindLedgerEntries(
                new LedgerEntryCriteria
                {
                    MatterID = matterSummary.MatterID,
                    LedgerType = LedgerType.Trust,
                    EntryDateBound1 = criteria.StatementPeriod?.Min,
                    EntryDateBound2 = criteria.BalanceAsAt,
                    ShowReversal = printOptions.ShowReversals
                }
            );

            // A period with only a start reads as "<start> to most recent record", with dates in
            // the current culture's short format; with no period at all the text stays "All".
            string periodDescription = "All";
            if (criteria.StatementPeriod != null)
            {
                periodDescription = string.Format("{0} to {1}", criteria.StatementPeriod.Value.Min?.ToShortDateString() ?? "First available record", criteria.StatementPeriod.Value.Max?.ToShortDateString() ?? "most recent record");
            }
            // The same translated matter feeds the matter block, the client block and the division
            // ID below.
            FormattedMatter formattedMatter = new FormattedMatter(EntityTranslatorService.Translate<Matter>(ledgerEntriesAggregate.Matter));
            FormattedLedgerReportData formattedLedgerReportData = new FormattedLedgerReportData
            {
                ReportTitle = UIResources.TrustStatement,
                Ledger = new FormattedLedger(ledgerEntriesAggregate.LedgerSummary.Ledger),
                Matter = new SummarisedFormattedMatter(formattedMatter.Inner, matterSummary),
                Client = formattedMatter.Client,
                PeriodDescription = periodDescription,
                LedgerEntries = new System.ComponentModel.BindingList<FormattedLedgerEntry>(ledgerEntriesAggregate.LedgerEntries.Select(le=>new FormattedLedgerEntry(EntityTranslatorService.Translate<LedgerEntry>(le))).ToList()),
                LedgerSummary = ledgerEntriesAggregate.LedgerSummary,
                ShowReversal = printOptions.ShowReversals
            };

			// The division ID goes into the context state before the report is created on the next
			// lines, so the new report receives it.
			if (formattedMatter != null)
            {
                reportContext.State["DivisionID"] = formattedMatter.DivisionID;
            }
            TrustLedgerStatement report = ReportRegistryService.CreateReport<TrustLedgerStatement>("report://Accounting/TrustLedgerStatement", reportContext);
            report.SetData(formattedLedgerReportData);
            // Previews never mark the statement as issued; otherwise matter property 2003 is set
            // to the current local time when the option is on.
            if (!preview && printOptions.MarkAsIssued)
            {
                BusinessCoreService.UpdateMatterPropertyValue(matterSummary.MatterID, 2003L, DateTime.Now);
            }
            return report;
        }

        /// <summary>
        /// Same query and filtering as MatterAsyncListServer.FindMatters, but with explicit
        /// criteria and PageInfo; used by the batch enumerables.
        /// </summary>
        PagedList<UIMatterAccountSummary> DoFindMatters(PrintTrustLedgerFilterCriteria criteria, PageInfo pageInfo)
        {
            //Make sure only one statement printed filter is used
            if (criteria.LastStatementPrintedBefore != null)
            {
                // The two printed-date filters are exclusive; when both are set, Before wins. This
                // changes the caller's criteria object in place.
                criteria.LastStatementPrintedOn = null;
            }
            else if (criteria.LastStatementPrintedOn != null)
            {
                criteria.LastStatementPrintedBefore = null;
            }

            // Retrieve data set to return to the application layer
            PagedList<MatterAccountSummary> resultList = AccountingService.FindMatterAccountSummariesWithCriteria(new MatterSearchCriteria
            {
                MatterStatuses = criteria.MatterStatuses,
                DivisionID = criteria.DivisionID,
                ClientName = criteria.ClientName,
                MatterNumber = criteria.MatterNumber,
                ActingEmployeeID = criteria.ActingPersonID,
                ResponsibleEmployeeID = criteria.ResponsiblePersonID,
                OpenPeriod = new Range<DateTime?>(null, criteria.MatterCreatedBefore)
            },
            new MatterAccountingCriteria
            {
                BalancesAsAt = criteria.BalanceAsAt,
                LastTrustStatementPrintedBefore = criteria.LastStatementPrintedBefore,
                LastTrustStatementPrintedOn = criteria.LastStatementPrintedOn,
                LastTrustActivityInPeriod = criteria.LastActivityInPeriod,
                IncludeZeroTrustBalance = criteria.IncludeZeroBalance,
                IncludeNoBillableItem = true,
                HasTrustBalanceOrUnreportedActivity = criteria.HasBalanceAndUnreportedActivity
            }, new[] { SummaryAmountType.TrustBalance }, pageInfo, false, criteria.SortSpecs);
            // Deduplicated, so summaries for matters 5, 5 and 7 give the ID set [5, 7].
            long[] matterIDs = resultList.Select(mt => mt.MatterID).Distinct().ToArray();
            // One page of Int32.MaxValue rows is asked for so every matched matter comes back in a
            // single call.
            IEnumerable<Matter> matters = BusinessCoreService.FindMattersByCriteriaSet(
                new MatterSearchCriteria
                {
                    MatterIDs = matterIDs
                }
            , new PageInfo(0, Int32.MaxValue)
            ).Results.Select(ma => EntityTranslatorService.Translate<Matter>(ma));

            // ToDictionary throws if the service returns the same MatterID twice.
            Dictionary<long, Matter> matterMap = matters.ToDictionary(mt => mt.MatterID);
            /* exclude matters data that cannot found from business core service 
             * by [PV-10391] Cannot Create a New Invoice(Pending Invoice Creation MAtters Issue) */
            var excludedMatters = new List<MatterAccountSummary>();
            // Collected first and removed in a second pass so the list is not changed while
            // ForEach walks it.
            resultList.ForEach(rl =>
            {
                if (!matterMap.ContainsKey(rl.MatterID))
                    excludedMatters.Add(rl);
            });
            // After this every remaining summary has an entry in matterMap, so the lookup in the
            // builder below cannot miss; the page can hold fewer rows than asked for.
            excludedMatters.ForEach(item => resultList.Remove(item));
            // Translate to presentation data transfer objects
            return PagedListBuilder.Build(resultList, (MatterAccountSummary ma) => new UIMatterAccountSummary(ma, new FormattedMatter(matterMap[ma.MatterID])));
        }

        /// <summary>
        /// Supplies batch items from the current interactive search, or nothing if no search has
        /// run yet.
        /// </summary>
        public IEnumerable<IDistributableItem> FindMatters()
        {
            if (_matterQuery == null)
            {
                return Enumerable.Empty<IDistributableItem>();
            }

            // Deep-cloned so later grid sorting, which rewrites the list server's criteria in
            // Apply, cannot change a batch already in progress.
            PrintTrustLedgerFilterCriteria criteria = EntityUtils.DeepClone<PrintTrustLedgerFilterCriteria>(_matterQuery.Criteria);

            // The delegate runs once for each PageInfo the enumerable requests, so queries happen
            // only as items are read.
            return new PagedEnumerable<UIMatterAccountSummary>(pageInfo => DoFindMatters(criteria, pageInfo));
        }

        #endregion Methods

        #region IBatchReportTaskPresenter Members

        string IBatchReportTaskPresenter.ReportName { get { return "Trust Ledger Summary"; } }

        /// <summary>
        /// Deserializes the stored criteria string and keeps it for Process, which builds each
        /// report from these criteria.
        /// </summary>
        IEnumerable<IDistributableItem> IBatchReportTaskPresenter.FindItems(string criteria)
        {
            PrintTrustLedgerFilterCriteria uiCriteria = SerializationUtils.GetObject<PrintTrustLedgerFilterCriteria>(criteria);
            _batchCriteria = uiCriteria;

            // When an interactive search exists, its current grid sort order is reused so batch
            // items come out in the same order.
            if (_matterQuery != null)
            {
                uiCriteria.SortSpecs = _matterQuery.Criteria.SortSpecs;
            }

            return new PagedEnumerable<UIMatterAccountSummary>(pageInfo => DoFindMatters(uiCriteria, pageInfo));  
        }

        void IBatchReportTaskPresenter.Process(IDistributableItem item)
        {
            // The cast throws if the item did not come from FindItems or FindMatters, which only
            // produce UIMatterAccountSummary items.
            UIMatterAccountSummary matterSummary = (UIMatterAccountSummary)item;
            // Runs as a non-preview, so the matter is marked as issued when the print option asks
            // for it.
            item.Distributable = Process(matterSummary);   //Creates the report
            // For matter number M100 with detail Estate the title is "TrustLedger-<today as
            // yyyy-MM-dd>-[M100]Estate".
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = String.Format("TrustLedger-{0}-[{1}]{2}", DateTime.Today.ToString("yyyy-MM-dd"), matterSummary.MatterNumber, matterSummary.MatterDetail);
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID"] = matterSummary.MatterID;
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"] = matterSummary.ClientID;
            // Flagged for distribution only after the report has been created and attached above.
            item.DistributionProcessStatus = DistributionProcessStatus.PendingDistribution;
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType"] = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.TrustStatement";
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName"] = "Trust Ledger";
        }
        #endregion IBatchReportTaskPresenter Members

        #region MatterAsyncListServer

        /// <summary>
        /// Server-mode source for the view's grid: the grid calls GetCount, GetValues and Apply,
        /// and each call queries the services with the shared criteria.
        /// </summary>
        class MatterAsyncListServer : AsyncListServer<UIMatterAccountSummary>
        {
            #region Constructors

            /// <summary>
            /// Keeps the presenter to reach its accounting, business core and translator services.
            /// </summary>
            public MatterAsyncListServer(PrintTrustLedgerViewPresenter presenter, PrintTrustLedgerFilterCriteria criteria)
            {
                _presenter = presenter;
                _criteria = criteria;
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// The same object the presenter reads in Process and copies for batch runs; Apply and
            /// FindMatters change it in place.
            /// </summary>
            public PrintTrustLedgerFilterCriteria Criteria
            {
                get { return _criteria; }
                set { _criteria = value; }
            }

            #endregion Properties

            #region Protected Methods

            /// <summary>
            /// Rows are identified by MatterID.
            /// </summary>
            protected override object GetKey(UIMatterAccountSummary matterSummary)
            {
                return matterSummary.MatterID;
            }

            /// <summary>
            /// Each page request runs a full service query for that page.
            /// </summary>
            protected override UIMatterAccountSummary[] GetValues(int pageIndex, int pageSize)
            {
                return FindMatters(pageIndex, pageSize).ToArray();
            }

            #endregion Protected Methods

            #region Private Methods

            /// <summary>
            /// Finds matters according to the specified page settings.
            /// </summary>
            /// <param name="pageIndex"></param>
            /// <param name="pageSize"></param>
            /// <returns></returns>
            private ItemTrackingList<UIMatterAccountSummary> FindMatters(int pageIndex, int pageSize)
            {
                //Make sure only one statement printed filter is used
                if (_criteria.LastStatementPrintedBefore != null)
                {
                    // Before wins when both printed-date filters are set; the stored criteria are
                    // changed, not a copy.
                    _criteria.LastStatementPrintedOn = null;
                }
                else if (_criteria.LastStatementPrintedOn != null)
				{
                    _criteria.LastStatementPrintedBefore = null;
                }

                // Retrieve data set to return to the application layer
                PagedList<MatterAccountSummary> resultList = _presenter.AccountingService.FindMatterAccountSummariesWithCriteria(new MatterSearchCriteria
                {
                    MatterStatuses = _criteria.MatterStatuses,
                    DivisionID = _criteria.DivisionID,
                    ClientName = _criteria.ClientName,
                    MatterNumber = _criteria.MatterNumber,
                    ActingEmployeeID = _criteria.ActingPersonID,
                    ResponsibleEmployeeID = _criteria.ResponsiblePersonID,
                    OpenPeriod = new Range<DateTime?>(null, _criteria.MatterCreatedBefore)
                },
                new MatterAccountingCriteria
                {
                    BalancesAsAt = _criteria.BalanceAsAt,
                    LastTrustStatementPrintedBefore = _criteria.LastStatementPrintedBefore,
                    LastTrustStatementPrintedOn = _criteria.LastStatementPrintedOn,
                    LastTrustActivityInPeriod = _criteria.LastActivityInPeriod,
                    IncludeZeroTrustBalance = _criteria.IncludeZeroBalance,
                    IncludeNoBillableItem = true,
                    HasTrustBalanceOrUnreportedActivity = _criteria.HasBalanceAndUnreportedActivity
                }, new[] { SummaryAmountType.TrustBalance }, new PageInfo(pageIndex, pageSize), false, _criteria.SortSpecs);
                // Deduplicated IDs of the matters on this page only.
                long[] matterIDs = resultList.Select(mt => mt.MatterID).Distinct().ToArray();
                // A single page of Int32.MaxValue rows brings back every matter for these IDs at
                // once.
                IEnumerable<Matter> matters = _presenter.BusinessCoreService.FindMattersByCriteriaSet(
                    new MatterSearchCriteria
                    {
                        MatterIDs = matterIDs
                    }
                    , new PageInfo(0, Int32.MaxValue)
                ).Results.Select(ma => _presenter.EntityTranslatorService.Translate<Matter>(ma));
                // Throws if a MatterID comes back twice.
                Dictionary<long, Matter> matterMap = matters.ToDictionary(mt => mt.MatterID);

                /* exclude matters data that cannot found from business core service 
             * by [PV-10391] Cannot Create a New Invoice(Pending Invoice Creation MAtters Issue) */
                var excludedMatters = new List<MatterAccountSummary>();
                // Summaries with no returned matter are gathered first, then removed, so the list
                // is not changed while ForEach walks it.
                resultList.ForEach(rl =>
                {
                    if (!matterMap.ContainsKey(rl.MatterID))
                        excludedMatters.Add(rl);
                });
                // Afterwards every summary has a matterMap entry, so the builder's lookup is safe;
                // the page can end up shorter than pageSize.
                excludedMatters.ForEach(item => resultList.Remove(item));
                // Translate to presentation data transfer objects
                return new ItemTrackingList<UIMatterAccountSummary>(PagedListBuilder.Build(resultList, (MatterAccountSummary ma) => new UIMatterAccountSummary(ma, new FormattedMatter(matterMap[ma.MatterID]))));
            }

            #endregion Private Methods

            /// <summary>
            /// Rebuilds the sort specs from the grid's sort descriptors; the next page or count
            /// request uses them.
            /// </summary>
            protected override void Apply(DevExpress.Data.Filtering.CriteriaOperator filterCriteria, ICollection<DevExpress.Data.ServerModeOrderDescriptor> sortInfo)
            {
                // A new list replaces the old one, so earlier sorting is discarded; an empty
                // sortInfo leaves no sort at all.
                _criteria.SortSpecs = new List<SortSpec>();

                foreach (DevExpress.Data.ServerModeOrderDescriptor order in sortInfo)
                {
                    // The column expression loses its brackets, so "[MatterNumber]" becomes
                    // "MatterNumber", sorted ascending unless the descriptor is descending.
                    _criteria.SortSpecs.Add(new SortSpec(order.SortExpression.LegacyToString().Trim('[',']'), (order.IsDesc ? SortOrder.Descending : SortOrder.Ascending)));
                }
            }

            #region Local Fields

            private PrintTrustLedgerViewPresenter _presenter;
            private PrintTrustLedgerFilterCriteria _criteria;

            #endregion Local Fields

            /// <summary>
            /// Queries a single row at page 0 and reads TotalCount from the result to get the full
            /// row count.
            /// </summary>
            protected override int GetCount()
            {
                return FindMatters(0, 1).TotalCount;
            }
        }

        #endregion
    }

    #endregion Presenter

    #region Related Classes

    #endregion Related Classes
}
