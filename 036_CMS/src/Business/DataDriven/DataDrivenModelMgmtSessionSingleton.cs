/*
 * Lazily resolves a single IDataDrivenModelMgmtSession through SessionResolver and caches it,
 * logging any resolve failure and rethrowing it as a CMSException.
 */
using System;
using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// Critical Datadriven modelmgmtsession singleton.
	/// </summary>
	public class DataDrivenModelMgmtSessionSingleton
	{
		private static IDataDrivenModelMgmtSession INSTANCE;

		/// <summary>
		/// This returns a session.
		/// </summary>
		public static IDataDrivenModelMgmtSession Instance
		{
			get
			{
				// If resolution throws, INSTANCE stays null, so the next access tries again.
				if (INSTANCE == null)
				{
					try
					{
						INSTANCE = (IDataDrivenModelMgmtSession)SessionResolver.Resolve(typeof(IDataDrivenModelMgmtSession), DataDrivenConstants.SESSION);
					}
					catch (Exception proces)
					{
						String msg = "Failed to resolve CaseDataDrivenMgmtSession";
						CMSLogger.Logger.Error(msg, proces);
						throw new CMSException(msg, proces);
					}
				}

				return INSTANCE;
			}
		}
	}
}
