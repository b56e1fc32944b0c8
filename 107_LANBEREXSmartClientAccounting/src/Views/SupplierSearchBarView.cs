using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The suppliers' search bar: the keyword that the supplier list searches their names for.
    /// </summary>
    [SmartPart]
    public class SupplierSearchBarView : SearchBarView
    {
    }
}
