/*
 * Lazily resolves and caches the shared user-list session through SessionResolver under the name
 * "UserListMgmtSession", logging and raising CMSException when resolution fails.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.Userlist
{
  public class UserListMgmtSession
  {
    private static IUserListSession instance;

    public static IUserListSession Session {
      get {
        // A failed resolve leaves instance null, so the next access tries again.
        if(instance == null) {
          try {
            Type remoteInterface = typeof(IUserListSession);
            if(remoteInterface == null) {
              string errMessage = "Failed to resolve User List Mgmt Session";
              CMS.Business.Util.CMSLogger.Logger.Error(errMessage);
              throw new CMSException(errMessage);
            }

            instance = SessionResolver.Resolve(remoteInterface, "UserListMgmtSession") as IUserListSession;

            if(instance == null) {
              string errMessage = "Failed to resolve User List Mgmt Session";
              CMS.Business.Util.CMSLogger.Logger.Error(errMessage);
              throw new CMSException(errMessage);
            }
          }
          catch(Exception ex) {
            string errMessage = "Failed to resolve User List Mgmt Session";
            CMS.Business.Util.CMSLogger.Logger.Error(errMessage, ex);
            throw new CMSException(errMessage, ex);
          }
        }
        return instance;
      }
    }
  }
}
#pragma warning restore 1591
