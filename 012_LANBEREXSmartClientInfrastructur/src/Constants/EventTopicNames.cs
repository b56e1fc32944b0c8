namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
	public class EventTopicNames : LANBEREX.Infrastructure.Interface.Constants.EventTopicNames
    {
        public const string ApplicationClosing = "ApplicationClosing";
		public const string ApplicationClosed = "ApplicationClosed";
		public const string StatusUpdate = "StatusUpdate";
		public const string RestoreAndBringToFront = "RestoreAndBringToFront";
        
		/// <summary>
		/// These use an "E:" prefix and dotted paths; each one is only the exact string shown.
		/// </summary>
		public const string AuthenticationViewOpened = "E:Infrastructure.Interface.AuthenticationViewOpened";
		public const string Authenticating = "E:Instructure.Interface.Authenticating";
		public const string Authenticated = "E:Instructure.Interface.Authenticated";
		public const string SettingsViewOpened = "E:Infrastructure.Interface.SettingsViewOpened";
		public const string ShowErrorMessage = "E:Infrastructure.Interface.ShowErrorMessage";
        
        /// <summary>
        /// Because these are constants, the compiler joins the concatenated literals into one
        /// string. The result has the same form as VisualStyleUpdated below, which is written as a
        /// single literal.
        /// </summary>
        public const string ServerDiscoveryServerFound = "event://" + "LANBEREX.SmartClient.Infrastructure" + "/ServerDiscoveryServerFound";
        public const string ServiceEndPointUpdated = "event://" + "LANBEREX.SmartClient.Infrastructure" + "/ServiceEndPointUpdated";
        public const string ConnectionStatusChanged = "event://" + "LANBEREX.SmartClient.Infrastructure" + "/ConnectionStatusChanged";
        public const string MainMenuRefreshRequested = "event://" + "LANBEREX.SmartClient.Infrastructure" + "/MainMenuRefreshRequested";
        public const string DocumentQuickFileRequested = "DocumentQuickFileRequested";

        public const string RecentlyUsedEntityUpdated = "event://" + "LANBEREX.SmartClient.Infrastructure" + "/RecentlyUsedEntityUpdated";
        public const string MainContextWorkspaceRequestSize = "event://" + "LANBEREX.SmartClient.Infrastructure" + "/MainContextWorkspaceRequestSize";
        public const string AlertIssued = "event://" + "LANBEREX.SmartClient.Infrastructure" + "/AlertIssued";
        public const string VisualStyleUpdated = "event://LANBEREX.SmartClient.Infrastructure/VisualStyleUpdated";

        public const string ApplicationTitleUpdated = "event://" + "LANBEREX.SmartClient.Infrastructure" + "/ApplicationTitleUpdated";
    }
}
