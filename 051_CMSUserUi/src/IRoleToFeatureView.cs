/*
 * Contract for the role-to-feature screen. The controller handles RoleSelected by sending back the
 * role's feature mappings and active users through the two Load methods. RoleToFeatureUpdated
 * edits mark the mappings dirty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CMS.Business.User;
using CMS.Business.Security.Shared;

namespace CMS.User.Ui
{
    public interface IRoleToFeatureView
    {
        event Action<IUserRoleInfo> RoleSelected;
        void LoadFeaturesForRole(IUserRoleInfo userRoleInfo, ReadOnlyCollection<IRoleToFeature> rolesToFeatures);
        void LoadUsersForRole(IUserRoleInfo userRoleInfo, List<IUserInfo> usersForRole);
        event Action<IRoleToFeature> RoleToFeatureUpdated;        
    }
}
