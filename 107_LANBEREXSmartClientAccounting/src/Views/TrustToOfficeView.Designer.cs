namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class TrustToOfficeView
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrustToOfficeView));
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.viewInvoiceBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.openMatterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.importTransferListButton = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.invoiceRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.autoApplyButton = new DevExpress.XtraEditors.SimpleButton();
            this.searchGridControl = new DevExpress.XtraGrid.GridControl();
            this.searchGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colMatterDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterTitle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotalAmount1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBalance1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvoiceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvoiceDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterTrustBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClearedBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProtectedTrustAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRetainedAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActingPerson = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colResponsiblePerson = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnpaidAnticipatedDisbursements = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnpaidDisbursements1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.selectedGridControl = new DevExpress.XtraGrid.GridControl();
            this.selectedGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colAllocationType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.allocationTypeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.targetTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colTarget = new DevExpress.XtraGrid.Columns.GridColumn();
            this.invoiceButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colTargetDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterDetails1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvoiceAmount1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmountPaid1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvoiceBalance1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvoiceNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvoiceDate1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterTrustBalance1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmountToPay = new DevExpress.XtraGrid.Columns.GridColumn();
            this.amountAppliedTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colUnpaidDisbursements = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClearedBalance1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRetainedAmount1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProtectedTrustAmount1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActingPerson1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colResponsiblePerson1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnpaidAnticipatedDisbursements1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.matterButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.disbursementButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colMatterTotalTrustBalance1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterTotalTrustBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBalanceExclTax = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).BeginInit();
            this.dataGridViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).BeginInit();
            this.entityListPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.searchTabPage.SuspendLayout();
            this.selectedTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationTypeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountAppliedTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementButtonEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(UITrustToOfficeTarget);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.dataGridViewPanel.Controls.Add(this.searchGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Size = new System.Drawing.Size(715, 314);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Location = new System.Drawing.Point(3, 121);
            this.contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
            this.contextualRibbonControl.SearchEditItem.Id = -5000;
            this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(3, 472);
            // 
            // selectionBindingSource
            // 
            this.selectionBindingSource.AllowNew = true;
            this.selectionBindingSource.DataSource = typeof(UITrustToOfficeTarget);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Location = new System.Drawing.Point(3, 121);
            this.entityListPanel.Size = new System.Drawing.Size(721, 351);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
            this.xtraTabControl1.Size = new System.Drawing.Size(721, 345);
            this.xtraTabControl1.TabStop = true;
            this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Size = new System.Drawing.Size(715, 314);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.Controls.Add(this.selectedGridControl);
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.PageVisible = true;
            this.selectedTabPage.Size = new System.Drawing.Size(715, 314);
            this.selectedTabPage.Text = "Selection (0)";
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonText = null;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.viewInvoiceBarButtonItem,
            this.openMatterBarButtonItem,
            this.importTransferListButton,
            this.ribbonControl1.SearchEditItem});
            this.ribbonControl1.Location = new System.Drawing.Point(3, 26);
            this.ribbonControl1.MaxItemId = 4;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl1.Size = new System.Drawing.Size(721, 95);
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl1.Visible = false;
            // 
            // viewInvoiceBarButtonItem
            // 
            this.viewInvoiceBarButtonItem.Caption = "View Invoice";
            this.viewInvoiceBarButtonItem.Id = 3;
            this.viewInvoiceBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("viewInvoiceBarButtonItem.ImageOptions.Image")));
            this.viewInvoiceBarButtonItem.Name = "viewInvoiceBarButtonItem";
            this.viewInvoiceBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.viewInvoiceBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewInvoiceBarButtonItem_ItemClick);
            // 
            // openMatterBarButtonItem
            // 
            this.openMatterBarButtonItem.Caption = "Open Matter";
            this.openMatterBarButtonItem.Id = 4;
            this.openMatterBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("openMatterBarButtonItem.ImageOptions.Image")));
            this.openMatterBarButtonItem.Name = "openMatterBarButtonItem";
            this.openMatterBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.openMatterBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openMatterBarButtonItem_ItemClick);
            // 
            // importTransferListButton
            // 
            this.importTransferListButton.Caption = "Import Transfer List";
            this.importTransferListButton.Id = 3;
            this.importTransferListButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Document_Commit_32;
            this.importTransferListButton.Name = "importTransferListButton";
            this.importTransferListButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.importTransferListButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.importTransferListButton_ItemClick);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.invoiceRibbonPageGroup});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "ribbonPage1";
            // 
            // invoiceRibbonPageGroup
            // 
            this.invoiceRibbonPageGroup.ItemLinks.Add(this.viewInvoiceBarButtonItem);
            this.invoiceRibbonPageGroup.ItemLinks.Add(this.openMatterBarButtonItem);
            this.invoiceRibbonPageGroup.ItemLinks.Add(this.importTransferListButton);
            this.invoiceRibbonPageGroup.Name = "invoiceRibbonPageGroup";
            this.invoiceRibbonPageGroup.ShowCaptionButton = false;
            this.invoiceRibbonPageGroup.Text = "Trust to Office";
            // 
            // autoApplyButton
            // 
            this.autoApplyButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.autoApplyButton.Location = new System.Drawing.Point(644, 472);
            this.autoApplyButton.Name = "autoApplyButton";
            this.autoApplyButton.Size = new System.Drawing.Size(75, 23);
            this.autoApplyButton.TabIndex = 3;
            this.autoApplyButton.Text = "Auto Apply";
            this.autoApplyButton.Click += new System.EventHandler(this.autoApplyButton_Click);
            // 
            // searchGridControl
            // 
            this.searchGridControl.DataSource = this.itemBindingSource;
            this.searchGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchGridControl.Location = new System.Drawing.Point(0, 0);
            this.searchGridControl.MainView = this.searchGridView;
            this.searchGridControl.Name = "searchGridControl";
            this.searchGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
            this.searchGridControl.Size = new System.Drawing.Size(715, 314);
            this.searchGridControl.TabIndex = 11;
            this.searchGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.searchGridView});
            // 
            // searchGridView
            // 
            this.searchGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.searchGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.searchGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colMatterDisplayName,
            this.colMatterTitle,
            this.colTotalAmount1,
            this.colBalance1,
            this.colInvoiceNumber,
            this.colInvoiceDate,
            this.colMatterTrustBalance,
            this.colClearedBalance,
            this.colProtectedTrustAmount,
            this.colRetainedAmount,
            this.colActingPerson,
            this.colResponsiblePerson,
            this.colUnpaidAnticipatedDisbursements,
            this.colUnpaidDisbursements1,
            this.colMatterTotalTrustBalance});
            this.searchGridView.GridControl = this.searchGridControl;
            this.searchGridView.Name = "searchGridView";
            this.searchGridView.OptionsBehavior.AllowIncrementalSearch = true;
            this.searchGridView.OptionsBehavior.Editable = false;
            this.searchGridView.OptionsCustomization.AllowGroup = false;
            this.searchGridView.OptionsDetail.AllowZoomDetail = false;
            this.searchGridView.OptionsDetail.EnableMasterViewMode = false;
            this.searchGridView.OptionsDetail.ShowDetailTabs = false;
            this.searchGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.searchGridView.OptionsSelection.MultiSelect = true;
            this.searchGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.searchGridView.OptionsView.ShowDetailButtons = false;
            this.searchGridView.OptionsView.ShowGroupPanel = false;
            this.searchGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colMatterDisplayName, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colMatterDisplayName
            // 
            this.colMatterDisplayName.Caption = "Matter";
            this.colMatterDisplayName.FieldName = "MatterDisplayName";
            this.colMatterDisplayName.Name = "colMatterDisplayName";
            this.colMatterDisplayName.OptionsColumn.AllowEdit = false;
            this.colMatterDisplayName.Visible = true;
            this.colMatterDisplayName.VisibleIndex = 0;
            this.colMatterDisplayName.Width = 84;
            // 
            // colMatterTitle
            // 
            this.colMatterTitle.Caption = "Matter Title";
            this.colMatterTitle.FieldName = "MatterTitle";
            this.colMatterTitle.Name = "colMatterTitle";
            this.colMatterTitle.Visible = true;
            this.colMatterTitle.VisibleIndex = 1;
            this.colMatterTitle.Width = 146;
            // 
            // colTotalAmount1
            // 
            this.colTotalAmount1.AppearanceCell.Options.UseTextOptions = true;
            this.colTotalAmount1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTotalAmount1.AppearanceHeader.Options.UseTextOptions = true;
            this.colTotalAmount1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTotalAmount1.Caption = "Invoice Amount";
            this.colTotalAmount1.DisplayFormat.FormatString = "c2";
            this.colTotalAmount1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTotalAmount1.FieldName = "InvoiceAmount";
            this.colTotalAmount1.Name = "colTotalAmount1";
            this.colTotalAmount1.OptionsColumn.AllowEdit = false;
            this.colTotalAmount1.Visible = true;
            this.colTotalAmount1.VisibleIndex = 4;
            this.colTotalAmount1.Width = 82;
            // 
            // colBalance1
            // 
            this.colBalance1.AppearanceCell.Options.UseTextOptions = true;
            this.colBalance1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBalance1.AppearanceHeader.Options.UseTextOptions = true;
            this.colBalance1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBalance1.Caption = "Invoice Balance";
            this.colBalance1.DisplayFormat.FormatString = "c2";
            this.colBalance1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance1.FieldName = "InvoiceBalance";
            this.colBalance1.Name = "colBalance1";
            this.colBalance1.OptionsColumn.AllowEdit = false;
            this.colBalance1.Visible = true;
            this.colBalance1.VisibleIndex = 5;
            this.colBalance1.Width = 82;
            // 
            // colInvoiceNumber
            // 
            this.colInvoiceNumber.Caption = "Invoice Number";
            this.colInvoiceNumber.FieldName = "InvoiceNumber";
            this.colInvoiceNumber.Name = "colInvoiceNumber";
            this.colInvoiceNumber.OptionsColumn.AllowEdit = false;
            this.colInvoiceNumber.Visible = true;
            this.colInvoiceNumber.VisibleIndex = 2;
            this.colInvoiceNumber.Width = 82;
            // 
            // colInvoiceDate
            // 
            this.colInvoiceDate.Caption = "Invoice Date";
            this.colInvoiceDate.DisplayFormat.FormatString = "d";
            this.colInvoiceDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colInvoiceDate.FieldName = "InvoiceDate";
            this.colInvoiceDate.Name = "colInvoiceDate";
            this.colInvoiceDate.OptionsColumn.AllowEdit = false;
            this.colInvoiceDate.Visible = true;
            this.colInvoiceDate.VisibleIndex = 3;
            this.colInvoiceDate.Width = 69;
            // 
            // colMatterTrustBalance
            // 
            this.colMatterTrustBalance.AppearanceCell.Options.UseTextOptions = true;
            this.colMatterTrustBalance.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colMatterTrustBalance.AppearanceHeader.Options.UseTextOptions = true;
            this.colMatterTrustBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colMatterTrustBalance.Caption = "Available Balance";
            this.colMatterTrustBalance.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            this.colMatterTrustBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colMatterTrustBalance.FieldName = "MatterTrustBalance";
            this.colMatterTrustBalance.Name = "colMatterTrustBalance";
            this.colMatterTrustBalance.Visible = true;
            this.colMatterTrustBalance.VisibleIndex = 6;
            this.colMatterTrustBalance.Width = 81;
            // 
            // colClearedBalance
            // 
            this.colClearedBalance.AppearanceHeader.Options.UseTextOptions = true;
            this.colClearedBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colClearedBalance.Caption = "Cleared Account Balance";
            this.colClearedBalance.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            this.colClearedBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colClearedBalance.FieldName = "ClearedTrustBalance";
            this.colClearedBalance.Name = "colClearedBalance";
            this.colClearedBalance.Visible = true;
            this.colClearedBalance.VisibleIndex = 8;
            // 
            // colProtectedTrustAmount
            // 
            this.colProtectedTrustAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.colProtectedTrustAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colProtectedTrustAmount.Caption = "Protected Trust Amount";
            this.colProtectedTrustAmount.DisplayFormat.FormatString = "{0:c2}";
            this.colProtectedTrustAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colProtectedTrustAmount.FieldName = "ProtectedTrustAmount";
            this.colProtectedTrustAmount.Name = "colProtectedTrustAmount";
            this.colProtectedTrustAmount.Visible = true;
            this.colProtectedTrustAmount.VisibleIndex = 7;
            // 
            // colRetainedAmount
            // 
            this.colRetainedAmount.DisplayFormat.FormatString = "c2";
            this.colRetainedAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colRetainedAmount.FieldName = "RetainedAmount";
            this.colRetainedAmount.Name = "colRetainedAmount";
            this.colRetainedAmount.Visible = true;
            this.colRetainedAmount.VisibleIndex = 9;
            // 
            // colActingPerson
            // 
            this.colActingPerson.FieldName = "ActingPerson";
            this.colActingPerson.Name = "colActingPerson";
            // 
            // colResponsiblePerson
            // 
            this.colResponsiblePerson.FieldName = "ResponsiblePerson";
            this.colResponsiblePerson.Name = "colResponsiblePerson";
            // 
            // colUnpaidAnticipatedDisbursements
            // 
            this.colUnpaidAnticipatedDisbursements.DisplayFormat.FormatString = "c2";
            this.colUnpaidAnticipatedDisbursements.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colUnpaidAnticipatedDisbursements.FieldName = "UnpaidAnticipatedDisbursements";
            this.colUnpaidAnticipatedDisbursements.Name = "colUnpaidAnticipatedDisbursements";
            // 
            // colUnpaidDisbursements1
            // 
            this.colUnpaidDisbursements1.DisplayFormat.FormatString = "c2";
            this.colUnpaidDisbursements1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colUnpaidDisbursements1.FieldName = "UnpaidDisbursements";
            this.colUnpaidDisbursements1.Name = "colUnpaidDisbursements1";
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // selectedGridControl
            // 
            this.selectedGridControl.DataSource = this.selectionBindingSource;
            this.selectedGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectedGridControl.Location = new System.Drawing.Point(0, 0);
            this.selectedGridControl.MainView = this.selectedGridView;
            this.selectedGridControl.Name = "selectedGridControl";
            this.selectedGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit2,
            this.amountAppliedTextEdit,
            this.matterButtonEdit,
            this.allocationTypeLookUpEdit,
            this.disbursementButtonEdit,
            this.invoiceButtonEdit});
            this.selectedGridControl.Size = new System.Drawing.Size(715, 314);
            this.selectedGridControl.TabIndex = 12;
            this.selectedGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.selectedGridView});
            // 
            // selectedGridView
            // 
            this.selectedGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.selectedGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.selectedGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAllocationType,
            this.colTarget,
            this.colTargetDescription,
            this.colMatterDetails1,
            this.colInvoiceAmount1,
            this.colAmountPaid1,
            this.colInvoiceBalance1,
            this.colInvoiceNumber1,
            this.colInvoiceDate1,
            this.colMatterTrustBalance1,
            this.colAmountToPay,
            this.colUnpaidDisbursements,
            this.colClearedBalance1,
            this.colRetainedAmount1,
            this.colProtectedTrustAmount1,
            this.colActingPerson1,
            this.colResponsiblePerson1,
            this.colBalance,
            this.colUnpaidAnticipatedDisbursements1,
            this.colMatterTotalTrustBalance1,
            this.colBalanceExclTax});
            this.selectedGridView.GridControl = this.selectedGridControl;
            this.selectedGridView.Name = "selectedGridView";
            this.selectedGridView.NewItemRowText = "Click here to make a new allocation";
            this.selectedGridView.OptionsBehavior.AllowIncrementalSearch = true;
            this.selectedGridView.OptionsCustomization.AllowGroup = false;
            this.selectedGridView.OptionsDetail.AllowZoomDetail = false;
            this.selectedGridView.OptionsDetail.EnableMasterViewMode = false;
            this.selectedGridView.OptionsDetail.ShowDetailTabs = false;
            this.selectedGridView.OptionsSelection.MultiSelect = true;
            this.selectedGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.selectedGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            this.selectedGridView.OptionsView.ShowDetailButtons = false;
            this.selectedGridView.OptionsView.ShowFooter = true;
            this.selectedGridView.OptionsView.ShowGroupPanel = false;
            this.selectedGridView.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.selectedGridView_CustomRowCellEditForEditing);
            // 
            // colAllocationType
            // 
            this.colAllocationType.Caption = "Type";
            this.colAllocationType.ColumnEdit = this.allocationTypeLookUpEdit;
            this.colAllocationType.FieldName = "TargetType";
            this.colAllocationType.Name = "colAllocationType";
            this.colAllocationType.Visible = true;
            this.colAllocationType.VisibleIndex = 0;
            // 
            // allocationTypeLookUpEdit
            // 
            this.allocationTypeLookUpEdit.AutoHeight = false;
            this.allocationTypeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.allocationTypeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.allocationTypeLookUpEdit.DataSource = this.targetTypeBindingSource;
            this.allocationTypeLookUpEdit.DisplayMember = "DisplayName";
            this.allocationTypeLookUpEdit.Name = "allocationTypeLookUpEdit";
            this.allocationTypeLookUpEdit.NullText = "[Select Type]";
            this.allocationTypeLookUpEdit.ShowFooter = false;
            this.allocationTypeLookUpEdit.ShowHeader = false;
            this.allocationTypeLookUpEdit.ValueMember = "InternalValue";
            // 
            // targetTypeBindingSource
            // 
            this.targetTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypeInfo);
            // 
            // colTarget
            // 
            this.colTarget.Caption = "Target";
            this.colTarget.ColumnEdit = this.invoiceButtonEdit;
            this.colTarget.FieldName = "Target";
            this.colTarget.Name = "colTarget";
            this.colTarget.Visible = true;
            this.colTarget.VisibleIndex = 1;
            this.colTarget.Width = 80;
            // 
            // invoiceButtonEdit
            // 
            this.invoiceButtonEdit.AutoHeight = false;
            this.invoiceButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.invoiceButtonEdit.Name = "invoiceButtonEdit";
            // 
            // colTargetDescription
            // 
            this.colTargetDescription.Caption = "Description";
            this.colTargetDescription.FieldName = "TargetDescription";
            this.colTargetDescription.Name = "colTargetDescription";
            this.colTargetDescription.OptionsColumn.AllowEdit = false;
            this.colTargetDescription.Visible = true;
            this.colTargetDescription.VisibleIndex = 2;
            this.colTargetDescription.Width = 291;
            // 
            // colMatterDetails1
            // 
            this.colMatterDetails1.Caption = "Matter Title";
            this.colMatterDetails1.FieldName = "MatterTitle";
            this.colMatterDetails1.Name = "colMatterDetails1";
            this.colMatterDetails1.OptionsColumn.AllowEdit = false;
            this.colMatterDetails1.Width = 99;
            // 
            // colInvoiceAmount1
            // 
            this.colInvoiceAmount1.AppearanceHeader.Options.UseTextOptions = true;
            this.colInvoiceAmount1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colInvoiceAmount1.Caption = "Invoice Amount";
            this.colInvoiceAmount1.DisplayFormat.FormatString = "c2";
            this.colInvoiceAmount1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInvoiceAmount1.FieldName = "TotalAmount";
            this.colInvoiceAmount1.Name = "colInvoiceAmount1";
            this.colInvoiceAmount1.OptionsColumn.AllowEdit = false;
            this.colInvoiceAmount1.Width = 62;
            // 
            // colAmountPaid1
            // 
            this.colAmountPaid1.AppearanceHeader.Options.UseTextOptions = true;
            this.colAmountPaid1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmountPaid1.Caption = "Amount Paid";
            this.colAmountPaid1.DisplayFormat.FormatString = "c2";
            this.colAmountPaid1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmountPaid1.FieldName = "AmountPaid";
            this.colAmountPaid1.Name = "colAmountPaid1";
            this.colAmountPaid1.OptionsColumn.AllowEdit = false;
            this.colAmountPaid1.Width = 72;
            // 
            // colInvoiceBalance1
            // 
            this.colInvoiceBalance1.AppearanceHeader.Options.UseTextOptions = true;
            this.colInvoiceBalance1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colInvoiceBalance1.Caption = "Invoice Balance";
            this.colInvoiceBalance1.DisplayFormat.FormatString = "c2";
            this.colInvoiceBalance1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInvoiceBalance1.FieldName = "InvoiceBalance";
            this.colInvoiceBalance1.Name = "colInvoiceBalance1";
            this.colInvoiceBalance1.OptionsColumn.AllowEdit = false;
            this.colInvoiceBalance1.Width = 103;
            // 
            // colInvoiceNumber1
            // 
            this.colInvoiceNumber1.Caption = "Invoice Number";
            this.colInvoiceNumber1.FieldName = "InvoiceNumber";
            this.colInvoiceNumber1.Name = "colInvoiceNumber1";
            this.colInvoiceNumber1.OptionsColumn.AllowEdit = false;
            this.colInvoiceNumber1.Width = 104;
            // 
            // colInvoiceDate1
            // 
            this.colInvoiceDate1.Caption = "Invoice Date";
            this.colInvoiceDate1.DisplayFormat.FormatString = "d";
            this.colInvoiceDate1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colInvoiceDate1.FieldName = "InvoiceDate";
            this.colInvoiceDate1.Name = "colInvoiceDate1";
            this.colInvoiceDate1.OptionsColumn.AllowEdit = false;
            this.colInvoiceDate1.Width = 53;
            // 
            // colMatterTrustBalance1
            // 
            this.colMatterTrustBalance1.AppearanceCell.Options.UseTextOptions = true;
            this.colMatterTrustBalance1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colMatterTrustBalance1.AppearanceHeader.Options.UseTextOptions = true;
            this.colMatterTrustBalance1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colMatterTrustBalance1.Caption = "Available Balance";
            this.colMatterTrustBalance1.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            this.colMatterTrustBalance1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colMatterTrustBalance1.FieldName = "MatterTrustBalance";
            this.colMatterTrustBalance1.Name = "colMatterTrustBalance1";
            this.colMatterTrustBalance1.OptionsColumn.AllowEdit = false;
            this.colMatterTrustBalance1.Width = 87;
            // 
            // colAmountToPay
            // 
            this.colAmountToPay.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colAmountToPay.AppearanceCell.Options.UseFont = true;
            this.colAmountToPay.AppearanceCell.Options.UseTextOptions = true;
            this.colAmountToPay.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmountToPay.AppearanceHeader.Options.UseTextOptions = true;
            this.colAmountToPay.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmountToPay.Caption = "Transfer Amount";
            this.colAmountToPay.ColumnEdit = this.amountAppliedTextEdit;
            this.colAmountToPay.DisplayFormat.FormatString = "c2";
            this.colAmountToPay.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmountToPay.FieldName = "AmountToPay";
            this.colAmountToPay.Name = "colAmountToPay";
            this.colAmountToPay.OptionsColumn.AllowSize = false;
            this.colAmountToPay.OptionsColumn.FixedWidth = true;
            this.colAmountToPay.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "AmountToPay", "{0:c2}")});
            this.colAmountToPay.Visible = true;
            this.colAmountToPay.VisibleIndex = 7;
            this.colAmountToPay.Width = 101;
            // 
            // amountAppliedTextEdit
            // 
            this.amountAppliedTextEdit.AutoHeight = false;
            this.amountAppliedTextEdit.DisplayFormat.FormatString = "n2";
            this.amountAppliedTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.amountAppliedTextEdit.EditFormat.FormatString = "n2";
            this.amountAppliedTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.amountAppliedTextEdit.Mask.EditMask = "\\d+(\\.\\d{0,2})?";
            this.amountAppliedTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.amountAppliedTextEdit.Name = "amountAppliedTextEdit";
            this.amountAppliedTextEdit.ValidateOnEnterKey = true;
            // 
            // colUnpaidDisbursements
            // 
            this.colUnpaidDisbursements.AppearanceHeader.Options.UseTextOptions = true;
            this.colUnpaidDisbursements.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colUnpaidDisbursements.Caption = "Unpaid Disbursements";
            this.colUnpaidDisbursements.DisplayFormat.FormatString = "c2";
            this.colUnpaidDisbursements.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colUnpaidDisbursements.FieldName = "UnpaidDisbursements";
            this.colUnpaidDisbursements.Name = "colUnpaidDisbursements";
            this.colUnpaidDisbursements.OptionsColumn.AllowEdit = false;
            this.colUnpaidDisbursements.Visible = true;
            this.colUnpaidDisbursements.VisibleIndex = 6;
            this.colUnpaidDisbursements.Width = 128;
            // 
            // colClearedBalance1
            // 
            this.colClearedBalance1.AppearanceHeader.Options.UseTextOptions = true;
            this.colClearedBalance1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colClearedBalance1.Caption = "Cleared Account Balance";
            this.colClearedBalance1.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            this.colClearedBalance1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colClearedBalance1.FieldName = "ClearedTrustBalance";
            this.colClearedBalance1.Name = "colClearedBalance1";
            this.colClearedBalance1.OptionsColumn.AllowEdit = false;
            this.colClearedBalance1.Visible = true;
            this.colClearedBalance1.VisibleIndex = 5;
            this.colClearedBalance1.Width = 72;
            // 
            // colRetainedAmount1
            // 
            this.colRetainedAmount1.DisplayFormat.FormatString = "c2";
            this.colRetainedAmount1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colRetainedAmount1.FieldName = "RetainedAmount";
            this.colRetainedAmount1.Name = "colRetainedAmount1";
            this.colRetainedAmount1.OptionsColumn.AllowEdit = false;
            this.colRetainedAmount1.Width = 78;
            // 
            // colProtectedTrustAmount1
            // 
            this.colProtectedTrustAmount1.AppearanceHeader.Options.UseTextOptions = true;
            this.colProtectedTrustAmount1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colProtectedTrustAmount1.Caption = "Protected Account Amount";
            this.colProtectedTrustAmount1.DisplayFormat.FormatString = "c2";
            this.colProtectedTrustAmount1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colProtectedTrustAmount1.FieldName = "ProtectedTrustAmount";
            this.colProtectedTrustAmount1.Name = "colProtectedTrustAmount1";
            // 
            // colActingPerson1
            // 
            this.colActingPerson1.FieldName = "ActingPerson";
            this.colActingPerson1.Name = "colActingPerson1";
            // 
            // colResponsiblePerson1
            // 
            this.colResponsiblePerson1.FieldName = "ResponsiblePerson";
            this.colResponsiblePerson1.Name = "colResponsiblePerson1";
            // 
            // colBalance
            // 
            this.colBalance.AppearanceHeader.Options.UseTextOptions = true;
            this.colBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBalance.DisplayFormat.FormatString = "c2";
            this.colBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance.FieldName = "Balance";
            this.colBalance.Name = "colBalance";
            this.colBalance.OptionsColumn.AllowEdit = false;
            this.colBalance.Visible = true;
            this.colBalance.VisibleIndex = 3;
            // 
            // colUnpaidAnticipatedDisbursements1
            // 
            this.colUnpaidAnticipatedDisbursements1.DisplayFormat.FormatString = "c2";
            this.colUnpaidAnticipatedDisbursements1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colUnpaidAnticipatedDisbursements1.FieldName = "UnpaidAnticipatedDisbursements";
            this.colUnpaidAnticipatedDisbursements1.Name = "colUnpaidAnticipatedDisbursements1";
            this.colUnpaidAnticipatedDisbursements1.OptionsColumn.AllowEdit = false;
            // 
            // repositoryItemTextEdit2
            // 
            this.repositoryItemTextEdit2.AutoHeight = false;
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.AutoHeight = false;
            this.matterButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Name = "matterButtonEdit";
            // 
            // disbursementButtonEdit
            // 
            this.disbursementButtonEdit.AutoHeight = false;
            this.disbursementButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.disbursementButtonEdit.Name = "disbursementButtonEdit";
            this.disbursementButtonEdit.NullValuePrompt = "[Select Type]";
            this.disbursementButtonEdit.NullValuePromptShowForEmptyValue = true;
            // 
            // colBalanceExclTax
            // 
            this.colBalanceExclTax.AppearanceHeader.Options.UseTextOptions = true;
            this.colBalanceExclTax.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBalanceExclTax.DisplayFormat.FormatString = "c2";
            this.colBalanceExclTax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalanceExclTax.Caption = "Balance Excl Tax";
            this.colBalanceExclTax.FieldName = "BalanceExclTax";
            this.colBalanceExclTax.Name = "colBalanceExclTax";
            this.colBalanceExclTax.Visible = true;
            this.colBalanceExclTax.VisibleIndex = 4;
            this.colBalanceExclTax.OptionsColumn.AllowEdit = false;
            // 
            // colMatterTotalTrustBalance1
            // 
            this.colMatterTotalTrustBalance1.OptionsColumn.AllowEdit = false;
            this.colMatterTotalTrustBalance1.AppearanceHeader.Options.UseTextOptions = true;
            this.colMatterTotalTrustBalance1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colMatterTotalTrustBalance1.Caption = "Trust Balance";
            this.colMatterTotalTrustBalance1.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            this.colMatterTotalTrustBalance1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colMatterTotalTrustBalance1.FieldName = "MatterTotalTrustBalance";
            this.colMatterTotalTrustBalance1.Name = "colMatterTotalTrustBalance1";
            // 
            // colMatterTotalTrustBalance
            // 
            this.colMatterTotalTrustBalance.OptionsColumn.AllowEdit = false;
            this.colMatterTotalTrustBalance.AppearanceHeader.Options.UseTextOptions = true;
            this.colMatterTotalTrustBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colMatterTotalTrustBalance.Caption = "Trust Balance";
            this.colMatterTotalTrustBalance.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            this.colMatterTotalTrustBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colMatterTotalTrustBalance.FieldName = "MatterTotalTrustBalance";
            this.colMatterTotalTrustBalance.Name = "colMatterTotalTrustBalance";
            // 
            // TrustToOfficeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.autoApplyButton);
            this.Controls.Add(this.ribbonControl1);
            this.ListViewMode = LANBEREX.SmartClient.Infrastructure.Interface.Constants.ListViewModes.SelectMultipleMode;
            this.Name = "TrustToOfficeView";
            this.ShowBottomButtons = true;
            this.Size = new System.Drawing.Size(727, 501);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.ribbonControl1, 0);
            this.Controls.SetChildIndex(this.contextualRibbonControl, 0);
            this.Controls.SetChildIndex(this.entityListPanel, 0);
            this.Controls.SetChildIndex(this.autoApplyButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).EndInit();
            this.dataGridViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).EndInit();
            this.entityListPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.searchTabPage.ResumeLayout(false);
            this.selectedTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationTypeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountAppliedTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementButtonEdit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup invoiceRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem viewInvoiceBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem openMatterBarButtonItem;
        private DevExpress.XtraEditors.SimpleButton autoApplyButton;
        private DevExpress.XtraGrid.GridControl searchGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView searchGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterDisplayName;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterTitle;
        private DevExpress.XtraGrid.Columns.GridColumn colTotalAmount1;
        private DevExpress.XtraGrid.Columns.GridColumn colBalance1;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoiceNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoiceDate;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterTrustBalance;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraGrid.GridControl selectedGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView selectedGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colTarget;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterDetails1;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoiceAmount1;
        private DevExpress.XtraGrid.Columns.GridColumn colAmountPaid1;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoiceBalance1;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoiceNumber1;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoiceDate1;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterTrustBalance1;
        private DevExpress.XtraGrid.Columns.GridColumn colAmountToPay;
        private DevExpress.XtraGrid.Columns.GridColumn colUnpaidDisbursements;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn colClearedBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colClearedBalance1;
        private DevExpress.XtraGrid.Columns.GridColumn colProtectedTrustAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colProtectedTrustAmount1;
        private DevExpress.XtraGrid.Columns.GridColumn colRetainedAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colRetainedAmount1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit amountAppliedTextEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colActingPerson;
        private DevExpress.XtraGrid.Columns.GridColumn colResponsiblePerson;
        private DevExpress.XtraGrid.Columns.GridColumn colActingPerson1;
        private DevExpress.XtraGrid.Columns.GridColumn colResponsiblePerson1;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit matterButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colAllocationType;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit allocationTypeLookUpEdit;
        private System.Windows.Forms.BindingSource targetTypeBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit disbursementButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colBalance;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit invoiceButtonEdit;
        private DevExpress.XtraBars.BarButtonItem importTransferListButton;
        private DevExpress.XtraGrid.Columns.GridColumn colUnpaidAnticipatedDisbursements;
        private DevExpress.XtraGrid.Columns.GridColumn colUnpaidDisbursements1;
        private DevExpress.XtraGrid.Columns.GridColumn colUnpaidAnticipatedDisbursements1;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterTotalTrustBalance1;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterTotalTrustBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colBalanceExclTax;
    }
}
