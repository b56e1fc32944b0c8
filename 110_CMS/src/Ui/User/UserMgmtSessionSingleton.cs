/*
 * Resolves the user management session from UserSessionProxy on first use and returns that same
 * object afterwards.
 */
using System;
using CMS.Business.Exceptions;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Ui.User
{
    public class UserMgmtSessionSingleton
    {
        private static IUserMgmtSession _instance;
        public static IUserMgmtSession Session
        {
            get
            {
                if (_instance == null)
                {
                    try
                    {
                        _instance = UserSessionProxy.Instance;
                    }
                    catch (Exception ex)
                    {
                        string txt = "Failed to resolve User Mgmt Session";
                        CMSLogger.Logger.Error(txt, ex);
                        // The failure is logged and rethrown with its cause; because _instance
                        // stays null, the next access tries again.
                        throw new CMSException(txt, ex);
                    }
                }
                return _instance;
            }
        }
    }
}
