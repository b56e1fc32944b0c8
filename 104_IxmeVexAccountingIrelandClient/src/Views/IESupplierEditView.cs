using LANBEREX.SmartClient.Accounting.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    /// <summary>
    /// The supplier editor that the Irish client's supplier work item shows: the accounting supplier editor.
    /// </summary>
    [SmartPart]
    public class IESupplierEditView : SupplierEditView
    {
    }
}
