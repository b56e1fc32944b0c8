/*
 * Presenter that fetches one page of interest targets for the list view. LoadData stores the
 * criteria and page, then calls ReloadData, which can be called again to repeat the last search.
 * ExecuteAsync runs the service call in its first delegate and handles completion in the second.
 * State passes between them through the results field.
 */
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.EventArgs;
using LANBEREX.Infrastructure.Library.Security;
using LANBEREX.Infrastructure.Security;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.Commands;

using LANBEREX.SmartClient.Infrastructure.Library.Services;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using System.Windows.Forms;

using LANBEREX.Infrastructure.Interface.Exceptions;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.BuilderStrategies;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class ApplyInterestListViewPresenter : BaseAccountingPresenter<ApplyInterestListView>
    {

        protected override void OnViewSet()
        {
            base.OnViewSet();

        }

        private ApplyInterestTargetCriteria currentCriteria;
        private PageInfo currentPage;
        private IPagedList<ApplyInterestTargetData> results;

        /// <summary>
        /// Stores the criteria and page in fields so ReloadData can reuse them.
        /// </summary>
        public void LoadData(ApplyInterestTargetCriteria criteria, PageInfo pageInfo)
        {
            currentCriteria = criteria;
            currentPage = pageInfo;
            ReloadData();
        }

        public void ReloadData()
        {
            // Uses whatever criteria and page are stored, which are null until LoadData has run.
            ExecuteAsync(es =>
                             {
                                 results = AccountingService.FindApplyInterestTargets(currentCriteria, currentPage);
                             },
                         es =>
                             {
                                 // Rethrowing in the completion callback means the view is not
                                 // updated when the service call fails.
                                 if (es.Error != null)
                                     throw es.Error;

                                 // Each service item is translated to UIApplyInterestTarget. The
                                 // view reads PageIndex, PageSize and TotalCount from this list to
                                 // set its paging.
                                 var targets = new ItemTrackingList<UIApplyInterestTarget>(
                                     PagedListBuilder.Build<ApplyInterestTargetData, UIApplyInterestTarget>(results,
                                         t => EntityTranslatorService.Translate<UIApplyInterestTarget>(t)));

                                 View.OnUpdateData(targets);
                             });
                                
        }


    }
}
