namespace LANBEREX.SmartClient.Accounting.Views
{
	partial class WorkItemEntryPromptView
	{
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling1 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling2 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling3 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling4 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			this.entryBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.savePopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
			this.saveAndFinaliseBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.saveAsPendingBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.deleteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.editBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.editPanelControl = new DevExpress.XtraEditors.PanelControl();
			this.stageTreeLookUpEdit = new DevExpress.XtraEditors.TreeListLookUpEdit();
			this.billingStageBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.treeListLookUpEdit1TreeList = new DevExpress.XtraTreeList.TreeList();
			this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
			this.billingStatusLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.billingStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
			this.workItemTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.workItemTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
			this.employeeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.employeeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.matterSearchLookUpEdit = new DevExpress.XtraEditors.SearchLookUpEdit();
			this.matterBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.matterLookUpEditView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colMatterNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colClientName1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDetails1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.taskTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.taskTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.saveButton = new DevExpress.XtraEditors.DropDownButton();
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.rateDefinitionComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
			this.unitsTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.narrationMemoEdit = new DevExpress.XtraEditors.MemoEdit();
			this.fileNoteMemoEdit = new DevExpress.XtraEditors.MemoEdit();
			this.listPanelControl = new DevExpress.XtraEditors.PanelControl();
			this.dayOfWeekLabel = new DevExpress.XtraEditors.LabelControl();
			this.shortDateLabel = new DevExpress.XtraEditors.LabelControl();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.rateTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
			this.dxValidationProvider = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
			this.applicationLogoPictureEdit = new DevExpress.XtraEditors.PictureEdit();
			this.spellChecker = new DevExpress.XtraSpellChecker.SpellChecker(this.components);
			((System.ComponentModel.ISupportInitialize)(this.entryBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.savePopupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editPanelControl)).BeginInit();
			this.editPanelControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.stageTreeLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStageBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeListLookUpEdit1TreeList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStatusLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemTypeLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemTypeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.matterBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.matterLookUpEditView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.taskTypeLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.taskTypeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rateDefinitionComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.unitsTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.narrationMemoEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fileNoteMemoEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.listPanelControl)).BeginInit();
			this.listPanelControl.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rateTypeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applicationLogoPictureEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// entryBindingSource
			// 
			this.entryBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry);
			// 
			// savePopupMenu
			// 
			this.savePopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.saveAndFinaliseBarButton, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
			new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.saveAsPendingBarButton, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
			this.savePopupMenu.Manager = this.barManager;
			this.savePopupMenu.Name = "savePopupMenu";
			// 
			// saveAndFinaliseBarButton
			// 
			this.saveAndFinaliseBarButton.Caption = "Save && Finalise";
			this.saveAndFinaliseBarButton.Id = 0;
			this.saveAndFinaliseBarButton.ImageOptions.Image = IconResources.WorkItemEntry_Finalise_16;
			this.saveAndFinaliseBarButton.Name = "saveAndFinaliseBarButton";
			this.saveAndFinaliseBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveAndFinaliseBarButton_ItemClick);
			// 
			// saveAsPendingBarButton
			// 
			this.saveAsPendingBarButton.Caption = "Save as Pending";
			this.saveAsPendingBarButton.Id = 1;
			this.saveAsPendingBarButton.ImageOptions.Image = IconResources.WorkItemEntry_Itemised_16;
			this.saveAsPendingBarButton.Name = "saveAsPendingBarButton";
			this.saveAsPendingBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveAsPendingBarButton_ItemClick);
			// 
			// barManager
			// 
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.Form = this;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.saveAndFinaliseBarButton,
			this.saveAsPendingBarButton,
			this.deleteBarButtonItem,
			this.editBarButton});
			this.barManager.MaxItemId = 6;
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 5);
			this.barDockControlTop.Manager = this.barManager;
			this.barDockControlTop.Size = new System.Drawing.Size(364, 0);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 519);
			this.barDockControlBottom.Manager = this.barManager;
			this.barDockControlBottom.Size = new System.Drawing.Size(364, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 5);
			this.barDockControlLeft.Manager = this.barManager;
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 514);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(364, 5);
			this.barDockControlRight.Manager = this.barManager;
			this.barDockControlRight.Size = new System.Drawing.Size(0, 514);
			// 
			// deleteBarButtonItem
			// 
			this.deleteBarButtonItem.Caption = "Delete";
			this.deleteBarButtonItem.Id = 3;
			this.deleteBarButtonItem.ImageOptions.Image = IconResources.InvoiceItem_Remove_16;
			this.deleteBarButtonItem.Name = "deleteBarButtonItem";
			this.deleteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteBarButtonItem_ItemClick);
			// 
			// editBarButton
			// 
			this.editBarButton.Caption = "Edit";
			this.editBarButton.Id = 4;
			this.editBarButton.Name = "editBarButton";
			this.editBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.editBarButton_ItemClick);
			// 
			// editPanelControl
			// 
			this.editPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.editPanelControl.Controls.Add(this.stageTreeLookUpEdit);
			this.editPanelControl.Controls.Add(this.labelControl11);
			this.editPanelControl.Controls.Add(this.billingStatusLookUpEdit);
			this.editPanelControl.Controls.Add(this.labelControl10);
			this.editPanelControl.Controls.Add(this.workItemTypeLookUpEdit);
			this.editPanelControl.Controls.Add(this.labelControl7);
			this.editPanelControl.Controls.Add(this.employeeLookUpEdit);
			this.editPanelControl.Controls.Add(this.labelControl3);
			this.editPanelControl.Controls.Add(this.textEdit1);
			this.editPanelControl.Controls.Add(this.matterSearchLookUpEdit);
			this.editPanelControl.Controls.Add(this.taskTypeLookUpEdit);
			this.editPanelControl.Controls.Add(this.saveButton);
			this.editPanelControl.Controls.Add(this.cancelButton);
			this.editPanelControl.Controls.Add(this.rateDefinitionComboBox);
			this.editPanelControl.Controls.Add(this.unitsTextEdit);
			this.editPanelControl.Controls.Add(this.labelControl4);
			this.editPanelControl.Controls.Add(this.labelControl1);
			this.editPanelControl.Controls.Add(this.labelControl9);
			this.editPanelControl.Controls.Add(this.labelControl8);
			this.editPanelControl.Controls.Add(this.labelControl5);
			this.editPanelControl.Controls.Add(this.labelControl6);
			this.editPanelControl.Controls.Add(this.labelControl2);
			this.editPanelControl.Controls.Add(this.narrationMemoEdit);
			this.editPanelControl.Controls.Add(this.fileNoteMemoEdit);
			this.editPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.editPanelControl.Location = new System.Drawing.Point(0, 0);
			this.editPanelControl.Name = "editPanelControl";
			this.editPanelControl.Size = new System.Drawing.Size(264, 480);
			this.editPanelControl.TabIndex = 1;
			// 
			// stageTreeLookUpEdit
			// 
			this.stageTreeLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.stageTreeLookUpEdit.Location = new System.Drawing.Point(0, 311);
			this.stageTreeLookUpEdit.MenuManager = this.barManager;
			this.stageTreeLookUpEdit.Name = "stageTreeLookUpEdit";
			this.stageTreeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.stageTreeLookUpEdit.Properties.DataSource = this.billingStageBindingSource;
			this.stageTreeLookUpEdit.Properties.DisplayMember = "StageName";
			this.stageTreeLookUpEdit.Properties.NullText = "";
			this.stageTreeLookUpEdit.Properties.TreeList = this.treeListLookUpEdit1TreeList;
			this.stageTreeLookUpEdit.Properties.ValueMember = "MatterBillingStageID";
			this.stageTreeLookUpEdit.Size = new System.Drawing.Size(264, 20);
			this.stageTreeLookUpEdit.TabIndex = 13;
			this.stageTreeLookUpEdit.EditValueChanged += new System.EventHandler(this.stageTreeLookUpEdit_EditValueChanged);
			// 
			// billingStageBindingSource
			// 
			this.billingStageBindingSource.AllowNew = false;
			this.billingStageBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIMatterBillingStage);
			// 
			// treeListLookUpEdit1TreeList
			// 
			this.treeListLookUpEdit1TreeList.KeyFieldName = "MatterBillingStageID";
			this.treeListLookUpEdit1TreeList.Location = new System.Drawing.Point(0, 0);
			this.treeListLookUpEdit1TreeList.Name = "treeListLookUpEdit1TreeList";
			this.treeListLookUpEdit1TreeList.OptionsMenu.EnableNodeMenu = false;
			this.treeListLookUpEdit1TreeList.OptionsView.ShowIndentAsRowStyle = true;
			this.treeListLookUpEdit1TreeList.ParentFieldName = "ParentStageID";
			this.treeListLookUpEdit1TreeList.Size = new System.Drawing.Size(400, 200);
			this.treeListLookUpEdit1TreeList.TabIndex = 0;
			// 
			// labelControl11
			// 
			this.labelControl11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelControl11.Location = new System.Drawing.Point(0, 292);
			this.labelControl11.Name = "labelControl11";
			this.labelControl11.Size = new System.Drawing.Size(28, 13);
			this.labelControl11.TabIndex = 12;
			this.labelControl11.Text = "Stage";
			// 
			// billingStatusLookUpEdit
			// 
			this.billingStatusLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.billingStatusLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "BillingStatus", true));
			this.billingStatusLookUpEdit.Location = new System.Drawing.Point(0, 354);
			this.billingStatusLookUpEdit.Name = "billingStatusLookUpEdit";
			this.billingStatusLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.billingStatusLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
			new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.billingStatusLookUpEdit.Properties.DataSource = this.billingStatusBindingSource;
			this.billingStatusLookUpEdit.Properties.DisplayMember = "DisplayName";
			this.billingStatusLookUpEdit.Properties.NullText = "";
			this.billingStatusLookUpEdit.Properties.NullValuePrompt = "Select as task";
			this.billingStatusLookUpEdit.Properties.NullValuePromptShowForEmptyValue = true;
			this.billingStatusLookUpEdit.Properties.ValueMember = "Value";
			this.billingStatusLookUpEdit.Size = new System.Drawing.Size(264, 20);
			this.billingStatusLookUpEdit.TabIndex = 15;
			// 
			// billingStatusBindingSource
			// 
			this.billingStatusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.BillingStatusTypeInfo);
			// 
			// labelControl10
			// 
			this.labelControl10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelControl10.Location = new System.Drawing.Point(0, 337);
			this.labelControl10.Name = "labelControl10";
			this.labelControl10.Size = new System.Drawing.Size(60, 13);
			this.labelControl10.TabIndex = 14;
			this.labelControl10.Text = "Billing Status";
			// 
			// workItemTypeLookUpEdit
			// 
			this.workItemTypeLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.workItemTypeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "WorkItemTypeID", true));
			this.workItemTypeLookUpEdit.Location = new System.Drawing.Point(0, 266);
			this.workItemTypeLookUpEdit.Name = "workItemTypeLookUpEdit";
			this.workItemTypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.workItemTypeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
			new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.workItemTypeLookUpEdit.Properties.DataSource = this.workItemTypeBindingSource;
			this.workItemTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
			this.workItemTypeLookUpEdit.Properties.NullText = "";
			this.workItemTypeLookUpEdit.Properties.NullValuePrompt = "Select as task";
			this.workItemTypeLookUpEdit.Properties.NullValuePromptShowForEmptyValue = true;
			this.workItemTypeLookUpEdit.Properties.ValueMember = "Value";
			this.workItemTypeLookUpEdit.Size = new System.Drawing.Size(264, 20);
			this.workItemTypeLookUpEdit.TabIndex = 11;
			// 
			// workItemTypeBindingSource
			// 
			this.workItemTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.WorkItemTypeInfo);
			// 
			// labelControl7
			// 
			this.labelControl7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelControl7.Location = new System.Drawing.Point(0, 249);
			this.labelControl7.Name = "labelControl7";
			this.labelControl7.Size = new System.Drawing.Size(53, 13);
			this.labelControl7.TabIndex = 10;
			this.labelControl7.Text = "Entry Type";
			// 
			// employeeLookUpEdit
			// 
			this.employeeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "EmployeeID", true));
			this.employeeLookUpEdit.Location = new System.Drawing.Point(0, 19);
			this.employeeLookUpEdit.MenuManager = this.barManager;
			this.employeeLookUpEdit.Name = "employeeLookUpEdit";
			this.employeeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.employeeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
			new DevExpress.XtraEditors.Controls.LookUpColumnInfo("FullName", "Full Name", 56, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.employeeLookUpEdit.Properties.DataSource = this.employeeBindingSource;
			this.employeeLookUpEdit.Properties.DisplayMember = "FullName";
			this.employeeLookUpEdit.Properties.ValueMember = "EmployeeID";
			this.employeeLookUpEdit.Size = new System.Drawing.Size(264, 20);
			this.employeeLookUpEdit.TabIndex = 1;
			// 
			// employeeBindingSource
			// 
			this.employeeBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee);
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(0, 0);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(46, 13);
			this.labelControl3.TabIndex = 0;
			this.labelControl3.Text = "Employee";
			// 
			// textEdit1
			// 
			this.textEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.textEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "TotalAmount", true));
			this.textEdit1.Location = new System.Drawing.Point(169, 396);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.DisplayFormat.FormatString = "n2";
			this.textEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.textEdit1.Properties.EditFormat.FormatString = "n2";
			this.textEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.textEdit1.Properties.ReadOnly = true;
			this.spellChecker.SetShowSpellCheckMenu(this.textEdit1, true);
			this.textEdit1.Size = new System.Drawing.Size(95, 20);
			this.spellChecker.SetSpellCheckerOptions(this.textEdit1, optionsSpelling1);
			this.textEdit1.TabIndex = 21;
			// 
			// matterSearchLookUpEdit
			// 
			this.matterSearchLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "Matter", true));
			this.matterSearchLookUpEdit.EditValue = "Select a matter";
			this.matterSearchLookUpEdit.Location = new System.Drawing.Point(0, 62);
			this.matterSearchLookUpEdit.Name = "matterSearchLookUpEdit";
			this.matterSearchLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.matterSearchLookUpEdit.Properties.DataSource = this.matterBindingSource;
			this.matterSearchLookUpEdit.Properties.DisplayMember = "DisplayName";
			this.matterSearchLookUpEdit.Properties.NullText = "";
			this.matterSearchLookUpEdit.Properties.NullValuePrompt = "Select a matter";
			this.matterSearchLookUpEdit.Properties.NullValuePromptShowForEmptyValue = true;
			this.matterSearchLookUpEdit.Properties.PopupView = this.matterLookUpEditView;
			this.matterSearchLookUpEdit.Size = new System.Drawing.Size(264, 20);
			this.matterSearchLookUpEdit.TabIndex = 3;
			this.matterSearchLookUpEdit.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.matterSearchLookUpEdit_QueryPopUp);
			this.matterSearchLookUpEdit.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.matterSearchLookUpEdit_Closed);
			// 
			// matterBindingSource
			// 
			this.matterBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter);
			// 
			// matterLookUpEditView
			// 
			this.matterLookUpEditView.ActiveFilterEnabled = false;
			this.matterLookUpEditView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colMatterNumber1,
			this.colClientName1,
			this.colDetails1});
			this.matterLookUpEditView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.matterLookUpEditView.Name = "matterLookUpEditView";
			this.matterLookUpEditView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.matterLookUpEditView.OptionsView.ShowGroupPanel = false;
			// 
			// colMatterNumber1
			// 
			this.colMatterNumber1.FieldName = "MatterNumber";
			this.colMatterNumber1.Name = "colMatterNumber1";
			this.colMatterNumber1.Visible = true;
			this.colMatterNumber1.VisibleIndex = 0;
			// 
			// colClientName1
			// 
			this.colClientName1.FieldName = "ClientName";
			this.colClientName1.Name = "colClientName1";
			this.colClientName1.Visible = true;
			this.colClientName1.VisibleIndex = 2;
			// 
			// colDetails1
			// 
			this.colDetails1.FieldName = "Details";
			this.colDetails1.Name = "colDetails1";
			this.colDetails1.Visible = true;
			this.colDetails1.VisibleIndex = 1;
			// 
			// taskTypeLookUpEdit
			// 
			this.taskTypeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "TaskTypeID", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.taskTypeLookUpEdit.Location = new System.Drawing.Point(0, 167);
			this.taskTypeLookUpEdit.Name = "taskTypeLookUpEdit";
			this.taskTypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.taskTypeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
			new DevExpress.XtraEditors.Controls.LookUpColumnInfo("TaskTypeName", "Name"),
			new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Narration", "Narration", 68, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.taskTypeLookUpEdit.Properties.DataSource = this.taskTypeBindingSource;
			this.taskTypeLookUpEdit.Properties.DisplayMember = "TaskTypeName";
			this.taskTypeLookUpEdit.Properties.NullText = "";
			this.taskTypeLookUpEdit.Properties.NullValuePrompt = "Select as task";
			this.taskTypeLookUpEdit.Properties.NullValuePromptShowForEmptyValue = true;
			this.taskTypeLookUpEdit.Properties.ValueMember = "TaskTypeID";
			this.taskTypeLookUpEdit.Size = new System.Drawing.Size(264, 20);
			this.taskTypeLookUpEdit.TabIndex = 7;
			this.taskTypeLookUpEdit.EditValueChanged += new System.EventHandler(this.taskTypeLookUpEdit_EditValueChanged);
			// 
			// taskTypeBindingSource
			// 
			this.taskTypeBindingSource.AllowNew = false;
			this.taskTypeBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedTaskType);
			// 
			// saveButton
			// 
			this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.saveButton.DropDownControl = this.savePopupMenu;
			this.saveButton.ImageOptions.Image = IconResources.WorkItemEntry_Finalise_16;
			this.saveButton.Location = new System.Drawing.Point(53, 436);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(130, 23);
			this.saveButton.TabIndex = 22;
			this.saveButton.Text = "Save and Finalise";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			this.saveButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.saveButton_KeyUp);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cancelButton.Location = new System.Drawing.Point(189, 436);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(72, 23);
			this.cancelButton.TabIndex = 23;
			this.cancelButton.Text = "Close";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// rateDefinitionComboBox
			// 
			this.rateDefinitionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.rateDefinitionComboBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "Rate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, null, "N2"));
			this.rateDefinitionComboBox.Location = new System.Drawing.Point(84, 396);
			this.rateDefinitionComboBox.Name = "rateDefinitionComboBox";
			this.rateDefinitionComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.rateDefinitionComboBox.Properties.DisplayFormat.FormatString = "c2";
			this.rateDefinitionComboBox.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.rateDefinitionComboBox.Properties.EditFormat.FormatString = "n2";
			this.rateDefinitionComboBox.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.rateDefinitionComboBox.Size = new System.Drawing.Size(79, 20);
			this.rateDefinitionComboBox.TabIndex = 19;
			this.rateDefinitionComboBox.SelectedValueChanged += new System.EventHandler(this.rateDefinitionComboBox_SelectedValueChanged);
			this.rateDefinitionComboBox.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.rateDefinitionComboBox_QueryPopUp);
			this.rateDefinitionComboBox.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.rateDefinitionComboBox_CloseUp);
			this.rateDefinitionComboBox.EditValueChanged += new System.EventHandler(this.rateDefinitionComboBox_EditValueChanged);
			this.rateDefinitionComboBox.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rateDefinitionComboBox_ParseEditValue);
			this.rateDefinitionComboBox.Enter += new System.EventHandler(this.rateDefinitionComboBox_Enter);
			this.rateDefinitionComboBox.Leave += new System.EventHandler(this.rateDefinitionComboBox_Leave);
			// 
			// unitsTextEdit
			// 
			this.unitsTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.unitsTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "Units", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.unitsTextEdit.Location = new System.Drawing.Point(0, 396);
			this.unitsTextEdit.Name = "unitsTextEdit";
			this.spellChecker.SetShowSpellCheckMenu(this.unitsTextEdit, true);
			this.unitsTextEdit.Size = new System.Drawing.Size(78, 20);
			this.spellChecker.SetSpellCheckerOptions(this.unitsTextEdit, optionsSpelling2);
			this.unitsTextEdit.TabIndex = 17;
			// 
			// labelControl4
			// 
			this.labelControl4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelControl4.Location = new System.Drawing.Point(0, 378);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(24, 13);
			this.labelControl4.TabIndex = 16;
			this.labelControl4.Text = "Units";
			// 
			// labelControl1
			// 
			this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl1.Location = new System.Drawing.Point(169, 380);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(45, 13);
			this.labelControl1.TabIndex = 20;
			this.labelControl1.Text = "Total";
			// 
			// labelControl9
			// 
			this.labelControl9.Location = new System.Drawing.Point(0, 45);
			this.labelControl9.Name = "labelControl9";
			this.labelControl9.Size = new System.Drawing.Size(32, 13);
			this.labelControl9.TabIndex = 2;
			this.labelControl9.Text = "Matter";
			// 
			// labelControl8
			// 
			this.labelControl8.Location = new System.Drawing.Point(0, 150);
			this.labelControl8.Name = "labelControl8";
			this.labelControl8.Size = new System.Drawing.Size(49, 13);
			this.labelControl8.TabIndex = 6;
			this.labelControl8.Text = "Task Type";
			// 
			// labelControl5
			// 
			this.labelControl5.Location = new System.Drawing.Point(0, 88);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(45, 13);
			this.labelControl5.TabIndex = 4;
			this.labelControl5.Text = "Narration";
			// 
			// labelControl6
			// 
			this.labelControl6.Location = new System.Drawing.Point(0, 193);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(42, 13);
			this.labelControl6.TabIndex = 8;
			this.labelControl6.Text = "File Note";
			// 
			// labelControl2
			// 
			this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl2.Location = new System.Drawing.Point(84, 380);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(45, 13);
			this.labelControl2.TabIndex = 18;
			this.labelControl2.Text = "Rate";
			// 
			// narrationMemoEdit
			// 
			this.narrationMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.narrationMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.entryBindingSource, "Title", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.narrationMemoEdit.Location = new System.Drawing.Point(0, 105);
			this.narrationMemoEdit.Name = "narrationMemoEdit";
			this.narrationMemoEdit.Properties.NullValuePrompt = "Enter a narration";
			this.narrationMemoEdit.Properties.NullValuePromptShowForEmptyValue = true;
			this.spellChecker.SetShowSpellCheckMenu(this.narrationMemoEdit, true);
			this.narrationMemoEdit.Size = new System.Drawing.Size(264, 39);
			this.spellChecker.SetSpellCheckerOptions(this.narrationMemoEdit, optionsSpelling3);
			this.narrationMemoEdit.TabIndex = 5;
			this.narrationMemoEdit.TextChanged += new System.EventHandler(this.narrationMemoEdit_TextChanged);
			// 
			// fileNoteMemoEdit
			// 
			this.fileNoteMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.fileNoteMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "Description", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.fileNoteMemoEdit.Location = new System.Drawing.Point(0, 209);
			this.fileNoteMemoEdit.Name = "fileNoteMemoEdit";
			this.fileNoteMemoEdit.Properties.NullValuePrompt = "Enter file note";
			this.fileNoteMemoEdit.Properties.NullValuePromptShowForEmptyValue = true;
			this.spellChecker.SetShowSpellCheckMenu(this.fileNoteMemoEdit, true);
			this.fileNoteMemoEdit.Size = new System.Drawing.Size(264, 34);
			this.spellChecker.SetSpellCheckerOptions(this.fileNoteMemoEdit, optionsSpelling4);
			this.fileNoteMemoEdit.TabIndex = 9;
			// 
			// listPanelControl
			// 
			this.listPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.listPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.listPanelControl.Controls.Add(this.editPanelControl);
			this.listPanelControl.Location = new System.Drawing.Point(85, 36);
			this.listPanelControl.Name = "listPanelControl";
			this.listPanelControl.Size = new System.Drawing.Size(264, 480);
			this.listPanelControl.TabIndex = 38;
			// 
			// dayOfWeekLabel
			// 
			this.dayOfWeekLabel.Appearance.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.dayOfWeekLabel.Appearance.Options.UseFont = true;
			this.dayOfWeekLabel.Location = new System.Drawing.Point(124, 3);
			this.dayOfWeekLabel.Name = "dayOfWeekLabel";
			this.dayOfWeekLabel.Size = new System.Drawing.Size(74, 19);
			this.dayOfWeekLabel.TabIndex = 0;
			this.dayOfWeekLabel.Text = "Thursday";
			// 
			// shortDateLabel
			// 
			this.shortDateLabel.Appearance.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.shortDateLabel.Appearance.ForeColor = System.Drawing.Color.Gray;
			this.shortDateLabel.Appearance.Options.UseFont = true;
			this.shortDateLabel.Appearance.Options.UseForeColor = true;
			this.shortDateLabel.Location = new System.Drawing.Point(204, 3);
			this.shortDateLabel.Name = "shortDateLabel";
			this.shortDateLabel.Size = new System.Drawing.Size(57, 19);
			this.shortDateLabel.TabIndex = 1;
			this.shortDateLabel.Text = "21 Sept";
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.flowLayoutPanel1.Controls.Add(this.shortDateLabel);
			this.flowLayoutPanel1.Controls.Add(this.dayOfWeekLabel);
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(85, 8);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(264, 27);
			this.flowLayoutPanel1.TabIndex = 0;
			// 
			// rateTypeBindingSource
			// 
			this.rateTypeBindingSource.AllowNew = true;
			this.rateTypeBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedRateDefinition);
			// 
			// dxErrorProvider
			// 
			this.dxErrorProvider.ContainerControl = this;
			// 
			// applicationLogoPictureEdit
			// 
			this.applicationLogoPictureEdit.Cursor = System.Windows.Forms.Cursors.Default;
			this.applicationLogoPictureEdit.EditValue = IconResources.WorkItemEntry_32;
			this.applicationLogoPictureEdit.Location = new System.Drawing.Point(23, 8);
			this.applicationLogoPictureEdit.Name = "applicationLogoPictureEdit";
			this.applicationLogoPictureEdit.Properties.AllowFocused = false;
			this.applicationLogoPictureEdit.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.applicationLogoPictureEdit.Properties.Appearance.Options.UseBackColor = true;
			this.applicationLogoPictureEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.applicationLogoPictureEdit.Properties.PictureAlignment = System.Drawing.ContentAlignment.BottomLeft;
			this.applicationLogoPictureEdit.Properties.ReadOnly = true;
			this.applicationLogoPictureEdit.Size = new System.Drawing.Size(41, 63);
			this.applicationLogoPictureEdit.TabIndex = 0;
			// 
			// spellChecker
			// 
			this.spellChecker.CheckAsYouTypeOptions.CheckControlsInParentContainer = true;
			this.spellChecker.Culture = new System.Globalization.CultureInfo("en-AU");
			this.spellChecker.ParentContainer = this;
			this.spellChecker.SpellCheckMode = DevExpress.XtraSpellChecker.SpellCheckMode.AsYouType;
			// 
			// WorkItemEntryPromptView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(364, 519);
			this.ControlBox = false;
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this.applicationLogoPictureEdit);
			this.Controls.Add(this.listPanelControl);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(380, 400);
			this.Name = "WorkItemEntryPromptView";
			this.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "IxmeVex";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WorkItemEntryPromptView_FormClosing);
			this.MouseEnter += new System.EventHandler(this.WorkItemEntryFlyoutForm_MouseEnter);
			this.MouseLeave += new System.EventHandler(this.WorkItemEntryFlyoutForm_MouseLeave);
			((System.ComponentModel.ISupportInitialize)(this.entryBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.savePopupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editPanelControl)).EndInit();
			this.editPanelControl.ResumeLayout(false);
			this.editPanelControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.stageTreeLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStageBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeListLookUpEdit1TreeList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStatusLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemTypeLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemTypeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.matterBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.matterLookUpEditView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.taskTypeLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.taskTypeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rateDefinitionComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.unitsTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.narrationMemoEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fileNoteMemoEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listPanelControl)).EndInit();
			this.listPanelControl.ResumeLayout(false);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.rateTypeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applicationLogoPictureEdit.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private DevExpress.XtraBars.PopupMenu savePopupMenu;
		private System.Windows.Forms.BindingSource entryBindingSource;
		private DevExpress.XtraEditors.PanelControl editPanelControl;
		private DevExpress.XtraEditors.LookUpEdit taskTypeLookUpEdit;
		private DevExpress.XtraEditors.DropDownButton saveButton;
		private DevExpress.XtraEditors.SimpleButton cancelButton;
		private DevExpress.XtraEditors.ComboBoxEdit rateDefinitionComboBox;
		private DevExpress.XtraEditors.TextEdit unitsTextEdit;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.MemoEdit fileNoteMemoEdit;
		private DevExpress.XtraEditors.MemoEdit narrationMemoEdit;
		private DevExpress.XtraEditors.PanelControl listPanelControl;
		private DevExpress.XtraEditors.LabelControl shortDateLabel;
		private DevExpress.XtraEditors.LabelControl dayOfWeekLabel;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.LabelControl labelControl8;
		private DevExpress.XtraEditors.LabelControl labelControl9;
		private DevExpress.XtraEditors.SearchLookUpEdit matterSearchLookUpEdit;
		private DevExpress.XtraGrid.Views.Grid.GridView matterLookUpEditView;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.BindingSource matterBindingSource;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterNumber1;
		private DevExpress.XtraGrid.Columns.GridColumn colDetails1;
		private DevExpress.XtraGrid.Columns.GridColumn colClientName1;
		private System.Windows.Forms.BindingSource rateTypeBindingSource;
		private System.Windows.Forms.BindingSource taskTypeBindingSource;
		private DevExpress.XtraBars.BarButtonItem saveAndFinaliseBarButton;
		private DevExpress.XtraBars.BarButtonItem saveAsPendingBarButton;
		private DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarButtonItem deleteBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem editBarButton;
		private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
		private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider;
		private DevExpress.XtraEditors.PictureEdit applicationLogoPictureEdit;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.LookUpEdit employeeLookUpEdit;
		private System.Windows.Forms.BindingSource employeeBindingSource;
		private DevExpress.XtraEditors.LookUpEdit billingStatusLookUpEdit;
		private DevExpress.XtraEditors.LabelControl labelControl10;
		private DevExpress.XtraEditors.LookUpEdit workItemTypeLookUpEdit;
		private DevExpress.XtraEditors.LabelControl labelControl7;
		private System.Windows.Forms.BindingSource billingStatusBindingSource;
		private System.Windows.Forms.BindingSource workItemTypeBindingSource;
		private DevExpress.XtraSpellChecker.SpellChecker spellChecker;
		private DevExpress.XtraEditors.LabelControl labelControl11;
		private DevExpress.XtraEditors.TreeListLookUpEdit stageTreeLookUpEdit;
		private DevExpress.XtraTreeList.TreeList treeListLookUpEdit1TreeList;
		private System.Windows.Forms.BindingSource billingStageBindingSource;
	}
}
