/*
 * Contract for the user-to-role screen. Selecting a user leads to SetUserProperties and then
 * LoadRolesForUser. UserUpdated edits mark the view dirty, and role notifications add, update or
 * remove roles here.
 */
using System;
using CMS.Business.User;
using CMS.Business.Security.Shared;

namespace CMS.User.Ui
{
    public interface IUserToRoleView
    {
        event Action<IUserInfo> UserSelected;

        event Action<IUserInfo> UserUpdated;

        void SetUserProperties(IUserInfo userInfo);
        void LoadRolesForUser(IUserInfo userInfo);
        void AddRole(IUserRoleInfo userRoleInfo);
        void UpdateRole(IUserRoleInfo userRoleInfo);
        void RemoveRole(IUserRoleInfo userRoleInfo);
    }
}
