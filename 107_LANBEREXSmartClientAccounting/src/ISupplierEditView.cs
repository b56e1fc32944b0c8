/*
 * Supplier editor contract with three entry modes, edit, view and create; edit and view take a
 * supplier id. The other members receive the supplier, its tax code choices and its detail
 * history.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.Accounting
{
    public interface ISupplierEditView
    {
        void EditSupplier(long supplierId);
        void ViewSupplier(long supplierId);
        void CreateSupplier();

        void UpdateView(FormattedSupplier supplier);
        void OnUpdateData(FormattedSupplier supplier, List<TaxCodeDefinition> taxCodes);
        void OnUpdateHistory(IList<SupplierDetailHistory> history);
    }
}
