namespace LANBEREX.SmartClient.Accounting.Views.Security
{
    partial class InvoicingPermissionConfigView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource permissionBindingSource;
        private DevExpress.XtraEditors.CheckEdit canDraftCheckEdit;
        private DevExpress.XtraEditors.CheckEdit canViewCheckEdit;
        private DevExpress.XtraEditors.CheckEdit canIssueCheckEdit;
        private DevExpress.XtraEditors.CheckEdit canCancelIssuedCheckEdit;
        private DevExpress.XtraEditors.CheckEdit canWriteOffCheckEdit;
        private DevExpress.XtraEditors.CheckEdit approveCheckEdit;
        private DevExpress.XtraEditors.CheckEdit sentCheckEdit;
        private DevExpress.XtraEditors.CheckEdit overrideNumberCheckEdit;
        private DevExpress.XtraEditors.CheckEdit canBackDateCheckEdit;
        private DevExpress.XtraEditors.CheckEdit modifyNoteCheckEdit;
        private DevExpress.XtraEditors.CheckEdit canViewActingCheckEdit;
        private DevExpress.XtraEditors.CheckEdit approveActingCheckEdit;
        private DevExpress.XtraEditors.CheckEdit canViewResponsibleCheckEdit;
        private DevExpress.XtraEditors.CheckEdit approveResponsibleCheckEdit;
        private DevExpress.XtraEditors.CheckEdit canExportNonPdfCheckEdit;
        private DevExpress.XtraEditors.CheckEdit modifyInstallmentPlanCheckEdit;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            this.canDraftCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.permissionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.canViewCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.canIssueCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.canCancelIssuedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.canWriteOffCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.approveCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.sentCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.overrideNumberCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.canBackDateCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.modifyNoteCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.canViewActingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.approveActingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.canViewResponsibleCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.approveResponsibleCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.canExportNonPdfCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.modifyInstallmentPlanCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.canDraftCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canViewCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canIssueCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canCancelIssuedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canWriteOffCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.approveCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.overrideNumberCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canBackDateCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modifyNoteCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canViewActingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.approveActingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canViewResponsibleCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.approveResponsibleCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canExportNonPdfCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modifyInstallmentPlanCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // canDraftCheckEdit
            // 
            this.canDraftCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanDraft", true));
            this.canDraftCheckEdit.Location = new System.Drawing.Point(3, 78);
            this.canDraftCheckEdit.Name = "canDraftCheckEdit";
            this.canDraftCheckEdit.Properties.Caption = "Draft or Cancel Draft Invoices";
            this.canDraftCheckEdit.Size = new System.Drawing.Size(194, 20);
            this.canDraftCheckEdit.TabIndex = 3;
            // 
            // permissionBindingSource
            // 
            this.permissionBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Security.InvoicingPermission);
            // 
            // canViewCheckEdit
            // 
            this.canViewCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanView", true));
            this.canViewCheckEdit.Location = new System.Drawing.Point(3, 3);
            this.canViewCheckEdit.Name = "canViewCheckEdit";
            this.canViewCheckEdit.Properties.Caption = "View All Invoices";
            this.canViewCheckEdit.Size = new System.Drawing.Size(153, 20);
            this.canViewCheckEdit.TabIndex = 0;
            // 
            // canIssueCheckEdit
            // 
            this.canIssueCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanIssue", true));
            this.canIssueCheckEdit.Location = new System.Drawing.Point(3, 103);
            this.canIssueCheckEdit.Name = "canIssueCheckEdit";
            this.canIssueCheckEdit.Properties.Caption = "Finalise Invoices";
            this.canIssueCheckEdit.Size = new System.Drawing.Size(205, 20);
            this.canIssueCheckEdit.TabIndex = 4;
            // 
            // canCancelIssuedCheckEdit
            // 
            this.canCancelIssuedCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanCancelIssued", true));
            this.canCancelIssuedCheckEdit.Location = new System.Drawing.Point(3, 128);
            this.canCancelIssuedCheckEdit.Name = "canCancelIssuedCheckEdit";
            this.canCancelIssuedCheckEdit.Properties.Caption = "Cancel Finalised Invoices";
            this.canCancelIssuedCheckEdit.Size = new System.Drawing.Size(142, 20);
            this.canCancelIssuedCheckEdit.TabIndex = 5;
            // 
            // canWriteOffCheckEdit
            // 
            this.canWriteOffCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanWriteOff", true));
            this.canWriteOffCheckEdit.Location = new System.Drawing.Point(3, 153);
            this.canWriteOffCheckEdit.Name = "canWriteOffCheckEdit";
            this.canWriteOffCheckEdit.Properties.Caption = "Write-Off Invoices";
            this.canWriteOffCheckEdit.Size = new System.Drawing.Size(205, 20);
            this.canWriteOffCheckEdit.TabIndex = 6;
            // 
            // approveCheckEdit
            // 
            this.approveCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanMarkAsApproved", true));
            this.approveCheckEdit.Location = new System.Drawing.Point(236, 3);
            this.approveCheckEdit.Name = "approveCheckEdit";
            this.approveCheckEdit.Properties.Caption = "Mark Draft as Approved for All Invoices";
            this.approveCheckEdit.Size = new System.Drawing.Size(205, 20);
            toolTipTitleItem1.Text = "Mark Draft as Approved";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Can mark any draft invoice as approved";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.approveCheckEdit.SuperTip = superToolTip1;
            this.approveCheckEdit.TabIndex = 7;
            // 
            // sentCheckEdit
            // 
            this.sentCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanMarkAsSent", true));
            this.sentCheckEdit.Location = new System.Drawing.Point(236, 78);
            this.sentCheckEdit.Name = "sentCheckEdit";
            this.sentCheckEdit.Properties.Caption = "Mark as Sent";
            this.sentCheckEdit.Size = new System.Drawing.Size(205, 20);
            toolTipTitleItem2.Text = "Mark as Sent";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Mark an invoice as sent on a given day";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.sentCheckEdit.SuperTip = superToolTip2;
            this.sentCheckEdit.TabIndex = 10;
            // 
            // overrideNumberCheckEdit
            // 
            this.overrideNumberCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanOverrideInvoiceNumber", true));
            this.overrideNumberCheckEdit.Location = new System.Drawing.Point(236, 103);
            this.overrideNumberCheckEdit.Name = "overrideNumberCheckEdit";
            this.overrideNumberCheckEdit.Properties.Caption = "Override Invoice Number";
            this.overrideNumberCheckEdit.Size = new System.Drawing.Size(205, 20);
            toolTipTitleItem3.Text = "Override Invoice Number";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Override the system-generated invoice number sequence";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.overrideNumberCheckEdit.SuperTip = superToolTip3;
            this.overrideNumberCheckEdit.TabIndex = 11;
            // 
            // canBackDateCheckEdit
            // 
            this.canBackDateCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanBackDate", true));
            this.canBackDateCheckEdit.Location = new System.Drawing.Point(236, 128);
            this.canBackDateCheckEdit.Name = "canBackDateCheckEdit";
            this.canBackDateCheckEdit.Properties.Caption = "Can Back-Date";
            this.canBackDateCheckEdit.Size = new System.Drawing.Size(205, 20);
            toolTipTitleItem4.Text = "Can Back-Date";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Finalise a draft invoice on a day other than today\'s date.";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.canBackDateCheckEdit.SuperTip = superToolTip4;
            this.canBackDateCheckEdit.TabIndex = 12;
            this.canBackDateCheckEdit.TabStop = false;
            // 
            // modifyNoteCheckEdit
            // 
            this.modifyNoteCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanModifyNote", true));
            this.modifyNoteCheckEdit.Location = new System.Drawing.Point(236, 153);
            this.modifyNoteCheckEdit.Name = "modifyNoteCheckEdit";
            this.modifyNoteCheckEdit.Properties.Caption = "Modify Invoice Note";
            this.modifyNoteCheckEdit.Size = new System.Drawing.Size(151, 20);
            this.modifyNoteCheckEdit.TabIndex = 13;
            // 
            // canViewActingCheckEdit
            // 
            this.canViewActingCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanViewWhenActing", true));
            this.canViewActingCheckEdit.Location = new System.Drawing.Point(3, 28);
            this.canViewActingCheckEdit.Name = "canViewActingCheckEdit";
            this.canViewActingCheckEdit.Properties.Caption = "Only View Invoices when Acting For";
            this.canViewActingCheckEdit.Size = new System.Drawing.Size(194, 20);
            this.canViewActingCheckEdit.TabIndex = 1;
            // 
            // approveActingCheckEdit
            // 
            this.approveActingCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanMarkAsApprovedWhenActingFor", true));
            this.approveActingCheckEdit.Location = new System.Drawing.Point(236, 28);
            this.approveActingCheckEdit.Name = "approveActingCheckEdit";
            this.approveActingCheckEdit.Properties.Caption = "Mark Draft as Approved when Acting For";
            this.approveActingCheckEdit.Size = new System.Drawing.Size(234, 20);
            toolTipTitleItem5.Text = "Mark Draft as Approved";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "Can mark a draft invoice as approved when acting for its matter";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.approveActingCheckEdit.SuperTip = superToolTip5;
            this.approveActingCheckEdit.TabIndex = 8;
            // 
            // canViewResponsibleCheckEdit
            // 
            this.canViewResponsibleCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanViewWhenResponsible", true));
            this.canViewResponsibleCheckEdit.Location = new System.Drawing.Point(3, 53);
            this.canViewResponsibleCheckEdit.Name = "canViewResponsibleCheckEdit";
            this.canViewResponsibleCheckEdit.Properties.Caption = "Only View Invoices when Responsible For";
            this.canViewResponsibleCheckEdit.Size = new System.Drawing.Size(228, 20);
            this.canViewResponsibleCheckEdit.TabIndex = 2;
            // 
            // approveResponsibleCheckEdit
            // 
            this.approveResponsibleCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanMarkAsApprovedWhenResponsibleFor", true));
            this.approveResponsibleCheckEdit.Location = new System.Drawing.Point(236, 53);
            this.approveResponsibleCheckEdit.Name = "approveResponsibleCheckEdit";
            this.approveResponsibleCheckEdit.Properties.Caption = "Mark Draft as Approved when Responsible For";
            this.approveResponsibleCheckEdit.Size = new System.Drawing.Size(234, 20);
            toolTipTitleItem6.Text = "Mark Draft as Approved";
            toolTipItem6.LeftIndent = 6;
            toolTipItem6.Text = "Can mark a draft invoice as approved when responsible for its matter";
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipItem6);
            this.approveResponsibleCheckEdit.SuperTip = superToolTip6;
            this.approveResponsibleCheckEdit.TabIndex = 9;
            // 
            // canExportNonPdfCheckEdit
            // 
            this.canExportNonPdfCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanExportAsNonPdf", true));
            this.canExportNonPdfCheckEdit.Location = new System.Drawing.Point(478, 3);
            this.canExportNonPdfCheckEdit.Name = "canExportNonPdfCheckEdit";
            this.canExportNonPdfCheckEdit.Properties.Caption = "Export to Non-PDF format";
            this.canExportNonPdfCheckEdit.Size = new System.Drawing.Size(151, 20);
            toolTipTitleItem7.Text = "Export to Non-PDF format";
            toolTipItem7.LeftIndent = 6;
            toolTipItem7.Text = "Provide control over whether or not the user can export to an easily-editable non" +
    " PDF format, such as RTF and XLSX";
            superToolTip7.Items.Add(toolTipTitleItem7);
            superToolTip7.Items.Add(toolTipItem7);
            this.canExportNonPdfCheckEdit.SuperTip = superToolTip7;
            this.canExportNonPdfCheckEdit.TabIndex = 14;
            // 
            // modifyInstallmentPlanCheckEdit
            // 
            this.modifyInstallmentPlanCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.permissionBindingSource, "CanModifyInstallmentPlan", true));
            this.modifyInstallmentPlanCheckEdit.Location = new System.Drawing.Point(478, 28);
            this.modifyInstallmentPlanCheckEdit.Name = "modifyInstallmentPlanCheckEdit";
            this.modifyInstallmentPlanCheckEdit.Properties.Caption = "Modify Installment Plans";
            this.modifyInstallmentPlanCheckEdit.Size = new System.Drawing.Size(151, 20);
            toolTipTitleItem8.Text = "Modify Installment Plans";
            toolTipItem8.LeftIndent = 6;
            toolTipItem8.Text = "Provide control over whether or not the user can create or modify installment plan" +
    "s";
            superToolTip8.Items.Add(toolTipTitleItem8);
            superToolTip8.Items.Add(toolTipItem8);
            this.modifyInstallmentPlanCheckEdit.SuperTip = superToolTip8;
            this.modifyInstallmentPlanCheckEdit.TabIndex = 15;
            // 
            // InvoicingPermissionConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.modifyInstallmentPlanCheckEdit);
            this.Controls.Add(this.canViewResponsibleCheckEdit);
            this.Controls.Add(this.approveResponsibleCheckEdit);
            this.Controls.Add(this.canViewActingCheckEdit);
            this.Controls.Add(this.approveActingCheckEdit);
            this.Controls.Add(this.canExportNonPdfCheckEdit);
            this.Controls.Add(this.modifyNoteCheckEdit);
            this.Controls.Add(this.canViewCheckEdit);
            this.Controls.Add(this.canBackDateCheckEdit);
            this.Controls.Add(this.overrideNumberCheckEdit);
            this.Controls.Add(this.sentCheckEdit);
            this.Controls.Add(this.canWriteOffCheckEdit);
            this.Controls.Add(this.canIssueCheckEdit);
            this.Controls.Add(this.approveCheckEdit);
            this.Controls.Add(this.canCancelIssuedCheckEdit);
            this.Controls.Add(this.canDraftCheckEdit);
            this.MinimumSize = new System.Drawing.Size(415, 131);
            this.Name = "InvoicingPermissionConfigView";
            this.Size = new System.Drawing.Size(641, 196);
            ((System.ComponentModel.ISupportInitialize)(this.canDraftCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canViewCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canIssueCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canCancelIssuedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canWriteOffCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.approveCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.overrideNumberCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canBackDateCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modifyNoteCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canViewActingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.approveActingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canViewResponsibleCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.approveResponsibleCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canExportNonPdfCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modifyInstallmentPlanCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
