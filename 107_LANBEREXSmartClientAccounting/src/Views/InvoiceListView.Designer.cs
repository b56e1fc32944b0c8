using System.ComponentModel;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;
using System;
using DevExpress.XtraBars.Ribbon;

namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class InvoiceListView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject17 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject18 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject19 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject20 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceListView));
            DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip19 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip14 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip15 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem12 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem12 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem13 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem13 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem16 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem16 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem17 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem17 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem18 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem18 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem19 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem19 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip16 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip17 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem14 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem14 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip18 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem21 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem21 = new DevExpress.Utils.ToolTipItem();
            this.invoiceListGridControl = new DevExpress.XtraGrid.GridControl();
            this.invoiceDataGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colInvoiceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvoiceDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClientFullName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterDetails = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterOfficeBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterTrustBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmountPaid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotalAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.invoiceStatusLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.invoiceStatusTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colComments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSentDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colApprovedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRetainedAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNote = new DevExpress.XtraGrid.Columns.GridColumn();
            this.notesButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colActingPerson = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colResponsiblePerson = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDebtorPlanID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.debtorPlanGridLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.planBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colDebtorStageDays = new DevExpress.XtraGrid.Columns.GridColumn();
            this.debtorStageName = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.debtorPlanStagesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colDebtorNoticeSentOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBillingEmail = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBillingEntityName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDueDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colApproverName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvoiceTitle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnpaidDisbursements = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvoiceID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastReceiptDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInstalmentOverdue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLabel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCarePartner = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCanApprove = new DevExpress.XtraGrid.Columns.GridColumn();
            this.carePartnerLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colFinalApprovedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFinalApproverName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.selectorButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.labelIdLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.labelNameBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.selectorGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSelector = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvoiceDate1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvoiceNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotalAmount1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBalance1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClientFullName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterDetails1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.tabPageCategory = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            this.tabRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.invoicingRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.issueInvoiceBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.issueInvoicesPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.issueInvoiceBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.issueDisbursementOnlyInvoiceBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.issueBlankInvoiceBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.issueCompositeBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.makeStatementBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.invoiceTaskRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.printListingBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.viewInvoiceBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.printInvoiceBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.printExportPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.ledes1998bExportBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.ledes1998biExportBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.editInvoiceBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.editInvoicePopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.adjustInvoiceBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.editInvoiceBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.markAsBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.markAsPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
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
            this.applyCreditsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.cancelInvoiceBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.writeOffBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.openMatterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.payFromTrustBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.approvalsRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.approveBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.rejectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.historyBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.issueCreditBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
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
            this.matterBindingSource = new System.Windows.Forms.BindingSource(this.components);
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
            this.invoiceListPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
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
            this.seekApprovalBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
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
            ((System.ComponentModel.ISupportInitialize)(this.invoiceListGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceStatusLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceStatusTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.notesButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorPlanGridLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.planBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorStageName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorPlanStagesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.carePartnerLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectorButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelIdLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelNameBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectorGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.issueInvoicesPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printExportPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInvoicePopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.markAsPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentDateRepositoryItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentDateRepositoryItem.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorPlanLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sendNoticeAfterRepositoryItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sendNoticeAfterRepositoryItem.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEditView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceListPopupMenu)).BeginInit();
            this.SuspendLayout();
            this.itemBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedInvoice);
            this.dataGridViewPanel.Anchor =
                ((System.Windows.Forms.AnchorStyles)
                    ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewPanel.Controls.Add(this.invoiceListGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Margin = new System.Windows.Forms.Padding(4);
            this.dataGridViewPanel.Size = new System.Drawing.Size(1107, 341);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.EmptyAreaImageOptions.ImagePadding = new System.Windows.Forms.Padding(37);
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.tabBarCheckItem,
            this.makeStatementBarButtonItem,
            this.printInvoiceBarButtonItem,
            this.cancelInvoiceBarButtonItem,
            this.issueInvoiceBarButtonItem,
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
            this.issueCompositeBarButton,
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
            this.approveBarButtonItem,
            this.rejectBarButtonItem,
            this.historyBarButtonItem,
            this.seekApprovalBarButtonItem});
            this.contextualRibbonControl.Location = new System.Drawing.Point(4, 4);
            this.contextualRibbonControl.Margin = new System.Windows.Forms.Padding(4);
            this.contextualRibbonControl.MaxItemId = 57;
            this.contextualRibbonControl.OptionsMenuMinWidth = 412;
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
            this.contextualRibbonControl.Size = new System.Drawing.Size(1109, 100);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(4, 478);
            this.buttonPanel.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPanel.Size = new System.Drawing.Size(1109, 26);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Location = new System.Drawing.Point(4, 127);
            this.entityListPanel.Margin = new System.Windows.Forms.Padding(4);
            this.entityListPanel.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.entityListPanel.Size = new System.Drawing.Size(1109, 351);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 4);
            this.xtraTabControl1.Margin = new System.Windows.Forms.Padding(4);
            this.xtraTabControl1.SelectedTabPage = searchTabPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(1109, 343);
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image =
                        ((System.Drawing.Image)
                            (resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.searchTabPage.Size = new System.Drawing.Size(1107, 341);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.ImageOptions.Image =
                        ((System.Drawing.Image)
                            (resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.selectedTabPage.Size = new System.Drawing.Size(575, 224);
            // 
            // invoiceListGridControl
            // 
            this.invoiceListGridControl.DataSource = this.itemBindingSource;
            this.invoiceListGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.invoiceListGridControl.Location = new System.Drawing.Point(0, 0);
            this.invoiceListGridControl.MainView = this.invoiceDataGridView;
            this.invoiceListGridControl.Name = "invoiceListGridControl";
            this.invoiceListGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.invoiceStatusLookUpEdit,
            this.selectorButtonEdit,
            this.debtorPlanGridLookUpEdit,
            this.debtorStageName,
            this.labelIdLookUpEdit,
            this.carePartnerLookUpEdit,
            this.notesButtonEdit});
            this.invoiceListGridControl.Size = new System.Drawing.Size(1107, 341);
            this.invoiceListGridControl.TabIndex = 3;
            this.invoiceListGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.invoiceDataGridView,
            this.selectorGridView});
            // 
            // invoiceDataGridView
            // 
            this.invoiceDataGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.invoiceDataGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.invoiceDataGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colInvoiceNumber,
            this.colInvoiceDate,
            this.colClientFullName,
            this.colMatterNumber,
            this.colMatterDetails,
            this.colMatterOfficeBalance,
            this.colMatterTrustBalance,
            this.colAmountPaid,
            this.colTotalAmount,
            this.colBalance,
            this.colStatus,
            this.colLastUpdatedOn,
            this.colLastUpdatedBy,
            this.colCreatedOn,
            this.colCreatedBy,
            this.colComments,
            this.colSentDate,
            this.colApprovedDate,
            this.colRetainedAmount,
            this.colNote,
            this.colActingPerson,
            this.colResponsiblePerson,
            this.colDebtorPlanID,
            this.colDebtorStageDays,
            this.colDebtorNoticeSentOn,
            this.colBillingEmail,
            this.colBillingEntityName,
            this.colDueDate,
            this.colApproverName,
            this.colInvoiceTitle,
            this.colUnpaidDisbursements,
            this.colInvoiceID,
            this.colLastReceiptDate,
            this.colInstalmentOverdue,
            this.colLabel,
            this.colCarePartner, 
            this.colCanApprove,
            this.colFinalApprovedDate,
            this.colFinalApproverName});
            this.invoiceDataGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.invoiceDataGridView.GridControl = this.invoiceListGridControl;
            this.invoiceDataGridView.Name = "invoiceDataGridView";
            this.invoiceDataGridView.OptionsDetail.EnableMasterViewMode = false;
            this.invoiceDataGridView.OptionsSelection.MultiSelect = true;
            this.invoiceDataGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.invoiceDataGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.invoiceDataGridView.OptionsView.ShowFooter = true;
            this.invoiceDataGridView.OptionsView.ShowGroupPanel = false;
            this.invoiceDataGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colInvoiceDate, DevExpress.Data.ColumnSortOrder.Descending)});
            this.invoiceDataGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.invoiceDataGridView_SelectionChanged);
            // 
            // colInvoiceNumber
            // 
            this.colInvoiceNumber.Caption = "Invoice Number";
            this.colInvoiceNumber.FieldName = "InvoiceNumber";
            this.colInvoiceNumber.Name = "colInvoiceNumber";
            this.colInvoiceNumber.Visible = true;
            this.colInvoiceNumber.VisibleIndex = 1;
            this.colInvoiceNumber.Width = 67;
            // 
            // colInvoiceDate
            // 
            this.colInvoiceDate.Caption = "Invoice Date";
            this.colInvoiceDate.DisplayFormat.FormatString = "d";
            this.colInvoiceDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colInvoiceDate.FieldName = "InvoiceDate";
            this.colInvoiceDate.GroupFormat.FormatString = "d";
            this.colInvoiceDate.GroupFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colInvoiceDate.Name = "colInvoiceDate";
            this.colInvoiceDate.Visible = true;
            this.colInvoiceDate.VisibleIndex = 0;
            this.colInvoiceDate.Width = 67;
            // 
            // colClientFullName
            // 
            this.colClientFullName.Caption = "Client";
            this.colClientFullName.FieldName = "ClientSortName";
            this.colClientFullName.Name = "colClientFullName";
            this.colClientFullName.Visible = true;
            this.colClientFullName.VisibleIndex = 2;
            this.colClientFullName.Width = 67;
            // 
            // colMatterNumber
            // 
            this.colMatterNumber.Caption = "Matter Number";
            this.colMatterNumber.FieldName = "MatterNumber";
            this.colMatterNumber.Name = "colMatterNumber";
            this.colMatterNumber.OptionsColumn.ReadOnly = true;
            this.colMatterNumber.Visible = true;
            this.colMatterNumber.VisibleIndex = 3;
            this.colMatterNumber.Width = 67;
            // 
            // colMatterDetails
            // 
            this.colMatterDetails.Caption = "Matter Title";
            this.colMatterDetails.FieldName = "MatterDetails";
            this.colMatterDetails.Name = "colMatterDetails";
            this.colMatterDetails.OptionsColumn.ReadOnly = true;
            this.colMatterDetails.Visible = true;
            this.colMatterDetails.VisibleIndex = 4;
            this.colMatterDetails.Width = 139;
            // 
            // colMatterOfficeBalance
            // 
            this.colMatterOfficeBalance.AppearanceCell.Options.UseTextOptions = true;
            this.colMatterOfficeBalance.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colMatterOfficeBalance.Caption = "Office Balance";
            this.colMatterOfficeBalance.DisplayFormat.FormatString = "c2";
            this.colMatterOfficeBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colMatterOfficeBalance.FieldName = "MatterOfficeBalance";
            this.colMatterOfficeBalance.Name = "colMatterOfficeBalance";
            // 
            // colMatterTrustBalance
            // 
            this.colMatterTrustBalance.AppearanceCell.Options.UseTextOptions = true;
            this.colMatterTrustBalance.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colMatterTrustBalance.Caption = "Trust Balance";
            this.colMatterTrustBalance.DisplayFormat.FormatString = "c2";
            this.colMatterTrustBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colMatterTrustBalance.FieldName = "MatterTrustBalance";
            this.colMatterTrustBalance.Name = "colMatterTrustBalance";
            // 
            // colAmountPaid
            // 
            this.colAmountPaid.Caption = "Paid";
            this.colAmountPaid.DisplayFormat.FormatString = "c2";
            this.colAmountPaid.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmountPaid.FieldName = "AmountPaid";
            this.colAmountPaid.GroupFormat.FormatString = "c2";
            this.colAmountPaid.GroupFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmountPaid.Name = "colAmountPaid";
            this.colAmountPaid.OptionsColumn.ReadOnly = true;
            this.colAmountPaid.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "AmountPaid", "{0:c2}")});
            // 
            // colTotalAmount
            // 
            this.colTotalAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.colTotalAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTotalAmount.Caption = "Amount";
            this.colTotalAmount.DisplayFormat.FormatString = "c2";
            this.colTotalAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTotalAmount.FieldName = "TotalAmount";
            this.colTotalAmount.GroupFormat.FormatString = "c2";
            this.colTotalAmount.GroupFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTotalAmount.Name = "colTotalAmount";
            this.colTotalAmount.OptionsColumn.ReadOnly = true;
            this.colTotalAmount.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TotalAmount", "{0:c2}")});
            this.colTotalAmount.Visible = true;
            this.colTotalAmount.VisibleIndex = 7;
            this.colTotalAmount.Width = 58;
            // 
            // colBalance
            // 
            this.colBalance.AppearanceHeader.Options.UseTextOptions = true;
            this.colBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBalance.Caption = "Balance";
            this.colBalance.DisplayFormat.FormatString = "c2";
            this.colBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance.FieldName = "Balance";
            this.colBalance.GroupFormat.FormatString = "c2";
            this.colBalance.GroupFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance.Name = "colBalance";
            this.colBalance.OptionsColumn.ReadOnly = true;
            this.colBalance.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Balance", "{0:c2}")});
            this.colBalance.Visible = true;
            this.colBalance.VisibleIndex = 8;
            this.colBalance.Width = 58;
            // 
            // colStatus
            // 
            this.colStatus.Caption = "Status";
            this.colStatus.ColumnEdit = this.invoiceStatusLookUpEdit;
            this.colStatus.FieldName = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 10;
            this.colStatus.Width = 58;
            // 
            // invoiceStatusLookUpEdit
            // 
            this.invoiceStatusLookUpEdit.AutoHeight = false;
            this.invoiceStatusLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.invoiceStatusLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.invoiceStatusLookUpEdit.DataSource = this.invoiceStatusTypeBindingSource;
            this.invoiceStatusLookUpEdit.DisplayMember = "DisplayName";
            this.invoiceStatusLookUpEdit.Name = "invoiceStatusLookUpEdit";
            this.invoiceStatusLookUpEdit.NullText = "";
            this.invoiceStatusLookUpEdit.ShowFooter = false;
            this.invoiceStatusLookUpEdit.ShowHeader = false;
            this.invoiceStatusLookUpEdit.ValueMember = "Value";
            // 
            // invoiceStatusTypeBindingSource
            // 
            this.invoiceStatusTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.InvoiceStatusTypeInfo);
            // 
            // colLastUpdatedOn
            // 
            this.colLastUpdatedOn.Caption = "Last Updated On";
            this.colLastUpdatedOn.DisplayFormat.FormatString = "g";
            this.colLastUpdatedOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn.Name = "colLastUpdatedOn";
            this.colLastUpdatedOn.Visible = true;
            this.colLastUpdatedOn.VisibleIndex = 13;
            this.colLastUpdatedOn.Width = 58;
            // 
            // colLastUpdatedBy
            // 
            this.colLastUpdatedBy.Caption = "Last Updated By";
            this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy.Name = "colLastUpdatedBy";
            this.colLastUpdatedBy.Visible = true;
            this.colLastUpdatedBy.VisibleIndex = 14;
            this.colLastUpdatedBy.Width = 68;
            // 
            // colCreatedOn
            // 
            this.colCreatedOn.Caption = "Created On";
            this.colCreatedOn.DisplayFormat.FormatString = "g";
            this.colCreatedOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colCreatedOn.FieldName = "CreatedOn";
            this.colCreatedOn.Name = "colCreatedOn";
            // 
            // colCreatedBy
            // 
            this.colCreatedBy.Caption = "Created By";
            this.colCreatedBy.FieldName = "CreatedBy";
            this.colCreatedBy.Name = "colCreatedBy";
            // 
            // colComments
            // 
            this.colComments.Caption = "Comments";
            this.colComments.FieldName = "Comments";
            this.colComments.Name = "colComments";
            // 
            // colSentDate
            // 
            this.colSentDate.FieldName = "SentDate";
            this.colSentDate.Name = "colSentDate";
            // 
            // colApprovedDate
            // 
            this.colApprovedDate.Caption = "Draft Approved On";
            this.colApprovedDate.FieldName = "DraftApprovedDate";
            this.colApprovedDate.Name = "colApprovedDate";
            // 
            // colRetainedAmount
            // 
            this.colRetainedAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.colRetainedAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colRetainedAmount.DisplayFormat.FormatString = "c2";
            this.colRetainedAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colRetainedAmount.FieldName = "RetainedAmount";
            this.colRetainedAmount.Name = "colRetainedAmount";
            this.colRetainedAmount.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "RetainedAmount", "{0:c2}")});
            this.colRetainedAmount.Visible = true;
            this.colRetainedAmount.VisibleIndex = 9;
            this.colRetainedAmount.Width = 58;
            // 
            // colNote
            // 
            this.colNote.Caption = "Latest Note";
            this.colNote.ColumnEdit = this.notesButtonEdit;
            this.colNote.FieldName = "Note";
            this.colNote.Name = "colNote";
            this.colNote.OptionsColumn.ReadOnly = true;
            this.colNote.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.colNote.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colNote.Visible = true;
            this.colNote.VisibleIndex = 5;
            this.colNote.Width = 145;
            // 
            // notesButtonEdit
            // 
            this.notesButtonEdit.Appearance.Options.UseImage = true;
            this.notesButtonEdit.AppearanceDisabled.Options.UseImage = true;
            this.notesButtonEdit.AppearanceFocused.Options.UseImage = true;
            this.notesButtonEdit.AppearanceReadOnly.Options.UseImage = true;
            EditorButtonImageOptions editorButtonImageOptions7 = new EditorButtonImageOptions();
            editorButtonImageOptions7.Image = ((System.Drawing.Image)(Resources.note1));
            this.notesButtonEdit.Buttons.AddRange(new EditorButton[] {
            new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions7, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.notesButtonEdit.Name = "notesButtonEdit";
            this.notesButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.notesButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEdit1_ButtonClick);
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
            // colDebtorPlanID
            // 
            this.colDebtorPlanID.Caption = "Debtor Plan";
            this.colDebtorPlanID.ColumnEdit = this.debtorPlanGridLookUpEdit;
            this.colDebtorPlanID.FieldName = "DebtorPlanID";
            this.colDebtorPlanID.Name = "colDebtorPlanID";
            // 
            // debtorPlanGridLookUpEdit
            // 
            this.debtorPlanGridLookUpEdit.AutoHeight = false;
            this.debtorPlanGridLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.debtorPlanGridLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("PlanName", "Plan Name", 5, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.debtorPlanGridLookUpEdit.DataSource = this.planBindingSource;
            this.debtorPlanGridLookUpEdit.DisplayMember = "PlanName";
            this.debtorPlanGridLookUpEdit.Name = "debtorPlanGridLookUpEdit";
            this.debtorPlanGridLookUpEdit.NullText = "-";
            this.debtorPlanGridLookUpEdit.ShowFooter = false;
            this.debtorPlanGridLookUpEdit.ShowHeader = false;
            this.debtorPlanGridLookUpEdit.ValueMember = "DebtorPlanID";
            // 
            // planBindingSource
            // 
            this.planBindingSource.DataSource = typeof(UIDebtorPlan);
            // 
            // colDebtorStageDays
            // 
            this.colDebtorStageDays.Caption = "Debtor Stage";
            this.colDebtorStageDays.ColumnEdit = this.debtorStageName;
            this.colDebtorStageDays.FieldName = "DebtorPlanStageKey";
            this.colDebtorStageDays.Name = "colDebtorStageDays";
            // 
            // debtorStageName
            // 
            this.debtorStageName.AutoHeight = false;
            this.debtorStageName.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.debtorStageName.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("StageName", "Stage Name", 68, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("OverdueDays", "Overdue Days", 79, DevExpress.Utils.FormatType.Numeric, "", true, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.debtorStageName.DataSource = this.debtorPlanStagesBindingSource;
            this.debtorStageName.DisplayMember = "StageName";
            this.debtorStageName.Name = "debtorStageName";
            this.debtorStageName.NullText = "-";
            this.debtorStageName.ValueMember = "DebtorPlanStageKey";
            // 
            // debtorPlanStagesBindingSource
            // 
            this.debtorPlanStagesBindingSource.DataSource = typeof(UIDebtorPlanStage);
            // 
            // colDebtorNoticeSentOn
            // 
            this.colDebtorNoticeSentOn.Caption = "Notice Sent On";
            this.colDebtorNoticeSentOn.FieldName = "DebtorNoticeSentOn";
            this.colDebtorNoticeSentOn.Name = "colDebtorNoticeSentOn";
            // 
            // colBillingEmail
            // 
            this.colBillingEmail.FieldName = "BillingEmail";
            this.colBillingEmail.Name = "colBillingEmail";
            // 
            // colBillingEntityName
            // 
            this.colBillingEntityName.FieldName = "BillingEntityName";
            this.colBillingEntityName.Name = "colBillingEntityName";
            // 
            // colDueDate
            // 
            this.colDueDate.FieldName = "DueDate";
            this.colDueDate.Name = "colDueDate";
            // 
            // colApproverName
            // 
            this.colApproverName.Caption = "Draft Approved By";
            this.colApproverName.FieldName = "ApproverName";
            this.colApproverName.Name = "colApproverName";
            // 
            // colInvoiceTitle
            // 
            this.colInvoiceTitle.FieldName = "InvoiceTitle";
            this.colInvoiceTitle.Name = "colInvoiceTitle";
            // 
            // colUnpaidDisbursements
            // 
            this.colUnpaidDisbursements.DisplayFormat.FormatString = "c2";
            this.colUnpaidDisbursements.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colUnpaidDisbursements.FieldName = "UnpaidDisbursements";
            this.colUnpaidDisbursements.Name = "colUnpaidDisbursements";
            // 
            // colInvoiceID
            // 
            this.colInvoiceID.FieldName = "InvoiceID";
            this.colInvoiceID.Name = "colInvoiceID";
            // 
            // colLastReceiptDate
            // 
            this.colLastReceiptDate.Caption = "Last Receipt Date";
            this.colLastReceiptDate.DisplayFormat.FormatString = "d";
            this.colLastReceiptDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colLastReceiptDate.FieldName = "Inner.LastReceiptDate";
            this.colLastReceiptDate.Name = "colLastReceiptDate";
            this.colLastReceiptDate.OptionsColumn.AllowEdit = false;
            this.colLastReceiptDate.Visible = true;
            this.colLastReceiptDate.VisibleIndex = 11;
            this.colLastReceiptDate.Width = 58;
            // 
            // colInstalmentOverdue
            // 
            this.colInstalmentOverdue.Caption = "Instalment Overdue";
            this.colInstalmentOverdue.DisplayFormat.FormatString = "c2";
            this.colInstalmentOverdue.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInstalmentOverdue.FieldName = "Inner.InstalmentOverdueAmount";
            this.colInstalmentOverdue.Name = "colInstalmentOverdue";
            this.colInstalmentOverdue.OptionsColumn.AllowEdit = false;
            this.colInstalmentOverdue.Visible = true;
            this.colInstalmentOverdue.VisibleIndex = 12;
            this.colInstalmentOverdue.Width = 58;
            // 
            // colLabel
            // 
            this.colLabel.Caption = "Label";
            this.colLabel.FieldName = "LabelNames";
            this.colLabel.Name = "colLabel";
            this.colLabel.Visible = true;
            this.colLabel.VisibleIndex = 6;
            this.colLabel.Width = 58;
            // 
            // colCarePartner
            // 
            this.colCarePartner.Caption = "Client Partner";
            this.colCarePartner.ColumnEdit = this.carePartnerLookUpEdit;
            this.colCarePartner.FieldName = "ClientPartnerID";
            this.colCarePartner.Name = "colCarePartner";
            // 
            // colCanApprove
            // 
            this.colCanApprove.Caption = "Can Approve";
            this.colCanApprove.FieldName = "CanApprove";
            this.colCanApprove.Name = "colCanApprove";
            // 
            // carePartnerLookUpEdit
            // 
            this.carePartnerLookUpEdit.AutoHeight = false;
            this.carePartnerLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.carePartnerLookUpEdit.Name = "carePartnerLookUpEdit";
            this.carePartnerLookUpEdit.NullText = "";
            // 
            // colFinalApprovedDate
            // 
            this.colFinalApprovedDate.Caption = "Approved On";
            this.colFinalApprovedDate.FieldName = "FinalApprovedDate";
            this.colFinalApprovedDate.Name = "colFinalApprovedDate";
            // 
            // colFinalApproverName
            // 
            this.colFinalApproverName.Caption = "Approved By";
            this.colFinalApproverName.FieldName = "FinalApproverName";
            this.colFinalApproverName.Name = "colFinalApproverName";
            // 
            // selectorButtonEdit
            // 
            this.selectorButtonEdit.AutoHeight = false;
            editorButtonImageOptions7 = new EditorButtonImageOptions();
            editorButtonImageOptions7.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions7.Image")));
            this.selectorButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions7, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.selectorButtonEdit.Name = "selectorButtonEdit";
            this.selectorButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.selectorButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.selectorButtonEdit_ButtonClick);
            // 
            // labelIdLookUpEdit
            // 
            this.labelIdLookUpEdit.AutoHeight = false;
            this.labelIdLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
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
            this.labelIdLookUpEdit.DataSource = this.labelNameBindingSource;
            this.labelIdLookUpEdit.DisplayMember = "CombinedValues";
            this.labelIdLookUpEdit.Name = "labelIdLookUpEdit";
            this.labelIdLookUpEdit.NullText = "";
            this.labelIdLookUpEdit.ValueMember = "LabelID";
            // 
            // labelNameBindingSource
            // 
            this.labelNameBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Label);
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
            this.selectorGridView.GridControl = this.invoiceListGridControl;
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
            // tabBarCheckItem
            // 
            this.tabBarCheckItem.Caption = "Matter Invoices";
            this.tabBarCheckItem.Id = 5;
            this.tabBarCheckItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_32;
            this.tabBarCheckItem.Name = "tabBarCheckItem";
            this.tabBarCheckItem.RibbonStyle =
                ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                    ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText | DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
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
            this.invoicingRibbonPageGroup,
            this.invoiceTaskRibbonPageGroup,
            this.approvalsRibbonPageGroup});
            this.tabRibbonPage.Name = "tabRibbonPage";
            this.tabRibbonPage.Text = "Invoice";
            // 
            // invoicingRibbonPageGroup
            // 
            this.invoicingRibbonPageGroup.AllowTextClipping = false;
            this.invoicingRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.invoicingRibbonPageGroup.ItemLinks.Add(this.issueInvoiceBarButtonItem);
            this.invoicingRibbonPageGroup.ItemLinks.Add(this.issueCompositeBarButton);
            this.invoicingRibbonPageGroup.ItemLinks.Add(this.makeStatementBarButtonItem);            
            this.invoicingRibbonPageGroup.Name = "invoicingRibbonPageGroup";
            this.invoicingRibbonPageGroup.Text = "Invoicing";
            // 
            // issueInvoiceBarButtonItem
            // 
            this.issueInvoiceBarButtonItem.Caption = "Issue Invoices";
            this.issueInvoiceBarButtonItem.DropDownControl = this.issueInvoicesPopupMenu;
            this.issueInvoiceBarButtonItem.Id = 12;
            this.issueInvoiceBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_32;
            this.issueInvoiceBarButtonItem.Name = "issueInvoiceBarButtonItem";
            this.issueInvoiceBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                                    ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                      DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                      DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.issueInvoiceBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.issueInvoiceBarButtonItem_ItemClick);
            // 
            // issueInvoicesPopupMenu
            // 
            this.issueInvoicesPopupMenu.ItemLinks.Add(this.issueInvoiceBarButton);
            this.issueInvoicesPopupMenu.ItemLinks.Add(this.issueDisbursementOnlyInvoiceBarButton);
            this.issueInvoicesPopupMenu.ItemLinks.Add(this.issueBlankInvoiceBarButton);
            this.issueInvoicesPopupMenu.Name = "issueInvoicesPopupMenu";
            this.issueInvoicesPopupMenu.Ribbon = this.contextualRibbonControl;
            // 
            // issueInvoiceBarButton
            // 
            this.issueInvoiceBarButton.Caption = "Issue Invoice...";
            this.issueInvoiceBarButton.Id = 51;
            this.issueInvoiceBarButton.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_16;
            this.issueInvoiceBarButton.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_32;
            this.issueInvoiceBarButton.Name = "issueInvoiceBarButton";
            this.issueInvoiceBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.issueInvoiceBarButtonItem_ItemClick);
            // 
            // issueDisbursementOnlyInvoiceBarButton
            // 
            this.issueDisbursementOnlyInvoiceBarButton.Caption = "Issue Disbursement Only Invoice...";
            this.issueDisbursementOnlyInvoiceBarButton.Id = 51;
            this.issueDisbursementOnlyInvoiceBarButton.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_16;
            this.issueDisbursementOnlyInvoiceBarButton.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_32;
            this.issueDisbursementOnlyInvoiceBarButton.Name = "issueDisbursementOnlyInvoiceBarButton";
            this.issueDisbursementOnlyInvoiceBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.issueDisbursementOnlyInvoiceBarButtonItem_ItemClick);
            // 
            // issueBlankInvoiceBarButton
            // 
            this.issueBlankInvoiceBarButton.Caption = "Issue Blank Invoice...";
            this.issueBlankInvoiceBarButton.Id = 50;
            this.issueBlankInvoiceBarButton.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.DebtorPlanConfig_16;
            this.issueBlankInvoiceBarButton.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.DebtorPlanConfig_32;
            this.issueBlankInvoiceBarButton.Name = "issueBlankInvoiceBarButton";
            this.issueBlankInvoiceBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.issueBlankInvoiceBarButton_ItemClick);
            // 
            // issueCompositeBarButton
            // 
            this.issueCompositeBarButton.Caption = "Issue Composite";
            this.issueCompositeBarButton.Id = 39;
            this.issueCompositeBarButton.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.ConsolidateInvoice_16;
            this.issueCompositeBarButton.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.ConsolidateInvoice_32;
            this.issueCompositeBarButton.Name = "issueCompositeBarButton";
            this.issueCompositeBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                                    ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                      DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                      DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.issueCompositeBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.issueCompositeBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.issueCompositeBarButton_ItemClick);
            // 
            // makeStatementBarButtonItem
            // 
            this.makeStatementBarButtonItem.Caption = "Issue Statements";
            this.makeStatementBarButtonItem.Id = 7;
            this.makeStatementBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(Resources.scroll));
            this.makeStatementBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(Resources.scroll1));
            this.makeStatementBarButtonItem.Name = "makeStatementBarButtonItem";
            this.makeStatementBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                                    ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                      DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                      DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.makeStatementBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.makeStatementBarButtonItem_ItemClick);
            // 
            // invoiceTaskRibbonPageGroup
            // 
            this.invoiceTaskRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.invoiceTaskRibbonPageGroup.ItemLinks.Add(this.printListingBarButton, true);
            this.invoiceTaskRibbonPageGroup.ItemLinks.Add(this.viewInvoiceBarButtonItem);
            this.invoiceTaskRibbonPageGroup.ItemLinks.Add(this.printInvoiceBarButtonItem);
            this.invoiceTaskRibbonPageGroup.ItemLinks.Add(this.editInvoiceBarButtonItem);
            this.invoiceTaskRibbonPageGroup.ItemLinks.Add(this.finaliseInvoiceBarButtonItem);
            this.invoiceTaskRibbonPageGroup.ItemLinks.Add(this.seekApprovalBarButtonItem);
            this.invoiceTaskRibbonPageGroup.ItemLinks.Add(this.splitInvoiceBarButton);
            this.invoiceTaskRibbonPageGroup.ItemLinks.Add(this.consolidateBarButton);
            this.invoiceTaskRibbonPageGroup.ItemLinks.Add(this.payInvoiceBarButtonItem);
            this.invoiceTaskRibbonPageGroup.ItemLinks.Add(this.applyCreditsBarButtonItem);
            this.invoiceTaskRibbonPageGroup.ItemLinks.Add(this.cancelInvoiceBarButtonItem);
            this.invoiceTaskRibbonPageGroup.ItemLinks.Add(this.writeOffBarButton);
            this.invoiceTaskRibbonPageGroup.ItemLinks.Add(this.openMatterBarButtonItem);
            this.invoiceTaskRibbonPageGroup.ItemLinks.Add(this.payFromTrustBarButtonItem);
            this.invoiceTaskRibbonPageGroup.Name = "invoiceTaskRibbonPageGroup";
            this.invoiceTaskRibbonPageGroup.Text = "Invoice Tasks";
            // 
            // printListingBarButton
            // 
            this.printListingBarButton.Caption = "Print Listing";
            this.printListingBarButton.Id = 22;
            this.printListingBarButton.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.PrintAll_32;
            this.printListingBarButton.Name = "printListingBarButton";
            this.printListingBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                                   ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                     DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                     DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.printListingBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printListingBarButton_ItemClick);
            // 
            // viewInvoiceBarButtonItem
            // 
            this.viewInvoiceBarButtonItem.Caption = "View Invoice";
            this.viewInvoiceBarButtonItem.Enabled = false;
            this.viewInvoiceBarButtonItem.Id = 21;
            this.viewInvoiceBarButtonItem.ImageOptions.Image =
                ((System.Drawing.Image)
                    (resources.GetObject(
                        "viewInvoiceBarButtonItem.ImageOptions.Image")));
            this.viewInvoiceBarButtonItem.ImageOptions.LargeImage =
                ((System.Drawing.Image)
                    (resources.GetObject(
                        "viewInvoiceBarButtonItem.ImageOptions.LargeImage")));
            this.viewInvoiceBarButtonItem.Name = "viewInvoiceBarButtonItem";
            this.viewInvoiceBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewInvoiceBarButtonItem_ItemClick);
            // 
            // printInvoiceBarButtonItem
            // 
            this.printInvoiceBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.printInvoiceBarButtonItem.Caption = "Print Selected";
            this.printInvoiceBarButtonItem.DropDownControl = this.printExportPopupMenu;
            this.printInvoiceBarButtonItem.Enabled = false;
            this.printInvoiceBarButtonItem.Id = 8;
            this.printInvoiceBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(Resources.printer2));
            this.printInvoiceBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(Resources.printer1));
            this.printInvoiceBarButtonItem.Name = "printInvoiceBarButtonItem";
            this.printInvoiceBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                                    ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                      DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                      DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.printInvoiceBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printInvoiceBarButtonItem_ItemClick);
            // 
            // printExportPopupMenu
            // 
            this.printExportPopupMenu.ItemLinks.Add(this.ledes1998bExportBarButton);
            this.printExportPopupMenu.ItemLinks.Add(this.ledes1998biExportBarButton);
            this.printExportPopupMenu.Name = "printExportPopupMenu";
            this.printExportPopupMenu.Ribbon = this.contextualRibbonControl;
            // 
            // ledes1998bExportBarButton
            // 
            this.ledes1998bExportBarButton.Caption = "Export to LEDES 1998b";
            this.ledes1998bExportBarButton.Id = 48;
            this.ledes1998bExportBarButton.Name = "ledes1998bExportBarButton";
            this.ledes1998bExportBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ledes1998bExportBarButton_ItemClick);
            // 
            // ledes1998biExportBarButton
            // 
            this.ledes1998biExportBarButton.Caption = "Export to LEDES 1998bi";
            this.ledes1998biExportBarButton.Id = 52;
            this.ledes1998biExportBarButton.Name = "ledes1998biExportBarButton";
            this.ledes1998biExportBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ledes1998biExportBarButton_ItemClick);
            // 
            // editInvoiceBarButtonItem
            // 
            this.editInvoiceBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.editInvoiceBarButtonItem.Caption = "Adjust Invoice";
            this.editInvoiceBarButtonItem.DropDownControl = this.editInvoicePopupMenu;
            this.editInvoiceBarButtonItem.Enabled = false;
            this.editInvoiceBarButtonItem.Id = 13;
            this.editInvoiceBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_16;
            this.editInvoiceBarButtonItem.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_32;
            this.editInvoiceBarButtonItem.Name = "editInvoiceBarButtonItem";
            this.editInvoiceBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                                  ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                    DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                    DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.editInvoiceBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.adjustInvoiceBarButtonItem_ItemClick);
            // 
            // editInvoicePopupMenu
            // 
            this.editInvoicePopupMenu.ItemLinks.Add(this.adjustInvoiceBarItem);
            this.editInvoicePopupMenu.ItemLinks.Add(this.editInvoiceBarButton);
            this.editInvoicePopupMenu.ItemLinks.Add(this.markAsBarButton);
            this.editInvoicePopupMenu.ItemLinks.Add(this.debtorPlanSubMenu);
            this.editInvoicePopupMenu.ItemLinks.Add(this.createInstalmentPlanBarButtonItem);
            this.editInvoicePopupMenu.ItemLinks.Add(this.viewInstalmentPlanBarButtonItem);
            this.editInvoicePopupMenu.ItemLinks.Add(this.noteBarButtonItem);
            this.editInvoicePopupMenu.Name = "editInvoicePopupMenu";
            this.editInvoicePopupMenu.Ribbon = this.contextualRibbonControl;
            // 
            // adjustInvoiceBarItem
            // 
            this.adjustInvoiceBarItem.Caption = "Adjust Invoice...";
            this.adjustInvoiceBarItem.Id = 47;
            this.adjustInvoiceBarItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_16;
            this.adjustInvoiceBarItem.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_32;
            this.adjustInvoiceBarItem.Name = "adjustInvoiceBarItem";
            toolTipTitleItem1.Text = "Adjust Invoice";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "For draft invoices, changes are done in-place.  For finalised invoices, reverse the existing invoice as at the new invoice date, and create the replacement on the new date.";
            superToolTip11.Items.Add(toolTipTitleItem1);
            superToolTip11.Items.Add(toolTipItem1);
            this.adjustInvoiceBarItem.SuperTip = superToolTip11;
            this.adjustInvoiceBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.adjustInvoiceBarButtonItem_ItemClick);
            // 
            // editInvoiceBarButton
            // 
            this.editInvoiceBarButton.Caption = "Edit Invoice...";
            this.editInvoiceBarButton.Id = 24;
            this.editInvoiceBarButton.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_16;
            this.editInvoiceBarButton.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_32;
            this.editInvoiceBarButton.Name = "editInvoiceBarButton";
            toolTipTitleItem3.Text = "Edit Invoice";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "For draft invoices, it is modified in-place.  For finalised invoices, reverse the existing invoice as at the original date, then create the replacement as at the new date.";
            superToolTip10.Items.Add(toolTipTitleItem3);
            superToolTip10.Items.Add(toolTipItem3);
            this.editInvoiceBarButton.SuperTip = superToolTip10;
            this.editInvoiceBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.editInvoiceBarButtonItem_ItemClick);
            // 
            // markAsBarButton
            // 
            this.markAsBarButton.ActAsDropDown = true;
            this.markAsBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.markAsBarButton.Caption = "Mark As";
            this.markAsBarButton.DropDownControl = this.markAsPopupMenu;
            this.markAsBarButton.Id = 23;
            this.markAsBarButton.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_16;
            this.markAsBarButton.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_32;
            this.markAsBarButton.Name = "markAsBarButton";
            this.markAsBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                                  ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                    DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                    DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // markAsPopupMenu
            // 
            this.markAsPopupMenu.ItemLinks.Add(this.sentDateBarEdit);
            this.markAsPopupMenu.ItemLinks.Add(this.notSentBarButton);
            this.markAsPopupMenu.ItemLinks.Add(this.approvedBarCheckItem, true);
            this.markAsPopupMenu.Name = "markAsPopupMenu";
            this.markAsPopupMenu.Ribbon = this.contextualRibbonControl;
            this.markAsPopupMenu.Popup += new System.EventHandler(this.markAsPopupMenu_Popup);
            // 
            // sentDateBarEdit
            // 
            this.sentDateBarEdit.Caption = "Sent On:";
            this.sentDateBarEdit.Edit = this.sentDateRepositoryItem;
            this.sentDateBarEdit.EditWidth = 85;
            this.sentDateBarEdit.Id = 25;
            this.sentDateBarEdit.Name = "sentDateBarEdit";
            // 
            // sentDateRepositoryItem
            // 
            this.sentDateRepositoryItem.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
            EditorButtonImageOptions editorButtonImageOptions2 = new EditorButtonImageOptions();
            this.sentDateRepositoryItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton(ButtonPredefines.Combo, "", -1, true, false, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new EditorButton(ButtonPredefines.Plus, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Save", null, superToolTip19, DevExpress.Utils.ToolTipAnchor.Default)});
            this.sentDateRepositoryItem.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton()});
            this.sentDateRepositoryItem.Name = "sentDateRepositoryItem";
            this.sentDateRepositoryItem.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.sentDateRepositoryItem.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.sentDateRepositoryItem_ButtonClick);
            this.sentDateRepositoryItem.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sentDateRepositoryItem_KeyDown);
            // 
            // notSentBarButton
            // 
            this.notSentBarButton.Caption = "Not Sent";
            this.notSentBarButton.Id = 26;
            this.notSentBarButton.Name = "notSentBarButton";
            this.notSentBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.notSentBarButton_ItemClick);
            // 
            // approvedBarCheckItem
            // 
            this.approvedBarCheckItem.Caption = "Approved Draft";
            this.approvedBarCheckItem.Id = 29;
            this.approvedBarCheckItem.Name = "approvedBarCheckItem";
            this.approvedBarCheckItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.approvedBarButton_ItemClick);
            // 
            // debtorPlanSubMenu
            // 
            this.debtorPlanSubMenu.Caption = "Debtor Plan";
            this.debtorPlanSubMenu.Id = 34;
            this.debtorPlanSubMenu.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.DebtorWorkflow_16;
            this.debtorPlanSubMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.debtorPlanBarEditItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.sendNoticeAfterBarEditItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.resendBarButtonItem)});
            this.debtorPlanSubMenu.Name = "debtorPlanSubMenu";
            this.debtorPlanSubMenu.Popup += new System.EventHandler(this.debtorPlanSubMenu_Popup);
            // 
            // debtorPlanBarEditItem
            // 
            this.debtorPlanBarEditItem.AutoHideEdit = false;
            this.debtorPlanBarEditItem.Caption = "Plan:";
            this.debtorPlanBarEditItem.Edit = this.debtorPlanLookUpEdit;
            this.debtorPlanBarEditItem.EditWidth = 150;
            this.debtorPlanBarEditItem.Id = 37;
            this.debtorPlanBarEditItem.Name = "debtorPlanBarEditItem";
            this.debtorPlanBarEditItem.EditValueChanged += new System.EventHandler(this.planLookUpEdit_EditValueChanged);
            // 
            // debtorPlanLookUpEdit
            // 
            this.debtorPlanLookUpEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.debtorPlanLookUpEdit.AutoHeight = false;
            this.debtorPlanLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.debtorPlanLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("PlanName", "Plan Name", 60, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.debtorPlanLookUpEdit.DataSource = this.planBindingSource;
            this.debtorPlanLookUpEdit.DisplayMember = "PlanName";
            this.debtorPlanLookUpEdit.Name = "debtorPlanLookUpEdit";
            this.debtorPlanLookUpEdit.NullText = "[None]";
            this.debtorPlanLookUpEdit.ShowFooter = false;
            this.debtorPlanLookUpEdit.ShowHeader = false;
            this.debtorPlanLookUpEdit.ValueMember = "DebtorPlanID";
            // 
            // sendNoticeAfterBarEditItem
            // 
            this.sendNoticeAfterBarEditItem.Caption = "Send After:";
            this.sendNoticeAfterBarEditItem.Edit = this.sendNoticeAfterRepositoryItem;
            this.sendNoticeAfterBarEditItem.EditWidth = 150;
            this.sendNoticeAfterBarEditItem.Id = 38;
            this.sendNoticeAfterBarEditItem.Name = "sendNoticeAfterBarEditItem";
            toolTipTitleItem2.Text = "Send After";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Only send a debtor notice after this specified date.";
            superToolTip9.Items.Add(toolTipTitleItem2);
            superToolTip9.Items.Add(toolTipItem2);
            this.sendNoticeAfterBarEditItem.SuperTip = superToolTip9;
            // 
            // sendNoticeAfterRepositoryItem
            // 
            this.sendNoticeAfterRepositoryItem.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            EditorButtonImageOptions editorButtonImageOptions5 = new EditorButtonImageOptions();
            this.sendNoticeAfterRepositoryItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton(ButtonPredefines.Combo, "", -1, true, false, false, editorButtonImageOptions5, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject17, serializableAppearanceObject18, serializableAppearanceObject19, serializableAppearanceObject20, "", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new EditorButton(ButtonPredefines.Plus)});
            this.sendNoticeAfterRepositoryItem.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.sendNoticeAfterRepositoryItem.Name = "sendNoticeAfterRepositoryItem";
            this.sendNoticeAfterRepositoryItem.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.sendNoticeAfterRepositoryItem.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.sendNoticeAfterRepositoryItem_ButtonClick);
            this.sendNoticeAfterRepositoryItem.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sendNoticeAfterBarEdit_KeyDown);
            // 
            // resendBarButtonItem
            // 
            this.resendBarButtonItem.Caption = "Mark for Resend";
            this.resendBarButtonItem.Id = 35;
            this.resendBarButtonItem.Name = "resendBarButtonItem";
            toolTipTitleItem4.Text = "Mark for Resend";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Indicate that no debtor notice have been sent for this invoice yet.";
            superToolTip8.Items.Add(toolTipTitleItem4);
            superToolTip8.Items.Add(toolTipItem4);
            this.resendBarButtonItem.SuperTip = superToolTip8;
            this.resendBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.markNoticeForResend_ItemClick);
            // 
            // createInstalmentPlanBarButtonItem
            // 
            this.createInstalmentPlanBarButtonItem.Caption = "Create Instalment Plan...";
            this.createInstalmentPlanBarButtonItem.Id = 30;
            this.createInstalmentPlanBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_16;
            this.createInstalmentPlanBarButtonItem.Name = "createInstalmentPlanBarButtonItem";
            this.createInstalmentPlanBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.createInstalmentsBarButtonItem_ItemClick);
            // 
            // viewInstalmentPlanBarButtonItem
            // 
            this.viewInstalmentPlanBarButtonItem.Caption = "View Instalment Plan...";
            this.viewInstalmentPlanBarButtonItem.Id = 30;
            this.viewInstalmentPlanBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_16;
            this.viewInstalmentPlanBarButtonItem.Name = "viewInstalmentPlanBarButtonItem";
            this.viewInstalmentPlanBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewInstalmentsBarButtonItem_ItemClick);
            // 
            // noteBarButtonItem
            // 
            this.noteBarButtonItem.Caption = "Notes...";
            this.noteBarButtonItem.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.noteBarButtonItem.Enabled = false;
            this.noteBarButtonItem.Id = 30;
            this.noteBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Note_16;
            this.noteBarButtonItem.Name = "noteBarButtonItem";
            this.noteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.noteBarButtonItem_ItemClick);
            // 
            // finaliseInvoiceBarButtonItem
            // 
            this.finaliseInvoiceBarButtonItem.Caption = "Finalise Selected";
            this.finaliseInvoiceBarButtonItem.Enabled = false;
            this.finaliseInvoiceBarButtonItem.Id = 18;
            this.finaliseInvoiceBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Finalise_16;
            this.finaliseInvoiceBarButtonItem.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Finalise_32;
            this.finaliseInvoiceBarButtonItem.Name = "finaliseInvoiceBarButtonItem";
            this.finaliseInvoiceBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                                      ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                        DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                        DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem5.Text = "Finalise Invoice";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "Mark the selected invoices as finalised. The collection process will begin.";
            superToolTip13.Items.Add(toolTipTitleItem5);
            superToolTip13.Items.Add(toolTipItem5);
            this.finaliseInvoiceBarButtonItem.SuperTip = superToolTip13;
            this.finaliseInvoiceBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.finaliseInvoiceBarButtonItem_ItemClick);
            // 
            // splitInvoiceBarButton
            // 
            this.splitInvoiceBarButton.Caption = "Split Selected";
            this.splitInvoiceBarButton.Enabled = false;
            this.splitInvoiceBarButton.Id = 46;
            this.splitInvoiceBarButton.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.SplitInvoice_16;
            this.splitInvoiceBarButton.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.SplitInvoice_32;
            this.splitInvoiceBarButton.Name = "splitInvoiceBarButton";
            this.splitInvoiceBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                                    ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                      DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                      DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.splitInvoiceBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.splitInvoiceBarButton_ItemClick);
            // 
            // consolidateBarButton
            // 
            this.consolidateBarButton.Caption = "Merge Selected";
            this.consolidateBarButton.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.consolidateBarButton.Enabled = false;
            this.consolidateBarButton.Id = 41;
            this.consolidateBarButton.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.ConsolidateInvoice_16;
            this.consolidateBarButton.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.ConsolidateInvoice_32;
            this.consolidateBarButton.Name = "consolidateBarButton";
            this.consolidateBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.consolidateBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.consolidateBarButton_ItemClick);
            // 
            // payInvoiceBarButtonItem
            // 
            this.payInvoiceBarButtonItem.Caption = "Receive Payment";
            this.payInvoiceBarButtonItem.Enabled = false;
            this.payInvoiceBarButtonItem.Id = 17;
            this.payInvoiceBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.OfficeReceipt_16;
            this.payInvoiceBarButtonItem.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.OfficeReceipt_32;
            this.payInvoiceBarButtonItem.Name = "payInvoiceBarButtonItem";
            this.payInvoiceBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                                 ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                   DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                   DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.payInvoiceBarButtonItem.ItemClick +=
                new DevExpress.XtraBars.ItemClickEventHandler(this.payInvoiceBarButtonItem_ItemClick);
            // 
            // applyCreditsBarButtonItem
            // 
            this.applyCreditsBarButtonItem.Caption = "Apply Credit";
            this.applyCreditsBarButtonItem.Enabled = false;
            this.applyCreditsBarButtonItem.Id = 14;
            this.applyCreditsBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.NotePinned_16;
            this.applyCreditsBarButtonItem.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Note_Apply_32;
            this.applyCreditsBarButtonItem.Name = "applyCreditsBarButtonItem";
            this.applyCreditsBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                                   ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                     DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                     DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem7.Text = "Apply Credits";
            toolTipItem7.LeftIndent = 6;
            toolTipItem7.Text = "If the matter office ledger is in credit, applying credits will offset the balance of the selected invoice against the amount in credit.";
            superToolTip3.Items.Add(toolTipTitleItem7);
            superToolTip3.Items.Add(toolTipItem7);
            this.applyCreditsBarButtonItem.SuperTip = superToolTip3;
            this.applyCreditsBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.applyCreditsBarButtonItem_ItemClick);
            // 
            // cancelInvoiceBarButtonItem
            // 
            this.cancelInvoiceBarButtonItem.Caption = "Cancel &Invoice";
            this.cancelInvoiceBarButtonItem.Enabled = false;
            this.cancelInvoiceBarButtonItem.Id = 10;
            this.cancelInvoiceBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Cancel_16;
            this.cancelInvoiceBarButtonItem.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Cancel_32;
            this.cancelInvoiceBarButtonItem.Name = "cancelInvoiceBarButtonItem";
            this.cancelInvoiceBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                                    ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                      DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                      DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem8.Text = "Cancel Invoice";
            toolTipItem8.LeftIndent = 6;
            toolTipItem8.Text = "Draft invoices will be deleted. Finalised invoices will be marked as cancelled. All items billed in this invoice will be marked as billable.";
            superToolTip14.Items.Add(toolTipTitleItem8);
            superToolTip14.Items.Add(toolTipItem8);
            this.cancelInvoiceBarButtonItem.SuperTip = superToolTip14;
            this.cancelInvoiceBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cancelInvoiceBarButtonItem_ItemClick);
            // 
            // writeOffBarButton
            // 
            this.writeOffBarButton.Caption = "Write-Off Invoice";
            this.writeOffBarButton.Enabled = false;
            this.writeOffBarButton.Id = 19;
            this.writeOffBarButton.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_WriteOff_16;
            this.writeOffBarButton.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_WriteOff_32;
            this.writeOffBarButton.Name = "writeOffBarButton";
            this.writeOffBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                               ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                 DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                 DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem9.Text = "Write-Off Invoice";
            toolTipItem9.LeftIndent = 6;
            toolTipItem9.Text = "Recognises the balance of this invoice as a loss, and marks the invoice as Closed";
            superToolTip15.Items.Add(toolTipTitleItem9);
            superToolTip15.Items.Add(toolTipItem9);
            this.writeOffBarButton.SuperTip = superToolTip15;
            this.writeOffBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.writeOffBarButton_ItemClick);
            // 
            // openMatterBarButtonItem
            // 
            this.openMatterBarButtonItem.Caption = "Open Matter";
            this.openMatterBarButtonItem.Enabled = false;
            this.openMatterBarButtonItem.Id = 16;
            this.openMatterBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Matter_Edit_16;
            this.openMatterBarButtonItem.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Matter_Edit_32;
            this.openMatterBarButtonItem.Name = "openMatterBarButtonItem";
            this.openMatterBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                                 ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                   DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                   DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.openMatterBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openMatterBarButtonItem_ItemClick);
            // 
            // payFromTrustBarButtonItem
            // 
            this.payFromTrustBarButtonItem.Caption = "Pay From Trust";
            this.payFromTrustBarButtonItem.Id = 15;
            this.payFromTrustBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.TrustOfficeTransfer_16;
            this.payFromTrustBarButtonItem.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.TrustOfficeTransfer_32;
            this.payFromTrustBarButtonItem.Name = "payFromTrustBarButtonItem";
            this.payFromTrustBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                                   ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                     DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                     DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.payFromTrustBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // approvalsRibbonPageGroup
            // 
            this.approvalsRibbonPageGroup.ItemLinks.Add(this.approveBarButtonItem);
            this.approvalsRibbonPageGroup.ItemLinks.Add(this.rejectBarButtonItem);
            this.approvalsRibbonPageGroup.ItemLinks.Add(this.historyBarButtonItem, true);
            this.approvalsRibbonPageGroup.Name = "approvalsRibbonPageGroup";
            this.approvalsRibbonPageGroup.Text = "Approvals";
            // 
            // approveBarButtonItem
            // 
            this.approveBarButtonItem.Caption = "Approve";
            this.approveBarButtonItem.Id = 53;
            this.approveBarButtonItem.ImageOptions.Image =
                        ((System.Drawing.Image)
                            (LANBEREX.SmartClient.Accounting.IconResources.Approvable_Accept_16));
            this.approveBarButtonItem.ImageOptions.LargeImage =
                        ((System.Drawing.Image)
                            (LANBEREX.SmartClient.Accounting.IconResources.Approvable_Accept_32));
            this.approveBarButtonItem.Name = "approveBarButtonItem";
            this.approveBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.approveBarButtonItem_ItemClick);
            // 
            // rejectBarButtonItem
            // 
            this.rejectBarButtonItem.Caption = "Reject";
            this.rejectBarButtonItem.Id = 54;
            this.rejectBarButtonItem.ImageOptions.Image =
                        ((System.Drawing.Image)
                            (LANBEREX.SmartClient.Accounting.IconResources.Approvable_Reject_16));
            this.rejectBarButtonItem.ImageOptions.LargeImage =
                        ((System.Drawing.Image)
                            (LANBEREX.SmartClient.Accounting.IconResources.Approvable_Reject_32));
            this.rejectBarButtonItem.Name = "rejectBarButtonItem";
            this.rejectBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rejectBarButtonItem_ItemClick);
            // 
            // historyBarButtonItem
            // 
            this.historyBarButtonItem.Caption = "Approval History";
            this.historyBarButtonItem.Id = 55;
            this.historyBarButtonItem.ImageOptions.Image =
                        ((System.Drawing.Image)
                            (LANBEREX.SmartClient.Accounting.IconResources.Approvable_History_16));
            this.historyBarButtonItem.ImageOptions.LargeImage =
                        ((System.Drawing.Image)
                            (LANBEREX.SmartClient.Accounting.IconResources.Approvable_History_32));
            this.historyBarButtonItem.Name = "historyBarButtonItem";
            this.historyBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.historyBarButtonItem_ItemClick);
            // 
            // issueCreditBarButtonItem
            // 
            this.issueCreditBarButtonItem.Caption = "Credit Note Invoice";
            this.issueCreditBarButtonItem.Enabled = false;
            this.issueCreditBarButtonItem.Id = 20;
            this.issueCreditBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Note_New_16;
            this.issueCreditBarButtonItem.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Note_New_32;
            this.issueCreditBarButtonItem.Name = "issueCreditBarButtonItem";
            this.issueCreditBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                                  ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                                    DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                                    DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem10.Text = "Credit Note invoice";
            toolTipItem10.LeftIndent = 6;
            toolTipItem10.Text = "Issue a credit note against the selected invoice.";
            superToolTip12.Items.Add(toolTipTitleItem10);
            superToolTip12.Items.Add(toolTipItem10);
            this.issueCreditBarButtonItem.SuperTip = superToolTip12;
            this.issueCreditBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.issueCreditBarButtonItem_ItemClick);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "View Invoice";
            this.barButtonItem1.Enabled = false;
            this.barButtonItem1.Id = 21;
            this.barButtonItem1.ImageOptions.Image =
                ((System.Drawing.Image)
                    (resources.GetObject("barButtonItem1.ImageOptions.Image")));
            this.barButtonItem1.ImageOptions.LargeImage =
                ((System.Drawing.Image)
                    (resources.GetObject(
                        "barButtonItem1.ImageOptions.LargeImage")));
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewInvoiceBarButtonItem_ItemClick);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItem2.Caption = "Print Selected";
            this.barButtonItem2.Enabled = false;
            this.barButtonItem2.Id = 8;
            this.barButtonItem2.ImageOptions.Image = ((System.Drawing.Image)(Resources.printer2));
            this.barButtonItem2.ImageOptions.LargeImage = ((System.Drawing.Image)(Resources.printer1));
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                            ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                              DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                              DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printInvoiceBarButtonItem_ItemClick);
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = "Edit Invoice...";
            this.barButtonItem3.Id = 24;
            this.barButtonItem3.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_16;
            this.barButtonItem3.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_32;
            this.barButtonItem3.Name = "barButtonItem3";
            toolTipTitleItem12.Text = "Edit Invoice";
            toolTipItem12.LeftIndent = 6;
            toolTipItem12.Text = "For draft invoices, it is modified in-place.  For finalised invoices, reverse the existing invoice as at the original date, then create the replacement as at the new date.";
            superToolTip1.Items.Add(toolTipTitleItem12);
            superToolTip1.Items.Add(toolTipItem12);
            this.barButtonItem3.SuperTip = superToolTip1;
            this.barButtonItem3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.editInvoiceBarButtonItem_ItemClick);
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "Finalise Selected";
            this.barButtonItem4.Enabled = false;
            this.barButtonItem4.Id = 18;
            this.barButtonItem4.ImageOptions.Image =
                        ((System.Drawing.Image)
                            (LANBEREX.SmartClient.Accounting.IconResources.Invoice_Finalise_16));
            this.barButtonItem4.ImageOptions.LargeImage =
                        ((System.Drawing.Image)
                            (LANBEREX.SmartClient.Accounting.IconResources.Invoice_Finalise_32));
            this.barButtonItem4.Name = "barButtonItem4";
            this.barButtonItem4.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                            ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                              DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                              DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem13.Text = "Finalise Invoice";
            toolTipItem13.LeftIndent = 6;
            toolTipItem13.Text = "Mark the selected invoices as finalised. The collection process will begin.";
            superToolTip2.Items.Add(toolTipTitleItem13);
            superToolTip2.Items.Add(toolTipItem13);
            this.barButtonItem4.SuperTip = superToolTip2;
            this.barButtonItem4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.finaliseInvoiceBarButtonItem_ItemClick);
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "Debtor Plan";
            this.barSubItem1.Id = 34;
            this.barSubItem1.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.DebtorWorkflow_16;
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem2, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem5)});
            this.barSubItem1.Name = "barSubItem1";
            this.barSubItem1.Popup += new System.EventHandler(this.debtorPlanSubMenu_Popup);
            // 
            // barEditItem1
            // 
            this.barEditItem1.AutoHideEdit = false;
            this.barEditItem1.Caption = "Plan:";
            this.barEditItem1.Edit = this.debtorPlanLookUpEdit;
            this.barEditItem1.EditWidth = 150;
            this.barEditItem1.Id = 37;
            this.barEditItem1.Name = "barEditItem1";
            this.barEditItem1.EditValueChanged += new System.EventHandler(this.planLookUpEdit_EditValueChanged);
            // 
            // barEditItem2
            // 
            this.barEditItem2.Caption = "Send After:";
            this.barEditItem2.Edit = this.sendNoticeAfterRepositoryItem;
            this.barEditItem2.EditWidth = 150;
            this.barEditItem2.Id = 38;
            this.barEditItem2.Name = "barEditItem2";
            toolTipTitleItem16.Text = "Send After";
            toolTipItem16.LeftIndent = 6;
            toolTipItem16.Text = "Only send a debtor notice after this specified date.";
            superToolTip4.Items.Add(toolTipTitleItem16);
            superToolTip4.Items.Add(toolTipItem16);
            this.barEditItem2.SuperTip = superToolTip4;
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "Mark for Resend";
            this.barButtonItem5.Id = 35;
            this.barButtonItem5.Name = "barButtonItem5";
            toolTipTitleItem17.Text = "Mark for Resend";
            toolTipItem17.LeftIndent = 6;
            toolTipItem17.Text = "Indicate that no debtor notice have been sent for this invoice yet.";
            superToolTip5.Items.Add(toolTipTitleItem17);
            superToolTip5.Items.Add(toolTipItem17);
            this.barButtonItem5.SuperTip = superToolTip5;
            this.barButtonItem5.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.markNoticeForResend_ItemClick);
            // 
            // barButtonItem6
            // 
            this.barButtonItem6.Caption = "Merge Selected";
            this.barButtonItem6.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.barButtonItem6.Enabled = false;
            this.barButtonItem6.Id = 41;
            this.barButtonItem6.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.ConsolidateInvoice_16;
            this.barButtonItem6.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.ConsolidateInvoice_32;
            this.barButtonItem6.Name = "barButtonItem6";
            this.barButtonItem6.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonItem6.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.consolidateBarButton_ItemClick);
            // 
            // barSubItem2
            // 
            this.barSubItem2.Caption = "Merge Selected Under";
            this.barSubItem2.Id = 45;
            this.barSubItem2.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.ConsolidateInvoice_16;
            this.barSubItem2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem3)});
            this.barSubItem2.Name = "barSubItem2";
            // 
            // barEditItem3
            // 
            this.barEditItem3.Edit = this.matterSearchLookUpEdit;
            this.barEditItem3.EditWidth = 175;
            this.barEditItem3.Id = 44;
            this.barEditItem3.Name = "barEditItem3";
            this.barEditItem3.HiddenEditor += new DevExpress.XtraBars.ItemClickEventHandler(this.matterSearchLookUpBarEditItem_HiddenEditor);
            // 
            // matterSearchLookUpEdit
            // 
            this.matterSearchLookUpEdit.AutoHeight = false;
            this.matterSearchLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.matterSearchLookUpEdit.DataSource = this.matterBindingSource;
            this.matterSearchLookUpEdit.DisplayMember = "DisplayName";
            this.matterSearchLookUpEdit.Name = "matterSearchLookUpEdit";
            this.matterSearchLookUpEdit.NullText = "(Select a Matter)";
            this.matterSearchLookUpEdit.PopupView = this.matterSearchLookUpEditView;
            // 
            // matterBindingSource
            // 
            this.matterBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter);
            // 
            // matterSearchLookUpEditView
            // 
            this.matterSearchLookUpEditView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colMatterNumber2,
            this.colClientName,
            this.colDetails});
            this.matterSearchLookUpEditView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.matterSearchLookUpEditView.Name = "matterSearchLookUpEditView";
            this.matterSearchLookUpEditView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.matterSearchLookUpEditView.OptionsView.ShowGroupPanel = false;
            // 
            // colMatterNumber2
            // 
            this.colMatterNumber2.FieldName = "MatterNumber";
            this.colMatterNumber2.Name = "colMatterNumber2";
            this.colMatterNumber2.Visible = true;
            this.colMatterNumber2.VisibleIndex = 0;
            // 
            // colClientName
            // 
            this.colClientName.FieldName = "ClientName";
            this.colClientName.Name = "colClientName";
            this.colClientName.Visible = true;
            this.colClientName.VisibleIndex = 1;
            // 
            // colDetails
            // 
            this.colDetails.FieldName = "Details";
            this.colDetails.Name = "colDetails";
            this.colDetails.Visible = true;
            this.colDetails.VisibleIndex = 2;
            // 
            // barButtonItem7
            // 
            this.barButtonItem7.ActAsDropDown = true;
            this.barButtonItem7.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItem7.Caption = "Mark As";
            this.barButtonItem7.DropDownControl = this.markAsPopupMenu;
            this.barButtonItem7.Id = 23;
            this.barButtonItem7.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_16;
            this.barButtonItem7.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_32;
            this.barButtonItem7.Name = "barButtonItem7";
            this.barButtonItem7.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                            ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                              DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                              DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // barButtonItem8
            // 
            this.barButtonItem8.Caption = "Notes...";
            this.barButtonItem8.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.barButtonItem8.Enabled = false;
            this.barButtonItem8.Id = 30;
            this.barButtonItem8.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Note_16;
            this.barButtonItem8.Name = "barButtonItem8";
            this.barButtonItem8.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.noteBarButtonItem_ItemClick);
            // 
            // barButtonItem9
            // 
            this.barButtonItem9.Caption = "Open Matter";
            this.barButtonItem9.Enabled = false;
            this.barButtonItem9.Id = 16;
            this.barButtonItem9.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Matter_Edit_16;
            this.barButtonItem9.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Matter_Edit_32;
            this.barButtonItem9.Name = "barButtonItem9";
            this.barButtonItem9.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                            ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                              DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                              DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.barButtonItem9.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openMatterBarButtonItem_ItemClick);
            // 
            // barButtonItem10
            // 
            this.barButtonItem10.Caption = "Receive Payment";
            this.barButtonItem10.Enabled = false;
            this.barButtonItem10.Id = 17;
            this.barButtonItem10.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.OfficeReceipt_16;
            this.barButtonItem10.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.OfficeReceipt_32;
            this.barButtonItem10.Name = "barButtonItem10";
            this.barButtonItem10.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                             ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.barButtonItem10.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.payInvoiceBarButtonItem_ItemClick);
            // 
            // barButtonItem11
            // 
            this.barButtonItem11.Caption = "Pay From Trust";
            this.barButtonItem11.Id = 15;
            this.barButtonItem11.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.TrustOfficeTransfer_16;
            this.barButtonItem11.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.TrustOfficeTransfer_32;
            this.barButtonItem11.Name = "barButtonItem11";
            this.barButtonItem11.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                             ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.barButtonItem11.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barButtonItem12
            // 
            this.barButtonItem12.Caption = "Credit Note Invoice";
            this.barButtonItem12.Enabled = false;
            this.barButtonItem12.Id = 20;
            this.barButtonItem12.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Note_New_16;
            this.barButtonItem12.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Note_New_32;
            this.barButtonItem12.Name = "barButtonItem12";
            this.barButtonItem12.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                             ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem18.Text = "Credit Note invoice";
            toolTipItem18.LeftIndent = 6;
            toolTipItem18.Text = "Issue a credit note against the selected invoice.";
            superToolTip6.Items.Add(toolTipTitleItem18);
            superToolTip6.Items.Add(toolTipItem18);
            this.barButtonItem12.SuperTip = superToolTip6;
            this.barButtonItem12.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.issueCreditBarButtonItem_ItemClick);
            // 
            // barButtonItem13
            // 
            this.barButtonItem13.Caption = "Apply Credit";
            this.barButtonItem13.Enabled = false;
            this.barButtonItem13.Id = 14;
            this.barButtonItem13.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.NotePinned_16;
            this.barButtonItem13.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Note_Apply_32;
            this.barButtonItem13.Name = "barButtonItem13";
            this.barButtonItem13.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                             ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem19.Text = "Apply Credits";
            toolTipItem19.LeftIndent = 6;
            toolTipItem19.Text = "If the matter office ledger is in credit, applying credits will offset the balance of the selected invoice against the amount in credit.";
            superToolTip7.Items.Add(toolTipTitleItem19);
            superToolTip7.Items.Add(toolTipItem19);
            this.barButtonItem13.SuperTip = superToolTip7;
            this.barButtonItem13.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.applyCreditsBarButtonItem_ItemClick);
            // 
            // barButtonItem14
            // 
            this.barButtonItem14.Caption = "Cancel &Invoice";
            this.barButtonItem14.Enabled = false;
            this.barButtonItem14.Id = 10;
            this.barButtonItem14.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Cancel_16;
            this.barButtonItem14.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Cancel_32;
            this.barButtonItem14.Name = "barButtonItem14";
            this.barButtonItem14.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                             ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem6.Text = "Cancel Invoice";
            toolTipItem6.LeftIndent = 6;
            toolTipItem6.Text = "Draft invoices will be deleted. Finalised invoices will be marked as cancelled. All items billed in this invoice will be marked as billable.";
            superToolTip16.Items.Add(toolTipTitleItem6);
            superToolTip16.Items.Add(toolTipItem6);
            this.barButtonItem14.SuperTip = superToolTip16;
            this.barButtonItem14.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cancelInvoiceBarButtonItem_ItemClick);
            // 
            // barButtonItem15
            // 
            this.barButtonItem15.Caption = "Write-Off Invoice";
            this.barButtonItem15.Enabled = false;
            this.barButtonItem15.Id = 19;
            this.barButtonItem15.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_WriteOff_16;
            this.barButtonItem15.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_WriteOff_32;
            this.barButtonItem15.Name = "barButtonItem15";
            this.barButtonItem15.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                             ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem14.Text = "Write-Off Invoice";
            toolTipItem14.LeftIndent = 6;
            toolTipItem14.Text = "Recognises the balance of this invoice as a loss, and marks the invoice as Closed";
            superToolTip17.Items.Add(toolTipTitleItem14);
            superToolTip17.Items.Add(toolTipItem14);
            this.barButtonItem15.SuperTip = superToolTip17;
            this.barButtonItem15.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.writeOffBarButton_ItemClick);
            // 
            // listingViewBarButton
            // 
            this.listingViewBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.listingViewBarButton.Caption = "Invoice Listing";
            this.listingViewBarButton.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.listingViewBarButton.Down = true;
            this.listingViewBarButton.Id = 33;
            this.listingViewBarButton.ImageOptions.Image =
                        ((System.Drawing.Image)
                            (LANBEREX.SmartClient.Accounting.IconResources.Invoice_16));
            this.listingViewBarButton.ImageOptions.LargeImage =
                        ((System.Drawing.Image)
                            (LANBEREX.SmartClient.Accounting.IconResources.Invoice_32));
            this.listingViewBarButton.Name = "listingViewBarButton";
            // 
            // invoiceListPopupMenu
            // 
            this.invoiceListPopupMenu.ItemLinks.Add(this.viewInvoiceBarButtonItem);
            this.invoiceListPopupMenu.ItemLinks.Add(this.printInvoiceBarButtonItem);
            this.invoiceListPopupMenu.ItemLinks.Add(this.editInvoiceBarButton, true);
            this.invoiceListPopupMenu.ItemLinks.Add(this.finaliseInvoiceBarButtonItem);
            this.invoiceListPopupMenu.ItemLinks.Add(this.seekApprovalBarButtonItem);
            this.invoiceListPopupMenu.ItemLinks.Add(this.debtorPlanSubMenu);
            this.invoiceListPopupMenu.ItemLinks.Add(this.createInstalmentPlanBarButtonItem);
            this.invoiceListPopupMenu.ItemLinks.Add(this.viewInstalmentPlanBarButtonItem);
            this.invoiceListPopupMenu.ItemLinks.Add(this.consolidateBarButton);
            this.invoiceListPopupMenu.ItemLinks.Add(this.mergeSelectedPopupItem);
            this.invoiceListPopupMenu.ItemLinks.Add(this.markAsBarButton, true);
            this.invoiceListPopupMenu.ItemLinks.Add(this.noteBarButtonItem);
            this.invoiceListPopupMenu.ItemLinks.Add(this.openMatterBarButtonItem);
            this.invoiceListPopupMenu.ItemLinks.Add(this.payInvoiceBarButtonItem, true);
            this.invoiceListPopupMenu.ItemLinks.Add(this.payFromTrustBarButtonItem);
            this.invoiceListPopupMenu.ItemLinks.Add(this.applyCreditsBarButtonItem);
            this.invoiceListPopupMenu.ItemLinks.Add(this.cancelInvoiceBarButtonItem);
            this.invoiceListPopupMenu.ItemLinks.Add(this.writeOffBarButton);
            this.invoiceListPopupMenu.ItemLinks.Add(this.addLabelBarButtonItem);
            this.invoiceListPopupMenu.ItemLinks.Add(this.approveBarButtonItem);
            this.invoiceListPopupMenu.ItemLinks.Add(this.rejectBarButtonItem);
            this.invoiceListPopupMenu.Name = "invoiceListPopupMenu";
            this.invoiceListPopupMenu.Ribbon = this.contextualRibbonControl;
            // 
            // mergeSelectedPopupItem
            // 
            this.mergeSelectedPopupItem.Caption = "Merge Selected Under";
            this.mergeSelectedPopupItem.Id = 45;
            this.mergeSelectedPopupItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.ConsolidateInvoice_16;
            this.mergeSelectedPopupItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mergeUnderMatterSearchLookUpEdit)});
            this.mergeSelectedPopupItem.Name = "mergeSelectedPopupItem";
            // 
            // mergeUnderMatterSearchLookUpEdit
            // 
            this.mergeUnderMatterSearchLookUpEdit.Edit = this.matterSearchLookUpEdit;
            this.mergeUnderMatterSearchLookUpEdit.EditWidth = 175;
            this.mergeUnderMatterSearchLookUpEdit.Id = 44;
            this.mergeUnderMatterSearchLookUpEdit.Name = "mergeUnderMatterSearchLookUpEdit";
            this.mergeUnderMatterSearchLookUpEdit.HiddenEditor += new DevExpress.XtraBars.ItemClickEventHandler(this.matterSearchLookUpBarEditItem_HiddenEditor);
            // 
            // addLabelBarButtonItem
            // 
            this.addLabelBarButtonItem.Caption = "Add Label";
            this.addLabelBarButtonItem.Id = 52;
            this.addLabelBarButtonItem.ImageOptions.Image = Resources.add;
            this.addLabelBarButtonItem.ImageOptions.LargeImage = Resources.add;
            this.addLabelBarButtonItem.Name = "addLabelBarButtonItem";
            this.addLabelBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addLabelBarButtonItem_ItemClick);
            // 
            // planSelectionBarSubItem
            // 
            this.planSelectionBarSubItem.Caption = "Plan Selection";
            this.planSelectionBarSubItem.Id = 36;
            this.planSelectionBarSubItem.Name = "planSelectionBarSubItem";
            // 
            // consolidateUnderBarButtonItem
            // 
            this.consolidateUnderBarButtonItem.Caption = "Merge Selected Under";
            this.consolidateUnderBarButtonItem.Id = 43;
            this.consolidateUnderBarButtonItem.Name = "consolidateUnderBarButtonItem";
            // 
            // object_fcfbddd2_fd2c_43de_a4bc_cbf8b1da6879
            // 
            this.object_fcfbddd2_fd2c_43de_a4bc_cbf8b1da6879.Caption = "Add New";
            this.object_fcfbddd2_fd2c_43de_a4bc_cbf8b1da6879.Id = 0;
            this.object_fcfbddd2_fd2c_43de_a4bc_cbf8b1da6879.ImageOptions.Image =
                ((System.Drawing.Image)
                    (resources.GetObject(
                        "object_fcfbddd2_fd2c_43de_a4bc_cbf8b1da6879.ImageOptions.Image")));
            this.object_fcfbddd2_fd2c_43de_a4bc_cbf8b1da6879.ImageOptions.LargeImage =
                ((System.Drawing.Image)
                    (resources.GetObject(
                        "object_fcfbddd2_fd2c_43de_a4bc_cbf8b1da6879.ImageOptions.LargeImage")));
            this.object_fcfbddd2_fd2c_43de_a4bc_cbf8b1da6879.Name = "object_fcfbddd2_fd2c_43de_a4bc_cbf8b1da6879";
            // 
            // object_57efcee2_3262_4e26_80ce_b015b5feac4d
            // 
            this.object_57efcee2_3262_4e26_80ce_b015b5feac4d.Caption = "Open";
            this.object_57efcee2_3262_4e26_80ce_b015b5feac4d.Id = 1;
            this.object_57efcee2_3262_4e26_80ce_b015b5feac4d.ImageOptions.Image =
                ((System.Drawing.Image)
                    (resources.GetObject(
                        "object_57efcee2_3262_4e26_80ce_b015b5feac4d.ImageOptions.Image")));
            this.object_57efcee2_3262_4e26_80ce_b015b5feac4d.Name = "object_57efcee2_3262_4e26_80ce_b015b5feac4d";
            // 
            // object_1e6bac70_8327_473e_b117_4e8c86984ca2
            // 
            this.object_1e6bac70_8327_473e_b117_4e8c86984ca2.Caption = "Delete";
            this.object_1e6bac70_8327_473e_b117_4e8c86984ca2.Id = 2;
            this.object_1e6bac70_8327_473e_b117_4e8c86984ca2.ImageOptions.Image =
                ((System.Drawing.Image)
                    (resources.GetObject(
                        "object_1e6bac70_8327_473e_b117_4e8c86984ca2.ImageOptions.Image")));
            this.object_1e6bac70_8327_473e_b117_4e8c86984ca2.Name = "object_1e6bac70_8327_473e_b117_4e8c86984ca2";
            // 
            // object_94d96c44_494c_4b7f_858f_69f8fb0f36f1
            // 
            this.object_94d96c44_494c_4b7f_858f_69f8fb0f36f1.Caption = "Print";
            this.object_94d96c44_494c_4b7f_858f_69f8fb0f36f1.Id = 3;
            this.object_94d96c44_494c_4b7f_858f_69f8fb0f36f1.ImageOptions.Image =
                ((System.Drawing.Image)
                    (resources.GetObject(
                        "object_94d96c44_494c_4b7f_858f_69f8fb0f36f1.ImageOptions.Image")));
            this.object_94d96c44_494c_4b7f_858f_69f8fb0f36f1.Name = "object_94d96c44_494c_4b7f_858f_69f8fb0f36f1";
            // 
            // barCheckItem1
            // 
            this.barCheckItem1.Caption = "Matter Invoices";
            this.barCheckItem1.Id = 5;
            this.barCheckItem1.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_32;
            this.barCheckItem1.Name = "barCheckItem1";
            this.barCheckItem1.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                           ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                             DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                             DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // barButtonItem16
            // 
            this.barButtonItem16.Caption = "Issue Statements";
            this.barButtonItem16.Id = 7;
            this.barButtonItem16.ImageOptions.Image = ((System.Drawing.Image)(Resources.scroll));
            this.barButtonItem16.ImageOptions.LargeImage = ((System.Drawing.Image)(Resources.scroll1));
            this.barButtonItem16.Name = "barButtonItem16";
            this.barButtonItem16.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                             ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.barButtonItem16.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.makeStatementBarButtonItem_ItemClick);
            // 
            // barButtonItem17
            // 
            this.barButtonItem17.Caption = "Issue Invoices";
            this.barButtonItem17.Id = 12;
            this.barButtonItem17.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_32;
            this.barButtonItem17.Name = "barButtonItem17";
            this.barButtonItem17.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                             ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.barButtonItem17.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.issueInvoiceBarButtonItem_ItemClick);
            // 
            // barButtonItem18
            // 
            this.barButtonItem18.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItem18.Caption = "Adjust Invoice";
            this.barButtonItem18.DropDownControl = this.editInvoicePopupMenu;
            this.barButtonItem18.Enabled = false;
            this.barButtonItem18.Id = 13;
            this.barButtonItem18.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_16;
            this.barButtonItem18.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_32;
            this.barButtonItem18.Name = "barButtonItem18";
            this.barButtonItem18.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                             ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.barButtonItem18.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.adjustInvoiceBarButtonItem_ItemClick);
            // 
            // barButtonItem19
            // 
            this.barButtonItem19.Caption = "Print Listing";
            this.barButtonItem19.Id = 22;
            this.barButtonItem19.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.PrintAll_32;
            this.barButtonItem19.Name = "barButtonItem19";
            this.barButtonItem19.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                             ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.barButtonItem19.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printListingBarButton_ItemClick);
            // 
            // barEditItem4
            // 
            this.barEditItem4.Caption = "Sent On:";
            this.barEditItem4.Edit = this.sentDateRepositoryItem;
            this.barEditItem4.EditWidth = 85;
            this.barEditItem4.Id = 25;
            this.barEditItem4.Name = "barEditItem4";
            // 
            // barButtonItem20
            // 
            this.barButtonItem20.Caption = "Not Sent";
            this.barButtonItem20.Id = 26;
            this.barButtonItem20.Name = "barButtonItem20";
            this.barButtonItem20.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.notSentBarButton_ItemClick);
            // 
            // barCheckItem2
            // 
            this.barCheckItem2.Caption = "Approved";
            this.barCheckItem2.Id = 29;
            this.barCheckItem2.Name = "barCheckItem2";
            this.barCheckItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.approvedBarButton_ItemClick);
            // 
            // barButtonItem21
            // 
            this.barButtonItem21.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem21.Caption = "Invoice Listing";
            this.barButtonItem21.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.barButtonItem21.Down = true;
            this.barButtonItem21.Id = 33;
            this.barButtonItem21.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_16;
            this.barButtonItem21.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_32;
            this.barButtonItem21.Name = "barButtonItem21";
            // 
            // barSubItem3
            // 
            this.barSubItem3.Caption = "Plan Selection";
            this.barSubItem3.Id = 36;
            this.barSubItem3.Name = "barSubItem3";
            // 
            // barButtonItem22
            // 
            this.barButtonItem22.Caption = "Issue Composite";
            this.barButtonItem22.Id = 39;
            this.barButtonItem22.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.ConsolidateInvoice_16;
            this.barButtonItem22.ImageOptions.LargeImage =
                        ((System.Drawing.Image)
                            (LANBEREX.SmartClient.Accounting.IconResources.ConsolidateInvoice_32));
            this.barButtonItem22.Name = "barButtonItem22";
            this.barButtonItem22.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                             ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.barButtonItem22.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonItem22.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.issueCompositeBarButton_ItemClick);
            // 
            // barButtonItem23
            // 
            this.barButtonItem23.Caption = "Merge Selected Under";
            this.barButtonItem23.Id = 43;
            this.barButtonItem23.Name = "barButtonItem23";
            // 
            // barButtonItem24
            // 
            this.barButtonItem24.Caption = "Split Selected";
            this.barButtonItem24.Enabled = false;
            this.barButtonItem24.Id = 46;
            this.barButtonItem24.ImageOptions.Image =
                ((System.Drawing.Image)
                    (LANBEREX.SmartClient.Accounting.IconResources.SplitInvoice_16));
            this.barButtonItem24.ImageOptions.LargeImage =
                ((System.Drawing.Image)
                    (LANBEREX.SmartClient.Accounting.IconResources.SplitInvoice_32));
            this.barButtonItem24.Name = "barButtonItem24";
            this.barButtonItem24.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)
                                                             ((DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large |
                                                               DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.barButtonItem24.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.splitInvoiceBarButton_ItemClick);
            // 
            // barButtonItem25
            // 
            this.barButtonItem25.Caption = "Adjust Invoice...";
            this.barButtonItem25.Id = 47;
            this.barButtonItem25.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_16;
            this.barButtonItem25.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Invoice_Edit_32;
            this.barButtonItem25.Name = "barButtonItem25";
            toolTipTitleItem21.Text = "Adjust Invoice";
            toolTipItem21.LeftIndent = 6;
            toolTipItem21.Text = "For draft invoices, changes are done in-place.  For finalised invoices, reverse the existing invoice as at the new invoice date, and create the replacement on the new date.";
            superToolTip18.Items.Add(toolTipTitleItem21);
            superToolTip18.Items.Add(toolTipItem21);
            this.barButtonItem25.SuperTip = superToolTip18;
            this.barButtonItem25.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.adjustInvoiceBarButtonItem_ItemClick);
            // 
            // seekApprovalBarButtonItem
            // 
            this.seekApprovalBarButtonItem.Caption = "Seek Approval";
            this.seekApprovalBarButtonItem.Enabled = false;
            this.seekApprovalBarButtonItem.Id = 56;
            this.seekApprovalBarButtonItem.ImageOptions.Image =   ((System.Drawing.Image)(resources.GetObject(
                        "viewInvoiceBarButtonItem.ImageOptions.Image")));
            this.seekApprovalBarButtonItem.ImageOptions.LargeImage =
                ((System.Drawing.Image)
                    (resources.GetObject(
                        "viewInvoiceBarButtonItem.ImageOptions.LargeImage")));
            this.seekApprovalBarButtonItem.Name = "barButtonItem26";
            SuperToolTip superToolTip20 = new SuperToolTip();
            ToolTipItem toolTipItem20 = new ToolTipItem();
            toolTipItem20.Text = "Seek Approval for Draft Invoices";
            superToolTip20.Items.Add(toolTipItem20);
            this.seekApprovalBarButtonItem.SuperTip = superToolTip20;
            this.seekApprovalBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.seekApprovalInvoiceBarButtonItem_ItemClick);
            // 
            // InvoiceListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "InvoiceListView";
            this.Padding = new System.Windows.Forms.Padding(4);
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
            ((System.ComponentModel.ISupportInitialize)(this.invoiceListGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceStatusLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceStatusTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.notesButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorPlanGridLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.planBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorStageName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorPlanStagesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.carePartnerLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectorButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelIdLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelNameBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectorGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.issueInvoicesPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printExportPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInvoicePopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.markAsPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentDateRepositoryItem.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentDateRepositoryItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorPlanLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sendNoticeAfterRepositoryItem.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sendNoticeAfterRepositoryItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEditView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceListPopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private PopupMenu invoiceListPopupMenu;
        private DevExpress.XtraGrid.GridControl invoiceListGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView invoiceDataGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoiceDate;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoiceNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colTotalAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private BarCheckItem barCheckItem1;
        private BarButtonItem barButtonItem1;
        private BarButtonItem barButtonItem2;
        private BarButtonItem barButtonItem3;
        private BarButtonItem barButtonItem4;
        private BarSubItem barSubItem1;
        private BarEditItem barEditItem1;
        private BarEditItem barEditItem2;
        private BarButtonItem barButtonItem5;
        private BarButtonItem barButtonItem6;
        private BarSubItem barSubItem2;
        private BarEditItem barEditItem3;
        private BarButtonItem barButtonItem7;
        private BarButtonItem barButtonItem8;
        private BarButtonItem barButtonItem9;
        private BarButtonItem barButtonItem10;
        private BarButtonItem barButtonItem11;
        private BarButtonItem barButtonItem12;
        private BarButtonItem barButtonItem13;
        private BarButtonItem barButtonItem14;
        private BarButtonItem barButtonItem15;
        private BarButtonItem barButtonItem16;
        private BarButtonItem barButtonItem17;
        private BarButtonItem barButtonItem18;
        private BarButtonItem barButtonItem19;
        private BarEditItem barEditItem4;
        private BarButtonItem barButtonItem20;
        private BarCheckItem barCheckItem2;
        private BarButtonItem barButtonItem21;
        private BarSubItem barSubItem3;
        private BarButtonItem barButtonItem22;
        private BarButtonItem barButtonItem23;
        private BarButtonItem barButtonItem24;
        private BarButtonItem barButtonItem25;


        private BarButtonItem object_fcfbddd2_fd2c_43de_a4bc_cbf8b1da6879;
        private BarButtonItem object_57efcee2_3262_4e26_80ce_b015b5feac4d;
        private BarButtonItem object_1e6bac70_8327_473e_b117_4e8c86984ca2;
        private BarButtonItem object_94d96c44_494c_4b7f_858f_69f8fb0f36f1;
        private DevExpress.XtraBars.BarCheckItem tabBarCheckItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageCategory tabPageCategory;
        private DevExpress.XtraBars.Ribbon.RibbonPage tabRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup invoicingRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem makeStatementBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup invoiceTaskRibbonPageGroup;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup approvalsRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem printInvoiceBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem viewInvoiceBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem finaliseInvoiceBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem cancelInvoiceBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem issueInvoiceBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem issueDisbursementOnlyInvoiceBarButton;
        private DevExpress.XtraBars.BarButtonItem editInvoiceBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem applyCreditsBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem payFromTrustBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem openMatterBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem payInvoiceBarButtonItem;
        private BarButtonItem writeOffBarButton;
        private BarButtonItem issueCreditBarButtonItem;
        private BarButtonItem printListingBarButton;
        private GridColumn colLastUpdatedOn;
        private GridColumn colLastUpdatedBy;
        private GridColumn colCreatedOn;
        private GridColumn colCreatedBy;
        private GridColumn colComments;
        private BarButtonItem markAsBarButton;
        private PopupMenu markAsPopupMenu;
        private BarEditItem sentDateBarEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit sentDateRepositoryItem;
        private BarButtonItem notSentBarButton;
        private BarCheckItem approvedBarCheckItem;
        private BarButtonItem editInvoiceBarButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit invoiceStatusLookUpEdit;
        private GridColumn colSentDate;
        private GridColumn colApprovedDate;
        private GridColumn colRetainedAmount;
        private GridColumn colNote;
        private PopupMenu editInvoicePopupMenu;
        private GridColumn colActingPerson;
        private GridColumn colResponsiblePerson;
        private GridColumn colMatterDetails;
        private GridColumn colMatterNumber;
        private GridColumn colClientFullName;
        private BarButtonItem createInstalmentPlanBarButtonItem;
        private GridColumn colDebtorPlanID;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit debtorPlanGridLookUpEdit;
        private BindingSource planBindingSource;
        private GridColumn colDebtorStageDays;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit debtorStageName;
        private BindingSource debtorPlanStagesBindingSource;
        private GridColumn colDebtorNoticeSentOn;
        private BarButtonItem viewInstalmentPlanBarButtonItem;
        private BarButtonItem noteBarButtonItem;
        private BarButtonItem listingViewBarButton;
        private GridColumn colUnpaidDisbursements;
        private GridColumn colBillingEmail;
        private GridColumn colBillingEntityName;
        private GridColumn colDueDate;
        private GridColumn colApproverName;
        private GridColumn colInvoiceTitle;
        private GridColumn colInvoiceID;
        private GridColumn colLastReceiptDate;
        private GridColumn colInstalmentOverdue;
        private BindingSource invoiceStatusTypeBindingSource;
        private GridColumn colLabel;
        private BarSubItem debtorPlanSubMenu;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit selectorButtonEdit;
        private GridColumn colSelector;
        private GridView selectorGridView;
        private BarButtonItem resendBarButtonItem;
        private BarSubItem planSelectionBarSubItem;
        private BarButtonItem consolidateUnderBarButtonItem;
        private BarEditItem debtorPlanBarEditItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit debtorPlanLookUpEdit;
        private BarEditItem sendNoticeAfterBarEditItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit sendNoticeAfterRepositoryItem;
        private BarButtonItem issueCompositeBarButton;
        private BarButtonItem consolidateBarButton;
        private GridColumn colInvoiceDate1;
        private GridColumn colInvoiceNumber1;
        private GridColumn colTotalAmount1;
        private GridColumn colBalance1;
        private GridColumn colClientFullName1;
        private GridColumn colMatterNumber1;
        private GridColumn colMatterDetails1;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit notesButtonEdit;
        private BarSubItem mergeSelectedPopupItem;
        private BindingSource matterBindingSource;
        private BarEditItem mergeUnderMatterSearchLookUpEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit matterSearchLookUpEdit;
        private GridView matterSearchLookUpEditView;
        private GridColumn colMatterNumber2;
        private GridColumn colClientName;
        private GridColumn colDetails;
        private BarButtonItem splitInvoiceBarButton;
        private BarButtonItem adjustInvoiceBarItem;
        private BarButtonItem ledes1998bExportBarButton;
        private BarButtonItem ledes1998biExportBarButton;
        private PopupMenu printExportPopupMenu;
        private BarButtonItem issueInvoiceBarButton;
        private PopupMenu issueInvoicesPopupMenu;
        private BarButtonItem issueBlankInvoiceBarButton;
        private BarButtonItem addLabelBarButtonItem;
        private GridColumn colCarePartner;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit carePartnerLookUpEdit;
        private GridColumn colFinalApprovedDate;
        private GridColumn colFinalApproverName;
        private BarButtonItem approveBarButtonItem;
        private BarButtonItem rejectBarButtonItem;
        private BarButtonItem historyBarButtonItem;
        private GridColumn colAmountPaid;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit labelIdLookUpEdit;
        private BindingSource labelNameBindingSource;
        private GridColumn colMatterOfficeBalance;
        private GridColumn colMatterTrustBalance;
        private BarButtonItem seekApprovalBarButtonItem;
        private GridColumn colCanApprove;
    }
}
