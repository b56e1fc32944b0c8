/*
 * Contract for a client picker. It shows a paged search result and, through a separate call, the
 * list of clients already chosen.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ISelectClientView
    {
        void UpdateSearchResults(IPagedList<UIClientAccountSummary> searchResults);
        void UpdateSelectedList(IList<UIClientAccountSummary> selectedClients);
    }
}
