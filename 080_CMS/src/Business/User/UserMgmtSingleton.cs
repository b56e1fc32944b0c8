/*
 * Lazily resolves the UserMgmtSession through SessionResolver on the first access to Session and
 * caches it in a static field for later callers. Any failure is logged and rethrown as a
 * CMSException. Because nothing is cached then, the next access tries again.
 */
using System;

using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.User
{
    /// <summary>
    /// Singleton for the UserMgmtSession
    /// </summary>
    public class UserMgmtSingleton
    {
        private static UserMgmtSession instance;

        /// <summary>
        /// Returns the User Mgmt Session
        /// </summary>
        public static UserMgmtSession Session
        {
            get
            {
                if (instance == null)
                {
                    try
                    {
                        Type type = typeof(UserMgmtSession);
                        if (type == null) throw new CMSException("Failed to resolve User Mgmt Session");
                        instance = (UserMgmtSession) SessionResolver.Resolve(type, "UserMgmtSession");
                        if (instance == null) throw new CMSException("Failed to resolve User Mgmt Session");
                    }                    
                    catch (Exception e )
                    {
                        // The catch also receives the CMSExceptions thrown inside the try, so the
                        // caller always gets a CMSException wrapping the original error.
                        string message = "Failed to resolve User Mgmt Session";
                        CMSLogger.Logger.Error(message, e);
                        throw new CMSException(message, e);
                    }
                }
                return instance;
            }
        }
    }
}
