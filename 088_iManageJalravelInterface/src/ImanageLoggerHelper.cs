/*
 * Lazily created, lock-guarded singleton that forwards messages to IManageLogger.Logger. The
 * constructor decides once, from CheckImanageLoggger and a non-null logger, whether logging is on.
 * Every Log method does nothing when that flag is false, and the flag is never changed after
 * construction.
 */
using CMS.Business.Util;
using CMS.Business.Util.IManage;
using log4net;
using System;

namespace iManage.Jalravel.Interface
{
	public partial class ImanageLoggerHelper
	{
		private static ImanageLoggerHelper instance = null;
		private static readonly object padlock = new object();
		private bool isEnabled;

		private ImanageLoggerHelper()
		{
			isEnabled = (this.CheckImanageLoggger() && IManageLogger.Logger != null);
		}

		public static ImanageLoggerHelper Instance
		{
			get
			{
				// The lock is taken on every read, not just the first, so at most one instance is
				// ever built.
				lock (padlock)
				{
					if(instance == null)
					{
						instance = new ImanageLoggerHelper();
					}

					return instance;
				}
			}
		}

		public void LogDebug(object message)
		{
			if(isEnabled)
			{
				IManageLogger.Logger.Debug(message);
			}
		}

		public void LogWarn(object message)
		{
			if (isEnabled)
			{
				IManageLogger.Logger.Warn(message);
			}
		}

		public void LogInfo(object message)
		{
			if (isEnabled)
			{
				IManageLogger.Logger.Info(message);
			}
		}

		public void LogInfoFormat(string format, params object[] args)
		{
			if (isEnabled)
			{
				IManageLogger.Logger.InfoFormat(format, args);
			}
		}

		public void LogError(object message)
		{
			if (isEnabled)
			{
				IManageLogger.Logger.Error(message);
			}
		}

		public void LogError(object message, Exception exception)
		{
			if (isEnabled)
			{
				IManageLogger.Logger.Error(message, exception);
			}
		}
	}
}
