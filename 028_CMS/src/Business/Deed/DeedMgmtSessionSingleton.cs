/*
 * Resolves one DeedMgmtSession through SessionResolver the first time Session is read, keeps it in
 * a static field, and returns that cached object on every later read.
 */
using CMS.Business.Util;
using CMS.Business.Doc.Transfer;
using CMS.Business.Doc;
using CMS.Business.Notification;

using CMS.Business.Exceptions;

namespace CMS.Business.Deed
{
	public class DeedMgmtSessionSingleton
	{
		private static DeedMgmtSession _instance;

		public static DeedMgmtSession Session
		{
			get {
				if (_instance == null)
				{
					_instance = (DeedMgmtSession)SessionResolver.Resolve(typeof(DeedMgmtSession), "DeedMgmtSession");
				}
			return _instance; 
			}
		}
	}
}
