using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.FollowUp;
using CMS.Business.Plugin;
using CMS.Business.User;
using CMS.Security.Shared;

namespace CMS.Security
{
    /// <summary>
    /// Case access control against the directory, plus the map between local IDs and external IDs.
    /// </summary>
    public interface IACLSecurityMgmtSession
    {
        /// <summary>
        /// Checks to see if the user has permission to view the case.
        /// </summary>
        /// <param name="userId">The ID of the user to check the permission for.</param>
        /// <param name="infoDes">The case info descriptor to check the permission for.</param>
        /// <returns>True if the user has permission, otherwise false.</returns>
        bool HasPermission(int userId, IDDInfoDescriptor infoDes);

        /// <summary>
        /// Given a case descriptor and the permissions you want to set for it, will set the equivalent in LDAP or AD
        /// for the user roles that you have.
        /// </summary>
        /// <param name="infoDes">The case info descriptor you are using to set the case permissions for each user role.</param>
        /// <param name="permissions">The permissions you want to set for all users.</param>
        /// <param name="userId">The ID of the user making this call (not who the permissions are for).</param>
        /// <returns>True if permissions were set successfully, otherwise false.</returns>
        bool SetPermissions(IDDInfoDescriptor infoDes, CasePermissions permissions, int userId);

        /// <summary>
        /// Gets all of the case IDs that have permissions.
        /// </summary>
        /// <returns>A collection of case IDs.</returns>
        Dictionary<int, CasePermissions> GetAllCasePermissions();

        /// <summary>
        /// Gets the user roles and the case models that are ecluded for them.
        /// </summary>
        /// <returns>User Roles mapped to case model IDs.</returns>
        Dictionary<string, List<string>> GetUserRolesToExcludedCaseModels();

        /// <summary>
        /// Gets the permissions applying to the case, using the CaseSecurityRoles. (Use HasPermission if you want the current user permissions).
        /// </summary>
        /// <param name="infoDes">The case info descriptor to check the permissions for.</param>
        /// <param name="permissions">Returns the case permissions for the current user.</param>
        /// <returns>True if the case had permissions passed back, otherwise the case has no permissions.</returns>
        bool GetPermissions(IDDInfoDescriptor infoDes, out CasePermissions permissions);

        /// <summary>
        /// Creates a record in the ACL Map for future use.
        /// </summary>
        /// <param name="id">The FK to the core OE record.</param>
        /// <param name="externalId">The ID that the external system uses to store it as.</param>
        void CreateACLMap(int id, string externalId);

        /// <summary>
        /// Gets the entry that maps the OE ID to the externalID in the case ACL Map in the core OE Database.
        /// </summary>
        /// <param name="externalId">The ID that the external system uses to store it as.</param>
        /// <returns>The tuple of the correlation between the OE ID and the external ID.</returns>
        Tuple<int, string> GetACLMap(string externalId);

        /// <summary>
        /// Sets and gets the entities allowed by default.
        /// </summary>
        void SetDefaultWhitelistResources(List<ISecurityEntity> whitelistEntities);
        List<ISecurityEntity> GetDefaultWhitelistResources();
    }
}
