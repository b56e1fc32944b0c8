/*
 * Invoice list contract built on IItemListView. It lists invoices by keywords, client id, matter
 * id or a criteria object, and UpdateView receives one page of formatted invoices together with
 * criteria. SetContextMode overloads narrow the list to a matter or a client, and SetNormalMode
 * does not take either one. Lookups cover status types, debtor plans and employees keyed by long
 * id with a string value.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting
{
    public interface IInvoiceListView : IItemListView
    {
        void SetNormalMode();
        void ListByKeywords(string keywords);
        void ListByClient(long clientId);
        void ListByMatter(long matterId);
        void ListByCriteria(InvoiceSearchCriteria criteria);
        void UpdateView(IPagedList<FormattedInvoice> invoices, InvoiceSearchCriteria criteria);
        void UpdateLookupData(IList<InvoiceStatusTypeInfo> invoiceStatusTypes, IList<UIDebtorPlan> plans, Dictionary<long, string> employees);
        void SetContextMode(FormattedMatter matter);
        void SetContextMode(FormattedClient client);
    }
}
