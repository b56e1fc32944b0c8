/*
 * Edits a SafeCustodyPermission through six check boxes, each bound in the designer to one of its
 * boolean properties. LoadData casts the given permission and sets it as the binding source, so
 * the boxes show its current values. Commit must follow LoadData, since it writes each box's
 * Checked state back to the matching property.
 */
using LANBEREX.BusinessCore.Interface.Security;
using LANBEREX.Infrastructure.Security;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;

namespace LANBEREX.SmartClient.BusinessCore.Views.Security
{
    [SmartPart]
    public partial class SafeCustodyPermissionConfigView : XtraUserControl, IPermissionConfigView
    {
        private SafeCustodyPermission _permission;

        public SafeCustodyPermissionConfigView()
        {
            InitializeComponent();
        }

        public void LoadData(BDPrincipalPermission permission)
        {
            // Throws InvalidCastException if the permission is a different BDPrincipalPermission
            // subtype.
            _permission = (SafeCustodyPermission)permission;
            permissionBindingSource.DataSource = _permission;
        }

        public void Commit()
        {
            // Each property is set explicitly, so the stored value matches the box even if the
            // binding has not pushed it yet. A new check box needs both a designer binding and a
            // line here.
            _permission.CanEdit = canEditCheckEdit.Checked;
            _permission.CanManageConfig = manageConfigCheckEdit.Checked;
            _permission.CanCheckOut = canCheckOutCheckEdit.Checked;
            _permission.CanDelete = canDeleteCheckEdit.Checked;
            _permission.CanChangeCheckOutBy = canChangeCheckOutByEdit.Checked;
            _permission.CanChangeCheckOutOn = canChangeCheckOutOnEdit.Checked;
        }
    }
}
