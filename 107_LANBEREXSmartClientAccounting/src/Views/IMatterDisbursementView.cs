/*
 * Contract for a disbursement list built on the item-list view. Callers set context (supplier,
 * disbursement type, list mode and multi-select). They push a paged result, the matter and four
 * lookup lists, and Find takes a criteria object directly.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IMatterDisbursementView : IItemListView
    {
        void UpdateView(IPagedList<FormattedDisbursement> disbursements);

        void UpdateView(FormattedMatter matter);

        void UpdateLookUp(IList<TaxCodeDefinition> taxCodes,
                          IList<BillingStatusTypeInfo> billingStatuses,
                          IList<PaymentStatusTypeInfo> paymentStatuses,
                          IList<DisbursementTypeInfo> disbursementTypes);

        /// <summary>
        /// Nullable, so callers may pass no supplier.
        /// </summary>
        void SetContextSupplier(long? supplierId);

        /// <summary>
        /// Nullable, so no disbursement type need be given.
        /// </summary>
        void SetContextDisbursementType(DisbursementType? type);

        /// <summary>
        /// The mode enum is nested inside DisbursementSearchBar, so this contract depends on that
        /// control type.
        /// </summary>
        void SetContextMode(DisbursementSearchBar.DisbursementListContextMode mode);

        void SetMultiSelectOption(bool enable);

        /// <summary>
        /// Takes the whole criteria object rather than individual filter values.
        /// </summary>
        void Find(DisbursementSearchCriteria disbursementSearchCriteria);
    }
}
