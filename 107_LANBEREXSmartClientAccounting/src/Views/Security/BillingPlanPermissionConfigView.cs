/*
 * Lets a user set billing plan permissions with two bound check boxes; Commit writes into the
 * object LoadData stored, so LoadData must run first.
 */
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    /// <summary>
    /// Display class for making a billing plan permission object.
    /// </summary>
    [SmartPart]
    public partial class BillingPlanPermissionConfigView : DevExpress.XtraEditors.XtraUserControl, IPermissionConfigView
    {
        private BillingPlanPermission _permission;

        public BillingPlanPermissionConfigView()
        {
            InitializeComponent();
        }

        #region IPermissionConfigView Members

        public void LoadData(BDPrincipalPermission permission)
        {
            // A permission of any other type throws InvalidCastException here.
            _permission = (BillingPlanPermission)permission;
            permissionBindingSource.DataSource = _permission;
        }

        public void Commit()
        {
            // Viewing the tab and reading matters are granted whatever the boxes say.
            _permission.CanViewTab = true;
            _permission.CanReadMatter = true;
            // Global edit implies matter edit: with only the global box checked, CanEditMatter
            // still becomes true.
            _permission.CanEditMatter = this.canMatterEdit.Checked || this.canGlobalEdit.Checked;
            _permission.CanEditGlobal = this.canGlobalEdit.Checked;
        }

        #endregion
    }
}
