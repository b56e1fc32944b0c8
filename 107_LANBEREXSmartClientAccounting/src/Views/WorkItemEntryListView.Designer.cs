namespace LANBEREX.SmartClient.Accounting.Views
{
	partial class WorkItemEntryListView
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Label unitPriceLabel;
			System.Windows.Forms.Label totalLabel;
			System.Windows.Forms.Label quantityLabel;
			System.Windows.Forms.Label taxLabel;
			System.Windows.Forms.Label timedTaxLabel;
			System.Windows.Forms.Label timedTotalLabel;
			System.Windows.Forms.Label taxCodeLabel;
			System.Windows.Forms.Label timedTaxCodeLabel;
			DevExpress.XtraGrid.GridFormatRule gridFormatRule1 = new DevExpress.XtraGrid.GridFormatRule();
			DevExpress.XtraEditors.FormatConditionRuleDataUpdate formatConditionRuleDataUpdate1 = new DevExpress.XtraEditors.FormatConditionRuleDataUpdate();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkItemEntryListView));
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SuperToolTip superToolTip14 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SuperToolTip superToolTip15 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SuperToolTip superToolTip16 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem20 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem21 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip17 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem22 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem23 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip18 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem24 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem25 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip19 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem26 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem27 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip20 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem28 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem29 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip21 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem30 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem31 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip22 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem32 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem33 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip23 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem34 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem35 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip24 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem36 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem37 = new DevExpress.Utils.ToolTipItem();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling4 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling6 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling8 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling9 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling10 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling11 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.Utils.SuperToolTip superToolTip25 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem38 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem39 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip26 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem40 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem41 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip27 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem42 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem43 = new DevExpress.Utils.ToolTipItem();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling12 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling13 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling14 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling15 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling16 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling17 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling18 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling19 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling20 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling21 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			this.colRate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rateDefinitionComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.colTotalAmount = new DevExpress.XtraGrid.Columns.GridColumn();
			this.currencyTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.workItemEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.entryListDataGridControl = new DevExpress.XtraGrid.GridControl();
			this.entryListDataGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colTimerButton = new DevExpress.XtraGrid.Columns.GridColumn();
			this.timerItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.colStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.entryDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
			this.colMatterNumber = new DevExpress.XtraGrid.Columns.GridColumn();
			this.matterTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.colMatterDetails = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTitle = new DevExpress.XtraGrid.Columns.GridColumn();
			this.narrationPopupContainerEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
			this.narrationPopupContainer = new DevExpress.XtraEditors.PopupContainerControl();
			this.taskTypeListBox = new DevExpress.XtraEditors.ListBoxControl();
			this.taskTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.taskDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
			this.colBillingStage = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colWorkItemTypeID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.itemTypeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.workItemTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.colUnits = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDuration = new DevExpress.XtraGrid.Columns.GridColumn();
			this.durationEditRepositoryItem = new DevExpress.XtraScheduler.UI.RepositoryItemDuration();
			this.colEmployeeID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.employeeGridLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
			this.employeeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.repositoryItemGridLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colShortName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colEntryID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colBillingStatus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.billingStatusLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.billingStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.colWorkItemStatus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.workItemStatusLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.workItemStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTaskTypeID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.taskTypeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.colTotalAmountIncTax = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTax = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAdjustedTotal = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colStatusUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colStatusUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colBillAsItemised = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAdjustedUnits = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAdjustedRate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.billingRateDefinitionComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.colOriginalTotalAmount = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colUTBMSActivityCode = new DevExpress.XtraGrid.Columns.GridColumn();
			this.utbmsRepositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.colWorkItemTag = new DevExpress.XtraGrid.Columns.GridColumn();
			this.workItemTagLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.formattedWorkItemTagBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.colEmployeeDepartment = new DevExpress.XtraGrid.Columns.GridColumn();
			this.taskTitleMemoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
			this.taskTitleTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.employeeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.timerStopButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.taskTypeComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.itemisedButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.billingStageComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.stageTreeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTreeListLookUpEdit();
			this.warningToolTipController = new DevExpress.Utils.ToolTipController(this.components);
			this.entryListSelectorGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.entryDateGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.matterTitleGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.narrationGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.stageGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.typeGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.unitsGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.durationGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rateGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.totalGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.billedByGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.entryIDGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.billingStatusGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.statusGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.lastUpdatedByGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.taskTypeGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.totalIncTaxGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.taxGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.billingAmountGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.lastUpdatedOnGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.createdByGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.createdOnGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.statusUpdatedByGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.statusUpdatedOnGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.billAsItemisedGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.billingUnitsGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.billingRateGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.originalTotalGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.billingStageBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.rateTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.timedDetailsGroupBox = new DevExpress.XtraEditors.GroupControl();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.quickPrintFileNoteButton = new DevExpress.XtraEditors.SimpleButton();
			this.printFileNoteButton = new DevExpress.XtraEditors.SimpleButton();
			this.distributionDropDownButton = new DevExpress.XtraEditors.DropDownButton();
			this.contextualRibbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.filePopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
			this.submitBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.deleteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.printEntriesBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.timerBarEditItem = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
			this.elapsedTimeBarEditItem = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemTimeEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
			this.newEntryBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.openMatterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.completeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.contextNewEntryBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.contextOpenMatterBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.tabBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
			this.printFileNoteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.reloadBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.billingStatusSubMenu = new DevExpress.XtraBars.BarSubItem();
			this.entryStatusSubMenu = new DevExpress.XtraBars.BarSubItem();
			this.applyRateToSelectedButton = new DevExpress.XtraBars.BarButtonItem();
			this.showAllEntriesBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.loadFromFileBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.moveSelectedSubMenu = new DevExpress.XtraBars.BarSubItem();
			this.selectMatterEditItem = new DevExpress.XtraBars.BarEditItem();
			this.matterItemSearchLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit();
			this.matterBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.repositoryItemSearchLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colMatterNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDetails = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colClientName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.workItemRibbonPageCategory = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
			this.workItemRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.generalRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.entryTaskRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.containerRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.tabRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.showOnlyRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
			this.billingStatusFilterBarComboBoxEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
			this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.distributionDropDownButton1 = new DevExpress.XtraEditors.DropDownButton();
			this.entryMemoTabControl = new DevExpress.XtraTab.XtraTabControl();
			this.narrationMemoTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.narrationMemoEdit = new DevExpress.XtraEditors.MemoEdit();
			this.fileNoteTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.fileNoteMemoEdit = new DevExpress.XtraEditors.MemoEdit();
			this.taxCodeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.taxCodeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.durationTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
			this.taxTextEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.unitsTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.timerButton = new DevExpress.XtraEditors.SimpleButton();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.nonTimedDetailsGroupBox = new DevExpress.XtraEditors.GroupControl();
			this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.narrationMemoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.fileNoteMemoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.taxCodeLookUpEdit1 = new DevExpress.XtraEditors.LookUpEdit();
			this.taxInclusiveCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.txtTotal = new DevExpress.XtraEditors.TextEdit();
			this.taxTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.unitPriceTextBox = new DevExpress.XtraEditors.TextEdit();
			this.quantityTextBox = new DevExpress.XtraEditors.TextEdit();
			this.currentFilterLabel = new System.Windows.Forms.Label();
			this.entryListPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
			this.workItemDetailsPanel = new DevExpress.XtraEditors.PanelControl();
			this.leaveDetailsGroupBox = new DevExpress.XtraEditors.GroupControl();
			this.xtraTabControl2 = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.duration1TextEdit = new DevExpress.XtraEditors.TextEdit();
			this.daysTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.units1TextEdit = new DevExpress.XtraEditors.TextEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.spellChecker = new DevExpress.XtraSpellChecker.SpellChecker(this.components);
			unitPriceLabel = new System.Windows.Forms.Label();
			totalLabel = new System.Windows.Forms.Label();
			quantityLabel = new System.Windows.Forms.Label();
			taxLabel = new System.Windows.Forms.Label();
			this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
			timedTaxLabel = new System.Windows.Forms.Label();
			timedTotalLabel = new System.Windows.Forms.Label();
			taxCodeLabel = new System.Windows.Forms.Label();
			timedTaxCodeLabel = new System.Windows.Forms.Label();
			this.itemBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.dataGridViewPanel = new DevExpress.XtraEditors.PanelControl();
			this.selectionPanelControl = new DevExpress.XtraEditors.PanelControl();
			this.selectButton = new DevExpress.XtraEditors.SimpleButton();
			this.autoSaveTimer = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rateDefinitionComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.currencyTextEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemEntryBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.entryListDataGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.entryListDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timerItemButtonEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.entryDateEdit.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.entryDateEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.matterTextEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.narrationPopupContainerEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.narrationPopupContainer)).BeginInit();
			this.narrationPopupContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.taskTypeListBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.taskTypeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.itemTypeLookUpEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemTypeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.durationEditRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.employeeGridLookUpEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStatusLookUpEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemStatusLookUpEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemStatusBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.taskTypeLookUpEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.billingRateDefinitionComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.utbmsRepositoryItemComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemTagLookUpEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.formattedWorkItemTagBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.taskTitleMemoEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.taskTitleTextEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timerStopButtonEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.taskTypeComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.itemisedButtonEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStageComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stageTreeLookUpEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.entryListSelectorGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStageBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rateTypeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timedDetailsGroupBox)).BeginInit();
			this.timedDetailsGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.filePopupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.matterItemSearchLookUpEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.matterBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSearchLookUpEdit1View)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStatusFilterBarComboBoxEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.entryMemoTabControl)).BeginInit();
			this.entryMemoTabControl.SuspendLayout();
			this.narrationMemoTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.narrationMemoEdit.Properties)).BeginInit();
			this.fileNoteTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fileNoteMemoEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.taxCodeLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.taxCodeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.durationTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.taxTextEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.unitsTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nonTimedDetailsGroupBox)).BeginInit();
			this.nonTimedDetailsGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
			this.panelControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
			this.xtraTabControl1.SuspendLayout();
			this.xtraTabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.narrationMemoEdit1.Properties)).BeginInit();
			this.xtraTabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fileNoteMemoEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.taxCodeLookUpEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.taxInclusiveCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTotal.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.taxTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.unitPriceTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.quantityTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.entryListPopupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemDetailsPanel)).BeginInit();
			this.workItemDetailsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.leaveDetailsGroupBox)).BeginInit();
			this.leaveDetailsGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).BeginInit();
			this.xtraTabControl2.SuspendLayout();
			this.xtraTabPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.duration1TextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.daysTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.units1TextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewPanel)).BeginInit();
			this.dataGridViewPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.selectionPanelControl)).BeginInit();
			this.selectionPanelControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// colRate
			// 
			this.colRate.AppearanceCell.Options.UseTextOptions = true;
			this.colRate.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colRate.AppearanceHeader.Options.UseTextOptions = true;
			this.colRate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colRate.Caption = "Rate";
			this.colRate.ColumnEdit = this.rateDefinitionComboBox;
			this.colRate.DisplayFormat.FormatString = "c2";
			this.colRate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colRate.FieldName = "EditRate";
			this.colRate.Name = "colRate";
			this.colRate.Visible = true;
			this.colRate.VisibleIndex = 9;
			this.colRate.Width = 70;
			// 
			// rateDefinitionComboBox
			// 
			this.rateDefinitionComboBox.AutoHeight = false;
			this.rateDefinitionComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.rateDefinitionComboBox.DisplayFormat.FormatString = "c2";
			this.rateDefinitionComboBox.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.rateDefinitionComboBox.Name = "rateDefinitionComboBox";
			this.rateDefinitionComboBox.PopupSizeable = true;
			this.rateDefinitionComboBox.ValidateOnEnterKey = true;
			this.rateDefinitionComboBox.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rateDefinitionComboBox_ParseEditValue);
			// 
			// colTotalAmount
			// 
			this.colTotalAmount.AppearanceCell.Options.UseTextOptions = true;
			this.colTotalAmount.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colTotalAmount.AppearanceHeader.Options.UseTextOptions = true;
			this.colTotalAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colTotalAmount.Caption = "Total";
			this.colTotalAmount.ColumnEdit = this.currencyTextEdit;
			this.colTotalAmount.DisplayFormat.FormatString = "c2";
			this.colTotalAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colTotalAmount.FieldName = "TotalAmount";
			this.colTotalAmount.Name = "colTotalAmount";
			this.colTotalAmount.OptionsColumn.ReadOnly = true;
			this.colTotalAmount.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TotalAmount", "{0:c2}")});
			this.colTotalAmount.Visible = true;
			this.colTotalAmount.VisibleIndex = 10;
			this.colTotalAmount.Width = 79;
			// 
			// currencyTextEdit
			// 
			this.currencyTextEdit.AutoHeight = false;
			this.currencyTextEdit.DisplayFormat.FormatString = "c4";
			this.currencyTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.currencyTextEdit.EditFormat.FormatString = "n4";
			this.currencyTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.currencyTextEdit.Name = "currencyTextEdit";
			// 
			// workItemEntryBindingSource
			// 
			this.workItemEntryBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry);
			this.workItemEntryBindingSource.CurrentItemChanged += new System.EventHandler(this.workItemEntryBindingSource_CurrentItemChanged);
			this.workItemEntryBindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.workItemEntryBindingSource_ListChanged);
			// 
			// entryListDataGridControl
			// 
			this.entryListDataGridControl.DataSource = this.workItemEntryBindingSource;
			this.entryListDataGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.entryListDataGridControl.Location = new System.Drawing.Point(0, 21);
			this.entryListDataGridControl.MainView = this.entryListDataGridView;
			this.entryListDataGridControl.Margin = new System.Windows.Forms.Padding(0);
			this.entryListDataGridControl.Name = "entryListDataGridControl";
			this.entryListDataGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.taskTypeLookUpEdit,
            this.entryDateEdit,
            this.itemTypeLookUpEdit,
            this.timerItemButtonEdit,
            this.taskTitleMemoEdit,
            this.taskTitleTextEdit,
            this.rateDefinitionComboBox,
            this.employeeLookUpEdit,
            this.timerStopButtonEdit,
            this.taskTypeComboBox,
            this.durationEditRepositoryItem,
            this.billingStatusLookUpEdit,
            this.workItemStatusLookUpEdit,
            this.matterTextEdit,
            this.itemisedButtonEdit,
            this.currencyTextEdit,
            this.narrationPopupContainerEdit,
            this.billingRateDefinitionComboBox,
            this.employeeGridLookUpEdit,
            this.billingStageComboBox,
            this.stageTreeLookUpEdit,
            this.utbmsRepositoryItemComboBox,
            this.workItemTagLookUpEdit});
			this.entryListDataGridControl.ShowOnlyPredefinedDetails = true;
			this.entryListDataGridControl.Size = new System.Drawing.Size(826, 228);
			this.entryListDataGridControl.TabIndex = 2;
			this.entryListDataGridControl.ToolTipController = this.warningToolTipController;
			this.entryListDataGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.entryListDataGridView,
            this.entryListSelectorGridView});
			// 
			// entryListDataGridView
			// 
			this.entryListDataGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
			this.entryListDataGridView.Appearance.EvenRow.Options.UseBackColor = true;
			this.entryListDataGridView.AppearancePrint.Row.Options.UseTextOptions = true;
			this.entryListDataGridView.AppearancePrint.Row.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.entryListDataGridView.ColumnPanelRowHeight = 25;
			this.entryListDataGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTimerButton,
            this.colStartDate,
            this.colMatterNumber,
            this.colMatterDetails,
            this.colTitle,
            this.colBillingStage,
            this.colWorkItemTypeID,
            this.colUnits,
            this.colDuration,
            this.colRate,
            this.colTotalAmount,
            this.colEmployeeID,
            this.colEntryID,
            this.colBillingStatus,
            this.colWorkItemStatus,
            this.colLastUpdatedBy,
            this.colTaskTypeID,
            this.colTotalAmountIncTax,
            this.colTax,
            this.colAdjustedTotal,
            this.colLastUpdatedOn,
            this.colCreatedBy,
            this.colCreatedOn,
            this.colStatusUpdatedBy,
            this.colStatusUpdatedOn,
            this.colBillAsItemised,
            this.colAdjustedUnits,
            this.colAdjustedRate,
            this.colOriginalTotalAmount,
            this.colWorkItemTag,
            this.colUTBMSActivityCode,
            this.colEmployeeDepartment});
			this.entryListDataGridView.FixedLineWidth = 1;
			gridFormatRule1.Column = this.colRate;
			gridFormatRule1.ColumnApplyTo = this.colRate;
			gridFormatRule1.Name = "HighlightRateWhenChanged";
			formatConditionRuleDataUpdate1.HighlightTime = 500;
			formatConditionRuleDataUpdate1.Icon.Icon = ((System.Drawing.Image)(resources.GetObject("resource.Icon")));
			gridFormatRule1.Rule = formatConditionRuleDataUpdate1;
			this.entryListDataGridView.FormatRules.Add(gridFormatRule1);
			this.entryListDataGridView.GridControl = this.entryListDataGridControl;
			this.entryListDataGridView.Name = "entryListDataGridView";
			this.entryListDataGridView.NewItemRowText = "Click here to add a new entry";
			this.entryListDataGridView.OptionsCustomization.AllowRowSizing = true;
			this.entryListDataGridView.OptionsNavigation.AutoFocusNewRow = true;
			this.entryListDataGridView.OptionsPrint.ExpandAllDetails = true;
			this.entryListDataGridView.OptionsPrint.PrintDetails = true;
			this.entryListDataGridView.OptionsPrint.PrintVertLines = false;
			this.entryListDataGridView.OptionsSelection.MultiSelect = true;
			this.entryListDataGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
			this.entryListDataGridView.OptionsView.RowAutoHeight = true;
			this.entryListDataGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this.entryListDataGridView.OptionsView.ShowFooter = true;
			this.entryListDataGridView.OptionsView.ShowGroupPanel = false;
			this.entryListDataGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colStartDate, DevExpress.Data.ColumnSortOrder.Descending)});
			this.entryListDataGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.entryListDataGridView_CustomDrawCell);
			this.entryListDataGridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.entryListDataGridView_RowStyle);
			this.entryListDataGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.entryListDataGridView_CustomRowCellEdit);
			this.entryListDataGridView.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.entryListDataGridView_CustomRowCellEditForEditing);
			this.entryListDataGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.entryListDataGridView_PopupMenuShowing);
			this.entryListDataGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.entryListDataGridView_SelectionChanged);
			this.entryListDataGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.entryListDataGridView_ShowingEditor);
			this.entryListDataGridView.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.entryListDataGridView_InitNewRow);
			this.entryListDataGridView.ShownEditor += new System.EventHandler(this.entryListDataGridView_ShownEditor);
			this.entryListDataGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.entryListDataGridView_FocusedRowChanged);
			this.entryListDataGridView.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.entryListDataGridView_FocusedColumnChanged);
			this.entryListDataGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.entryListDataGridView_CellValueChanged);
			this.entryListDataGridView.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.entryListDataGridView_InvalidRowException);
			this.entryListDataGridView.BeforeLeaveRow += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.entryListDataGridView_BeforeLeaveRow);
			this.entryListDataGridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.entryListDataGridView_ValidateRow);
			this.entryListDataGridView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.entryListDataGridView_RowUpdated);
			this.entryListDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.entryListDataGridView_KeyDown);
			this.entryListDataGridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.entryListDataGridView_ValidatingEditor);
			// 
			// colTimerButton
			// 
			this.colTimerButton.Caption = "Icon";
			this.colTimerButton.ColumnEdit = this.timerItemButtonEdit;
			this.colTimerButton.FieldName = "timerGridColumn";
			this.colTimerButton.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
			this.colTimerButton.MinWidth = 29;
			this.colTimerButton.Name = "colTimerButton";
			this.colTimerButton.OptionsColumn.AllowFocus = false;
			this.colTimerButton.OptionsColumn.AllowShowHide = false;
			this.colTimerButton.OptionsColumn.AllowSize = false;
			this.colTimerButton.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.colTimerButton.OptionsColumn.FixedWidth = true;
			this.colTimerButton.OptionsColumn.ShowCaption = false;
			this.colTimerButton.OptionsFilter.AllowAutoFilter = false;
			this.colTimerButton.OptionsFilter.AllowFilter = false;
			this.colTimerButton.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			this.colTimerButton.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			this.colTimerButton.Visible = true;
			this.colTimerButton.VisibleIndex = 0;
			this.colTimerButton.Width = 29;
			// 
			// timerItemButtonEdit
			// 
			this.timerItemButtonEdit.AllowFocused = false;
			editorImageOptions3.EnableTransparency = false;
			editorImageOptions3.Image = global::LANBEREX.SmartClient.Accounting.IconResources.WorkItemEntry_Start_16;
			serializableAppearanceObject1.Options.UseImage = true;
			serializableAppearanceObject2.Options.UseImage = true;
			serializableAppearanceObject3.Options.UseImage = true;
			serializableAppearanceObject4.Options.UseImage = true;
			toolTipTitleItem4.Text = "Start Timer (Ctrl+T)";
			toolTipItem5.LeftIndent = 6;
			toolTipItem5.Text = "Begin timing for work associated with the focused entry.";
			superToolTip14.Items.Add(toolTipTitleItem4);
			superToolTip14.Items.Add(toolTipItem5);
			this.timerItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, true, editorImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, superToolTip14, DevExpress.Utils.ToolTipAnchor.Default)});
			this.timerItemButtonEdit.Name = "timerItemButtonEdit";
			this.timerItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.timerItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.timerItemButtonEdit_ButtonClick);
			this.timerItemButtonEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.timerItemButtonEdit_KeyDown);
			// 
			// colStartDate
			// 
			this.colStartDate.Caption = "Entry Date";
			this.colStartDate.ColumnEdit = this.entryDateEdit;
			this.colStartDate.FieldName = "StartTime";
			this.colStartDate.Name = "colStartDate";
			this.colStartDate.Visible = true;
			this.colStartDate.VisibleIndex = 1;
			this.colStartDate.Width = 87;
			// 
			// entryDateEdit
			// 
			this.entryDateEdit.AutoHeight = false;
			this.entryDateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.entryDateEdit.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.entryDateEdit.DisplayFormat.FormatString = "g";
			this.entryDateEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.entryDateEdit.Mask.EditMask = "dd/MM/yyyy HH:mm";
			this.entryDateEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
			this.entryDateEdit.Name = "entryDateEdit";
			this.entryDateEdit.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.entryDateEdit_QueryPopUp);
			this.entryDateEdit.Popup += new System.EventHandler(this.entryDateEdit_Popup);
			this.entryDateEdit.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
			this.entryDateEdit.EditValueChanged += new System.EventHandler(this.entryDateEdit_EditValueChanged);
			this.entryDateEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.entryDateEdit_KeyDown);
			// 
			// colMatterNumber
			// 
			this.colMatterNumber.AppearanceCell.Options.UseTextOptions = true;
			this.colMatterNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colMatterNumber.Caption = "Matter";
			this.colMatterNumber.ColumnEdit = this.matterTextEdit;
			this.colMatterNumber.FieldName = "Matter";
			this.colMatterNumber.Name = "colMatterNumber";
			this.colMatterNumber.Visible = true;
			this.colMatterNumber.VisibleIndex = 2;
			this.colMatterNumber.Width = 102;
			// 
			// matterTextEdit
			// 
			this.matterTextEdit.AutoHeight = false;
			this.matterTextEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.matterTextEdit.Name = "matterTextEdit";
			// 
			// colMatterDetails
			// 
			this.colMatterDetails.Caption = "Matter Title";
			this.colMatterDetails.FieldName = "MatterDetails";
			this.colMatterDetails.Name = "colMatterDetails";
			this.colMatterDetails.OptionsColumn.AllowFocus = false;
			this.colMatterDetails.OptionsColumn.ReadOnly = true;
			this.colMatterDetails.Visible = true;
			this.colMatterDetails.VisibleIndex = 3;
			this.colMatterDetails.Width = 96;
			// 
			// colTitle
			// 
			this.colTitle.AppearanceCell.Options.UseTextOptions = true;
			this.colTitle.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.colTitle.Caption = "Narration";
			this.colTitle.ColumnEdit = this.narrationPopupContainerEdit;
			this.colTitle.FieldName = "Title";
			this.colTitle.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.colTitle.Name = "colTitle";
			this.colTitle.Visible = true;
			this.colTitle.VisibleIndex = 4;
			this.colTitle.Width = 221;
			// 
			// narrationPopupContainerEdit
			// 
			this.narrationPopupContainerEdit.AutoHeight = false;
			this.narrationPopupContainerEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.narrationPopupContainerEdit.Name = "narrationPopupContainerEdit";
			this.narrationPopupContainerEdit.PopupControl = this.narrationPopupContainer;
			this.narrationPopupContainerEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this.narrationPopupContainerEdit.ValidateOnEnterKey = true;
			this.narrationPopupContainerEdit.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.taskTypeComboBox_Closed);
			this.narrationPopupContainerEdit.Popup += new System.EventHandler(this.taskTypePopupContainerEdit_Popup);
			// 
			// narrationPopupContainer
			// 
			this.narrationPopupContainer.Controls.Add(this.taskTypeListBox);
			this.narrationPopupContainer.Controls.Add(this.panelControl1);
			this.narrationPopupContainer.Location = new System.Drawing.Point(2, 2);
			this.narrationPopupContainer.Name = "narrationPopupContainer";
			this.narrationPopupContainer.Size = new System.Drawing.Size(258, 178);
			this.narrationPopupContainer.TabIndex = 3;
			// 
			// taskTypeListBox
			// 
			this.taskTypeListBox.DataSource = this.taskTypeBindingSource;
			this.taskTypeListBox.DisplayMember = "TaskTypeName";
			this.taskTypeListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.taskTypeListBox.HotTrackItems = true;
			this.taskTypeListBox.Location = new System.Drawing.Point(0, 0);
			this.taskTypeListBox.Name = "taskTypeListBox";
			this.taskTypeListBox.Size = new System.Drawing.Size(258, 134);
			this.taskTypeListBox.TabIndex = 0;
			this.taskTypeListBox.SelectedValueChanged += new System.EventHandler(this.taskTypeComboBox_SelectedValueChanged);
			this.taskTypeListBox.Click += new System.EventHandler(this.taskTypeListBox_DoubleClick);
			this.taskTypeListBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.taskTypeListBox_MouseMove);
			// 
			// taskTypeBindingSource
			// 
			this.taskTypeBindingSource.AllowNew = false;
			this.taskTypeBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedTaskType);
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.taskDescriptionLabel);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl1.Location = new System.Drawing.Point(0, 134);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(258, 44);
			this.panelControl1.TabIndex = 2;
			// 
			// taskDescriptionLabel
			// 
			this.taskDescriptionLabel.AutoEllipsis = true;
			this.taskDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.taskDescriptionLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.taskTypeBindingSource, "LongDescription", true));
			this.taskDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.taskDescriptionLabel.Location = new System.Drawing.Point(2, 2);
			this.taskDescriptionLabel.Name = "taskDescriptionLabel";
			this.taskDescriptionLabel.Size = new System.Drawing.Size(254, 40);
			this.taskDescriptionLabel.TabIndex = 1;
			// 
			// colBillingStage
			// 
			this.colBillingStage.AppearanceCell.Options.UseTextOptions = true;
			this.colBillingStage.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colBillingStage.Caption = "Stage";
			this.colBillingStage.FieldName = "BillingStage";
			this.colBillingStage.Name = "colBillingStage";
			this.colBillingStage.Visible = true;
			this.colBillingStage.VisibleIndex = 5;
			// 
			// colWorkItemTypeID
			// 
			this.colWorkItemTypeID.Caption = "Type";
			this.colWorkItemTypeID.ColumnEdit = this.itemTypeLookUpEdit;
			this.colWorkItemTypeID.FieldName = "WorkItemTypeID";
			this.colWorkItemTypeID.Name = "colWorkItemTypeID";
			this.colWorkItemTypeID.Visible = true;
			this.colWorkItemTypeID.VisibleIndex = 7;
			this.colWorkItemTypeID.Width = 49;
			// 
			// itemTypeLookUpEdit
			// 
			this.itemTypeLookUpEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.itemTypeLookUpEdit.AutoHeight = false;
			this.itemTypeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.itemTypeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.itemTypeLookUpEdit.DataSource = this.workItemTypeBindingSource;
			this.itemTypeLookUpEdit.DisplayMember = "DisplayName";
			this.itemTypeLookUpEdit.Name = "itemTypeLookUpEdit";
			this.itemTypeLookUpEdit.NullText = "";
			this.itemTypeLookUpEdit.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.AutoComplete;
			this.itemTypeLookUpEdit.ShowFooter = false;
			this.itemTypeLookUpEdit.ShowHeader = false;
			this.itemTypeLookUpEdit.ValueMember = "Value";
			this.itemTypeLookUpEdit.EditValueChanged += new System.EventHandler(this.itemTypeLookUpEdit_EditValueChanged);
			// 
			// workItemTypeBindingSource
			// 
			this.workItemTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.WorkItemTypeInfo);
			// 
			// colUnits
			// 
			this.colUnits.AppearanceHeader.Options.UseTextOptions = true;
			this.colUnits.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colUnits.Caption = "Units";
			this.colUnits.DisplayFormat.FormatString = "n0";
			this.colUnits.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colUnits.FieldName = "Units";
			this.colUnits.Name = "colUnits";
			this.colUnits.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Units", "{0:n0}")});
			this.colUnits.Visible = true;
			this.colUnits.VisibleIndex = 8;
			this.colUnits.Width = 53;
			// 
			// colDuration
			// 
			this.colDuration.Caption = "Duration";
			this.colDuration.ColumnEdit = this.durationEditRepositoryItem;
			this.colDuration.DisplayFormat.FormatString = "HH:mm:ss";
			this.colDuration.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.colDuration.FieldName = "Duration";
			this.colDuration.Name = "colDuration";
			this.colDuration.OptionsFilter.AllowAutoFilter = false;
			this.colDuration.OptionsFilter.AllowFilter = false;
			this.colDuration.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum)});
			this.colDuration.Width = 61;
			// 
			// durationEditRepositoryItem
			// 
			this.durationEditRepositoryItem.AutoComplete = false;
			this.durationEditRepositoryItem.AutoHeight = false;
			this.durationEditRepositoryItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.durationEditRepositoryItem.DisabledStateText = null;
			this.durationEditRepositoryItem.DisplayFormat.FormatString = "HH:mm:ss";
			this.durationEditRepositoryItem.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.durationEditRepositoryItem.EditFormat.FormatString = "HH:mm:ss";
			this.durationEditRepositoryItem.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.durationEditRepositoryItem.Name = "durationEditRepositoryItem";
			this.durationEditRepositoryItem.ShowEmptyItem = false;
			this.durationEditRepositoryItem.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.durationEditRepositoryItem_ParseEditValue);
			this.durationEditRepositoryItem.FormatEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.durationEditRepositoryItem_FormatEditValue);
			// 
			// colEmployeeID
			// 
			this.colEmployeeID.Caption = "Billed By";
			this.colEmployeeID.ColumnEdit = this.employeeGridLookUpEdit;
			this.colEmployeeID.FieldName = "Employee";
			this.colEmployeeID.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.colEmployeeID.Name = "colEmployeeID";
			// 
			// employeeGridLookUpEdit
			// 
			this.employeeGridLookUpEdit.AutoHeight = false;
			this.employeeGridLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.employeeGridLookUpEdit.DataSource = this.employeeBindingSource;
			this.employeeGridLookUpEdit.DisplayMember = "ShortName";
			this.employeeGridLookUpEdit.ImmediatePopup = true;
			this.employeeGridLookUpEdit.Name = "employeeGridLookUpEdit";
			this.employeeGridLookUpEdit.NullText = "";
			this.employeeGridLookUpEdit.PopupView = this.repositoryItemGridLookUpEdit1View;
			this.employeeGridLookUpEdit.ShowFooter = false;
			this.employeeGridLookUpEdit.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.employeeGridLookUpEdit_CloseUp);
			this.employeeGridLookUpEdit.EditValueChanged += new System.EventHandler(this.employeeLookUpEdit_EditValueChanged);
			// 
			// employeeBindingSource
			// 
			this.employeeBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee);
			// 
			// repositoryItemGridLookUpEdit1View
			// 
			this.repositoryItemGridLookUpEdit1View.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colShortName});
			this.repositoryItemGridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.repositoryItemGridLookUpEdit1View.Name = "repositoryItemGridLookUpEdit1View";
			this.repositoryItemGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.repositoryItemGridLookUpEdit1View.OptionsView.ShowColumnHeaders = false;
			this.repositoryItemGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
			this.repositoryItemGridLookUpEdit1View.OptionsView.ShowIndicator = false;
			this.repositoryItemGridLookUpEdit1View.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.repositoryItemGridLookUpEdit1View_CustomRowFilter);
			// 
			// colShortName
			// 
			this.colShortName.FieldName = "ShortName";
			this.colShortName.Name = "colShortName";
			this.colShortName.Visible = true;
			this.colShortName.VisibleIndex = 0;
			// 
			// colEntryID
			// 
			this.colEntryID.Caption = "Entry ID";
			this.colEntryID.FieldName = "EntryID";
			this.colEntryID.Name = "colEntryID";
			this.colEntryID.OptionsColumn.AllowEdit = false;
			this.colEntryID.OptionsColumn.ReadOnly = true;
			// 
			// colBillingStatus
			// 
			this.colBillingStatus.Caption = "Billing Status";
			this.colBillingStatus.ColumnEdit = this.billingStatusLookUpEdit;
			this.colBillingStatus.FieldName = "BillingStatus";
			this.colBillingStatus.Name = "colBillingStatus";
			// 
			// billingStatusLookUpEdit
			// 
			this.billingStatusLookUpEdit.AutoHeight = false;
			this.billingStatusLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.billingStatusLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default)});
			this.billingStatusLookUpEdit.DataSource = this.billingStatusBindingSource;
			this.billingStatusLookUpEdit.DisplayMember = "DisplayName";
			this.billingStatusLookUpEdit.Name = "billingStatusLookUpEdit";
			this.billingStatusLookUpEdit.NullText = "";
			this.billingStatusLookUpEdit.ShowHeader = false;
			this.billingStatusLookUpEdit.ValueMember = "Value";
			this.billingStatusLookUpEdit.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.billingStatusLookUpEdit_CloseUp);
			// 
			// billingStatusBindingSource
			// 
			this.billingStatusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.BillingStatusTypeInfo);
			// 
			// colWorkItemStatus
			// 
			this.colWorkItemStatus.Caption = "Status";
			this.colWorkItemStatus.ColumnEdit = this.workItemStatusLookUpEdit;
			this.colWorkItemStatus.FieldName = "WorkItemStatus";
			this.colWorkItemStatus.Name = "colWorkItemStatus";
			this.colWorkItemStatus.OptionsColumn.AllowEdit = false;
			this.colWorkItemStatus.Width = 51;
			// 
			// workItemStatusLookUpEdit
			// 
			this.workItemStatusLookUpEdit.AutoHeight = false;
			this.workItemStatusLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.workItemStatusLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.workItemStatusLookUpEdit.DataSource = this.workItemStatusBindingSource;
			this.workItemStatusLookUpEdit.DisplayMember = "DisplayName";
			this.workItemStatusLookUpEdit.Name = "workItemStatusLookUpEdit";
			this.workItemStatusLookUpEdit.NullText = "";
			this.workItemStatusLookUpEdit.ShowHeader = false;
			this.workItemStatusLookUpEdit.ValueMember = "Value";
			// 
			// workItemStatusBindingSource
			// 
			this.workItemStatusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.WorkItemStatusTypeInfo);
			// 
			// colLastUpdatedBy
			// 
			this.colLastUpdatedBy.Caption = "Last Updated By";
			this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
			this.colLastUpdatedBy.Name = "colLastUpdatedBy";
			this.colLastUpdatedBy.OptionsColumn.ReadOnly = true;
			// 
			// colTaskTypeID
			// 
			this.colTaskTypeID.Caption = "Task Type";
			this.colTaskTypeID.ColumnEdit = this.taskTypeLookUpEdit;
			this.colTaskTypeID.FieldName = "TaskTypeID";
			this.colTaskTypeID.Name = "colTaskTypeID";
			this.colTaskTypeID.Visible = true;
			this.colTaskTypeID.VisibleIndex = 6;
			// 
			// taskTypeLookUpEdit
			// 
			this.taskTypeLookUpEdit.AutoHeight = false;
			this.taskTypeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.taskTypeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("TaskTypeName", "Name", 79, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.taskTypeLookUpEdit.DataSource = this.taskTypeBindingSource;
			this.taskTypeLookUpEdit.DisplayMember = "TaskTypeName";
			this.taskTypeLookUpEdit.Name = "taskTypeLookUpEdit";
			this.taskTypeLookUpEdit.NullText = "";
			this.taskTypeLookUpEdit.ShowHeader = false;
			this.taskTypeLookUpEdit.ValueMember = "TaskTypeID";
			// 
			// colTotalAmountIncTax
			// 
			this.colTotalAmountIncTax.AppearanceCell.Options.UseTextOptions = true;
			this.colTotalAmountIncTax.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colTotalAmountIncTax.AppearanceHeader.Options.UseTextOptions = true;
			this.colTotalAmountIncTax.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colTotalAmountIncTax.Caption = "Total (Inc Tax)";
			this.colTotalAmountIncTax.ColumnEdit = this.currencyTextEdit;
			this.colTotalAmountIncTax.DisplayFormat.FormatString = "c2";
			this.colTotalAmountIncTax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colTotalAmountIncTax.FieldName = "TotalAmountIncTax";
			this.colTotalAmountIncTax.Name = "colTotalAmountIncTax";
			this.colTotalAmountIncTax.OptionsColumn.ReadOnly = true;
			this.colTotalAmountIncTax.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TotalAmountIncTax", "{0:c2}")});
			// 
			// colTax
			// 
			this.colTax.AppearanceCell.Options.UseTextOptions = true;
			this.colTax.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colTax.AppearanceHeader.Options.UseTextOptions = true;
			this.colTax.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colTax.Caption = "Tax";
			this.colTax.ColumnEdit = this.currencyTextEdit;
			this.colTax.DisplayFormat.FormatString = "c4";
			this.colTax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colTax.FieldName = "Tax";
			this.colTax.Name = "colTax";
			this.colTax.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Tax", "{0:c4}")});
			// 
			// colAdjustedTotal
			// 
			this.colAdjustedTotal.AppearanceHeader.Options.UseTextOptions = true;
			this.colAdjustedTotal.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colAdjustedTotal.Caption = "Billing Amount";
			this.colAdjustedTotal.ColumnEdit = this.currencyTextEdit;
			this.colAdjustedTotal.FieldName = "AdjustedTotal";
			this.colAdjustedTotal.Name = "colAdjustedTotal";
			this.colAdjustedTotal.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "AdjustedTotal", "{0:c2}")});
			// 
			// colLastUpdatedOn
			// 
			this.colLastUpdatedOn.DisplayFormat.FormatString = "g";
			this.colLastUpdatedOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
			this.colLastUpdatedOn.Name = "colLastUpdatedOn";
			this.colLastUpdatedOn.OptionsColumn.ReadOnly = true;
			// 
			// colCreatedBy
			// 
			this.colCreatedBy.FieldName = "CreatedBy";
			this.colCreatedBy.Name = "colCreatedBy";
			this.colCreatedBy.OptionsColumn.ReadOnly = true;
			// 
			// colCreatedOn
			// 
			this.colCreatedOn.DisplayFormat.FormatString = "g";
			this.colCreatedOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.colCreatedOn.FieldName = "CreatedOn";
			this.colCreatedOn.Name = "colCreatedOn";
			this.colCreatedOn.OptionsColumn.ReadOnly = true;
			// 
			// colStatusUpdatedBy
			// 
			this.colStatusUpdatedBy.FieldName = "StatusUpdatedBy";
			this.colStatusUpdatedBy.Name = "colStatusUpdatedBy";
			this.colStatusUpdatedBy.OptionsColumn.ReadOnly = true;
			// 
			// colStatusUpdatedOn
			// 
			this.colStatusUpdatedOn.DisplayFormat.FormatString = "g";
			this.colStatusUpdatedOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.colStatusUpdatedOn.FieldName = "StatusUpdatedOn";
			this.colStatusUpdatedOn.Name = "colStatusUpdatedOn";
			this.colStatusUpdatedOn.OptionsColumn.ReadOnly = true;
			// 
			// colBillAsItemised
			// 
			this.colBillAsItemised.FieldName = "BillAsItemised";
			this.colBillAsItemised.Name = "colBillAsItemised";
			this.colBillAsItemised.OptionsColumn.ReadOnly = true;
			// 
			// colAdjustedUnits
			// 
			this.colAdjustedUnits.Caption = "Billing Units";
			this.colAdjustedUnits.DisplayFormat.FormatString = "n0";
			this.colAdjustedUnits.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colAdjustedUnits.FieldName = "AdjustedUnits";
			this.colAdjustedUnits.Name = "colAdjustedUnits";
			// 
			// colAdjustedRate
			// 
			this.colAdjustedRate.Caption = "Billing Rate";
			this.colAdjustedRate.ColumnEdit = this.billingRateDefinitionComboBox;
			this.colAdjustedRate.DisplayFormat.FormatString = "c2";
			this.colAdjustedRate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colAdjustedRate.FieldName = "AdjustedRate";
			this.colAdjustedRate.Name = "colAdjustedRate";
			// 
			// billingRateDefinitionComboBox
			// 
			this.billingRateDefinitionComboBox.AutoHeight = false;
			this.billingRateDefinitionComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.billingRateDefinitionComboBox.DisplayFormat.FormatString = "c2";
			this.billingRateDefinitionComboBox.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.billingRateDefinitionComboBox.Name = "billingRateDefinitionComboBox";
			this.billingRateDefinitionComboBox.PopupSizeable = true;
			this.billingRateDefinitionComboBox.ValidateOnEnterKey = true;
			this.billingRateDefinitionComboBox.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rateDefinitionComboBox_ParseEditValue);
			// 
			// colOriginalTotalAmount
			// 
			this.colOriginalTotalAmount.Caption = "Original Total";
			this.colOriginalTotalAmount.DisplayFormat.FormatString = "c2";
			this.colOriginalTotalAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colOriginalTotalAmount.FieldName = "OriginalTotalAmount";
			this.colOriginalTotalAmount.Name = "colOriginalTotalAmount";
			// 
			// colUTBMSActivityCode
			// 
			this.colUTBMSActivityCode.Caption = "UTBMS Activity Code";
			this.colUTBMSActivityCode.ColumnEdit = this.utbmsRepositoryItemComboBox;
			this.colUTBMSActivityCode.FieldName = "UTBMSActivityCode";
			this.colUTBMSActivityCode.Name = "colUTBMSActivityCode";
			// 
			// utbmsRepositoryItemComboBox
			// 
			this.utbmsRepositoryItemComboBox.AutoHeight = false;
			this.utbmsRepositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.utbmsRepositoryItemComboBox.Name = "utbmsRepositoryItemComboBox";
			// 
			// colWorkItemTag
			// 
			this.colWorkItemTag.Caption = "Tag";
			this.colWorkItemTag.ColumnEdit = this.workItemTagLookUpEdit;
			this.colWorkItemTag.FieldName = "WorkItemTagID";
			this.colWorkItemTag.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.colWorkItemTag.Name = "colWorkItemTag";
			this.colWorkItemTag.Visible = true;
			this.colWorkItemTag.VisibleIndex = 11;
			// 
			// workItemTagLookUpEdit
			// 
			this.workItemTagLookUpEdit.AutoHeight = false;
			this.workItemTagLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.workItemTagLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description", 63, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.workItemTagLookUpEdit.DataSource = this.formattedWorkItemTagBindingSource;
			this.workItemTagLookUpEdit.DisplayMember = "Description";
			this.workItemTagLookUpEdit.ImmediatePopup = true;
			this.workItemTagLookUpEdit.Name = "workItemTagLookUpEdit";
			this.workItemTagLookUpEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this.workItemTagLookUpEdit.NullText = "";
			this.workItemTagLookUpEdit.ShowFooter = false;
			this.workItemTagLookUpEdit.ValueMember = "WorkItemTagID";
			this.workItemTagLookUpEdit.ProcessNewValue += new DevExpress.XtraEditors.Controls.ProcessNewValueEventHandler(this.LookUpEdit1_ProcessNewValue);
			this.workItemTagLookUpEdit.BeforePopup += new System.EventHandler(this.WorkItemTagLookUpEdit_BeforePopup);
			this.workItemTagLookUpEdit.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.WorkItemTagLookUpEdit_Closed);
			// 
			// formattedWorkItemTagBindingSource
			// 
			this.formattedWorkItemTagBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemTag);
			// 
			// colEmployeeDepartment
			// 
			this.colEmployeeDepartment.Caption = "Department";
			this.colEmployeeDepartment.FieldName = "EmployeeDepartment";
			this.colEmployeeDepartment.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.colEmployeeDepartment.Name = "colEmployeeDepartment";
			this.colEmployeeDepartment.OptionsColumn.AllowEdit = false;
			// 
			// taskTitleMemoEdit
			// 
			this.taskTitleMemoEdit.Name = "taskTitleMemoEdit";
			this.taskTitleMemoEdit.ScrollBars = System.Windows.Forms.ScrollBars.None;
			// 
			// taskTitleTextEdit
			// 
			this.taskTitleTextEdit.AutoHeight = false;
			this.taskTitleTextEdit.Name = "taskTitleTextEdit";
			// 
			// employeeLookUpEdit
			// 
			this.employeeLookUpEdit.AutoHeight = false;
			this.employeeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.employeeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ShortName", "ShortName", 59, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.employeeLookUpEdit.DataSource = this.employeeBindingSource;
			this.employeeLookUpEdit.DisplayMember = "ShortName";
			this.employeeLookUpEdit.Name = "employeeLookUpEdit";
			this.employeeLookUpEdit.NullText = "";
			this.employeeLookUpEdit.ShowFooter = false;
			this.employeeLookUpEdit.ShowHeader = false;
			this.employeeLookUpEdit.EditValueChanged += new System.EventHandler(this.employeeLookUpEdit_EditValueChanged);
			// 
			// timerStopButtonEdit
			// 
			this.timerStopButtonEdit.AutoHeight = false;
			editorImageOptions1.EnableTransparency = false;
			editorImageOptions1.Image = global::LANBEREX.SmartClient.Accounting.IconResources.WorkItemEntry_Stop_16;
			toolTipTitleItem6.Text = "Stop Timing (Ctrl+T)";
			toolTipItem7.LeftIndent = 6;
			toolTipItem7.Text = "Stop timing for work associated with the focused entry.";
			superToolTip15.Items.Add(toolTipTitleItem6);
			superToolTip15.Items.Add(toolTipItem7);
			this.timerStopButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, true, editorImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, superToolTip15, DevExpress.Utils.ToolTipAnchor.Default)});
			this.timerStopButtonEdit.Name = "timerStopButtonEdit";
			this.timerStopButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.timerStopButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.timerItemButtonEdit_ButtonClick);
			this.timerStopButtonEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.timerItemButtonEdit_KeyDown);
			// 
			// taskTypeComboBox
			// 
			this.taskTypeComboBox.AutoComplete = false;
			this.taskTypeComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.taskTypeComboBox.CycleOnDblClick = false;
			this.taskTypeComboBox.Name = "taskTypeComboBox";
			this.taskTypeComboBox.PopupSizeable = true;
			this.taskTypeComboBox.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
			this.taskTypeComboBox.SelectedValueChanged += new System.EventHandler(this.taskTypeComboBox_SelectedValueChanged);
			this.taskTypeComboBox.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.taskTypeComboBox_Closed);
			this.taskTypeComboBox.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.taskTypeComboBox_Spin);
			// 
			// itemisedButtonEdit
			// 
			this.itemisedButtonEdit.AutoHeight = false;
			editorImageOptions2.EnableTransparency = false;
			editorImageOptions2.Image = global::LANBEREX.SmartClient.Accounting.IconResources.WorkItemEntry_Itemised_16;
			this.itemisedButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, true, editorImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
			this.itemisedButtonEdit.Name = "itemisedButtonEdit";
			this.itemisedButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// 
			// billingStageComboBox
			// 
			this.billingStageComboBox.AutoHeight = false;
			this.billingStageComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.billingStageComboBox.Name = "billingStageComboBox";
			this.billingStageComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.billingStageComboBox.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.billingStageComboBox_ParseEditValue);
			this.billingStageComboBox.FormatEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.billingStageComboBox_FormatEditValue);
			// 
			// stageTreeLookUpEdit
			// 
			this.stageTreeLookUpEdit.AutoHeight = false;
			this.stageTreeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Redo)});
			this.stageTreeLookUpEdit.DisplayMember = "StageName";
			this.stageTreeLookUpEdit.Name = "stageTreeLookUpEdit";
			this.stageTreeLookUpEdit.NullText = "";
			this.stageTreeLookUpEdit.ValueMember = "MatterBillingStageID";
			this.stageTreeLookUpEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.stageTreeLookUpEdit_ButtonClick);
			this.stageTreeLookUpEdit.DoubleClick += new System.EventHandler(this.stageTreeLookUpEdit_DoubleClick);
			// 
			// warningToolTipController
			// 
			this.warningToolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.warningToolTipController_GetActiveObjectInfo);
			// 
			// entryListSelectorGridView
			// 
			this.entryListSelectorGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
			this.entryListSelectorGridView.Appearance.EvenRow.Options.UseBackColor = true;
			this.entryListSelectorGridView.AppearancePrint.Row.Options.UseTextOptions = true;
			this.entryListSelectorGridView.AppearancePrint.Row.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.entryListSelectorGridView.ColumnPanelRowHeight = 25;
			this.entryListSelectorGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.entryDateGridColumn,
            this.matterTitleGridColumn,
            this.narrationGridColumn,
            this.stageGridColumn,
            this.typeGridColumn,
            this.unitsGridColumn,
            this.durationGridColumn,
            this.rateGridColumn,
            this.totalGridColumn,
            this.billedByGridColumn,
            this.entryIDGridColumn,
            this.billingStatusGridColumn,
            this.statusGridColumn,
            this.lastUpdatedByGridColumn,
            this.taskTypeGridColumn,
            this.totalIncTaxGridColumn,
            this.taxGridColumn,
            this.billingAmountGridColumn,
            this.lastUpdatedOnGridColumn,
            this.createdByGridColumn,
            this.createdOnGridColumn,
            this.statusUpdatedByGridColumn,
            this.statusUpdatedOnGridColumn,
            this.billAsItemisedGridColumn,
            this.billingUnitsGridColumn,
            this.billingRateGridColumn,
            this.originalTotalGridColumn});
			this.entryListSelectorGridView.FixedLineWidth = 1;
			this.entryListSelectorGridView.GridControl = this.entryListDataGridControl;
			this.entryListSelectorGridView.Name = "entryListSelectorGridView";
			this.entryListSelectorGridView.NewItemRowText = "Click here to add a new entry";
			this.entryListSelectorGridView.OptionsBehavior.Editable = false;
			this.entryListSelectorGridView.OptionsBehavior.ReadOnly = true;
			this.entryListSelectorGridView.OptionsCustomization.AllowRowSizing = true;
			this.entryListSelectorGridView.OptionsPrint.ExpandAllDetails = true;
			this.entryListSelectorGridView.OptionsPrint.PrintDetails = true;
			this.entryListSelectorGridView.OptionsPrint.PrintVertLines = false;
			this.entryListSelectorGridView.OptionsSelection.MultiSelect = true;
			this.entryListSelectorGridView.OptionsView.RowAutoHeight = true;
			this.entryListSelectorGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this.entryListSelectorGridView.OptionsView.ShowFooter = true;
			this.entryListSelectorGridView.OptionsView.ShowGroupPanel = false;
			this.entryListSelectorGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.entryDateGridColumn, DevExpress.Data.ColumnSortOrder.Descending)});
			this.entryListSelectorGridView.DoubleClick += new System.EventHandler(this.entryListSelectorGridView_DoubleClick);
			// 
			// entryDateGridColumn
			// 
			this.entryDateGridColumn.Caption = "Entry Date";
			this.entryDateGridColumn.ColumnEdit = this.entryDateEdit;
			this.entryDateGridColumn.FieldName = "StartTime";
			this.entryDateGridColumn.Name = "entryDateGridColumn";
			this.entryDateGridColumn.Visible = true;
			this.entryDateGridColumn.VisibleIndex = 0;
			this.entryDateGridColumn.Width = 87;
			// 
			// matterTitleGridColumn
			// 
			this.matterTitleGridColumn.Caption = "Matter Title";
			this.matterTitleGridColumn.FieldName = "MatterDetails";
			this.matterTitleGridColumn.Name = "matterTitleGridColumn";
			this.matterTitleGridColumn.OptionsColumn.AllowFocus = false;
			this.matterTitleGridColumn.OptionsColumn.ReadOnly = true;
			this.matterTitleGridColumn.Width = 96;
			// 
			// narrationGridColumn
			// 
			this.narrationGridColumn.AppearanceCell.Options.UseTextOptions = true;
			this.narrationGridColumn.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.narrationGridColumn.Caption = "Narration";
			this.narrationGridColumn.ColumnEdit = this.narrationPopupContainerEdit;
			this.narrationGridColumn.FieldName = "Title";
			this.narrationGridColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.narrationGridColumn.Name = "narrationGridColumn";
			this.narrationGridColumn.Visible = true;
			this.narrationGridColumn.VisibleIndex = 1;
			this.narrationGridColumn.Width = 221;
			// 
			// stageGridColumn
			// 
			this.stageGridColumn.AppearanceCell.Options.UseTextOptions = true;
			this.stageGridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.stageGridColumn.Caption = "Stage";
			this.stageGridColumn.FieldName = "BillingStage";
			this.stageGridColumn.Name = "stageGridColumn";
			// 
			// typeGridColumn
			// 
			this.typeGridColumn.Caption = "Type";
			this.typeGridColumn.ColumnEdit = this.itemTypeLookUpEdit;
			this.typeGridColumn.FieldName = "WorkItemTypeID";
			this.typeGridColumn.Name = "typeGridColumn";
			this.typeGridColumn.Visible = true;
			this.typeGridColumn.VisibleIndex = 2;
			this.typeGridColumn.Width = 49;
			// 
			// unitsGridColumn
			// 
			this.unitsGridColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.unitsGridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.unitsGridColumn.Caption = "Units";
			this.unitsGridColumn.DisplayFormat.FormatString = "n0";
			this.unitsGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.unitsGridColumn.FieldName = "Units";
			this.unitsGridColumn.Name = "unitsGridColumn";
			this.unitsGridColumn.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Units", "{0:n0}")});
			this.unitsGridColumn.Width = 53;
			// 
			// durationGridColumn
			// 
			this.durationGridColumn.Caption = "Duration";
			this.durationGridColumn.ColumnEdit = this.durationEditRepositoryItem;
			this.durationGridColumn.DisplayFormat.FormatString = "HH:mm:ss";
			this.durationGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.durationGridColumn.FieldName = "Duration";
			this.durationGridColumn.Name = "durationGridColumn";
			this.durationGridColumn.OptionsFilter.AllowAutoFilter = false;
			this.durationGridColumn.OptionsFilter.AllowFilter = false;
			this.durationGridColumn.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum)});
			this.durationGridColumn.Width = 61;
			// 
			// rateGridColumn
			// 
			this.rateGridColumn.AppearanceCell.Options.UseTextOptions = true;
			this.rateGridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.rateGridColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.rateGridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.rateGridColumn.Caption = "Rate";
			this.rateGridColumn.ColumnEdit = this.rateDefinitionComboBox;
			this.rateGridColumn.DisplayFormat.FormatString = "c2";
			this.rateGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.rateGridColumn.FieldName = "EditRate";
			this.rateGridColumn.Name = "rateGridColumn";
			this.rateGridColumn.Width = 70;
			// 
			// totalGridColumn
			// 
			this.totalGridColumn.AppearanceCell.Options.UseTextOptions = true;
			this.totalGridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.totalGridColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.totalGridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.totalGridColumn.Caption = "Total";
			this.totalGridColumn.ColumnEdit = this.currencyTextEdit;
			this.totalGridColumn.DisplayFormat.FormatString = "c2";
			this.totalGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.totalGridColumn.FieldName = "TotalAmount";
			this.totalGridColumn.Name = "totalGridColumn";
			this.totalGridColumn.OptionsColumn.ReadOnly = true;
			this.totalGridColumn.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TotalAmount", "{0:c2}")});
			this.totalGridColumn.Visible = true;
			this.totalGridColumn.VisibleIndex = 3;
			this.totalGridColumn.Width = 79;
			// 
			// billedByGridColumn
			// 
			this.billedByGridColumn.Caption = "Billed By";
			this.billedByGridColumn.ColumnEdit = this.employeeGridLookUpEdit;
			this.billedByGridColumn.FieldName = "Employee";
			this.billedByGridColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.billedByGridColumn.Name = "billedByGridColumn";
			this.billedByGridColumn.Visible = true;
			this.billedByGridColumn.VisibleIndex = 4;
			// 
			// entryIDGridColumn
			// 
			this.entryIDGridColumn.Caption = "Entry ID";
			this.entryIDGridColumn.FieldName = "EntryID";
			this.entryIDGridColumn.Name = "entryIDGridColumn";
			this.entryIDGridColumn.OptionsColumn.AllowEdit = false;
			this.entryIDGridColumn.OptionsColumn.ReadOnly = true;
			// 
			// billingStatusGridColumn
			// 
			this.billingStatusGridColumn.Caption = "Billing Status";
			this.billingStatusGridColumn.ColumnEdit = this.billingStatusLookUpEdit;
			this.billingStatusGridColumn.FieldName = "BillingStatus";
			this.billingStatusGridColumn.Name = "billingStatusGridColumn";
			// 
			// statusGridColumn
			// 
			this.statusGridColumn.Caption = "Status";
			this.statusGridColumn.ColumnEdit = this.workItemStatusLookUpEdit;
			this.statusGridColumn.FieldName = "WorkItemStatus";
			this.statusGridColumn.Name = "statusGridColumn";
			this.statusGridColumn.OptionsColumn.AllowEdit = false;
			this.statusGridColumn.Width = 51;
			// 
			// lastUpdatedByGridColumn
			// 
			this.lastUpdatedByGridColumn.Caption = "Last Updated By";
			this.lastUpdatedByGridColumn.FieldName = "LastUpdatedBy";
			this.lastUpdatedByGridColumn.Name = "lastUpdatedByGridColumn";
			this.lastUpdatedByGridColumn.OptionsColumn.ReadOnly = true;
			// 
			// taskTypeGridColumn
			// 
			this.taskTypeGridColumn.Caption = "Task Type";
			this.taskTypeGridColumn.ColumnEdit = this.taskTypeLookUpEdit;
			this.taskTypeGridColumn.FieldName = "TaskTypeID";
			this.taskTypeGridColumn.Name = "taskTypeGridColumn";
			this.taskTypeGridColumn.Visible = true;
			this.taskTypeGridColumn.VisibleIndex = 5;
			// 
			// totalIncTaxGridColumn
			// 
			this.totalIncTaxGridColumn.AppearanceCell.Options.UseTextOptions = true;
			this.totalIncTaxGridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.totalIncTaxGridColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.totalIncTaxGridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.totalIncTaxGridColumn.Caption = "Total (Inc Tax)";
			this.totalIncTaxGridColumn.ColumnEdit = this.currencyTextEdit;
			this.totalIncTaxGridColumn.DisplayFormat.FormatString = "c2";
			this.totalIncTaxGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.totalIncTaxGridColumn.FieldName = "TotalAmountIncTax";
			this.totalIncTaxGridColumn.Name = "totalIncTaxGridColumn";
			this.totalIncTaxGridColumn.OptionsColumn.ReadOnly = true;
			this.totalIncTaxGridColumn.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TotalAmountIncTax", "{0:c2}")});
			// 
			// taxGridColumn
			// 
			this.taxGridColumn.AppearanceCell.Options.UseTextOptions = true;
			this.taxGridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.taxGridColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.taxGridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.taxGridColumn.Caption = "Tax";
			this.taxGridColumn.ColumnEdit = this.currencyTextEdit;
			this.taxGridColumn.DisplayFormat.FormatString = "c4";
			this.taxGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.taxGridColumn.FieldName = "Tax";
			this.taxGridColumn.Name = "taxGridColumn";
			this.taxGridColumn.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Tax", "{0:c4}")});
			// 
			// billingAmountGridColumn
			// 
			this.billingAmountGridColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.billingAmountGridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.billingAmountGridColumn.Caption = "Billing Amount";
			this.billingAmountGridColumn.ColumnEdit = this.currencyTextEdit;
			this.billingAmountGridColumn.FieldName = "AdjustedTotal";
			this.billingAmountGridColumn.Name = "billingAmountGridColumn";
			this.billingAmountGridColumn.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "AdjustedTotal", "{0:c2}")});
			// 
			// lastUpdatedOnGridColumn
			// 
			this.lastUpdatedOnGridColumn.DisplayFormat.FormatString = "g";
			this.lastUpdatedOnGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.lastUpdatedOnGridColumn.FieldName = "LastUpdatedOn";
			this.lastUpdatedOnGridColumn.Name = "lastUpdatedOnGridColumn";
			this.lastUpdatedOnGridColumn.OptionsColumn.ReadOnly = true;
			// 
			// createdByGridColumn
			// 
			this.createdByGridColumn.FieldName = "CreatedBy";
			this.createdByGridColumn.Name = "createdByGridColumn";
			this.createdByGridColumn.OptionsColumn.ReadOnly = true;
			// 
			// createdOnGridColumn
			// 
			this.createdOnGridColumn.DisplayFormat.FormatString = "g";
			this.createdOnGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.createdOnGridColumn.FieldName = "CreatedOn";
			this.createdOnGridColumn.Name = "createdOnGridColumn";
			this.createdOnGridColumn.OptionsColumn.ReadOnly = true;
			// 
			// statusUpdatedByGridColumn
			// 
			this.statusUpdatedByGridColumn.FieldName = "StatusUpdatedBy";
			this.statusUpdatedByGridColumn.Name = "statusUpdatedByGridColumn";
			this.statusUpdatedByGridColumn.OptionsColumn.ReadOnly = true;
			// 
			// statusUpdatedOnGridColumn
			// 
			this.statusUpdatedOnGridColumn.DisplayFormat.FormatString = "g";
			this.statusUpdatedOnGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.statusUpdatedOnGridColumn.FieldName = "StatusUpdatedOn";
			this.statusUpdatedOnGridColumn.Name = "statusUpdatedOnGridColumn";
			this.statusUpdatedOnGridColumn.OptionsColumn.ReadOnly = true;
			// 
			// billAsItemisedGridColumn
			// 
			this.billAsItemisedGridColumn.FieldName = "BillAsItemised";
			this.billAsItemisedGridColumn.Name = "billAsItemisedGridColumn";
			this.billAsItemisedGridColumn.OptionsColumn.ReadOnly = true;
			// 
			// billingUnitsGridColumn
			// 
			this.billingUnitsGridColumn.Caption = "Billing Units";
			this.billingUnitsGridColumn.DisplayFormat.FormatString = "n0";
			this.billingUnitsGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.billingUnitsGridColumn.FieldName = "AdjustedUnits";
			this.billingUnitsGridColumn.Name = "billingUnitsGridColumn";
			// 
			// billingRateGridColumn
			// 
			this.billingRateGridColumn.Caption = "Billing Rate";
			this.billingRateGridColumn.ColumnEdit = this.billingRateDefinitionComboBox;
			this.billingRateGridColumn.DisplayFormat.FormatString = "c2";
			this.billingRateGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.billingRateGridColumn.FieldName = "AdjustedRate";
			this.billingRateGridColumn.Name = "billingRateGridColumn";
			// 
			// originalTotalGridColumn
			// 
			this.originalTotalGridColumn.Caption = "Original Total";
			this.originalTotalGridColumn.DisplayFormat.FormatString = "c2";
			this.originalTotalGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.originalTotalGridColumn.FieldName = "OriginalTotalAmount";
			this.originalTotalGridColumn.Name = "originalTotalGridColumn";
			// 
			// billingStageBindingSource
			// 
			this.billingStageBindingSource.AllowNew = false;
			this.billingStageBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIMatterBillingStage);
			// 
			// rateTypeBindingSource
			// 
			this.rateTypeBindingSource.AllowNew = true;
			this.rateTypeBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedRateDefinition);
			// 
			// timedDetailsGroupBox
			// 
			this.timedDetailsGroupBox.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.timedDetailsGroupBox.AppearanceCaption.Options.UseFont = true;
			this.timedDetailsGroupBox.AppearanceCaption.Options.UseTextOptions = true;
			this.timedDetailsGroupBox.AppearanceCaption.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.None;
			this.timedDetailsGroupBox.AppearanceCaption.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisWord;
			this.timedDetailsGroupBox.AppearanceCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.timedDetailsGroupBox.Controls.Add(this.panelControl2);
			this.timedDetailsGroupBox.Controls.Add(this.distributionDropDownButton);
			this.timedDetailsGroupBox.Controls.Add(this.entryMemoTabControl);
			this.timedDetailsGroupBox.Controls.Add(this.taxCodeLookUpEdit);
			this.timedDetailsGroupBox.Controls.Add(timedTaxCodeLabel);
			this.timedDetailsGroupBox.Controls.Add(this.durationTextEdit);
			this.timedDetailsGroupBox.Controls.Add(this.textEdit2);
			this.timedDetailsGroupBox.Controls.Add(this.taxTextEdit1);
			this.timedDetailsGroupBox.Controls.Add(timedTaxLabel);
			this.timedDetailsGroupBox.Controls.Add(timedTotalLabel);
			this.timedDetailsGroupBox.Controls.Add(this.unitsTextEdit);
			this.timedDetailsGroupBox.Controls.Add(this.labelControl3);
			this.timedDetailsGroupBox.Controls.Add(this.timerButton);
			this.timedDetailsGroupBox.Controls.Add(this.labelControl2);
			this.timedDetailsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.timedDetailsGroupBox.Location = new System.Drawing.Point(0, 0);
			this.timedDetailsGroupBox.Name = "timedDetailsGroupBox";
			this.timedDetailsGroupBox.Size = new System.Drawing.Size(826, 190);
			this.timedDetailsGroupBox.TabIndex = 14;
			this.timedDetailsGroupBox.Text = "Timed Entry Details";
			this.timedDetailsGroupBox.UseDisabledStatePainter = false;
			// 
			// panelControl2
			// 
			this.panelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl2.Controls.Add(this.quickPrintFileNoteButton);
			this.panelControl2.Controls.Add(this.printFileNoteButton);
			this.panelControl2.Location = new System.Drawing.Point(327, 160);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(232, 28);
			this.panelControl2.TabIndex = 41;
			// 
			// quickPrintFileNoteButton
			// 
			this.quickPrintFileNoteButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.quickPrintFileNoteButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("quickPrintFileNoteButton.ImageOptions.Image")));
			this.quickPrintFileNoteButton.Location = new System.Drawing.Point(0, 0);
			this.quickPrintFileNoteButton.Name = "quickPrintFileNoteButton";
			this.quickPrintFileNoteButton.Size = new System.Drawing.Size(97, 25);
			toolTipTitleItem20.Text = "Print File Note (Ctrl+P)";
			toolTipItem21.LeftIndent = 6;
			toolTipItem21.Text = "Create a print out of the file note entered for this entry.";
			superToolTip16.Items.Add(toolTipTitleItem20);
			superToolTip16.Items.Add(toolTipItem21);
			this.quickPrintFileNoteButton.SuperTip = superToolTip16;
			this.quickPrintFileNoteButton.TabIndex = 19;
			this.quickPrintFileNoteButton.Text = "Quick Print";
			this.quickPrintFileNoteButton.Click += new System.EventHandler(this.quickPrintFileNote_Click);
			// 
			// printFileNoteButton
			// 
			this.printFileNoteButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.printFileNoteButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("printFileNoteButton.ImageOptions.Image")));
			this.printFileNoteButton.Location = new System.Drawing.Point(101, 0);
			this.printFileNoteButton.Name = "printFileNoteButton";
			this.printFileNoteButton.Size = new System.Drawing.Size(97, 25);
			toolTipTitleItem22.Text = "Print File Note (Ctrl+P)";
			toolTipItem23.LeftIndent = 6;
			toolTipItem23.Text = "Create a print out of the file note entered for this entry.";
			superToolTip17.Items.Add(toolTipTitleItem22);
			superToolTip17.Items.Add(toolTipItem23);
			this.printFileNoteButton.SuperTip = superToolTip17;
			this.printFileNoteButton.TabIndex = 19;
			this.printFileNoteButton.Text = "Print...";
			this.printFileNoteButton.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// distributionDropDownButton
			// 
			this.distributionDropDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.distributionDropDownButton.Location = new System.Drawing.Point(226, 160);
			this.distributionDropDownButton.MenuManager = this.contextualRibbonControl;
			this.distributionDropDownButton.Name = "distributionDropDownButton";
			this.contextualRibbonControl.SetPopupContextMenu(this.distributionDropDownButton, this.filePopupMenu);
			this.distributionDropDownButton.Size = new System.Drawing.Size(97, 25);
			this.distributionDropDownButton.TabIndex = 40;
			this.distributionDropDownButton.Text = "File";
			this.distributionDropDownButton.Visible = false;
			// 
			// contextualRibbonControl
			// 
			this.contextualRibbonControl.ApplicationButtonText = null;
			// 
			// contextualRibbonControl.ExpandCollapseItem
			// 
			this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
			this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.contextualRibbonControl.ExpandCollapseItem,
            this.contextualRibbonControl.SearchEditItem,
            this.submitBarButtonItem,
            this.deleteBarButtonItem,
            this.printEntriesBarButtonItem,
            this.timerBarEditItem,
            this.elapsedTimeBarEditItem,
            this.newEntryBarButtonItem,
            this.openMatterBarButtonItem,
            this.completeBarButtonItem,
            this.contextNewEntryBarButton,
            this.contextOpenMatterBarButton,
            this.tabBarCheckItem,
            this.printFileNoteBarButtonItem,
            this.reloadBarButtonItem,
            this.billingStatusSubMenu,
            this.entryStatusSubMenu,
            this.applyRateToSelectedButton,
            this.showAllEntriesBarButton,
            this.loadFromFileBarButton,
            this.moveSelectedSubMenu,
            this.selectMatterEditItem});
			this.contextualRibbonControl.Location = new System.Drawing.Point(0, 0);
			this.contextualRibbonControl.MaxItemId = 3;
			this.contextualRibbonControl.Name = "contextualRibbonControl";
			this.contextualRibbonControl.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            this.workItemRibbonPageCategory});
			this.contextualRibbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTimeEdit1,
            this.repositoryItemTimeEdit2,
            this.repositoryItemDateEdit1,
            this.billingStatusFilterBarComboBoxEdit,
            this.repositoryItemLookUpEdit1,
            this.matterItemSearchLookUpEdit});
			this.contextualRibbonControl.Size = new System.Drawing.Size(826, 141);
			this.contextualRibbonControl.Visible = false;
			// 
			// filePopupMenu
			// 
			this.filePopupMenu.Name = "filePopupMenu";
			this.filePopupMenu.Ribbon = this.contextualRibbonControl;
			// 
			// submitBarButtonItem
			// 
			this.submitBarButtonItem.Caption = "Save All Entries";
			this.submitBarButtonItem.Id = 5;
			this.submitBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("submitBarButtonItem.ImageOptions.Image")));
			this.submitBarButtonItem.Name = "submitBarButtonItem";
			this.submitBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem24.Text = "Save All Entries (Ctrl+S)";
			toolTipItem25.LeftIndent = 6;
			toolTipItem25.Text = "Save all work item entries immediately.";
			superToolTip18.Items.Add(toolTipTitleItem24);
			superToolTip18.Items.Add(toolTipItem25);
			this.submitBarButtonItem.SuperTip = superToolTip18;
			this.submitBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.submitBarButtonItem_ItemClick);
			// 
			// deleteBarButtonItem
			// 
			this.deleteBarButtonItem.Caption = "Delete Selected";
			this.deleteBarButtonItem.Id = 6;
			this.deleteBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("deleteBarButtonItem.ImageOptions.Image")));
			this.deleteBarButtonItem.Name = "deleteBarButtonItem";
			this.deleteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteBarButtonItem_ItemClick);
			// 
			// printEntriesBarButtonItem
			// 
			this.printEntriesBarButtonItem.Caption = "Print Entries";
			this.printEntriesBarButtonItem.Id = 8;
			this.printEntriesBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("printEntriesBarButtonItem.ImageOptions.Image")));
			this.printEntriesBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("printEntriesBarButtonItem.ImageOptions.LargeImage")));
			this.printEntriesBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
							| System.Windows.Forms.Keys.P))));
			this.printEntriesBarButtonItem.Name = "printEntriesBarButtonItem";
			toolTipTitleItem26.Text = "Print Entries (Ctrl+Shift+P)";
			toolTipItem27.LeftIndent = 6;
			toolTipItem27.Text = "Creates a print out of the entries listed below.";
			superToolTip19.Items.Add(toolTipTitleItem26);
			superToolTip19.Items.Add(toolTipItem27);
			this.printEntriesBarButtonItem.SuperTip = superToolTip19;
			this.printEntriesBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printEntriesBarButtonItem_ItemClick);
			// 
			// timerBarEditItem
			// 
			this.timerBarEditItem.Caption = "Start Time:";
			this.timerBarEditItem.Edit = this.repositoryItemTimeEdit1;
			this.timerBarEditItem.Id = 16;
			this.timerBarEditItem.Name = "timerBarEditItem";
			// 
			// repositoryItemTimeEdit1
			// 
			this.repositoryItemTimeEdit1.AutoHeight = false;
			this.repositoryItemTimeEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
			// 
			// elapsedTimeBarEditItem
			// 
			this.elapsedTimeBarEditItem.Caption = "Elapsed Time:";
			this.elapsedTimeBarEditItem.Edit = this.repositoryItemTimeEdit2;
			this.elapsedTimeBarEditItem.Id = 17;
			this.elapsedTimeBarEditItem.Name = "elapsedTimeBarEditItem";
			// 
			// repositoryItemTimeEdit2
			// 
			this.repositoryItemTimeEdit2.AutoHeight = false;
			this.repositoryItemTimeEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemTimeEdit2.Name = "repositoryItemTimeEdit2";
			// 
			// newEntryBarButtonItem
			// 
			this.newEntryBarButtonItem.Caption = "New Timed Entry";
			this.newEntryBarButtonItem.Id = 18;
			this.newEntryBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("newEntryBarButtonItem.ImageOptions.Image")));
			this.newEntryBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
			this.newEntryBarButtonItem.Name = "newEntryBarButtonItem";
			this.newEntryBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem28.Text = "New Timed Entry (Ctrl+N)";
			toolTipItem29.LeftIndent = 6;
			toolTipItem29.Text = "Create a new timesheet or cost recovery entry.";
			superToolTip20.Items.Add(toolTipTitleItem28);
			superToolTip20.Items.Add(toolTipItem29);
			this.newEntryBarButtonItem.SuperTip = superToolTip20;
			this.newEntryBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.newEntryBarButtonItem_ItemClick);
			// 
			// openMatterBarButtonItem
			// 
			this.openMatterBarButtonItem.Caption = "Open Matter";
			this.openMatterBarButtonItem.Id = 22;
			this.openMatterBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("openMatterBarButtonItem.ImageOptions.Image")));
			this.openMatterBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("openMatterBarButtonItem.ImageOptions.LargeImage")));
			this.openMatterBarButtonItem.Name = "openMatterBarButtonItem";
			toolTipTitleItem30.Text = "Open Matter (Ctrl+M)";
			toolTipItem31.LeftIndent = 6;
			toolTipItem31.Text = "Opens the matter associated with the focused entry below.";
			superToolTip21.Items.Add(toolTipTitleItem30);
			superToolTip21.Items.Add(toolTipItem31);
			this.openMatterBarButtonItem.SuperTip = superToolTip21;
			this.openMatterBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openMatterBarButtonItem_ItemClick);
			// 
			// completeBarButtonItem
			// 
			this.completeBarButtonItem.Caption = "Finalise Entries";
			this.completeBarButtonItem.Id = 23;
			this.completeBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("completeBarButtonItem.ImageOptions.Image")));
			this.completeBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("completeBarButtonItem.ImageOptions.LargeImage")));
			this.completeBarButtonItem.Name = "completeBarButtonItem";
			this.completeBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem32.Text = "Complete Selected (Ctrl+D)";
			toolTipItem33.LeftIndent = 6;
			toolTipItem33.Text = "Mark the selected entries as Finalised. Marking an entry as finalised indicates" +
    " it is ready for billing. Once finalised, an entry may not be changed.";
			superToolTip22.Items.Add(toolTipTitleItem32);
			superToolTip22.Items.Add(toolTipItem33);
			this.completeBarButtonItem.SuperTip = superToolTip22;
			this.completeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.finaliseBarButtonItem_ItemClick);
			// 
			// contextNewEntryBarButton
			// 
			this.contextNewEntryBarButton.Id = 32;
			this.contextNewEntryBarButton.Name = "contextNewEntryBarButton";
			// 
			// contextOpenMatterBarButton
			// 
			this.contextOpenMatterBarButton.Id = 33;
			this.contextOpenMatterBarButton.Name = "contextOpenMatterBarButton";
			// 
			// tabBarCheckItem
			// 
			this.tabBarCheckItem.Caption = "Timesheet";
			this.tabBarCheckItem.Id = 26;
			this.tabBarCheckItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("tabBarCheckItem.ImageOptions.Image")));
			this.tabBarCheckItem.Name = "tabBarCheckItem";
			this.tabBarCheckItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			// 
			// printFileNoteBarButtonItem
			// 
			this.printFileNoteBarButtonItem.Caption = "Print File Note";
			this.printFileNoteBarButtonItem.Description = "Hidden button";
			this.printFileNoteBarButtonItem.Id = 27;
			this.printFileNoteBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P);
			this.printFileNoteBarButtonItem.Name = "printFileNoteBarButtonItem";
			this.printFileNoteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printFileNoteBarButtonItem_ItemClick);
			// 
			// reloadBarButtonItem
			// 
			this.reloadBarButtonItem.Caption = "Reload Entries";
			this.reloadBarButtonItem.Id = 28;
			this.reloadBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("reloadBarButtonItem.ImageOptions.Image")));
			this.reloadBarButtonItem.Name = "reloadBarButtonItem";
			this.reloadBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem34.Text = "Reload Entries (F5)";
			toolTipItem35.LeftIndent = 6;
			toolTipItem35.Text = "Gets the most up-to-date version of timesheet entries matching the current searc" +
    "h criteria.\r\n\r\nUse this feature to view the latest changes made by others.";
			superToolTip23.Items.Add(toolTipTitleItem34);
			superToolTip23.Items.Add(toolTipItem35);
			this.reloadBarButtonItem.SuperTip = superToolTip23;
			this.reloadBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reloadBarButtonItem_ItemClick);
			// 
			// billingStatusSubMenu
			// 
			this.billingStatusSubMenu.Caption = "Change Billing Status";
			this.billingStatusSubMenu.Id = 29;
			this.billingStatusSubMenu.Name = "billingStatusSubMenu";
			// 
			// entryStatusSubMenu
			// 
			this.entryStatusSubMenu.Caption = "Change Entry Status";
			this.entryStatusSubMenu.Id = 30;
			this.entryStatusSubMenu.Name = "entryStatusSubMenu";
			// 
			// applyRateToSelectedButton
			// 
			this.applyRateToSelectedButton.Caption = "Apply Rate to Selected";
			this.applyRateToSelectedButton.Id = 34;
			this.applyRateToSelectedButton.Name = "applyRateToSelectedButton";
			this.applyRateToSelectedButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.applyRateToSelectedButton_ItemClick);
			// 
			// showAllEntriesBarButton
			// 
			this.showAllEntriesBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.showAllEntriesBarButton.Caption = "Show All Entries";
			this.showAllEntriesBarButton.Id = 37;
			this.showAllEntriesBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("showAllEntriesBarButton.ImageOptions.Image")));
			this.showAllEntriesBarButton.Name = "showAllEntriesBarButton";
			this.showAllEntriesBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			this.showAllEntriesBarButton.SmallWithoutTextWidth = 148;
			this.showAllEntriesBarButton.SmallWithTextWidth = 148;
			this.showAllEntriesBarButton.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.showAllEntriesBarButton_DownChanged);
			// 
			// loadFromFileBarButton
			// 
			this.loadFromFileBarButton.Caption = "Load From Backup";
			this.loadFromFileBarButton.Id = 41;
			this.loadFromFileBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("loadFromFileBarButton.ImageOptions.Image")));
			this.loadFromFileBarButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("loadFromFileBarButton.ImageOptions.LargeImage")));
			this.loadFromFileBarButton.Name = "loadFromFileBarButton";
			this.loadFromFileBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			this.loadFromFileBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.loadFromFileBarButton_ItemClick);
			// 
			// moveSelectedSubMenu
			// 
			this.moveSelectedSubMenu.Caption = "Move Selected";
			this.moveSelectedSubMenu.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
			this.moveSelectedSubMenu.Id = 45;
			this.moveSelectedSubMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.selectMatterEditItem)});
			this.moveSelectedSubMenu.Name = "moveSelectedSubMenu";
			// 
			// selectMatterEditItem
			// 
			this.selectMatterEditItem.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
			this.selectMatterEditItem.Edit = this.matterItemSearchLookUpEdit;
			this.selectMatterEditItem.EditWidth = 130;
			this.selectMatterEditItem.Id = 47;
			this.selectMatterEditItem.Name = "selectMatterEditItem";
			this.selectMatterEditItem.HiddenEditor += new DevExpress.XtraBars.ItemClickEventHandler(this.selectMatterEditItem_HiddenEditor);
			// 
			// matterItemSearchLookUpEdit
			// 
			this.matterItemSearchLookUpEdit.AutoHeight = false;
			this.matterItemSearchLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.matterItemSearchLookUpEdit.DataSource = this.matterBindingSource;
			this.matterItemSearchLookUpEdit.DisplayMember = "DisplayName";
			this.matterItemSearchLookUpEdit.Name = "matterItemSearchLookUpEdit";
			this.matterItemSearchLookUpEdit.NullText = "";
			this.matterItemSearchLookUpEdit.NullValuePrompt = "Select a matter";
			this.matterItemSearchLookUpEdit.NullValuePromptShowForEmptyValue = true;
			this.matterItemSearchLookUpEdit.PopupView = this.repositoryItemSearchLookUpEdit1View;
			this.matterItemSearchLookUpEdit.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.matterItemSearchLookUpEdit_QueryPopUp);
			this.matterItemSearchLookUpEdit.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.matterItemSearchLookUpEdit_Closed);
			// 
			// matterBindingSource
			// 
			this.matterBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter);
			// 
			// repositoryItemSearchLookUpEdit1View
			// 
			this.repositoryItemSearchLookUpEdit1View.ActiveFilterEnabled = false;
			this.repositoryItemSearchLookUpEdit1View.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colMatterNumber1,
            this.colDetails,
            this.colClientName});
			this.repositoryItemSearchLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.repositoryItemSearchLookUpEdit1View.Name = "repositoryItemSearchLookUpEdit1View";
			this.repositoryItemSearchLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.repositoryItemSearchLookUpEdit1View.OptionsView.ShowGroupPanel = false;
			// 
			// colMatterNumber1
			// 
			this.colMatterNumber1.FieldName = "MatterNumber";
			this.colMatterNumber1.Name = "colMatterNumber1";
			this.colMatterNumber1.Visible = true;
			this.colMatterNumber1.VisibleIndex = 0;
			// 
			// colDetails
			// 
			this.colDetails.FieldName = "Details";
			this.colDetails.Name = "colDetails";
			this.colDetails.Visible = true;
			this.colDetails.VisibleIndex = 1;
			// 
			// colClientName
			// 
			this.colClientName.FieldName = "ClientName";
			this.colClientName.Name = "colClientName";
			this.colClientName.Visible = true;
			this.colClientName.VisibleIndex = 2;
			// 
			// workItemRibbonPageCategory
			// 
			this.workItemRibbonPageCategory.Name = "workItemRibbonPageCategory";
			this.workItemRibbonPageCategory.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.workItemRibbonPage,
            this.containerRibbonPage});
			this.workItemRibbonPageCategory.Text = "Timesheet";
			// 
			// workItemRibbonPage
			// 
			this.workItemRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.generalRibbonPageGroup,
            this.entryTaskRibbonPageGroup});
			this.workItemRibbonPage.Name = "workItemRibbonPage";
			this.workItemRibbonPage.Text = "Timesheet";
			// 
			// generalRibbonPageGroup
			// 
			this.generalRibbonPageGroup.ItemLinks.Add(this.submitBarButtonItem);
			this.generalRibbonPageGroup.ItemLinks.Add(this.completeBarButtonItem);
			this.generalRibbonPageGroup.ItemLinks.Add(this.loadFromFileBarButton);
			this.generalRibbonPageGroup.ItemLinks.Add(this.reloadBarButtonItem);
			this.generalRibbonPageGroup.Name = "generalRibbonPageGroup";
			this.generalRibbonPageGroup.ShowCaptionButton = false;
			this.generalRibbonPageGroup.Tag = 0;
			this.generalRibbonPageGroup.Text = "General";
			// 
			// entryTaskRibbonPageGroup
			// 
			this.entryTaskRibbonPageGroup.ItemLinks.Add(this.newEntryBarButtonItem);
			this.entryTaskRibbonPageGroup.ItemLinks.Add(this.printEntriesBarButtonItem);
			this.entryTaskRibbonPageGroup.ItemLinks.Add(this.openMatterBarButtonItem);
			this.entryTaskRibbonPageGroup.Name = "entryTaskRibbonPageGroup";
			this.entryTaskRibbonPageGroup.ShowCaptionButton = false;
			this.entryTaskRibbonPageGroup.Tag = 1;
			this.entryTaskRibbonPageGroup.Text = "Entry Tasks";
			// 
			// containerRibbonPage
			// 
			this.containerRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.tabRibbonPageGroup,
            this.showOnlyRibbonPageGroup});
			this.containerRibbonPage.Name = "containerRibbonPage";
			this.containerRibbonPage.Text = "Container";
			this.containerRibbonPage.Visible = false;
			// 
			// tabRibbonPageGroup
			// 
			this.tabRibbonPageGroup.ItemLinks.Add(this.completeBarButtonItem);
			this.tabRibbonPageGroup.ItemLinks.Add(this.reloadBarButtonItem);
			this.tabRibbonPageGroup.ItemLinks.Add(this.printEntriesBarButtonItem);
			this.tabRibbonPageGroup.Name = "tabRibbonPageGroup";
			this.tabRibbonPageGroup.ShowCaptionButton = false;
			this.tabRibbonPageGroup.Text = "Timesheet";
			// 
			// showOnlyRibbonPageGroup
			// 
			this.showOnlyRibbonPageGroup.ItemLinks.Add(this.showAllEntriesBarButton);
			this.showOnlyRibbonPageGroup.Name = "showOnlyRibbonPageGroup";
			toolTipTitleItem36.Text = "Filter";
			toolTipItem37.LeftIndent = 6;
			toolTipItem37.Text = "When unchecked, billed and written off entries are not shown.";
			superToolTip24.Items.Add(toolTipTitleItem36);
			superToolTip24.Items.Add(toolTipItem37);
			this.showOnlyRibbonPageGroup.SuperTip = superToolTip24;
			this.showOnlyRibbonPageGroup.Text = "Filter";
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
			// billingStatusFilterBarComboBoxEdit
			// 
			this.billingStatusFilterBarComboBoxEdit.AutoHeight = false;
			this.billingStatusFilterBarComboBoxEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.billingStatusFilterBarComboBoxEdit.DataSource = this.billingStatusBindingSource;
			this.billingStatusFilterBarComboBoxEdit.DisplayMember = "DisplayName";
			this.billingStatusFilterBarComboBoxEdit.Name = "billingStatusFilterBarComboBoxEdit";
			this.billingStatusFilterBarComboBoxEdit.NullText = "(Show All Entries)";
			this.billingStatusFilterBarComboBoxEdit.NullValuePrompt = "(Show All Entries)";
			this.billingStatusFilterBarComboBoxEdit.NullValuePromptShowForEmptyValue = true;
			this.billingStatusFilterBarComboBoxEdit.SelectAllItemCaption = "(Show All Entries)";
			this.billingStatusFilterBarComboBoxEdit.ValueMember = "InternalValue";
			// 
			// repositoryItemLookUpEdit1
			// 
			this.repositoryItemLookUpEdit1.AutoHeight = false;
			this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
			// 
			// distributionDropDownButton1
			// 
			this.distributionDropDownButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.distributionDropDownButton1.Location = new System.Drawing.Point(226, 160);
			this.distributionDropDownButton1.MenuManager = this.contextualRibbonControl;
			this.distributionDropDownButton1.Name = "distributionDropDownButton1";
			this.contextualRibbonControl.SetPopupContextMenu(this.distributionDropDownButton1, this.filePopupMenu);
			this.distributionDropDownButton1.Size = new System.Drawing.Size(97, 25);
			this.distributionDropDownButton1.TabIndex = 41;
			this.distributionDropDownButton1.Text = "File";
			this.distributionDropDownButton1.Visible = false;
			// 
			// entryMemoTabControl
			// 
			this.entryMemoTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.entryMemoTabControl.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.entryMemoTabControl.Appearance.Options.UseBackColor = true;
			this.entryMemoTabControl.Location = new System.Drawing.Point(226, 25);
			this.entryMemoTabControl.Name = "entryMemoTabControl";
			this.entryMemoTabControl.SelectedTabPage = this.narrationMemoTabPage;
			this.entryMemoTabControl.Size = new System.Drawing.Size(595, 133);
			this.entryMemoTabControl.TabIndex = 16;
			this.entryMemoTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.narrationMemoTabPage,
            this.fileNoteTabPage});
			// 
			// narrationMemoTabPage
			// 
			this.narrationMemoTabPage.Controls.Add(this.narrationMemoEdit);
			this.narrationMemoTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("narrationMemoTabPage.ImageOptions.Image")));
			this.narrationMemoTabPage.Name = "narrationMemoTabPage";
			this.narrationMemoTabPage.Padding = new System.Windows.Forms.Padding(5);
			this.narrationMemoTabPage.Size = new System.Drawing.Size(589, 102);
			this.narrationMemoTabPage.Text = "Narration";
			// 
			// narrationMemoEdit
			// 
			this.narrationMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "Title", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.narrationMemoEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.narrationMemoEdit.EditValue = "";
			this.narrationMemoEdit.Location = new System.Drawing.Point(5, 5);
			this.narrationMemoEdit.Name = "narrationMemoEdit";
			this.narrationMemoEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
			this.narrationMemoEdit.Properties.Appearance.Options.UseFont = true;
			this.spellChecker.SetShowSpellCheckMenu(this.narrationMemoEdit, true);
			this.narrationMemoEdit.Size = new System.Drawing.Size(579, 92);
			this.spellChecker.SetSpellCheckerOptions(this.narrationMemoEdit, optionsSpelling4);
			this.narrationMemoEdit.TabIndex = 19;
			// 
			// fileNoteTabPage
			// 
			this.fileNoteTabPage.Controls.Add(this.fileNoteMemoEdit);
			this.fileNoteTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("fileNoteTabPage.ImageOptions.Image")));
			this.fileNoteTabPage.Name = "fileNoteTabPage";
			this.fileNoteTabPage.Padding = new System.Windows.Forms.Padding(5);
			this.fileNoteTabPage.Size = new System.Drawing.Size(589, 102);
			this.fileNoteTabPage.Text = "File Note";
			// 
			// fileNoteMemoEdit
			// 
			this.fileNoteMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "Description", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.fileNoteMemoEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fileNoteMemoEdit.EditValue = "";
			this.fileNoteMemoEdit.Location = new System.Drawing.Point(5, 5);
			this.fileNoteMemoEdit.Name = "fileNoteMemoEdit";
			this.fileNoteMemoEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
			this.fileNoteMemoEdit.Properties.Appearance.Options.UseFont = true;
			this.spellChecker.SetShowSpellCheckMenu(this.fileNoteMemoEdit, true);
			this.fileNoteMemoEdit.Size = new System.Drawing.Size(579, 92);
			this.spellChecker.SetSpellCheckerOptions(this.fileNoteMemoEdit, optionsSpelling6);
			this.fileNoteMemoEdit.TabIndex = 18;
			// 
			// taxCodeLookUpEdit
			// 
			this.taxCodeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "TaxCode", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.taxCodeLookUpEdit.Location = new System.Drawing.Point(76, 112);
			this.taxCodeLookUpEdit.Name = "taxCodeLookUpEdit";
			this.taxCodeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.taxCodeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.taxCodeLookUpEdit.Properties.DataSource = this.taxCodeBindingSource;
			this.taxCodeLookUpEdit.Properties.DisplayMember = "DisplayName";
			this.taxCodeLookUpEdit.Properties.NullText = "";
			this.taxCodeLookUpEdit.Properties.ShowFooter = false;
			this.taxCodeLookUpEdit.Properties.ShowHeader = false;
			this.taxCodeLookUpEdit.Properties.ValueMember = "TaxCodeDefinitionID";
			this.taxCodeLookUpEdit.Size = new System.Drawing.Size(108, 20);
			this.taxCodeLookUpEdit.TabIndex = 38;
			// 
			// taxCodeBindingSource
			// 
			this.taxCodeBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.TaxCodeDefinition);
			// 
			// durationTextEdit
			// 
			this.durationTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.workItemEntryBindingSource, "Duration", true));
			this.durationTextEdit.Location = new System.Drawing.Point(76, 60);
			this.durationTextEdit.Name = "durationTextEdit";
			this.spellChecker.SetShowSpellCheckMenu(this.durationTextEdit, true);
			this.durationTextEdit.Size = new System.Drawing.Size(108, 20);
			this.spellChecker.SetSpellCheckerOptions(this.durationTextEdit, optionsSpelling8);
			this.durationTextEdit.TabIndex = 36;
			// 
			// textEdit2
			// 
			this.textEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "TotalAmountIncTax", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.textEdit2.Location = new System.Drawing.Point(76, 164);
			this.textEdit2.Name = "textEdit2";
			this.textEdit2.Properties.DisplayFormat.FormatString = "c4";
			this.textEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.textEdit2.Properties.EditFormat.FormatString = "n4";
			this.textEdit2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.textEdit2.Properties.ReadOnly = true;
			this.spellChecker.SetShowSpellCheckMenu(this.textEdit2, true);
			this.textEdit2.Size = new System.Drawing.Size(108, 20);
			this.spellChecker.SetSpellCheckerOptions(this.textEdit2, optionsSpelling9);
			this.textEdit2.TabIndex = 34;
			// 
			// taxTextEdit1
			// 
			this.taxTextEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "Tax", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, null, "C2"));
			this.taxTextEdit1.Location = new System.Drawing.Point(76, 138);
			this.taxTextEdit1.Name = "taxTextEdit1";
			this.taxTextEdit1.Properties.DisplayFormat.FormatString = "c4";
			this.taxTextEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.taxTextEdit1.Properties.EditFormat.FormatString = "n4";
			this.taxTextEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spellChecker.SetShowSpellCheckMenu(this.taxTextEdit1, true);
			this.taxTextEdit1.Size = new System.Drawing.Size(108, 20);
			this.spellChecker.SetSpellCheckerOptions(this.taxTextEdit1, optionsSpelling10);
			this.taxTextEdit1.TabIndex = 33;
			// 
			// unitsTextEdit
			// 
			this.unitsTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "Units", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.unitsTextEdit.Location = new System.Drawing.Point(76, 86);
			this.unitsTextEdit.Name = "unitsTextEdit";
			this.unitsTextEdit.Properties.DisplayFormat.FormatString = "d";
			this.unitsTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.unitsTextEdit.Properties.EditFormat.FormatString = "d";
			this.unitsTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.unitsTextEdit.Properties.Mask.EditMask = "d";
			this.unitsTextEdit.Properties.Mask.ShowPlaceHolders = false;
			this.unitsTextEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.spellChecker.SetShowSpellCheckMenu(this.unitsTextEdit, true);
			this.unitsTextEdit.Size = new System.Drawing.Size(108, 20);
			this.spellChecker.SetSpellCheckerOptions(this.unitsTextEdit, optionsSpelling11);
			this.unitsTextEdit.TabIndex = 30;
			this.unitsTextEdit.Enter += new System.EventHandler(this.unitsTextEdit_Enter);
			this.unitsTextEdit.Validated += new System.EventHandler(this.unitsTextEdit_Leave);
			// 
			// labelControl3
			// 
			this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl3.Location = new System.Drawing.Point(16, 89);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(28, 13);
			this.labelControl3.TabIndex = 28;
			this.labelControl3.Text = "Units:";
			// 
			// timerButton
			// 
			this.timerButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("timerButton.ImageOptions.Image")));
			this.timerButton.Location = new System.Drawing.Point(16, 25);
			this.timerButton.Name = "timerButton";
			this.timerButton.Size = new System.Drawing.Size(168, 29);
			toolTipTitleItem38.Text = "Start Timer (Ctrl+T)";
			toolTipItem39.LeftIndent = 6;
			toolTipItem39.Text = "Start timing for work associated with this entry.";
			superToolTip25.Items.Add(toolTipTitleItem38);
			superToolTip25.Items.Add(toolTipItem39);
			this.timerButton.SuperTip = superToolTip25;
			this.timerButton.TabIndex = 29;
			this.timerButton.Text = "Start Timer";
			this.timerButton.Click += new System.EventHandler(this.timerButton_Click);
			// 
			// labelControl2
			// 
			this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl2.Location = new System.Drawing.Point(16, 63);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(45, 13);
			this.labelControl2.TabIndex = 28;
			this.labelControl2.Text = "Duration:";
			// 
			// nonTimedDetailsGroupBox
			// 
			this.nonTimedDetailsGroupBox.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.nonTimedDetailsGroupBox.AppearanceCaption.Options.UseFont = true;
			this.nonTimedDetailsGroupBox.AppearanceCaption.Options.UseTextOptions = true;
			this.nonTimedDetailsGroupBox.AppearanceCaption.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.None;
			this.nonTimedDetailsGroupBox.AppearanceCaption.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisWord;
			this.nonTimedDetailsGroupBox.AppearanceCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.nonTimedDetailsGroupBox.ContentImage = ((System.Drawing.Image)(resources.GetObject("nonTimedDetailsGroupBox.ContentImage")));
			this.nonTimedDetailsGroupBox.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
			this.nonTimedDetailsGroupBox.Controls.Add(this.panelControl3);
			this.nonTimedDetailsGroupBox.Controls.Add(this.distributionDropDownButton1);
			this.nonTimedDetailsGroupBox.Controls.Add(this.xtraTabControl1);
			this.nonTimedDetailsGroupBox.Controls.Add(this.taxCodeLookUpEdit1);
			this.nonTimedDetailsGroupBox.Controls.Add(this.taxInclusiveCheckEdit);
			this.nonTimedDetailsGroupBox.Controls.Add(this.txtTotal);
			this.nonTimedDetailsGroupBox.Controls.Add(this.taxTextEdit);
			this.nonTimedDetailsGroupBox.Controls.Add(this.unitPriceTextBox);
			this.nonTimedDetailsGroupBox.Controls.Add(taxCodeLabel);
			this.nonTimedDetailsGroupBox.Controls.Add(taxLabel);
			this.nonTimedDetailsGroupBox.Controls.Add(this.quantityTextBox);
			this.nonTimedDetailsGroupBox.Controls.Add(unitPriceLabel);
			this.nonTimedDetailsGroupBox.Controls.Add(totalLabel);
			this.nonTimedDetailsGroupBox.Controls.Add(quantityLabel);
			this.nonTimedDetailsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nonTimedDetailsGroupBox.Location = new System.Drawing.Point(0, 0);
			this.nonTimedDetailsGroupBox.Name = "nonTimedDetailsGroupBox";
			this.nonTimedDetailsGroupBox.Size = new System.Drawing.Size(826, 190);
			this.nonTimedDetailsGroupBox.TabIndex = 15;
			this.nonTimedDetailsGroupBox.Text = "Itemised Entry Details";
			// 
			// panelControl3
			// 
			this.panelControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl3.Controls.Add(this.simpleButton1);
			this.panelControl3.Controls.Add(this.simpleButton2);
			this.panelControl3.Location = new System.Drawing.Point(327, 160);
			this.panelControl3.Name = "panelControl3";
			this.panelControl3.Size = new System.Drawing.Size(288, 28);
			this.panelControl3.TabIndex = 42;
			// 
			// simpleButton1
			// 
			this.simpleButton1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton1.ImageOptions.Image")));
			this.simpleButton1.Location = new System.Drawing.Point(101, 0);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(97, 25);
			toolTipTitleItem40.Text = "Print File Note (Ctrl+P)";
			toolTipItem41.LeftIndent = 6;
			toolTipItem41.Text = "Create a print out of the file note entered for this entry.";
			superToolTip26.Items.Add(toolTipTitleItem40);
			superToolTip26.Items.Add(toolTipItem41);
			this.simpleButton1.SuperTip = superToolTip26;
			this.simpleButton1.TabIndex = 29;
			this.simpleButton1.Text = "Print...";
			this.simpleButton1.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// simpleButton2
			// 
			this.simpleButton2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton2.ImageOptions.Image")));
			this.simpleButton2.Location = new System.Drawing.Point(0, 0);
			this.simpleButton2.Name = "simpleButton2";
			this.simpleButton2.Size = new System.Drawing.Size(97, 25);
			toolTipTitleItem42.Text = "Print File Note (Ctrl+P)";
			toolTipItem43.LeftIndent = 6;
			toolTipItem43.Text = "Create a print out of the file note entered for this entry.";
			superToolTip27.Items.Add(toolTipTitleItem42);
			superToolTip27.Items.Add(toolTipItem43);
			this.simpleButton2.SuperTip = superToolTip27;
			this.simpleButton2.TabIndex = 28;
			this.simpleButton2.Text = "Quick Print";
			this.simpleButton2.Click += new System.EventHandler(this.quickPrintFileNote_Click);
			// 
			// xtraTabControl1
			// 
			this.xtraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.xtraTabControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.xtraTabControl1.Appearance.Options.UseBackColor = true;
			this.xtraTabControl1.Location = new System.Drawing.Point(226, 25);
			this.xtraTabControl1.Name = "xtraTabControl1";
			this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
			this.xtraTabControl1.Size = new System.Drawing.Size(595, 133);
			this.xtraTabControl1.TabIndex = 31;
			this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Controls.Add(this.narrationMemoEdit1);
			this.xtraTabPage1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("xtraTabPage1.ImageOptions.Image")));
			this.xtraTabPage1.Name = "xtraTabPage1";
			this.xtraTabPage1.Padding = new System.Windows.Forms.Padding(5);
			this.xtraTabPage1.Size = new System.Drawing.Size(589, 102);
			this.xtraTabPage1.Text = "Narration";
			// 
			// narrationMemoEdit1
			// 
			this.narrationMemoEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "Title", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.narrationMemoEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.narrationMemoEdit1.EditValue = "";
			this.narrationMemoEdit1.Location = new System.Drawing.Point(5, 5);
			this.narrationMemoEdit1.Name = "narrationMemoEdit1";
			this.narrationMemoEdit1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
			this.narrationMemoEdit1.Properties.Appearance.Options.UseFont = true;
			this.spellChecker.SetShowSpellCheckMenu(this.narrationMemoEdit1, true);
			this.narrationMemoEdit1.Size = new System.Drawing.Size(579, 92);
			this.spellChecker.SetSpellCheckerOptions(this.narrationMemoEdit1, optionsSpelling12);
			this.narrationMemoEdit1.TabIndex = 19;
			// 
			// xtraTabPage2
			// 
			this.xtraTabPage2.Controls.Add(this.fileNoteMemoEdit1);
			this.xtraTabPage2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("xtraTabPage2.ImageOptions.Image")));
			this.xtraTabPage2.Name = "xtraTabPage2";
			this.xtraTabPage2.Padding = new System.Windows.Forms.Padding(5);
			this.xtraTabPage2.Size = new System.Drawing.Size(589, 102);
			this.xtraTabPage2.Text = "File Note";
			// 
			// fileNoteMemoEdit1
			// 
			this.fileNoteMemoEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "Description", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.fileNoteMemoEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fileNoteMemoEdit1.EditValue = "";
			this.fileNoteMemoEdit1.Location = new System.Drawing.Point(5, 5);
			this.fileNoteMemoEdit1.Name = "fileNoteMemoEdit1";
			this.fileNoteMemoEdit1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
			this.fileNoteMemoEdit1.Properties.Appearance.Options.UseFont = true;
			this.spellChecker.SetShowSpellCheckMenu(this.fileNoteMemoEdit1, true);
			this.fileNoteMemoEdit1.Size = new System.Drawing.Size(579, 92);
			this.spellChecker.SetSpellCheckerOptions(this.fileNoteMemoEdit1, optionsSpelling13);
			this.fileNoteMemoEdit1.TabIndex = 18;
			// 
			// taxCodeLookUpEdit1
			// 
			this.taxCodeLookUpEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "TaxCode", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.taxCodeLookUpEdit1.Location = new System.Drawing.Point(95, 106);
			this.taxCodeLookUpEdit1.Name = "taxCodeLookUpEdit1";
			this.taxCodeLookUpEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.taxCodeLookUpEdit1.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.taxCodeLookUpEdit1.Properties.DataSource = this.taxCodeBindingSource;
			this.taxCodeLookUpEdit1.Properties.DisplayMember = "DisplayName";
			this.taxCodeLookUpEdit1.Properties.NullText = "";
			this.taxCodeLookUpEdit1.Properties.ShowFooter = false;
			this.taxCodeLookUpEdit1.Properties.ShowHeader = false;
			this.taxCodeLookUpEdit1.Properties.ValueMember = "TaxCodeDefinitionID";
			this.taxCodeLookUpEdit1.Size = new System.Drawing.Size(117, 20);
			this.taxCodeLookUpEdit1.TabIndex = 30;
			// 
			// taxInclusiveCheckEdit
			// 
			this.taxInclusiveCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "IsTaxInclusive", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.taxInclusiveCheckEdit.Location = new System.Drawing.Point(93, 81);
			this.taxInclusiveCheckEdit.Name = "taxInclusiveCheckEdit";
			this.taxInclusiveCheckEdit.Properties.Caption = "Tax Inclusive";
			this.taxInclusiveCheckEdit.Size = new System.Drawing.Size(119, 19);
			this.taxInclusiveCheckEdit.TabIndex = 25;
			// 
			// txtTotal
			// 
			this.txtTotal.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "TotalAmountIncTax", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.txtTotal.Location = new System.Drawing.Point(95, 159);
			this.txtTotal.Name = "txtTotal";
			this.txtTotal.Properties.DisplayFormat.FormatString = "c4";
			this.txtTotal.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtTotal.Properties.EditFormat.FormatString = "n4";
			this.txtTotal.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtTotal.Properties.ReadOnly = true;
			this.spellChecker.SetShowSpellCheckMenu(this.txtTotal, true);
			this.txtTotal.Size = new System.Drawing.Size(117, 20);
			this.spellChecker.SetSpellCheckerOptions(this.txtTotal, optionsSpelling14);
			this.txtTotal.TabIndex = 24;
			// 
			// taxTextEdit
			// 
			this.taxTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "Tax", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.taxTextEdit.Location = new System.Drawing.Point(95, 132);
			this.taxTextEdit.Name = "taxTextEdit";
			this.taxTextEdit.Properties.DisplayFormat.FormatString = "c4";
			this.taxTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.taxTextEdit.Properties.EditFormat.FormatString = "n4";
			this.taxTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spellChecker.SetShowSpellCheckMenu(this.taxTextEdit, true);
			this.taxTextEdit.Size = new System.Drawing.Size(117, 20);
			this.spellChecker.SetSpellCheckerOptions(this.taxTextEdit, optionsSpelling15);
			this.taxTextEdit.TabIndex = 24;
			// 
			// unitPriceTextBox
			// 
			this.unitPriceTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "EditRate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.unitPriceTextBox.Location = new System.Drawing.Point(95, 60);
			this.unitPriceTextBox.Name = "unitPriceTextBox";
			this.unitPriceTextBox.Properties.DisplayFormat.FormatString = "c4";
			this.unitPriceTextBox.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.unitPriceTextBox.Properties.EditFormat.FormatString = "n4";
			this.unitPriceTextBox.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spellChecker.SetShowSpellCheckMenu(this.unitPriceTextBox, true);
			this.unitPriceTextBox.Size = new System.Drawing.Size(117, 20);
			this.spellChecker.SetSpellCheckerOptions(this.unitPriceTextBox, optionsSpelling16);
			this.unitPriceTextBox.TabIndex = 24;
			// 
			// quantityTextBox
			// 
			this.quantityTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "Units", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.quantityTextBox.Location = new System.Drawing.Point(95, 34);
			this.quantityTextBox.Name = "quantityTextBox";
			this.quantityTextBox.Properties.DisplayFormat.FormatString = "n";
			this.quantityTextBox.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.quantityTextBox.Properties.EditFormat.FormatString = "n";
			this.quantityTextBox.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.quantityTextBox.Properties.Mask.EditMask = "d";
			this.quantityTextBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.quantityTextBox.Properties.Mask.ShowPlaceHolders = false;
			this.quantityTextBox.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.spellChecker.SetShowSpellCheckMenu(this.quantityTextBox, true);
			this.quantityTextBox.Size = new System.Drawing.Size(117, 20);
			this.spellChecker.SetSpellCheckerOptions(this.quantityTextBox, optionsSpelling17);
			this.quantityTextBox.TabIndex = 24;
			// 
			// unitPriceLabel
			// 
			unitPriceLabel.AutoSize = true;
			unitPriceLabel.Location = new System.Drawing.Point(33, 63);
			unitPriceLabel.Name = "unitPriceLabel";
			unitPriceLabel.Size = new System.Drawing.Size(56, 13);
			unitPriceLabel.TabIndex = 17;
			unitPriceLabel.Text = "Unit Price:";
			// 
			// totalLabel
			// 
			totalLabel.AutoSize = true;
			totalLabel.Location = new System.Drawing.Point(33, 162);
			totalLabel.Name = "lblTotal";
			totalLabel.Size = new System.Drawing.Size(35, 13);
			totalLabel.TabIndex = 15;
			totalLabel.Text = "Total:";
			// 
			// quantityLabel
			// 
			quantityLabel.AutoSize = true;
			quantityLabel.Location = new System.Drawing.Point(33, 37);
			quantityLabel.Name = "quantityLabel";
			quantityLabel.Size = new System.Drawing.Size(53, 13);
			quantityLabel.TabIndex = 14;
			quantityLabel.Text = "Quantity:";
			// 
			// taxLabel
			// 
			taxLabel.AutoSize = true;
			taxLabel.Location = new System.Drawing.Point(33, 135);
			taxLabel.Name = "label1";
			taxLabel.Size = new System.Drawing.Size(29, 13);
			taxLabel.TabIndex = 17;
			taxLabel.Text = "Tax:";
			// 
			// timedTaxLabel
			// 
			timedTaxLabel.AutoSize = true;
			timedTaxLabel.Location = new System.Drawing.Point(13, 141);
			timedTaxLabel.Name = "label2";
			timedTaxLabel.Size = new System.Drawing.Size(29, 13);
			timedTaxLabel.TabIndex = 32;
			timedTaxLabel.Text = "Tax:";
			// 
			// timedTotalLabel
			// 
			timedTotalLabel.AutoSize = true;
			timedTotalLabel.Location = new System.Drawing.Point(13, 167);
			timedTotalLabel.Name = "label3";
			timedTotalLabel.Size = new System.Drawing.Size(35, 13);
			timedTotalLabel.TabIndex = 31;
			timedTotalLabel.Text = "Total:";
			// 
			// taxCodeLabel
			// 
			taxCodeLabel.AutoSize = true;
			taxCodeLabel.Location = new System.Drawing.Point(33, 109);
			taxCodeLabel.Name = "label4";
			taxCodeLabel.Size = new System.Drawing.Size(57, 13);
			taxCodeLabel.TabIndex = 17;
			taxCodeLabel.Text = "Tax Code:";
			// 
			// timedTaxCodeLabel
			// 
			timedTaxCodeLabel.AutoSize = true;
			timedTaxCodeLabel.Location = new System.Drawing.Point(13, 115);
			timedTaxCodeLabel.Name = "label5";
			timedTaxCodeLabel.Size = new System.Drawing.Size(57, 13);
			timedTaxCodeLabel.TabIndex = 37;
			timedTaxCodeLabel.Text = "Tax Code:";
			// 
			// currentFilterLabel
			// 
			this.currentFilterLabel.BackColor = System.Drawing.Color.DimGray;
			this.currentFilterLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.currentFilterLabel.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.currentFilterLabel.ForeColor = System.Drawing.Color.White;
			this.currentFilterLabel.Location = new System.Drawing.Point(0, 0);
			this.currentFilterLabel.Margin = new System.Windows.Forms.Padding(0);
			this.currentFilterLabel.Name = "currentFilterLabel";
			this.currentFilterLabel.Size = new System.Drawing.Size(826, 21);
			this.currentFilterLabel.TabIndex = 24;
			this.currentFilterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// entryListPopupMenu
			// 
			this.entryListPopupMenu.ItemLinks.Add(this.completeBarButtonItem);
			this.entryListPopupMenu.ItemLinks.Add(this.billingStatusSubMenu, true);
			this.entryListPopupMenu.ItemLinks.Add(this.entryStatusSubMenu);
			this.entryListPopupMenu.ItemLinks.Add(this.applyRateToSelectedButton);
			this.entryListPopupMenu.ItemLinks.Add(this.moveSelectedSubMenu);
			this.entryListPopupMenu.ItemLinks.Add(this.deleteBarButtonItem, true);
			this.entryListPopupMenu.Name = "entryListPopupMenu";
			this.entryListPopupMenu.Ribbon = this.contextualRibbonControl;
			// 
			// workItemDetailsPanel
			// 
			this.workItemDetailsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.workItemDetailsPanel.Controls.Add(this.timedDetailsGroupBox);
			this.workItemDetailsPanel.Controls.Add(this.nonTimedDetailsGroupBox);
			this.workItemDetailsPanel.Controls.Add(this.leaveDetailsGroupBox);
			this.workItemDetailsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.workItemDetailsPanel.Location = new System.Drawing.Point(0, 254);
			this.workItemDetailsPanel.MinimumSize = new System.Drawing.Size(0, 190);
			this.workItemDetailsPanel.Name = "workItemDetailsPanel";
			this.workItemDetailsPanel.Size = new System.Drawing.Size(826, 190);
			this.workItemDetailsPanel.TabIndex = 29;
			// 
			// leaveDetailsGroupBox
			// 
			this.leaveDetailsGroupBox.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.leaveDetailsGroupBox.AppearanceCaption.Options.UseFont = true;
			this.leaveDetailsGroupBox.ContentImage = ((System.Drawing.Image)(resources.GetObject("leaveDetailsGroupBox.ContentImage")));
			this.leaveDetailsGroupBox.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
			this.leaveDetailsGroupBox.Controls.Add(this.xtraTabControl2);
			this.leaveDetailsGroupBox.Controls.Add(this.duration1TextEdit);
			this.leaveDetailsGroupBox.Controls.Add(this.daysTextEdit);
			this.leaveDetailsGroupBox.Controls.Add(this.labelControl5);
			this.leaveDetailsGroupBox.Controls.Add(this.units1TextEdit);
			this.leaveDetailsGroupBox.Controls.Add(this.labelControl1);
			this.leaveDetailsGroupBox.Controls.Add(this.labelControl4);
			this.leaveDetailsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.leaveDetailsGroupBox.Location = new System.Drawing.Point(0, 0);
			this.leaveDetailsGroupBox.Name = "leaveDetailsGroupBox";
			this.leaveDetailsGroupBox.Size = new System.Drawing.Size(826, 190);
			this.leaveDetailsGroupBox.TabIndex = 16;
			this.leaveDetailsGroupBox.Text = "Leave";
			// 
			// xtraTabControl2
			// 
			this.xtraTabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.xtraTabControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.xtraTabControl2.Appearance.Options.UseBackColor = true;
			this.xtraTabControl2.Location = new System.Drawing.Point(226, 25);
			this.xtraTabControl2.Name = "xtraTabControl2";
			this.xtraTabControl2.SelectedTabPage = this.xtraTabPage3;
			this.xtraTabControl2.Size = new System.Drawing.Size(595, 160);
			this.xtraTabControl2.TabIndex = 37;
			this.xtraTabControl2.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage3});
			// 
			// xtraTabPage3
			// 
			this.xtraTabPage3.Controls.Add(this.memoEdit1);
			this.xtraTabPage3.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("xtraTabPage3.ImageOptions.Image")));
			this.xtraTabPage3.Name = "xtraTabPage3";
			this.xtraTabPage3.Padding = new System.Windows.Forms.Padding(5);
			this.xtraTabPage3.Size = new System.Drawing.Size(589, 129);
			this.xtraTabPage3.Text = "Narration";
			// 
			// memoEdit1
			// 
			this.memoEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "Title", true));
			this.memoEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.memoEdit1.EditValue = "";
			this.memoEdit1.Location = new System.Drawing.Point(5, 5);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
			this.memoEdit1.Properties.Appearance.Options.UseFont = true;
			this.spellChecker.SetShowSpellCheckMenu(this.memoEdit1, true);
			this.memoEdit1.Size = new System.Drawing.Size(579, 119);
			this.spellChecker.SetSpellCheckerOptions(this.memoEdit1, optionsSpelling18);
			this.memoEdit1.TabIndex = 0;
			// 
			// duration1TextEdit
			// 
			this.duration1TextEdit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.workItemEntryBindingSource, "Duration", true));
			this.duration1TextEdit.Location = new System.Drawing.Point(76, 115);
			this.duration1TextEdit.Name = "duration1TextEdit";
			this.duration1TextEdit.Properties.ReadOnly = true;
			this.spellChecker.SetShowSpellCheckMenu(this.duration1TextEdit, true);
			this.duration1TextEdit.Size = new System.Drawing.Size(108, 20);
			this.spellChecker.SetSpellCheckerOptions(this.duration1TextEdit, optionsSpelling19);
			this.duration1TextEdit.TabIndex = 2;
			// 
			// daysTextEdit
			// 
			this.daysTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "Duration", true));
			this.daysTextEdit.Location = new System.Drawing.Point(76, 63);
			this.daysTextEdit.Name = "daysTextEdit";
			this.daysTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.daysTextEdit.Properties.EditFormat.FormatString = "n2";
			this.daysTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spellChecker.SetShowSpellCheckMenu(this.daysTextEdit, true);
			this.daysTextEdit.Size = new System.Drawing.Size(108, 20);
			this.spellChecker.SetSpellCheckerOptions(this.daysTextEdit, optionsSpelling20);
			this.daysTextEdit.TabIndex = 0;
			this.daysTextEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.daysTextEdit_ParseEditValue);
			this.daysTextEdit.FormatEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.daysTextEdit_FormatEditValue);
			// 
			// labelControl5
			// 
			this.labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl5.Location = new System.Drawing.Point(16, 66);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(28, 13);
			this.labelControl5.TabIndex = 38;
			this.labelControl5.Text = "Days:";
			// 
			// units1TextEdit
			// 
			this.units1TextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.workItemEntryBindingSource, "Units", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.units1TextEdit.Location = new System.Drawing.Point(76, 89);
			this.units1TextEdit.Name = "units1TextEdit";
			this.units1TextEdit.Properties.DisplayFormat.FormatString = "d";
			this.units1TextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.units1TextEdit.Properties.EditFormat.FormatString = "d";
			this.units1TextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.units1TextEdit.Properties.Mask.EditMask = "d";
			this.units1TextEdit.Properties.Mask.ShowPlaceHolders = false;
			this.units1TextEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.spellChecker.SetShowSpellCheckMenu(this.units1TextEdit, true);
			this.units1TextEdit.Size = new System.Drawing.Size(108, 20);
			this.spellChecker.SetSpellCheckerOptions(this.units1TextEdit, optionsSpelling21);
			this.units1TextEdit.TabIndex = 1;
			// 
			// labelControl1
			// 
			this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl1.Location = new System.Drawing.Point(16, 92);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(28, 13);
			this.labelControl1.TabIndex = 38;
			this.labelControl1.Text = "Units:";
			// 
			// labelControl4
			// 
			this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl4.Location = new System.Drawing.Point(16, 118);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(45, 13);
			this.labelControl4.TabIndex = 39;
			this.labelControl4.Text = "Duration:";
			// 
			// spellChecker
			// 
			this.spellChecker.CheckAsYouTypeOptions.CheckControlsInParentContainer = true;
			this.spellChecker.Culture = new System.Globalization.CultureInfo("en-AU");
			this.spellChecker.ParentContainer = this.workItemDetailsPanel;
			this.spellChecker.SpellCheckMode = DevExpress.XtraSpellChecker.SpellCheckMode.AsYouType;
			// 
			// splitterControl1
			// 
			this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitterControl1.Location = new System.Drawing.Point(0, 249);
			this.splitterControl1.Name = "splitterControl1";
			this.splitterControl1.Size = new System.Drawing.Size(826, 5);
			this.splitterControl1.TabIndex = 30;
			this.splitterControl1.TabStop = false;
			// 
			// itemBindingSource
			// 
			this.itemBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry);
			// 
			// dataGridViewPanel
			// 
			this.dataGridViewPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.dataGridViewPanel.Controls.Add(this.selectionPanelControl);
			this.dataGridViewPanel.Controls.Add(this.entryListDataGridControl);
			this.dataGridViewPanel.Controls.Add(this.splitterControl1);
			this.dataGridViewPanel.Controls.Add(this.workItemDetailsPanel);
			this.dataGridViewPanel.Controls.Add(this.currentFilterLabel);
			this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewPanel.Location = new System.Drawing.Point(0, 141);
			this.dataGridViewPanel.Margin = new System.Windows.Forms.Padding(0);
			this.dataGridViewPanel.Name = "dataGridViewPanel";
			this.dataGridViewPanel.Size = new System.Drawing.Size(826, 444);
			this.dataGridViewPanel.TabIndex = 1;
			this.dataGridViewPanel.UseDisabledStatePainter = false;
			// 
			// selectionPanelControl
			// 
			this.selectionPanelControl.Controls.Add(this.selectButton);
			this.selectionPanelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.selectionPanelControl.Location = new System.Drawing.Point(0, 215);
			this.selectionPanelControl.Name = "selectionPanelControl";
			this.selectionPanelControl.Size = new System.Drawing.Size(826, 34);
			this.selectionPanelControl.TabIndex = 31;
			this.selectionPanelControl.Visible = false;
			// 
			// selectButton
			// 
			this.selectButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectButton.ImageOptions.Image")));
			this.selectButton.Location = new System.Drawing.Point(5, 5);
			this.selectButton.Name = "selectButton";
			this.selectButton.Size = new System.Drawing.Size(75, 23);
			this.selectButton.TabIndex = 1;
			this.selectButton.Text = "Select";
			this.selectButton.Click += new System.EventHandler(this.selectButton_Click);
			// 
			// autoSaveTimer
			// 
			this.autoSaveTimer.Interval = 30000;
			this.autoSaveTimer.Tick += new System.EventHandler(this.autoSaveTimer_Tick);
			// 
			// WorkItemEntryListView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.dataGridViewPanel);
			this.Controls.Add(this.contextualRibbonControl);
			this.Name = "WorkItemEntryListView";
			this.Size = new System.Drawing.Size(826, 585);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rateDefinitionComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.currencyTextEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemEntryBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.entryListDataGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.entryListDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timerItemButtonEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.entryDateEdit.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.entryDateEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.matterTextEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.narrationPopupContainerEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.narrationPopupContainer)).EndInit();
			this.narrationPopupContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.taskTypeListBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.taskTypeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.itemTypeLookUpEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemTypeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.durationEditRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.employeeGridLookUpEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStatusLookUpEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemStatusLookUpEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemStatusBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.taskTypeLookUpEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.billingRateDefinitionComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.utbmsRepositoryItemComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemTagLookUpEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.formattedWorkItemTagBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.taskTitleMemoEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.taskTitleTextEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timerStopButtonEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.taskTypeComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.itemisedButtonEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStageComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stageTreeLookUpEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.entryListSelectorGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStageBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rateTypeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timedDetailsGroupBox)).EndInit();
			this.timedDetailsGroupBox.ResumeLayout(false);
			this.timedDetailsGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.filePopupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.matterItemSearchLookUpEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.matterBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSearchLookUpEdit1View)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStatusFilterBarComboBoxEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.entryMemoTabControl)).EndInit();
			this.entryMemoTabControl.ResumeLayout(false);
			this.narrationMemoTabPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.narrationMemoEdit.Properties)).EndInit();
			this.fileNoteTabPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fileNoteMemoEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.taxCodeLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.taxCodeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.durationTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.taxTextEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.unitsTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nonTimedDetailsGroupBox)).EndInit();
			this.nonTimedDetailsGroupBox.ResumeLayout(false);
			this.nonTimedDetailsGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
			this.panelControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
			this.xtraTabControl1.ResumeLayout(false);
			this.xtraTabPage1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.narrationMemoEdit1.Properties)).EndInit();
			this.xtraTabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fileNoteMemoEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.taxCodeLookUpEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.taxInclusiveCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTotal.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.taxTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.unitPriceTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.quantityTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.entryListPopupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.workItemDetailsPanel)).EndInit();
			this.workItemDetailsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.leaveDetailsGroupBox)).EndInit();
			this.leaveDetailsGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).EndInit();
			this.xtraTabControl2.ResumeLayout(false);
			this.xtraTabPage3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.duration1TextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.daysTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.units1TextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewPanel)).EndInit();
			this.dataGridViewPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.selectionPanelControl)).EndInit();
			this.selectionPanelControl.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Control declarations
		private DevExpress.XtraBars.Ribbon.RibbonControl contextualRibbonControl;
		private DevExpress.XtraBars.PopupMenu filePopupMenu;
		private DevExpress.XtraBars.Ribbon.RibbonPageCategory workItemRibbonPageCategory;
		private DevExpress.XtraBars.Ribbon.RibbonPage workItemRibbonPage;

		private DevExpress.XtraBars.BarButtonItem submitBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem deleteBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem printEntriesBarButtonItem;
		private DevExpress.XtraBars.BarEditItem timerBarEditItem;
		private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
		private DevExpress.XtraBars.BarEditItem elapsedTimeBarEditItem;
		private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit2;
		private DevExpress.XtraBars.BarButtonItem newEntryBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem openMatterBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem completeBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem contextNewEntryBarButton;
		private DevExpress.XtraBars.BarButtonItem contextOpenMatterBarButton;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup generalRibbonPageGroup;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup entryTaskRibbonPageGroup;

		private System.Windows.Forms.BindingSource workItemEntryBindingSource;
		private DevExpress.XtraGrid.GridControl entryListDataGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView entryListDataGridView;
		private DevExpress.XtraGrid.Columns.GridColumn colTimerButton;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit timerItemButtonEdit;
		private DevExpress.XtraGrid.Columns.GridColumn colStartDate;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit entryDateEdit;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterNumber;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit matterTextEdit;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterDetails;
		private DevExpress.XtraGrid.Columns.GridColumn colTitle;
		private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit narrationPopupContainerEdit;
		private DevExpress.XtraEditors.PopupContainerControl narrationPopupContainer;
		private DevExpress.XtraEditors.ListBoxControl taskTypeListBox;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.LabelControl taskDescriptionLabel;
		private DevExpress.XtraGrid.Columns.GridColumn colRate;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rateDefinitionComboBox;
		private DevExpress.XtraGrid.Columns.GridColumn colBillingStage;
		private DevExpress.XtraGrid.Columns.GridColumn colWorkItemTypeID;
		private DevExpress.XtraGrid.Columns.GridColumn colUnits;
		private DevExpress.XtraGrid.Columns.GridColumn colDuration;
		private DevExpress.XtraScheduler.UI.RepositoryItemDuration durationEditRepositoryItem;
		private DevExpress.XtraGrid.Columns.GridColumn colEmployeeID;
		private DevExpress.XtraGrid.Columns.GridColumn colTotalAmount;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit currencyTextEdit;
		private DevExpress.XtraGrid.Columns.GridColumn colEntryID;
		private DevExpress.XtraGrid.Columns.GridColumn colBillingStatus;
		private DevExpress.XtraGrid.Columns.GridColumn colWorkItemStatus;
		private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
		private DevExpress.XtraGrid.Columns.GridColumn colTaskTypeID;
		private DevExpress.XtraGrid.Columns.GridColumn colTotalAmountIncTax;
		private DevExpress.XtraGrid.Columns.GridColumn colTax;
		private DevExpress.XtraGrid.Columns.GridColumn colAdjustedTotal;
		private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
		private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
		private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
		private DevExpress.XtraGrid.Columns.GridColumn colStatusUpdatedBy;
		private DevExpress.XtraGrid.Columns.GridColumn colStatusUpdatedOn;
		private DevExpress.XtraGrid.Columns.GridColumn colBillAsItemised;
		private DevExpress.XtraGrid.Columns.GridColumn colAdjustedUnits;
		private DevExpress.XtraGrid.Columns.GridColumn colAdjustedRate;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox billingRateDefinitionComboBox;
		private DevExpress.XtraGrid.Columns.GridColumn colOriginalTotalAmount;
		private DevExpress.XtraGrid.Columns.GridColumn colUTBMSActivityCode;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox utbmsRepositoryItemComboBox;
		private DevExpress.XtraGrid.Columns.GridColumn colWorkItemTag;
		private DevExpress.XtraGrid.Columns.GridColumn colEmployeeDepartment;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit taskTitleMemoEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit taskTitleTextEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit employeeLookUpEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit timerStopButtonEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox taskTypeComboBox;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit itemisedButtonEdit;
		private System.Windows.Forms.BindingSource taskTypeBindingSource;
		private DevExpress.XtraGrid.Views.Grid.GridView repositoryItemGridLookUpEdit1View;
		private DevExpress.XtraGrid.Columns.GridColumn colShortName;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox billingStageComboBox;
		private DevExpress.XtraEditors.Repository.RepositoryItemTreeListLookUpEdit stageTreeLookUpEdit;

		#endregion

		private DevExpress.XtraBars.BarButtonItem reloadBarButtonItem;
		private DevExpress.XtraBars.BarSubItem billingStatusSubMenu;
		private DevExpress.XtraBars.BarSubItem entryStatusSubMenu;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit taskTypeLookUpEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit billingStatusLookUpEdit;
		private System.Windows.Forms.BindingSource billingStatusBindingSource;
		private System.Windows.Forms.BindingSource workItemTypeBindingSource;
		private System.Windows.Forms.BindingSource billingStageBindingSource;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit itemTypeLookUpEdit;
		private DevExpress.XtraBars.BarButtonItem applyRateToSelectedButton;
		private System.Windows.Forms.Label currentFilterLabel;
		private DevExpress.XtraBars.BarButtonItem showAllEntriesBarButton;
		private System.Windows.Forms.BindingSource rateTypeBindingSource;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit workItemStatusLookUpEdit;
		private System.Windows.Forms.BindingSource workItemStatusBindingSource;
		private DevExpress.XtraBars.PopupMenu entryListPopupMenu;
		private DevExpress.XtraGrid.Views.Grid.GridView entryListSelectorGridView;
		private DevExpress.XtraGrid.Columns.GridColumn entryDateGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn matterTitleGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn narrationGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn stageGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn typeGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn unitsGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn durationGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn rateGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn totalGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn billedByGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn entryIDGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn billingStatusGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn statusGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn lastUpdatedByGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn taskTypeGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn totalIncTaxGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn taxGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn billingAmountGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn lastUpdatedOnGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn createdByGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn createdOnGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn statusUpdatedByGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn statusUpdatedOnGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn billAsItemisedGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn billingUnitsGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn billingRateGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn originalTotalGridColumn;
		private DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit employeeGridLookUpEdit;
		private DevExpress.XtraBars.Ribbon.RibbonPage containerRibbonPage;
		private DevExpress.XtraBars.BarCheckItem tabBarCheckItem;
		private System.Windows.Forms.BindingSource employeeBindingSource;
		private DevExpress.XtraBars.BarButtonItem printFileNoteBarButtonItem;
		private DevExpress.XtraEditors.PanelControl workItemDetailsPanel;
		private DevExpress.XtraEditors.PanelControl dataGridViewPanel;
		private DevExpress.XtraEditors.GroupControl leaveDetailsGroupBox;
		private DevExpress.XtraEditors.TextEdit duration1TextEdit;
		private DevExpress.XtraEditors.TextEdit daysTextEdit;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.TextEdit units1TextEdit;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.GroupControl timedDetailsGroupBox;
		private DevExpress.XtraEditors.GroupControl nonTimedDetailsGroupBox;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.SimpleButton timerButton;
		private DevExpress.XtraEditors.TextEdit unitsTextEdit;
		private DevExpress.XtraEditors.TextEdit durationTextEdit;
		private DevExpress.XtraEditors.TextEdit textEdit2;
		private DevExpress.XtraEditors.TextEdit taxTextEdit1;
		private DevExpress.XtraEditors.TextEdit txtTotal;
		private DevExpress.XtraEditors.TextEdit taxTextEdit;
		private DevExpress.XtraEditors.TextEdit unitPriceTextBox;
		private DevExpress.XtraEditors.TextEdit quantityTextBox;
		private DevExpress.XtraEditors.CheckEdit taxInclusiveCheckEdit;
		private DevExpress.XtraBars.BarEditItem selectMatterEditItem;
		private DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit matterItemSearchLookUpEdit;
		private DevExpress.XtraBars.BarSubItem moveSelectedSubMenu;
		private DevExpress.XtraGrid.Views.Grid.GridView repositoryItemSearchLookUpEdit1View;
		private System.Windows.Forms.BindingSource matterBindingSource;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterNumber1;
		private DevExpress.XtraGrid.Columns.GridColumn colDetails;
		private DevExpress.XtraGrid.Columns.GridColumn colClientName;
		private DevExpress.XtraBars.BarButtonItem loadFromFileBarButton;
		private DevExpress.XtraSpellChecker.SpellChecker spellChecker;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
		private DevExpress.Utils.ToolTipController warningToolTipController;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit billingStatusFilterBarComboBoxEdit;
		private DevExpress.XtraEditors.LookUpEdit taxCodeLookUpEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
		private DevExpress.XtraEditors.LookUpEdit taxCodeLookUpEdit1;
		private System.Windows.Forms.BindingSource taxCodeBindingSource;
		private DevExpress.XtraEditors.SplitterControl splitterControl1;
		private DevExpress.XtraEditors.DropDownButton distributionDropDownButton;
		private DevExpress.XtraEditors.DropDownButton distributionDropDownButton1;
		private System.Windows.Forms.BindingSource itemBindingSource;
		private DevExpress.XtraEditors.PanelControl selectionPanelControl;
		private DevExpress.XtraEditors.SimpleButton selectButton;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraEditors.SimpleButton quickPrintFileNoteButton;
		private DevExpress.XtraEditors.SimpleButton printFileNoteButton;
		private DevExpress.XtraEditors.PanelControl panelControl3;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private DevExpress.XtraTab.XtraTabControl entryMemoTabControl;
		private DevExpress.XtraTab.XtraTabPage narrationMemoTabPage;
		private DevExpress.XtraTab.XtraTabPage fileNoteTabPage;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup tabRibbonPageGroup;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup showOnlyRibbonPageGroup;
		private DevExpress.XtraEditors.MemoEdit narrationMemoEdit;
		private DevExpress.XtraEditors.MemoEdit fileNoteMemoEdit;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private DevExpress.XtraEditors.MemoEdit narrationMemoEdit1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		private DevExpress.XtraEditors.MemoEdit fileNoteMemoEdit1;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit workItemTagLookUpEdit;
		private System.Windows.Forms.BindingSource formattedWorkItemTagBindingSource;

		#region Custom controls

		private System.Windows.Forms.Timer autoSaveTimer;
		#endregion Custom controls

	}
}
