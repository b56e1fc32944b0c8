/*
 * A user control that edits a general accounting permission with check boxes for viewing
 * financials and ledgers, managing financial properties and printing reports. LoadData casts the
 * permission and binds it so the boxes show its values. Commit copies seven box states back onto
 * the same object, so it must run after LoadData.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Accounting.Interface.Security;

namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    [Microsoft.Practices.CompositeUI.SmartParts.SmartPart]
    public partial class AccountingGeneralPermissionConfigView : DevExpress.XtraEditors.XtraUserControl, IPermissionConfigView
    {
        private AccountingGeneralPermission _permission;

        public AccountingGeneralPermissionConfigView()
        {
            InitializeComponent();
        }

        #region IPermissionConfigView

        public void LoadData(BDPrincipalPermission permission)
        {
            // A permission of any other subtype throws InvalidCastException here.
            _permission = (AccountingGeneralPermission)permission;
            permissionBindingSource.DataSource = _permission;
        }

        public void Commit()
        {
            // Each assignment overwrites whatever the binding last pushed into the property.
            _permission.CanViewFinancials = viewFinancialsCheckEdit.Checked;
            _permission.CanViewOfficeLedger = viewOfficeLedger.Checked;
            _permission.CanViewTrustLedger = viewTrustLedger.Checked;
            _permission.CanManageFinancialProperties = canManageFinancialPropertiesCheckEdit.Checked;
            _permission.CanPrintPreBillReport = printPreBillCheckEdit.Checked;
            _permission.CanPrintDetailsReport = printMatterDetailsCheckEdit.Checked;
            _permission.CanPrintCombinedLedgerReport = printCombinedLedgersCheckEdit.Checked;
        }

        #endregion
    }
}
