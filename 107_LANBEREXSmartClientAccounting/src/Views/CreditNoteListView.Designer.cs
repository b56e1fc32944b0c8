namespace LANBEREX.SmartClient.Accounting.Views
{
	partial class CreditNoteListView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreditNoteListView));
			DevExpress.XtraEditors.Controls.LookUpColumnInfo lookUpColumnInfo1 = new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default);
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
			this.creditNoteListGridControl = new DevExpress.XtraGrid.GridControl();
			this.creditNoteDataGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colCreditNoteID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colInvoiceID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAmount = new DevExpress.XtraGrid.Columns.GridColumn();
			this.invoiceStatusLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.tabBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
			this.tabPageCategory = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
			this.tabRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.creditNoteTaskRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.printListingBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.viewInvoiceBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.printCreditNoteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.issueInvoiceBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.issueDisbursementOnlyInvoiceBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.issueBlankInvoiceBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.printInvoiceBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.ledes1998bExportBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.ledes1998biExportBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.editInvoiceBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.adjustInvoiceBarItem = new DevExpress.XtraBars.BarButtonItem();
			this.editInvoiceBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.markAsBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.sentDateBarEdit = new DevExpress.XtraBars.BarEditItem();
			this.sentDateRepositoryItem = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
			this.notSentBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.approvedBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
			this.debtorPlanSubMenu = new DevExpress.XtraBars.BarSubItem();
			this.debtorPlanBarEditItem = new DevExpress.XtraBars.BarEditItem();
			this.debtorPlanLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.sendNoticeAfterBarEditItem = new DevExpress.XtraBars.BarEditItem();
			this.sendNoticeAfterRepositoryItem = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
			this.resendBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.createInstalmentPlanBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.viewInstalmentPlanBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.noteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.finaliseInvoiceBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.splitInvoiceBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.consolidateBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.payInvoiceBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.issueCreditBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.applyCreditsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.cancelInvoiceBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.writeOffBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.openMatterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.payFromTrustBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
			this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
			this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
			this.barEditItem2 = new DevExpress.XtraBars.BarEditItem();
			this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
			this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
			this.barEditItem3 = new DevExpress.XtraBars.BarEditItem();
			this.matterSearchLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit();
			this.matterSearchLookUpEditView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colMatterNumber2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colClientName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDetails = new DevExpress.XtraGrid.Columns.GridColumn();
			this.barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem9 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem10 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem11 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem12 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem13 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem14 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem15 = new DevExpress.XtraBars.BarButtonItem();
			this.listingViewBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.mergeSelectedPopupItem = new DevExpress.XtraBars.BarSubItem();
			this.mergeUnderMatterSearchLookUpEdit = new DevExpress.XtraBars.BarEditItem();
			this.addLabelBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.planSelectionBarSubItem = new DevExpress.XtraBars.BarSubItem();
			this.consolidateUnderBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.object_fcfbddd2_fd2c_43de_a4bc_cbf8b1da6879 = new DevExpress.XtraBars.BarButtonItem();
			this.object_57efcee2_3262_4e26_80ce_b015b5feac4d = new DevExpress.XtraBars.BarButtonItem();
			this.object_1e6bac70_8327_473e_b117_4e8c86984ca2 = new DevExpress.XtraBars.BarButtonItem();
			this.object_94d96c44_494c_4b7f_858f_69f8fb0f36f1 = new DevExpress.XtraBars.BarButtonItem();
			this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
			this.barButtonItem16 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem17 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem18 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem19 = new DevExpress.XtraBars.BarButtonItem();
			this.barEditItem4 = new DevExpress.XtraBars.BarEditItem();
			this.barButtonItem20 = new DevExpress.XtraBars.BarButtonItem();
			this.barCheckItem2 = new DevExpress.XtraBars.BarCheckItem();
			this.barButtonItem21 = new DevExpress.XtraBars.BarButtonItem();
			this.barSubItem3 = new DevExpress.XtraBars.BarSubItem();
			this.barButtonItem22 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem23 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem24 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem25 = new DevExpress.XtraBars.BarButtonItem();
			this.selectorButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.debtorPlanGridLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.debtorStageName = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.selectorGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colSelector = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colInvoiceDate1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colInvoiceNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTotalAmount1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colBalance1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colClientFullName1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMatterNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMatterDetails1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.labelIdLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.carePartnerLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).BeginInit();
			this.dataGridViewPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).BeginInit();
			this.entityListPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
			this.xtraTabControl1.SuspendLayout();
			this.searchTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.creditNoteListGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.creditNoteDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.invoiceStatusLookUpEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sentDateRepositoryItem.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sentDateRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.debtorPlanLookUpEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sendNoticeAfterRepositoryItem.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sendNoticeAfterRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEditView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selectorButtonEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.debtorPlanGridLookUpEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.debtorStageName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selectorGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.labelIdLookUpEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.carePartnerLookUpEdit)).BeginInit();
			this.SuspendLayout();
			// 
			// itemBindingSource
			// 
			this.itemBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.CreditNote);
			// 
			// dataGridViewPanel
			// 
			this.dataGridViewPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			this.dataGridViewPanel.Controls.Add(this.creditNoteListGridControl);
			this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewPanel.Size = new System.Drawing.Size(1109, 345);
			// 
			// contextualRibbonControl
			// 
			this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
			this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.tabBarCheckItem,
            this.printInvoiceBarButtonItem,
            this.cancelInvoiceBarButtonItem,
            this.issueDisbursementOnlyInvoiceBarButton,
            this.editInvoiceBarButtonItem,
            this.applyCreditsBarButtonItem,
            this.payFromTrustBarButtonItem,
            this.openMatterBarButtonItem,
            this.payInvoiceBarButtonItem,
            this.finaliseInvoiceBarButtonItem,
            this.writeOffBarButton,
            this.issueCreditBarButtonItem,
            this.viewInvoiceBarButtonItem,
            this.printListingBarButton,
            this.markAsBarButton,
            this.editInvoiceBarButton,
            this.sentDateBarEdit,
            this.notSentBarButton,
            this.approvedBarCheckItem,
            this.createInstalmentPlanBarButtonItem,
            this.viewInstalmentPlanBarButtonItem,
            this.noteBarButtonItem,
            this.listingViewBarButton,
            this.debtorPlanSubMenu,
            this.resendBarButtonItem,
            this.planSelectionBarSubItem,
            this.debtorPlanBarEditItem,
            this.sendNoticeAfterBarEditItem,
            this.consolidateBarButton,
            this.consolidateUnderBarButtonItem,
            this.mergeUnderMatterSearchLookUpEdit,
            this.mergeSelectedPopupItem,
            this.splitInvoiceBarButton,
            this.adjustInvoiceBarItem,
            this.ledes1998bExportBarButton,
            this.ledes1998biExportBarButton,
            this.issueBlankInvoiceBarButton,
            this.issueInvoiceBarButton,
            this.addLabelBarButtonItem,
            this.printCreditNoteBarButtonItem});
			this.contextualRibbonControl.MaxItemId = 90;
			this.contextualRibbonControl.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            this.tabPageCategory});
			this.contextualRibbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.sentDateRepositoryItem,
            this.debtorPlanLookUpEdit,
            this.sendNoticeAfterRepositoryItem,
            this.matterSearchLookUpEdit});
			this.contextualRibbonControl.SearchEditItem.AccessibleName = "Search Item";
			this.contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
			this.contextualRibbonControl.SearchEditItem.Id = -5000;
			this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
			this.contextualRibbonControl.Size = new System.Drawing.Size(1111, 100);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(3, 479);
			this.buttonPanel.Size = new System.Drawing.Size(1111, 26);
			// 
			// entityListPanel
			// 
			this.entityListPanel.Location = new System.Drawing.Point(3, 126);
			this.entityListPanel.Size = new System.Drawing.Size(1111, 353);
			// 
			// xtraTabControl1
			// 
			this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
			this.xtraTabControl1.Size = new System.Drawing.Size(1111, 347);
			// 
			// searchTabPage
			// 
			this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
			this.searchTabPage.Size = new System.Drawing.Size(1109, 345);
			this.searchTabPage.Text = "Search Result (0)";
			// 
			// selectedTabPage
			// 
			this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
			this.selectedTabPage.Size = new System.Drawing.Size(719, 284);
			// 
			// creditNoteListGridControl
			// 
			this.creditNoteListGridControl.DataSource = this.itemBindingSource;
			this.creditNoteListGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.creditNoteListGridControl.Location = new System.Drawing.Point(0, 0);
			this.creditNoteListGridControl.MainView = this.creditNoteDataGridView;
			this.creditNoteListGridControl.Name = "creditNoteListGridControl";
			this.creditNoteListGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.invoiceStatusLookUpEdit,
            this.selectorButtonEdit,
            this.debtorPlanGridLookUpEdit,
            this.debtorStageName,
            this.labelIdLookUpEdit,
            this.carePartnerLookUpEdit});
			this.creditNoteListGridControl.Size = new System.Drawing.Size(1109, 345);
			this.creditNoteListGridControl.TabIndex = 3;
			this.creditNoteListGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.creditNoteDataGridView,
            this.selectorGridView});
			// 
			// creditNoteDataGridView
			// 
			this.creditNoteDataGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
			this.creditNoteDataGridView.Appearance.EvenRow.Options.UseBackColor = true;
			this.creditNoteDataGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCreditNoteID,
            this.colInvoiceID,
            this.colCreatedOn,
            this.colCreatedBy,
            this.colLastUpdatedOn,
            this.colLastUpdatedBy,
            this.colDescription,
            this.colAmount});
			this.creditNoteDataGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.creditNoteDataGridView.GridControl = this.creditNoteListGridControl;
			this.creditNoteDataGridView.Name = "creditNoteDataGridView";
			this.creditNoteDataGridView.OptionsDetail.EnableMasterViewMode = false;
			this.creditNoteDataGridView.OptionsSelection.MultiSelect = true;
			this.creditNoteDataGridView.OptionsView.EnableAppearanceEvenRow = true;
			this.creditNoteDataGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			this.creditNoteDataGridView.OptionsView.ShowFooter = true;
			this.creditNoteDataGridView.OptionsView.ShowGroupPanel = false;
			this.creditNoteDataGridView.DoubleClick += new System.EventHandler(this.creditNoteDataGridView_DoubleClick);
			// 
			// colCreditNoteID
			// 
			this.colCreditNoteID.FieldName = "CreditNoteID";
			this.colCreditNoteID.Name = "colCreditNoteID";
			this.colCreditNoteID.Visible = true;
			this.colCreditNoteID.VisibleIndex = 0;
			// 
			// colInvoiceID
			// 
			this.colInvoiceID.FieldName = "InvoiceNumber";
			this.colInvoiceID.Name = "colInvoiceID";
			this.colInvoiceID.Visible = true;
			this.colInvoiceID.VisibleIndex = 1;
			// 
			// colCreatedOn
			// 
			this.colCreatedOn.FieldName = "CreatedOn";
			this.colCreatedOn.Name = "colCreatedOn";
			this.colCreatedOn.Visible = true;
			this.colCreatedOn.VisibleIndex = 2;
			// 
			// colCreatedBy
			// 
			this.colCreatedBy.FieldName = "CreatedBy";
			this.colCreatedBy.Name = "colCreatedBy";
			this.colCreatedBy.Visible = true;
			this.colCreatedBy.VisibleIndex = 3;
			// 
			// colLastUpdatedOn
			// 
			this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
			this.colLastUpdatedOn.Name = "colLastUpdatedOn";
			this.colLastUpdatedOn.Visible = true;
			this.colLastUpdatedOn.VisibleIndex = 4;
			// 
			// colLastUpdatedBy
			// 
			this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
			this.colLastUpdatedBy.Name = "colLastUpdatedBy";
			this.colLastUpdatedBy.Visible = true;
			this.colLastUpdatedBy.VisibleIndex = 5;
			// 
			// colDescription
			// 
			this.colDescription.FieldName = "Description";
			this.colDescription.Name = "colDescription";
			this.colDescription.Visible = true;
			this.colDescription.VisibleIndex = 6;
			// 
			// colAmount
			// 
			this.colAmount.DisplayFormat.FormatString = "c2";
			this.colAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colAmount.FieldName = "Amount";
			this.colAmount.Name = "colAmount";
			this.colAmount.Visible = true;
			this.colAmount.VisibleIndex = 7;
			// 
			// invoiceStatusLookUpEdit
			// 
			this.invoiceStatusLookUpEdit.AutoHeight = false;
			this.invoiceStatusLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.invoiceStatusLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            lookUpColumnInfo1});
			this.invoiceStatusLookUpEdit.DisplayMember = "DisplayName";
			this.invoiceStatusLookUpEdit.Name = "invoiceStatusLookUpEdit";
			this.invoiceStatusLookUpEdit.NullText = "";
			this.invoiceStatusLookUpEdit.ShowFooter = false;
			this.invoiceStatusLookUpEdit.ShowHeader = false;
			this.invoiceStatusLookUpEdit.ValueMember = "Value";
			// 
			// tabBarCheckItem
			// 
			this.tabBarCheckItem.Caption = "Matter Invoices";
			this.tabBarCheckItem.Id = 5;
			this.tabBarCheckItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_32;
			this.tabBarCheckItem.Name = "tabBarCheckItem";
			this.tabBarCheckItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
			// 
			// tabPageCategory
			// 
			this.tabPageCategory.Name = "tabPageCategory";
			this.tabPageCategory.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.tabRibbonPage});
			this.tabPageCategory.Text = "Invoice";
			// 
			// tabRibbonPage
			// 
			this.tabRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.creditNoteTaskRibbonPageGroup});
			this.tabRibbonPage.Name = "tabRibbonPage";
			this.tabRibbonPage.Text = "Invoice";
			// 
			// creditNoteTaskRibbonPageGroup
			// 
			this.creditNoteTaskRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
			this.creditNoteTaskRibbonPageGroup.ItemLinks.Add(this.printListingBarButton, true);
			this.creditNoteTaskRibbonPageGroup.ItemLinks.Add(this.viewInvoiceBarButtonItem);
			this.creditNoteTaskRibbonPageGroup.ItemLinks.Add(this.printCreditNoteBarButtonItem);
			this.creditNoteTaskRibbonPageGroup.Name = "creditNoteTaskRibbonPageGroup";
			this.creditNoteTaskRibbonPageGroup.Text = "Credit Note Tasks";
			// 
			// printListingBarButton
			// 
			this.printListingBarButton.Caption = "Print Listing";
			this.printListingBarButton.Id = 22;
			this.printListingBarButton.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.PrintAll_32;
			this.printListingBarButton.Name = "printListingBarButton";
			this.printListingBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
			this.printListingBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printListingBarButton_ItemClick);
			// 
			// viewInvoiceBarButtonItem
			// 
			this.viewInvoiceBarButtonItem.Caption = "View Invoice";
			this.viewInvoiceBarButtonItem.Enabled = false;
			this.viewInvoiceBarButtonItem.Id = 21;
			this.viewInvoiceBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("viewInvoiceBarButtonItem.ImageOptions.Image")));
			this.viewInvoiceBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("viewInvoiceBarButtonItem.ImageOptions.LargeImage")));
			this.viewInvoiceBarButtonItem.Name = "viewInvoiceBarButtonItem";
			this.viewInvoiceBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewInvoiceBarButtonItem_ItemClick);
			// 
			// printCreditNoteBarButtonItem
			// 
			this.printCreditNoteBarButtonItem.Caption = "Print Credit Note";
			this.printCreditNoteBarButtonItem.Id = 53;
			this.printCreditNoteBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.note;
			this.printCreditNoteBarButtonItem.Name = "printCreditNoteBarButtonItem";
			this.printCreditNoteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printCreditNoteBarButtonItem_ItemClick);
			// 
			// issueInvoiceBarButton
			// 
			this.issueInvoiceBarButton.Id = 88;
			this.issueInvoiceBarButton.Name = "issueInvoiceBarButton";
			// 
			// issueDisbursementOnlyInvoiceBarButton
			// 
			this.issueDisbursementOnlyInvoiceBarButton.Id = 56;
			this.issueDisbursementOnlyInvoiceBarButton.Name = "issueDisbursementOnlyInvoiceBarButton";
			// 
			// issueBlankInvoiceBarButton
			// 
			this.issueBlankInvoiceBarButton.Id = 87;
			this.issueBlankInvoiceBarButton.Name = "issueBlankInvoiceBarButton";
			// 
			// printInvoiceBarButtonItem
			// 
			this.printInvoiceBarButtonItem.Id = 54;
			this.printInvoiceBarButtonItem.Name = "printInvoiceBarButtonItem";
			// 
			// ledes1998bExportBarButton
			// 
			this.ledes1998bExportBarButton.Id = 85;
			this.ledes1998bExportBarButton.Name = "ledes1998bExportBarButton";
			// 
			// ledes1998biExportBarButton
			// 
			this.ledes1998biExportBarButton.Id = 86;
			this.ledes1998biExportBarButton.Name = "ledes1998biExportBarButton";
			// 
			// editInvoiceBarButtonItem
			// 
			this.editInvoiceBarButtonItem.Id = 57;
			this.editInvoiceBarButtonItem.Name = "editInvoiceBarButtonItem";
			// 
			// adjustInvoiceBarItem
			// 
			this.adjustInvoiceBarItem.Id = 84;
			this.adjustInvoiceBarItem.Name = "adjustInvoiceBarItem";
			// 
			// editInvoiceBarButton
			// 
			this.editInvoiceBarButton.Id = 66;
			this.editInvoiceBarButton.Name = "editInvoiceBarButton";
			// 
			// markAsBarButton
			// 
			this.markAsBarButton.Id = 65;
			this.markAsBarButton.Name = "markAsBarButton";
			// 
			// sentDateBarEdit
			// 
			this.sentDateBarEdit.Edit = null;
			this.sentDateBarEdit.Id = 67;
			this.sentDateBarEdit.Name = "sentDateBarEdit";
			// 
			// sentDateRepositoryItem
			// 
			this.sentDateRepositoryItem.Name = "sentDateRepositoryItem";
			// 
			// notSentBarButton
			// 
			this.notSentBarButton.Id = 68;
			this.notSentBarButton.Name = "notSentBarButton";
			// 
			// approvedBarCheckItem
			// 
			this.approvedBarCheckItem.Id = 69;
			this.approvedBarCheckItem.Name = "approvedBarCheckItem";
			// 
			// debtorPlanSubMenu
			// 
			this.debtorPlanSubMenu.Id = 74;
			this.debtorPlanSubMenu.Name = "debtorPlanSubMenu";
			// 
			// debtorPlanBarEditItem
			// 
			this.debtorPlanBarEditItem.Edit = null;
			this.debtorPlanBarEditItem.Id = 77;
			this.debtorPlanBarEditItem.Name = "debtorPlanBarEditItem";
			// 
			// debtorPlanLookUpEdit
			// 
			this.debtorPlanLookUpEdit.Name = "debtorPlanLookUpEdit";
			// 
			// sendNoticeAfterBarEditItem
			// 
			this.sendNoticeAfterBarEditItem.Edit = null;
			this.sendNoticeAfterBarEditItem.Id = 78;
			this.sendNoticeAfterBarEditItem.Name = "sendNoticeAfterBarEditItem";
			// 
			// sendNoticeAfterRepositoryItem
			// 
			this.sendNoticeAfterRepositoryItem.Name = "sendNoticeAfterRepositoryItem";
			// 
			// resendBarButtonItem
			// 
			this.resendBarButtonItem.Id = 75;
			this.resendBarButtonItem.Name = "resendBarButtonItem";
			// 
			// createInstalmentPlanBarButtonItem
			// 
			this.createInstalmentPlanBarButtonItem.Id = 70;
			this.createInstalmentPlanBarButtonItem.Name = "createInstalmentPlanBarButtonItem";
			// 
			// viewInstalmentPlanBarButtonItem
			// 
			this.viewInstalmentPlanBarButtonItem.Id = 71;
			this.viewInstalmentPlanBarButtonItem.Name = "viewInstalmentPlanBarButtonItem";
			// 
			// noteBarButtonItem
			// 
			this.noteBarButtonItem.Id = 72;
			this.noteBarButtonItem.Name = "noteBarButtonItem";
			// 
			// finaliseInvoiceBarButtonItem
			// 
			this.finaliseInvoiceBarButtonItem.Id = 62;
			this.finaliseInvoiceBarButtonItem.Name = "finaliseInvoiceBarButtonItem";
			// 
			// splitInvoiceBarButton
			// 
			this.splitInvoiceBarButton.Id = 83;
			this.splitInvoiceBarButton.Name = "splitInvoiceBarButton";
			// 
			// consolidateBarButton
			// 
			this.consolidateBarButton.Id = 79;
			this.consolidateBarButton.Name = "consolidateBarButton";
			// 
			// payInvoiceBarButtonItem
			// 
			this.payInvoiceBarButtonItem.Id = 61;
			this.payInvoiceBarButtonItem.Name = "payInvoiceBarButtonItem";
			// 
			// issueCreditBarButtonItem
			// 
			this.issueCreditBarButtonItem.Id = 64;
			this.issueCreditBarButtonItem.Name = "issueCreditBarButtonItem";
			// 
			// applyCreditsBarButtonItem
			// 
			this.applyCreditsBarButtonItem.Id = 58;
			this.applyCreditsBarButtonItem.Name = "applyCreditsBarButtonItem";
			// 
			// cancelInvoiceBarButtonItem
			// 
			this.cancelInvoiceBarButtonItem.Id = 55;
			this.cancelInvoiceBarButtonItem.Name = "cancelInvoiceBarButtonItem";
			// 
			// writeOffBarButton
			// 
			this.writeOffBarButton.Id = 63;
			this.writeOffBarButton.Name = "writeOffBarButton";
			// 
			// openMatterBarButtonItem
			// 
			this.openMatterBarButtonItem.Id = 60;
			this.openMatterBarButtonItem.Name = "openMatterBarButtonItem";
			// 
			// payFromTrustBarButtonItem
			// 
			this.payFromTrustBarButtonItem.Id = 59;
			this.payFromTrustBarButtonItem.Name = "payFromTrustBarButtonItem";
			// 
			// barButtonItem1
			// 
			this.barButtonItem1.Name = "barButtonItem1";
			// 
			// barButtonItem2
			// 
			this.barButtonItem2.Name = "barButtonItem2";
			// 
			// barButtonItem3
			// 
			this.barButtonItem3.Name = "barButtonItem3";
			// 
			// barButtonItem4
			// 
			this.barButtonItem4.Name = "barButtonItem4";
			// 
			// barSubItem1
			// 
			this.barSubItem1.Name = "barSubItem1";
			// 
			// barEditItem1
			// 
			this.barEditItem1.Edit = null;
			this.barEditItem1.Name = "barEditItem1";
			// 
			// barEditItem2
			// 
			this.barEditItem2.Edit = null;
			this.barEditItem2.Name = "barEditItem2";
			// 
			// barButtonItem5
			// 
			this.barButtonItem5.Name = "barButtonItem5";
			// 
			// barButtonItem6
			// 
			this.barButtonItem6.Name = "barButtonItem6";
			// 
			// barSubItem2
			// 
			this.barSubItem2.Name = "barSubItem2";
			// 
			// barEditItem3
			// 
			this.barEditItem3.Edit = null;
			this.barEditItem3.Name = "barEditItem3";
			// 
			// matterSearchLookUpEdit
			// 
			this.matterSearchLookUpEdit.Name = "matterSearchLookUpEdit";
			// 
			// matterSearchLookUpEditView
			// 
			this.matterSearchLookUpEditView.Name = "matterSearchLookUpEditView";
			// 
			// colMatterNumber2
			// 
			this.colMatterNumber2.Name = "colMatterNumber2";
			// 
			// colClientName
			// 
			this.colClientName.Name = "colClientName";
			// 
			// colDetails
			// 
			this.colDetails.Name = "colDetails";
			// 
			// barButtonItem7
			// 
			this.barButtonItem7.Name = "barButtonItem7";
			// 
			// barButtonItem8
			// 
			this.barButtonItem8.Name = "barButtonItem8";
			// 
			// barButtonItem9
			// 
			this.barButtonItem9.Name = "barButtonItem9";
			// 
			// barButtonItem10
			// 
			this.barButtonItem10.Name = "barButtonItem10";
			// 
			// barButtonItem11
			// 
			this.barButtonItem11.Name = "barButtonItem11";
			// 
			// barButtonItem12
			// 
			this.barButtonItem12.Name = "barButtonItem12";
			// 
			// barButtonItem13
			// 
			this.barButtonItem13.Name = "barButtonItem13";
			// 
			// barButtonItem14
			// 
			this.barButtonItem14.Name = "barButtonItem14";
			// 
			// barButtonItem15
			// 
			this.barButtonItem15.Name = "barButtonItem15";
			// 
			// listingViewBarButton
			// 
			this.listingViewBarButton.Id = 73;
			this.listingViewBarButton.Name = "listingViewBarButton";
			// 
			// mergeSelectedPopupItem
			// 
			this.mergeSelectedPopupItem.Id = 82;
			this.mergeSelectedPopupItem.Name = "mergeSelectedPopupItem";
			// 
			// mergeUnderMatterSearchLookUpEdit
			// 
			this.mergeUnderMatterSearchLookUpEdit.Edit = null;
			this.mergeUnderMatterSearchLookUpEdit.Id = 81;
			this.mergeUnderMatterSearchLookUpEdit.Name = "mergeUnderMatterSearchLookUpEdit";
			// 
			// addLabelBarButtonItem
			// 
			this.addLabelBarButtonItem.Id = 89;
			this.addLabelBarButtonItem.Name = "addLabelBarButtonItem";
			// 
			// planSelectionBarSubItem
			// 
			this.planSelectionBarSubItem.Id = 76;
			this.planSelectionBarSubItem.Name = "planSelectionBarSubItem";
			// 
			// consolidateUnderBarButtonItem
			// 
			this.consolidateUnderBarButtonItem.Id = 80;
			this.consolidateUnderBarButtonItem.Name = "consolidateUnderBarButtonItem";
			// 
			// object_fcfbddd2_fd2c_43de_a4bc_cbf8b1da6879
			// 
			this.object_fcfbddd2_fd2c_43de_a4bc_cbf8b1da6879.Name = "object_fcfbddd2_fd2c_43de_a4bc_cbf8b1da6879";
			// 
			// object_57efcee2_3262_4e26_80ce_b015b5feac4d
			// 
			this.object_57efcee2_3262_4e26_80ce_b015b5feac4d.Name = "object_57efcee2_3262_4e26_80ce_b015b5feac4d";
			// 
			// object_1e6bac70_8327_473e_b117_4e8c86984ca2
			// 
			this.object_1e6bac70_8327_473e_b117_4e8c86984ca2.Name = "object_1e6bac70_8327_473e_b117_4e8c86984ca2";
			// 
			// object_94d96c44_494c_4b7f_858f_69f8fb0f36f1
			// 
			this.object_94d96c44_494c_4b7f_858f_69f8fb0f36f1.Name = "object_94d96c44_494c_4b7f_858f_69f8fb0f36f1";
			// 
			// barCheckItem1
			// 
			this.barCheckItem1.Name = "barCheckItem1";
			// 
			// barButtonItem16
			// 
			this.barButtonItem16.Name = "barButtonItem16";
			// 
			// barButtonItem17
			// 
			this.barButtonItem17.Name = "barButtonItem17";
			// 
			// barButtonItem18
			// 
			this.barButtonItem18.Name = "barButtonItem18";
			// 
			// barButtonItem19
			// 
			this.barButtonItem19.Name = "barButtonItem19";
			// 
			// barEditItem4
			// 
			this.barEditItem4.Edit = null;
			this.barEditItem4.Name = "barEditItem4";
			// 
			// barButtonItem20
			// 
			this.barButtonItem20.Name = "barButtonItem20";
			// 
			// barCheckItem2
			// 
			this.barCheckItem2.Name = "barCheckItem2";
			// 
			// barButtonItem21
			// 
			this.barButtonItem21.Name = "barButtonItem21";
			// 
			// barSubItem3
			// 
			this.barSubItem3.Name = "barSubItem3";
			// 
			// barButtonItem22
			// 
			this.barButtonItem22.Name = "barButtonItem22";
			// 
			// barButtonItem23
			// 
			this.barButtonItem23.Name = "barButtonItem23";
			// 
			// barButtonItem24
			// 
			this.barButtonItem24.Name = "barButtonItem24";
			// 
			// barButtonItem25
			// 
			this.barButtonItem25.Name = "barButtonItem25";
			// 
			// selectorButtonEdit
			// 
			this.selectorButtonEdit.AutoHeight = false;
			editorButtonImageOptions1.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions1.Image")));
			this.selectorButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
			this.selectorButtonEdit.Name = "selectorButtonEdit";
			this.selectorButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// debtorPlanGridLookUpEdit
			// 
			this.debtorPlanGridLookUpEdit.AutoHeight = false;
			this.debtorPlanGridLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.debtorPlanGridLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("PlanName", "Plan Name", 5, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.debtorPlanGridLookUpEdit.DisplayMember = "PlanName";
			this.debtorPlanGridLookUpEdit.Name = "debtorPlanGridLookUpEdit";
			this.debtorPlanGridLookUpEdit.NullText = "-";
			this.debtorPlanGridLookUpEdit.ShowFooter = false;
			this.debtorPlanGridLookUpEdit.ShowHeader = false;
			this.debtorPlanGridLookUpEdit.ValueMember = "DebtorPlanID";
			// 
			// debtorStageName
			// 
			this.debtorStageName.AutoHeight = false;
			this.debtorStageName.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.debtorStageName.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("StageName", "Stage Name", 68, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("OverdueDays", "Overdue Days", 79, DevExpress.Utils.FormatType.Numeric, "", true, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.debtorStageName.DisplayMember = "StageName";
			this.debtorStageName.Name = "debtorStageName";
			this.debtorStageName.NullText = "-";
			this.debtorStageName.ValueMember = "DebtorPlanStageKey";
			// 
			// selectorGridView
			// 
			this.selectorGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
			this.selectorGridView.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.selectorGridView.Appearance.EvenRow.Options.UseBackColor = true;
			this.selectorGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSelector,
            this.colInvoiceDate1,
            this.colInvoiceNumber1,
            this.colTotalAmount1,
            this.colBalance1,
            this.colClientFullName1,
            this.colMatterNumber1,
            this.colMatterDetails1});
			this.selectorGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.selectorGridView.GridControl = this.creditNoteListGridControl;
			this.selectorGridView.Name = "selectorGridView";
			this.selectorGridView.OptionsDetail.EnableMasterViewMode = false;
			this.selectorGridView.OptionsView.EnableAppearanceEvenRow = true;
			this.selectorGridView.OptionsView.ShowGroupPanel = false;
			this.selectorGridView.OptionsView.ShowIndicator = false;
			this.selectorGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colInvoiceDate1, DevExpress.Data.ColumnSortOrder.Descending)});
			// 
			// colSelector
			// 
			this.colSelector.ColumnEdit = this.selectorButtonEdit;
			this.colSelector.Name = "colSelector";
			this.colSelector.OptionsColumn.FixedWidth = true;
			this.colSelector.Visible = true;
			this.colSelector.VisibleIndex = 0;
			this.colSelector.Width = 28;
			// 
			// colInvoiceDate1
			// 
			this.colInvoiceDate1.Caption = "Date";
			this.colInvoiceDate1.FieldName = "InvoiceDate";
			this.colInvoiceDate1.Name = "colInvoiceDate1";
			this.colInvoiceDate1.OptionsColumn.AllowEdit = false;
			this.colInvoiceDate1.OptionsColumn.FixedWidth = true;
			this.colInvoiceDate1.Visible = true;
			this.colInvoiceDate1.VisibleIndex = 1;
			this.colInvoiceDate1.Width = 72;
			// 
			// colInvoiceNumber1
			// 
			this.colInvoiceNumber1.Caption = "Invoice Number";
			this.colInvoiceNumber1.FieldName = "InvoiceNumber";
			this.colInvoiceNumber1.Name = "colInvoiceNumber1";
			this.colInvoiceNumber1.OptionsColumn.AllowEdit = false;
			this.colInvoiceNumber1.Visible = true;
			this.colInvoiceNumber1.VisibleIndex = 2;
			this.colInvoiceNumber1.Width = 559;
			// 
			// colTotalAmount1
			// 
			this.colTotalAmount1.AppearanceHeader.Options.UseTextOptions = true;
			this.colTotalAmount1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colTotalAmount1.Caption = "Amount";
			this.colTotalAmount1.DisplayFormat.FormatString = "c2";
			this.colTotalAmount1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colTotalAmount1.FieldName = "TotalAmount";
			this.colTotalAmount1.Name = "colTotalAmount1";
			this.colTotalAmount1.OptionsColumn.AllowEdit = false;
			this.colTotalAmount1.OptionsColumn.FixedWidth = true;
			this.colTotalAmount1.Visible = true;
			this.colTotalAmount1.VisibleIndex = 3;
			this.colTotalAmount1.Width = 89;
			// 
			// colBalance1
			// 
			this.colBalance1.AppearanceHeader.Options.UseTextOptions = true;
			this.colBalance1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colBalance1.Caption = "Balance";
			this.colBalance1.DisplayFormat.FormatString = "c2";
			this.colBalance1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colBalance1.FieldName = "Balance";
			this.colBalance1.Name = "colBalance1";
			this.colBalance1.OptionsColumn.AllowEdit = false;
			this.colBalance1.Width = 87;
			// 
			// colClientFullName1
			// 
			this.colClientFullName1.Caption = "Client";
			this.colClientFullName1.FieldName = "ClientFullName";
			this.colClientFullName1.Name = "colClientFullName1";
			this.colClientFullName1.OptionsColumn.AllowEdit = false;
			// 
			// colMatterNumber1
			// 
			this.colMatterNumber1.Caption = "Matter Number";
			this.colMatterNumber1.FieldName = "MatterNumber";
			this.colMatterNumber1.Name = "colMatterNumber1";
			this.colMatterNumber1.OptionsColumn.AllowEdit = false;
			// 
			// colMatterDetails1
			// 
			this.colMatterDetails1.Caption = "Matter Title";
			this.colMatterDetails1.FieldName = "MatterDetails";
			this.colMatterDetails1.Name = "colMatterDetails1";
			this.colMatterDetails1.OptionsColumn.AllowEdit = false;
			// 
			// labelIdLookUpEdit
			// 
			this.labelIdLookUpEdit.AutoHeight = false;
			this.labelIdLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.labelIdLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("LabelID", "Label ID", 62, DevExpress.Utils.FormatType.Numeric, "", true, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 37, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description", 63, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Type", "Type", 34, DevExpress.Utils.FormatType.Numeric, "", true, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("IsDeleted", "Is Deleted", 59, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Timestamp", "Timestamp", 61, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("CreatedOn", "Created On", 66, DevExpress.Utils.FormatType.DateTime, "dd/MM/yyyy", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("CreatedBy", "Created By", 64, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("LastUpdatedOn", "Last Updated On", 91, DevExpress.Utils.FormatType.DateTime, "dd/MM/yyyy", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("LastUpdatedBy", "Last Updated By", 89, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("UniqueID", "Unique ID", 57, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("CombinedValues", "CombinedValues")});
			this.labelIdLookUpEdit.DisplayMember = "CombinedValues";
			this.labelIdLookUpEdit.Name = "labelIdLookUpEdit";
			this.labelIdLookUpEdit.NullText = "";
			this.labelIdLookUpEdit.ValueMember = "LabelID";
			// 
			// carePartnerLookUpEdit
			// 
			this.carePartnerLookUpEdit.AutoHeight = false;
			this.carePartnerLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.carePartnerLookUpEdit.Name = "carePartnerLookUpEdit";
			this.carePartnerLookUpEdit.NullText = "";
			// 
			// CreditNoteListView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "CreditNoteListView";
			this.ShowBottomButtons = true;
			this.Size = new System.Drawing.Size(1117, 508);
			((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).EndInit();
			this.dataGridViewPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).EndInit();
			this.entityListPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
			this.xtraTabControl1.ResumeLayout(false);
			this.searchTabPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.creditNoteListGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.creditNoteDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.invoiceStatusLookUpEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sentDateRepositoryItem.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sentDateRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.debtorPlanLookUpEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sendNoticeAfterRepositoryItem.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sendNoticeAfterRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEditView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selectorButtonEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.debtorPlanGridLookUpEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.debtorStageName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selectorGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.labelIdLookUpEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.carePartnerLookUpEdit)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private DevExpress.XtraGrid.GridControl creditNoteListGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView creditNoteDataGridView;
		private DevExpress.XtraBars.BarCheckItem tabBarCheckItem;
		private DevExpress.XtraBars.Ribbon.RibbonPageCategory tabPageCategory;
		private DevExpress.XtraBars.Ribbon.RibbonPage tabRibbonPage;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup creditNoteTaskRibbonPageGroup;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit invoiceStatusLookUpEdit;
		private DevExpress.XtraGrid.Columns.GridColumn colCreditNoteID;
		private DevExpress.XtraGrid.Columns.GridColumn colInvoiceID;
		private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
		private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
		private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
		private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
		private DevExpress.XtraGrid.Columns.GridColumn colDescription;
		private DevExpress.XtraGrid.Columns.GridColumn colAmount;
		private DevExpress.XtraBars.BarButtonItem printInvoiceBarButtonItem;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit selectorButtonEdit;
		private DevExpress.XtraBars.BarButtonItem cancelInvoiceBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem editInvoiceBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem applyCreditsBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem payFromTrustBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem openMatterBarButtonItem;
		private DevExpress.XtraGrid.Views.Grid.GridView selectorGridView;
		private DevExpress.XtraGrid.Columns.GridColumn colSelector;
		private DevExpress.XtraGrid.Columns.GridColumn colInvoiceDate1;
		private DevExpress.XtraGrid.Columns.GridColumn colInvoiceNumber1;
		private DevExpress.XtraGrid.Columns.GridColumn colTotalAmount1;
		private DevExpress.XtraGrid.Columns.GridColumn colBalance1;
		private DevExpress.XtraBars.BarButtonItem payInvoiceBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem finaliseInvoiceBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem writeOffBarButton;
		private DevExpress.XtraBars.BarButtonItem issueCreditBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem viewInvoiceBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem printListingBarButton;
		private DevExpress.XtraGrid.Columns.GridColumn colClientFullName1;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterNumber1;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterDetails1;
		private DevExpress.XtraBars.BarButtonItem markAsBarButton;
		private DevExpress.XtraBars.BarButtonItem editInvoiceBarButton;
		private DevExpress.XtraBars.BarEditItem sentDateBarEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit sentDateRepositoryItem;
		private DevExpress.XtraBars.BarButtonItem notSentBarButton;
		private DevExpress.XtraBars.BarCheckItem approvedBarCheckItem;
		private DevExpress.XtraBars.BarButtonItem createInstalmentPlanBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem viewInstalmentPlanBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem noteBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem listingViewBarButton;
		private DevExpress.XtraBars.BarSubItem debtorPlanSubMenu;
		private DevExpress.XtraBars.BarButtonItem resendBarButtonItem;
		private DevExpress.XtraBars.BarSubItem planSelectionBarSubItem;
		private DevExpress.XtraBars.BarEditItem debtorPlanBarEditItem;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit debtorPlanLookUpEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit debtorPlanGridLookUpEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit debtorStageName;
		private DevExpress.XtraBars.BarEditItem sendNoticeAfterBarEditItem;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit sendNoticeAfterRepositoryItem;
		private DevExpress.XtraBars.BarButtonItem consolidateBarButton;
		private DevExpress.XtraBars.BarButtonItem consolidateUnderBarButtonItem;
		private DevExpress.XtraBars.BarEditItem mergeUnderMatterSearchLookUpEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit matterSearchLookUpEdit;
		private DevExpress.XtraGrid.Views.Grid.GridView matterSearchLookUpEditView;
		private DevExpress.XtraBars.BarSubItem mergeSelectedPopupItem;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterNumber2;
		private DevExpress.XtraGrid.Columns.GridColumn colClientName;
		private DevExpress.XtraGrid.Columns.GridColumn colDetails;
		private DevExpress.XtraBars.BarButtonItem splitInvoiceBarButton;
		private DevExpress.XtraBars.BarButtonItem adjustInvoiceBarItem;
		private DevExpress.XtraBars.BarButtonItem barButtonItem1;
		private DevExpress.XtraBars.BarButtonItem barButtonItem2;
		private DevExpress.XtraBars.BarButtonItem barButtonItem3;
		private DevExpress.XtraBars.BarButtonItem barButtonItem4;
		private DevExpress.XtraBars.BarSubItem barSubItem1;
		private DevExpress.XtraBars.BarEditItem barEditItem1;
		private DevExpress.XtraBars.BarEditItem barEditItem2;
		private DevExpress.XtraBars.BarButtonItem barButtonItem5;
		private DevExpress.XtraBars.BarButtonItem barButtonItem6;
		private DevExpress.XtraBars.BarSubItem barSubItem2;
		private DevExpress.XtraBars.BarEditItem barEditItem3;
		private DevExpress.XtraBars.BarButtonItem barButtonItem7;
		private DevExpress.XtraBars.BarButtonItem barButtonItem8;
		private DevExpress.XtraBars.BarButtonItem barButtonItem9;
		private DevExpress.XtraBars.BarButtonItem barButtonItem10;
		private DevExpress.XtraBars.BarButtonItem barButtonItem11;
		private DevExpress.XtraBars.BarButtonItem barButtonItem12;
		private DevExpress.XtraBars.BarButtonItem barButtonItem13;
		private DevExpress.XtraBars.BarButtonItem barButtonItem14;
		private DevExpress.XtraBars.BarButtonItem barButtonItem15;
		private DevExpress.XtraBars.BarButtonItem ledes1998bExportBarButton;
        private DevExpress.XtraBars.BarButtonItem ledes1998biExportBarButton;
		private DevExpress.XtraBars.BarButtonItem object_fcfbddd2_fd2c_43de_a4bc_cbf8b1da6879;
		private DevExpress.XtraBars.BarButtonItem object_57efcee2_3262_4e26_80ce_b015b5feac4d;
		private DevExpress.XtraBars.BarButtonItem object_1e6bac70_8327_473e_b117_4e8c86984ca2;
		private DevExpress.XtraBars.BarButtonItem object_94d96c44_494c_4b7f_858f_69f8fb0f36f1;
		private DevExpress.XtraBars.BarCheckItem barCheckItem1;
		private DevExpress.XtraBars.BarButtonItem barButtonItem16;
		private DevExpress.XtraBars.BarButtonItem barButtonItem17;
		private DevExpress.XtraBars.BarButtonItem barButtonItem18;
		private DevExpress.XtraBars.BarButtonItem barButtonItem19;
		private DevExpress.XtraBars.BarEditItem barEditItem4;
		private DevExpress.XtraBars.BarButtonItem barButtonItem20;
		private DevExpress.XtraBars.BarCheckItem barCheckItem2;
		private DevExpress.XtraBars.BarButtonItem barButtonItem21;
		private DevExpress.XtraBars.BarSubItem barSubItem3;
		private DevExpress.XtraBars.BarButtonItem barButtonItem22;
		private DevExpress.XtraBars.BarButtonItem barButtonItem23;
		private DevExpress.XtraBars.BarButtonItem barButtonItem24;
		private DevExpress.XtraBars.BarButtonItem barButtonItem25;
		private DevExpress.XtraBars.BarButtonItem issueBlankInvoiceBarButton;
		private DevExpress.XtraBars.BarButtonItem issueDisbursementOnlyInvoiceBarButton;
        private DevExpress.XtraBars.BarButtonItem issueInvoiceBarButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit labelIdLookUpEdit;
        private DevExpress.XtraBars.BarButtonItem addLabelBarButtonItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit carePartnerLookUpEdit;
        private DevExpress.XtraBars.BarButtonItem printCreditNoteBarButtonItem;
    }
}
