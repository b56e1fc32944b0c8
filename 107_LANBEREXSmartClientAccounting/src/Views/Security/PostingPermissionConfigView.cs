/*
 * Edits a posting permission through five check boxes bound to its flags. LoadData casts the given
 * permission and makes it the binding source's data, so the boxes show its values. Commit copies
 * every box's Checked state back onto that object. Both methods are virtual, so a subclass can
 * change how the permission is loaded or saved. Commit relies on LoadData having stored a
 * permission first.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.Infrastructure.Security;


namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    [SmartPart]
    public class PostingPermissionConfigView : XtraUserControl, IPermissionConfigView
    {
        private PostingPermission _permission;
        private IContainer components;
        private BindingSource permissionBindingSource;
        private CheckEdit postPriorToLastRecDateCheckEdit;
        private CheckEdit postReversalCheckEdit;
        private CheckEdit prepareDepositCheckEdit;
        private CheckEdit bankReconciliationCheckEdit;
        private CheckEdit changeTransactionDateCheckEdit;

        #region Ctor
        public PostingPermissionConfigView()
        {
            InitializeComponent();
        }
        #endregion

        #region IPermissionConfigView Members

        public virtual void LoadData(BDPrincipalPermission permission)
        {
            // A permission of another subtype makes this cast throw InvalidCastException.
            _permission = (PostingPermission)permission;
            permissionBindingSource.DataSource = _permission;
        }

        public virtual void Commit()
        {
            // This flag's binding writes on each property change, while the other four write only
            // on validation. Commit therefore re-reads all five boxes to catch any value not yet
            // pushed.
            _permission.PostPriorLastReconciledDate = postPriorToLastRecDateCheckEdit.Checked;
            _permission.PrepareDeposit = prepareDepositCheckEdit.Checked;
            _permission.BankReconciliation = bankReconciliationCheckEdit.Checked;
            _permission.PostReversalTransactions = postReversalCheckEdit.Checked;
            _permission.ModifyTransactionDate = changeTransactionDateCheckEdit.Checked;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.postPriorToLastRecDateCheckEdit = new CheckEdit();
            this.permissionBindingSource = new BindingSource(this.components);
            this.postReversalCheckEdit = new CheckEdit();
            this.prepareDepositCheckEdit = new CheckEdit();
            this.bankReconciliationCheckEdit = new CheckEdit();
            this.changeTransactionDateCheckEdit = new CheckEdit();
            ((ISupportInitialize)(this.postPriorToLastRecDateCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            ((ISupportInitialize)(this.postReversalCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.prepareDepositCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.bankReconciliationCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.changeTransactionDateCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // postPriorToLastRecDateCheckEdit
            // 
            this.postPriorToLastRecDateCheckEdit.DataBindings.Add(new Binding("EditValue", this.permissionBindingSource, "PostPriorLastReconciledDate", true, DataSourceUpdateMode.OnPropertyChanged));
            this.postPriorToLastRecDateCheckEdit.Location = new Point(3, 30);
            this.postPriorToLastRecDateCheckEdit.Name = "postPriorToLastRecDateCheckEdit";
            this.postPriorToLastRecDateCheckEdit.Properties.Caption = "Post to account prior to its last reconciled date";
            this.postPriorToLastRecDateCheckEdit.Size = new Size(311, 19);
            this.postPriorToLastRecDateCheckEdit.TabIndex = 0;
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(PostingPermission);
            // 
            // postReversalCheckEdit
            // 
            this.postReversalCheckEdit.DataBindings.Add(new Binding("EditValue", this.permissionBindingSource, "PostReversalTransactions", true));
            this.postReversalCheckEdit.Location = new Point(3, 55);
            this.postReversalCheckEdit.Name = "postReversalCheckEdit";
            this.postReversalCheckEdit.Properties.Caption = "Post reversal transactions";
            this.postReversalCheckEdit.Size = new Size(311, 19);
            this.postReversalCheckEdit.TabIndex = 0;
            // 
            // prepareDepositCheckEdit
            // 
            this.prepareDepositCheckEdit.DataBindings.Add(new Binding("EditValue", this.permissionBindingSource, "PrepareDeposit", true));
            this.prepareDepositCheckEdit.Location = new Point(3, 84);
            this.prepareDepositCheckEdit.Name = "prepareDepositCheckEdit";
            this.prepareDepositCheckEdit.Properties.Caption = "Prepare Deposit";
            this.prepareDepositCheckEdit.Size = new Size(311, 19);
            this.prepareDepositCheckEdit.TabIndex = 1;
            // 
            // bankReconciliationCheckEdit
            // 
            this.bankReconciliationCheckEdit.DataBindings.Add(new Binding("EditValue", this.permissionBindingSource, "BankReconciliation", true));
            this.bankReconciliationCheckEdit.Location = new Point(3, 109);
            this.bankReconciliationCheckEdit.Name = "bankReconciliationCheckEdit";
            this.bankReconciliationCheckEdit.Properties.Caption = "Bank Reconciliation";
            this.bankReconciliationCheckEdit.Size = new Size(311, 19);
            this.bankReconciliationCheckEdit.TabIndex = 2;
            // 
            // changeTransactionDateCheckEdit
            // 
            this.changeTransactionDateCheckEdit.DataBindings.Add(new Binding("EditValue", this.permissionBindingSource, "ModifyTransactionDate", true));
            this.changeTransactionDateCheckEdit.Location = new Point(3, 5);
            this.changeTransactionDateCheckEdit.Name = "changeTransactionDateCheckEdit";
            this.changeTransactionDateCheckEdit.Properties.Caption = "Modify transaction date";
            this.changeTransactionDateCheckEdit.Size = new Size(311, 19);
            this.changeTransactionDateCheckEdit.TabIndex = 3;
            // 
            // PostingPermissionConfigView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.changeTransactionDateCheckEdit);
            this.Controls.Add(this.bankReconciliationCheckEdit);
            this.Controls.Add(this.prepareDepositCheckEdit);
            this.Controls.Add(this.postReversalCheckEdit);
            this.Controls.Add(this.postPriorToLastRecDateCheckEdit);
            this.MinimumSize = new Size(221, 50);
            this.Name = "PostingPermissionConfigView";
            this.Size = new Size(326, 154);
            ((ISupportInitialize)(this.postPriorToLastRecDateCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.permissionBindingSource)).EndInit();
            ((ISupportInitialize)(this.postReversalCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.prepareDepositCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.bankReconciliationCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.changeTransactionDateCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
