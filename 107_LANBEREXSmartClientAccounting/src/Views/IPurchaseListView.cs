/*
 * Contract for a purchase list on the item-list view. It takes a supplier context and a
 * default-data load, exposes the selected set for reading, and receives data as an async list
 * source plus journal lookups.
 */
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System.Collections.Generic;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IPurchaseListView : IItemListView
    {
        /// <summary>
        /// supplierId is not nullable here, unlike SetContextSupplier on IMatterDisbursementView.
        /// </summary>
        void SetContextSupplier(long supplierId);
        void LoadDefaultData();

        /// <summary>
        /// Read-only, so callers can inspect the selection but cannot set it.
        /// </summary>
        FormattedDisbursementSet SelectedDisbursement { get; }

        void UpdateData(AsyncListSource<FormattedDisbursementSet> disbursements);
        void OnUpdateLookUp(IList<FormattedJournal> journals);
    }
}
