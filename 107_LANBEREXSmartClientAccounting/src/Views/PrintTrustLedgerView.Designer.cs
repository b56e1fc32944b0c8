namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class PrintTrustLedgerView
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintTrustLedgerView));
            DevExpress.XtraGrid.GridFormatRule gridFormatRule1 = new DevExpress.XtraGrid.GridFormatRule();
            DevExpress.XtraEditors.FormatConditionRuleValue formatConditionRuleValue1 = new DevExpress.XtraEditors.FormatConditionRuleValue();
            this.colIsSelected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.emptyRepositoryItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colTrustBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.issueTrustStatementBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.mattersGridControl = new DevExpress.XtraGrid.GridControl();
            this.mattersGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colClientName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterDetail = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBillingEmail = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterStatusName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastTrustStatementSent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastTrustLedgerActivity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.selectedCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.selectionGridControl = new DevExpress.XtraGrid.GridControl();
            this.selectionGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBillingEmail1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDistributionProcessStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatusMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.selectAllSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).BeginInit();
            this.dataGridViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).BeginInit();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).BeginInit();
            this.entityListPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.searchTabPage.SuspendLayout();
            this.selectedTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptyRepositoryItemButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mattersGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mattersGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.UIMatterAccountSummary);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.dataGridViewPanel.Controls.Add(this.mattersGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Size = new System.Drawing.Size(631, 356);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.issueTrustStatementBarCheckItem});
            this.contextualRibbonControl.MaxItemId = 7;
            this.contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
            this.contextualRibbonControl.SearchEditItem.Id = -5000;
            this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.contextualRibbonControl.Size = new System.Drawing.Size(637, 0);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.selectAllSimpleButton);
            this.buttonPanel.Location = new System.Drawing.Point(3, 419);
            this.buttonPanel.Size = new System.Drawing.Size(637, 26);
            this.buttonPanel.Controls.SetChildIndex(this.selectAllSimpleButton, 0);
            // 
            // selectionBindingSource
            // 
            this.selectionBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.UIMatterAccountSummary);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Size = new System.Drawing.Size(637, 393);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
            this.xtraTabControl1.Size = new System.Drawing.Size(637, 387);
            this.xtraTabControl1.TabStop = true;
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Size = new System.Drawing.Size(631, 356);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.Controls.Add(this.selectionGridControl);
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.PageVisible = true;
            this.selectedTabPage.Size = new System.Drawing.Size(631, 356);
            this.selectedTabPage.Text = "Selection (0)";
            // 
            // colIsSelected
            // 
            this.colIsSelected.Caption = "Selected";
            this.colIsSelected.ColumnEdit = this.emptyRepositoryItemButtonEdit;
            this.colIsSelected.FieldName = "UnboundIsSelected";
            this.colIsSelected.MaxWidth = 50;
            this.colIsSelected.Name = "colIsSelected";
            this.colIsSelected.OptionsColumn.AllowEdit = false;
            this.colIsSelected.OptionsColumn.AllowMove = false;
            this.colIsSelected.OptionsColumn.ReadOnly = true;
            this.colIsSelected.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            this.colIsSelected.Visible = true;
            this.colIsSelected.VisibleIndex = 0;
            this.colIsSelected.Width = 50;
            // 
            // emptyRepositoryItemButtonEdit
            // 
            this.emptyRepositoryItemButtonEdit.AutoHeight = false;
            this.emptyRepositoryItemButtonEdit.Name = "emptyRepositoryItemButtonEdit";
            this.emptyRepositoryItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // colTrustBalance
            // 
            this.colTrustBalance.Caption = "Trust Balance";
            this.colTrustBalance.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            this.colTrustBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTrustBalance.FieldName = "TrustBalance";
            this.colTrustBalance.Name = "colTrustBalance";
            this.colTrustBalance.OptionsColumn.ReadOnly = true;
            this.colTrustBalance.Visible = true;
            this.colTrustBalance.VisibleIndex = 6;
            this.colTrustBalance.Width = 50;
            // 
            // issueTrustStatementBarCheckItem
            // 
            this.issueTrustStatementBarCheckItem.Caption = "Trust Statement";
            this.issueTrustStatementBarCheckItem.Id = 6;
            this.issueTrustStatementBarCheckItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.TrustJournal_32;
            this.issueTrustStatementBarCheckItem.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.TrustJournal_32;
            this.issueTrustStatementBarCheckItem.Name = "issueTrustStatementBarCheckItem";
            this.issueTrustStatementBarCheckItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // mattersGridControl
            // 
            this.mattersGridControl.DataSource = this.itemBindingSource;
            this.mattersGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mattersGridControl.Location = new System.Drawing.Point(0, 0);
            this.mattersGridControl.MainView = this.mattersGridView;
            this.mattersGridControl.MenuManager = this.contextualRibbonControl;
            this.mattersGridControl.Name = "mattersGridControl";
            this.mattersGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.selectedCheckEdit,
            this.emptyRepositoryItemButtonEdit});
            this.mattersGridControl.ShowOnlyPredefinedDetails = true;
            this.mattersGridControl.Size = new System.Drawing.Size(631, 356);
            this.mattersGridControl.TabIndex = 0;
            this.mattersGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.mattersGridView});
            // 
            // mattersGridView
            // 
            this.mattersGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.mattersGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.mattersGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIsSelected,
            this.colClientName,
            this.colMatterDetail,
            this.colMatterName,
            this.colBillingEmail,
            this.colMatterStatusName,
            this.colLastTrustStatementSent,
            this.colLastTrustLedgerActivity,
            this.colTrustBalance});
            gridFormatRule1.Column = this.colIsSelected;
            gridFormatRule1.ColumnApplyTo = this.colIsSelected;
            gridFormatRule1.Name = "SelectionFormatRule";
            formatConditionRuleValue1.Appearance.Options.HighPriority = true;
            formatConditionRuleValue1.Condition = DevExpress.XtraEditors.FormatCondition.Equal;
            formatConditionRuleValue1.PredefinedName = "Green Fill";
            formatConditionRuleValue1.Value1 = true;
            gridFormatRule1.Rule = formatConditionRuleValue1;
            this.mattersGridView.FormatRules.Add(gridFormatRule1);
            this.mattersGridView.GridControl = this.mattersGridControl;
            this.mattersGridView.Name = "mattersGridView";
            this.mattersGridView.OptionsBehavior.Editable = false;
            this.mattersGridView.OptionsCustomization.AllowFilter = false;
            this.mattersGridView.OptionsCustomization.AllowGroup = false;
            this.mattersGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.mattersGridView.OptionsFilter.AllowFilterEditor = false;
            this.mattersGridView.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.mattersGridView.OptionsFilter.AllowMRUFilterList = false;
            this.mattersGridView.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.mattersGridView.OptionsMenu.EnableFooterMenu = false;
            this.mattersGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.mattersGridView.OptionsSelection.MultiSelect = true;
            this.mattersGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.mattersGridView.OptionsView.ShowGroupPanel = false;
            this.mattersGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.mattersGridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.mattersGridView_CustomUnboundColumnData);
            // 
            // colClientName
            // 
            this.colClientName.FieldName = "ClientName";
            this.colClientName.Name = "colClientName";
            this.colClientName.OptionsColumn.ReadOnly = true;
            this.colClientName.Visible = true;
            this.colClientName.VisibleIndex = 1;
            this.colClientName.Width = 52;
            // 
            // colMatterDetail
            // 
            this.colMatterDetail.FieldName = "MatterDetail";
            this.colMatterDetail.Name = "colMatterDetail";
            this.colMatterDetail.OptionsColumn.ReadOnly = true;
            this.colMatterDetail.Visible = true;
            this.colMatterDetail.VisibleIndex = 3;
            this.colMatterDetail.Width = 175;
            // 
            // colMatterName
            // 
            this.colMatterName.FieldName = "MatterNumber";
            this.colMatterName.Name = "colMatterName";
            this.colMatterName.OptionsColumn.ReadOnly = true;
            this.colMatterName.Visible = true;
            this.colMatterName.VisibleIndex = 2;
            this.colMatterName.Width = 49;
            // 
            // colBillingEmail
            // 
            this.colBillingEmail.Caption = "Billing Email";
            this.colBillingEmail.FieldName = "BillingEmail";
            this.colBillingEmail.Name = "colBillingEmail";
            this.colBillingEmail.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colBillingEmail.Visible = true;
            this.colBillingEmail.VisibleIndex = 4;
            this.colBillingEmail.Width = 59;
            // 
            // colMatterStatusName
            // 
            this.colMatterStatusName.FieldName = "MatterStatusName";
            this.colMatterStatusName.Name = "colMatterStatusName";
            this.colMatterStatusName.OptionsColumn.ReadOnly = true;
            this.colMatterStatusName.Visible = true;
            this.colMatterStatusName.VisibleIndex = 5;
            this.colMatterStatusName.Width = 50;
            // 
            // colLastTrustStatementSent
            // 
            this.colLastTrustStatementSent.Caption = "Last Trust Statement Sent";
            this.colLastTrustStatementSent.FieldName = "LastTrustStatementSent";
            this.colLastTrustStatementSent.Name = "colLastTrustStatementSent";
            this.colLastTrustStatementSent.OptionsColumn.ReadOnly = true;
            this.colLastTrustStatementSent.Visible = true;
            this.colLastTrustStatementSent.VisibleIndex = 7;
            this.colLastTrustStatementSent.Width = 50;
            // 
            // colLastTrustLedgerActivity
            // 
            this.colLastTrustLedgerActivity.Caption = "Last Trust Ledger Activity";
            this.colLastTrustLedgerActivity.FieldName = "LastTrustLedgerActivity";
            this.colLastTrustLedgerActivity.Name = "colLastTrustLedgerActivity";
            this.colLastTrustLedgerActivity.OptionsColumn.ReadOnly = true;
            this.colLastTrustLedgerActivity.Visible = true;
            this.colLastTrustLedgerActivity.VisibleIndex = 8;
            this.colLastTrustLedgerActivity.Width = 78;
            // 
            // selectedCheckEdit
            // 
            this.selectedCheckEdit.AutoHeight = false;
            this.selectedCheckEdit.Name = "selectedCheckEdit";
            // 
            // selectionGridControl
            // 
            this.selectionGridControl.DataSource = this.selectionBindingSource;
            this.selectionGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectionGridControl.Location = new System.Drawing.Point(0, 0);
            this.selectionGridControl.MainView = this.selectionGridView;
            this.selectionGridControl.MenuManager = this.contextualRibbonControl;
            this.selectionGridControl.Name = "selectionGridControl";
            this.selectionGridControl.ShowOnlyPredefinedDetails = true;
            this.selectionGridControl.Size = new System.Drawing.Size(631, 356);
            this.selectionGridControl.TabIndex = 1;
            this.selectionGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.selectionGridView});
            // 
            // selectionGridView
            // 
            this.selectionGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.selectionGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.selectionGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4,
            this.colBillingEmail1,
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn7,
            this.colDistributionProcessStatus,
            this.colStatusMessage});
            this.selectionGridView.GridControl = this.selectionGridControl;
            this.selectionGridView.Name = "selectionGridView";
            this.selectionGridView.OptionsBehavior.Editable = false;
            this.selectionGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.selectionGridView.OptionsSelection.MultiSelect = true;
            this.selectionGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.selectionGridView.OptionsView.ShowGroupPanel = false;
            this.selectionGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gridColumn1
            // 
            this.gridColumn1.FieldName = "ClientName";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            // 
            // gridColumn2
            // 
            this.gridColumn2.FieldName = "MatterDetail";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 2;
            // 
            // gridColumn3
            // 
            this.gridColumn3.FieldName = "MatterNumber";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.ReadOnly = true;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 1;
            // 
            // gridColumn4
            // 
            this.gridColumn4.FieldName = "MatterStatusName";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.ReadOnly = true;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 4;
            // 
            // colBillingEmail1
            // 
            this.colBillingEmail1.FieldName = "BillingEmail";
            this.colBillingEmail1.Name = "colBillingEmail1";
            this.colBillingEmail1.Visible = true;
            this.colBillingEmail1.VisibleIndex = 3;
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "Last Trust Statement Sent";
            this.gridColumn5.FieldName = "LastTrustStatementSent";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.ReadOnly = true;
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 6;
            // 
            // gridColumn6
            // 
            this.gridColumn6.Caption = "Last Trust Ledger Activity";
            this.gridColumn6.FieldName = "LastTrustLedgerActivity";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.ReadOnly = true;
            this.gridColumn6.Visible = true;
            this.gridColumn6.VisibleIndex = 7;
            // 
            // gridColumn7
            // 
            this.gridColumn7.Caption = "Trust Balance";
            this.gridColumn7.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            this.gridColumn7.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn7.FieldName = "TrustBalance";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.ReadOnly = true;
            this.gridColumn7.Visible = true;
            this.gridColumn7.VisibleIndex = 5;
            // 
            // colDistributionProcessStatus
            // 
            this.colDistributionProcessStatus.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colDistributionProcessStatus.AppearanceCell.Options.UseFont = true;
            this.colDistributionProcessStatus.AppearanceCell.Options.UseTextOptions = true;
            this.colDistributionProcessStatus.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colDistributionProcessStatus.Caption = "Progress";
            this.colDistributionProcessStatus.FieldName = "DistributionProcessStatus";
            this.colDistributionProcessStatus.Name = "colDistributionProcessStatus";
            this.colDistributionProcessStatus.Visible = true;
            this.colDistributionProcessStatus.VisibleIndex = 8;
            // 
            // colStatusMessage
            // 
            this.colStatusMessage.Caption = "Status";
            this.colStatusMessage.FieldName = "StatusMessage";
            this.colStatusMessage.Name = "colStatusMessage";
            this.colStatusMessage.Visible = true;
            this.colStatusMessage.VisibleIndex = 9;
            // 
            // selectAllSimpleButton
            // 
            this.selectAllSimpleButton.Location = new System.Drawing.Point(162, 0);
            this.selectAllSimpleButton.Name = "selectAllSimpleButton";
            this.selectAllSimpleButton.Size = new System.Drawing.Size(75, 23);
            this.selectAllSimpleButton.TabIndex = 8;
            this.selectAllSimpleButton.Text = "Select All";
            this.selectAllSimpleButton.Click += new System.EventHandler(this.selectAllSimpleButton_Click);
            // 
            // PrintTrustLedgerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ListViewMode = LANBEREX.SmartClient.Infrastructure.Interface.Constants.ListViewModes.ItemWithMulitpleSelection;
            this.Name = "PrintTrustLedgerView";
            this.ShowBottomButtons = true;
            this.Size = new System.Drawing.Size(643, 448);
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).EndInit();
            this.dataGridViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).EndInit();
            this.entityListPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.searchTabPage.ResumeLayout(false);
            this.selectedTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptyRepositoryItemButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mattersGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mattersGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraBars.BarCheckItem issueTrustStatementBarCheckItem;
        private DevExpress.XtraGrid.GridControl mattersGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView mattersGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colClientName;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterDetail;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterName;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterStatusName;
        private DevExpress.XtraGrid.Columns.GridColumn colLastTrustStatementSent;
        private DevExpress.XtraGrid.Columns.GridColumn colLastTrustLedgerActivity;
        private DevExpress.XtraGrid.Columns.GridColumn colTrustBalance;
        private DevExpress.XtraGrid.GridControl selectionGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView selectionGridView;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn colDistributionProcessStatus;
        private DevExpress.XtraEditors.SimpleButton selectAllSimpleButton;
        private DevExpress.XtraGrid.Columns.GridColumn colBillingEmail;
        private DevExpress.XtraGrid.Columns.GridColumn colBillingEmail1;
        private DevExpress.XtraGrid.Columns.GridColumn colStatusMessage;
        private DevExpress.XtraGrid.Columns.GridColumn colIsSelected;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit selectedCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit emptyRepositoryItemButtonEdit;
    }
}
