using LANBEREX.Accounting.Interface.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    /// <summary>
    /// Trust Accounting Permission view.
    /// </summary>
    [SmartPart]
    public partial class TrustAccountingPermissionConfigView : XtraUserControl, IPermissionConfigView
    {
        /// <summary>
        /// The trust accounting permission.
        /// </summary>
        private TrustAccountingPermission _permission;
        
        /// <summary>
        /// Class constructor.
        /// </summary>
        public TrustAccountingPermissionConfigView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the specified permission.
        /// </summary>
        /// <param name="permission">The trust accounting permission.</param>
        public void LoadData(LANBEREX.Infrastructure.Security.BDPrincipalPermission permission)
        {
            // The cast throws InvalidCastException if the view is given any permission type other
            // than TrustAccountingPermission.
            _permission = (TrustAccountingPermission)permission;

            // The check boxes bind to this object, so toggling one can update the permission
            // before Commit runs.
            this.permissionBindingSource.DataSource = _permission;
        }

        /// <summary>
        /// Commits any changes to underlying permission.
        /// </summary>
        public void Commit()
        {
            // LoadData must run first; otherwise _permission is null and Commit throws. The four
            // values are written again here from the check boxes.
            _permission.RetainFunds = retainFundsCheckEdit.Checked;
            _permission.DrawProtected = drawProtectedCheckEdit.Checked;
            _permission.AdjustProtected = adjustProtectedCheckEdit.Checked;
            _permission.RecordMatterOverdraw = recordOverdrawCheckEdit.Checked;
        }
    }
}
