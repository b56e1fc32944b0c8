/*
 * Contract for a general transaction entry view. Entry can start from an accounting event with a
 * completion callback, from nothing, from a journal id, or from a full set of prefilled fields
 * with allocations. Lookups and an existing transaction are pushed in separately.
 */
using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ITransactionEntryView
    {
        /// <summary>
        /// onSucceeded receives an AccountingEvent. scheduledJobId is nullable, so events without a
        /// job can be loaded.
        /// </summary>
        void LoadEvent(AccountingEvent eventInfo, Guid? scheduledJobId, Action<AccountingEvent> onSucceeded);
        void CreateTransaction();
        void CreateTransaction(long journalId);

        /// <summary>
        /// journalId and isInternal are the only plain value-type parameters. Every other prefill
        /// is nullable or a reference and may be null.
        /// </summary>
        void CreateTransaction(long journalId,
                               long? divisionId,
                               DateTime? entryDate,
                               string description,
                               PaymentMethodType? paymentMethodType,
                               bool isInternal,
                               TransactionType? transactionType,
                               IList<FormattedAllocationTarget> allocations);

        /// <summary>
        /// Six lookup lists arrive in one call.
        /// </summary>
        void UpdateLookUp(IList<FormattedJournal> journals, IList<FormattedAccountingDivision> divisions, IList<PaymentMethodTypeInfo> paymentTypes, IList<TaxReportTypeInfo> taxReportTypes, IList<TaxCodeDefinition> taxCodes, IList<UICostCentre> costCentres);
        void UpdateData(FormattedTransaction transaction);
    }
}
