/*
 * Resolves the user list session named "UserListMgmtSession" on first access and caches it in a
 * static field. Any failure is logged and reported as a CMSException, and the field stays null, so
 * the next access tries again.
 */
using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.Userlist {
    public class UserListMgmtSessionSingleton {
        private static IUserListSession instance = null;

        public static IUserListSession Session {
            get {
                if (instance == null) {
                    try {
                        System.Type sessionType = typeof(IUserListSession);
                        if (sessionType == null) {
                            string error = "Failed to resolve User List Mgmt Session";
                            CMSLogger.Logger.Error(error);
                            throw new CMSException(error);
                        }

                        instance =
                            (IUserListSession)SessionResolver.Resolve(sessionType, "UserListMgmtSession");
                        // A resolver that returns null is treated as a failure, not cached as a
                        // valid session.
                        if (instance == null) {
                            string error = "Failed to resolve User List Mgmt Session";
                            CMSLogger.Logger.Error(error);
                            throw new CMSException(error);
                        }
                    } catch (System.Exception e) {
                        string error = "Failed to resolve User List Mgmt Session";
                        CMSLogger.Logger.Error(error, e);
                        throw new CMSException(error, e);
                    }
                }

                return instance;
            }
        }
    }
}
