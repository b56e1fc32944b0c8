/*
 * Contract for picking matters: one member receives the current selection as a plain list, and the
 * other receives a paged search result of matter account summaries.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting
{
    public interface IInvoiceSelectMatterView
    {
        void UpdateSelectedList(IList<UIMatterAccountSummary> selectedMatters);
        void UpdateSearchResult(IPagedList<UIMatterAccountSummary> matters);
    }
}
