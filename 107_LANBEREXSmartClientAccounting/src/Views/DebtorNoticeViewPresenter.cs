/*
 * Searches debtor notices a page at a time for the view and turns each notice into one merged
 * statement report, and also acts as a batch report task that finds notices from serialized
 * criteria and fills in their distribution arguments. A view search goes from FindDebtorNotices
 * through DoFindDebtorNotices on a background task, and the results are pushed back to the view
 * when it completes. Process builds an optional group cover report and then one report per next
 * debtor plan stage, merges them, and, unless previewing, moves each invoice on in its debtor
 * plan. _criteria is shared state: Process and the parameterless FindAllDebtorActionables read it,
 * so FindDebtorNotices or FindItems must have set it first.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using LANBEREX.Accounting.Interface.DataTypes;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Library;
    using LANBEREX.Infrastructure.Library.DataTypes;
    using LANBEREX.Infrastructure.Library.Threading;
    using LANBEREX.SmartClient.Accounting.BusinessEntities;
    using LANBEREX.SmartClient.Accounting.Reports;
    using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Interface.Services;
    using LANBEREX.WebService.ServiceContracts.DataTypes;
    using global::Common.Logging;
    using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
    using LANBEREX.SmartClient.Accounting.Constants;
    using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
    using DevExpress.XtraReports.UI;

    public class DebtorNoticeViewPresenter : PrintStatementPresenterBase<DebtorNoticeView>, IBatchReportTaskPresenter
    {
        #region Private Fields

        private ItemTrackingList<UIDebtorNotice> _notices;
        private ItemTrackingList<UIDebtorNotice> _selectedNotices;
        private IList<UIDebtorPlan> _debtorPlans;
        private UIDebtorNoticeSearchCriteria _criteria;
        private PageInfo _currentPage;
        /// <summary>
        /// Set while a search runs; a request that arrives in that time still overwrites _criteria
        /// and _currentPage but starts no search of its own.
        /// </summary>
        private bool _reloadingInProgress;
        private Dictionary<long, decimal> matterTrustBalance;

        #endregion

        #region Public Methods

        /// <summary>
        /// Gives the view an empty selected-notices list once the base presenter has readied the
        /// view, so the view has a list to bind before any search runs.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();

            _selectedNotices = new ItemTrackingList<UIDebtorNotice>();
            this.View.UpdateSelectedList(_selectedNotices);
        }

        public void FindDebtorNotices(UIDebtorNoticeSearchCriteria criteria, PageInfo pageInfo)
        {
            _criteria = criteria;
            _currentPage = pageInfo;

            // Drops overlapping requests rather than queuing them, so results always come from the
            // search already in flight.
            if (_reloadingInProgress)
            {
                return;
            }
            _reloadingInProgress = true;

            // The first delegate runs the service calls, and the second runs once they end; the
            // flag is cleared before any error is rethrown so a failed search does not block later
            // ones.
            ExecuteAsync(delegate(ExecutionState args)
            {
                _notices = DoFindDebtorNotices(criteria.GetServiceCriteria(), pageInfo);
                // All debtor plans are fetched again on every search and handed to the view with
                // the notices.
                _debtorPlans = AccountingService.FindDebtorPlans().Select(dp => new UIDebtorPlan(this.EntityTranslatorService.Translate<DebtorPlan>(dp))).ToList();
            },
                delegate(ExecutionState args)
                {
                    _reloadingInProgress = false;

                    if (args.Error == null)
                    {
                        this.View.UpdateSearchResults(_notices, _debtorPlans);
                    }
                    else
                    {
                        throw args.Error;
                    }
                });
        }

        /// <summary>
        /// Forces Invoice grouping unless notice grouping is enabled in config, in which case the
        /// configured grouping replaces whatever the caller set. Each service DebtorNotice is
        /// wrapped as a UIDebtorNotice with two lists built from the same invoices: Invoices as
        /// FormattedInvoice, and InvoicesInfo pairing each invoice with its formatted summary.
        /// </summary>
        private ItemTrackingList<UIDebtorNotice> DoFindDebtorNotices(DebtorNoticeCriteria criteria, PageInfo pageInfo)
        {
            criteria.Grouping = DebtorNoticeGrouping.Invoice;

            if (AccountingConfig.DebtorNotice.EnableNoticeGrouping)
            {
                criteria.Grouping = AccountingConfig.DebtorNotice.DebtorNoticeGrouping;
            }

            var items = PagedListBuilder.Build(AccountingService.FindDebtorNotices(criteria, pageInfo), dn => dn);

            return new DecoratedItemTrackingList<DebtorNotice, UIDebtorNotice>(items, dn => new UIDebtorNotice(dn)
            {
                Invoices = new BindingList<FormattedInvoice>(dn.Invoices.Select(iv => this.EntityTranslatorService.Translate<FormattedInvoice>(iv.Invoice)).ToList()),
                InvoicesInfo = new BindingList<UIDebtorNoticeInvoice>(dn.Invoices.Select(iv => new UIDebtorNoticeInvoice(iv)
                {
                    Invoice = this.EntityTranslatorService.Translate<FormattedInvoiceSummary>(iv.Invoice)
                }).ToList())
            });
        }

        #endregion

        public IEnumerable<IDistributableItem> FindAllDebtorActionables()
        {
            // Reads _criteria, so calling this before a search or FindItems throws a
            // NullReferenceException.
            return FindAllDebtorActionables(_criteria.GetServiceCriteria());
        }

        /// <summary>
        /// Unlike DoFindDebtorNotices, leaves the criteria's Grouping as given. The callback
        /// fetches and translates one page for whatever PageInfo the PagedEnumerable asks for.
        /// </summary>
        private IEnumerable<IDistributableItem> FindAllDebtorActionables(DebtorNoticeCriteria criteria)
        {
            return new PagedEnumerable<UIDebtorNotice>(pageInfo =>
                PagedListBuilder.Build(AccountingService.FindDebtorNotices(criteria, pageInfo),
                    dn => new UIDebtorNotice(dn)
                    {
                        Invoices = new BindingList<FormattedInvoice>(dn.Invoices.Select(iv => this.EntityTranslatorService.Translate<FormattedInvoice>(iv.Invoice)).ToList()),
                        InvoicesInfo = new BindingList<UIDebtorNoticeInvoice>(dn.Invoices.Select(iv => new UIDebtorNoticeInvoice(iv)
                        {
                            Invoice = this.EntityTranslatorService.Translate<FormattedInvoiceSummary>(iv.Invoice)
                        }).ToList())
                    }));
        }

        /// <summary>
        /// Reports are queued in build order and merged in that order, so a cover page, when
        /// present, comes first.
        /// </summary>
        public XtraReport Process(UIDebtorNotice notice, bool showPreview = false)
        {
            var context = new ReportContext();
            ConcurrentQueue<XtraReport> reports = new ConcurrentQueue<XtraReport>();
            if (AccountingConfig.DebtorNotice.EnableNoticeGrouping
                && !string.IsNullOrWhiteSpace(AccountingConfig.DebtorNotice.GroupCoverTemplateID))
            {
                var templateID = AccountingConfig.DebtorNotice.GroupCoverTemplateID;
                // Division comes from the first invoice's matter; with no invoices it is the
                // type's default value.
                var divisionID = notice.Invoices.Select(iv => iv.Matter.DivisionID).FirstOrDefault();
                context.State["DivisionID"] = divisionID;

                // Only the cover report carries the billing contact and includes every invoice of
                // the notice.
                var printData = new UIStatementReportData
                {
                    Criteria = new StatementCriteria
                    {
                        IncludeMatterSummaries = _criteria.IncludeMatterAccountSummary
                    },
                    Client = notice.Client,
                    Matter = notice.Matter,
                    BillingContact = notice.BillingContact,
                    Invoices = notice.InvoicesInfo.Select(ii => ii.Invoice).ToList(),
                    MatterSummaries = notice.MatterSummaries.Select(ms => new UIMatterAccountSummary(ms, new FormattedMatter(this.EntityTranslatorService.Translate<Matter>(ms.Matter)))).ToList()
                };

                var report = ReportRegistryService.CreateReport<StatementReport>("report://LANBEREX.SmartClient.Accounting/ClientStatement", new ReportContext(templateID));
                report.SetClientStatementData(printData);
                reports.Enqueue(report);
            }

            // Invoices are grouped by their next stage (overdue days and stage ID) and printed in
            // ascending overdue days, so a group due at 30 days is printed before one due at 60
            // days.
            notice.InvoicesInfo.GroupBy(iv => new { iv.NextStage.OverdueDays, iv.NextStage.DebtorPlanStageID }).OrderBy(gp => gp.Key.OverdueDays)
               .ForEach(invInfo =>
               {
                   // Every invoice in a group shares the grouping key, so the first one's
                   // NextStage stands for the whole group; groups that generate no notice or have
                   // no template add no report.
                   var currStage = invInfo.Select(iv => iv.NextStage).FirstOrDefault();
                   if (!currStage.GenerateNotice)
                       return;
                   var templateID = currStage.TemplateID;
                   if (string.IsNullOrWhiteSpace(templateID))
                       return;
                   var divisionID = notice.Invoices.Select(iv => iv.Matter.DivisionID).FirstOrDefault();
                   context.State["DivisionID"] = divisionID;
                   var invoices = invInfo.Select(iv => iv.Invoice).ToList();
                   var printData = new UIStatementReportData
                   {
                       Criteria = new StatementCriteria
                       {
                           IncludeMatterSummaries = _criteria.IncludeMatterAccountSummary
                       },
                       Client = notice.Client,
                       Matter = notice.Matter,
                       Invoices = invoices,
                       MatterSummaries = notice.MatterSummaries.Select(ms => new UIMatterAccountSummary(ms, new FormattedMatter(this.EntityTranslatorService.Translate<Matter>(ms.Matter)))).ToList()
                   };

                   var report = ReportRegistryService.CreateReport<StatementReport>("report://LANBEREX.SmartClient.Accounting/ClientStatement", new ReportContext(templateID));
                   report.SetClientStatementData(printData);
                   reports.Enqueue(report);
               });

            // Runs after all reports are built, with one service call per invoice, passing that
            // invoice's next-stage overdue days and today's date; it runs even if no stage
            // produced a report.
            if (!showPreview)
                notice.InvoicesInfo.ForEach(invInfo =>
                {
                    AccountingService.UpdateInvoiceDebtorPlan(
                        new[] { invInfo.Inner.Invoice.Invoice.InvoiceID },
                        false, null,
                        true, invInfo.NextStage.OverdueDays,
                        true, DateTime.Today);
                });

            // With no reports queued, an empty array is passed to the merge.
            return (XtraReport)PrintingService.MergeReport("Debtor Notice", reports.Cast<Object>().ToArray());
        }

        #region IBatchReportTaskPresenter Implementation

        /// <summary>
        /// The assembly-qualified type name identifies this presenter type as the report task.
        /// </summary>
        public string ReportName
        {
            get { return typeof(DebtorNoticeViewPresenter).AssemblyQualifiedName; }
        }

        /// <summary>
        /// The search uses the deserialized criteria as they are. _criteria is only created when
        /// still null, copying IncludeMatterAccountSummary, because Process reads that flag from
        /// _criteria.
        /// </summary>
        public IEnumerable<IDistributableItem> FindItems(string criteria)
        {
            var serviceCriteria = SerializationUtils.GetObject<DebtorNoticeCriteria>(criteria);
            _criteria = _criteria ?? new UIDebtorNoticeSearchCriteria { IncludeMatterAccountSummary = serviceCriteria.IncludeMatterAccountSummary };
            return FindAllDebtorActionables(serviceCriteria);
        }

        /// <summary>
        /// Calls Process without preview, so every distributed notice also advances its invoices'
        /// debtor plans.
        /// </summary>
        public void Process(IDistributableItem item)
        {
            var notice = (UIDebtorNotice)item;

            var report = Process(notice);
            item.Distributable = report;
            // Title is "Statement-", today's date as yyyy-MM-dd, the grouping in brackets, the
            // listing name, and a hex GUID hash so titles on the same day stay apart.
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"]
                = string.Format("Statement-{0}-[{1}]-{2}-{3}", DateTime.Today.ToString("yyyy-MM-dd"), notice.Grouping, notice.ListingDisplayName, Guid.NewGuid().GetHashCode().ToString("x"));

            // Which ID keys are set depends on grouping: Invoice and Plan take matter and client
            // from the first invoice, Client takes the notice's client, BillingContact takes the
            // contact's entity ID; any other value sets none of these keys.
            switch (notice.Grouping)
            {
                case DebtorNoticeGrouping.Invoice:
                case DebtorNoticeGrouping.Plan:
                    item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID"]
                            = notice.Invoices.Select(iv => iv.MatterID).FirstOrDefault();
                    item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"]
                            = notice.Invoices.Select(iv => iv.Client?.ClientID).FirstOrDefault();
                    break;
                case DebtorNoticeGrouping.Client:
                    item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"]
                            = notice.Client?.ClientID;
                    break;
                case DebtorNoticeGrouping.BillingContact:
                    item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.EntityID"]
                             = notice.BillingContact?.Inner.EntityID;
                    break;

            }

            // Set for every grouping, with duplicate matter IDs removed.
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterIDs"]
                           = notice.Invoices.Select(iv => iv.MatterID).Distinct().ToArray();

            item.DistributionProcessStatus = DistributionProcessStatus.Succeeded;
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType"] = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.InvoiceStatement";
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName"] = "DebtorNotice";
            item.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.Function"] = LANBEREX.Infrastructure.Interface.Configuration.SMTPConfig.Functions.DebtorPlan;
        }

        #endregion
    }

    /// <summary>
    /// Holds the view's search inputs; GetServiceCriteria copies them into the service criteria
    /// type.
    /// </summary>
    public class UIDebtorNoticeSearchCriteria : SearchCriteria
    {
        /// <summary>
        /// Builds a new object on each call, so DoFindDebtorNotices changing Grouping does not
        /// alter these UI criteria; the exclude arrays are passed on as the same references.
        /// </summary>
        public DebtorNoticeCriteria GetServiceCriteria()
        {
            var criteria = new DebtorNoticeCriteria
            {
                ClientKeyword = ClientKeyword,
                DebtorPlanID = DebtorPlanID,
                DivisionID = DivisionID,
                Grouping = Grouping,
                InvoicePeriod = InvoicePeriod,
                ResponsiblePersonID = ResponsiblePersonID,
                ActingPersonID = ActingPersonID,
                LastNoticeSentBefore = LastNoticeSentBefore,
                IncludeMatterAccountSummary = IncludeMatterAccountSummary,
                CreditControllerID = CreditControllerID,
                ExcludeInvoiceLabels = ExcludeInvoiceLabels,
                ExcludeClientStatuses = ExcludeClientStatuses,
                IncludeInstalmentPlanInvoices = IncludeInstalmentPlanInvoices,
            };

            return criteria;
        }

        public DateTime? LastNoticeSentBefore
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a search can leave the invoice period open.
        /// </summary>
        public Range<DateTime>? InvoicePeriod
        {
            get;
            set;
        }

        /// <summary>
        /// Null leaves grouping unset here; DoFindDebtorNotices replaces it for view searches.
        /// </summary>
        public DebtorNoticeGrouping? Grouping
        {
            get;
            set;
        }

        public long? DivisionID { get; set; }

        public long? DebtorPlanID { get; set; }

        public string ClientKeyword
        {
            get;
            set;
        }

        public long? MatterID
        {
            get;
            set;
        }

        public long? ResponsiblePersonID
        {
            get;
            set;
        }

        public long? ActingPersonID
        {
            get;
            set;
        }

        /// <summary>
        /// Also read by Process to decide whether matter account summaries go into each statement.
        /// </summary>
        public bool IncludeMatterAccountSummary { get; set; }

        public long? CreditControllerID
        {
            get;
            set;
        }

        public long[] ExcludeInvoiceLabels
        {
            get;
            set;
        }

        public string[] ExcludeClientStatuses
        {
            get;
            set;
        }

        public bool IncludeInstalmentPlanInvoices
        {
            get;
            set;
        }
    }
}
