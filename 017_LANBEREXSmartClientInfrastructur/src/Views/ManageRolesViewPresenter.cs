/*
 * Loads roles from the profile service and turns each stored entitlement blob into permission
 * objects for the role management view. It writes them back when the user commits. The roles live
 * in one change-tracking list that PublishDataToView replaces on every reload. Commit first
 * serializes every role's permissions into Entitlements, then sends only the updated and deleted
 * roles to SaveRoles, then reloads. Closing the view asks for confirmation while that list reports
 * unsaved changes.
 */
#region Using directives
using System;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface; 
using System.Linq;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;
using System.Runtime.Serialization;

using System.Collections.Generic;
using System.Windows.Forms;



#endregion

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    public class ManageRolesViewPresenter : SmartClientPresenter<IManageRolesView>
    {
        #region Fields

        private ItemTrackingList<UIRole> _roles;
               
        #endregion
        
        #region Service Dependencies
        
        [ServiceDependency]
        public IProfileService ProfileService { get; set; }

        [ServiceDependency]
        public IPermissionsRegistryService PermissionRegistry { get; set; }

        /// <summary>
        /// Roles named here sort after all other roles, matched by exact, case-sensitive string
        /// equality.
        /// </summary>
        public string[] ProtectedRoles = new string[] { "Template Administrator", "Administrator", "SystemAdmin", "Evolve Users" };

        #endregion

        public void LoadData()
        {
            this.ReloadData();
        }

        public void ReloadData()
        {
            var roles      = ProfileService.FindRoles();
            this.PublishDataToView(roles);
        }

        private void PublishDataToView(Role[] roles)
        {
            // Keyed by permission name, so a duplicate name from the registry makes ToDictionary
            // throw.
            var allPermInfos = this.PermissionRegistry.FindPermissions().ToDictionary(pi => pi.PermissionName, pi => (UIPermissionInfo)pi);
            // OrderBy on a bool puts false first, so for example Zeta, Administrator and Alpha
            // become Alpha, Zeta, Administrator.
            this._roles = new ItemTrackingList<UIRole>((from r in roles select new UIRole(r))
                .OrderBy(a => this.ProtectedRoles.Contains(a.RoleName))
                .ThenBy(a => a.RoleName)
                .ToList());
            // Rows added through the list start as an empty UIRole.
            this._roles.AddingNew += (s, e) =>
            {
                var role = new UIRole();
                e.NewObject = role;
            };
            foreach (var role in this._roles)
            {
                try
                {
                    // Only a SerializationException is caught. That role then keeps no permissions
                    // and the rest still load, while other exceptions propagate.
                    var store = PermissionStore.Deserialize(role.Entitlements);
                    // Permissions whose names the registry does not list are dropped, so they are
                    // not written back by Commit.
                    PermissionRegistry.ConstructPermissions(store)
                        .Cast<BDPrincipalPermission>()
                        .Where(pp => allPermInfos.ContainsKey(pp.PermissionName))
                        .Select(pp => new UIBDPrincipalPermission(pp, allPermInfos[pp.PermissionName]))
                        .ForEach(pp => role.Permissions.Add(pp));
                }
                catch (SerializationException ex) 
                {
                    Log.Error("Permission store definition could not be read.", ex);
                }
            }
            this.View.OnUpdateData(this._roles);
        }

        public void Commit()
        {
            // Runs for every role, changed or not, and must finish before GetChanges so the saved
            // roles carry the new Entitlements.
            foreach (var defn in this._roles)
            {
                PermissionStore store = new PermissionStore()
                {
                    Permissions = defn.Permissions.Select(pp => new PermissionAggregate()
                    {
                        PermissionName = pp.Inner.PermissionName,
                        PermissionXml = pp.Inner.ToXml().ToString()
                    }).ToList()
                };
                defn.Entitlements = PermissionStore.Serialize(store);
            }

            var changes = this._roles.GetChanges(EntityChangeType.Updates);
            var deletes = this._roles.GetChanges(EntityChangeType.Deletes);
            this.ProfileService.SaveRoles(
                changes.Select(defn => defn.Inner).ToArray(),
                deletes.Select(defn => defn.RoleID).ToArray()
            );
            // Reloading replaces the tracking list, which clears its change state after the save.
            ReloadData();
        }

        public override void OnCloseView()
        {
            if (this._roles != null && this._roles.HasChanges)
            {
                var okToClose = this.MessageBoxService.Show(
                    "It appears you have made changes, are you sure you want to discard your changes?",
                    "Manage Roles",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2);
                // Answering No, the default button, returns before base.OnCloseView, so the view
                // stays open.
                if (okToClose == DialogResult.No)
                {
                    return;
                }
            }
            base.OnCloseView();
        }
        /// <summary>
        /// Builds one fresh permission per registered permission, paired with its registry info.
        /// </summary>
        public IList<UIBDPrincipalPermission> FindAllPermissions()
        {
            return (from pi in this.PermissionRegistry.FindPermissions()
                    select new UIBDPrincipalPermission((BDPrincipalPermission)(object)this.PermissionRegistry.ConstructPermission(pi.PermissionName), (UIPermissionInfo)pi)).ToArray();

        }

        public void DeleteRole(UIRole selected)
        {
            // Saves the deletion at once with no updates, outside the tracking list, which still
            // holds the role until the next reload.
            ProfileService.SaveRoles(new Role[0], new[] { selected.RoleID });
        }
    }
}
