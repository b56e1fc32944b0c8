/*
 * Lets a user set cheque requisition permissions with check boxes bound to a
 * ChequeRequisitionPermission; LoadData binds the object, and Commit copies the box states back
 * into it, so LoadData must be called first.
 */
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Security;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.Infrastructure.Security;


namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    [SmartPart]
    public partial class ChequeRequisitionPermissionConfigView : DevExpress.XtraEditors.XtraUserControl, IPermissionConfigView
    {
        /// <summary>
        /// Set by LoadData and written by Commit, so the caller sees changes on its own object.
        /// </summary>
        private ChequeRequisitionPermission _permission;

        public ChequeRequisitionPermissionConfigView()
        {
            InitializeComponent();
        }

        #region IPermissionConfigView Members

        public void LoadData(BDPrincipalPermission permission)
        {
            // A permission of any other type throws InvalidCastException here.
            _permission = (ChequeRequisitionPermission)permission;
            this.permissionBindingSource.DataSource = this._permission;
        }

        /// <summary>
        /// Each property is copied straight from its own box, with no rule linking them, so
        /// self-request approval can be granted without general approval.
        /// </summary>
        public void Commit()
        {
            _permission.CanRequest = this.requestCheckEdit.Checked;
            _permission.CanApprove = this.approveCheckEdit.Checked;
            _permission.CanApproveSelfRequests = this.approveSelfRequestedCheckEdit.Checked;
            _permission.CanIssue = this.issueChequesCheckEdit.Checked;
            _permission.CanIssueSelfRequests = this.issueSelfRequestedCheckEdit.Checked;
            _permission.CanModifyAll = this.modifyAllCheckEdit.Checked;
        }

        #endregion
    }
}
