/*
 * Credit note issuing contract with four entry points, keyed by invoice, matter, supplier or
 * disbursement set id. Matching OnUpdateData overloads receive the credit note and each target;
 * the matter overload also carries a credit balance and an office ledger balance. Two
 * OnUpdateLookUps overloads supply either tax codes, or journals with divisions.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IIssueCreditNoteView
    {
        void IssueForInvoice(long invoiceId);
        void IssueForMatter(long matterId);
        void IssueForSupplier(long supplierId);
        void IssueForDisbursementSet(long disbursementSetId);

        void OnUpdateLookUps(IList<TaxCodeDefinition> taxCode);
        
        void OnUpdateData(CreditNoteInfo creditNote);
        void OnUpdateData(FormattedInvoice invoice);
        void OnUpdateData(FormattedSupplier supplier);
        void OnUpdateData(FormattedMatter matter, decimal creditBalance, decimal officeLedgerBalance);
        void OnUpdateData(FormattedDisbursementSet targetDisbursementSet);
        void OnUpdateLookUps(IList<FormattedJournal> journals, IList<FormattedAccountingDivision> divisions);
    }
}
