namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class PurchaseListView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurchaseListView));
            this.disbursementGridControl = new DevExpress.XtraGrid.GridControl();
            this.disbursementGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colJournalID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.journalLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.journalsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colEntryDate1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDueDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSupplierName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSupplierReference1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotalAmountIncTax1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPaymentStatusName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReferenceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colComment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBalance1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDisbursementSetID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStorageID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.attachmentItemHyperLinkEdit = new RepositoryItemAttachmentLink();
            this.selectorGridView = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colEntryDate = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSupplierName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSupplierReference = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colTotalAmountIncTax = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colBalance = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.contextRibbonPageCategory = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.supplierRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.recordDisbursementBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.payDisbursementBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.openDisbursementBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.issueCreditNoteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.applyCreditBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.cancelDisbursementBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.bulkPaymentBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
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
            ((System.ComponentModel.ISupportInitialize)(this.disbursementGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectorGridView)).BeginInit();
            this.SuspendLayout();
            // itemBindingSource
            this.itemBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.FormattedDisbursementSet);
            // dataGridViewPanel
            this.dataGridViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewPanel.Controls.Add(this.disbursementGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Size = new System.Drawing.Size(877, 297);
            // contextualRibbonControl
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.recordDisbursementBarButtonItem,
            this.payDisbursementBarButtonItem,
            this.cancelDisbursementBarButtonItem,
            this.openDisbursementBarButtonItem,
            this.applyCreditBarButton,
            this.issueCreditNoteBarButtonItem,
            this.bulkPaymentBarButtonItem});
            this.contextualRibbonControl.MaxItemId = 14;
            this.contextualRibbonControl.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            this.contextRibbonPageCategory});
            this.contextualRibbonControl.SearchEditItem.AccessibleName = "Search Item";
            this.contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
            this.contextualRibbonControl.SearchEditItem.Id = -5000;
            this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.contextualRibbonControl.Size = new System.Drawing.Size(879, 100);
            // buttonPanel
            this.buttonPanel.Location = new System.Drawing.Point(3, 405);
            this.buttonPanel.Size = new System.Drawing.Size(879, 26);
            // entityListPanel
            this.entityListPanel.Location = new System.Drawing.Point(3, 126);
            this.entityListPanel.Size = new System.Drawing.Size(879, 305);
            // xtraTabControl1
            this.xtraTabControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.xtraTabControl1.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(879, 299);
            // searchTabPage
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Size = new System.Drawing.Size(877, 297);
            this.searchTabPage.Text = "Search Result (0)";
            // selectedTabPage
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Size = new System.Drawing.Size(719, 284);
            // disbursementGridControl
            this.disbursementGridControl.DataSource = this.itemBindingSource;
            this.disbursementGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.disbursementGridControl.Location = new System.Drawing.Point(0, 0);
            this.disbursementGridControl.MainView = this.disbursementGridView;
            this.disbursementGridControl.Name = "disbursementGridControl";
            this.disbursementGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.attachmentItemHyperLinkEdit,
            this.journalLookUpEdit});
            this.disbursementGridControl.ShowOnlyPredefinedDetails = true;
            this.disbursementGridControl.Size = new System.Drawing.Size(877, 297);
            this.disbursementGridControl.TabIndex = 0;
            this.disbursementGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.disbursementGridView,
            this.selectorGridView});
            // disbursementGridView
            this.disbursementGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.disbursementGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.disbursementGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colJournalID,
            this.colEntryDate1,
            this.colDueDate,
            this.colSupplierName1,
            this.colSupplierReference1,
            this.colTotalAmountIncTax1,
            this.colPaymentStatusName,
            this.colReferenceNumber,
            this.colComment,
            this.colBalance1,
            this.colLastUpdatedOn,
            this.colLastUpdatedBy,
            this.colCreatedBy,
            this.colCreatedOn,
            this.colOriginalDate,
            this.colDisbursementSetID,
            this.colStorageID});
            this.disbursementGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.disbursementGridView.GridControl = this.disbursementGridControl;
            this.disbursementGridView.Name = "disbursementGridView";
            this.disbursementGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.disbursementGridView.OptionsSelection.MultiSelect = true;
            this.disbursementGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.disbursementGridView.OptionsView.ShowGroupPanel = false;
            this.disbursementGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.disbursementGridView_CustomRowCellEdit);
            this.disbursementGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.disbursementGridView_FocusedRowChanged);
            this.disbursementGridView.DoubleClick += new System.EventHandler(this.disbursementGridView_DoubleClick);
            this.disbursementGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.DisbursementGridView_ShowingEditor);
            // colJournalID
            this.colJournalID.Caption = "Journal";
            this.colJournalID.ColumnEdit = this.journalLookUpEdit;
            this.colJournalID.FieldName = "JournalID";
            this.colJournalID.Name = "colJournalID";
            this.colJournalID.OptionsColumn.FixedWidth = true;
            this.colJournalID.Visible = true;
            this.colJournalID.VisibleIndex = 0;
            this.colJournalID.Width = 79;
            // journalLookUpEdit
            this.journalLookUpEdit.AutoHeight = false;
            this.journalLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.journalLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "Journal Name", 150, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalType", "Journal Type", 72, DevExpress.Utils.FormatType.Numeric, "", true, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.journalLookUpEdit.DataSource = this.journalsBindingSource;
            this.journalLookUpEdit.DisplayMember = "JournalName";
            this.journalLookUpEdit.Name = "journalLookUpEdit";
            this.journalLookUpEdit.ShowFooter = false;
            this.journalLookUpEdit.ShowHeader = false;
            this.journalLookUpEdit.ValueMember = "JournalID";
            // journalsBindingSource
            this.journalsBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // colEntryDate1
            this.colEntryDate1.Caption = "Entry Date";
            this.colEntryDate1.FieldName = "EntryDate";
            this.colEntryDate1.Name = "colEntryDate1";
            this.colEntryDate1.OptionsColumn.FixedWidth = true;
            this.colEntryDate1.Visible = true;
            this.colEntryDate1.VisibleIndex = 1;
            this.colEntryDate1.Width = 83;
            // colDueDate
            this.colDueDate.FieldName = "DueDate";
            this.colDueDate.Name = "colDueDate";
            this.colDueDate.Visible = true;
            this.colDueDate.VisibleIndex = 13;
            this.colDueDate.Width = 65;
            // colSupplierName1
            this.colSupplierName1.Caption = "Supplier";
            this.colSupplierName1.FieldName = "SupplierName";
            this.colSupplierName1.Name = "colSupplierName1";
            this.colSupplierName1.OptionsColumn.FixedWidth = true;
            this.colSupplierName1.Visible = true;
            this.colSupplierName1.VisibleIndex = 4;
            this.colSupplierName1.Width = 118;
            // colSupplierReference1
            this.colSupplierReference1.Caption = "Supplier Ref";
            this.colSupplierReference1.FieldName = "SupplierRef";
            this.colSupplierReference1.Name = "colSupplierReference1";
            this.colSupplierReference1.Visible = true;
            this.colSupplierReference1.VisibleIndex = 5;
            this.colSupplierReference1.Width = 64;
            // colTotalAmountIncTax1
            this.colTotalAmountIncTax1.AppearanceHeader.Options.UseTextOptions = true;
            this.colTotalAmountIncTax1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTotalAmountIncTax1.Caption = "Total";
            this.colTotalAmountIncTax1.DisplayFormat.FormatString = "c2";
            this.colTotalAmountIncTax1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTotalAmountIncTax1.FieldName = "TotalAmount";
            this.colTotalAmountIncTax1.Name = "colTotalAmountIncTax1";
            this.colTotalAmountIncTax1.OptionsColumn.FixedWidth = true;
            this.colTotalAmountIncTax1.Visible = true;
            this.colTotalAmountIncTax1.VisibleIndex = 7;
            this.colTotalAmountIncTax1.Width = 73;
            // colPaymentStatusName
            this.colPaymentStatusName.Caption = "Payment Status";
            this.colPaymentStatusName.FieldName = "PaymentStatusName";
            this.colPaymentStatusName.Name = "colPaymentStatusName";
            this.colPaymentStatusName.OptionsColumn.FixedWidth = true;
            this.colPaymentStatusName.Visible = true;
            this.colPaymentStatusName.VisibleIndex = 8;
            this.colPaymentStatusName.Width = 63;
            // colReferenceNumber
            this.colReferenceNumber.Caption = "Reference";
            this.colReferenceNumber.FieldName = "ReferenceNumber";
            this.colReferenceNumber.Name = "colReferenceNumber";
            this.colReferenceNumber.OptionsColumn.FixedWidth = true;
            this.colReferenceNumber.Visible = true;
            this.colReferenceNumber.VisibleIndex = 3;
            this.colReferenceNumber.Width = 81;
            // colComment
            this.colComment.FieldName = "Comment";
            this.colComment.Name = "colComment";
            this.colComment.Visible = true;
            this.colComment.VisibleIndex = 6;
            // colBalance1
            this.colBalance1.AppearanceHeader.Options.UseTextOptions = true;
            this.colBalance1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBalance1.Caption = "Balance";
            this.colBalance1.DisplayFormat.FormatString = "c2";
            this.colBalance1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance1.FieldName = "Balance";
            this.colBalance1.Name = "colBalance1";
            this.colBalance1.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colBalance1.OptionsColumn.FixedWidth = true;
            this.colBalance1.Visible = true;
            this.colBalance1.VisibleIndex = 9;
            // colLastUpdatedOn
            this.colLastUpdatedOn.Caption = "Updated On";
            this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn.Name = "colLastUpdatedOn";
            this.colLastUpdatedOn.OptionsColumn.FixedWidth = true;
            this.colLastUpdatedOn.Visible = true;
            this.colLastUpdatedOn.VisibleIndex = 11;
            // colLastUpdatedBy
            this.colLastUpdatedBy.Caption = "Updated By";
            this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy.Name = "colLastUpdatedBy";
            this.colLastUpdatedBy.OptionsColumn.FixedWidth = true;
            this.colLastUpdatedBy.Visible = true;
            this.colLastUpdatedBy.VisibleIndex = 12;
            // colCreatedBy
            this.colCreatedBy.Caption = "Entered By";
            this.colCreatedBy.FieldName = "CreatedBy";
            this.colCreatedBy.Name = "colCreatedBy";
            // colCreatedOn
            this.colCreatedOn.Caption = "Entered On";
            this.colCreatedOn.FieldName = "CreatedOn";
            this.colCreatedOn.Name = "colCreatedOn";
            // colOriginalDate
            this.colOriginalDate.DisplayFormat.FormatString = "d";
            this.colOriginalDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colOriginalDate.FieldName = "OriginalDate";
            this.colOriginalDate.Name = "colOriginalDate";
            this.colOriginalDate.OptionsColumn.FixedWidth = true;
            this.colOriginalDate.Visible = true;
            this.colOriginalDate.VisibleIndex = 2;
            // colDisbursementSetID
            this.colDisbursementSetID.Caption = "Purchase ID";
            this.colDisbursementSetID.FieldName = "DisbursementSetID";
            this.colDisbursementSetID.Name = "colDisbursementSetID";
            // colStorageID
            this.colStorageID.AppearanceCell.Options.UseTextOptions = true;
            this.colStorageID.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colStorageID.Caption = "Attachment";
            this.colStorageID.ColumnEdit = this.attachmentItemHyperLinkEdit;
            this.colStorageID.FieldName = "StorageID";
            this.colStorageID.MinWidth = 25;
            this.colStorageID.Name = "colStorageID";
            this.colStorageID.Visible = true;
            this.colStorageID.VisibleIndex = 10;
            this.colStorageID.Width = 74;
            // attachmentItemHyperLinkEdit
            this.attachmentItemHyperLinkEdit.AutoHeight = false;
            this.attachmentItemHyperLinkEdit.Caption = "Open";
            this.attachmentItemHyperLinkEdit.Name = "attachmentItemHyperLinkEdit";
            this.attachmentItemHyperLinkEdit.SingleClick = true;
            // selectorGridView
            this.selectorGridView.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.selectorGridView.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colEntryDate,
            this.colSupplierName,
            this.colSupplierReference,
            this.colTotalAmountIncTax,
            this.colBalance});
            this.selectorGridView.GridControl = this.disbursementGridControl;
            this.selectorGridView.Name = "selectorGridView";
            this.selectorGridView.OptionsBehavior.Editable = false;
            this.selectorGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.selectorGridView.OptionsView.ColumnAutoWidth = true;
            this.selectorGridView.OptionsView.ShowBands = false;
            this.selectorGridView.OptionsView.ShowGroupPanel = false;
            // gridBand1
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Columns.Add(this.colEntryDate);
            this.gridBand1.Columns.Add(this.colSupplierName);
            this.gridBand1.Columns.Add(this.colSupplierReference);
            this.gridBand1.Columns.Add(this.colTotalAmountIncTax);
            this.gridBand1.Columns.Add(this.colBalance);
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 0;
            this.gridBand1.Width = 375;
            // colEntryDate
            this.colEntryDate.Caption = "Date";
            this.colEntryDate.FieldName = "EntryDate";
            this.colEntryDate.Name = "colEntryDate";
            this.colEntryDate.Visible = true;
            // colSupplierName
            this.colSupplierName.Caption = "Supplier";
            this.colSupplierName.FieldName = "SupplierName";
            this.colSupplierName.Name = "colSupplierName";
            this.colSupplierName.Visible = true;
            // colSupplierReference
            this.colSupplierReference.Caption = "Invoice";
            this.colSupplierReference.FieldName = "SupplierRef";
            this.colSupplierReference.Name = "colSupplierReference";
            this.colSupplierReference.Visible = true;
            // colTotalAmountIncTax
            this.colTotalAmountIncTax.Caption = "Total";
            this.colTotalAmountIncTax.DisplayFormat.FormatString = "c2";
            this.colTotalAmountIncTax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTotalAmountIncTax.FieldName = "TotalAmount";
            this.colTotalAmountIncTax.Name = "colTotalAmountIncTax";
            this.colTotalAmountIncTax.Visible = true;
            // colBalance
            this.colBalance.Caption = "Balance";
            this.colBalance.DisplayFormat.FormatString = "c2";
            this.colBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance.FieldName = "Balance";
            this.colBalance.Name = "colBalance";
            this.colBalance.Visible = true;
            // contextRibbonPageCategory
            this.contextRibbonPageCategory.Name = "contextRibbonPageCategory";
            this.contextRibbonPageCategory.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.contextRibbonPageCategory.Text = "Disbursements";
            // ribbonPage1
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.supplierRibbonPageGroup});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "Purchases";
            // supplierRibbonPageGroup
            this.supplierRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.supplierRibbonPageGroup.ItemLinks.Add(this.recordDisbursementBarButtonItem);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.payDisbursementBarButtonItem);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.openDisbursementBarButtonItem);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.issueCreditNoteBarButtonItem, true);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.applyCreditBarButton);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.cancelDisbursementBarButtonItem, true);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.bulkPaymentBarButtonItem);
            this.supplierRibbonPageGroup.Name = "supplierRibbonPageGroup";
            this.supplierRibbonPageGroup.Text = "Purchases";
            // recordDisbursementBarButtonItem
            this.recordDisbursementBarButtonItem.Caption = "Record Purchase";
            this.recordDisbursementBarButtonItem.Id = 5;
            this.recordDisbursementBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("recordDisbursementBarButtonItem.ImageOptions.Image")));
            this.recordDisbursementBarButtonItem.Name = "recordDisbursementBarButtonItem";
            this.recordDisbursementBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.recordDisbursementBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.recordDisbursementBarButtonItem_ItemClick);
            // payDisbursementBarButtonItem
            this.payDisbursementBarButtonItem.Caption = "Record Payment";
            this.payDisbursementBarButtonItem.Id = 6;
            this.payDisbursementBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("payDisbursementBarButtonItem.ImageOptions.Image")));
            this.payDisbursementBarButtonItem.Name = "payDisbursementBarButtonItem";
            this.payDisbursementBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.payDisbursementBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.payDisbursementBarButtonItem_ItemClick);
            // openDisbursementBarButtonItem
            this.openDisbursementBarButtonItem.Caption = "Edit  Purchase";
            this.openDisbursementBarButtonItem.Id = 8;
            this.openDisbursementBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("openDisbursementBarButtonItem.ImageOptions.Image")));
            this.openDisbursementBarButtonItem.Name = "openDisbursementBarButtonItem";
            this.openDisbursementBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.openDisbursementBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.editDisbursementBarButtonItem_ItemClick);
            // issueCreditNoteBarButtonItem
            this.issueCreditNoteBarButtonItem.Caption = "Record Credit Note";
            this.issueCreditNoteBarButtonItem.Id = 12;
            this.issueCreditNoteBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Note_New_16;
            this.issueCreditNoteBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Note_New_32;
            this.issueCreditNoteBarButtonItem.Name = "issueCreditNoteBarButtonItem";
            this.issueCreditNoteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.issueCreditNoteBarButtonItem_ItemClick);
            // applyCreditBarButton
            this.applyCreditBarButton.Caption = "Apply Credits";
            this.applyCreditBarButton.Id = 11;
            this.applyCreditBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Notice_32;
            this.applyCreditBarButton.Name = "applyCreditBarButton";
            this.applyCreditBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.applyCreditBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.applyCreditBarButton_ItemClick);
            // cancelDisbursementBarButtonItem
            this.cancelDisbursementBarButtonItem.Caption = "Cancel Purchase";
            this.cancelDisbursementBarButtonItem.Id = 7;
            this.cancelDisbursementBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("cancelDisbursementBarButtonItem.ImageOptions.Image")));
            this.cancelDisbursementBarButtonItem.Name = "cancelDisbursementBarButtonItem";
            this.cancelDisbursementBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.cancelDisbursementBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cancelDisbursementBarButtonItem_ItemClick);
            // bulkPaymentBarButtonItem
            this.bulkPaymentBarButtonItem.Caption = "Bulk Payment";
            this.bulkPaymentBarButtonItem.Id = 13;
            this.bulkPaymentBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.money_envelope;
            this.bulkPaymentBarButtonItem.Name = "bulkPaymentBarButtonItem";
            this.bulkPaymentBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bulkPaymentBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bulkPaymentBarButtonItem_ItemClick);
            // PurchaseListView
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "PurchaseListView";
            this.Size = new System.Drawing.Size(885, 434);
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
            ((System.ComponentModel.ISupportInitialize)(this.disbursementGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectorGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraGrid.GridControl disbursementGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView disbursementGridView;
        private DevExpress.XtraBars.BarButtonItem recordDisbursementBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem payDisbursementBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem cancelDisbursementBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem openDisbursementBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageCategory contextRibbonPageCategory;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colStorageID;
        private DevExpress.XtraBars.BarButtonItem applyCreditBarButton;
        private DevExpress.XtraGrid.Columns.GridColumn colDueDate;
        private System.Windows.Forms.BindingSource journalsBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colJournalID;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit journalLookUpEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colComment;
        private DevExpress.XtraBars.BarButtonItem issueCreditNoteBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup supplierRibbonPageGroup;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalDate;
        private DevExpress.XtraGrid.Columns.GridColumn colDisbursementSetID;
        private RepositoryItemAttachmentLink attachmentItemHyperLinkEdit;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView selectorGridView;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colBalance;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colEntryDate;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSupplierName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSupplierReference;
        private DevExpress.XtraGrid.Columns.GridColumn colEntryDate1;
        private DevExpress.XtraGrid.Columns.GridColumn colSupplierName1;
        private DevExpress.XtraGrid.Columns.GridColumn colSupplierReference1;
        private DevExpress.XtraGrid.Columns.GridColumn colTotalAmountIncTax1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTotalAmountIncTax;
        private DevExpress.XtraGrid.Columns.GridColumn colPaymentStatusName;
        private DevExpress.XtraGrid.Columns.GridColumn colReferenceNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colBalance1;
        private DevExpress.XtraBars.BarButtonItem bulkPaymentBarButtonItem;
    }
}
