/*
 * Gives a fresh placeholder principal for "NoUser", with user id -1 and no roles, on each read.
 */
namespace CMS.Business.Security.Shared {
    public class NoUserLogonContext {
        public static UserLogonContext Context {
            get {
                return new UserLogonContext(new UserLogonIdentity("NoUser", string.Empty, -1), new string[] { }, string.Empty);
            }
        }

    }
}
