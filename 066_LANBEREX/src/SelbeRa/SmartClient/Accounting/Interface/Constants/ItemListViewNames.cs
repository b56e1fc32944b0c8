/*
 * Holds the key string that names the supplier list view.
 */
namespace SelbeRa.SmartClient.Accounting.Interface.Constants
{
	public class ItemListViewNames
	{
		public const string SupplierList = "SupplierList";
	}
}
