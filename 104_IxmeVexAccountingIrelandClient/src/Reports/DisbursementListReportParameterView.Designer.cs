namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    partial class DisbursementListReportParameterView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.supplierButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.endDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.startDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.toLabel = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.paymentStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.accountsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.supplierCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.billingStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.matterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.billingStatusCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.paymentStatusComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.paymentStatusCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.billingStatusCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.disbursementTypeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.disbursementTypeCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.disbursementTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.responsiblePersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.receivedComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.receivedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dateRangeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementTypeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementTypeCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // supplierButtonEdit
            // 
            this.supplierButtonEdit.EditValue = "";
            this.supplierButtonEdit.Enabled = false;
            this.supplierButtonEdit.Location = new System.Drawing.Point(143, 107);
            this.supplierButtonEdit.Name = "supplierButtonEdit";
            this.supplierButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.supplierButtonEdit.Properties.NullValuePrompt = "[All Suppliers]";
            this.supplierButtonEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.supplierButtonEdit.Size = new System.Drawing.Size(183, 20);
            this.supplierButtonEdit.TabIndex = 11;
            // 
            // endDateEdit
            // 
            this.endDateEdit.EditValue = null;
            this.endDateEdit.Enabled = false;
            this.endDateEdit.Location = new System.Drawing.Point(246, 29);
            this.endDateEdit.Name = "endDateEdit";
            this.endDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.endDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.endDateEdit.Size = new System.Drawing.Size(81, 20);
            this.endDateEdit.TabIndex = 5;
            // 
            // startDateEdit
            // 
            this.startDateEdit.EditValue = null;
            this.startDateEdit.Enabled = false;
            this.startDateEdit.Location = new System.Drawing.Point(143, 29);
            this.startDateEdit.Name = "startDateEdit";
            this.startDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.startDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.startDateEdit.Size = new System.Drawing.Size(81, 20);
            this.startDateEdit.TabIndex = 3;
            // 
            // toLabel
            // 
            this.toLabel.Location = new System.Drawing.Point(230, 32);
            this.toLabel.Name = "toLabel";
            this.toLabel.Size = new System.Drawing.Size(10, 13);
            this.toLabel.TabIndex = 4;
            this.toLabel.Text = "to";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(17, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(40, 13);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Division:";
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(143, 3);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(184, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            this.divisionLookUpEdit.EditValueChanged += new System.EventHandler(this.divisionLookUpEdit_EditValueChanged);
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // paymentStatusBindingSource
            // 
            this.paymentStatusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.PaymentStatusTypeInfo);
            // 
            // accountsBindingSource
            // 
            this.accountsBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.Views.AccountListNode);
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.EditValue = "";
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new System.Drawing.Point(144, 55);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Properties.NullValuePrompt = "[All Clients]";
            this.clientButtonEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.clientButtonEdit.Size = new System.Drawing.Size(184, 20);
            this.clientButtonEdit.TabIndex = 7;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(15, 55);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client:";
            this.clientCheckEdit.Size = new System.Drawing.Size(85, 19);
            this.clientCheckEdit.TabIndex = 6;
            // 
            // supplierCheckEdit
            // 
            this.supplierCheckEdit.Location = new System.Drawing.Point(14, 107);
            this.supplierCheckEdit.Name = "supplierCheckEdit";
            this.supplierCheckEdit.Properties.Caption = "Supplier:";
            this.supplierCheckEdit.Size = new System.Drawing.Size(84, 19);
            this.supplierCheckEdit.TabIndex = 10;
            // 
            // billingStatusBindingSource
            // 
            this.billingStatusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.BillingStatusTypeInfo);
            // 
            // matterCheckEdit
            // 
            this.matterCheckEdit.Location = new System.Drawing.Point(15, 81);
            this.matterCheckEdit.Name = "matterCheckEdit";
            this.matterCheckEdit.Properties.Caption = "Matter:";
            this.matterCheckEdit.Size = new System.Drawing.Size(91, 19);
            this.matterCheckEdit.TabIndex = 8;
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.Enabled = false;
            this.matterButtonEdit.Location = new System.Drawing.Point(144, 81);
            this.matterButtonEdit.Name = "matterButtonEdit";
            this.matterButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Size = new System.Drawing.Size(184, 20);
            this.matterButtonEdit.TabIndex = 9;
            // 
            // billingStatusCheckEdit
            // 
            this.billingStatusCheckEdit.Location = new System.Drawing.Point(348, 3);
            this.billingStatusCheckEdit.Name = "billingStatusCheckEdit";
            this.billingStatusCheckEdit.Properties.Caption = "Billing Status:";
            this.billingStatusCheckEdit.Size = new System.Drawing.Size(84, 19);
            this.billingStatusCheckEdit.TabIndex = 16;
            // 
            // paymentStatusComboBoxEdit
            // 
            this.paymentStatusComboBoxEdit.Enabled = false;
            this.paymentStatusComboBoxEdit.Location = new System.Drawing.Point(477, 29);
            this.paymentStatusComboBoxEdit.Name = "paymentStatusComboBoxEdit";
            this.paymentStatusComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.paymentStatusComboBoxEdit.Properties.DataSource = this.paymentStatusBindingSource;
            this.paymentStatusComboBoxEdit.Properties.DisplayMember = "DisplayName";
            this.paymentStatusComboBoxEdit.Properties.NullValuePrompt = "[Show All]";
            this.paymentStatusComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.paymentStatusComboBoxEdit.Properties.ValueMember = "InternalValue";
            this.paymentStatusComboBoxEdit.Size = new System.Drawing.Size(170, 20);
            this.paymentStatusComboBoxEdit.TabIndex = 19;
            // 
            // paymentStatusCheckEdit
            // 
            this.paymentStatusCheckEdit.Location = new System.Drawing.Point(348, 29);
            this.paymentStatusCheckEdit.Name = "paymentStatusCheckEdit";
            this.paymentStatusCheckEdit.Properties.Caption = "Payment Status:";
            this.paymentStatusCheckEdit.Size = new System.Drawing.Size(109, 19);
            this.paymentStatusCheckEdit.TabIndex = 18;
            // 
            // billingStatusCheckedComboBoxEdit
            // 
            this.billingStatusCheckedComboBoxEdit.Enabled = false;
            this.billingStatusCheckedComboBoxEdit.Location = new System.Drawing.Point(477, 3);
            this.billingStatusCheckedComboBoxEdit.Name = "billingStatusCheckedComboBoxEdit";
            this.billingStatusCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.billingStatusCheckedComboBoxEdit.Properties.DataSource = this.billingStatusBindingSource;
            this.billingStatusCheckedComboBoxEdit.Properties.DisplayMember = "DisplayName";
            this.billingStatusCheckedComboBoxEdit.Properties.NullValuePrompt = "[Show All]";
            this.billingStatusCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.billingStatusCheckedComboBoxEdit.Properties.ValueMember = "InternalValue";
            this.billingStatusCheckedComboBoxEdit.Size = new System.Drawing.Size(170, 20);
            this.billingStatusCheckedComboBoxEdit.TabIndex = 17;
            // 
            // disbursementTypeCheckEdit
            // 
            this.disbursementTypeCheckEdit.Location = new System.Drawing.Point(348, 55);
            this.disbursementTypeCheckEdit.Name = "disbursementTypeCheckEdit";
            this.disbursementTypeCheckEdit.Properties.Caption = "Disbursement Type:";
            this.disbursementTypeCheckEdit.Size = new System.Drawing.Size(123, 19);
            this.disbursementTypeCheckEdit.TabIndex = 20;
            // 
            // disbursementTypeCheckedComboBoxEdit
            // 
            this.disbursementTypeCheckedComboBoxEdit.Enabled = false;
            this.disbursementTypeCheckedComboBoxEdit.Location = new System.Drawing.Point(477, 55);
            this.disbursementTypeCheckedComboBoxEdit.Name = "disbursementTypeCheckedComboBoxEdit";
            this.disbursementTypeCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.disbursementTypeCheckedComboBoxEdit.Properties.DataSource = this.disbursementTypeBindingSource;
            this.disbursementTypeCheckedComboBoxEdit.Properties.DisplayMember = "DisplayName";
            this.disbursementTypeCheckedComboBoxEdit.Properties.NullValuePrompt = "[Show All]";
            this.disbursementTypeCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.disbursementTypeCheckedComboBoxEdit.Properties.ValueMember = "InternalValue";
            this.disbursementTypeCheckedComboBoxEdit.Size = new System.Drawing.Size(170, 20);
            this.disbursementTypeCheckedComboBoxEdit.TabIndex = 21;
            // 
            // disbursementTypeBindingSource
            // 
            this.disbursementTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.DisbursementTypeInfo);
            // 
            // responsiblePersonCheckEdit
            // 
            this.responsiblePersonCheckEdit.Location = new System.Drawing.Point(14, 133);
            this.responsiblePersonCheckEdit.Name = "responsiblePersonCheckEdit";
            this.responsiblePersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.responsiblePersonCheckEdit.Size = new System.Drawing.Size(123, 19);
            this.responsiblePersonCheckEdit.TabIndex = 12;
            // 
            // responsiblePersonButtonEdit
            // 
            this.responsiblePersonButtonEdit.Enabled = false;
            this.responsiblePersonButtonEdit.Location = new System.Drawing.Point(143, 133);
            this.responsiblePersonButtonEdit.Name = "responsiblePersonButtonEdit";
            this.responsiblePersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.responsiblePersonButtonEdit.Size = new System.Drawing.Size(183, 20);
            this.responsiblePersonButtonEdit.TabIndex = 13;
            // 
            // receivedComboBoxEdit
            // 
            this.receivedComboBoxEdit.EditValue = "Received in full";
            this.receivedComboBoxEdit.Location = new System.Drawing.Point(477, 82);
            this.receivedComboBoxEdit.Name = "receivedComboBoxEdit";
            this.receivedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.receivedComboBoxEdit.Properties.Items.AddRange(new object[] {
            "Received in full",
            "Outstanding"});
            this.receivedComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.receivedComboBoxEdit.Size = new System.Drawing.Size(170, 20);
            this.receivedComboBoxEdit.TabIndex = 23;
            // 
            // receivedCheckEdit
            // 
            this.receivedCheckEdit.Location = new System.Drawing.Point(348, 81);
            this.receivedCheckEdit.Name = "receivedCheckEdit";
            this.receivedCheckEdit.Properties.Caption = "Received:";
            this.receivedCheckEdit.Size = new System.Drawing.Size(123, 19);
            this.receivedCheckEdit.TabIndex = 22;
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Enabled = false;
            this.actingPersonButtonEdit.Location = new System.Drawing.Point(143, 159);
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingPersonButtonEdit.Size = new System.Drawing.Size(183, 20);
            this.actingPersonButtonEdit.TabIndex = 15;
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(14, 159);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(123, 19);
            this.actingPersonCheckEdit.TabIndex = 14;
            // 
            // dateRangeCheckEdit
            // 
            this.dateRangeCheckEdit.EditValue = true;
            this.dateRangeCheckEdit.Location = new System.Drawing.Point(15, 30);
            this.dateRangeCheckEdit.Name = "dateRangeCheckEdit";
            this.dateRangeCheckEdit.Properties.Caption = "Date Range:";
            this.dateRangeCheckEdit.Size = new System.Drawing.Size(109, 19);
            this.dateRangeCheckEdit.TabIndex = 2;
            // 
            // DisbursementListReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.dateRangeCheckEdit);
            this.Controls.Add(this.receivedComboBoxEdit);
            this.Controls.Add(this.actingPersonCheckEdit);
            this.Controls.Add(this.responsiblePersonCheckEdit);
            this.Controls.Add(this.actingPersonButtonEdit);
            this.Controls.Add(this.responsiblePersonButtonEdit);
            this.Controls.Add(this.billingStatusCheckedComboBoxEdit);
            this.Controls.Add(this.disbursementTypeCheckedComboBoxEdit);
            this.Controls.Add(this.paymentStatusComboBoxEdit);
            this.Controls.Add(this.matterCheckEdit);
            this.Controls.Add(this.receivedCheckEdit);
            this.Controls.Add(this.disbursementTypeCheckEdit);
            this.Controls.Add(this.matterButtonEdit);
            this.Controls.Add(this.paymentStatusCheckEdit);
            this.Controls.Add(this.billingStatusCheckEdit);
            this.Controls.Add(this.supplierCheckEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.divisionLookUpEdit);
            this.Controls.Add(this.endDateEdit);
            this.Controls.Add(this.startDateEdit);
            this.Controls.Add(this.toLabel);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.supplierButtonEdit);
            this.MinimumSize = new System.Drawing.Size(739, 194);
            this.Name = "DisbursementListReportParameterView";
            this.Size = new System.Drawing.Size(739, 194);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementTypeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementTypeCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.ButtonEdit supplierButtonEdit;
        private DevExpress.XtraEditors.DateEdit endDateEdit;
        private DevExpress.XtraEditors.DateEdit startDateEdit;
        private DevExpress.XtraEditors.LabelControl toLabel;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private System.Windows.Forms.BindingSource accountsBindingSource;
        private System.Windows.Forms.BindingSource paymentStatusBindingSource;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.CheckEdit supplierCheckEdit;
        private System.Windows.Forms.BindingSource billingStatusBindingSource;
        private DevExpress.XtraEditors.CheckEdit matterCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.CheckEdit billingStatusCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit paymentStatusComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit paymentStatusCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit billingStatusCheckedComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit disbursementTypeCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit disbursementTypeCheckedComboBoxEdit;
        private System.Windows.Forms.BindingSource disbursementTypeBindingSource;
        private DevExpress.XtraEditors.CheckEdit responsiblePersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit responsiblePersonButtonEdit;
        private DevExpress.XtraEditors.ComboBoxEdit receivedComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit receivedCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.CheckEdit dateRangeCheckEdit;
    }
}
