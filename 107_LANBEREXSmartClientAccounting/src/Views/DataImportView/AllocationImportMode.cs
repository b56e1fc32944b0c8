/*
 * Three allocation import modes with explicit values 0 to 2, which stay fixed even if members are
 * reordered.
 */
namespace LANBEREX.SmartClient.Accounting.Views.DataImportView
{
	public enum AllocationImportMode
	{
		GeneralJournal = 0,
		OfficeReceipt = 1,
		TrustToOffice = 2
	}
}
