/*
 * Finds matters and their account summaries for pre-billing and turns each into a matter pre-bill
 * report, either for the interactive view or for a batch report task. DoFindMatters is the shared
 * search. It asks the accounting service for one page of summaries, loads the matching matters
 * from the business core, and pairs each summary with its formatted matter. The view path runs
 * that search in the background and hands the page, with the selection list, to the view. The
 * batch path deserializes criteria in FindItems and then calls Process for each item, which builds
 * the report and fills the distribution arguments. Process reads the billing period from
 * _criteria, so a search or FindItems must have set it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Module;
using LANBEREX.SmartClient.Infrastructure.Module.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.Accounting.Resources;
using LANBEREX.Infrastructure.Resources;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.ObjectBuilder;
using DevExpress.XtraGrid.Views.Layout;
using Microsoft.Win32;
using LANBEREX.SmartClient.Infrastructure.Module.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Interface.Constants;
using System.Runtime.Remoting.Messaging;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using DistributionItemArgKey = LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Two saved layouts held as raw bytes and serialized through the data contract with the rest
    /// of the base config.
    /// </summary>
    [DataContract]
    internal class PrintPreBillViewConfig : BaseConfig
    {
        [DataMember]
        public byte[] SearchViewLayout { get; set; }

        [DataMember]
        public byte[] SelectionViewLayout { get; set; }

    }

    public partial class PrintPreBillViewPresenter : BaseAccountingPresenter<PrintPreBillView>,
        IBatchReportTaskPresenter
    {
        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }

        #region fields

        /// <summary>
        /// Selected matters; the same list is handed to the view with every new result page.
        /// </summary>
        private IList<UIMatterAccountSummary> selection = new ItemTrackingList<UIMatterAccountSummary>();

        /// <summary>
        /// Written by the background step of FindMatters and read by its completion step, which
        /// passes it to the view.
        /// </summary>
        private PagedList<UIMatterAccountSummary> _resultBindingList;

        private PrintPreBillFilterCriteria _criteria;

        /// <summary>
        /// Guards against overlapping searches: a FindMatters call made while this is set returns
        /// without searching.
        /// </summary>
        private bool _reloadingInProgress;

        #endregion

        #region IBatchReportTaskPresenter

        /// <summary>
        /// Each page is fetched by running DoFindMatters with the PageInfo the paged enumerable
        /// asks for, using whatever _criteria holds when that page is requested.
        /// </summary>
        public IEnumerable<IDistributableItem> FindMatters()
        {
            return new PagedEnumerable<UIMatterAccountSummary>(delegate (PageInfo pageInfo)
            {
                return PagedListBuilder.Build(DoFindMatters(_criteria, pageInfo), delegate (UIMatterAccountSummary i)
                {
                    return i;
                });
            });
        }

        #endregion  

        #region IBatchReportTaskPresenter

        /// <summary>
        /// Report address the batch task uses for every item this presenter processes.
        /// </summary>
        string IBatchReportTaskPresenter.ReportName
        {
            get { return "report://Accounting/MatterPreBillReport"; }
        }

        IEnumerable<IDistributableItem> IBatchReportTaskPresenter.FindItems(string criteria)
        {
            // The batch task carries its criteria as a serialized string; these deserialized
            // criteria are used for the search and kept as _criteria, whose billing period Process
            // reads.
            var serviceCriteria = SerializationUtils.GetObject<PrintPreBillFilterCriteria>(criteria);
            _criteria = serviceCriteria;
            return new PagedEnumerable<UIMatterAccountSummary>(delegate (PageInfo pageInfo)
            {
                return PagedListBuilder.Build(DoFindMatters(serviceCriteria, pageInfo), delegate (UIMatterAccountSummary i)
                {
                    return i;
                });
            });
        }

        /// <summary>
        /// The cast means only items produced by FindItems or FindMatters can be processed. The
        /// title has the form PreBill-yyyy-MM-dd-[matter number], using today's date. If Process
        /// throws, none of the arguments are set and the status is not marked Succeeded.
        /// </summary>
        void IBatchReportTaskPresenter.Process(IDistributableItem item)
        {
            var matter = (UIMatterAccountSummary)item;
            var report = Process(matter);
            item.Distributable = report;

            item.DistributionArgs[DistributionItemArgKey.DistributableTitle] =
                string.Format("PreBill-{0}-[{1}]", DateTime.Today.ToString("yyyy-MM-dd"), matter.MatterNumber);
            item.DistributionArgs[DistributionItemArgKey.MatterID] = matter.MatterID;
            item.DistributionArgs[DistributionItemArgKey.ClientID] = matter.ClientID;
            item.DistributionProcessStatus =
                Infrastructure.Interface.Constants.DistributionProcessStatus.Succeeded;
            item.DistributionArgs[DistributionItemArgKey.DistributableItemType] =
                "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.PreBillReport";
            item.DistributionArgs[DistributionItemArgKey.DistributableItemTypeName] = "Matter Pre-Bill";
        }

        #endregion

        /// <summary>
        /// The matters the pre-bill criteria find, a page at a time, with their account summaries:
        /// the matter criteria (division, persons, client, matter) and the accounting ones (the
        /// billing period, the least unbilled amounts, whether non-billable matters count). A
        /// summary whose matter the business core does not find is left out.
        /// </summary>
        PagedList<UIMatterAccountSummary> DoFindMatters(PrintPreBillFilterCriteria criteria, PageInfo pageInfo)
        {
            PagedList<MatterAccountSummary> resultList = AccountingService.FindMatterAccountSummariesWithCriteria(new MatterSearchCriteria
            {
                DivisionID = criteria.DivisionID,
                ClientID = criteria.ClientID,
                ActingEmployeeID = criteria.ActingPersonID,
                ResponsibleEmployeeID = criteria.ResponsiblePersonID,
                MatterIDs = criteria.MatterID.HasValue ? new[] { criteria.MatterID.Value } : null
            },
            new MatterAccountingCriteria
            {
                BillingPeriodStart = criteria.StartDate,
                BalancesAsAt = criteria.EndDate,
                MinWip = criteria.MinWip,
                MinDisbursement = criteria.MinDisbursement,
                MinAnticipatedDisbursement = criteria.MinAnticipatedDisbursement,
                MinCost = criteria.MinCost,
                IncludeNoBillableItem = criteria.IncludeNonBillable
            }, new SummaryAmountType[0], pageInfo, false);

            // Distinct IDs, so a matter appearing in several summaries is fetched once. The
            // PageInfo below asks for up to Int32.MaxValue rows, so all of them come back in a
            // single call.
            long[] matterIDs = resultList.Select(mt => mt.MatterID).Distinct().ToArray();
            Dictionary<long, Matter> matterMap = BusinessCoreService.FindMattersByCriteriaSet(new MatterSearchCriteria { MatterIDs = matterIDs }, new PageInfo(0, Int32.MaxValue))
                .Results.Select(ma => EntityTranslatorService.Translate<Matter>(ma)).ToDictionary(mt => mt.MatterID);
            // Matches are copied out with ToList first, so resultList is not changed while it is
            // being enumerated. For example, if 3 summaries come back and one matter is not found,
            // 2 remain, and the lookup below cannot miss.
            resultList.Where(rl => !matterMap.ContainsKey(rl.MatterID)).ToList().ForEach(item => resultList.Remove(item));
            // Each remaining summary is wrapped with its formatted matter from the map built
            // above.
            return PagedListBuilder.Build(resultList, (MatterAccountSummary ma) => new UIMatterAccountSummary(ma, new FormattedMatter(matterMap[ma.MatterID])));
        }

        #region service operations

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void FindMatters(PrintPreBillFilterCriteria criteria, PageInfo pageInfo)
        {
            if (_reloadingInProgress) return;
            _reloadingInProgress = true;

            try
            {
                // The first delegate does the search off the UI path. The second shows the result
                // with the current selection and clears the guard so the next search can run.
                ExecuteAsync(args =>
                {
                    _resultBindingList = DoFindMatters(criteria, pageInfo);
                }, args =>
                {
                    View.OnUpdateData(_resultBindingList, selection);

                    _reloadingInProgress = false;
                }, null);
            }
            catch (Exception e)
            {
                // Clears the guard when starting the work fails, so later searches are not blocked
                // for good.
                _reloadingInProgress = false;
                throw e;
            }
        }

        /// <summary>
        /// The billing period always comes from _criteria, set by the last search or by FindItems.
        /// </summary>
        public MatterAccountingReport Process(UIMatterAccountSummary matter)
        {
            // A non-interactive target with every ledger and section switched on and only billable
            // items shown. The billing period is copied from _criteria, or left null when it has
            // none.
            var target = new PrintMatterSummaryTarget()
            {
                ReportTitle = "Matter Pre-bill Report",
                Matter = matter.FormattedMatter,
                ShowDisbursements = true,
                ShowFees = true,
                ShowOfficeLedger = true,
                ShowTrustLedger = true,
                BillingPeriod = _criteria.BillingPeriod.HasValue
                    ? new Range<DateTime>(_criteria.BillingPeriod.Value.Min, _criteria.BillingPeriod.Value.Max)
                    : default(Range<DateTime>?),
                ShowBillableOnly = true,
                NonUserInteractive = true
            };

            // The action fills target.Report, which is read back once Execute returns.
            ActionCatalog.Execute("O:Accounting.PrintMatterPreBillReport", WorkItem, this, target);
            return target.Report;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Builds the UI summary from the matter embedded in the service summary, with no
        /// business-core lookup.
        /// </summary>
        UIMatterAccountSummary Convert(WebService.ServiceContracts.DataTypes.MatterAccountSummary ma)
        {
            return new UIMatterAccountSummary(ma, new FormattedMatter(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Matter>(ma.Matter)));
        }

        #endregion

    }
}
