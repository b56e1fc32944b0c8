namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class SupplierListView
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton selectButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraBars.BarButtonItem createSupplierBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem openBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageCategory supplierRibbonPageCategory;
        private DevExpress.XtraBars.Ribbon.RibbonPage supplierRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.BarButtonItem closeBarButtonItem;
        private DevExpress.XtraGrid.GridControl supplierGridControl;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView suppliersSelectGridView;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colFullName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSelectorIcon;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit selectorButtonEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView suppliersGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colIcon;
        private DevExpress.XtraGrid.Columns.GridColumn colSortName;
        private DevExpress.XtraGrid.Columns.GridColumn colPrimaryAssociateName;
        private DevExpress.XtraGrid.Columns.GridColumn colPrimaryAssociateContact;
        private DevExpress.XtraBars.BarButtonItem refreshBarButton;
        private DevExpress.XtraBars.BarButtonItem deleteBarButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup supplierRibbonPageGroup;
        private DevExpress.XtraGrid.Columns.GridColumn colFullName1;
        private DevExpress.XtraGrid.Columns.GridColumn colExternalID;
        private DevExpress.XtraGrid.Columns.GridColumn colReference;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupplierListView));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.selectButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.supplierRibbonPageCategory = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            this.supplierRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.supplierRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.createSupplierBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.openBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.deleteBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.refreshBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.closeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.supplierGridControl = new DevExpress.XtraGrid.GridControl();
            this.suppliersGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIcon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.selectorButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colSortName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrimaryAssociateName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrimaryAssociateContact = new DevExpress.XtraGrid.Columns.GridColumn();
            this.suppliersSelectGridView = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colSelectorIcon = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colFullName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colFullName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExternalID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReference = new DevExpress.XtraGrid.Columns.GridColumn();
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
            ((System.ComponentModel.ISupportInitialize)(this.supplierGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.suppliersGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectorButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.suppliersSelectGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedSupplier);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.dataGridViewPanel.Controls.Add(this.supplierGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Size = new System.Drawing.Size(618, 251);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.createSupplierBarButtonItem,
            this.openBarButtonItem,
            this.closeBarButtonItem,
            this.refreshBarButton,
            this.deleteBarButton});
            this.contextualRibbonControl.MaxItemId = 12;
            this.contextualRibbonControl.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            this.supplierRibbonPageCategory});
            this.contextualRibbonControl.Size = new System.Drawing.Size(624, 96);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Location = new System.Drawing.Point(3, 122);
            this.entityListPanel.Size = new System.Drawing.Size(624, 263);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(624, 257);
            // 
            // searchTabPage
            // 
            this.searchTabPage.Size = new System.Drawing.Size(618, 251);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.Size = new System.Drawing.Size(715, 354);
            // 
            // selectButton
            // 
            this.selectButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.selectButton.Location = new System.Drawing.Point(3, 3);
            this.selectButton.Name = "selectButton";
            this.selectButton.Size = new System.Drawing.Size(75, 23);
            this.selectButton.TabIndex = 10;
            this.selectButton.Text = "S&elect";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(84, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 10;
            this.cancelButton.Text = "&Cancel";
            // 
            // supplierRibbonPageCategory
            // 
            this.supplierRibbonPageCategory.Color = System.Drawing.Color.Empty;
            this.supplierRibbonPageCategory.Name = "supplierRibbonPageCategory";
            this.supplierRibbonPageCategory.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.supplierRibbonPage});
            this.supplierRibbonPageCategory.Text = "Supplier";
            // 
            // supplierRibbonPage
            // 
            this.supplierRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.supplierRibbonPageGroup});
            this.supplierRibbonPage.Name = "supplierRibbonPage";
            this.supplierRibbonPage.Text = "Supplier";
            // 
            // supplierRibbonPageGroup
            // 
            this.supplierRibbonPageGroup.ItemLinks.Add(this.createSupplierBarButtonItem);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.openBarButtonItem);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.deleteBarButton);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.refreshBarButton);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.closeBarButtonItem);
            this.supplierRibbonPageGroup.Name = "supplierRibbonPageGroup";
            this.supplierRibbonPageGroup.ShowCaptionButton = false;
            this.supplierRibbonPageGroup.Text = "Supplier";
            // 
            // createSupplierBarButtonItem
            // 
            this.createSupplierBarButtonItem.Caption = "New Supplier";
            this.createSupplierBarButtonItem.Glyph = LANBEREX.SmartClient.Accounting.IconResources.Supplier_New_32;
            this.createSupplierBarButtonItem.Id = 5;
            this.createSupplierBarButtonItem.Name = "createSupplierBarButtonItem";
            this.createSupplierBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.createSupplierBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.createSupplierBarButtonItem_ItemClick);
            // 
            // openBarButtonItem
            // 
            this.openBarButtonItem.Caption = "Open Supplier";
            this.openBarButtonItem.Glyph = LANBEREX.SmartClient.Accounting.IconResources.Suppliers_32;
            this.openBarButtonItem.Id = 6;
            this.openBarButtonItem.Name = "openBarButtonItem";
            this.openBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.openBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openBarButtonItem_ItemClick);
            // 
            // deleteBarButton
            // 
            this.deleteBarButton.Caption = "Delete";
            this.deleteBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("deleteBarButton.Glyph")));
            this.deleteBarButton.Id = 11;
            this.deleteBarButton.Name = "deleteBarButton";
            this.deleteBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.deleteBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteBarButton_ItemClick);
            // 
            // refreshBarButton
            // 
            this.refreshBarButton.Caption = "Refresh";
            this.refreshBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("refreshBarButton.Glyph")));
            this.refreshBarButton.Id = 10;
            this.refreshBarButton.Name = "refreshBarButton";
            this.refreshBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.refreshBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshBarButton_ItemClick);
            // 
            // closeBarButtonItem
            // 
            this.closeBarButtonItem.Caption = "Close";
            this.closeBarButtonItem.Glyph = LANBEREX.SmartClient.Accounting.IconResources.Close_32;
            this.closeBarButtonItem.Id = 9;
            this.closeBarButtonItem.Name = "closeBarButtonItem";
            this.closeBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.closeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.closeBarButtonItem_ItemClick);
            // 
            // supplierGridControl
            // 
            this.supplierGridControl.DataSource = this.itemBindingSource;
            this.supplierGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.supplierGridControl.Location = new System.Drawing.Point(0, 0);
            this.supplierGridControl.MainView = this.suppliersGridView;
            this.supplierGridControl.Name = "supplierGridControl";
            this.supplierGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.selectorButtonEdit});
            this.supplierGridControl.Size = new System.Drawing.Size(618, 251);
            this.supplierGridControl.TabIndex = 0;
            this.supplierGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.suppliersGridView,
            this.suppliersSelectGridView});
            // 
            // suppliersGridView
            // 
            this.suppliersGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.suppliersGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.suppliersGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIcon,
            this.colSortName,
            this.colPrimaryAssociateName,
            this.colPrimaryAssociateContact,
            this.colFullName1,
            this.colExternalID,
            this.colReference});
            this.suppliersGridView.GridControl = this.supplierGridControl;
            this.suppliersGridView.Name = "suppliersGridView";
            this.suppliersGridView.OptionsBehavior.Editable = false;
            this.suppliersGridView.OptionsDetail.EnableMasterViewMode = false;
            this.suppliersGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.suppliersGridView.OptionsView.ShowDetailButtons = false;
            this.suppliersGridView.OptionsView.ShowGroupPanel = false;
            this.suppliersGridView.OptionsView.ShowIndicator = false;
            this.suppliersGridView.DragObjectDrop += new DevExpress.XtraGrid.Views.Base.DragObjectDropEventHandler(this.suppliersGridView_DragObjectDrop);
            this.suppliersGridView.DragObjectStart += new DevExpress.XtraGrid.Views.Base.DragObjectStartEventHandler(this.suppliersGridView_DragObjectStart);
            this.suppliersGridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.suppliersSelectGridView_CustomUnboundColumnData);
            // 
            // colIcon
            // 
            this.colIcon.ColumnEdit = this.selectorButtonEdit;
            this.colIcon.Name = "colIcon";
            this.colIcon.OptionsColumn.FixedWidth = true;
            this.colIcon.Visible = true;
            this.colIcon.VisibleIndex = 0;
            this.colIcon.Width = 28;
            // 
            // selectorButtonEdit
            // 
            this.selectorButtonEdit.AutoHeight = false;
            this.selectorButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("selectorButtonEdit.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true)});
            this.selectorButtonEdit.Name = "selectorButtonEdit";
            this.selectorButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // colSortName
            // 
            this.colSortName.Caption = "Name";
            this.colSortName.FieldName = "SortName";
            this.colSortName.Name = "colSortName";
            this.colSortName.OptionsColumn.ReadOnly = true;
            this.colSortName.Visible = true;
            this.colSortName.VisibleIndex = 1;
            this.colSortName.Width = 190;
            // 
            // colPrimaryAssociateName
            // 
            this.colPrimaryAssociateName.Caption = "Contact Person";
            this.colPrimaryAssociateName.FieldName = "PrimaryAssociateName";
            this.colPrimaryAssociateName.Name = "colPrimaryAssociateName";
            this.colPrimaryAssociateName.OptionsColumn.ReadOnly = true;
            this.colPrimaryAssociateName.Visible = true;
            this.colPrimaryAssociateName.VisibleIndex = 2;
            this.colPrimaryAssociateName.Width = 190;
            // 
            // colPrimaryAssociateContact
            // 
            this.colPrimaryAssociateContact.Caption = "Contact Number";
            this.colPrimaryAssociateContact.FieldName = "PrimaryAssociateContact";
            this.colPrimaryAssociateContact.Name = "colPrimaryAssociateContact";
            this.colPrimaryAssociateContact.OptionsColumn.ReadOnly = true;
            this.colPrimaryAssociateContact.Visible = true;
            this.colPrimaryAssociateContact.VisibleIndex = 3;
            this.colPrimaryAssociateContact.Width = 195;
            // 
            // suppliersSelectGridView
            // 
            this.suppliersSelectGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.suppliersSelectGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.suppliersSelectGridView.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.suppliersSelectGridView.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colSelectorIcon,
            this.colFullName});
            this.suppliersSelectGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.suppliersSelectGridView.GridControl = this.supplierGridControl;
            this.suppliersSelectGridView.Name = "suppliersSelectGridView";
            this.suppliersSelectGridView.OptionsBehavior.Editable = false;
            this.suppliersSelectGridView.OptionsDetail.EnableMasterViewMode = false;
            this.suppliersSelectGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.suppliersSelectGridView.OptionsView.ColumnAutoWidth = true;
            this.suppliersSelectGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.suppliersSelectGridView.OptionsView.ShowBands = false;
            this.suppliersSelectGridView.OptionsView.ShowColumnHeaders = false;
            this.suppliersSelectGridView.OptionsView.ShowGroupPanel = false;
            this.suppliersSelectGridView.OptionsView.ShowIndicator = false;
            this.suppliersSelectGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.suppliersSelectGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colFullName, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.suppliersSelectGridView.DragObjectDrop += new DevExpress.XtraGrid.Views.Base.DragObjectDropEventHandler(this.suppliersGridView_DragObjectDrop);
            this.suppliersSelectGridView.DragObjectStart += new DevExpress.XtraGrid.Views.Base.DragObjectStartEventHandler(this.suppliersGridView_DragObjectStart);
            this.suppliersSelectGridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.suppliersSelectGridView_CustomUnboundColumnData);
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Columns.Add(this.colSelectorIcon);
            this.gridBand1.Columns.Add(this.colFullName);
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 0;
            this.gridBand1.Width = 103;
            // 
            // colSelectorIcon
            // 
            this.colSelectorIcon.ColumnEdit = this.selectorButtonEdit;
            this.colSelectorIcon.Name = "colSelectorIcon";
            this.colSelectorIcon.OptionsColumn.FixedWidth = true;
            this.colSelectorIcon.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colSelectorIcon.Visible = true;
            this.colSelectorIcon.Width = 28;
            // 
            // colFullName
            // 
            this.colFullName.Caption = "Supplier Name";
            this.colFullName.FieldName = "FullName";
            this.colFullName.Name = "colFullName";
            this.colFullName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colFullName.Visible = true;
            // 
            // colFullName1
            // 
            this.colFullName1.FieldName = "FullName";
            this.colFullName1.Name = "colFullName1";
            // 
            // colExternalID
            // 
            this.colExternalID.FieldName = "ExternalID";
            this.colExternalID.Name = "colExternalID";
            // 
            // colReference
            // 
            this.colReference.FieldName = "Reference";
            this.colReference.Name = "colReference";
            // 
            // SupplierListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "SupplierListView";
            this.Size = new System.Drawing.Size(630, 414);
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
            ((System.ComponentModel.ISupportInitialize)(this.supplierGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.suppliersGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectorButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.suppliersSelectGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
