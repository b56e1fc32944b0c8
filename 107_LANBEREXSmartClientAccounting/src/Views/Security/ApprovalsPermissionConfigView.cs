/*
 * A user control that edits an approvals permission with two check boxes, one for setting up
 * approvals and one for approving or rejecting any approvable. LoadData casts and binds the
 * permission; Commit copies both box states back onto it and must come after LoadData.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Accounting.Interface.Security;

namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    [Microsoft.Practices.CompositeUI.SmartParts.SmartPart]
    public partial class ApprovalsPermissionConfigView : DevExpress.XtraEditors.XtraUserControl, IPermissionConfigView
    {
        private ApprovalsPermission _permission;

        public ApprovalsPermissionConfigView()
        {
            InitializeComponent();
        }

        #region IPermissionConfigView

        public void LoadData(BDPrincipalPermission permission)
        {
            // Any other subtype throws InvalidCastException.
            _permission = (ApprovalsPermission)permission;
            permissionBindingSource.DataSource = _permission;
        }

        public void Commit()
        {
            _permission.CanSetupApproval = canSetupApprovalEdit.Checked;
            _permission.CanApproveAllApprovables = approveAllCheckEdit.Checked;
        }

        #endregion
    }
}
