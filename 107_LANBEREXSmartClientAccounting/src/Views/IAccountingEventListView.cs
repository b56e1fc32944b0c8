/*
 * Receives one page of accounting events to show, with PageInfo describing that page.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Interface;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IAccountingEventListView
    {
        void OnUpdateData(IList<UIAccountingEvent> uiEvents, PageInfo pageInfo);
    }
}
