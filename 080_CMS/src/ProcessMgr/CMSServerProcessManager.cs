/*
 * Lazily resolves one shared process management session through SessionResolver under the CMS
 * server session name and caches it in a static field. A static ServerStatus sits alongside it,
 * and any caller can read or overwrite it. The private constructor leaves only the static members
 * in use.
 */
using CMS.Business.Exceptions;
using CMS.Business.Process;
using CMS.Business.Util;

namespace CMS.ProcessMgr
{
	public class CMSServerProcessManager
	{
		private static IProcessMgmtSession instance = null;
		private static ServerStatus serverStatus;

		#region Constructor | Destructor
		private CMSServerProcessManager()
		{
		}
		#endregion

		public static IProcessMgmtSession Session
		{
			get
			{
				// The cache stays null after any failure, so the next read of Session tries to
				// resolve again.
				if (instance == null)
				{
					try
					{
						System.Type managementType = typeof(IProcessMgmtSession);
						if (managementType == null)
						{
							string message = "Failed to resolve Process Mgmt Session";
							CMSLogger.Logger.Error(message);
							throw new CMSException(message);
						}
                        instance = (IProcessMgmtSession)SessionResolver.Resolve(managementType, ProcessConstants.CMS_SERVER_PROCESS_MGMT_SESSION);
						if (instance == null)
						{
							string message = "Failed to resolve Process Mgmt Session";
							CMSLogger.Logger.Error(message);
							throw new CMSException(message);
						}

					}
					catch (System.Exception ex)
					{
						// A null result is thrown inside the try, so it is caught here as well,
						// logged a second time and rethrown wrapped in another CMSException.
						string message = "Failed to resolve Process Mgmt Session";
						CMSLogger.Logger.Error(message, ex);
						throw new CMSException(message, ex);
					}
				}
				return instance;
			}
		}

        public static ServerStatus ServerStatus { get => serverStatus; set => serverStatus = value; }
    }
}
