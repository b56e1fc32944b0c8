/*
 * Shared string keys for reports. REPORTABLE is the model attribute that ReportsUtil.GetModels
 * checks, and DATAMANAGEMENT_SESSION is the session name the ReportsUtil constructor resolves.
 */
namespace CMS.Business.Reports
{
	public class ReportConstants
	{
		#region Constants
		public static readonly string NOTIFICATIONCLASS = "Reports";

		public static readonly string REPORTABLE	= "reportable";
		#endregion
		#region Variables
		#endregion
		#region Constructor
		#endregion
		#region Properties

		public static readonly string DATAMANAGEMENT_SESSION = "ReportDataMgmtSession";
		#endregion
	}
}
