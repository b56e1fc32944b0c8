/*
 * Edits a MatterManagementPermission through a single check box. LoadData must come first: it
 * casts the given permission and makes it the binding source. Commit then writes the check box
 * state to CanChangeDivision.
 */
using LANBEREX.BusinessCore.Interface.Security;
using LANBEREX.Infrastructure.Security;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;

namespace LANBEREX.SmartClient.BusinessCore.Views.Security
{
    [SmartPart]
    public partial class MatterManagementPermissionConfigView : XtraUserControl, IPermissionConfigView
    {
        private MatterManagementPermission _permission;

        public MatterManagementPermissionConfigView()
        {
            InitializeComponent();
        }

        public void LoadData(BDPrincipalPermission permission)
        {
            // A permission that is not a MatterManagementPermission throws InvalidCastException
            // here.
            _permission = (MatterManagementPermission)permission;
            permissionBindingSource.DataSource = _permission;
        }

        public void Commit()
        {
            // Throws NullReferenceException if LoadData was not called first. The value is written
            // straight to the property, so it does not depend on when the binding pushes it.
            _permission.CanChangeDivision = canChangeMatterDivisionCheckEdit.Checked;
        }
    }
}
