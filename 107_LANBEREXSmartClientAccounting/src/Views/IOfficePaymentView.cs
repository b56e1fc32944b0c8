/*
 * Office payment view contract. It extends the record-payment view with a seven-list lookup call,
 * a payment factory that takes a disbursement, event loading and attachment setup.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IOfficePaymentView : IRecordPaymentView
    {
        void UpdateLookUps(IList<FormattedAccountingDivision> divisions, IList<FormattedJournal> journals, IList<AllocationTargetTypeInfo> targetTypes, IList<PaymentMethodType> paymentTypes, IList<TaxCodeDefinition> taxCodes, IList<UICostCentre> costCentres, IList<FormattedDisbursementCategory> categories);
        FormattedJournalEntry CreatePayment(FormattedDisbursement disbursement);
        /// <summary>
        /// scheduleId is nullable, so an event can be loaded with no schedule.
        /// </summary>
        void LoadEvent(AccountingEvent eventData, System.Guid? scheduleId);
        /// <summary>
        /// Takes a storage identifier string rather than the attachment content.
        /// </summary>
        void SetAttachments(string storageID);
    }
}
