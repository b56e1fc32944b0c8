/*
 * A user control that edits an anticipated-disbursement permission through one check box for
 * removing attachments. LoadData casts and binds the permission so the box shows its value, and
 * Commit writes the box state back into it.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Accounting.Interface.Security;

namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    [Microsoft.Practices.CompositeUI.SmartParts.SmartPart]
    public partial class AnticipatedDisbursementConfigView : DevExpress.XtraEditors.XtraUserControl, IPermissionConfigView
    {
        private AnticipatedDisbursementPermission _permission;

        public AnticipatedDisbursementConfigView()
        {
            InitializeComponent();
            this.Text = "Anticipated Disbursement Config";
        }

        #region IPermissionConfigView

        public void LoadData(BDPrincipalPermission permission)
        {
            // Casting a different permission subtype throws InvalidCastException; Commit relies on
            // this field being set first.
            _permission = (AnticipatedDisbursementPermission)permission;
            permissionBindingSource.DataSource = _permission;
        }

        public void Commit()
        {
            _permission.CanRemoveAttachment = removeAttachmentEdit.Checked;
        }

        #endregion
    }
}
