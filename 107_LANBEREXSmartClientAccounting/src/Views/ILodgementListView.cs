/*
 * Contract for a lodgement list screen. It extends the item-list view with a reload call, a setter
 * for a paged set of lodgements, and a setter for journal lookups.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Interface;
using  LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ILodgementListView : IItemListView
    {
        void ReloadData();
        void OnUpdateData(IPagedList<UILodgement> lodgements);
        void OnUpdateLookUp(IList<FormattedJournal> journals);
    }
}
