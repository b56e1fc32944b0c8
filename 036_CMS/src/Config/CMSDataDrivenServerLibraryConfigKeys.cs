namespace CMS.Config
{
	/// <summary>
	/// Reference for all the config keys for the CMSDataDrivenServerLibrary assembly.
	/// </summary>
	public static class CMSDataDrivenServerLibraryConfigKeys
	{
		#region TimeZone updater
		/// <summary>
		/// The time-zone updater is off unless this key turns it on.
		/// </summary>
		public const string ENABLE_TIMEZONE_UPDATER = "cms.timezoneupdate.enabled";
		public const bool ENABLE_TIMEZONE_UPDATER_DEFAULT = false;
		public const string TIMEZONEUPDATE_MAXIMUM_ATTEMPTS = "cms.timezoneupdate.maximum.attempts";
		/// <summary>
		/// Used when the maximum-attempts key is not set.
		/// </summary>
		public const int TIMEZONEUPDATE_MAXIMUM_ATTEMPTS_DEFAULT = 3;
		#endregion
	}
}
