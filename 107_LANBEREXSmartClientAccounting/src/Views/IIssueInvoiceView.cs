/*
 * Invoice issuing wizard host contract whose SetContextMode overloads take a matter, a list of
 * invoices, or both, each with an InvoiceAction. Only the matter-only overload returns bool. The
 * invoice-list overload has optional reload and inPlaceEdit flags that default to false.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IIssueInvoiceView : IWizardHostView
    {
        bool SetContextMode(FormattedMatter matter, InvoiceAction action);

        void SetContextMode(IList<FormattedInvoice> invoice, InvoiceAction action, bool reload = false, bool inPlaceEdit = false);
        
        void SetContextMode(FormattedMatter matter, IList<FormattedInvoice> invoice, InvoiceAction action);
    }
}
