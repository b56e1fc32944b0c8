using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    ///     ItemListView view.
    /// </summary>
    partial class LodgementListView : SmartClient.Infrastructure.Library.Views.ItemListView
    {


        #region Fields
        private LodgementSearchCriteria _criteria;
        private PageInfo _pageInfo;
        private LodgementListViewPresenter _presenter;
        private LodgementSearchBarView _searchBar;

        private IContainer components = null;

        private LodgementListViewConfig config;
        private GridControl lodgementGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView lodgementGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colOtherEntityName;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colReceivedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colStateName;
        private DevExpress.XtraGrid.Columns.GridColumn colOtherEntityAddress;
        private DevExpress.XtraGrid.Columns.GridColumn colAllocationMemo;
        private DevExpress.XtraGrid.Columns.GridColumn colTypeName;
        private DevExpress.XtraGrid.Columns.GridColumn colReason;
        private DevExpress.XtraGrid.Columns.GridColumn colAllocationTargetName;
        private BarButtonItem refreshBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage lodgementRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup lodgementRibbonPageGroup;
        private DevExpress.XtraGrid.Columns.GridColumn colPaymentMethodName;
        private DevExpress.XtraGrid.Columns.GridColumn colPaymentReference;
        private BarButtonItem createBarButtonItem;
        private BarButtonItem deleteBarButtonItem;
        private BarButtonItem modifyButtonItem;
        private BarButtonItem postBarButtonItem;
        private BarButtonItem relodgeBarButtonItem;
        private BarButtonItem lodgeBarButton;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colLodgedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colLodgedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colProcessedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colProcessedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colReceivedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colStorageID;
        private LANBEREX.SmartClient.Accounting.Views.RepositoryItemAttachmentLink attachmentItemHyperLinkEdit;
        private PopupMenu popupMenu1;
        private BarButtonItem advancedBarButtonItem;
        private DevExpress.XtraGrid.Columns.GridColumn colLodgementID;
        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LodgementListView));
            this.lodgementGridControl = new DevExpress.XtraGrid.GridControl();
            this.lodgementGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colLodgementID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStateName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOtherEntityName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReceivedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAllocationMemo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTypeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOtherEntityAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReason = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAllocationTargetName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPaymentMethodName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPaymentReference = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLodgedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLodgedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProcessedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProcessedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReceivedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStorageID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.attachmentItemHyperLinkEdit = new LANBEREX.SmartClient.Accounting.Views.RepositoryItemAttachmentLink();
            this.lodgementRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.lodgementRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.createBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.refreshBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.modifyButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.lodgeBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.postBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.advancedBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.relodgeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.deleteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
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
            ((System.ComponentModel.ISupportInitialize)(this.lodgementGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgementGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UILodgement);
            this.itemBindingSource.CurrentChanged += new System.EventHandler(this.itemBindingSource_CurrentChanged);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewPanel.Controls.Add(this.lodgementGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Size = new System.Drawing.Size(999, 391);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.refreshBarButtonItem,
            this.createBarButtonItem,
            this.deleteBarButtonItem,
            this.modifyButtonItem,
            this.postBarButtonItem,
            this.relodgeBarButtonItem,
            this.lodgeBarButton,
            this.advancedBarButtonItem});
            this.contextualRibbonControl.MaxItemId = 14;
            this.contextualRibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.lodgementRibbonPage});
            this.contextualRibbonControl.SearchEditItem.AccessibleName = "Search Item";
            this.contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
            this.contextualRibbonControl.SearchEditItem.Id = -5000;
            this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.contextualRibbonControl.Size = new System.Drawing.Size(1005, 100);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(3, 498);
            this.buttonPanel.Size = new System.Drawing.Size(1005, 26);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Location = new System.Drawing.Point(3, 121);
            this.entityListPanel.Size = new System.Drawing.Size(1005, 403);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(1005, 397);
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Size = new System.Drawing.Size(999, 391);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Size = new System.Drawing.Size(715, 285);
            // 
            // lodgementGridControl
            // 
            this.lodgementGridControl.DataSource = this.itemBindingSource;
            this.lodgementGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lodgementGridControl.Location = new System.Drawing.Point(0, 0);
            this.lodgementGridControl.MainView = this.lodgementGridView;
            this.lodgementGridControl.MenuManager = this.contextualRibbonControl;
            this.lodgementGridControl.Name = "lodgementGridControl";
            this.lodgementGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.attachmentItemHyperLinkEdit});
            this.lodgementGridControl.ShowOnlyPredefinedDetails = true;
            this.lodgementGridControl.Size = new System.Drawing.Size(999, 391);
            this.lodgementGridControl.TabIndex = 2;
            this.lodgementGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.lodgementGridView});
            // 
            // lodgementGridView
            // 
            this.lodgementGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLodgementID,
            this.colStateName,
            this.colOtherEntityName,
            this.colReceivedOn,
            this.colAmount,
            this.colAllocationMemo,
            this.colTypeName,
            this.colOtherEntityAddress,
            this.colReason,
            this.colAllocationTargetName,
            this.colPaymentMethodName,
            this.colPaymentReference,
            this.colCreatedBy,
            this.colCreatedOn,
            this.colLastUpdatedBy,
            this.colLastUpdatedOn,
            this.colLodgedBy,
            this.colLodgedOn,
            this.colProcessedBy,
            this.colProcessedOn,
            this.colReceivedBy,
            this.colStorageID});
            this.lodgementGridView.GridControl = this.lodgementGridControl;
            this.lodgementGridView.GroupCount = 1;
            this.lodgementGridView.Name = "lodgementGridView";
            this.lodgementGridView.OptionsBehavior.AutoExpandAllGroups = true;
            this.lodgementGridView.OptionsSelection.MultiSelect = true;
            this.lodgementGridView.OptionsView.ShowGroupPanel = false;
            this.lodgementGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.lodgementGridView_CustomRowCellEdit);
            this.lodgementGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.LodgementGridView_ShowingEditor);
            // 
            // colLodgementID
            // 
            this.colLodgementID.Caption = "ID";
            this.colLodgementID.FieldName = "LodgementID";
            this.colLodgementID.Name = "colLodgementID";
            // 
            // colStateName
            // 
            this.colStateName.Caption = "Status";
            this.colStateName.FieldName = "StateName";
            this.colStateName.Name = "colStateName";
            this.colStateName.GroupIndex = 0;
            // 
            // colOtherEntityName
            // 
            this.colOtherEntityName.Caption = "Received From";
            this.colOtherEntityName.FieldName = "OtherEntityName";
            this.colOtherEntityName.Name = "colOtherEntityName";
            this.colOtherEntityName.Visible = true;
            this.colOtherEntityName.VisibleIndex = 1;
            this.colOtherEntityName.Width = 145;
            // 
            // colReceivedOn
            // 
            this.colReceivedOn.DisplayFormat.FormatString = "d";
            this.colReceivedOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colReceivedOn.FieldName = "ReceivedOn";
            this.colReceivedOn.Name = "colReceivedOn";
            this.colReceivedOn.OptionsColumn.FixedWidth = true;
            this.colReceivedOn.Visible = true;
            this.colReceivedOn.VisibleIndex = 0;
            this.colReceivedOn.Width = 98;
            // 
            // colAmount
            // 
            this.colAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.colAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmount.DisplayFormat.FormatString = "c2";
            this.colAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmount.FieldName = "Amount";
            this.colAmount.Name = "colAmount";
            this.colAmount.OptionsColumn.FixedWidth = true;
            this.colAmount.Visible = true;
            this.colAmount.VisibleIndex = 4;
            // 
            // colAllocationMemo
            // 
            this.colAllocationMemo.Caption = "Allocation Memo";
            this.colAllocationMemo.FieldName = "AllocationMemo";
            this.colAllocationMemo.Name = "colAllocationMemo";
            this.colAllocationMemo.Visible = true;
            this.colAllocationMemo.VisibleIndex = 5;
            this.colAllocationMemo.Width = 145;
            // 
            // colTypeName
            // 
            this.colTypeName.Caption = "Allocation Type";
            this.colTypeName.FieldName = "TypeName";
            this.colTypeName.Name = "colTypeName";
            this.colTypeName.OptionsColumn.FixedWidth = true;
            this.colTypeName.Visible = true;
            this.colTypeName.VisibleIndex = 6;
            // 
            // colOtherEntityAddress
            // 
            this.colOtherEntityAddress.FieldName = "OtherEntityAddress";
            this.colOtherEntityAddress.Name = "colOtherEntityAddress";
            // 
            // colReason
            // 
            this.colReason.FieldName = "Reason";
            this.colReason.Name = "colReason";
            this.colReason.Visible = true;
            this.colReason.VisibleIndex = 8;
            this.colReason.Width = 148;
            // 
            // colAllocationTargetName
            // 
            this.colAllocationTargetName.Caption = "Allocate To";
            this.colAllocationTargetName.FieldName = "AllocationTargetName";
            this.colAllocationTargetName.Name = "colAllocationTargetName";
            this.colAllocationTargetName.Visible = true;
            this.colAllocationTargetName.VisibleIndex = 7;
            this.colAllocationTargetName.Width = 145;
            // 
            // colPaymentMethodName
            // 
            this.colPaymentMethodName.Caption = "Paid By";
            this.colPaymentMethodName.FieldName = "PaymentMethodName";
            this.colPaymentMethodName.Name = "colPaymentMethodName";
            this.colPaymentMethodName.OptionsColumn.FixedWidth = true;
            this.colPaymentMethodName.Visible = true;
            this.colPaymentMethodName.VisibleIndex = 2;
            // 
            // colPaymentReference
            // 
            this.colPaymentReference.Caption = "Payment Reference";
            this.colPaymentReference.FieldName = "PaymentReference";
            this.colPaymentReference.Name = "colPaymentReference";
            this.colPaymentReference.OptionsColumn.FixedWidth = true;
            this.colPaymentReference.Visible = true;
            this.colPaymentReference.VisibleIndex = 3;
            // 
            // colCreatedBy
            // 
            this.colCreatedBy.FieldName = "CreatedBy";
            this.colCreatedBy.Name = "colCreatedBy";
            // 
            // colCreatedOn
            // 
            this.colCreatedOn.FieldName = "CreatedOn";
            this.colCreatedOn.Name = "colCreatedOn";
            // 
            // colLastUpdatedBy
            // 
            this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy.Name = "colLastUpdatedBy";
            // 
            // colLastUpdatedOn
            // 
            this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn.Name = "colLastUpdatedOn";
            // 
            // colLodgedBy
            // 
            this.colLodgedBy.FieldName = "LodgedBy";
            this.colLodgedBy.Name = "colLodgedBy";
            // 
            // colLodgedOn
            // 
            this.colLodgedOn.FieldName = "LodgedOn";
            this.colLodgedOn.Name = "colLodgedOn";
            // 
            // colProcessedBy
            // 
            this.colProcessedBy.FieldName = "ProcessedBy";
            this.colProcessedBy.Name = "colProcessedBy";
            // 
            // colProcessedOn
            // 
            this.colProcessedOn.FieldName = "ProcessedOn";
            this.colProcessedOn.Name = "colProcessedOn";
            // 
            // colReceivedBy
            // 
            this.colReceivedBy.FieldName = "ReceivedBy";
            this.colReceivedBy.Name = "colReceivedBy";
            // 
            // colStorageID
            // 
            this.colStorageID.AppearanceCell.Options.UseTextOptions = true;
            this.colStorageID.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colStorageID.Caption = "Attachment";
            this.colStorageID.ColumnEdit = this.attachmentItemHyperLinkEdit;
            this.colStorageID.FieldName = "StorageID";
            this.colStorageID.MinWidth = 25;
            this.colStorageID.Name = "colStorageID";
            this.colStorageID.OptionsColumn.AllowEdit = true;
            this.colStorageID.Visible = true;
            this.colStorageID.VisibleIndex = 9;
            this.colStorageID.Width = 74;
            // 
            // attachmentItemHyperLinkEdit
            // 
            this.attachmentItemHyperLinkEdit.Name = "attachmentItemHyperLinkEdit";
            // 
            // lodgementRibbonPage
            // 
            this.lodgementRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.lodgementRibbonPageGroup});
            this.lodgementRibbonPage.Name = "lodgementRibbonPage";
            this.lodgementRibbonPage.Text = "Lodgement";
            // 
            // lodgementRibbonPageGroup
            // 
            this.lodgementRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.True;
            this.lodgementRibbonPageGroup.ItemLinks.Add(this.createBarButtonItem);
            this.lodgementRibbonPageGroup.ItemLinks.Add(this.refreshBarButtonItem);
            this.lodgementRibbonPageGroup.ItemLinks.Add(this.modifyButtonItem, true);
            this.lodgementRibbonPageGroup.ItemLinks.Add(this.lodgeBarButton);
            this.lodgementRibbonPageGroup.ItemLinks.Add(this.postBarButtonItem);
            this.lodgementRibbonPageGroup.ItemLinks.Add(this.relodgeBarButtonItem);
            this.lodgementRibbonPageGroup.ItemLinks.Add(this.deleteBarButtonItem);
            this.lodgementRibbonPageGroup.Name = "lodgementRibbonPageGroup";
            this.lodgementRibbonPageGroup.Text = "Lodgement";
            // 
            // createBarButtonItem
            // 
            this.createBarButtonItem.Caption = "Create";
            this.createBarButtonItem.Id = 7;
            this.createBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.LodgementAdd_16;
            this.createBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.LodgementAdd_32;
            this.createBarButtonItem.Name = "createBarButtonItem";
            this.createBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.createBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.createBarButtonItem_ItemClick);
            // 
            // refreshBarButtonItem
            // 
            this.refreshBarButtonItem.Caption = "Reload";
            this.refreshBarButtonItem.Id = 5;
            this.refreshBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Refresh_16;
            this.refreshBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Refresh_32;
            this.refreshBarButtonItem.Name = "refreshBarButtonItem";
            this.refreshBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.refreshBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshBarButtonItem_ItemClick);
            // 
            // modifyButtonItem
            // 
            this.modifyButtonItem.Caption = "Modify";
            this.modifyButtonItem.Id = 9;
            this.modifyButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.LodgementModify_16;
            this.modifyButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.LodgementModify_32;
            this.modifyButtonItem.Name = "modifyButtonItem";
            this.modifyButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.modifyButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.modifyButtonItem_ItemClick);
            // 
            // lodgeBarButton
            // 
            this.lodgeBarButton.Caption = "Lodge";
            this.lodgeBarButton.Id = 12;
            this.lodgeBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Note_Ok_16;
            this.lodgeBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Note_Ok_32;
            this.lodgeBarButton.Name = "lodgeBarButton";
            this.lodgeBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.lodgeBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.lodgeBarButton_ItemClick);
            // 
            // postBarButtonItem
            // 
            this.postBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.postBarButtonItem.Caption = "Process";
            this.postBarButtonItem.Description = "Post to the cashbook";
            this.postBarButtonItem.DropDownControl = this.popupMenu1;
            this.postBarButtonItem.Id = 10;
            this.postBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.OfficeReceipt_16;
            this.postBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.OfficeReceipt_32;
            this.postBarButtonItem.Name = "postBarButtonItem";
            this.postBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.postBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.postBarButtonItem_ItemClick);
            // 
            // popupMenu1
            // 
            this.popupMenu1.ItemLinks.Add(this.advancedBarButtonItem);
            this.popupMenu1.Name = "popupMenu1";
            this.popupMenu1.Ribbon = this.contextualRibbonControl;
            // 
            // advancedBarButtonItem
            // 
            this.advancedBarButtonItem.Caption = "Advanced...";
            this.advancedBarButtonItem.Id = 13;
            this.advancedBarButtonItem.Name = "advancedBarButtonItem";
            this.advancedBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.advancedBarButtonItem_ItemClick);
            // 
            // relodgeBarButtonItem
            // 
            this.relodgeBarButtonItem.Caption = "Re-Lodge";
            this.relodgeBarButtonItem.Description = "Request for additional information";
            this.relodgeBarButtonItem.Id = 11;
            this.relodgeBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.LodgementModify_16;
            this.relodgeBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.LodgementModify_32;
            this.relodgeBarButtonItem.Name = "relodgeBarButtonItem";
            this.relodgeBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.relodgeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.relodgeBarButtonItem_ItemClick);
            // 
            // deleteBarButtonItem
            // 
            this.deleteBarButtonItem.Caption = "Delete";
            this.deleteBarButtonItem.Id = 8;
            this.deleteBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.LodgementDelete_16;
            this.deleteBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.LodgementDelete_32;
            this.deleteBarButtonItem.Name = "deleteBarButtonItem";
            this.deleteBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.deleteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteBarButtonItem_ItemClick);
            // 
            // LodgementListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LodgementListView";
            this.Size = new System.Drawing.Size(1011, 527);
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
            ((System.ComponentModel.ISupportInitialize)(this.lodgementGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgementGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion



        #region LodgementListViewConfig Class

        [DataContract]
        private class LodgementListViewConfig : BaseConfig
        {
            #region ManageViewLayout Property

            [DataMember]
            public byte[] ManageViewLayout { get; set; }

            #endregion
        }

        #endregion
    }
}
