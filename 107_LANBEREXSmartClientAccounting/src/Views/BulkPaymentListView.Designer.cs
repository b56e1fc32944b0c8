namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class BulkPaymentListView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraGrid.GridControl searchGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView searchGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colEntryDate;
        private DevExpress.XtraGrid.Columns.GridColumn colDueDate;
        private DevExpress.XtraGrid.Columns.GridColumn colSupplierName;
        private DevExpress.XtraGrid.Columns.GridColumn colSupplierReference;
        private DevExpress.XtraGrid.Columns.GridColumn colTotalAmountIncTax;
        private DevExpress.XtraGrid.Columns.GridColumn colBalance;
        private DevExpress.XtraEditors.SimpleButton selectAllButton;
        private DevExpress.XtraGrid.GridControl selectedGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView selectedGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colEntryDate1;
        private DevExpress.XtraGrid.Columns.GridColumn colDueDate1;
        private DevExpress.XtraGrid.Columns.GridColumn colSupplierName1;
        private DevExpress.XtraGrid.Columns.GridColumn colSupplierReference1;
        private DevExpress.XtraGrid.Columns.GridColumn colTotalAmountIncTax1;
        private DevExpress.XtraGrid.Columns.GridColumn colBalance1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit colBalanceSpinEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit colBalance1SpinEdit;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BulkPaymentListView));
            this.searchGridControl = new DevExpress.XtraGrid.GridControl();
            this.searchGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEntryDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDueDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSupplierName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSupplierReference = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotalAmountIncTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.selectedGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEntryDate1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDueDate1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSupplierName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSupplierReference1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotalAmountIncTax1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBalance1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.selectedGridControl = new DevExpress.XtraGrid.GridControl();
            this.selectAllButton = new DevExpress.XtraEditors.SimpleButton();
            this.colBalanceSpinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.colBalance1SpinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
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
            ((System.ComponentModel.ISupportInitialize)(this.searchGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colBalanceSpinEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colBalance1SpinEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.FormattedDisbursementSet);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.dataGridViewPanel.Controls.Add(this.searchGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Margin = new System.Windows.Forms.Padding(4);
            this.dataGridViewPanel.Size = new System.Drawing.Size(1314, 519);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Location = new System.Drawing.Point(4, 4);
            this.contextualRibbonControl.SearchEditItem.AccessibleName = "Search Item";
            this.contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
            this.contextualRibbonControl.SearchEditItem.Id = -5000;
            this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.contextualRibbonControl.Size = new System.Drawing.Size(1316, 0);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.selectAllButton);
            this.buttonPanel.Location = new System.Drawing.Point(4, 582);
            this.buttonPanel.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPanel.Size = new System.Drawing.Size(1316, 36);
            this.buttonPanel.Controls.SetChildIndex(this.selectAllButton, 0);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Location = new System.Drawing.Point(4, 27);
            this.entityListPanel.Margin = new System.Windows.Forms.Padding(4);
            this.entityListPanel.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.entityListPanel.Size = new System.Drawing.Size(1316, 555);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.xtraTabControl1.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 4);
            this.xtraTabControl1.Margin = new System.Windows.Forms.Padding(4);
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
            this.xtraTabControl1.Size = new System.Drawing.Size(1316, 547);
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.searchTabPage.Size = new System.Drawing.Size(1314, 519);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.Controls.Add(this.selectedGridControl);
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.selectedTabPage.PageVisible = true;
            this.selectedTabPage.Size = new System.Drawing.Size(719, 320);
            // 
            // searchGridControl
            // 
            this.searchGridControl.DataSource = this.itemBindingSource;
            this.searchGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchGridControl.Location = new System.Drawing.Point(0, 0);
            this.searchGridControl.MainView = this.searchGridView;
            this.searchGridControl.Name = "searchGridControl";
            this.searchGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.colBalanceSpinEdit});
            this.searchGridControl.ShowOnlyPredefinedDetails = true;
            this.searchGridControl.Size = new System.Drawing.Size(1314, 519);
            this.searchGridControl.TabIndex = 1;
            this.searchGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.searchGridView});
            // 
            // searchGridView
            // 
            this.searchGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.searchGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.searchGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEntryDate,
            this.colDueDate,
            this.colSupplierName,
            this.colSupplierReference,
            this.colTotalAmountIncTax,
            this.colBalance});
            this.searchGridView.GridControl = this.searchGridControl;
            this.searchGridView.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Balance", this.colBalance, "{0:c2}")});
            this.searchGridView.Name = "searchGridView";
            this.searchGridView.OptionsBehavior.AutoExpandAllGroups = true;
            this.searchGridView.OptionsBehavior.Editable = false;
            this.searchGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.searchGridView.OptionsSelection.MultiSelect = true;
            this.searchGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.searchGridView.OptionsView.ShowFooter = true;
            this.searchGridView.OptionsView.ShowGroupPanel = false;
            this.searchGridView.OptionsBehavior.Editable = true;
            this.searchGridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.searchGridView.GroupRowCollapsing += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.gridView_GroupRowCollapsing);
            this.searchGridView.DoubleClick += new System.EventHandler(this.gridView_DoubleClick);
            // 
            // colEntryDate
            // 
            this.colEntryDate.Caption = "Entry Date";
            this.colEntryDate.FieldName = "EntryDate";
            this.colEntryDate.Name = "colEntryDate";
            this.colEntryDate.Visible = true;
            this.colEntryDate.VisibleIndex = 0;
            this.colEntryDate.OptionsColumn.AllowEdit = false;
            // 
            // colDueDate
            // 
            this.colDueDate.Caption = "Due Date";
            this.colDueDate.FieldName = "DueDate";
            this.colDueDate.Name = "colDueDate";
            this.colDueDate.Visible = true;
            this.colDueDate.VisibleIndex = 1;
            this.colDueDate.OptionsColumn.AllowEdit = false;
            // 
            // colSupplierName
            // 
            this.colSupplierName.Caption = "Supplier";
            this.colSupplierName.FieldName = "SupplierName";
            this.colSupplierName.Name = "colSupplierName";
            this.colSupplierName.Visible = true;
            this.colSupplierName.VisibleIndex = 2;
            this.colSupplierName.OptionsColumn.AllowEdit = false;
            // 
            // colSupplierReference
            // 
            this.colSupplierReference.Caption = "Invoice";
            this.colSupplierReference.FieldName = "SupplierRef";
            this.colSupplierReference.Name = "colSupplierReference";
            this.colSupplierReference.Visible = true;
            this.colSupplierReference.VisibleIndex = 3;
            this.colSupplierReference.OptionsColumn.AllowEdit = false;
            // 
            // colTotalAmountIncTax
            // 
            this.colTotalAmountIncTax.Caption = "Total";
            this.colTotalAmountIncTax.DisplayFormat.FormatString = "c2";
            this.colTotalAmountIncTax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTotalAmountIncTax.FieldName = "TotalAmount";
            this.colTotalAmountIncTax.Name = "colTotalAmountIncTax";
            this.colTotalAmountIncTax.Visible = true;
            this.colTotalAmountIncTax.VisibleIndex = 4;
            this.colTotalAmountIncTax.OptionsColumn.AllowEdit = false;
            // 
            // colBalance
            // 
            this.colBalance.Caption = "Balance";
            this.colBalance.ColumnEdit = this.colBalanceSpinEdit;
            this.colBalance.DisplayFormat.FormatString = "c2";
            this.colBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance.FieldName = "Balance";
            this.colBalance.Name = "colBalance";
            this.colBalance.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Balance", "{0:c2}")});
            this.colBalance.Visible = true;
            this.colBalance.VisibleIndex = 5;
            // 
            // selectedGridView
            // 
            this.selectedGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.selectedGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.selectedGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEntryDate1,
            this.colDueDate1,
            this.colSupplierName1,
            this.colSupplierReference1,
            this.colTotalAmountIncTax1,
            this.colBalance1});
            this.selectedGridView.GridControl = this.selectedGridControl;
            this.selectedGridView.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Balance", this.colBalance1, "{0:c2}")});
            this.selectedGridView.Name = "selectedGridView";
            this.selectedGridView.OptionsBehavior.AutoExpandAllGroups = true;
            this.selectedGridView.OptionsBehavior.Editable = false;
            this.selectedGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.selectedGridView.OptionsSelection.MultiSelect = true;
            this.selectedGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.selectedGridView.OptionsView.ShowFooter = true;
            this.selectedGridView.OptionsView.ShowGroupPanel = false;
            this.selectedGridView.OptionsBehavior.Editable = true;
            this.selectedGridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.selectedGridView.GroupRowCollapsing += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.gridView_GroupRowCollapsing);
            this.selectedGridView.DoubleClick += new System.EventHandler(this.gridView_DoubleClick);
            // 
            // colEntryDate1
            // 
            this.colEntryDate1.Caption = "Entry Date";
            this.colEntryDate1.FieldName = "EntryDate";
            this.colEntryDate1.Name = "colEntryDate1";
            this.colEntryDate1.Visible = true;
            this.colEntryDate1.VisibleIndex = 0;
            this.colEntryDate1.OptionsColumn.AllowEdit = false;
            // 
            // colDueDate1
            // 
            this.colDueDate1.Caption = "Due Date";
            this.colDueDate1.FieldName = "DueDate";
            this.colDueDate1.Name = "colDueDate1";
            this.colDueDate1.Visible = true;
            this.colDueDate1.VisibleIndex = 1;
            this.colDueDate1.OptionsColumn.AllowEdit = false;
            // 
            // colSupplierName1
            // 
            this.colSupplierName1.Caption = "Supplier";
            this.colSupplierName1.FieldName = "SupplierName";
            this.colSupplierName1.Name = "colSupplierName1";
            this.colSupplierName1.Visible = true;
            this.colSupplierName1.VisibleIndex = 2;
            this.colSupplierName1.OptionsColumn.AllowEdit = false;
            // 
            // colSupplierReference1
            // 
            this.colSupplierReference1.Caption = "Invoice";
            this.colSupplierReference1.FieldName = "SupplierRef";
            this.colSupplierReference1.Name = "colSupplierReference1";
            this.colSupplierReference1.Visible = true;
            this.colSupplierReference1.VisibleIndex = 3;
            this.colSupplierReference1.OptionsColumn.AllowEdit = false;
            // 
            // colTotalAmountIncTax1
            // 
            this.colTotalAmountIncTax1.Caption = "Total";
            this.colTotalAmountIncTax1.DisplayFormat.FormatString = "c2";
            this.colTotalAmountIncTax1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTotalAmountIncTax1.FieldName = "TotalAmount";
            this.colTotalAmountIncTax1.Name = "colTotalAmountIncTax1";
            this.colTotalAmountIncTax1.Visible = true;
            this.colTotalAmountIncTax1.VisibleIndex = 4;
            this.colTotalAmountIncTax1.OptionsColumn.AllowEdit = false;
            // 
            // colBalance1
            // 
            this.colBalance1.Caption = "Balance";
            this.colBalance1.ColumnEdit = this.colBalance1SpinEdit;
            this.colBalance1.DisplayFormat.FormatString = "c2";
            this.colBalance1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance1.FieldName = "Balance";
            this.colBalance1.Name = "colBalance1";
            this.colBalance1.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Balance", "{0:c2}")});
            this.colBalance1.Visible = true;
            this.colBalance1.VisibleIndex = 5;
            // 
            // selectedGridControl
            // 
            this.selectedGridControl.DataSource = this.selectionBindingSource;
            this.selectedGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectedGridControl.Location = new System.Drawing.Point(0, 0);
            this.selectedGridControl.MainView = this.selectedGridView;
            this.selectedGridControl.Name = "selectedGridControl";
            this.selectedGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.colBalance1SpinEdit});
            this.selectedGridControl.ShowOnlyPredefinedDetails = true;
            this.selectedGridControl.Size = new System.Drawing.Size(719, 320);
            this.selectedGridControl.TabIndex = 1;
            this.selectedGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.selectedGridView});
            // 
            // selectAllButton
            // 
            this.selectAllButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.selectAllButton.Location = new System.Drawing.Point(163, 0);
            this.selectAllButton.Name = "selectAllButton";
            this.selectAllButton.Size = new System.Drawing.Size(75, 23);
            this.selectAllButton.TabIndex = 9;
            this.selectAllButton.Text = "Select All";
            this.selectAllButton.Click += new System.EventHandler(this.selectAllSimpleButton_Click);
            // 
            // colBalanceSpinEdit
            // 
            this.colBalanceSpinEdit.AutoHeight = false;
            this.colBalanceSpinEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.colBalanceSpinEdit.Name = "colBalanceSpinEdit";
            // 
            // colBalance1SpinEdit
            // 
            this.colBalance1SpinEdit.AutoHeight = false;
            this.colBalance1SpinEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.colBalance1SpinEdit.Name = "colBalance1SpinEdit";
            // 
            // BulkPaymentListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "BulkPaymentListView";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.ShowBottomButtons = true;
            this.Size = new System.Drawing.Size(1324, 622);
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
            ((System.ComponentModel.ISupportInitialize)(this.searchGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colBalanceSpinEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colBalance1SpinEdit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
