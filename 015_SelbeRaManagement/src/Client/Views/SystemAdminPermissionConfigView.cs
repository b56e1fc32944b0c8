/*
 * Shows one check box bound to a SystemAdminPermission: LoadData copies the permission's flag into
 * the box and Commit writes the box back into the same object, so LoadData must come first.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.Management.Interface.Security;

namespace SelbeRa.Management.Client.Views
{
    /// <summary>The settings of the system administration permission: whether its holders may view the current users.</summary>
    [SmartPart]
    public class SystemAdminPermissionConfigView : XtraUserControl, IPermissionConfigView
    {
        private readonly CheckEdit viewCurrentUsersCheckEdit = new CheckEdit { Text = "View current users", Dock = DockStyle.Top };
        private SystemAdminPermission _permission;

        public SystemAdminPermissionConfigView()
        {
            Controls.Add(viewCurrentUsersCheckEdit);
        }

        public void LoadData(BDPrincipalPermission permission)
        {
            // Throws InvalidCastException for any other permission type.
            _permission = (SystemAdminPermission)permission;
            viewCurrentUsersCheckEdit.Checked = _permission.ViewCurrentUsers;
        }

        public void Commit()
        {
            // Changes the loaded permission in place; nothing is saved here.
            _permission.ViewCurrentUsers = viewCurrentUsersCheckEdit.Checked;
        }
    }
}
