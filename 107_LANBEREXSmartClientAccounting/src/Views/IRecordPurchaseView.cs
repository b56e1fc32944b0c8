/*
 * Contract for a purchase entry view. Callers start a purchase, a credit note or a purchase for a
 * matter, or load an existing disbursement set or an accounting event. They then push the set with
 * optional payment entries, two lookup groups and a division/journal pair. SetPurchaseProperties
 * prefills supplier and invoice fields.
 */
using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IRecordPurchaseView
    {
        /// <summary>
        /// Uses a generic event-args wrapper carrying a long, unlike the handler types in the
        /// record-payment and receipt views.
        /// </summary>
        event EventHandler<LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<long>> TransactionCommitted;

        /// <summary>
        /// Only the parameterless form returns the new set; the matter overload and
        /// CreateCreditNote return nothing.
        /// </summary>
        FormattedDisbursementSet CreatePurchase();
        void CreateCreditNote(FormattedSupplier supplier);
        void CreatePurchase(FormattedMatter matter);
        /// <summary>
        /// The editable flag is passed in with the set id rather than set separately.
        /// </summary>
        void LoadPurchase(long disbursementSetId, bool editable);
        /// <summary>
        /// scheduledJobId is nullable, so an event can be loaded without a job.
        /// </summary>
        void LoadEvent(AccountingEvent eventInfo, Guid? scheduledJobId);

        void UpdateView(FormattedDisbursementSet disbursementSet);
        void UpdateView(FormattedDisbursementSet disbursementSet, IList<FormattedLedgerEntry> paymentEntries);

        void UpdateLookUps(IList<BillingStatusTypeInfo> billingStatusTypes, IList<AllocationTargetTypeInfo> targetTypes, IList<TaxCodeDefinition> taxCodes, IList<UICostCentre> costCentres, IList<FormattedDisbursementCategory> categories);
        void UpdateLookUps(IList<FormattedAccountingDivision> divisions, IList<FormattedJournal> journals);

        void SetDivisionJournal(long? divisionId, long? journalId);
        FormattedDisbursement NewAllocation();

        /// <summary>
        /// Supplier id, due date and invoice date are nullable, but totalAmount is a plain decimal,
        /// so every call must supply an amount.
        /// </summary>
        void SetPurchaseProperties(long? supplierID, string supplierName, string supplierAddress, DateTime? dueDate,
                                   string invoiceNumber, string invoiceDescription, DateTime? invoiceDate, decimal totalAmount);
    }
}
