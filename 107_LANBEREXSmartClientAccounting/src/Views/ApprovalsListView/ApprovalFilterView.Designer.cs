namespace LANBEREX.SmartClient.Accounting.Views.ApprovalsListView
{
    partial class ApprovalFilterView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.requestedBetweenLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.toLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.minDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.requestedByLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.pendingApprovalOfLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.statusLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.itemTypeLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.statusCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.statusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.typeCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.itemTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.employeeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.securityEntityBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.maxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.canApproveCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.pendingApprovalDropDownEdit = new LANBEREX.SmartClient.Infrastructure.Library.Views.MultiSelectDropDownEdit();
            this.requestedByDropDownEdit = new LANBEREX.SmartClient.Infrastructure.Library.Views.MultiSelectDropDownEdit();
            this.approvalGroupLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.approvalGroupDropDownEdit = new LANBEREX.SmartClient.Infrastructure.Library.Views.MultiSelectDropDownEdit();
            this.approvalGroupBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityEntityBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.canApproveCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvalGroupBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.approvalGroupDropDownEdit);
            this.advancedPanel.Controls.Add(this.approvalGroupLabelControl);
            this.advancedPanel.Controls.Add(this.requestedByDropDownEdit);
            this.advancedPanel.Controls.Add(this.pendingApprovalDropDownEdit);
            this.advancedPanel.Controls.Add(this.canApproveCheckEdit);
            this.advancedPanel.Controls.Add(this.maxDateEdit);
            this.advancedPanel.Controls.Add(this.typeCheckedComboBoxEdit);
            this.advancedPanel.Controls.Add(this.statusCheckedComboBoxEdit);
            this.advancedPanel.Controls.Add(this.itemTypeLabelControl);
            this.advancedPanel.Controls.Add(this.statusLabelControl);
            this.advancedPanel.Controls.Add(this.pendingApprovalOfLabelControl);
            this.advancedPanel.Controls.Add(this.requestedByLabelControl);
            this.advancedPanel.Controls.Add(this.minDateEdit);
            this.advancedPanel.Controls.Add(this.toLabelControl);
            this.advancedPanel.Controls.Add(this.requestedBetweenLabelControl);
            this.advancedPanel.Location = new System.Drawing.Point(2, 2);
            this.advancedPanel.Margin = new System.Windows.Forms.Padding(2);
            this.advancedPanel.Size = new System.Drawing.Size(842, 125);
            this.advancedPanel.Text = "Filter";
            this.advancedPanel.Controls.SetChildIndex(this.requestedBetweenLabelControl, 0);
            this.advancedPanel.Controls.SetChildIndex(this.toLabelControl, 0);
            this.advancedPanel.Controls.SetChildIndex(this.minDateEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.requestedByLabelControl, 0);
            this.advancedPanel.Controls.SetChildIndex(this.pendingApprovalOfLabelControl, 0);
            this.advancedPanel.Controls.SetChildIndex(this.statusLabelControl, 0);
            this.advancedPanel.Controls.SetChildIndex(this.itemTypeLabelControl, 0);
            this.advancedPanel.Controls.SetChildIndex(this.statusCheckedComboBoxEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.typeCheckedComboBoxEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.maxDateEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.canApproveCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.pendingApprovalDropDownEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.requestedByDropDownEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.approvalGroupLabelControl, 0);
            this.advancedPanel.Controls.SetChildIndex(this.approvalGroupDropDownEdit, 0);
            // 
            // requestedBetweenLabelControl
            // 
            this.requestedBetweenLabelControl.Location = new System.Drawing.Point(5, 29);
            this.requestedBetweenLabelControl.Name = "requestedBetweenLabelControl";
            this.requestedBetweenLabelControl.Size = new System.Drawing.Size(101, 13);
            this.requestedBetweenLabelControl.TabIndex = 3;
            this.requestedBetweenLabelControl.Text = "Requested Between:";
            // 
            // toLabelControl
            // 
            this.toLabelControl.Location = new System.Drawing.Point(221, 29);
            this.toLabelControl.Name = "toLabelControl";
            this.toLabelControl.Size = new System.Drawing.Size(10, 13);
            this.toLabelControl.TabIndex = 4;
            this.toLabelControl.Text = "to";
            // 
            // minDateEdit
            // 
            this.minDateEdit.EditValue = null;
            this.minDateEdit.Location = new System.Drawing.Point(123, 26);
            this.minDateEdit.Name = "minDateEdit";
            this.minDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.minDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.minDateEdit.Properties.NullText = "[Anytime]";
            this.minDateEdit.Size = new System.Drawing.Size(80, 20);
            this.minDateEdit.TabIndex = 1;
            // 
            // requestedByLabelControl
            // 
            this.requestedByLabelControl.Location = new System.Drawing.Point(5, 51);
            this.requestedByLabelControl.Name = "requestedByLabelControl";
            this.requestedByLabelControl.Size = new System.Drawing.Size(71, 13);
            this.requestedByLabelControl.TabIndex = 7;
            this.requestedByLabelControl.Text = "Requested By:";
            // 
            // pendingApprovalOfLabelControl
            // 
            this.pendingApprovalOfLabelControl.Location = new System.Drawing.Point(5, 74);
            this.pendingApprovalOfLabelControl.Name = "pendingApprovalOfLabelControl";
            this.pendingApprovalOfLabelControl.Size = new System.Drawing.Size(49, 13);
            this.pendingApprovalOfLabelControl.TabIndex = 8;
            this.pendingApprovalOfLabelControl.Text = "Approver:";
            // 
            // statusLabelControl
            // 
            this.statusLabelControl.Location = new System.Drawing.Point(396, 29);
            this.statusLabelControl.Name = "statusLabelControl";
            this.statusLabelControl.Size = new System.Drawing.Size(35, 13);
            this.statusLabelControl.TabIndex = 9;
            this.statusLabelControl.Text = "Status:";
            // 
            // itemTypeLabelControl
            // 
            this.itemTypeLabelControl.Location = new System.Drawing.Point(396, 80);
            this.itemTypeLabelControl.Name = "itemTypeLabelControl";
            this.itemTypeLabelControl.Size = new System.Drawing.Size(53, 13);
            this.itemTypeLabelControl.TabIndex = 10;
            this.itemTypeLabelControl.Text = "Item Type:";
            this.itemTypeLabelControl.Visible = false;
            // 
            // statusCheckedComboBoxEdit
            // 
            this.statusCheckedComboBoxEdit.Location = new System.Drawing.Point(459, 26);
            this.statusCheckedComboBoxEdit.Name = "statusCheckedComboBoxEdit";
            this.statusCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusCheckedComboBoxEdit.Properties.DataSource = this.statusBindingSource;
            this.statusCheckedComboBoxEdit.Size = new System.Drawing.Size(134, 20);
            this.statusCheckedComboBoxEdit.TabIndex = 7;
            // 
            // statusBindingSource
            // 
            this.statusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.ApprovalStatusInfo);
            // 
            // typeCheckedComboBoxEdit
            // 
            this.typeCheckedComboBoxEdit.Location = new System.Drawing.Point(459, 77);
            this.typeCheckedComboBoxEdit.Name = "typeCheckedComboBoxEdit";
            this.typeCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.typeCheckedComboBoxEdit.Properties.DataSource = this.itemTypeBindingSource;
            this.typeCheckedComboBoxEdit.Size = new System.Drawing.Size(134, 20);
            this.typeCheckedComboBoxEdit.TabIndex = 8;
            this.typeCheckedComboBoxEdit.Visible = false;
            // 
            // itemTypeBindingSource
            // 
            this.itemTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.ApprovalStreamTypeInfo);
            // 
            // employeeBindingSource
            // 
            this.employeeBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee);
            // 
            // securityEntityBindingSource
            // 
            this.securityEntityBindingSource.DataSource = typeof(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.UISecurityEntity);
            // 
            // maxDateEdit
            // 
            this.maxDateEdit.EditValue = null;
            this.maxDateEdit.Location = new System.Drawing.Point(245, 26);
            this.maxDateEdit.Name = "maxDateEdit";
            this.maxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.maxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.maxDateEdit.Properties.NullText = "[Anytime]";
            this.maxDateEdit.Size = new System.Drawing.Size(80, 20);
            this.maxDateEdit.TabIndex = 2;
            // 
            // canApproveCheckEdit
            // 
            this.canApproveCheckEdit.Location = new System.Drawing.Point(459, 49);
            this.canApproveCheckEdit.Margin = new System.Windows.Forms.Padding(2);
            this.canApproveCheckEdit.Name = "canApproveCheckEdit";
            this.canApproveCheckEdit.Properties.Caption = "Can Approve";
            this.canApproveCheckEdit.Size = new System.Drawing.Size(89, 20);
            this.canApproveCheckEdit.TabIndex = 6;
            // 
            // pendingApprovalDropDownEdit
            // 
            this.pendingApprovalDropDownEdit.DisplayMember = "FullName";
            this.pendingApprovalDropDownEdit.GridColumnsToDisplay = null;
            this.pendingApprovalDropDownEdit.Location = new System.Drawing.Point(123, 74);
            this.pendingApprovalDropDownEdit.Margin = new System.Windows.Forms.Padding(2);
            this.pendingApprovalDropDownEdit.Name = "pendingApprovalDropDownEdit";
            this.pendingApprovalDropDownEdit.ReadOnly = false;
            this.pendingApprovalDropDownEdit.Size = new System.Drawing.Size(202, 23);
            this.pendingApprovalDropDownEdit.TabIndex = 4;
            this.pendingApprovalDropDownEdit.ToolTip = "Either 'Pending Approval Of' or 'Approval Group' can be used. Setting the value of one will clear the value of the other";
            this.pendingApprovalDropDownEdit.ValueChanged += new System.EventHandler<LANBEREX.SmartClient.Infrastructure.Library.Views.MultiSelectDropDownEdit.ValueChangedEventArgs>(this.PendingApprovalDropDownEdit_ValueChanged);
            // 
            // requestedByDropDownEdit
            // 
            this.requestedByDropDownEdit.DisplayMember = "FullName";
            this.requestedByDropDownEdit.GridColumnsToDisplay = null;
            this.requestedByDropDownEdit.Location = new System.Drawing.Point(123, 51);
            this.requestedByDropDownEdit.Margin = new System.Windows.Forms.Padding(2);
            this.requestedByDropDownEdit.Name = "requestedByDropDownEdit";
            this.requestedByDropDownEdit.ReadOnly = false;
            this.requestedByDropDownEdit.Size = new System.Drawing.Size(202, 18);
            this.requestedByDropDownEdit.TabIndex = 3;
            this.requestedByDropDownEdit.ToolTip = "";
            // 
            // approvalGroupLabelControl
            // 
            this.approvalGroupLabelControl.Location = new System.Drawing.Point(5, 101);
            this.approvalGroupLabelControl.Margin = new System.Windows.Forms.Padding(2);
            this.approvalGroupLabelControl.Name = "approvalGroupLabelControl";
            this.approvalGroupLabelControl.Size = new System.Drawing.Size(79, 13);
            this.approvalGroupLabelControl.TabIndex = 21;
            this.approvalGroupLabelControl.Text = "Approval Group:";
            // 
            // approvalGroupDropDownEdit
            // 
            this.approvalGroupDropDownEdit.DisplayMember = "FullName";
            this.approvalGroupDropDownEdit.GridColumnsToDisplay = null;
            this.approvalGroupDropDownEdit.Location = new System.Drawing.Point(123, 101);
            this.approvalGroupDropDownEdit.Margin = new System.Windows.Forms.Padding(2);
            this.approvalGroupDropDownEdit.Name = "approvalGroupDropDownEdit";
            this.approvalGroupDropDownEdit.ReadOnly = false;
            this.approvalGroupDropDownEdit.Size = new System.Drawing.Size(202, 22);
            this.approvalGroupDropDownEdit.TabIndex = 5;
            this.approvalGroupDropDownEdit.ToolTip = "Either 'Pending Approval Of' or 'Approval Group' can be used. Setting the value of one will clear the value of the other";
            this.approvalGroupDropDownEdit.ValueChanged += new System.EventHandler<LANBEREX.SmartClient.Infrastructure.Library.Views.MultiSelectDropDownEdit.ValueChangedEventArgs>(this.ApprovalGroupDropDownEdit_ValueChanged);
            // 
            // approvalGroupBindingSource
            // 
            this.approvalGroupBindingSource.DataSource = typeof(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.UISecurityEntity);
            // 
            // ApprovalFilterView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.HideKeywordPanel = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ApprovalFilterView";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(846, 156);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            this.advancedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityEntityBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.canApproveCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvalGroupBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.DateEdit minDateEdit;
        private DevExpress.XtraEditors.LabelControl toLabelControl;
        private DevExpress.XtraEditors.LabelControl requestedBetweenLabelControl;
        private DevExpress.XtraEditors.CheckedComboBoxEdit statusCheckedComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl itemTypeLabelControl;
        private DevExpress.XtraEditors.LabelControl statusLabelControl;
        private DevExpress.XtraEditors.LabelControl pendingApprovalOfLabelControl;
        private DevExpress.XtraEditors.LabelControl requestedByLabelControl;
        private DevExpress.XtraEditors.CheckedComboBoxEdit typeCheckedComboBoxEdit;
        private System.Windows.Forms.BindingSource employeeBindingSource;
        private System.Windows.Forms.BindingSource securityEntityBindingSource;
        private System.Windows.Forms.BindingSource statusBindingSource;
        private System.Windows.Forms.BindingSource itemTypeBindingSource;
        private DevExpress.XtraEditors.DateEdit maxDateEdit;
        private DevExpress.XtraEditors.CheckEdit canApproveCheckEdit;
        private LANBEREX.SmartClient.Infrastructure.Library.Views.MultiSelectDropDownEdit pendingApprovalDropDownEdit;
        private LANBEREX.SmartClient.Infrastructure.Library.Views.MultiSelectDropDownEdit requestedByDropDownEdit;
        private LANBEREX.SmartClient.Infrastructure.Library.Views.MultiSelectDropDownEdit approvalGroupDropDownEdit;
        private DevExpress.XtraEditors.LabelControl approvalGroupLabelControl;
        private System.Windows.Forms.BindingSource approvalGroupBindingSource;
    }
}
