using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Infrastructure.Interface;
using IxmeVex.Accounting.Ireland.Client.DataTypes;
using LANBEREX.Accounting.Interface.DataTypes;

namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    partial class InterestToTrustView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InterestToTrustView));
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.openMatterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.importTransferListButton = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.invoiceRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.autoApplyButton = new DevExpress.XtraEditors.SimpleButton();
            this.searchGridControl = new DevExpress.XtraGrid.GridControl();
            this.searchGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colMatterDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterDisplayName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterTitle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterTitle1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInterestToPay = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInterestToPay1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterTrustBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClearedBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProtectedTrustAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProtectedTrustAmount1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRetainedAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRetainedAmount1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActingPerson = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colResponsiblePerson = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnpaidAnticipatedDisbursements = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnpaidAnticipatedDisbursements1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnpaidDisbursements1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.selectedGridControl = new DevExpress.XtraGrid.GridControl();
            this.selectedGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colMatterTrustBalance1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmountToPay = new DevExpress.XtraGrid.Columns.GridColumn();
            this.amountAppliedTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colClearedBalance1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActingPerson1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colResponsiblePerson1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.matterButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.allocationTypeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.targetTypeBindingSource = new System.Windows.Forms.BindingSource();
            this.disbursementButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.invoiceButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colTargetDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTarget = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAllocationType = new DevExpress.XtraGrid.Columns.GridColumn();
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
            ((System.ComponentModel.ISupportInitialize)(this.amountAppliedTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationTypeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceButtonEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(UITrustInterestTarget);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
            this.dataGridViewPanel.Controls.Add(this.searchGridControl);
            this.dataGridViewPanel.Dock = DockStyle.Fill;
            this.dataGridViewPanel.Margin = new Padding(4);
            this.dataGridViewPanel.Size = new Size(713, 310);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Location = new Point(4, 122);
            this.contextualRibbonControl.Margin = new Padding(4);
            this.contextualRibbonControl.SearchEditItem.Alignment = BarItemLinkAlignment.Right;
            this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
            this.contextualRibbonControl.SearchEditItem.Id = -5000;
            this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DefaultBoolean.True;
            this.contextualRibbonControl.Size = new Size(719, 0);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new Point(4, 471);
            this.buttonPanel.Margin = new Padding(2, 2, 2, 2);
            this.buttonPanel.Size = new Size(719, 26);
            // 
            // selectionBindingSource
            // 
            this.selectionBindingSource.AllowNew = true;
            this.selectionBindingSource.DataSource = typeof(IxmeVex.Accounting.Ireland.Client.DataTypes.UITrustInterestTarget);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Location = new Point(4, 122);
            this.entityListPanel.Margin = new Padding(4);
            this.entityListPanel.Padding = new Padding(0, 4, 0, 4);
            this.entityListPanel.Size = new Size(719, 349);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new Point(0, 4);
            this.xtraTabControl1.Margin = new Padding(4);
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.ShowTabHeader = DefaultBoolean.True;
            this.xtraTabControl1.Size = new Size(719, 341);
            this.xtraTabControl1.TabStop = true;
            this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Margin = new Padding(4);
            this.searchTabPage.Size = new Size(713, 310);
            this.searchTabPage.Text = "Calculated (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.Controls.Add(this.selectedGridControl);
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Margin = new Padding(4);
            this.selectedTabPage.PageVisible = true;
            this.selectedTabPage.Size = new Size(571, 254);
            this.selectedTabPage.Text = "Post (0)";
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonText = null;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem,
            this.openMatterBarButtonItem,
            this.importTransferListButton});
            this.ribbonControl1.Location = new Point(4, 27);
            this.ribbonControl1.MaxItemId = 4;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Hide;
            this.ribbonControl1.Size = new Size(719, 95);
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl1.Visible = false;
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
            this.importTransferListButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("importTransferListButton.ImageOptions.LargeImage")));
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
            this.invoiceRibbonPageGroup.ItemLinks.Add(this.openMatterBarButtonItem);
            this.invoiceRibbonPageGroup.ItemLinks.Add(this.importTransferListButton);
            this.invoiceRibbonPageGroup.Name = "invoiceRibbonPageGroup";
            this.invoiceRibbonPageGroup.ShowCaptionButton = false;
            this.invoiceRibbonPageGroup.Text = "Trust to Office";
            // 
            // autoApplyButton
            // 
            this.autoApplyButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.autoApplyButton.Location = new Point(644, 472);
            this.autoApplyButton.Name = "autoApplyButton";
            this.autoApplyButton.Size = new Size(75, 23);
            this.autoApplyButton.TabIndex = 3;
            this.autoApplyButton.Text = "Post";
            this.autoApplyButton.Click += new System.EventHandler(this.postInterestButton_Click);
            // 
            // searchGridControl
            // 
            this.searchGridControl.DataSource = this.itemBindingSource;
            this.searchGridControl.Dock = DockStyle.Fill;
            this.searchGridControl.Location = new Point(0, 0);
            this.searchGridControl.MainView = this.searchGridView;
            this.searchGridControl.Name = "searchGridControl";
            this.searchGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
            this.searchGridControl.Size = new Size(713, 310);
            this.searchGridControl.TabIndex = 11;
            this.searchGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.searchGridView});
            // 
            // searchGridView
            // 
            this.searchGridView.Appearance.EvenRow.BackColor = Color.WhiteSmoke;
            this.searchGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.searchGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colMatterDisplayName,
            this.colMatterTitle,
            this.colInterestToPay,
            this.colMatterTrustBalance,
            this.colClearedBalance,
            this.colProtectedTrustAmount,
            this.colRetainedAmount,
            this.colActingPerson,
            this.colResponsiblePerson,
            this.colUnpaidAnticipatedDisbursements,
            this.colUnpaidDisbursements1});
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
            // colInterestToPay
            // 
            this.colInterestToPay.Caption = "Calculated Interest";
            this.colInterestToPay.DisplayFormat.FormatString = "{0:c2}";
            this.colInterestToPay.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInterestToPay.FieldName = "AmountToPay";
            this.colInterestToPay.Name = "colInterestToPay";
            this.colInterestToPay.Visible = true;
            this.colInterestToPay.VisibleIndex = 2;
            this.colInterestToPay.Width = 94;
            // 
            // colMatterTrustBalance
            // 
            this.colMatterTrustBalance.AppearanceCell.Options.UseTextOptions = true;
            this.colMatterTrustBalance.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colMatterTrustBalance.AppearanceHeader.Options.UseTextOptions = true;
            this.colMatterTrustBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colMatterTrustBalance.Caption = "Trust Balance";
            this.colMatterTrustBalance.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            this.colMatterTrustBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colMatterTrustBalance.FieldName = "MatterTrustBalance";
            this.colMatterTrustBalance.Name = "colMatterTrustBalance";
            this.colMatterTrustBalance.Width = 81;
            // 
            // colClearedBalance
            // 
            this.colClearedBalance.AppearanceHeader.Options.UseTextOptions = true;
            this.colClearedBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colClearedBalance.Caption = "Cleared Trust Balance";
            this.colClearedBalance.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            this.colClearedBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colClearedBalance.FieldName = "ClearedTrustBalance";
            this.colClearedBalance.Name = "colClearedBalance";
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
            // 
            // colRetainedAmount
            // 
            this.colRetainedAmount.DisplayFormat.FormatString = "c2";
            this.colRetainedAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colRetainedAmount.FieldName = "RetainedAmount";
            this.colRetainedAmount.Name = "colRetainedAmount";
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
            this.selectedGridControl.Dock = DockStyle.Fill;
            this.selectedGridControl.Location = new Point(0, 0);
            this.selectedGridControl.MainView = this.selectedGridView;
            this.selectedGridControl.Name = "selectedGridControl";
            this.selectedGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit2,
            this.amountAppliedTextEdit,
            this.matterButtonEdit,
            this.allocationTypeLookUpEdit,
            this.disbursementButtonEdit,
            this.invoiceButtonEdit});
            this.selectedGridControl.Size = new Size(571, 254);
            this.selectedGridControl.TabIndex = 12;
            this.selectedGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.selectedGridView});
            // 
            // selectedGridView
            // 
            this.selectedGridView.Appearance.EvenRow.BackColor = Color.WhiteSmoke;
            this.selectedGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.selectedGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colMatterDisplayName1,
            this.colMatterTitle1,
            this.colInterestToPay1,
            this.colMatterTrustBalance1,
            this.colClearedBalance1,
            this.colProtectedTrustAmount1,
            this.colRetainedAmount1,
            this.colActingPerson1,
            this.colResponsiblePerson1,
            this.colUnpaidAnticipatedDisbursements1,
            this.colUnpaidDisbursements1});
            this.selectedGridView.GridControl = this.selectedGridControl;
            this.selectedGridView.Name = "selectedGridView";
            this.selectedGridView.OptionsBehavior.AllowIncrementalSearch = true;
            this.selectedGridView.OptionsCustomization.AllowGroup = false;
            this.selectedGridView.OptionsDetail.AllowZoomDetail = false;
            this.selectedGridView.OptionsDetail.EnableMasterViewMode = false;
            this.selectedGridView.OptionsDetail.ShowDetailTabs = false;
            this.selectedGridView.OptionsSelection.MultiSelect = true;
            this.selectedGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.selectedGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
            this.selectedGridView.OptionsView.ShowDetailButtons = false;
            this.selectedGridView.OptionsView.ShowFooter = true;
            this.selectedGridView.OptionsView.ShowGroupPanel = false;
            // 
            // colMatterDisplayName1
            // 
            this.colMatterDisplayName1.Caption = "Matter";
            this.colMatterDisplayName1.FieldName = "MatterDisplayName";
            this.colMatterDisplayName1.Name = "colMatterDisplayName1";
            this.colMatterDisplayName1.OptionsColumn.AllowEdit = false;
            this.colMatterDisplayName1.Visible = true;
            this.colMatterDisplayName1.VisibleIndex = 0;
            this.colMatterDisplayName1.Width = 84;
            // 
            // colMatterTitle1
            // 
            this.colMatterTitle1.Caption = "Matter Title";
            this.colMatterTitle1.FieldName = "MatterTitle";
            this.colMatterTitle1.Name = "colMatterTitle1";
            this.colMatterTitle1.Visible = true;
            this.colMatterTitle1.VisibleIndex = 1;
            this.colMatterTitle1.Width = 146;
            // 
            // colInterestToPay1
            // 
            this.colInterestToPay1.Caption = "Calculated Interest";
            this.colInterestToPay1.DisplayFormat.FormatString = "{0:c2}";
            this.colInterestToPay1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInterestToPay1.FieldName = "AmountToPay";
            this.colInterestToPay1.Name = "colInterestToPay1";
            this.colInterestToPay1.Visible = true;
            this.colInterestToPay1.VisibleIndex = 2;
            this.colInterestToPay1.Width = 94;
            // 
            // colMatterTrustBalance1
            // 
            this.colMatterTrustBalance1.AppearanceCell.Options.UseTextOptions = true;
            this.colMatterTrustBalance1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colMatterTrustBalance1.AppearanceHeader.Options.UseTextOptions = true;
            this.colMatterTrustBalance1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colMatterTrustBalance1.Caption = "Trust Balance";
            this.colMatterTrustBalance1.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            this.colMatterTrustBalance1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colMatterTrustBalance1.FieldName = "MatterTrustBalance";
            this.colMatterTrustBalance1.Name = "colMatterTrustBalance1";
            this.colMatterTrustBalance1.Width = 81;
            // 
            // colClearedBalance1
            // 
            this.colClearedBalance1.AppearanceHeader.Options.UseTextOptions = true;
            this.colClearedBalance1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colClearedBalance1.Caption = "Cleared Trust Balance";
            this.colClearedBalance1.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            this.colClearedBalance1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colClearedBalance1.FieldName = "ClearedTrustBalance";
            this.colClearedBalance1.Name = "colClearedBalance1";
            // 
            // colProtectedTrustAmount1
            // 
            this.colProtectedTrustAmount1.AppearanceHeader.Options.UseTextOptions = true;
            this.colProtectedTrustAmount1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colProtectedTrustAmount1.Caption = "Protected Trust Amount";
            this.colProtectedTrustAmount1.DisplayFormat.FormatString = "{0:c2}";
            this.colProtectedTrustAmount1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colProtectedTrustAmount1.FieldName = "ProtectedTrustAmount";
            this.colProtectedTrustAmount1.Name = "colProtectedTrustAmount1";
            // 
            // colRetainedAmount1
            // 
            this.colRetainedAmount1.DisplayFormat.FormatString = "c2";
            this.colRetainedAmount1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colRetainedAmount1.FieldName = "RetainedAmount";
            this.colRetainedAmount1.Name = "colRetainedAmount1";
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
            // colUnpaidAnticipatedDisbursements1
            // 
            this.colUnpaidAnticipatedDisbursements1.DisplayFormat.FormatString = "c2";
            this.colUnpaidAnticipatedDisbursements1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colUnpaidAnticipatedDisbursements1.FieldName = "UnpaidAnticipatedDisbursements";
            this.colUnpaidAnticipatedDisbursements1.Name = "colUnpaidAnticipatedDisbursements1";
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
            this.colBalance.VisibleIndex = 0;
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
            // disbursementButtonEdit
            // 
            this.disbursementButtonEdit.AutoHeight = false;
            this.disbursementButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.disbursementButtonEdit.Name = "disbursementButtonEdit";
            this.disbursementButtonEdit.NullValuePrompt = "[Select Type]";
            this.disbursementButtonEdit.NullValuePromptShowForEmptyValue = true;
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
            this.colTargetDescription.Width = 291;
            // 
            // colTarget
            // 
            this.colTarget.Caption = "Target";
            this.colTarget.FieldName = "Target";
            this.colTarget.Name = "colTarget";
            this.colTarget.Width = 80;
            // 
            // colAllocationType
            // 
            this.colAllocationType.Caption = "Type";
            this.colAllocationType.FieldName = "TargetType";
            this.colAllocationType.Name = "colAllocationType";
            // 
            // InterestToTrustView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.autoApplyButton);
            this.Controls.Add(this.ribbonControl1);
            this.ListViewMode = LANBEREX.SmartClient.Infrastructure.Interface.Constants.ListViewModes.SearchingOnly;
            this.Margin = new Padding(5);
            this.Name = "InterestToTrustView";
            this.Padding = new Padding(4);
            this.ShowBottomButtons = true;
            this.Size = new Size(727, 501);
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
            ((System.ComponentModel.ISupportInitialize)(this.amountAppliedTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationTypeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceButtonEdit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup invoiceRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem openMatterBarButtonItem;
        private SimpleButton autoApplyButton;
        private GridControl searchGridControl;
        private GridView searchGridView;
        private GridColumn colMatterDisplayName;
        private GridColumn colMatterDisplayName1;
        private GridColumn colMatterTitle;
        private GridColumn colMatterTitle1;
        private GridColumn colMatterTrustBalance;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private GridControl selectedGridControl;
        private GridView selectedGridView;
        private GridColumn colMatterTrustBalance1;
        private GridColumn colAmountToPay;
        private RepositoryItemTextEdit repositoryItemTextEdit2;
        private GridColumn colClearedBalance;
        private GridColumn colClearedBalance1;
        private GridColumn colProtectedTrustAmount;
        private GridColumn colProtectedTrustAmount1;
        private GridColumn colRetainedAmount;
        private GridColumn colRetainedAmount1;
        private RepositoryItemTextEdit amountAppliedTextEdit;
        private GridColumn colActingPerson;
        private GridColumn colResponsiblePerson;
        private GridColumn colActingPerson1;
        private GridColumn colResponsiblePerson1;
        private RepositoryItemButtonEdit matterButtonEdit;
        private RepositoryItemLookUpEdit allocationTypeLookUpEdit;
        private BindingSource targetTypeBindingSource;
        private RepositoryItemButtonEdit disbursementButtonEdit;
        private GridColumn colBalance;
        private RepositoryItemButtonEdit invoiceButtonEdit;
        #region GridColumns
        private GridColumn colUnpaidAnticipatedDisbursements;
        private GridColumn colUnpaidAnticipatedDisbursements1;
        private GridColumn colUnpaidDisbursements1;
        #endregion
        private BarButtonItem importTransferListButton;
        private GridColumn colTargetDescription;
        private GridColumn colTarget;
        private GridColumn colAllocationType;
        private GridColumn colInterestToPay;
        private GridColumn colInterestToPay1;
    }
}
