using LANBEREX.Accounting.Interface.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    /// <summary>
    /// Work item entry permission config view.
    /// </summary>
    [SmartPart]
    public partial class WorkItemEntryPermissionConfigView : XtraUserControl, IPermissionConfigView
    {
        /// <summary>
        /// The work item entry permission.
        /// </summary>
        private WorkItemEntryPermission _permission;
        
        /// <summary>
        /// Class constructor.
        /// </summary>
        public WorkItemEntryPermissionConfigView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the specified permission.
        /// </summary>
        /// <param name="permission">The work item entry permission.</param>
        public void LoadData(LANBEREX.Infrastructure.Security.BDPrincipalPermission permission)
        {
            // The cast throws InvalidCastException if the view is given any permission type other
            // than WorkItemEntryPermission.
            _permission = (WorkItemEntryPermission)permission;

            this.permissionBindingSource.DataSource = _permission;
        }

        /// <summary>
        /// Commits any changes to underlying permission.
        /// </summary>
        public void Commit()
        {
            // Commit copies only these two flags. The other four check boxes reach the permission
            // only through their data bindings. LoadData must run first, or this throws.
            _permission.ManageOthersEntries = manageOthersEntriesCheckEdit.Checked;
            _permission.SetCustomBillingRate = setCustomBillingRateCheckEdit.Checked;
        }
    }
}
