/*
 * Contract for applying a credit note to an invoice, to a single disbursement, or to a purchase
 * made of several disbursement sets with the credit note balance. Matching OnUpdateData overloads
 * receive each target; the single-record ones also carry a matter account summary.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IApplyCreditNoteView
    {
        void ApplyToInvoice(long invoiceId);
        
        void ApplyToPurchase(long[] disbursementSetIds, decimal creditNoteBalance);

        void ApplyToDisbursement(long disbursementId);

        void OnUpdateData(FormattedDisbursement disbursement, UIMatterAccountSummary summary);
        void OnUpdateData(FormattedInvoice invoice, UIMatterAccountSummary summary);
        void OnUpdateData(IList<FormattedDisbursementSet> purchase, decimal creditNoteBalance);
    }
}
