/*
 * Resolves the WillMgmtSession through SessionResolver the first time Session is read, caches it
 * in a static field, and returns that cached object afterwards.
 */
using CMS.Business.Util;
namespace CMS.Business.Will
{
	public class WillMgmtSessionSingleton
	{
		private static WillMgmtSession _instance;

		public static WillMgmtSession Session
		{
			get {
				if (_instance == null)
				{
					_instance = (WillMgmtSession)SessionResolver.Resolve(typeof(WillMgmtSession), "WillMgmtSession");
				}
			return _instance; 
			}
		}
	}
}
