/*
 * Decides whether a user may perform every requested operation on a feature under an access
 * control list, granting an operation when any of the user's roles has a matching entry that
 * permits it. Check logs and throws NotAuthorizedException on the first denied operation, and
 * HasPermission turns that exception into a boolean.
 */
using System;
using System.Collections.Generic;
using CMS.Business.User;
using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.Security.Shared
{
  public class AccessControlListController
  {
    public static void Check(IUserInfo userInfo, string featureName, AccessControlList acl, IList<string> operations)
    {
      // A null or empty list places no restriction, so every operation is granted.
      if ((acl == null) || (acl.Entries == null) || (acl.Entries.Count <= 0))
        return;

      bool accessControlled = false;
      foreach (string operation in operations)
      {
        bool hasPermission = false;

        foreach (IUserRoleInfo role in userInfo.UserRoles)
        {
          foreach (AccessControlEntry entry in acl.Entries)
          {
            if (entry.UserRoleId == role.ID)
            {
              hasPermission = entry.HasPermission(new string[] { operation });
              if (hasPermission) break;
            }
          }
          if (hasPermission) break;
        }

        // An empty operations list never reaches this line, so accessControlled stays false and
        // the call is denied.
        accessControlled = hasPermission;
        if (!accessControlled)
          break;
      }

      if (!accessControlled)
      {
        CMSLogger.Logger.Error(string.Format("User {0} does not have access to {1}", userInfo.ID, featureName));
        throw new NotAuthorizedException();
      }
    }

    public static bool HasPermission(IUserInfo userInfo, string featureName, AccessControlList accessControlList, IList<string> operations)
    {
      try
      {
        Check(userInfo, featureName, accessControlList, operations);
        return true;
      }
      catch (NotAuthorizedException)
      {
        return false;
      }
    }
  }
}
