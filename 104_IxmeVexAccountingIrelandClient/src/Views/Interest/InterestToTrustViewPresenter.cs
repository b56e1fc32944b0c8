using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Accounting.Ireland.Client.DataTypes;
using IxmeVex.Accounting.Ireland.Interface;
using IxmeVex.Accounting.Ireland.Interface.Services;
using System.Linq;
using System.Threading.Tasks;
using LANBEREX.SmartClient.BusinessCore;

namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    public class InterestToTrustViewPresenter : BaseAccountingPresenter<InterestToTrustView>
    {
        private ItemTrackingList<UITrustInterestTarget> _selection;
        private ItemTrackingList<UITrustInterestTarget> _result;

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }

        public override void OnViewReady()
        {
            base.OnViewReady();
            //Intiliase data binding object to view
            AccountingClientServices.FindTaxCodeDefinitions();
            // New rows added through binding get a fresh UITrustInterestTarget.
            _selection = new ItemTrackingList<UITrustInterestTarget>();
            _selection.AddingNew += (s, e) =>
            {
                e.NewObject = new UITrustInterestTarget();
            };
            View.OnUpdateData(_selection);

            //Load accounting config
            AccountingService.GetAccountingConfig();
        }

        public ItemTrackingList<UITrustInterestTarget> Results => _result;

        Dictionary<long, UIMatterAccountSummary> allMatterSummaries = new Dictionary<long, UIMatterAccountSummary>();

        /// <summary>
        /// The service call runs on a worker thread; the result is built and handed to the view
        /// after the await.
        /// </summary>
        public async System.Threading.Tasks.Task FindMatters(List<MatterInterest> matterInterests, PageInfo pageInfo)
        {
            var serviceCriteria = new MatterSearchCriteria
            {
                MatterIDs = matterInterests.Select(mi => mi.MatterID).ToArray()
            };


            // Matters are fetched for the given IDs, wrapped as account summaries, then as targets
            // whose AmountToPay comes from the first MatterInterest with the same MatterID; a
            // matter with no such entry would throw on FirstOrDefault().
            ItemTrackingList<UITrustInterestTarget> itemTrackingList = new ItemTrackingList<UITrustInterestTarget>(
                PagedListBuilder.Build(PagedListBuilder.Build(
                    await Task.Run(() => IrishAccountingService.FindMatterAccountSummaries(serviceCriteria, pageInfo)),
                    ma => new UIMatterAccountSummary(ma, ma.Matter == null ? null : new FormattedMatter(EntityTranslatorService.Translate<Matter>(ma.Matter)))),
                    ma => new UITrustInterestTarget(ma) {
                        AmountToPay = matterInterests.Where(mi => mi.MatterID == ma.MatterID).FirstOrDefault().InterestAmount,
                        MatterSummary = allMatterSummaries.GetValueOrDefault(ma.MatterID)
                    }));

            // Results exposes this list, so it is replaced only after the service call returns.
            _result = itemTrackingList;
            View.OnUpdateSearchResult(itemTrackingList);
        }

        public override SummarisedFormattedMatter GetMatterSummary(FormattedMatter matter)
        {
            var result = base.GetMatterSummary(matter);
            // Caches the summary by matter so later FindMatters results can attach it; a repeat
            // call for the same matter overwrites the entry.
            allMatterSummaries[matter.MatterID] = result.MatterAccountSummary;
            return result;
        }

        public void Post(List<MatterInterest> matterInterestCalculated, int officeBankAccountID, int clientBankAccountId, int bankChargesAccountID)
        {
            // Each matter is posted with its own service call, in list order; an exception stops
            // the loop and leaves earlier matters already posted.
            foreach (var matterInterest in matterInterestCalculated)
            {
                IrishAccountingService.ApplyInterest(
                    matterInterest.InterestCalculated,
                    (decimal)matterInterest.InterestAmount,
                    matterInterest.MatterID,
                    officeBankAccountID,
                    clientBankAccountId,
                    bankChargesAccountID,
                    (int)matterInterest.Division.OfficeJournalID,
                    (int)matterInterest.Division.TrustJournalID,
                    matterInterest.From,
                    matterInterest.To);
            }
        }

        public void OpenMatter(long matterId)
        {
            ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem, View, matterId);
        }
    }
}
