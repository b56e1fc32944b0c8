namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class BillingPlanConfigView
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
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BillingPlanConfigView));
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            this.planBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.planGridControl = new DevExpress.XtraGrid.GridControl();
            this.planGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPlanName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEnabled = new DevExpress.XtraGrid.Columns.GridColumn();
            this.enablePlanCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colOpenBilling = new DevExpress.XtraGrid.Columns.GridColumn();
            this.openBillingCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colMandatoryStages = new DevExpress.XtraGrid.Columns.GridColumn();
            this.mandatoryStagesCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.defaultCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.addPlanButton = new DevExpress.XtraEditors.SimpleButton();
            this.deletePlanButton = new DevExpress.XtraEditors.SimpleButton();
            this.importPlanButton = new DevExpress.XtraEditors.SimpleButton();
            this.exportPlanButton = new DevExpress.XtraEditors.SimpleButton();
            this.stageGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.stageEditPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.detailsBannerPanel = new DevExpress.XtraEditors.PanelControl();
            this.stageNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.stageBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.closeDetailsButton = new DevExpress.XtraEditors.SimpleButton();
            this.taskDetailsPanel = new DevExpress.XtraEditors.PanelControl();
            this.activityTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.activityTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.disbursementPanel = new System.Windows.Forms.Panel();
            this.estimatedTotalTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.categoryLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.disbursementCategoriesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.feesPanel = new System.Windows.Forms.Panel();
            this.jobTitleComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.billingGradeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.billingGradeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.billingGradeLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.stageDetailsPanel = new DevExpress.XtraEditors.PanelControl();
            this.fixedFeePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.adjustToValueCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.rangePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
            this.fixedRadioEdit = new DevExpress.XtraEditors.CheckEdit();
            this.fixedAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.rangeRadioEdit = new DevExpress.XtraEditors.CheckEdit();
            this.addressMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.fixedFeeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.templateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.templateBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.stageListPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.stageTreeList = new DevExpress.XtraTreeList.TreeList();
            this.colStageName1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDescription1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colFeesFixed1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.standardCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colAdjustToValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colFeesValue1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.decimalTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colFeesMinimum1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colFeesMaximum1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCost = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.repositoryItemDateEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.removeStageButton = new DevExpress.XtraEditors.SimpleButton();
            this.addTaskButton = new DevExpress.XtraEditors.SimpleButton();
            this.addStageButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.planBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.planGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.planGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enablePlanCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.openBillingCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mandatoryStagesCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stageGroupControl)).BeginInit();
            this.stageGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stageEditPanelControl)).BeginInit();
            this.stageEditPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.detailsBannerPanel)).BeginInit();
            this.detailsBannerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stageNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stageBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskDetailsPanel)).BeginInit();
            this.taskDetailsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.activityTypeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityTypeBindingSource)).BeginInit();
            this.disbursementPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.estimatedTotalTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementCategoriesBindingSource)).BeginInit();
            this.feesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.jobTitleComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingGradeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingGradeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stageDetailsPanel)).BeginInit();
            this.stageDetailsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fixedFeePanelControl)).BeginInit();
            this.fixedFeePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.adjustToValueCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rangePanelControl)).BeginInit();
            this.rangePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedRadioEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rangeRadioEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedFeeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stageListPanelControl)).BeginInit();
            this.stageListPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stageTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.standardCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // planBindingSource
            // 
            this.planBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIBillingPlan);
            this.planBindingSource.CurrentChanged += new System.EventHandler(this.planBindingSource_CurrentChanged);
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.planGridControl);
            this.groupControl1.Controls.Add(this.addPlanButton);
            this.groupControl1.Controls.Add(this.deletePlanButton);
            this.groupControl1.Controls.Add(this.importPlanButton);
            this.groupControl1.Controls.Add(this.exportPlanButton);
            this.groupControl1.Location = new System.Drawing.Point(3, 3);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(991, 199);
            this.groupControl1.TabIndex = 2;
            this.groupControl1.Text = "Billing Plans";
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
            this.openBillingCheckEdit,
            this.mandatoryStagesCheckEdit,
            this.defaultCheckEdit});
            this.planGridControl.ShowOnlyPredefinedDetails = true;
            this.planGridControl.Size = new System.Drawing.Size(965, 121);
            this.planGridControl.TabIndex = 0;
            this.planGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.planGridView,
            this.gridView2});
            // 
            // planGridView
            // 
            this.planGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.planGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.planGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPlanName,
            this.colEnabled,
            this.colOpenBilling,
            this.colMandatoryStages});
            this.planGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.planGridView.GridControl = this.planGridControl;
            this.planGridView.Name = "planGridView";
            this.planGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.planGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.planGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.planGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.planGridView.OptionsView.ShowGroupPanel = false;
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
            this.colPlanName.VisibleIndex = 3;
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
            // colOpenBilling
            // 
            this.colOpenBilling.AppearanceCell.Options.UseTextOptions = true;
            this.colOpenBilling.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colOpenBilling.AppearanceHeader.Options.UseTextOptions = true;
            this.colOpenBilling.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colOpenBilling.ColumnEdit = this.openBillingCheckEdit;
            this.colOpenBilling.FieldName = "OpenBilling";
            this.colOpenBilling.Name = "colOpenBilling";
            this.colOpenBilling.OptionsColumn.FixedWidth = true;
            this.colOpenBilling.OptionsFilter.AllowAutoFilter = false;
            this.colOpenBilling.OptionsFilter.AllowFilter = false;
            this.colOpenBilling.Visible = true;
            this.colOpenBilling.VisibleIndex = 1;
            this.colOpenBilling.Width = 100;
            // 
            // openBillingCheckEdit
            // 
            this.openBillingCheckEdit.AutoHeight = false;
            this.openBillingCheckEdit.Caption = "Open Billing";
            this.openBillingCheckEdit.Name = "openBillingCheckEdit";
            // 
            // colMandatoryStages
            // 
            this.colMandatoryStages.AppearanceCell.Options.UseTextOptions = true;
            this.colMandatoryStages.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colMandatoryStages.AppearanceHeader.Options.UseTextOptions = true;
            this.colMandatoryStages.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colMandatoryStages.ColumnEdit = this.mandatoryStagesCheckEdit;
            this.colMandatoryStages.FieldName = "MandatoryStages";
            this.colMandatoryStages.Name = "colMandatoryStages";
            this.colMandatoryStages.OptionsColumn.FixedWidth = true;
            this.colMandatoryStages.OptionsFilter.AllowAutoFilter = false;
            this.colMandatoryStages.OptionsFilter.AllowFilter = false;
            this.colMandatoryStages.Visible = true;
            this.colMandatoryStages.VisibleIndex = 2;
            this.colMandatoryStages.Width = 130;
            // 
            // mandatoryStagesCheckEdit
            // 
            this.mandatoryStagesCheckEdit.AutoHeight = false;
            this.mandatoryStagesCheckEdit.Caption = "Mandatory Stages";
            this.mandatoryStagesCheckEdit.Name = "mandatoryStagesCheckEdit";
            // 
            // defaultCheckEdit
            // 
            this.defaultCheckEdit.AutoHeight = false;
            this.defaultCheckEdit.Caption = "Check";
            this.defaultCheckEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.defaultCheckEdit.Name = "defaultCheckEdit";
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.planGridControl;
            this.gridView2.Name = "gridView2";
            // 
            // addPlanButton
            // 
            this.addPlanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addPlanButton.Location = new System.Drawing.Point(13, 158);
            this.addPlanButton.Name = "addPlanButton";
            this.addPlanButton.Size = new System.Drawing.Size(75, 23);
            this.addPlanButton.TabIndex = 1;
            this.addPlanButton.Text = "Add";
            this.addPlanButton.Click += new System.EventHandler(this.addPlanButton_Click);
            // 
            // deletePlanButton
            // 
            this.deletePlanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deletePlanButton.Location = new System.Drawing.Point(94, 158);
            this.deletePlanButton.Name = "deletePlanButton";
            this.deletePlanButton.Size = new System.Drawing.Size(75, 23);
            this.deletePlanButton.TabIndex = 2;
            this.deletePlanButton.Text = "Delete";
            this.deletePlanButton.Click += new System.EventHandler(this.deletePlanButton_Click);
            // 
            // importPlanButton
            // 
            this.importPlanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.importPlanButton.Location = new System.Drawing.Point(175, 158);
            this.importPlanButton.Name = "importPlanButton";
            this.importPlanButton.Size = new System.Drawing.Size(75, 23);
            this.importPlanButton.TabIndex = 2;
            this.importPlanButton.Text = "Import";
            this.importPlanButton.Click += new System.EventHandler(this.importPlanButton_Click);
            // 
            // exportPlanButton
            // 
            this.exportPlanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.exportPlanButton.Location = new System.Drawing.Point(256, 158);
            this.exportPlanButton.Name = "exportPlanButton";
            this.exportPlanButton.Size = new System.Drawing.Size(75, 23);
            this.exportPlanButton.TabIndex = 2;
            this.exportPlanButton.Text = "Export";
            this.exportPlanButton.Click += new System.EventHandler(this.exportPlanButton_Click);
            // 
            // stageGroupControl
            // 
            this.stageGroupControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stageGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.stageGroupControl.AppearanceCaption.Options.UseFont = true;
            this.stageGroupControl.Controls.Add(this.stageEditPanelControl);
            this.stageGroupControl.Controls.Add(this.stageListPanelControl);
            this.stageGroupControl.Location = new System.Drawing.Point(3, 208);
            this.stageGroupControl.Name = "stageGroupControl";
            this.stageGroupControl.Size = new System.Drawing.Size(991, 461);
            this.stageGroupControl.TabIndex = 2;
            this.stageGroupControl.Text = "Billing Stages";
            // 
            // stageEditPanelControl
            // 
            this.stageEditPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stageEditPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.stageEditPanelControl.Controls.Add(this.detailsBannerPanel);
            this.stageEditPanelControl.Controls.Add(this.taskDetailsPanel);
            this.stageEditPanelControl.Controls.Add(this.stageDetailsPanel);
            this.stageEditPanelControl.Location = new System.Drawing.Point(678, 33);
            this.stageEditPanelControl.Name = "stageEditPanelControl";
            this.stageEditPanelControl.Size = new System.Drawing.Size(300, 423);
            this.stageEditPanelControl.TabIndex = 4;
            // 
            // detailsBannerPanel
            // 
            this.detailsBannerPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.detailsBannerPanel.Controls.Add(this.stageNameTextEdit);
            this.detailsBannerPanel.Controls.Add(this.closeDetailsButton);
            this.detailsBannerPanel.Location = new System.Drawing.Point(0, 0);
            this.detailsBannerPanel.Name = "detailsBannerPanel";
            this.detailsBannerPanel.Size = new System.Drawing.Size(300, 28);
            this.detailsBannerPanel.TabIndex = 21;
            // 
            // stageNameTextEdit
            // 
            this.stageNameTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stageNameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "StageName", true));
            this.stageNameTextEdit.EditValue = "-";
            this.stageNameTextEdit.Location = new System.Drawing.Point(3, 4);
            this.stageNameTextEdit.Name = "stageNameTextEdit";
            this.stageNameTextEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.stageNameTextEdit.Properties.Appearance.Options.UseFont = true;
            this.stageNameTextEdit.Size = new System.Drawing.Size(240, 20);
            this.stageNameTextEdit.TabIndex = 5;
            // 
            // stageBindingSource
            // 
            this.stageBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIBillingPlanStage);
            this.stageBindingSource.CurrentChanged += new System.EventHandler(this.stageBindingSource_CurrentChanged);
            // 
            // closeDetailsButton
            // 
            this.closeDetailsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.closeDetailsButton.Location = new System.Drawing.Point(250, 3);
            this.closeDetailsButton.Name = "closeDetailsButton";
            this.closeDetailsButton.Size = new System.Drawing.Size(41, 22);
            this.closeDetailsButton.TabIndex = 2;
            this.closeDetailsButton.Text = "Close";
            this.closeDetailsButton.Click += new System.EventHandler(this.closeDetailsButton_Click);
            // 
            // taskDetailsPanel
            // 
            this.taskDetailsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.taskDetailsPanel.Controls.Add(this.activityTypeLookUpEdit);
            this.taskDetailsPanel.Controls.Add(this.disbursementPanel);
            this.taskDetailsPanel.Controls.Add(this.labelControl5);
            this.taskDetailsPanel.Controls.Add(this.feesPanel);
            this.taskDetailsPanel.Location = new System.Drawing.Point(0, 31);
            this.taskDetailsPanel.Name = "taskDetailsPanel";
            this.taskDetailsPanel.Size = new System.Drawing.Size(297, 384);
            this.taskDetailsPanel.TabIndex = 12;
            this.taskDetailsPanel.Visible = false;
            // 
            // activityTypeLookUpEdit
            // 
            this.activityTypeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "ActivityType", true));
            this.activityTypeLookUpEdit.Location = new System.Drawing.Point(100, 19);
            this.activityTypeLookUpEdit.Name = "activityTypeLookUpEdit";
            this.activityTypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.activityTypeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.activityTypeLookUpEdit.Properties.DataSource = this.activityTypeBindingSource;
            this.activityTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.activityTypeLookUpEdit.Properties.NullText = "";
            this.activityTypeLookUpEdit.Properties.ValueMember = "Value";
            this.activityTypeLookUpEdit.Size = new System.Drawing.Size(191, 20);
            this.activityTypeLookUpEdit.TabIndex = 19;
            this.activityTypeLookUpEdit.EditValueChanged += new System.EventHandler(this.ActivityTypeLookUpEdit_EditValueChanged);
            // 
            // activityTypeBindingSource
            // 
            this.activityTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.BillingPlanActivityTypeInfo);
            // 
            // disbursementPanel
            // 
            this.disbursementPanel.BackColor = System.Drawing.Color.Transparent;
            this.disbursementPanel.Controls.Add(this.estimatedTotalTextEdit);
            this.disbursementPanel.Controls.Add(this.labelControl6);
            this.disbursementPanel.Controls.Add(this.labelControl7);
            this.disbursementPanel.Controls.Add(this.categoryLookUpEdit);
            this.disbursementPanel.Location = new System.Drawing.Point(9, 45);
            this.disbursementPanel.Name = "disbursementPanel";
            this.disbursementPanel.Size = new System.Drawing.Size(282, 83);
            this.disbursementPanel.TabIndex = 18;
            this.disbursementPanel.Visible = false;
            // 
            // estimatedTotalTextEdit
            // 
            this.estimatedTotalTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "EstimatedDisbursements", true));
            this.estimatedTotalTextEdit.Location = new System.Drawing.Point(91, 39);
            this.estimatedTotalTextEdit.Name = "estimatedTotalTextEdit";
            this.estimatedTotalTextEdit.Properties.DisplayFormat.FormatString = "n2";
            this.estimatedTotalTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.estimatedTotalTextEdit.Properties.EditFormat.FormatString = "n2";
            this.estimatedTotalTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.estimatedTotalTextEdit.Size = new System.Drawing.Size(100, 20);
            this.estimatedTotalTextEdit.TabIndex = 2;
            // 
            // labelControl6
            // 
            this.labelControl6.AutoEllipsis = true;
            this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl6.Location = new System.Drawing.Point(0, 11);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(85, 22);
            this.labelControl6.TabIndex = 5;
            this.labelControl6.Text = "Category:";
            // 
            // labelControl7
            // 
            this.labelControl7.AutoEllipsis = true;
            this.labelControl7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl7.Location = new System.Drawing.Point(0, 37);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(85, 22);
            this.labelControl7.TabIndex = 5;
            this.labelControl7.Text = "Estimated Total:";
            // 
            // categoryLookUpEdit
            // 
            this.categoryLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "DisbursementCategoryID", true));
            this.categoryLookUpEdit.Location = new System.Drawing.Point(91, 13);
            this.categoryLookUpEdit.Name = "categoryLookUpEdit";
            this.categoryLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.categoryLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.categoryLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisbursementCategoryCode", "Code", 151, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisbursementCategoryName", "Name", 153, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description", 63, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.categoryLookUpEdit.Properties.DataSource = this.disbursementCategoriesBindingSource;
            this.categoryLookUpEdit.Properties.DisplayMember = "DisbursementCategoryName";
            this.categoryLookUpEdit.Properties.NullText = "[All categories]";
            this.categoryLookUpEdit.Properties.PopupSizeable = false;
            this.categoryLookUpEdit.Properties.ValueMember = "DisbursementCategoryID";
            this.categoryLookUpEdit.Size = new System.Drawing.Size(191, 20);
            this.categoryLookUpEdit.TabIndex = 11;
            // 
            // disbursementCategoriesBindingSource
            // 
            this.disbursementCategoriesBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedDisbursementCategory);
            // 
            // labelControl5
            // 
            this.labelControl5.AutoEllipsis = true;
            this.labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl5.Location = new System.Drawing.Point(9, 17);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(85, 22);
            this.labelControl5.TabIndex = 17;
            this.labelControl5.Text = "Activity:";
            // 
            // feesPanel
            // 
            this.feesPanel.BackColor = System.Drawing.Color.Transparent;
            this.feesPanel.Controls.Add(this.jobTitleComboBoxEdit);
            this.feesPanel.Controls.Add(this.billingGradeLookUpEdit);
            this.feesPanel.Controls.Add(this.textEdit4);
            this.feesPanel.Controls.Add(this.labelControl3);
            this.feesPanel.Controls.Add(this.billingGradeLabelControl);
            this.feesPanel.Controls.Add(this.labelControl4);
            this.feesPanel.Location = new System.Drawing.Point(9, 45);
            this.feesPanel.Name = "feesPanel";
            this.feesPanel.Size = new System.Drawing.Size(282, 109);
            this.feesPanel.TabIndex = 20;
            this.feesPanel.Visible = false;
            // 
            // jobTitleComboBoxEdit
            // 
            this.jobTitleComboBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "JobTitle", true));
            this.jobTitleComboBoxEdit.Location = new System.Drawing.Point(91, 38);
            this.jobTitleComboBoxEdit.Name = "jobTitleComboBoxEdit";
            this.jobTitleComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.jobTitleComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.jobTitleComboBoxEdit.Size = new System.Drawing.Size(191, 20);
            this.jobTitleComboBoxEdit.TabIndex = 11;
            // 
            // billingGradeLookUpEdit
            // 
            this.billingGradeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "BillingGradeID", true));
            this.billingGradeLookUpEdit.Location = new System.Drawing.Point(91, 12);
            this.billingGradeLookUpEdit.Name = "billingGradeLookUpEdit";
            this.billingGradeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.billingGradeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BillingGradeName", "Name", 30, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BillingGradeDescription", "Description", 70, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.billingGradeLookUpEdit.Properties.DataSource = this.billingGradeBindingSource;
            this.billingGradeLookUpEdit.Properties.DisplayMember = "BillingGradeName";
            this.billingGradeLookUpEdit.Properties.NullText = "";
            this.billingGradeLookUpEdit.Properties.ValueMember = "BillingGradeID";
            this.billingGradeLookUpEdit.Size = new System.Drawing.Size(191, 20);
            this.billingGradeLookUpEdit.TabIndex = 10;
            // 
            // billingGradeBindingSource
            // 
            this.billingGradeBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedBillingGrade);
            // 
            // textEdit4
            // 
            this.textEdit4.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "EstimatedHours", true));
            this.textEdit4.Location = new System.Drawing.Point(91, 64);
            this.textEdit4.Name = "textEdit4";
            this.textEdit4.Properties.DisplayFormat.FormatString = "n2";
            this.textEdit4.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit4.Properties.EditFormat.FormatString = "n2";
            this.textEdit4.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit4.Size = new System.Drawing.Size(100, 20);
            this.textEdit4.TabIndex = 6;
            // 
            // labelControl3
            // 
            this.labelControl3.AutoEllipsis = true;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.Location = new System.Drawing.Point(0, 36);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(85, 22);
            this.labelControl3.TabIndex = 9;
            this.labelControl3.Text = "Job Title:";
            // 
            // billingGradeLabelControl
            // 
            this.billingGradeLabelControl.AutoEllipsis = true;
            this.billingGradeLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.billingGradeLabelControl.Location = new System.Drawing.Point(0, 10);
            this.billingGradeLabelControl.Name = "billingGradeLabelControl";
            this.billingGradeLabelControl.Size = new System.Drawing.Size(85, 22);
            this.billingGradeLabelControl.TabIndex = 9;
            this.billingGradeLabelControl.Text = "Billing Grade:";
            // 
            // labelControl4
            // 
            this.labelControl4.AutoEllipsis = true;
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl4.Location = new System.Drawing.Point(0, 62);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(85, 22);
            this.labelControl4.TabIndex = 8;
            this.labelControl4.Text = "Estimated Hours:";
            // 
            // stageDetailsPanel
            // 
            this.stageDetailsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.stageDetailsPanel.Controls.Add(this.fixedFeePanelControl);
            this.stageDetailsPanel.Controls.Add(this.addressMemoEdit);
            this.stageDetailsPanel.Controls.Add(this.fixedFeeCheckEdit);
            this.stageDetailsPanel.Controls.Add(this.labelControl2);
            this.stageDetailsPanel.Controls.Add(this.templateLookUpEdit);
            this.stageDetailsPanel.Controls.Add(this.labelControl1);
            this.stageDetailsPanel.Location = new System.Drawing.Point(3, 31);
            this.stageDetailsPanel.Name = "stageDetailsPanel";
            this.stageDetailsPanel.Size = new System.Drawing.Size(294, 384);
            this.stageDetailsPanel.TabIndex = 11;
            this.stageDetailsPanel.Visible = false;
            // 
            // fixedFeePanelControl
            // 
            this.fixedFeePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.fixedFeePanelControl.Controls.Add(this.adjustToValueCheckEdit);
            this.fixedFeePanelControl.Controls.Add(this.rangePanelControl);
            this.fixedFeePanelControl.Controls.Add(this.fixedRadioEdit);
            this.fixedFeePanelControl.Controls.Add(this.fixedAmountTextEdit);
            this.fixedFeePanelControl.Controls.Add(this.rangeRadioEdit);
            this.fixedFeePanelControl.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.stageBindingSource, "FeesFixed", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.fixedFeePanelControl.Location = new System.Drawing.Point(14, 22);
            this.fixedFeePanelControl.Name = "fixedFeePanelControl";
            this.fixedFeePanelControl.Size = new System.Drawing.Size(280, 84);
            this.fixedFeePanelControl.TabIndex = 9;
            // 
            // adjustToValueCheckEdit
            // 
            this.adjustToValueCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "AdjustToValue", true));
            this.adjustToValueCheckEdit.Location = new System.Drawing.Point(11, 61);
            this.adjustToValueCheckEdit.Name = "adjustToValueCheckEdit";
            this.adjustToValueCheckEdit.Properties.Caption = "Adjust to Fixed Value";
            this.adjustToValueCheckEdit.Size = new System.Drawing.Size(149, 20);
            toolTipTitleItem1.Text = "Adjust to Fixed Value";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = resources.GetString("toolTipItem1.Text");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.adjustToValueCheckEdit.SuperTip = superToolTip1;
            this.adjustToValueCheckEdit.TabIndex = 11;
            // 
            // rangePanelControl
            // 
            this.rangePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rangePanelControl.Controls.Add(this.textEdit2);
            this.rangePanelControl.Controls.Add(this.textEdit3);
            this.rangePanelControl.Location = new System.Drawing.Point(92, 28);
            this.rangePanelControl.Name = "rangePanelControl";
            this.rangePanelControl.Size = new System.Drawing.Size(178, 27);
            this.rangePanelControl.TabIndex = 10;
            // 
            // textEdit2
            // 
            this.textEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "FeesMinimum", true));
            this.textEdit2.Location = new System.Drawing.Point(0, 1);
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.textEdit2.Properties.DisplayFormat.FormatString = "c2";
            this.textEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit2.Properties.EditFormat.FormatString = "n2";
            this.textEdit2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit2.Properties.NullValuePrompt = "Minimum";
            this.textEdit2.Size = new System.Drawing.Size(85, 20);
            toolTipTitleItem2.Text = "Minimum Fees";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "This stage will be billed at least this amount. Where WIP recorded is less than this amount, they will be written up to this amount when invoiced.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.textEdit2.SuperTip = superToolTip2;
            this.textEdit2.TabIndex = 2;
            // 
            // textEdit3
            // 
            this.textEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "FeesMaximum", true));
            this.textEdit3.Location = new System.Drawing.Point(93, 1);
            this.textEdit3.Name = "textEdit3";
            this.textEdit3.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.textEdit3.Properties.DisplayFormat.FormatString = "c2";
            this.textEdit3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit3.Properties.EditFormat.FormatString = "n2";
            this.textEdit3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit3.Properties.NullValuePrompt = "Maximum";
            this.textEdit3.Size = new System.Drawing.Size(85, 20);
            this.textEdit3.TabIndex = 2;
            // 
            // fixedRadioEdit
            // 
            this.fixedRadioEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "IsFixed", true));
            this.fixedRadioEdit.EditValue = true;
            this.fixedRadioEdit.Location = new System.Drawing.Point(11, 2);
            this.fixedRadioEdit.Name = "fixedRadioEdit";
            this.fixedRadioEdit.Properties.Caption = "Fixed:";
            this.fixedRadioEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.fixedRadioEdit.Properties.RadioGroupIndex = 0;
            this.fixedRadioEdit.Size = new System.Drawing.Size(75, 20);
            this.fixedRadioEdit.TabIndex = 3;
            // 
            // fixedAmountTextEdit
            // 
            this.fixedAmountTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "FeesValue", true));
            this.fixedAmountTextEdit.Location = new System.Drawing.Point(92, 2);
            this.fixedAmountTextEdit.Name = "fixedAmountTextEdit";
            this.fixedAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.fixedAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fixedAmountTextEdit.Properties.EditFormat.FormatString = "n2";
            this.fixedAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fixedAmountTextEdit.Size = new System.Drawing.Size(178, 20);
            this.fixedAmountTextEdit.TabIndex = 2;
            // 
            // rangeRadioEdit
            // 
            this.rangeRadioEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "IsVariable", true));
            this.rangeRadioEdit.Location = new System.Drawing.Point(11, 29);
            this.rangeRadioEdit.Name = "rangeRadioEdit";
            this.rangeRadioEdit.Properties.Caption = "Range:";
            this.rangeRadioEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rangeRadioEdit.Properties.RadioGroupIndex = 0;
            this.rangeRadioEdit.Size = new System.Drawing.Size(75, 20);
            this.rangeRadioEdit.TabIndex = 3;
            this.rangeRadioEdit.TabStop = false;
            // 
            // addressMemoEdit
            // 
            this.addressMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.addressMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "Description", true));
            this.addressMemoEdit.EditValue = "";
            this.addressMemoEdit.Location = new System.Drawing.Point(14, 185);
            this.addressMemoEdit.Name = "addressMemoEdit";
            this.addressMemoEdit.Size = new System.Drawing.Size(270, 56);
            toolTipTitleItem3.Text = "Narration";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "How this stage appears on invoices issued.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.addressMemoEdit.SuperTip = superToolTip3;
            this.addressMemoEdit.TabIndex = 10;
            // 
            // fixedFeeCheckEdit
            // 
            this.fixedFeeCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "FeesFixed", true));
            this.fixedFeeCheckEdit.Location = new System.Drawing.Point(14, 0);
            this.fixedFeeCheckEdit.Name = "fixedFeeCheckEdit";
            this.fixedFeeCheckEdit.Properties.Caption = "Fixed Fee";
            this.fixedFeeCheckEdit.Size = new System.Drawing.Size(149, 20);
            this.fixedFeeCheckEdit.TabIndex = 4;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(14, 116);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(86, 13);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "Invoice Template:";
            // 
            // templateLookUpEdit
            // 
            this.templateLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.stageBindingSource, "TemplateID", true));
            this.templateLookUpEdit.Location = new System.Drawing.Point(14, 135);
            this.templateLookUpEdit.Name = "templateLookUpEdit";
            this.templateLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.templateLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.templateLookUpEdit.Properties.DataSource = this.templateBindingSource;
            this.templateLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.templateLookUpEdit.Properties.NullText = "[Default Template]";
            this.templateLookUpEdit.Properties.ValueMember = "Variation";
            this.templateLookUpEdit.Size = new System.Drawing.Size(270, 20);
            this.templateLookUpEdit.TabIndex = 6;
            // 
            // templateBindingSource
            // 
            this.templateBindingSource.DataSource = typeof(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(14, 166);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(49, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Narration:";
            // 
            // stageListPanelControl
            // 
            this.stageListPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stageListPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.stageListPanelControl.Controls.Add(this.stageTreeList);
            this.stageListPanelControl.Controls.Add(this.removeStageButton);
            this.stageListPanelControl.Controls.Add(this.addTaskButton);
            this.stageListPanelControl.Controls.Add(this.addStageButton);
            this.stageListPanelControl.Location = new System.Drawing.Point(13, 25);
            this.stageListPanelControl.Name = "stageListPanelControl";
            this.stageListPanelControl.Size = new System.Drawing.Size(965, 431);
            this.stageListPanelControl.TabIndex = 3;
            // 
            // stageTreeList
            // 
            this.stageTreeList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stageTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colStageName1,
            this.colDescription1,
            this.colFeesFixed1,
            this.colAdjustToValue,
            this.colFeesValue1,
            this.colFeesMinimum1,
            this.colFeesMaximum1,
            this.colCost});
            this.stageTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.stageTreeList.DataSource = this.stageBindingSource;
            this.stageTreeList.Location = new System.Drawing.Point(13, 8);
            this.stageTreeList.Name = "stageTreeList";
            this.stageTreeList.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Single;
            this.stageTreeList.OptionsMenu.EnableNodeMenu = false;
            this.stageTreeList.OptionsView.ShowSummaryFooter = true;
            this.stageTreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDateEdit1,
            this.repositoryItemDateEdit2,
            this.repositoryItemImageComboBox1,
            this.repositoryItemProgressBar1,
            this.standardCheckEdit,
            this.decimalTextEdit});
            this.stageTreeList.Size = new System.Drawing.Size(949, 380);
            this.stageTreeList.TabIndex = 0;
            this.stageTreeList.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.stageTreeList_NodeCellStyle);
            this.stageTreeList.AfterDragNode += new DevExpress.XtraTreeList.AfterDragNodeEventHandler(this.stageTreeList_AfterDragNode);
            this.stageTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.stageTreeList_FocusedNodeChanged);
            this.stageTreeList.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.stageTreeList_ShowingEditor);
            // 
            // colStageName1
            // 
            this.colStageName1.FieldName = "StageName";
            this.colStageName1.Name = "colStageName1";
            this.colStageName1.Visible = true;
            this.colStageName1.VisibleIndex = 0;
            this.colStageName1.Width = 153;
            // 
            // colDescription1
            // 
            this.colDescription1.FieldName = "Description";
            this.colDescription1.Name = "colDescription1";
            this.colDescription1.Width = 20;
            // 
            // colFeesFixed1
            // 
            this.colFeesFixed1.AppearanceCell.Options.UseTextOptions = true;
            this.colFeesFixed1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colFeesFixed1.AppearanceHeader.Options.UseTextOptions = true;
            this.colFeesFixed1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colFeesFixed1.ColumnEdit = this.standardCheckEdit;
            this.colFeesFixed1.FieldName = "FeesFixed";
            this.colFeesFixed1.Name = "colFeesFixed1";
            this.colFeesFixed1.OptionsColumn.FixedWidth = true;
            this.colFeesFixed1.Visible = true;
            this.colFeesFixed1.VisibleIndex = 1;
            this.colFeesFixed1.Width = 70;
            // 
            // standardCheckEdit
            // 
            this.standardCheckEdit.AutoHeight = false;
            this.standardCheckEdit.Name = "standardCheckEdit";
            // 
            // colAdjustToValue
            // 
            this.colAdjustToValue.ColumnEdit = this.standardCheckEdit;
            this.colAdjustToValue.FieldName = "AdjustToValue";
            this.colAdjustToValue.Name = "colAdjustToValue";
            this.colAdjustToValue.Width = 20;
            // 
            // colFeesValue1
            // 
            this.colFeesValue1.AppearanceCell.Options.UseTextOptions = true;
            this.colFeesValue1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFeesValue1.AppearanceHeader.Options.UseTextOptions = true;
            this.colFeesValue1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFeesValue1.ColumnEdit = this.decimalTextEdit;
            this.colFeesValue1.FieldName = "FeesValue";
            this.colFeesValue1.Format.FormatString = "{0:n2}";
            this.colFeesValue1.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colFeesValue1.Name = "colFeesValue1";
            this.colFeesValue1.OptionsColumn.FixedWidth = true;
            this.colFeesValue1.RowFooterSummary = DevExpress.XtraTreeList.SummaryItemType.Sum;
            this.colFeesValue1.RowFooterSummaryStrFormat = "{0:n2}";
            this.colFeesValue1.SummaryFooterStrFormat = "{0:n2}";
            this.colFeesValue1.Visible = true;
            this.colFeesValue1.VisibleIndex = 2;
            this.colFeesValue1.Width = 80;
            // 
            // decimalTextEdit
            // 
            this.decimalTextEdit.AutoHeight = false;
            this.decimalTextEdit.DisplayFormat.FormatString = "{0:n2}";
            this.decimalTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.decimalTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.decimalTextEdit.Name = "decimalTextEdit";
            this.decimalTextEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.decimalTextEdit_ParseEditValue);
            // 
            // colFeesMinimum1
            // 
            this.colFeesMinimum1.AppearanceCell.Options.UseTextOptions = true;
            this.colFeesMinimum1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFeesMinimum1.AppearanceHeader.Options.UseTextOptions = true;
            this.colFeesMinimum1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFeesMinimum1.ColumnEdit = this.decimalTextEdit;
            this.colFeesMinimum1.FieldName = "FeesMinimum";
            this.colFeesMinimum1.Format.FormatString = "{0:n2}";
            this.colFeesMinimum1.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colFeesMinimum1.Name = "colFeesMinimum1";
            this.colFeesMinimum1.OptionsColumn.FixedWidth = true;
            this.colFeesMinimum1.RowFooterSummaryStrFormat = "{0:n2}";
            this.colFeesMinimum1.SummaryFooterStrFormat = "{0:n2}";
            this.colFeesMinimum1.Visible = true;
            this.colFeesMinimum1.VisibleIndex = 3;
            this.colFeesMinimum1.Width = 80;
            // 
            // colFeesMaximum1
            // 
            this.colFeesMaximum1.AppearanceCell.Options.UseTextOptions = true;
            this.colFeesMaximum1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFeesMaximum1.AppearanceHeader.Options.UseTextOptions = true;
            this.colFeesMaximum1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFeesMaximum1.ColumnEdit = this.decimalTextEdit;
            this.colFeesMaximum1.FieldName = "FeesMaximum";
            this.colFeesMaximum1.Format.FormatString = "{0:n2}";
            this.colFeesMaximum1.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colFeesMaximum1.Name = "colFeesMaximum1";
            this.colFeesMaximum1.OptionsColumn.FixedWidth = true;
            this.colFeesMaximum1.RowFooterSummaryStrFormat = "{0:n2}";
            this.colFeesMaximum1.SummaryFooterStrFormat = "{0:n2}";
            this.colFeesMaximum1.Visible = true;
            this.colFeesMaximum1.VisibleIndex = 4;
            this.colFeesMaximum1.Width = 80;
            // 
            // colCost
            // 
            this.colCost.AppearanceCell.Options.UseTextOptions = true;
            this.colCost.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCost.AppearanceHeader.Options.UseTextOptions = true;
            this.colCost.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCost.FieldName = "Cost";
            this.colCost.Format.FormatString = "n2";
            this.colCost.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colCost.Name = "colCost";
            this.colCost.OptionsColumn.AllowEdit = false;
            this.colCost.OptionsColumn.FixedWidth = true;
            this.colCost.OptionsColumn.ReadOnly = true;
            this.colCost.Visible = true;
            this.colCost.VisibleIndex = 5;
            this.colCost.Width = 80;
            // 
            // repositoryItemDateEdit1
            // 
            this.repositoryItemDateEdit1.AutoHeight = false;
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit1.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            // 
            // repositoryItemDateEdit2
            // 
            this.repositoryItemDateEdit2.AutoHeight = false;
            this.repositoryItemDateEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit2.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateEdit2.Name = "repositoryItemDateEdit2";
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AllowFocused = false;
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // repositoryItemProgressBar1
            // 
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            // 
            // removeStageButton
            // 
            this.removeStageButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeStageButton.Location = new System.Drawing.Point(175, 394);
            this.removeStageButton.Name = "removeStageButton";
            this.removeStageButton.Size = new System.Drawing.Size(75, 23);
            this.removeStageButton.TabIndex = 3;
            this.removeStageButton.Text = "Remove";
            this.removeStageButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // addTaskButton
            // 
            this.addTaskButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addTaskButton.Location = new System.Drawing.Point(94, 394);
            this.addTaskButton.Name = "addTaskButton";
            this.addTaskButton.Size = new System.Drawing.Size(75, 23);
            this.addTaskButton.TabIndex = 2;
            this.addTaskButton.Text = "Add Activity";
            this.addTaskButton.Click += new System.EventHandler(this.addTaskButton_Click);
            // 
            // addStageButton
            // 
            this.addStageButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addStageButton.Location = new System.Drawing.Point(13, 394);
            this.addStageButton.Name = "addStageButton";
            this.addStageButton.Size = new System.Drawing.Size(75, 23);
            this.addStageButton.TabIndex = 1;
            this.addStageButton.Text = "Add Stage";
            this.addStageButton.Click += new System.EventHandler(this.addStageButton_Click);
            // 
            // BillingPlanConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.stageGroupControl);
            this.Controls.Add(this.groupControl1);
            this.Name = "BillingPlanConfigView";
            this.Size = new System.Drawing.Size(997, 685);
            this.Resize += new System.EventHandler(this.BillingPlanConfigView_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.planBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.planGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.planGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enablePlanCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.openBillingCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mandatoryStagesCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stageGroupControl)).EndInit();
            this.stageGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stageEditPanelControl)).EndInit();
            this.stageEditPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.detailsBannerPanel)).EndInit();
            this.detailsBannerPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stageNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stageBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskDetailsPanel)).EndInit();
            this.taskDetailsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.activityTypeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityTypeBindingSource)).EndInit();
            this.disbursementPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.estimatedTotalTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementCategoriesBindingSource)).EndInit();
            this.feesPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.jobTitleComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingGradeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingGradeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stageDetailsPanel)).EndInit();
            this.stageDetailsPanel.ResumeLayout(false);
            this.stageDetailsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fixedFeePanelControl)).EndInit();
            this.fixedFeePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.adjustToValueCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rangePanelControl)).EndInit();
            this.rangePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedRadioEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rangeRadioEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedFeeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stageListPanelControl)).EndInit();
            this.stageListPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stageTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.standardCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource planBindingSource;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraGrid.GridControl planGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView planGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colPlanName;
        private DevExpress.XtraGrid.Columns.GridColumn colEnabled;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit enablePlanCheckEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colOpenBilling;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit openBillingCheckEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colMandatoryStages;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit mandatoryStagesCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit defaultCheckEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraEditors.SimpleButton addPlanButton;
        private DevExpress.XtraEditors.SimpleButton deletePlanButton;
        private DevExpress.XtraEditors.GroupControl stageGroupControl;
        private DevExpress.XtraEditors.SimpleButton removeStageButton;
        private DevExpress.XtraEditors.SimpleButton addStageButton;
        private DevExpress.XtraEditors.PanelControl stageListPanelControl;
        private DevExpress.XtraEditors.PanelControl stageEditPanelControl;
        private DevExpress.XtraEditors.PanelControl fixedFeePanelControl;
        private DevExpress.XtraEditors.PanelControl rangePanelControl;
        private DevExpress.XtraEditors.TextEdit textEdit2;
        private DevExpress.XtraEditors.TextEdit textEdit3;
        private DevExpress.XtraEditors.CheckEdit fixedRadioEdit;
        private DevExpress.XtraEditors.TextEdit fixedAmountTextEdit;
        private DevExpress.XtraEditors.CheckEdit rangeRadioEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.CheckEdit fixedFeeCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit templateLookUpEdit;
        private System.Windows.Forms.BindingSource stageBindingSource;
        protected DevExpress.XtraEditors.MemoEdit addressMemoEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.BindingSource templateBindingSource;
        private DevExpress.XtraEditors.CheckEdit adjustToValueCheckEdit;
        private DevExpress.XtraTreeList.TreeList stageTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colStageName1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colDescription1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFeesFixed1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colAdjustToValue;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFeesValue1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFeesMinimum1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFeesMaximum1;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private DevExpress.XtraEditors.SimpleButton addTaskButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit standardCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit decimalTextEdit;
        private DevExpress.XtraEditors.PanelControl stageDetailsPanel;
        private DevExpress.XtraEditors.PanelControl taskDetailsPanel;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl billingGradeLabelControl;
        private DevExpress.XtraEditors.TextEdit textEdit4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCost;
        private DevExpress.XtraEditors.ComboBoxEdit jobTitleComboBoxEdit;
        private DevExpress.XtraEditors.LookUpEdit billingGradeLookUpEdit;
        private DevExpress.XtraEditors.SimpleButton exportPlanButton;
        private DevExpress.XtraEditors.SimpleButton importPlanButton;
        private System.Windows.Forms.BindingSource disbursementCategoriesBindingSource;
        private System.Windows.Forms.BindingSource activityTypeBindingSource;
        private System.Windows.Forms.BindingSource billingGradeBindingSource;
        private System.Windows.Forms.Panel feesPanel;
        private DevExpress.XtraEditors.LookUpEdit activityTypeLookUpEdit;
        private System.Windows.Forms.Panel disbursementPanel;
        private DevExpress.XtraEditors.TextEdit estimatedTotalTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LookUpEdit categoryLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.SimpleButton closeDetailsButton;
        private DevExpress.XtraEditors.PanelControl detailsBannerPanel;
        private DevExpress.XtraEditors.TextEdit stageNameTextEdit;
    }
}
