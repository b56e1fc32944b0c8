namespace LANBEREX.SmartClient.BusinessCore.Views
{
    partial class EntityListView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntityListView));
            this.entityListGridControl = new DevExpress.XtraGrid.GridControl();
            this.entityGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIcon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.individualButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colSortName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEntityTypeID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.entityTypeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.entityTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colPrimaryContact = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrimaryAddressDisplay = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEntityNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFullName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInitials = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMiddleName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOrganisationName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOrganisationType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOrganisationNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPreferredName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFirstName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExternalID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSalutation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrimaryEmail = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrimaryFax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrimaryPhone = new DevExpress.XtraGrid.Columns.GridColumn();
            this.organisationButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.entitySelectorView = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colEntityTypeID1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colFullName1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSortName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPrimaryContact1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPreferredName1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.entityRibbonPageCategory = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            this.entityRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.createEntityBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.openEntityBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.deleteEntityBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.refreshBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.closeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colBillingAddress1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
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
            ((System.ComponentModel.ISupportInitialize)(this.entityListGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.individualButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityTypeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.organisationButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entitySelectorView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEntity);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewPanel.Controls.Add(this.entityListGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Size = new System.Drawing.Size(647, 338);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.createEntityBarButtonItem,
            this.openEntityBarButtonItem,
            this.refreshBarButtonItem,
            this.closeBarButtonItem,
            this.deleteEntityBarButton});
            this.contextualRibbonControl.MaxItemId = 16;
            this.contextualRibbonControl.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            this.entityRibbonPageCategory});
            this.contextualRibbonControl.Size = new System.Drawing.Size(653, 95);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Location = new System.Drawing.Point(3, 121);
            this.entityListPanel.Size = new System.Drawing.Size(653, 350);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(653, 344);
            // 
            // searchTabPage
            // 
            this.searchTabPage.Size = new System.Drawing.Size(647, 338);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.Controls.Add(this.gridControl1);
            this.selectedTabPage.Size = new System.Drawing.Size(715, 259);
            // 
            // entityListGridControl
            // 
            this.entityListGridControl.DataSource = this.itemBindingSource;
            this.entityListGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.entityListGridControl.Location = new System.Drawing.Point(0, 0);
            this.entityListGridControl.MainView = this.entityGridView;
            this.entityListGridControl.Name = "entityListGridControl";
            this.entityListGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.entityTypeLookUpEdit,
            this.individualButtonEdit,
            this.organisationButtonEdit});
            this.entityListGridControl.ShowOnlyPredefinedDetails = true;
            this.entityListGridControl.Size = new System.Drawing.Size(647, 338);
            this.entityListGridControl.TabIndex = 0;
            this.entityListGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.entityGridView,
            this.entitySelectorView});
            // 
            // entityGridView
            // 
            this.entityGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.entityGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.entityGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIcon,
            this.colSortName1,
            this.colEntityTypeID,
            this.colPrimaryContact,
            this.colPrimaryAddressDisplay,
            this.colEntityNumber,
            this.colFullName,
            this.colInitials,
            this.colLastUpdatedOn,
            this.colLastUpdatedBy,
            this.colLastName,
            this.colMiddleName,
            this.colOrganisationName,
            this.colOrganisationType,
            this.colOrganisationNumber,
            this.colPreferredName,
            this.colFirstName,
            this.colExternalID,
            this.colCreatedBy,
            this.colCreatedOn,
            this.colSalutation,
            this.colPrimaryEmail,
            this.colPrimaryFax,
            this.colPrimaryPhone});
            this.entityGridView.GridControl = this.entityListGridControl;
            this.entityGridView.Name = "entityGridView";
            this.entityGridView.OptionsBehavior.Editable = false;
            this.entityGridView.OptionsCustomization.AllowGroup = false;
            this.entityGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.entityGridView.OptionsView.ShowGroupPanel = false;
            this.entityGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colSortName1, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.entityGridView.DragObjectDrop += new DevExpress.XtraGrid.Views.Base.DragObjectDropEventHandler(this.entityDataGridView_DragObjectDrop);
            this.entityGridView.DragObjectStart += new DevExpress.XtraGrid.Views.Base.DragObjectStartEventHandler(this.entityDataGridView_DragObjectStart);
            this.entityGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.selectorView_CustomRowCellEdit);
            this.entityGridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.entitySelectorView_CustomUnboundColumnData);
            // 
            // colIcon
            // 
            this.colIcon.Caption = "Icon";
            this.colIcon.ColumnEdit = this.individualButtonEdit;
            this.colIcon.Name = "colIcon";
            this.colIcon.OptionsColumn.AllowEdit = false;
            this.colIcon.OptionsColumn.AllowFocus = false;
            this.colIcon.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colIcon.OptionsColumn.AllowIncrementalSearch = false;
            this.colIcon.OptionsColumn.AllowMove = false;
            this.colIcon.OptionsColumn.AllowSize = false;
            this.colIcon.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colIcon.OptionsColumn.FixedWidth = true;
            this.colIcon.OptionsColumn.ReadOnly = true;
            this.colIcon.OptionsColumn.ShowCaption = false;
            this.colIcon.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colIcon.Visible = true;
            this.colIcon.VisibleIndex = 0;
            this.colIcon.Width = 29;
            // 
            // individualButtonEdit
            // 
            this.individualButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("individualButtonEdit.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), "", null, null, true)});
            this.individualButtonEdit.Name = "individualButtonEdit";
            this.individualButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.individualButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.entitySelectButtonEdit_ButtonClick);
            // 
            // colSortName1
            // 
            this.colSortName1.Caption = "Name";
            this.colSortName1.FieldName = "SortName";
            this.colSortName1.Name = "colSortName1";
            this.colSortName1.Visible = true;
            this.colSortName1.VisibleIndex = 2;
            this.colSortName1.Width = 170;
            // 
            // colEntityTypeID
            // 
            this.colEntityTypeID.Caption = "Entity Type";
            this.colEntityTypeID.ColumnEdit = this.entityTypeLookUpEdit;
            this.colEntityTypeID.FieldName = "EntityTypeID";
            this.colEntityTypeID.Name = "colEntityTypeID";
            this.colEntityTypeID.Visible = true;
            this.colEntityTypeID.VisibleIndex = 1;
            this.colEntityTypeID.Width = 103;
            // 
            // entityTypeLookUpEdit
            // 
            this.entityTypeLookUpEdit.AutoHeight = false;
            this.entityTypeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.entityTypeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.entityTypeLookUpEdit.DataSource = this.entityTypeBindingSource;
            this.entityTypeLookUpEdit.DisplayMember = "DisplayName";
            this.entityTypeLookUpEdit.Name = "entityTypeLookUpEdit";
            this.entityTypeLookUpEdit.NullText = "";
            this.entityTypeLookUpEdit.ValueMember = "Value";
            // 
            // entityTypeBindingSource
            // 
            this.entityTypeBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Constants.EntityTypeInfo);
            // 
            // colPrimaryContact
            // 
            this.colPrimaryContact.Caption = "Contact";
            this.colPrimaryContact.FieldName = "PrimaryContact";
            this.colPrimaryContact.Name = "colPrimaryContact";
            this.colPrimaryContact.Visible = true;
            this.colPrimaryContact.VisibleIndex = 3;
            this.colPrimaryContact.Width = 133;
            // 
            // colPrimaryAddressDisplay
            // 
            this.colPrimaryAddressDisplay.Caption = "Address";
            this.colPrimaryAddressDisplay.FieldName = "BillingAddress";
            this.colPrimaryAddressDisplay.Name = "colPrimaryAddressDisplay";
            this.colPrimaryAddressDisplay.Visible = true;
            this.colPrimaryAddressDisplay.VisibleIndex = 4;
            this.colPrimaryAddressDisplay.Width = 168;
            // 
            // colEntityNumber
            // 
            this.colEntityNumber.FieldName = "EntityNumber";
            this.colEntityNumber.Name = "colEntityNumber";
            // 
            // colFullName
            // 
            this.colFullName.FieldName = "FullName";
            this.colFullName.Name = "colFullName";
            // 
            // colInitials
            // 
            this.colInitials.FieldName = "Initials";
            this.colInitials.Name = "colInitials";
            // 
            // colLastUpdatedOn
            // 
            this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn.Name = "colLastUpdatedOn";
            // 
            // colLastUpdatedBy
            // 
            this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy.Name = "colLastUpdatedBy";
            // 
            // colLastName
            // 
            this.colLastName.FieldName = "LastName";
            this.colLastName.Name = "colLastName";
            // 
            // colMiddleName
            // 
            this.colMiddleName.FieldName = "MiddleName";
            this.colMiddleName.Name = "colMiddleName";
            // 
            // colOrganisationName
            // 
            this.colOrganisationName.FieldName = "OrganisationName";
            this.colOrganisationName.Name = "colOrganisationName";
            // 
            // colOrganisationType
            // 
            this.colOrganisationType.FieldName = "OrganisationType";
            this.colOrganisationType.Name = "colOrganisationType";
            // 
            // colOrganisationNumber
            // 
            this.colOrganisationNumber.FieldName = "OrganisationNumber";
            this.colOrganisationNumber.Name = "colOrganisationNumber";
            // 
            // colPreferredName
            // 
            this.colPreferredName.FieldName = "PreferredName";
            this.colPreferredName.Name = "colPreferredName";
            // 
            // colFirstName
            // 
            this.colFirstName.FieldName = "FirstName";
            this.colFirstName.Name = "colFirstName";
            // 
            // colExternalID
            // 
            this.colExternalID.FieldName = "ExternalID";
            this.colExternalID.Name = "colExternalID";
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
            // colSalutation
            // 
            this.colSalutation.FieldName = "Salutation";
            this.colSalutation.Name = "colSalutation";
            // 
            // colPrimaryEmail
            // 
            this.colPrimaryEmail.FieldName = "PrimaryEmail";
            this.colPrimaryEmail.Name = "colPrimaryEmail";
            // 
            // colPrimaryFax
            // 
            this.colPrimaryFax.FieldName = "PrimaryFax";
            this.colPrimaryFax.Name = "colPrimaryFax";
            // 
            // colPrimaryPhone
            // 
            this.colPrimaryPhone.FieldName = "PrimaryPhone";
            this.colPrimaryPhone.Name = "colPrimaryPhone";
            // 
            // organisationButtonEdit
            // 
            this.organisationButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("organisationButtonEdit.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), "", null, null, true)});
            this.organisationButtonEdit.Name = "organisationButtonEdit";
            this.organisationButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.organisationButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.entitySelectButtonEdit_ButtonClick);
            // 
            // entitySelectorView
            // 
            this.entitySelectorView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.entitySelectorView.Appearance.EvenRow.Options.UseBackColor = true;
            this.entitySelectorView.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.entitySelectorView.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colEntityTypeID1,
            this.colSortName,
            this.colFullName1,
            this.colPrimaryContact1,
            this.colPreferredName1,
            this.colBillingAddress1});
            this.entitySelectorView.CustomizationFormBounds = new System.Drawing.Rectangle(1049, 494, 217, 220);
            this.entitySelectorView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.entitySelectorView.GridControl = this.entityListGridControl;
            this.entitySelectorView.Name = "entitySelectorView";
            this.entitySelectorView.OptionsCustomization.AllowGroup = false;
            this.entitySelectorView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.entitySelectorView.OptionsView.ColumnAutoWidth = true;
            this.entitySelectorView.OptionsView.EnableAppearanceEvenRow = true;
            this.entitySelectorView.OptionsView.ShowBands = false;
            this.entitySelectorView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.entitySelectorView.OptionsView.ShowGroupPanel = false;
            this.entitySelectorView.OptionsView.ShowIndicator = false;
            this.entitySelectorView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.entitySelectorView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colSortName, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.entitySelectorView.DragObjectDrop += new DevExpress.XtraGrid.Views.Base.DragObjectDropEventHandler(this.entityDataGridView_DragObjectDrop);
            this.entitySelectorView.DragObjectStart += new DevExpress.XtraGrid.Views.Base.DragObjectStartEventHandler(this.entityDataGridView_DragObjectStart);
            this.entitySelectorView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.selectorView_CustomRowCellEdit);
            this.entitySelectorView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.entitySelectorView_CustomUnboundColumnData);
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Columns.Add(this.colEntityTypeID1);
            this.gridBand1.Columns.Add(this.colFullName1);
            this.gridBand1.Columns.Add(this.colSortName);
            this.gridBand1.MinWidth = 20;
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 0;
            this.gridBand1.Width = 649;
            // 
            // colEntityTypeID1
            // 
            this.colEntityTypeID1.ColumnEdit = this.individualButtonEdit;
            this.colEntityTypeID1.Name = "colEntityTypeID1";
            this.colEntityTypeID1.OptionsColumn.FixedWidth = true;
            this.colEntityTypeID1.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colEntityTypeID1.Visible = true;
            this.colEntityTypeID1.Width = 30;
            // 
            // colFullName1
            // 
            this.colFullName1.Caption = "Full Name";
            this.colFullName1.FieldName = "FullName";
            this.colFullName1.Name = "colFullName1";
            this.colFullName1.OptionsColumn.AllowEdit = false;
            this.colFullName1.OptionsColumn.ReadOnly = true;
            // 
            // colSortName
            // 
            this.colSortName.Caption = "Name";
            this.colSortName.FieldName = "SortName";
            this.colSortName.Name = "colSortName";
            this.colSortName.OptionsColumn.AllowEdit = false;
            this.colSortName.Visible = true;
            this.colSortName.Width = 619;
            // 
            // colPrimaryContact1
            // 
            this.colPrimaryContact1.FieldName = "PrimaryContact";
            this.colPrimaryContact1.Name = "colPrimaryContact1";
            // 
            // colPreferredName1
            // 
            this.colPreferredName1.FieldName = "PreferredName";
            this.colPreferredName1.Name = "colPreferredName1";
            // 
            // entityRibbonPageCategory
            // 
            this.entityRibbonPageCategory.Color = System.Drawing.Color.Empty;
            this.entityRibbonPageCategory.Name = "entityRibbonPageCategory";
            this.entityRibbonPageCategory.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.entityRibbonPage});
            this.entityRibbonPageCategory.Text = "Manage Entity";
            // 
            // entityRibbonPage
            // 
            this.entityRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
            this.entityRibbonPage.Name = "entityRibbonPage";
            this.entityRibbonPage.Text = "Entity";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.createEntityBarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.openEntityBarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.deleteEntityBarButton);
            this.ribbonPageGroup1.ItemLinks.Add(this.refreshBarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.closeBarButtonItem);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.ShowCaptionButton = false;
            this.ribbonPageGroup1.Text = "Entity";
            // 
            // createEntityBarButtonItem
            // 
            this.createEntityBarButtonItem.Caption = "Create Entity";
            this.createEntityBarButtonItem.Glyph = global::LANBEREX.SmartClient.BusinessCore.IconResources.Entity_New_32;
            this.createEntityBarButtonItem.Id = 10;
            this.createEntityBarButtonItem.Name = "createEntityBarButtonItem";
            this.createEntityBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.createEntityBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.createEntityBarButtonItem_ItemClick);
            // 
            // openEntityBarButtonItem
            // 
            this.openEntityBarButtonItem.Caption = "Open Entity";
            this.openEntityBarButtonItem.Glyph = global::LANBEREX.SmartClient.BusinessCore.IconResources.Entity_Edit_32;
            this.openEntityBarButtonItem.Id = 11;
            this.openEntityBarButtonItem.Name = "openEntityBarButtonItem";
            this.openEntityBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.openEntityBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openEntityBarButtonItem_ItemClick);
            // 
            // deleteEntityBarButton
            // 
            this.deleteEntityBarButton.Caption = "Delete Entity";
            this.deleteEntityBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("deleteEntityBarButton.Glyph")));
            this.deleteEntityBarButton.Id = 15;
            this.deleteEntityBarButton.Name = "deleteEntityBarButton";
            this.deleteEntityBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.deleteEntityBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteEntityBarButton_ItemClick);
            // 
            // refreshBarButtonItem
            // 
            this.refreshBarButtonItem.Caption = "Refresh";
            this.refreshBarButtonItem.Glyph = global::LANBEREX.SmartClient.BusinessCore.IconResources.Refresh_32;
            this.refreshBarButtonItem.Id = 13;
            this.refreshBarButtonItem.Name = "refreshBarButtonItem";
            this.refreshBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.refreshBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshBarButtonItem_ItemClick);
            // 
            // closeBarButtonItem
            // 
            this.closeBarButtonItem.Caption = "Close";
            this.closeBarButtonItem.Glyph = global::LANBEREX.SmartClient.BusinessCore.IconResources.Close_32;
            this.closeBarButtonItem.Id = 14;
            this.closeBarButtonItem.Name = "closeBarButtonItem";
            this.closeBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.closeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.closeBarButtonItem_ItemClick);
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(715, 259);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // colBillingAddress1
            // 
            this.colBillingAddress1.Caption = "Address";
            this.colBillingAddress1.FieldName = "BillingAddress";
            this.colBillingAddress1.Name = "colBillingAddress1";
            this.colBillingAddress1.Visible = true;
            // 
            // EntityListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "EntityListView";
            this.Size = new System.Drawing.Size(659, 500);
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
            ((System.ComponentModel.ISupportInitialize)(this.entityListGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.individualButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityTypeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.organisationButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entitySelectorView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraGrid.GridControl entityListGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView entityGridView;
        private DevExpress.XtraBars.Ribbon.RibbonPageCategory entityRibbonPageCategory;
        private DevExpress.XtraBars.Ribbon.RibbonPage entityRibbonPage;
        private DevExpress.XtraBars.BarButtonItem createEntityBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraGrid.Columns.GridColumn colSortName1;
        private DevExpress.XtraGrid.Columns.GridColumn colEntityTypeID;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit entityTypeLookUpEdit;
        private System.Windows.Forms.BindingSource entityTypeBindingSource;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView entitySelectorView;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colFullName1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSortName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colEntityTypeID1;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit organisationButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit individualButtonEdit;
        private DevExpress.XtraBars.BarButtonItem openEntityBarButtonItem;
        private DevExpress.XtraGrid.Columns.GridColumn colPrimaryContact;
        private DevExpress.XtraGrid.Columns.GridColumn colPrimaryAddressDisplay;
        private DevExpress.XtraBars.BarButtonItem refreshBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem closeBarButtonItem;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraBars.BarButtonItem deleteEntityBarButton;
        private DevExpress.XtraGrid.Columns.GridColumn colIcon;
        private DevExpress.XtraGrid.Columns.GridColumn colEntityNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colFullName;
        private DevExpress.XtraGrid.Columns.GridColumn colInitials;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colLastName;
        private DevExpress.XtraGrid.Columns.GridColumn colMiddleName;
        private DevExpress.XtraGrid.Columns.GridColumn colOrganisationName;
        private DevExpress.XtraGrid.Columns.GridColumn colOrganisationType;
        private DevExpress.XtraGrid.Columns.GridColumn colOrganisationNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colPreferredName;
        private DevExpress.XtraGrid.Columns.GridColumn colFirstName;
        private DevExpress.XtraGrid.Columns.GridColumn colExternalID;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colSalutation;
        private DevExpress.XtraGrid.Columns.GridColumn colPrimaryEmail;
        private DevExpress.XtraGrid.Columns.GridColumn colPrimaryFax;
        private DevExpress.XtraGrid.Columns.GridColumn colPrimaryPhone;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPrimaryContact1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPreferredName1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colBillingAddress1;


    }
}
