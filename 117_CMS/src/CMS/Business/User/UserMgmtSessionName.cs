/*
 * Holds the user management session's name as a single string constant.
 */
namespace CMS.Business.User {
    public static class UserMgmtSessionName {
        public const string NAME = "UserMgmtSession";
    }
}
