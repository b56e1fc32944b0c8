/*
 * Holds the session name constant "SMSMgmtSession".
 */
namespace CMS.SMS.Shared
{
    public static class SMSMgmtSessionName
    {
        public const string Name = "SMSMgmtSession";
    }
}
