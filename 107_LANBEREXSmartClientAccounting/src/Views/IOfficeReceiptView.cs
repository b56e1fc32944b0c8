/*
 * Office receipt view contract on top of the record-receipt view. It adds a read/write flag and a
 * lookup call that also carries a default reason string. It also adds CreateReceipt overloads
 * keyed on a matter, invoices, a disbursement, an unallocated entry or an accounting event.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IOfficeReceiptView : IRecordReceiptView
    {
        bool ReceiptDisbursementsAtNet { get; set; }
        void UpdateLookUps(IList<FormattedAccountingDivision> divisions, IList<FormattedJournal> journals,
                           string defaultReason, IList<AllocationTargetTypeInfo> targets, IList<TaxCodeDefinition> taxCodes, IList<UICostCentre> costCentres);

        /// <summary>
        /// These overloads differ only by reference parameter type, so a call with a literal null
        /// is ambiguous. The event overload below returns nothing, unlike the others.
        /// </summary>
        FormattedJournalEntry CreateReceipt(FormattedMatter matter);
        FormattedJournalEntry CreateReceipt(IList<FormattedInvoice> invoice);
        FormattedJournalEntry CreateReceipt(FormattedDisbursement disbursement);
        FormattedJournalEntry CreateReceipt(UnallocatedEntry unallocatedEntry);

        void CreateReceipt(AccountingEvent eventData);
    }
}
