/*
 * Contract for a supplier list on the item-list view. It takes a paged supplier result, a
 * read/write default-load flag, and extension column values keyed by supplier.
 */
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ISupplierListView : IItemListView
    {
        void OnUpdateView(IPagedList<FormattedSupplier> suppliers);
        bool LoadDefaultData { get; set; }
        /// <summary>
        /// Each supplier maps to a concurrent dictionary of string-keyed object values.
        /// </summary>
        void OnUpdateExtensionColumnValues(IDictionary<FormattedSupplier, ConcurrentDictionary<string, object>> allExtensionValues);
    }
}
