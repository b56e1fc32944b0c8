namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Tracking texts of the call-log activity: {0} is the call's subject, {1} the user (or, for a
    /// broadcast, the security role) it goes to.
    /// </summary>
    internal static class TrackingMessages
    {
        public const string REQUEST_CALL_TO_USER = "Requesting the call '{0}' and waiting on '{1}' for confirmation.";
        public const string BROADCAST_CALL_TO_USERS = "Broadcasting request for the call '{0}' to '{1}' users.";
        public const string AUTO_CALL = "Creating the call '{0}' for '{1}'.";
    }
}
