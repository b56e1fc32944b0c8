namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
    public class CommandNames
    {
        /// <summary>
        /// Only this command uses a dot before its name where the rest use a slash.
        /// </summary>
        public const string OnOpenSettingsView = "command://LANBEREX.SmartClient.Infrastructure.OnOpenSettingsView";
        public const string OpenReportBrowser = "command://LANBEREX.SmartClient.Infrastructure/OpenReportBrowser";
        public const string OnWorkOffline = "command://LANBEREX.SmartClient.Infrastructure/OnWorkOffline";

        //Login and logout commands
        public const string OnEditMyAccount = "command://LANBEREX.SmartClient.Infrastructure/OnEditMyAccount";
        /// <summary>
        /// The text ends in OnLogOut with a capital O, unlike the constant's name; lookups go by
        /// the string.
        /// </summary>
        public const string OnLogout = "command://LANBEREX.SmartClient.Infrastructure/OnLogOut";


        public const string CustomiseReports = "command://LANBEREX.SmartClient.Infrastructure/CustomiseReports";
        /// <summary>
        /// Names are matched by exact string, so edits must match every registration.
        /// </summary>
        public const string CheckForUpdates = "command://LANBEREX.SmartClient.Infrastructure/CheckForUpdates";
    }
}
