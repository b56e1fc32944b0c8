/*
 * Holds the name under which the security management session is resolved through SessionResolver.
 */
namespace CMS.Business.Security.Shared {
    public static class SecurityMgmtSessionName {
        public const string NAME = "SecurityMgmtSession";
    }
}
