using System;
using CMS.Business.Util;
using CMS.Business.User;

namespace CMS.Util
{
    /// <summary>
    /// Static helper class to determine whether a given user has a proper password to log in to application
    /// </summary>
    public static class UserLogonHelper
    {
        public static bool MatchesAdminPassword(IUserInfo userInfo, string enteredPassword)
        {
            return false;
        }

        /// <summary>
        /// Method to determine whether its a match
        /// </summary>
        public static bool IsValidUserPassword(IUserInfo userInfo, string enteredPassword)
        {
            string enteredPasswordHash = PasswordAuthenticationUtil.ComputeSaltedHash(enteredPassword, userInfo.SecurityGuid);

            return string.Equals(userInfo.Password, enteredPasswordHash) || ((string.IsNullOrEmpty(userInfo.Password) && string.IsNullOrEmpty(enteredPassword)));
        }
    }
}
