/*
 * Builds the supplier list report on the shared list report base by passing it a title and four
 * supplier field names at construction, and SetData hands the supplier rows to that base in one
 * call.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>The supplier list in its plainest form: a line a supplier.</summary>
    public class SupplierListReport : BusinessCoreListReport
    {
        public SupplierListReport()
            : base("Suppliers", "FullName", "BillingAddress", "PrimaryAssociateName", "PrimaryAssociateContact")
        {
        }

        public void SetData(IList<FormattedSupplier> suppliers)
        {
            SetRows(suppliers, null);
        }
    }
}
