using CMS.Business.Util.IManage;
using log4net;

namespace iManage.Jalravel.Interface
{
	public partial class ImanageLoggerHelper
	{
		/// <summary>
		/// The iManage log is kept when the log4net configuration names a logger "iManage"; the first
		/// check hands that logger to IManageLogger.
		/// </summary>
		private bool CheckImanageLoggger()
		{
			var logger = LogManager.Exists("iManage");
			if (logger != null && IManageLogger.Logger == null)
			{
				IManageLogger.CreateInstance(logger);
			}

			return logger != null;
		}
	}
}
