/*
 * Configuration key strings for desktop navigation search, application updates and logon, with
 * false defaults for both boolean keys.
 */
namespace CMS.Ui.Desktop
{
    public static class TALDARENTalneViaDesktopConfigKeys
    {
		public const string TALDAREN_NAV_SEARCH_ON = "cms.nav.search.on";
		public const bool TALDAREN_NAV_SEARCH_ON_DEFAULT_VALUE = false;
		public const string TALDAREN_APPLICATION_UPDATE_RUNASSTANDARDUSER = "cms.application.update.user.runasstandard";
		public const bool TALDAREN_APPLICATION_UPDATE_RUNASSTANDARDUSER_DEFAULT = false;
		/// <summary>
		/// Unlike the boolean keys above, this key has no default constant here.
		/// </summary>
		public const string TALDAREN_LOGON_QUESTION = "cms.logon.question";
	}
}
