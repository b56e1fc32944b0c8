namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class AutoBillingScheduleConfigView
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.autoBillingSchedulesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.autoBillingSchedulesGridControl = new DevExpress.XtraGrid.GridControl();
            this.autoBillingSchedulesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colBillingScheduleName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.matterTypeCheckBoxComboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
            this.colMinimumWIP = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLogicOperator = new DevExpress.XtraGrid.Columns.GridColumn();
            this.operatorComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colMinimumDisbursements = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSchedule = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colInvoiceTemplate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.invoiceTemplateLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.invoiceTemplateBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.addScheduleButton = new DevExpress.XtraEditors.SimpleButton();
            this.deleteScheduleButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoBillingSchedulesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoBillingSchedulesGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoBillingSchedulesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterTypeCheckBoxComboEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.operatorComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceTemplateLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceTemplateBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // autoBillingSchedulesBindingSource
            // 
            this.autoBillingSchedulesBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.AutoBillingSchedule);
            // 
            // groupControl1
            // 
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.autoBillingSchedulesGridControl);
            this.groupControl1.Controls.Add(this.addScheduleButton);
            this.groupControl1.Controls.Add(this.deleteScheduleButton);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(742, 437);
            this.groupControl1.TabIndex = 2;
            this.groupControl1.Text = "Auto Billing Schedules";
            // 
            // autoBillingSchedulesGridControl
            // 
            this.autoBillingSchedulesGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.autoBillingSchedulesGridControl.DataSource = this.autoBillingSchedulesBindingSource;
            this.autoBillingSchedulesGridControl.Location = new System.Drawing.Point(13, 31);
            this.autoBillingSchedulesGridControl.MainView = this.autoBillingSchedulesGridView;
            this.autoBillingSchedulesGridControl.Name = "autoBillingSchedulesGridControl";
            this.autoBillingSchedulesGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.matterTypeCheckBoxComboEdit,
            this.repositoryItemButtonEdit1,
            this.operatorComboBox,
            this.invoiceTemplateLookUpEdit});
            this.autoBillingSchedulesGridControl.ShowOnlyPredefinedDetails = true;
            this.autoBillingSchedulesGridControl.Size = new System.Drawing.Size(716, 359);
            this.autoBillingSchedulesGridControl.TabIndex = 0;
            this.autoBillingSchedulesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.autoBillingSchedulesGridView});
            // 
            // autoBillingSchedulesGridView
            // 
            this.autoBillingSchedulesGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.autoBillingSchedulesGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.autoBillingSchedulesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colBillingScheduleName,
            this.colMatterType,
            this.colMinimumWIP,
            this.colLogicOperator,
            this.colMinimumDisbursements,
            this.colSchedule,
            this.colInvoiceTemplate});
            this.autoBillingSchedulesGridView.GridControl = this.autoBillingSchedulesGridControl;
            this.autoBillingSchedulesGridView.Name = "autoBillingSchedulesGridView";
            this.autoBillingSchedulesGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.autoBillingSchedulesGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.autoBillingSchedulesGridView.OptionsCustomization.AllowColumnMoving = false;
            this.autoBillingSchedulesGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.autoBillingSchedulesGridView.OptionsView.ShowGroupPanel = false;
            this.autoBillingSchedulesGridView.OptionsView.ShowIndicator = false;
            this.autoBillingSchedulesGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.autoBillingSchedulesGridView.RowHeight = 21;
            // 
            // colBillingScheduleName
            // 
            this.colBillingScheduleName.Caption = "Schedule Name";
            this.colBillingScheduleName.FieldName = "BillingScheduleName";
            this.colBillingScheduleName.MinWidth = 25;
            this.colBillingScheduleName.Name = "colBillingScheduleName";
            this.colBillingScheduleName.Visible = true;
            this.colBillingScheduleName.VisibleIndex = 0;
            this.colBillingScheduleName.Width = 157;
            // 
            // colMatterType
            // 
            this.colMatterType.Caption = "Matter Type";
            this.colMatterType.ColumnEdit = this.matterTypeCheckBoxComboEdit;
            this.colMatterType.FieldName = "MatterType";
            this.colMatterType.Name = "colMatterType";
            this.colMatterType.Visible = true;
            this.colMatterType.VisibleIndex = 1;
            this.colMatterType.Width = 120;
            // 
            // matterTypeCheckBoxComboEdit
            // 
            this.matterTypeCheckBoxComboEdit.AutoHeight = false;
            this.matterTypeCheckBoxComboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.matterTypeCheckBoxComboEdit.Name = "matterTypeItemComboBox";
            this.matterTypeCheckBoxComboEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.matterTypeCheckBoxComboEdit.DisplayMember = "DisplayName";
            this.matterTypeCheckBoxComboEdit.ValueMember = "InternalValue";
            // 
            // colMinimumWIP
            // 
            this.colMinimumWIP.Caption = "Min WIP";
            this.colMinimumWIP.DisplayFormat.FormatString = "C2";
            this.colMinimumWIP.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colMinimumWIP.FieldName = "MinimumWIP";
            this.colMinimumWIP.MinWidth = 25;
            this.colMinimumWIP.Name = "colMinimumWIP";
            this.colMinimumWIP.Visible = true;
            this.colMinimumWIP.VisibleIndex = 3;
            this.colMinimumWIP.Width = 90;
            // 
            // colLogicOperator
            // 
            this.colLogicOperator.Caption = "Condition";
            this.colLogicOperator.ColumnEdit = this.operatorComboBox;
            this.colLogicOperator.FieldName = "LogicOperator";
            this.colLogicOperator.MinWidth = 25;
            this.colLogicOperator.Name = "colLogicOperator";
            this.colLogicOperator.Visible = true;
            this.colLogicOperator.VisibleIndex = 4;
            this.colLogicOperator.Width = 94;
            // 
            // operatorComboBox
            // 
            this.operatorComboBox.AutoHeight = false;
            this.operatorComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.operatorComboBox.Name = "operatorComboBox";
            // 
            // colMinimumDisbursements
            // 
            this.colMinimumDisbursements.Caption = "Min Disbursements";
            this.colMinimumDisbursements.DisplayFormat.FormatString = "C2";
            this.colMinimumDisbursements.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colMinimumDisbursements.FieldName = "MinimumDisbursements";
            this.colMinimumDisbursements.MinWidth = 25;
            this.colMinimumDisbursements.Name = "colMinimumDisbursements";
            this.colMinimumDisbursements.Visible = true;
            this.colMinimumDisbursements.VisibleIndex = 5;
            this.colMinimumDisbursements.Width = 165;
            // 
            // colSchedule
            // 
            this.colSchedule.Caption = "Schedule";
            this.colSchedule.ColumnEdit = this.repositoryItemButtonEdit1;
            this.colSchedule.MinWidth = 25;
            this.colSchedule.Name = "colSchedule";
            this.colSchedule.Visible = true;
            this.colSchedule.VisibleIndex = 6;
            this.colSchedule.Width = 98;
            // 
            // repositoryItemButtonEdit1
            // 
            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            this.repositoryItemButtonEdit1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.repositoryItemButtonEdit1.Click += new System.EventHandler(this.createScheduleJobItemButtonEdit_Click);
            // 
            // colInvoiceTemplate
            // 
            this.colInvoiceTemplate.Caption = "Invoice Template";
            this.colInvoiceTemplate.ColumnEdit = this.invoiceTemplateLookUpEdit;
            this.colInvoiceTemplate.FieldName = "InvoiceTemplateID";
            this.colInvoiceTemplate.MinWidth = 25;
            this.colInvoiceTemplate.Name = "colInvoiceTemplate";
            this.colInvoiceTemplate.Visible = true;
            this.colInvoiceTemplate.VisibleIndex = 7;
            this.colInvoiceTemplate.Width = 94;
            // 
            // invoiceTemplateLookUpEdit
            // 
            this.invoiceTemplateLookUpEdit.AutoHeight = false;
            this.invoiceTemplateLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.invoiceTemplateLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.invoiceTemplateLookUpEdit.DataSource = this.invoiceTemplateBindingSource;
            this.invoiceTemplateLookUpEdit.DisplayMember = "DisplayName";
            this.invoiceTemplateLookUpEdit.Name = "invoiceTemplateLookUpEdit";
            this.invoiceTemplateLookUpEdit.NullText = "[Not Set]";
            this.invoiceTemplateLookUpEdit.ShowFooter = false;
            this.invoiceTemplateLookUpEdit.ShowHeader = false;
            this.invoiceTemplateLookUpEdit.ValueMember = "Context";
            // 
            // invoiceTemplateBindingSource
            // 
            this.invoiceTemplateBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.ReportDefinition);
            // 
            // addScheduleButton
            // 
            this.addScheduleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addScheduleButton.Location = new System.Drawing.Point(13, 396);
            this.addScheduleButton.Name = "addScheduleButton";
            this.addScheduleButton.Size = new System.Drawing.Size(75, 23);
            this.addScheduleButton.TabIndex = 1;
            this.addScheduleButton.Text = "Add";
            this.addScheduleButton.Click += new System.EventHandler(this.addPlanButton_Click);
            // 
            // deleteScheduleButton
            // 
            this.deleteScheduleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deleteScheduleButton.Location = new System.Drawing.Point(94, 396);
            this.deleteScheduleButton.Name = "deleteScheduleButton";
            this.deleteScheduleButton.Size = new System.Drawing.Size(75, 23);
            this.deleteScheduleButton.TabIndex = 2;
            this.deleteScheduleButton.Text = "Delete";
            this.deleteScheduleButton.Click += new System.EventHandler(this.deletePlanButton_Click);
            // 
            // AutoBillingScheduleConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "AutoBillingScheduleConfigView";
            this.Size = new System.Drawing.Size(742, 437);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoBillingSchedulesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.autoBillingSchedulesGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoBillingSchedulesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterTypeCheckBoxComboEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.operatorComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceTemplateLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceTemplateBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.BindingSource autoBillingSchedulesBindingSource;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraGrid.GridControl autoBillingSchedulesGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView autoBillingSchedulesGridView;
        private DevExpress.XtraEditors.SimpleButton addScheduleButton;
        private DevExpress.XtraEditors.SimpleButton deleteScheduleButton;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterType;
        private DevExpress.XtraGrid.Columns.GridColumn colMinimumWIP;
        private DevExpress.XtraGrid.Columns.GridColumn colMinimumDisbursements;
        private DevExpress.XtraGrid.Columns.GridColumn colSchedule;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit matterTypeCheckBoxComboEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colBillingScheduleName;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colLogicOperator;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox operatorComboBox;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoiceTemplate;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit invoiceTemplateLookUpEdit;
        private System.Windows.Forms.BindingSource invoiceTemplateBindingSource;
    }
}
