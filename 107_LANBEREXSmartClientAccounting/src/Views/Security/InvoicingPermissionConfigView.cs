/*
 * Edits one invoicing permission through check boxes. LoadData casts the given permission, keeps
 * it and binds the boxes to it, and Commit copies every box's Checked state back onto that same
 * object. LoadData must run first, since Commit writes through the stored reference.
 */
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    [SmartPart]
    public partial class InvoicingPermissionConfigView : XtraUserControl, IPermissionConfigView
    {
        private InvoicingPermission _permission;

        public InvoicingPermissionConfigView()
        {
            InitializeComponent();
        }

        public void LoadData(BDPrincipalPermission permission)
        {
            // A permission of another type makes this cast throw; a null one passes here and makes
            // Commit fail instead.
            _permission = (InvoicingPermission)permission;

            // Replaces the designer's type-only data source, so each box now shows this object's
            // property value.
            permissionBindingSource.DataSource = _permission;
        }

        public void Commit()
        {
            // Each line overwrites a property with its box's current state, whatever the bindings
            // have already written.
            _permission.CanView = canViewCheckEdit.Checked;
            _permission.CanViewWhenActing = canViewActingCheckEdit.Checked;
            _permission.CanViewWhenResponsible = canViewResponsibleCheckEdit.Checked;

            _permission.CanDraft = canDraftCheckEdit.Checked;
            _permission.CanIssue = canIssueCheckEdit.Checked;
            
            _permission.CanCancelIssued = canCancelIssuedCheckEdit.Checked;
            _permission.CanWriteOff = canWriteOffCheckEdit.Checked;
            
            _permission.CanMarkAsApproved = approveCheckEdit.Checked;
            _permission.CanMarkAsApprovedWhenActingFor = approveActingCheckEdit.Checked;
            _permission.CanMarkAsApprovedWhenResponsibleFor = approveResponsibleCheckEdit.Checked;

            _permission.CanMarkAsSent = sentCheckEdit.Checked;

            _permission.CanOverrideInvoiceNumber = overrideNumberCheckEdit.Checked;
            _permission.CanBackDate = canBackDateCheckEdit.Checked;

            _permission.CanModifyNote = modifyNoteCheckEdit.Checked;
            _permission.CanExportAsNonPdf = canExportNonPdfCheckEdit.Checked;
            _permission.CanModifyInstallmentPlan = modifyInstallmentPlanCheckEdit.Checked;
        }
    }
}
