/*
 * Loads one page of accounting events that match the given criteria and hands them, each wrapped
 * for display, to an IAccountingEventListView.
 */
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class AccountingEventListViewPresenter : BaseAccountingPresenter<IAccountingEventListView>
    {
        PageInfo _pageInfo;
        AccountingEventCriteria _criteria;

        public void LoadData(AccountingEventCriteria criteria, PageInfo pageInfo)
        {
            _criteria = criteria;
            _pageInfo = pageInfo;

            // Service results are translated to AccountingEvent and placed in a
            // DecoratedItemTrackingList, which builds a UIAccountingEvent for each one through the
            // given factory.
            var events = new DecoratedItemTrackingList<AccountingEvent, UIAccountingEvent>(AccountingService.FindAccountingEvents(_criteria, _pageInfo).Select(ev => EntityTranslatorService.Translate<AccountingEvent>(ev)).ToList(), ae => new UIAccountingEvent(ae));

            View.OnUpdateData(events, pageInfo);
        }
    }
}
