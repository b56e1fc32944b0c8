/*
 * Holds a constant naming the Outlook add-in management session.
 */
namespace CMS.Business.OfficeAddIn
{
	public class OutlookAddInConstants
	{
		public const string SESSION = "OutlookAddInMgmtSession";
	}
}
