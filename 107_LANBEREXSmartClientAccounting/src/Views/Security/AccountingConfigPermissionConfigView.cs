/*
 * A user control that edits an accounting-configuration permission through check boxes. LoadData
 * casts the incoming permission and makes it the binding source's data, so the designer's bindings
 * show its values. Commit then copies the task-type and billing-rate check states back into that
 * same object. Checking the manage-all box disables the two specific boxes, and unchecking it
 * enables them again.
 */
using System;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Accounting.Interface.Security;

namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    [Microsoft.Practices.CompositeUI.SmartParts.SmartPart]
    public partial class AccountingConfigPermissionConfigView : DevExpress.XtraEditors.XtraUserControl, IPermissionConfigView
    {
        private AccountingConfigPermission _permission;

        public AccountingConfigPermissionConfigView()
        {
            InitializeComponent();
        }

        #region IPermissionConfigView

        public void LoadData(BDPrincipalPermission permission)
        {
            // A permission of any other subtype throws InvalidCastException here; Commit writes
            // into this field, so it must run after LoadData.
            _permission = (AccountingConfigPermission)permission;
            permissionBindingSource.DataSource = _permission;
        }

        public void Commit()
        {
            _permission.ManageTaskTypes = manageTaskTypesCheckEdit.Checked;
            _permission.ManageBillingRates = manageBillingRateCheckEdit.Checked;
        }

        #endregion

        #region event handlers
        private void manageBillingRatesCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void manageAll_CheckedChanged(object sender, EventArgs e)
        {
            manageTaskTypesCheckEdit.Enabled = manageBillingRateCheckEdit.Enabled = !manageAllCheckEdit.Checked;
        }
        #endregion

    }
}
