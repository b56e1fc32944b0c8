using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class DebtorPlanConfigView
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
            this.deletePlanButton = new DevExpress.XtraEditors.SimpleButton();
            this.addPlanButton = new DevExpress.XtraEditors.SimpleButton();
            this.planGridControl = new DevExpress.XtraGrid.GridControl();
            this.planBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.planGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPlanName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEnabled = new DevExpress.XtraGrid.Columns.GridColumn();
            this.enablePlanCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colInterestApplicable1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsDefault = new DevExpress.XtraGrid.Columns.GridColumn();
            this.defaultCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.removeStageButton = new DevExpress.XtraEditors.SimpleButton();
            this.addStageButton = new DevExpress.XtraEditors.SimpleButton();
            this.stageGridControl = new DevExpress.XtraGrid.GridControl();
            this.stageGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDebtorPlanStageID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDebtorPlanID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOverdueDays = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStageName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTemplateID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.templateGridLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.statementBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGenerateNotice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBasedOnSentDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.noticeGroupingComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.configBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lookUpEdit1 = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.scheduledSummaryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.summaryConfigPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.testEmailButton = new DevExpress.XtraEditors.SimpleButton();
            this.setScheduleButton = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.employeeButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.sendSummaryToComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.templateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.planGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.planBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.planGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enablePlanCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stageGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stageGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateGridLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statementBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.noticeGroupingComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.configBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scheduledSummaryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryConfigPanelControl)).BeginInit();
            this.summaryConfigPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sendSummaryToComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            this.SuspendLayout();
            // 
            // deletePlanButton
            // 
            this.deletePlanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deletePlanButton.Location = new System.Drawing.Point(94, 176);
            this.deletePlanButton.Name = "deletePlanButton";
            this.deletePlanButton.Size = new System.Drawing.Size(75, 23);
            this.deletePlanButton.TabIndex = 2;
            this.deletePlanButton.Text = "Delete";
            this.deletePlanButton.Click += new System.EventHandler(this.deletePlanButton_Click);
            // 
            // addPlanButton
            // 
            this.addPlanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addPlanButton.Location = new System.Drawing.Point(13, 176);
            this.addPlanButton.Name = "addPlanButton";
            this.addPlanButton.Size = new System.Drawing.Size(75, 23);
            this.addPlanButton.TabIndex = 1;
            this.addPlanButton.Text = "Add";
            this.addPlanButton.Click += new System.EventHandler(this.addPlanButton_Click);
            // 
            // planGridControl
            // 
            this.planGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.planGridControl.DataSource = this.planBindingSource;
            this.planGridControl.Location = new System.Drawing.Point(13, 31);
            this.planGridControl.MainView = this.planGridView;
            this.planGridControl.Name = "planGridControl";
            this.planGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.enablePlanCheckEdit,
            this.defaultCheckEdit});
            this.planGridControl.ShowOnlyPredefinedDetails = true;
            this.planGridControl.Size = new System.Drawing.Size(550, 139);
            this.planGridControl.TabIndex = 0;
            this.planGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.planGridView,
            this.gridView2});
            // 
            // planBindingSource
            // 
            this.planBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIDebtorPlan);
            this.planBindingSource.CurrentChanged += new System.EventHandler(this.debtorPlanBindingSource_CurrentChanged);
            // 
            // planGridView
            // 
            this.planGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.planGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.planGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPlanName,
            this.colEnabled,
            this.colInterestApplicable1,
            this.colIsDefault});
            this.planGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.planGridView.GridControl = this.planGridControl;
            this.planGridView.Name = "planGridView";
            this.planGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.planGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.planGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.planGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.planGridView.OptionsView.ShowGroupPanel = false;
            this.planGridView.OptionsView.ShowIndicator = false;
            this.planGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.planGridView.RowHeight = 21;
            // 
            // colPlanName
            // 
            this.colPlanName.FieldName = "PlanName";
            this.colPlanName.Name = "colPlanName";
            this.colPlanName.OptionsFilter.AllowAutoFilter = false;
            this.colPlanName.OptionsFilter.AllowFilter = false;
            this.colPlanName.Visible = true;
            this.colPlanName.VisibleIndex = 1;
            this.colPlanName.Width = 307;
            // 
            // colEnabled
            // 
            this.colEnabled.AppearanceCell.Options.UseTextOptions = true;
            this.colEnabled.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colEnabled.AppearanceHeader.Options.UseTextOptions = true;
            this.colEnabled.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colEnabled.ColumnEdit = this.enablePlanCheckEdit;
            this.colEnabled.FieldName = "Enabled";
            this.colEnabled.Name = "colEnabled";
            this.colEnabled.OptionsColumn.FixedWidth = true;
            this.colEnabled.OptionsFilter.AllowAutoFilter = false;
            this.colEnabled.OptionsFilter.AllowFilter = false;
            this.colEnabled.Visible = true;
            this.colEnabled.VisibleIndex = 0;
            this.colEnabled.Width = 61;
            // 
            // enablePlanCheckEdit
            // 
            this.enablePlanCheckEdit.AutoHeight = false;
            this.enablePlanCheckEdit.Caption = "Check";
            this.enablePlanCheckEdit.Name = "enablePlanCheckEdit";
            // 
            // colInterestApplicable1
            // 
            this.colInterestApplicable1.FieldName = "InterestApplicable";
            this.colInterestApplicable1.Name = "colInterestApplicable1";
            this.colInterestApplicable1.Visible = true;
            this.colInterestApplicable1.VisibleIndex = 2;
            this.colInterestApplicable1.Width = 105;
            // 
            // colIsDefault
            // 
            this.colIsDefault.AppearanceHeader.Options.UseTextOptions = true;
            this.colIsDefault.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colIsDefault.Caption = "Default";
            this.colIsDefault.ColumnEdit = this.defaultCheckEdit;
            this.colIsDefault.FieldName = "IsDefault";
            this.colIsDefault.Name = "colIsDefault";
            this.colIsDefault.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colIsDefault.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colIsDefault.OptionsColumn.FixedWidth = true;
            this.colIsDefault.OptionsFilter.AllowAutoFilter = false;
            this.colIsDefault.OptionsFilter.AllowFilter = false;
            this.colIsDefault.Visible = true;
            this.colIsDefault.VisibleIndex = 3;
            // 
            // defaultCheckEdit
            // 
            this.defaultCheckEdit.AutoHeight = false;
            this.defaultCheckEdit.Caption = "Check";
            this.defaultCheckEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.defaultCheckEdit.Name = "defaultCheckEdit";
            this.defaultCheckEdit.CheckedChanged += new System.EventHandler(this.defaultCheckEdit_CheckedChanged);
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.planGridControl;
            this.gridView2.Name = "gridView2";
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.planGridControl);
            this.groupControl1.Controls.Add(this.addPlanButton);
            this.groupControl1.Controls.Add(this.deletePlanButton);
            this.groupControl1.Controls.Add(this.removeStageButton);
            this.groupControl1.Controls.Add(this.addStageButton);
            this.groupControl1.Controls.Add(this.stageGridControl);
            this.groupControl1.Location = new System.Drawing.Point(4, 155);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(576, 395);
            this.groupControl1.TabIndex = 1;
            this.groupControl1.Text = "Debtor Plans";
            // 
            // removeStageButton
            // 
            this.removeStageButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeStageButton.Location = new System.Drawing.Point(94, 352);
            this.removeStageButton.Name = "removeStageButton";
            this.removeStageButton.Size = new System.Drawing.Size(75, 23);
            this.removeStageButton.TabIndex = 5;
            this.removeStageButton.Text = "Remove";
            this.removeStageButton.Click += new System.EventHandler(this.removeStageButton_Click);
            // 
            // addStageButton
            // 
            this.addStageButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addStageButton.Location = new System.Drawing.Point(13, 352);
            this.addStageButton.Name = "addStageButton";
            this.addStageButton.Size = new System.Drawing.Size(75, 23);
            this.addStageButton.TabIndex = 4;
            this.addStageButton.Text = "Add";
            this.addStageButton.Click += new System.EventHandler(this.addStageButton_Click);
            // 
            // stageGridControl
            // 
            this.stageGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stageGridControl.DataMember = "DebtorPlanStages";
            this.stageGridControl.DataSource = this.planBindingSource;
            this.stageGridControl.Location = new System.Drawing.Point(13, 217);
            this.stageGridControl.MainView = this.stageGridView;
            this.stageGridControl.Name = "stageGridControl";
            this.stageGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.templateGridLookUpEdit,
            this.noticeGroupingComboBox});
            this.stageGridControl.ShowOnlyPredefinedDetails = true;
            this.stageGridControl.Size = new System.Drawing.Size(550, 129);
            this.stageGridControl.TabIndex = 3;
            this.stageGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.stageGridView,
            this.gridView3});
            // 
            // stageGridView
            // 
            this.stageGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.stageGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.stageGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDebtorPlanStageID,
            this.colDebtorPlanID,
            this.colOverdueDays,
            this.colStageName,
            this.colTemplateID,
            this.colCreatedOn,
            this.colCreatedBy,
            this.colLastUpdatedOn,
            this.colLastUpdatedBy,
            this.colGenerateNotice,
            this.colBasedOnSentDate});
            this.stageGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.stageGridView.GridControl = this.stageGridControl;
            this.stageGridView.Name = "stageGridView";
            this.stageGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.stageGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.stageGridView.OptionsFilter.AllowFilterEditor = false;
            this.stageGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.stageGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.stageGridView.OptionsView.ShowGroupPanel = false;
            this.stageGridView.OptionsView.ShowIndicator = false;
            this.stageGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.stageGridView.RowHeight = 21;
            this.stageGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colOverdueDays, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colDebtorPlanStageID
            // 
            this.colDebtorPlanStageID.FieldName = "DebtorPlanStageID";
            this.colDebtorPlanStageID.Name = "colDebtorPlanStageID";
            // 
            // colDebtorPlanID
            // 
            this.colDebtorPlanID.FieldName = "DebtorPlanID";
            this.colDebtorPlanID.Name = "colDebtorPlanID";
            // 
            // colOverdueDays
            // 
            this.colOverdueDays.AppearanceCell.Options.UseTextOptions = true;
            this.colOverdueDays.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colOverdueDays.Caption = "Issued For (days)";
            this.colOverdueDays.FieldName = "OverdueDays";
            this.colOverdueDays.Name = "colOverdueDays";
            this.colOverdueDays.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colOverdueDays.OptionsColumn.FixedWidth = true;
            this.colOverdueDays.OptionsFilter.AllowAutoFilter = false;
            this.colOverdueDays.OptionsFilter.AllowFilter = false;
            this.colOverdueDays.Visible = true;
            this.colOverdueDays.VisibleIndex = 0;
            this.colOverdueDays.Width = 111;
            // 
            // colStageName
            // 
            this.colStageName.AppearanceCell.Options.UseTextOptions = true;
            this.colStageName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colStageName.Caption = "Stage Name";
            this.colStageName.FieldName = "StageName";
            this.colStageName.Name = "colStageName";
            this.colStageName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colStageName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colStageName.OptionsFilter.AllowAutoFilter = false;
            this.colStageName.OptionsFilter.AllowFilter = false;
            this.colStageName.Visible = true;
            this.colStageName.VisibleIndex = 2;
            this.colStageName.Width = 74;
            // 
            // colTemplateID
            // 
            this.colTemplateID.Caption = "Notice Template";
            this.colTemplateID.ColumnEdit = this.templateGridLookUpEdit;
            this.colTemplateID.FieldName = "TemplateID";
            this.colTemplateID.Name = "colTemplateID";
            this.colTemplateID.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colTemplateID.OptionsColumn.FixedWidth = true;
            this.colTemplateID.Visible = true;
            this.colTemplateID.VisibleIndex = 3;
            this.colTemplateID.Width = 113;
            // 
            // templateGridLookUpEdit
            // 
            this.templateGridLookUpEdit.AutoHeight = false;
            this.templateGridLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.templateGridLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.templateGridLookUpEdit.DataSource = this.statementBindingSource;
            this.templateGridLookUpEdit.DisplayMember = "DisplayName";
            this.templateGridLookUpEdit.Name = "templateGridLookUpEdit";
            this.templateGridLookUpEdit.NullText = "[Select a Template]";
            this.templateGridLookUpEdit.ShowFooter = false;
            this.templateGridLookUpEdit.ShowHeader = false;
            this.templateGridLookUpEdit.ValueMember = "Variation";
            // 
            // statementBindingSource
            // 
            this.statementBindingSource.DataSource = typeof(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo);
            // 
            // colCreatedOn
            // 
            this.colCreatedOn.FieldName = "CreatedOn";
            this.colCreatedOn.Name = "colCreatedOn";
            // 
            // colCreatedBy
            // 
            this.colCreatedBy.FieldName = "CreatedBy";
            this.colCreatedBy.Name = "colCreatedBy";
            // 
            // colLastUpdatedOn
            // 
            this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn.Name = "colLastUpdatedOn";
            // 
            // colLastUpdatedBy
            // 
            this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy.Name = "colLastUpdatedBy";
            // 
            // colGenerateNotice
            // 
            this.colGenerateNotice.AppearanceHeader.Options.UseTextOptions = true;
            this.colGenerateNotice.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colGenerateNotice.Caption = "Generate";
            this.colGenerateNotice.FieldName = "GenerateNotice";
            this.colGenerateNotice.Name = "colGenerateNotice";
            this.colGenerateNotice.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colGenerateNotice.OptionsColumn.FixedWidth = true;
            this.colGenerateNotice.Visible = true;
            this.colGenerateNotice.VisibleIndex = 4;
            this.colGenerateNotice.Width = 63;
            // 
            // colBasedOnSentDate
            // 
            this.colBasedOnSentDate.AppearanceHeader.Options.UseTextOptions = true;
            this.colBasedOnSentDate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colBasedOnSentDate.Caption = "From Sent Date";
            this.colBasedOnSentDate.FieldName = "BasedOnSentDate";
            this.colBasedOnSentDate.Name = "colBasedOnSentDate";
            this.colBasedOnSentDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colBasedOnSentDate.OptionsColumn.FixedWidth = true;
            this.colBasedOnSentDate.Visible = true;
            this.colBasedOnSentDate.VisibleIndex = 1;
            this.colBasedOnSentDate.Width = 84;
            // 
            // noticeGroupingComboBox
            // 
            this.noticeGroupingComboBox.AutoHeight = false;
            this.noticeGroupingComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.noticeGroupingComboBox.Items.AddRange(new object[] {
            "Client",
            "Billing Contact (or Client)",
            "Matter",
            "Invoice"});
            this.noticeGroupingComboBox.Name = "noticeGroupingComboBox";
            this.noticeGroupingComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.noticeGroupingComboBox.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.noticeGroupingComboBox_ButtonClick);
            this.noticeGroupingComboBox.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.noticeGroupingComboBox_ParseEditValue);
            this.noticeGroupingComboBox.FormatEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.noticeGroupingComboBox_FormatEditValue);
            // 
            // gridView3
            // 
            this.gridView3.GridControl = this.stageGridControl;
            this.gridView3.Name = "gridView3";
            // 
            // configBindingSource
            // 
            this.configBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Configuration.DebtorNoticeConfig);
            // 
            // checkEdit1
            // 
            this.checkEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configBindingSource, "EnableNoticeGrouping", true));
            this.checkEdit1.Location = new System.Drawing.Point(11, 84);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "Prepare a separate debtor notice per:";
            this.checkEdit1.Size = new System.Drawing.Size(209, 19);
            this.checkEdit1.TabIndex = 0;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.comboBoxEdit1);
            this.panelControl1.Controls.Add(this.lookUpEdit1);
            this.panelControl1.Controls.Add(this.labelControl7);
            this.panelControl1.Location = new System.Drawing.Point(13, 79);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(550, 64);
            this.panelControl1.TabIndex = 1;
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configBindingSource, "DebtorNoticeGrouping", true));
            this.comboBoxEdit1.EditValue = "Client";
            this.comboBoxEdit1.Location = new System.Drawing.Point(213, 5);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            "Client",
            "Billing Contact",
            "Matter",
            "Invoice"});
            this.comboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit1.Size = new System.Drawing.Size(120, 20);
            this.comboBoxEdit1.TabIndex = 0;
            this.comboBoxEdit1.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.noticeGroupingComboBox_ParseEditValue);
            this.comboBoxEdit1.FormatEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.noticeGroupingComboBox_FormatEditValue);
            // 
            // lookUpEdit1
            // 
            this.lookUpEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configBindingSource, "GroupCoverTemplateID", true));
            this.lookUpEdit1.Location = new System.Drawing.Point(213, 31);
            this.lookUpEdit1.Name = "lookUpEdit1";
            this.lookUpEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.lookUpEdit1.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.lookUpEdit1.Properties.DataSource = this.statementBindingSource;
            this.lookUpEdit1.Properties.DisplayMember = "DisplayName";
            this.lookUpEdit1.Properties.NullText = "(None)";
            this.lookUpEdit1.Properties.ShowFooter = false;
            this.lookUpEdit1.Properties.ShowHeader = false;
            this.lookUpEdit1.Properties.ValueMember = "Variation";
            this.lookUpEdit1.Size = new System.Drawing.Size(229, 20);
            this.lookUpEdit1.TabIndex = 2;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(114, 34);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(87, 13);
            this.labelControl7.TabIndex = 1;
            this.labelControl7.Text = "Using cover page:";
            // 
            // scheduledSummaryCheckEdit
            // 
            this.scheduledSummaryCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configBindingSource, "EnableSummaryDelivery", true));
            this.scheduledSummaryCheckEdit.Location = new System.Drawing.Point(11, 12);
            this.scheduledSummaryCheckEdit.Name = "scheduledSummaryCheckEdit";
            this.scheduledSummaryCheckEdit.Properties.Caption = "E-mail debtor summary periodically to:";
            this.scheduledSummaryCheckEdit.Size = new System.Drawing.Size(209, 19);
            this.scheduledSummaryCheckEdit.TabIndex = 0;
            // 
            // summaryConfigPanelControl
            // 
            this.summaryConfigPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.summaryConfigPanelControl.Controls.Add(this.testEmailButton);
            this.summaryConfigPanelControl.Controls.Add(this.setScheduleButton);
            this.summaryConfigPanelControl.Controls.Add(this.labelControl4);
            this.summaryConfigPanelControl.Controls.Add(this.labelControl2);
            this.summaryConfigPanelControl.Controls.Add(this.employeeButtonEdit);
            this.summaryConfigPanelControl.Controls.Add(this.sendSummaryToComboBoxEdit);
            this.summaryConfigPanelControl.Controls.Add(this.templateLookUpEdit);
            this.summaryConfigPanelControl.Controls.Add(this.labelControl1);
            this.summaryConfigPanelControl.Location = new System.Drawing.Point(13, 7);
            this.summaryConfigPanelControl.Name = "summaryConfigPanelControl";
            this.summaryConfigPanelControl.Size = new System.Drawing.Size(550, 66);
            this.summaryConfigPanelControl.TabIndex = 0;
            // 
            // testEmailButton
            // 
            this.testEmailButton.Location = new System.Drawing.Point(452, 31);
            this.testEmailButton.Name = "testEmailButton";
            this.testEmailButton.Size = new System.Drawing.Size(75, 23);
            this.testEmailButton.TabIndex = 7;
            this.testEmailButton.Text = "Test...";
            this.testEmailButton.Click += new System.EventHandler(this.testEmailButton_Click);
            // 
            // setScheduleButton
            // 
            this.setScheduleButton.Location = new System.Drawing.Point(371, 31);
            this.setScheduleButton.Name = "setScheduleButton";
            this.setScheduleButton.Size = new System.Drawing.Size(75, 23);
            this.setScheduleButton.TabIndex = 6;
            this.setScheduleButton.Text = "Edit...";
            this.setScheduleButton.Click += new System.EventHandler(this.setScheduleButton_Click);
            // 
            // labelControl4
            // 
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl4.Location = new System.Drawing.Point(139, 37);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(226, 13);
            this.labelControl4.TabIndex = 5;
            this.labelControl4.Text = "-";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(29, 37);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(47, 13);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "Schedule:";
            // 
            // employeeButtonEdit
            // 
            this.employeeButtonEdit.Location = new System.Drawing.Point(339, 5);
            this.employeeButtonEdit.Name = "employeeButtonEdit";
            this.employeeButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.employeeButtonEdit.Size = new System.Drawing.Size(188, 20);
            this.employeeButtonEdit.TabIndex = 1;
            this.employeeButtonEdit.Visible = false;
            // 
            // sendSummaryToComboBoxEdit
            // 
            this.sendSummaryToComboBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configBindingSource, "SummaryRecipient", true));
            this.sendSummaryToComboBoxEdit.EditValue = "Acting Person";
            this.sendSummaryToComboBoxEdit.Location = new System.Drawing.Point(213, 5);
            this.sendSummaryToComboBoxEdit.Name = "sendSummaryToComboBoxEdit";
            this.sendSummaryToComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.sendSummaryToComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.sendSummaryToComboBoxEdit.Size = new System.Drawing.Size(120, 20);
            this.sendSummaryToComboBoxEdit.TabIndex = 0;
            this.sendSummaryToComboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.sendSummaryToComboBoxEdit_SelectedIndexChanged);
            this.sendSummaryToComboBoxEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.sendSummaryToComboBoxEdit_ParseEditValue);
            this.sendSummaryToComboBoxEdit.FormatEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.sendSummaryToComboBoxEdit_FormatEditValue);
            // 
            // templateLookUpEdit
            // 
            this.templateLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configBindingSource, "SummaryTemplateID", true));
            this.templateLookUpEdit.Location = new System.Drawing.Point(136, 56);
            this.templateLookUpEdit.Name = "templateLookUpEdit";
            this.templateLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.templateLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.templateLookUpEdit.Properties.DataSource = this.statementBindingSource;
            this.templateLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.templateLookUpEdit.Properties.NullText = "[Select]";
            this.templateLookUpEdit.Properties.ValueMember = "Variation";
            this.templateLookUpEdit.Size = new System.Drawing.Size(229, 20);
            this.templateLookUpEdit.TabIndex = 3;
            this.templateLookUpEdit.Visible = false;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(29, 59);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(75, 13);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "Using template:";
            this.labelControl1.Visible = false;
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.groupControl1);
            this.panelControl2.Controls.Add(this.panelControl3);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(583, 553);
            this.panelControl2.TabIndex = 0;
            // 
            // panelControl3
            // 
            this.panelControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl3.Controls.Add(this.scheduledSummaryCheckEdit);
            this.panelControl3.Controls.Add(this.checkEdit1);
            this.panelControl3.Controls.Add(this.panelControl1);
            this.panelControl3.Controls.Add(this.summaryConfigPanelControl);
            this.panelControl3.Location = new System.Drawing.Point(4, 3);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(576, 146);
            this.panelControl3.TabIndex = 0;
            // 
            // DebtorPlanConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelControl2);
            this.Name = "DebtorPlanConfigView";
            this.Size = new System.Drawing.Size(583, 553);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.planGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.planBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.planGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enablePlanCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stageGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stageGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateGridLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statementBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.noticeGroupingComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.configBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scheduledSummaryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryConfigPanelControl)).EndInit();
            this.summaryConfigPanelControl.ResumeLayout(false);
            this.summaryConfigPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sendSummaryToComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        
        private System.Windows.Forms.BindingSource planBindingSource;
        private DevExpress.XtraGrid.GridControl planGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView planGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colPlanName;
        private DevExpress.XtraGrid.Columns.GridColumn colEnabled;
        private DevExpress.XtraGrid.Columns.GridColumn colDebtorPlanStageID;
        private DevExpress.XtraGrid.Columns.GridColumn colDebtorPlanID;
        private DevExpress.XtraGrid.Columns.GridColumn colOverdueDays;
        private DevExpress.XtraGrid.Columns.GridColumn colStageName;        
        private DevExpress.XtraGrid.Columns.GridColumn colTemplateID;        
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton removeStageButton;
        private DevExpress.XtraEditors.SimpleButton addStageButton;
        private DevExpress.XtraGrid.GridControl stageGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView stageGridView;
        private DevExpress.XtraEditors.SimpleButton deletePlanButton;
        private DevExpress.XtraEditors.SimpleButton addPlanButton;
        private DevExpress.XtraEditors.PanelControl summaryConfigPanelControl;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ButtonEdit employeeButtonEdit;
        private DevExpress.XtraEditors.ComboBoxEdit sendSummaryToComboBoxEdit;
        private DevExpress.XtraEditors.LookUpEdit templateLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit scheduledSummaryCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit templateGridLookUpEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox noticeGroupingComboBox;
        private DevExpress.XtraGrid.Columns.GridColumn colGenerateNotice;
        private DevExpress.XtraGrid.Columns.GridColumn colBasedOnSentDate;
        private System.Windows.Forms.BindingSource statementBindingSource;
        private DevExpress.XtraEditors.SimpleButton setScheduleButton;
        private DevExpress.XtraGrid.Columns.GridColumn colInterestApplicable1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit enablePlanCheckEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colIsDefault;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit defaultCheckEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraEditors.SimpleButton testEmailButton;
        private System.Windows.Forms.BindingSource configBindingSource;
    }
}
