/*
 * Holds the session name constant "ACLSecurityMgmtSession".
 */
namespace CMS.Security
{
    public static class ACLSecurityMgmtSessionName
    {
        public const string NAME = "ACLSecurityMgmtSession";
    }
}
