using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class WorkItemEntryFlyoutForm
    {
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            this.entryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.applicationLogoPictureEdit = new DevExpress.XtraEditors.PictureEdit();
            this.savePopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.saveAndFinaliseBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.saveAsPendingBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.finaliseBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.deleteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.editBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.openMatterBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.openManageScreenLinkLabel = new System.Windows.Forms.LinkLabel();
            this.editPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.billingStageTreeListLookUpEdit = new DevExpress.XtraEditors.TreeListLookUpEdit();
            this.billingStageBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.billingStageTreeListLookUpEditTreeList = new DevExpress.XtraTreeList.TreeList();
            this.colStageName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.labelBillingStage = new DevExpress.XtraEditors.LabelControl();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.saveButton = new DevExpress.XtraEditors.DropDownButton();
            this.workItemTagLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.formattedWorkItemTagBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblWorkItemTag = new DevExpress.XtraEditors.LabelControl();
            this.timeItemPanel = new DevExpress.XtraEditors.PanelControl();
            this.resumePauseButton = new DevExpress.XtraEditors.SimpleButton();
            this.rateDefinitionComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.unitsTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.durationTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.itemisedPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.unitPriceTextBox = new DevExpress.XtraEditors.TextEdit();
            this.quantityTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.itemTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.workItemTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.matterSearchLookUpEdit = new DevExpress.XtraEditors.SearchLookUpEdit();
            this.matterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.matterLookUpEditView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colMatterNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClientName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDetails1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.taskTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.taskTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.narrationMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.fileNoteMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.entryListDataGridControl = new DevExpress.XtraGrid.GridControl();
            this.entryListGridView = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colMatterDisplay = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colTimer = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.startTimerButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colNarration = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colDuration = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.durationEditRepositoryItem = new DevExpress.XtraScheduler.UI.RepositoryItemDuration();
            this.colStartTime = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.stopTimerButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.itemisedButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.warningToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.listPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.dayOfWeekLabel = new DevExpress.XtraEditors.LabelControl();
            this.shortDateLabel = new DevExpress.XtraEditors.LabelControl();
            this.newButton = new DevExpress.XtraEditors.CheckButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.rateTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.entryListPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.dxValidationProvider = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            this.colParentStage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCostPerHour = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCost = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colIsFixed = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colIsVariable = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCommencedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colIsCommenced = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCompletedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colIsCompleted = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colFeesValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colFeesMinimum = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colFeesMaximum = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colMatterID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colBillingPlanID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colBillingGradeID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colOrderIndex = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colJobTitle = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colEstimatedHours = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colActivityType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDisbursementCategoryID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colEstimatedDisbursements = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colTemplateID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colFeesFixed = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colAdjustToValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colProgressMemo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colExcludeFromInvoicing = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colInvoiceID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCommencedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCompletedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colIsDeleted = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colTimestamp = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCreatedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCreatedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colLastUpdatedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colLastUpdatedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colUniqueID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colBillingGrade = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colBillingPlan = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colInvoice = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colMatter = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colInner = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colSyncContext = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colHasError = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.entryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationLogoPictureEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.savePopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editPanelControl)).BeginInit();
            this.editPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.billingStageTreeListLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStageBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStageTreeListLookUpEditTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.workItemTagLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedWorkItemTagBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeItemPanel)).BeginInit();
            this.timeItemPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rateDefinitionComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitsTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.durationTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemisedPanelControl)).BeginInit();
            this.itemisedPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unitPriceTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.quantityTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemTypeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.workItemTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLookUpEditView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskTypeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.narrationMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileNoteMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryListDataGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryListGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startTimerButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.durationEditRepositoryItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stopTimerButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemisedButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listPanelControl)).BeginInit();
            this.listPanelControl.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rateTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryListPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // entryBindingSource
            // 
            this.entryBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry);
            // 
            // applicationLogoPictureEdit
            // 
            this.applicationLogoPictureEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.applicationLogoPictureEdit.EditValue = global::LANBEREX.SmartClient.Accounting.IconResources.WorkItemEntry_32;
            this.applicationLogoPictureEdit.Location = new System.Drawing.Point(11, 433);
            this.applicationLogoPictureEdit.Name = "applicationLogoPictureEdit";
            this.applicationLogoPictureEdit.Properties.AllowFocused = false;
            this.applicationLogoPictureEdit.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.applicationLogoPictureEdit.Properties.Appearance.Options.UseBackColor = true;
            this.applicationLogoPictureEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.applicationLogoPictureEdit.Properties.PictureAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.applicationLogoPictureEdit.Properties.ReadOnly = true;
            this.applicationLogoPictureEdit.Size = new System.Drawing.Size(41, 63);
            this.applicationLogoPictureEdit.TabIndex = 13;
            // 
            // savePopupMenu
            // 
            this.savePopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.saveAndFinaliseBarButton, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.saveAsPendingBarButton, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu)});
            this.savePopupMenu.Manager = this.barManager;
            this.savePopupMenu.Name = "savePopupMenu";
            // 
            // saveAndFinaliseBarButton
            // 
            this.saveAndFinaliseBarButton.Caption = "Save && Finalise (Ctrl + D)";
            this.saveAndFinaliseBarButton.Id = 0;
            this.saveAndFinaliseBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.WorkItemEntry_Finalise_16;
            this.saveAndFinaliseBarButton.Name = "saveAndFinaliseBarButton";
            this.saveAndFinaliseBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveAndFinaliseBarButton_ItemClick);
            // 
            // saveAsPendingBarButton
            // 
            this.saveAsPendingBarButton.Caption = "Save as Pending (Ctrl + P)";
            this.saveAsPendingBarButton.Id = 1;
            this.saveAsPendingBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.WorkItemEntry_Itemised_16;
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
            this.finaliseBarButtonItem,
            this.deleteBarButtonItem,
            this.editBarButton,
            this.openMatterBarButton});
            this.barManager.MaxItemId = 6;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 5);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(366, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 544);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(366, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 5);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 539);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(366, 5);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 539);
            // 
            // finaliseBarButtonItem
            // 
            this.finaliseBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.finaliseBarButtonItem.Caption = "Finalise";
            this.finaliseBarButtonItem.Id = 2;
            this.finaliseBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.WorkItemEntry_Finalise_16;
            this.finaliseBarButtonItem.Name = "finaliseBarButtonItem";
            this.finaliseBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.finaliseBarButtonItem_ItemClick);
            // 
            // deleteBarButtonItem
            // 
            this.deleteBarButtonItem.Caption = "Delete";
            this.deleteBarButtonItem.Id = 3;
            this.deleteBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.InvoiceItem_Remove_16;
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
            // openMatterBarButton
            // 
            this.openMatterBarButton.Caption = "Open Matter";
            this.openMatterBarButton.Id = 5;
            this.openMatterBarButton.Name = "openMatterBarButton";
            this.openMatterBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openMatterBarButton_ItemClick);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel1.Controls.Add(this.openManageScreenLinkLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 505);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(366, 39);
            this.panel1.TabIndex = 18;
            // 
            // openManageScreenLinkLabel
            // 
            this.openManageScreenLinkLabel.ActiveLinkColor = System.Drawing.SystemColors.Highlight;
            this.openManageScreenLinkLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.openManageScreenLinkLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.openManageScreenLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.openManageScreenLinkLabel.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.openManageScreenLinkLabel.Location = new System.Drawing.Point(0, 0);
            this.openManageScreenLinkLabel.Name = "openManageScreenLinkLabel";
            this.openManageScreenLinkLabel.Size = new System.Drawing.Size(366, 39);
            this.openManageScreenLinkLabel.TabIndex = 0;
            this.openManageScreenLinkLabel.TabStop = true;
            this.openManageScreenLinkLabel.Text = "Open Work Item Entries Screen";
            this.openManageScreenLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.openManageScreenLinkLabel.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.openManageScreenLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.openManageScreenLinkLabel_LinkClicked);
            // 
            // editPanelControl
            // 
            this.editPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.editPanelControl.Controls.Add(this.billingStageTreeListLookUpEdit);
            this.editPanelControl.Controls.Add(this.labelBillingStage);
            this.editPanelControl.Controls.Add(this.cancelButton);
            this.editPanelControl.Controls.Add(this.saveButton);
            this.editPanelControl.Controls.Add(this.workItemTagLookUpEdit);
            this.editPanelControl.Controls.Add(this.lblWorkItemTag);
            this.editPanelControl.Controls.Add(this.timeItemPanel);
            this.editPanelControl.Controls.Add(this.itemisedPanelControl);
            this.editPanelControl.Controls.Add(this.itemTypeLookUpEdit);
            this.editPanelControl.Controls.Add(this.labelControl3);
            this.editPanelControl.Controls.Add(this.matterSearchLookUpEdit);
            this.editPanelControl.Controls.Add(this.taskTypeLookUpEdit);
            this.editPanelControl.Controls.Add(this.labelControl9);
            this.editPanelControl.Controls.Add(this.labelControl8);
            this.editPanelControl.Controls.Add(this.labelControl5);
            this.editPanelControl.Controls.Add(this.labelControl6);
            this.editPanelControl.Controls.Add(this.narrationMemoEdit);
            this.editPanelControl.Controls.Add(this.fileNoteMemoEdit);
            this.editPanelControl.Location = new System.Drawing.Point(85, 36);
            this.editPanelControl.Name = "editPanelControl";
            this.editPanelControl.Size = new System.Drawing.Size(263, 466);
            this.editPanelControl.TabIndex = 0;
            // 
            // billingStageTreeListLookUpEdit
            // 
            this.billingStageTreeListLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.billingStageTreeListLookUpEdit.Location = new System.Drawing.Point(0, 265);
            this.billingStageTreeListLookUpEdit.MenuManager = this.barManager;
            this.billingStageTreeListLookUpEdit.Name = "billingStageTreeListLookUpEdit";
            this.billingStageTreeListLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.billingStageTreeListLookUpEdit.Properties.DataSource = this.billingStageBindingSource;
            this.billingStageTreeListLookUpEdit.Properties.DisplayMember = "StageName";
            this.billingStageTreeListLookUpEdit.Properties.NullText = "";
            this.billingStageTreeListLookUpEdit.Properties.TreeList = this.billingStageTreeListLookUpEditTreeList;
            this.billingStageTreeListLookUpEdit.Properties.ValueMember = "MatterBillingStageID";
            this.billingStageTreeListLookUpEdit.Size = new System.Drawing.Size(263, 20);
            this.billingStageTreeListLookUpEdit.TabIndex = 6;
            this.billingStageTreeListLookUpEdit.EditValueChanged += new System.EventHandler(this.StageTreeLookUpEdit_EditValueChanged);
            this.billingStageTreeListLookUpEdit.DoubleClick += new System.EventHandler(this.StageTreeLookUpEdit_DoubleClick);
            // 
            // billingStageBindingSource
            // 
            this.billingStageBindingSource.AllowNew = false;
            this.billingStageBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIMatterBillingStage);
            // 
            // billingStageTreeListLookUpEditTreeList
            // 
            this.billingStageTreeListLookUpEditTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colStageName,
            this.colDescription});
            this.billingStageTreeListLookUpEditTreeList.KeyFieldName = "MatterBillingStageID";
            this.billingStageTreeListLookUpEditTreeList.Location = new System.Drawing.Point(0, 0);
            this.billingStageTreeListLookUpEditTreeList.Name = "billingStageTreeListLookUpEditTreeList";
            this.billingStageTreeListLookUpEditTreeList.OptionsMenu.EnableNodeMenu = false;
            this.billingStageTreeListLookUpEditTreeList.OptionsView.ShowIndentAsRowStyle = true;
            this.billingStageTreeListLookUpEditTreeList.ParentFieldName = "ParentStageID";
            this.billingStageTreeListLookUpEditTreeList.Size = new System.Drawing.Size(400, 200);
            this.billingStageTreeListLookUpEditTreeList.TabIndex = 0;
            // 
            // colStageName
            // 
            this.colStageName.FieldName = "StageName";
            this.colStageName.Name = "colStageName";
            this.colStageName.Visible = true;
            this.colStageName.VisibleIndex = 0;
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 1;
            // 
            // labelBillingStage
            // 
            this.labelBillingStage.Location = new System.Drawing.Point(0, 251);
            this.labelBillingStage.Name = "labelBillingStage";
            this.labelBillingStage.Size = new System.Drawing.Size(28, 13);
            this.labelBillingStage.TabIndex = 51;
            this.labelBillingStage.Text = "Stage";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelButton.Location = new System.Drawing.Point(124, 406);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(72, 23);
            this.cancelButton.TabIndex = 12;
            this.cancelButton.Text = "Close";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.saveButton.DropDownControl = this.savePopupMenu;
            this.saveButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.WorkItemEntry_Start_16;
            this.saveButton.Location = new System.Drawing.Point(0, 406);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(118, 23);
            this.saveButton.TabIndex = 11;
            this.saveButton.Text = "Save (Ctrl + S)";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            this.saveButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.saveButton_KeyUp);
            // 
            // workItemTagLookUpEdit
            // 
            this.workItemTagLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.workItemTagLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "WorkItemTagID", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.workItemTagLookUpEdit.Location = new System.Drawing.Point(0, 230);
            this.workItemTagLookUpEdit.Name = "workItemTagLookUpEdit";
            this.workItemTagLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.workItemTagLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description", 63, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.workItemTagLookUpEdit.Properties.DataSource = this.formattedWorkItemTagBindingSource;
            this.workItemTagLookUpEdit.Properties.DisplayMember = "Description";
            this.workItemTagLookUpEdit.Properties.NullText = "";
            this.workItemTagLookUpEdit.Properties.NullValuePrompt = "Select as work item tag";
            this.workItemTagLookUpEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.workItemTagLookUpEdit.Properties.ValueMember = "WorkItemTagID";
            this.workItemTagLookUpEdit.Size = new System.Drawing.Size(263, 20);
            this.workItemTagLookUpEdit.TabIndex = 5;
            this.workItemTagLookUpEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.workItemTagLookUpEdit.ProcessNewValue += new DevExpress.XtraEditors.Controls.ProcessNewValueEventHandler(this.LookUpEdit1_ProcessNewValue);
            this.workItemTagLookUpEdit.BeforePopup += new System.EventHandler(this.workItemTagLookUpEdit_BeforePopup);
            this.workItemTagLookUpEdit.EditValueChanged += new System.EventHandler(this.workItemTagLookUpEdit_EditValueChanged);
            // 
            // formattedWorkItemTagBindingSource
            // 
            this.formattedWorkItemTagBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemTag);
            // 
            // lblWorkItemTag
            // 
            this.lblWorkItemTag.Location = new System.Drawing.Point(0, 216);
            this.lblWorkItemTag.Name = "lblWorkItemTag";
            this.lblWorkItemTag.Size = new System.Drawing.Size(18, 13);
            this.lblWorkItemTag.TabIndex = 49;
            this.lblWorkItemTag.Text = "Tag";
            // 
            // timeItemPanel
            // 
            this.timeItemPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.timeItemPanel.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.timeItemPanel.Appearance.Options.UseBackColor = true;
            this.timeItemPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.timeItemPanel.Controls.Add(this.resumePauseButton);
            this.timeItemPanel.Controls.Add(this.rateDefinitionComboBox);
            this.timeItemPanel.Controls.Add(this.unitsTextEdit);
            this.timeItemPanel.Controls.Add(this.durationTextEdit);
            this.timeItemPanel.Controls.Add(this.labelControl4);
            this.timeItemPanel.Controls.Add(this.labelControl1);
            this.timeItemPanel.Controls.Add(this.labelControl2);
            this.timeItemPanel.Location = new System.Drawing.Point(0, 302);
            this.timeItemPanel.Name = "timeItemPanel";
            this.timeItemPanel.Size = new System.Drawing.Size(263, 178);
            this.timeItemPanel.TabIndex = 9;
            // 
            // resumePauseButton
            // 
            this.resumePauseButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.WorkItemEntry_Start_16;
            this.resumePauseButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.resumePauseButton.Location = new System.Drawing.Point(148, 18);
            this.resumePauseButton.Name = "resumePauseButton";
            this.resumePauseButton.Size = new System.Drawing.Size(30, 23);
            this.resumePauseButton.TabIndex = 9;
            this.resumePauseButton.Click += new System.EventHandler(this.resumePauseButton_Click);
            // 
            // rateDefinitionComboBox
            // 
            this.rateDefinitionComboBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "Rate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, null, "N2"));
            this.rateDefinitionComboBox.Location = new System.Drawing.Point(0, 62);
            this.rateDefinitionComboBox.Name = "rateDefinitionComboBox";
            this.rateDefinitionComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rateDefinitionComboBox.Properties.DisplayFormat.FormatString = "c2";
            this.rateDefinitionComboBox.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.rateDefinitionComboBox.Properties.EditFormat.FormatString = "n2";
            this.rateDefinitionComboBox.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.rateDefinitionComboBox.Properties.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rateDefinitionComboBox_Properties_EditValueChanging);
            this.rateDefinitionComboBox.Size = new System.Drawing.Size(87, 20);
            this.rateDefinitionComboBox.TabIndex = 10;
            // 
            // unitsTextEdit
            // 
            this.unitsTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "Units", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.unitsTextEdit.Location = new System.Drawing.Point(0, 20);
            this.unitsTextEdit.Name = "unitsTextEdit";
            this.unitsTextEdit.Properties.ReadOnly = true;
            this.unitsTextEdit.Size = new System.Drawing.Size(48, 20);
            this.unitsTextEdit.TabIndex = 7;
            // 
            // durationTextEdit
            // 
            this.durationTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "Duration", true));
            this.durationTextEdit.Location = new System.Drawing.Point(54, 20);
            this.durationTextEdit.Name = "durationTextEdit";
            this.durationTextEdit.Properties.DisplayFormat.FormatString = "HH:mm:ss";
            this.durationTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.durationTextEdit.Properties.EditFormat.FormatString = "HH:mm:ss";
            this.durationTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.durationTextEdit.Properties.ReadOnly = true;
            this.durationTextEdit.Size = new System.Drawing.Size(88, 20);
            this.durationTextEdit.TabIndex = 8;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(0, 4);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(24, 13);
            this.labelControl4.TabIndex = 7;
            this.labelControl4.Text = "Units";
            // 
            // labelControl1
            // 
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point(0, 46);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(45, 13);
            this.labelControl1.TabIndex = 10;
            this.labelControl1.Text = "Rate";
            // 
            // labelControl2
            // 
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.Location = new System.Drawing.Point(54, 4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(45, 13);
            this.labelControl2.TabIndex = 8;
            this.labelControl2.Text = "Duration";
            // 
            // itemisedPanelControl
            // 
            this.itemisedPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.itemisedPanelControl.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.itemisedPanelControl.Appearance.Options.UseBackColor = true;
            this.itemisedPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.itemisedPanelControl.Controls.Add(this.unitPriceTextBox);
            this.itemisedPanelControl.Controls.Add(this.quantityTextEdit);
            this.itemisedPanelControl.Controls.Add(this.labelControl7);
            this.itemisedPanelControl.Controls.Add(this.labelControl10);
            this.itemisedPanelControl.Location = new System.Drawing.Point(0, 302);
            this.itemisedPanelControl.Name = "itemisedPanelControl";
            this.itemisedPanelControl.Size = new System.Drawing.Size(263, 190);
            this.itemisedPanelControl.TabIndex = 47;
            this.itemisedPanelControl.Visible = false;
            // 
            // unitPriceTextBox
            // 
            this.unitPriceTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "Rate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, null, "N2"));
            this.unitPriceTextBox.Location = new System.Drawing.Point(0, 60);
            this.unitPriceTextBox.Name = "unitPriceTextBox";
            this.unitPriceTextBox.Properties.DisplayFormat.FormatString = "c4";
            this.unitPriceTextBox.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.unitPriceTextBox.Properties.EditFormat.FormatString = "n4";
            this.unitPriceTextBox.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.unitPriceTextBox.Size = new System.Drawing.Size(117, 20);
            this.unitPriceTextBox.TabIndex = 33;
            // 
            // quantityTextEdit
            // 
            this.quantityTextEdit.Location = new System.Drawing.Point(0, 20);
            this.quantityTextEdit.Name = "quantityTextEdit";
            this.quantityTextEdit.Size = new System.Drawing.Size(48, 20);
            this.quantityTextEdit.TabIndex = 29;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(0, 4);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(42, 13);
            this.labelControl7.TabIndex = 28;
            this.labelControl7.Text = "Quantity";
            // 
            // labelControl10
            // 
            this.labelControl10.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl10.Location = new System.Drawing.Point(0, 46);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(45, 13);
            this.labelControl10.TabIndex = 32;
            this.labelControl10.Text = "Unit Price";
            // 
            // itemTypeLookUpEdit
            // 
            this.itemTypeLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.itemTypeLookUpEdit.Location = new System.Drawing.Point(0, 136);
            this.itemTypeLookUpEdit.Name = "itemTypeLookUpEdit";
            this.itemTypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.itemTypeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Type")});
            this.itemTypeLookUpEdit.Properties.DataSource = this.workItemTypeBindingSource;
            this.itemTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.itemTypeLookUpEdit.Properties.NullText = "";
            this.itemTypeLookUpEdit.Properties.NullValuePrompt = "Select Item Type";
            this.itemTypeLookUpEdit.Properties.ValueMember = "Value";
            this.itemTypeLookUpEdit.Size = new System.Drawing.Size(263, 20);
            this.itemTypeLookUpEdit.TabIndex = 3;
            this.itemTypeLookUpEdit.EditValueChanged += new System.EventHandler(this.itemTypeLookUpEdit_EditValueChanged);
            // 
            // workItemTypeBindingSource
            // 
            this.workItemTypeBindingSource.AllowNew = false;
            this.workItemTypeBindingSource.DataSource = typeof(WorkItemTypeInfo);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(0, 122);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(24, 13);
            this.labelControl3.TabIndex = 3;
            this.labelControl3.Text = "Type";
            // 
            // matterSearchLookUpEdit
            // 
            this.matterSearchLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.matterSearchLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "Matter", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.matterSearchLookUpEdit.EditValue = "Select a matter";
            this.matterSearchLookUpEdit.Location = new System.Drawing.Point(0, 12);
            this.matterSearchLookUpEdit.Name = "matterSearchLookUpEdit";
            this.matterSearchLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.matterSearchLookUpEdit.Properties.DataSource = this.matterBindingSource;
            this.matterSearchLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.matterSearchLookUpEdit.Properties.NullText = "";
            this.matterSearchLookUpEdit.Properties.NullValuePrompt = "Select a matter";
            this.matterSearchLookUpEdit.Properties.PopupView = this.matterLookUpEditView;
            this.matterSearchLookUpEdit.Size = new System.Drawing.Size(263, 20);
            this.matterSearchLookUpEdit.TabIndex = 0;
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
            this.taskTypeLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.taskTypeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "TaskTypeID", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.taskTypeLookUpEdit.Location = new System.Drawing.Point(0, 101);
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
            this.taskTypeLookUpEdit.Properties.ValueMember = "TaskTypeID";
            this.taskTypeLookUpEdit.Size = new System.Drawing.Size(263, 20);
            this.taskTypeLookUpEdit.TabIndex = 2;
            this.taskTypeLookUpEdit.EditValueChanged += new System.EventHandler(this.taskTypeLookUpEdit_EditValueChanged);
            // 
            // taskTypeBindingSource
            // 
            this.taskTypeBindingSource.AllowNew = false;
            this.taskTypeBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedTaskType);
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(0, -2);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(32, 13);
            this.labelControl9.TabIndex = 0;
            this.labelControl9.Text = "Matter";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(0, 87);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(49, 13);
            this.labelControl8.TabIndex = 2;
            this.labelControl8.Text = "Task Type";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(0, 33);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(45, 13);
            this.labelControl5.TabIndex = 2;
            this.labelControl5.Text = "Narration";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(0, 157);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(42, 13);
            this.labelControl6.TabIndex = 4;
            this.labelControl6.Text = "File Note";
            // 
            // narrationMemoEdit
            // 
            this.narrationMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.narrationMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.entryBindingSource, "Title", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.narrationMemoEdit.Location = new System.Drawing.Point(0, 47);
            this.narrationMemoEdit.Name = "narrationMemoEdit";
            this.narrationMemoEdit.Properties.NullValuePrompt = "Enter a narration";
            this.narrationMemoEdit.Size = new System.Drawing.Size(263, 39);
            this.narrationMemoEdit.TabIndex = 1;
            this.narrationMemoEdit.TextChanged += new System.EventHandler(this.narrationMemoEdit_TextChanged);
            // 
            // fileNoteMemoEdit
            // 
            this.fileNoteMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileNoteMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.entryBindingSource, "Description", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.fileNoteMemoEdit.Location = new System.Drawing.Point(0, 171);
            this.fileNoteMemoEdit.Name = "fileNoteMemoEdit";
            this.fileNoteMemoEdit.Properties.NullValuePrompt = "Enter file note";
            this.fileNoteMemoEdit.Size = new System.Drawing.Size(263, 44);
            this.fileNoteMemoEdit.TabIndex = 4;
            // 
            // entryListDataGridControl
            // 
            this.entryListDataGridControl.DataSource = this.entryBindingSource;
            this.entryListDataGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.entryListDataGridControl.Location = new System.Drawing.Point(0, 0);
            this.entryListDataGridControl.MainView = this.entryListGridView;
            this.entryListDataGridControl.Name = "entryListDataGridControl";
            this.entryListDataGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.startTimerButtonEdit,
            this.durationEditRepositoryItem,
            this.stopTimerButtonEdit,
            this.itemisedButtonEdit});
            this.entryListDataGridControl.ShowOnlyPredefinedDetails = true;
            this.entryListDataGridControl.Size = new System.Drawing.Size(266, 458);
            this.entryListDataGridControl.TabIndex = 0;
            this.entryListDataGridControl.ToolTipController = this.warningToolTipController;
            this.entryListDataGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.entryListGridView});
            // 
            // entryListGridView
            // 
            this.entryListGridView.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.entryListGridView.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colMatterDisplay,
            this.colNarration,
            this.colDuration,
            this.colTimer,
            this.colStartTime});
            this.entryListGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            this.entryListGridView.GridControl = this.entryListDataGridControl;
            this.entryListGridView.Name = "entryListGridView";
            this.entryListGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.entryListGridView.OptionsSelection.MultiSelect = true;
            this.entryListGridView.OptionsSelection.UseIndicatorForSelection = false;
            this.entryListGridView.OptionsView.BestFitMaxRowCount = 2;
            this.entryListGridView.OptionsView.ColumnAutoWidth = true;
            this.entryListGridView.OptionsView.ShowBands = false;
            this.entryListGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.entryListGridView.OptionsView.ShowColumnHeaders = false;
            this.entryListGridView.OptionsView.ShowGroupPanel = false;
            this.entryListGridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.entryListGridView.OptionsView.ShowIndicator = false;
            this.entryListGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.entryListGridView.RowHeight = 25;
            this.entryListGridView.RowSeparatorHeight = 2;
            this.entryListGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colStartTime, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.entryListGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.entryListGridView_CustomDrawCell);
            this.entryListGridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.entryListGridView_RowStyle);
            this.entryListGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.entryListGridView_CustomRowCellEdit);
            this.entryListGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.entryListGridView_PopupMenuShowing);
            this.entryListGridView.BeforeLeaveRow += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.entryListGridView_BeforeLeaveRow);
            this.entryListGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.entryListGridView_KeyDown);
            this.entryListGridView.DoubleClick += new System.EventHandler(this.entryListGridView_DoubleClick);
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Children.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand2});
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 0;
            this.gridBand1.Width = 319;
            // 
            // gridBand2
            // 
            this.gridBand2.Caption = "gridBand2";
            this.gridBand2.Columns.Add(this.colMatterDisplay);
            this.gridBand2.Columns.Add(this.colTimer);
            this.gridBand2.Columns.Add(this.colNarration);
            this.gridBand2.Columns.Add(this.colDuration);
            this.gridBand2.Name = "gridBand2";
            this.gridBand2.VisibleIndex = 0;
            this.gridBand2.Width = 319;
            // 
            // colMatterDisplay
            // 
            this.colMatterDisplay.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colMatterDisplay.AppearanceCell.Options.UseFont = true;
            this.colMatterDisplay.Caption = "Matter";
            this.colMatterDisplay.FieldName = "Matter.DisplayName";
            this.colMatterDisplay.Name = "colMatterDisplay";
            this.colMatterDisplay.OptionsColumn.AllowEdit = false;
            this.colMatterDisplay.Visible = true;
            this.colMatterDisplay.Width = 289;
            // 
            // colTimer
            // 
            this.colTimer.ColumnEdit = this.startTimerButtonEdit;
            this.colTimer.Name = "colTimer";
            this.colTimer.OptionsColumn.FixedWidth = true;
            this.colTimer.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colTimer.Visible = true;
            this.colTimer.Width = 30;
            // 
            // startTimerButtonEdit
            // 
            editorButtonImageOptions1.Image = global::LANBEREX.SmartClient.Accounting.IconResources.WorkItemEntry_Start_16;
            this.startTimerButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.startTimerButtonEdit.DisplayFormat.FormatString = "Start";
            this.startTimerButtonEdit.Name = "startTimerButtonEdit";
            this.startTimerButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.startTimerButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.timerButtonEdit_ButtonClick);
            // 
            // colNarration
            // 
            this.colNarration.FieldName = "Title";
            this.colNarration.Name = "colNarration";
            this.colNarration.OptionsColumn.AllowEdit = false;
            this.colNarration.RowIndex = 1;
            this.colNarration.Visible = true;
            this.colNarration.Width = 244;
            // 
            // colDuration
            // 
            this.colDuration.AppearanceCell.Options.UseTextOptions = true;
            this.colDuration.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colDuration.AppearanceHeader.Options.UseTextOptions = true;
            this.colDuration.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colDuration.ColumnEdit = this.durationEditRepositoryItem;
            this.colDuration.FieldName = "Duration";
            this.colDuration.Name = "colDuration";
            this.colDuration.OptionsColumn.AllowEdit = false;
            this.colDuration.OptionsColumn.FixedWidth = true;
            this.colDuration.RowIndex = 1;
            this.colDuration.Visible = true;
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
            // colStartTime
            // 
            this.colStartTime.FieldName = "StartTime";
            this.colStartTime.Name = "colStartTime";
            this.colStartTime.OptionsColumn.AllowEdit = false;
            this.colStartTime.OptionsColumn.FixedWidth = true;
            // 
            // stopTimerButtonEdit
            // 
            this.stopTimerButtonEdit.AutoHeight = false;
            editorButtonImageOptions2.Image = global::LANBEREX.SmartClient.Accounting.IconResources.WorkItemEntry_Stop_16;
            this.stopTimerButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.stopTimerButtonEdit.Name = "stopTimerButtonEdit";
            this.stopTimerButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.stopTimerButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.timerButtonEdit_ButtonClick);
            // 
            // itemisedButtonEdit
            // 
            this.itemisedButtonEdit.AutoHeight = false;
            editorButtonImageOptions3.Image = global::LANBEREX.SmartClient.Accounting.IconResources.WorkItemEntry_Itemised_16;
            this.itemisedButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.itemisedButtonEdit.Name = "itemisedButtonEdit";
            this.itemisedButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // warningToolTipController
            // 
            this.warningToolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.warningToolTipController_GetActiveObjectInfo);
            // 
            // listPanelControl
            // 
            this.listPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.listPanelControl.Controls.Add(this.entryListDataGridControl);
            this.listPanelControl.Location = new System.Drawing.Point(85, 36);
            this.listPanelControl.Name = "listPanelControl";
            this.listPanelControl.Size = new System.Drawing.Size(266, 458);
            this.listPanelControl.TabIndex = 38;
            // 
            // dayOfWeekLabel
            // 
            this.dayOfWeekLabel.Appearance.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.dayOfWeekLabel.Appearance.Options.UseFont = true;
            this.dayOfWeekLabel.Location = new System.Drawing.Point(126, 3);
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
            this.shortDateLabel.Location = new System.Drawing.Point(206, 3);
            this.shortDateLabel.Name = "shortDateLabel";
            this.shortDateLabel.Size = new System.Drawing.Size(57, 19);
            this.shortDateLabel.TabIndex = 0;
            this.shortDateLabel.Text = "21 Sept";
            // 
            // newButton
            // 
            this.newButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.WorkItemEntry_Start_32;
            this.newButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.newButton.Location = new System.Drawing.Point(11, 36);
            this.newButton.Name = "newButton";
            this.newButton.Size = new System.Drawing.Size(63, 61);
            this.newButton.TabIndex = 0;
            this.newButton.Text = "New";
            this.newButton.CheckedChanged += new System.EventHandler(this.newButton_CheckedChanged);
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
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
            this.flowLayoutPanel1.Size = new System.Drawing.Size(266, 27);
            this.flowLayoutPanel1.TabIndex = 39;
            // 
            // rateTypeBindingSource
            // 
            this.rateTypeBindingSource.AllowNew = true;
            this.rateTypeBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedRateDefinition);
            // 
            // entryListPopupMenu
            // 
            this.entryListPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.editBarButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.finaliseBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.deleteBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.openMatterBarButton)});
            this.entryListPopupMenu.Manager = this.barManager;
            this.entryListPopupMenu.Name = "entryListPopupMenu";
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // colParentStage
            // 
            this.colParentStage.FieldName = "ParentStage";
            this.colParentStage.Name = "colParentStage";
            this.colParentStage.Visible = true;
            this.colParentStage.VisibleIndex = 0;
            // 
            // colCostPerHour
            // 
            this.colCostPerHour.FieldName = "CostPerHour";
            this.colCostPerHour.Name = "colCostPerHour";
            this.colCostPerHour.Visible = true;
            this.colCostPerHour.VisibleIndex = 1;
            // 
            // colCost
            // 
            this.colCost.FieldName = "Cost";
            this.colCost.Name = "colCost";
            this.colCost.OptionsColumn.ReadOnly = true;
            this.colCost.Visible = true;
            this.colCost.VisibleIndex = 2;
            // 
            // colIsFixed
            // 
            this.colIsFixed.FieldName = "IsFixed";
            this.colIsFixed.Name = "colIsFixed";
            this.colIsFixed.OptionsColumn.ReadOnly = true;
            this.colIsFixed.Visible = true;
            this.colIsFixed.VisibleIndex = 3;
            // 
            // colIsVariable
            // 
            this.colIsVariable.FieldName = "IsVariable";
            this.colIsVariable.Name = "colIsVariable";
            this.colIsVariable.OptionsColumn.ReadOnly = true;
            this.colIsVariable.Visible = true;
            this.colIsVariable.VisibleIndex = 4;
            // 
            // colCommencedOn
            // 
            this.colCommencedOn.FieldName = "CommencedOn";
            this.colCommencedOn.Name = "colCommencedOn";
            this.colCommencedOn.Visible = true;
            this.colCommencedOn.VisibleIndex = 5;
            // 
            // colIsCommenced
            // 
            this.colIsCommenced.FieldName = "IsCommenced";
            this.colIsCommenced.Name = "colIsCommenced";
            this.colIsCommenced.Visible = true;
            this.colIsCommenced.VisibleIndex = 6;
            // 
            // colCompletedOn
            // 
            this.colCompletedOn.FieldName = "CompletedOn";
            this.colCompletedOn.Name = "colCompletedOn";
            this.colCompletedOn.Visible = true;
            this.colCompletedOn.VisibleIndex = 7;
            // 
            // colIsCompleted
            // 
            this.colIsCompleted.FieldName = "IsCompleted";
            this.colIsCompleted.Name = "colIsCompleted";
            this.colIsCompleted.Visible = true;
            this.colIsCompleted.VisibleIndex = 8;
            // 
            // colFeesValue
            // 
            this.colFeesValue.FieldName = "FeesValue";
            this.colFeesValue.Name = "colFeesValue";
            this.colFeesValue.Visible = true;
            this.colFeesValue.VisibleIndex = 9;
            // 
            // colFeesMinimum
            // 
            this.colFeesMinimum.FieldName = "FeesMinimum";
            this.colFeesMinimum.Name = "colFeesMinimum";
            this.colFeesMinimum.Visible = true;
            this.colFeesMinimum.VisibleIndex = 10;
            // 
            // colFeesMaximum
            // 
            this.colFeesMaximum.FieldName = "FeesMaximum";
            this.colFeesMaximum.Name = "colFeesMaximum";
            this.colFeesMaximum.Visible = true;
            this.colFeesMaximum.VisibleIndex = 11;
            // 
            // colMatterID
            // 
            this.colMatterID.FieldName = "MatterID";
            this.colMatterID.Name = "colMatterID";
            this.colMatterID.Visible = true;
            this.colMatterID.VisibleIndex = 12;
            // 
            // colBillingPlanID
            // 
            this.colBillingPlanID.FieldName = "BillingPlanID";
            this.colBillingPlanID.Name = "colBillingPlanID";
            this.colBillingPlanID.Visible = true;
            this.colBillingPlanID.VisibleIndex = 13;
            // 
            // colBillingGradeID
            // 
            this.colBillingGradeID.FieldName = "BillingGradeID";
            this.colBillingGradeID.Name = "colBillingGradeID";
            this.colBillingGradeID.Visible = true;
            this.colBillingGradeID.VisibleIndex = 14;
            // 
            // colOrderIndex
            // 
            this.colOrderIndex.FieldName = "OrderIndex";
            this.colOrderIndex.Name = "colOrderIndex";
            this.colOrderIndex.Visible = true;
            this.colOrderIndex.VisibleIndex = 15;
            // 
            // colJobTitle
            // 
            this.colJobTitle.FieldName = "JobTitle";
            this.colJobTitle.Name = "colJobTitle";
            this.colJobTitle.Visible = true;
            this.colJobTitle.VisibleIndex = 18;
            // 
            // colEstimatedHours
            // 
            this.colEstimatedHours.FieldName = "EstimatedHours";
            this.colEstimatedHours.Name = "colEstimatedHours";
            this.colEstimatedHours.Visible = true;
            this.colEstimatedHours.VisibleIndex = 19;
            // 
            // colActivityType
            // 
            this.colActivityType.FieldName = "ActivityType";
            this.colActivityType.Name = "colActivityType";
            this.colActivityType.Visible = true;
            this.colActivityType.VisibleIndex = 20;
            // 
            // colDisbursementCategoryID
            // 
            this.colDisbursementCategoryID.FieldName = "DisbursementCategoryID";
            this.colDisbursementCategoryID.Name = "colDisbursementCategoryID";
            this.colDisbursementCategoryID.Visible = true;
            this.colDisbursementCategoryID.VisibleIndex = 21;
            // 
            // colEstimatedDisbursements
            // 
            this.colEstimatedDisbursements.FieldName = "EstimatedDisbursements";
            this.colEstimatedDisbursements.Name = "colEstimatedDisbursements";
            this.colEstimatedDisbursements.Visible = true;
            this.colEstimatedDisbursements.VisibleIndex = 22;
            // 
            // colTemplateID
            // 
            this.colTemplateID.FieldName = "TemplateID";
            this.colTemplateID.Name = "colTemplateID";
            this.colTemplateID.Visible = true;
            this.colTemplateID.VisibleIndex = 23;
            // 
            // colFeesFixed
            // 
            this.colFeesFixed.FieldName = "FeesFixed";
            this.colFeesFixed.Name = "colFeesFixed";
            this.colFeesFixed.Visible = true;
            this.colFeesFixed.VisibleIndex = 24;
            // 
            // colAdjustToValue
            // 
            this.colAdjustToValue.FieldName = "AdjustToValue";
            this.colAdjustToValue.Name = "colAdjustToValue";
            this.colAdjustToValue.Visible = true;
            this.colAdjustToValue.VisibleIndex = 25;
            // 
            // colProgressMemo
            // 
            this.colProgressMemo.FieldName = "ProgressMemo";
            this.colProgressMemo.Name = "colProgressMemo";
            this.colProgressMemo.Visible = true;
            this.colProgressMemo.VisibleIndex = 26;
            // 
            // colExcludeFromInvoicing
            // 
            this.colExcludeFromInvoicing.FieldName = "ExcludeFromInvoicing";
            this.colExcludeFromInvoicing.Name = "colExcludeFromInvoicing";
            this.colExcludeFromInvoicing.Visible = true;
            this.colExcludeFromInvoicing.VisibleIndex = 27;
            // 
            // colInvoiceID
            // 
            this.colInvoiceID.FieldName = "InvoiceID";
            this.colInvoiceID.Name = "colInvoiceID";
            this.colInvoiceID.Visible = true;
            this.colInvoiceID.VisibleIndex = 28;
            // 
            // colCommencedBy
            // 
            this.colCommencedBy.FieldName = "CommencedBy";
            this.colCommencedBy.Name = "colCommencedBy";
            this.colCommencedBy.Visible = true;
            this.colCommencedBy.VisibleIndex = 29;
            // 
            // colCompletedBy
            // 
            this.colCompletedBy.FieldName = "CompletedBy";
            this.colCompletedBy.Name = "colCompletedBy";
            this.colCompletedBy.Visible = true;
            this.colCompletedBy.VisibleIndex = 30;
            // 
            // colIsDeleted
            // 
            this.colIsDeleted.FieldName = "IsDeleted";
            this.colIsDeleted.Name = "colIsDeleted";
            this.colIsDeleted.Visible = true;
            this.colIsDeleted.VisibleIndex = 31;
            // 
            // colTimestamp
            // 
            this.colTimestamp.FieldName = "Timestamp";
            this.colTimestamp.Name = "colTimestamp";
            this.colTimestamp.Visible = true;
            this.colTimestamp.VisibleIndex = 32;
            // 
            // colCreatedOn
            // 
            this.colCreatedOn.FieldName = "CreatedOn";
            this.colCreatedOn.Name = "colCreatedOn";
            this.colCreatedOn.Visible = true;
            this.colCreatedOn.VisibleIndex = 33;
            // 
            // colCreatedBy
            // 
            this.colCreatedBy.FieldName = "CreatedBy";
            this.colCreatedBy.Name = "colCreatedBy";
            this.colCreatedBy.Visible = true;
            this.colCreatedBy.VisibleIndex = 34;
            // 
            // colLastUpdatedOn
            // 
            this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn.Name = "colLastUpdatedOn";
            this.colLastUpdatedOn.Visible = true;
            this.colLastUpdatedOn.VisibleIndex = 35;
            // 
            // colLastUpdatedBy
            // 
            this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy.Name = "colLastUpdatedBy";
            this.colLastUpdatedBy.Visible = true;
            this.colLastUpdatedBy.VisibleIndex = 36;
            // 
            // colUniqueID
            // 
            this.colUniqueID.FieldName = "UniqueID";
            this.colUniqueID.Name = "colUniqueID";
            this.colUniqueID.Visible = true;
            this.colUniqueID.VisibleIndex = 37;
            // 
            // colBillingGrade
            // 
            this.colBillingGrade.FieldName = "BillingGrade";
            this.colBillingGrade.Name = "colBillingGrade";
            this.colBillingGrade.Visible = true;
            this.colBillingGrade.VisibleIndex = 38;
            // 
            // colBillingPlan
            // 
            this.colBillingPlan.FieldName = "BillingPlan";
            this.colBillingPlan.Name = "colBillingPlan";
            this.colBillingPlan.Visible = true;
            this.colBillingPlan.VisibleIndex = 39;
            // 
            // colInvoice
            // 
            this.colInvoice.FieldName = "Invoice";
            this.colInvoice.Name = "colInvoice";
            this.colInvoice.Visible = true;
            this.colInvoice.VisibleIndex = 40;
            // 
            // colMatter
            // 
            this.colMatter.FieldName = "Matter";
            this.colMatter.Name = "colMatter";
            this.colMatter.Visible = true;
            this.colMatter.VisibleIndex = 41;
            // 
            // colInner
            // 
            this.colInner.FieldName = "Inner";
            this.colInner.Name = "colInner";
            this.colInner.OptionsColumn.ReadOnly = true;
            this.colInner.Visible = true;
            this.colInner.VisibleIndex = 42;
            // 
            // colSyncContext
            // 
            this.colSyncContext.FieldName = "SyncContext";
            this.colSyncContext.Name = "colSyncContext";
            this.colSyncContext.Visible = true;
            this.colSyncContext.VisibleIndex = 43;
            // 
            // colHasError
            // 
            this.colHasError.FieldName = "HasError";
            this.colHasError.Name = "colHasError";
            this.colHasError.OptionsColumn.ReadOnly = true;
            this.colHasError.Visible = true;
            this.colHasError.VisibleIndex = 44;
            // 
            // WorkItemEntryFlyoutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(366, 544);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.newButton);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.applicationLogoPictureEdit);
            this.Controls.Add(this.editPanelControl);
            this.Controls.Add(this.listPanelControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(382, 583);
            this.Name = "WorkItemEntryFlyoutForm";
            this.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "IxmeVex";
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.WorkItemEntryFlyoutForm_Leave);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WorkItemEntryFlyoutForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WorkItemEntryFlyoutForm_FormClosed);
            this.VisibleChanged += new System.EventHandler(this.WorkItemEntryFlyoutForm_VisibleChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WorkItemEntryFlyoutForm_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.WorkItemEntryFlyoutForm_KeyUp);
            this.MouseEnter += new System.EventHandler(this.WorkItemEntryFlyoutForm_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.WorkItemEntryFlyoutForm_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.entryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationLogoPictureEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.savePopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.editPanelControl)).EndInit();
            this.editPanelControl.ResumeLayout(false);
            this.editPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.billingStageTreeListLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStageBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStageTreeListLookUpEditTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.workItemTagLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedWorkItemTagBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeItemPanel)).EndInit();
            this.timeItemPanel.ResumeLayout(false);
            this.timeItemPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rateDefinitionComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitsTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.durationTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemisedPanelControl)).EndInit();
            this.itemisedPanelControl.ResumeLayout(false);
            this.itemisedPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unitPriceTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.quantityTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemTypeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.workItemTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLookUpEditView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskTypeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.narrationMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileNoteMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryListDataGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryListGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startTimerButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.durationEditRepositoryItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stopTimerButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemisedButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listPanelControl)).EndInit();
            this.listPanelControl.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rateTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryListPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
