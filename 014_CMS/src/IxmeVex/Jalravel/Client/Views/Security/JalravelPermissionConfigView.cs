/*
 * Edits a permission's Create, Read, Update and Delete flags through four bound check boxes.
 * LoadData keeps the permission and makes it the binding source's data. Commit writes the check
 * states back into that same object, so the caller's instance changes, and LoadData must run
 * before Commit.
 */
namespace IxmeVex.Jalravel.Client.Views.Security {
    using LANBEREX.Infrastructure.Security;
    using LANBEREX.SmartClient.Infrastructure.Interface.Views;
    using DevExpress.XtraEditors;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using IxmeVex.Jalravel.Interface.Security;

    [SmartPart]
    public partial class JalravelPermissionConfigView : XtraUserControl, IPermissionConfigView {
        private JalravelPermission _permission;

        public JalravelPermissionConfigView() {
            InitializeComponent();
        }

        /// <summary>
        /// The view accepts only a JalravelPermission. Any other permission type fails the cast.
        /// </summary>
        public void LoadData(BDPrincipalPermission permission) {
            this._permission = ((JalravelPermission)permission);
            this.permissionBindingSource.DataSource = this._permission;
        }

        public void Commit() {
            this._permission.Create = this.createCheckEdit.Checked;
            this._permission.Read = this.readCheckEdit.Checked;
            this._permission.Update = this.updateCheckEdit.Checked;
            this._permission.Delete = this.deleteCheckEdit.Checked;
        }
    }
}
