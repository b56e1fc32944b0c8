namespace CMS.EvlaLin.UI.Views
{
    partial class ShareOnPortalForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShareOnPortalForm));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            this.resourceNamelabelControl = new DevExpress.XtraEditors.LabelControl();
            this.resourceBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.aclEntryGridControl = new DevExpress.XtraGrid.GridControl();
            this.aclEntriesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.aclEntryGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIcon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.iconButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colFriendlyName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.removeEntryButton = new DevExpress.XtraEditors.SimpleButton();
            this.addEntryButton = new DevExpress.XtraEditors.SimpleButton();
            this.applyButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.permissionsGridControl = new DevExpress.XtraGrid.GridControl();
            this.operationsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.permissionsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.permissionNameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.permissionNameHelpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.allowGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.allowDenyCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.denyGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.resourceBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.aclEntryGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.aclEntriesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.aclEntryGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.operationsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionNameHelpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allowDenyCheckEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // resourceNamelabelControl
            // 
            this.resourceNamelabelControl.Appearance.Options.UseTextOptions = true;
            this.resourceNamelabelControl.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisWord;
            this.resourceNamelabelControl.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.resourceNamelabelControl.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.resourceNamelabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.resourceNamelabelControl.Location = new System.Drawing.Point(166, 23);
            this.resourceNamelabelControl.Name = "resourceNamelabelControl";
            this.resourceNamelabelControl.Size = new System.Drawing.Size(218, 55);
            this.resourceNamelabelControl.TabIndex = 3;
            this.resourceNamelabelControl.Text = "[Resource Name]";
            // 
            // resourceBindingSource
            // 
            this.resourceBindingSource.DataSource = typeof(UIWebPortalDocACLResource);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(11, 65);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(104, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "Group or user names:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(67, 23);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(79, 13);
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "Resource Name:";
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.EditValue = global::CMS.EvlaLin.UI.Properties.Resources.ConflictCheck_32;
            this.pictureEdit1.Location = new System.Drawing.Point(11, 13);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.AllowFocused = false;
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.ReadOnly = true;
            this.pictureEdit1.Properties.ShowMenu = false;
            this.pictureEdit1.Size = new System.Drawing.Size(41, 43);
            this.pictureEdit1.TabIndex = 2;
            // 
            // aclEntryGridControl
            // 
            this.aclEntryGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.aclEntryGridControl.DataSource = this.aclEntriesBindingSource;
            this.aclEntryGridControl.Location = new System.Drawing.Point(19, 101);
            this.aclEntryGridControl.MainView = this.aclEntryGridView;
            this.aclEntryGridControl.Name = "aclEntryGridControl";
            this.aclEntryGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.iconButtonEdit});
            this.aclEntryGridControl.Size = new System.Drawing.Size(367, 112);
            this.aclEntryGridControl.TabIndex = 8;
            this.aclEntryGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.aclEntryGridView});
            // 
            // aclEntriesBindingSource
            // 
            this.aclEntriesBindingSource.DataSource = typeof(LANBEREX.SmartClient.Infrastructure.Interface.Views.UIResourceACLEntry);
            // 
            // aclEntryGridView
            // 
            this.aclEntryGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIcon,
            this.colFriendlyName});
            this.aclEntryGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.aclEntryGridView.GridControl = this.aclEntryGridControl;
            this.aclEntryGridView.Name = "aclEntryGridView";
            this.aclEntryGridView.OptionsBehavior.Editable = false;
            this.aclEntryGridView.OptionsCustomization.AllowFilter = false;
            this.aclEntryGridView.OptionsCustomization.AllowGroup = false;
            this.aclEntryGridView.OptionsCustomization.AllowSort = false;
            this.aclEntryGridView.OptionsDetail.EnableMasterViewMode = false;
            this.aclEntryGridView.OptionsDetail.ShowDetailTabs = false;
            this.aclEntryGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.aclEntryGridView.OptionsFilter.AllowMRUFilterList = false;
            this.aclEntryGridView.OptionsHint.ShowCellHints = false;
            this.aclEntryGridView.OptionsHint.ShowColumnHeaderHints = false;
            this.aclEntryGridView.OptionsMenu.EnableColumnMenu = false;
            this.aclEntryGridView.OptionsMenu.EnableFooterMenu = false;
            this.aclEntryGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.aclEntryGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.aclEntryGridView.OptionsView.ShowColumnHeaders = false;
            this.aclEntryGridView.OptionsView.ShowDetailButtons = false;
            this.aclEntryGridView.OptionsView.ShowGroupPanel = false;
            this.aclEntryGridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.aclEntryGridView.OptionsView.ShowIndicator = false;
            this.aclEntryGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.aclEntryGridView.RowHeight = 23;
            this.aclEntryGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colFriendlyName, DevExpress.Data.ColumnSortOrder.Descending)});
            // 
            // colIcon
            // 
            this.colIcon.ColumnEdit = this.iconButtonEdit;
            this.colIcon.Name = "colIcon";
            this.colIcon.OptionsColumn.AllowEdit = false;
            this.colIcon.OptionsColumn.AllowSize = false;
            this.colIcon.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colIcon.OptionsColumn.FixedWidth = true;
            this.colIcon.Visible = true;
            this.colIcon.VisibleIndex = 0;
            this.colIcon.Width = 25;
            // 
            // iconButtonEdit
            // 
            editorButtonImageOptions1.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions1.Image")));
            this.iconButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.iconButtonEdit.Name = "iconButtonEdit";
            this.iconButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // colFriendlyName
            // 
            this.colFriendlyName.Caption = "Name";
            this.colFriendlyName.FieldName = "FriendlyName";
            this.colFriendlyName.Name = "colFriendlyName";
            this.colFriendlyName.OptionsColumn.ReadOnly = true;
            this.colFriendlyName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colFriendlyName.Visible = true;
            this.colFriendlyName.VisibleIndex = 1;
            this.colFriendlyName.Width = 340;
            // 
            // removeEntryButton
            // 
            this.removeEntryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.removeEntryButton.Location = new System.Drawing.Point(311, 219);
            this.removeEntryButton.Name = "removeEntryButton";
            this.removeEntryButton.Size = new System.Drawing.Size(75, 23);
            this.removeEntryButton.TabIndex = 6;
            this.removeEntryButton.Text = "Remove";
            this.removeEntryButton.Click += new System.EventHandler(this.removeEntryButton_Click);
            // 
            // addEntryButton
            // 
            this.addEntryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.addEntryButton.Location = new System.Drawing.Point(230, 219);
            this.addEntryButton.Name = "addEntryButton";
            this.addEntryButton.Size = new System.Drawing.Size(75, 23);
            this.addEntryButton.TabIndex = 7;
            this.addEntryButton.Text = "Add...";
            this.addEntryButton.Click += new System.EventHandler(this.addEntryButton_Click);
            // 
            // applyButton
            // 
            this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyButton.Location = new System.Drawing.Point(310, 429);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 23);
            this.applyButton.TabIndex = 9;
            this.applyButton.Text = "Apply";
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(148, 429);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 10;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(229, 429);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // permissionsGridControl
            // 
            this.permissionsGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.permissionsGridControl.DataSource = this.operationsBindingSource;
            this.permissionsGridControl.Location = new System.Drawing.Point(19, 276);
            this.permissionsGridControl.MainView = this.permissionsGridView;
            this.permissionsGridControl.Name = "permissionsGridControl";
            this.permissionsGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.allowDenyCheckEdit,
            this.permissionNameHelpEdit});
            this.permissionsGridControl.Size = new System.Drawing.Size(367, 147);
            this.permissionsGridControl.TabIndex = 14;
            this.permissionsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.permissionsGridView});
            // 
            // operationsBindingSource
            // 
            this.operationsBindingSource.DataMember = "Operations";
            this.operationsBindingSource.DataSource = this.aclEntriesBindingSource;
            // 
            // permissionsGridView
            // 
            this.permissionsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.permissionNameGridColumn,
            this.allowGridColumn,
            this.denyGridColumn});
            this.permissionsGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.permissionsGridView.GridControl = this.permissionsGridControl;
            this.permissionsGridView.Name = "permissionsGridView";
            this.permissionsGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.permissionsGridView.OptionsCustomization.AllowColumnMoving = false;
            this.permissionsGridView.OptionsCustomization.AllowColumnResizing = false;
            this.permissionsGridView.OptionsCustomization.AllowFilter = false;
            this.permissionsGridView.OptionsCustomization.AllowGroup = false;
            this.permissionsGridView.OptionsCustomization.AllowSort = false;
            this.permissionsGridView.OptionsDetail.AllowZoomDetail = false;
            this.permissionsGridView.OptionsDetail.EnableMasterViewMode = false;
            this.permissionsGridView.OptionsDetail.ShowDetailTabs = false;
            this.permissionsGridView.OptionsDetail.SmartDetailExpand = false;
            this.permissionsGridView.OptionsMenu.EnableColumnMenu = false;
            this.permissionsGridView.OptionsMenu.EnableFooterMenu = false;
            this.permissionsGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.permissionsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.permissionsGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.permissionsGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.permissionsGridView.OptionsView.ShowDetailButtons = false;
            this.permissionsGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.permissionsGridView.OptionsView.ShowGroupPanel = false;
            this.permissionsGridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.permissionsGridView.OptionsView.ShowIndicator = false;
            this.permissionsGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.permissionsGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.permissionsGridView_CustomRowCellEdit);
            this.permissionsGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.permissionsGridView_MouseDown);
            // 
            // permissionNameGridColumn
            // 
            this.permissionNameGridColumn.Caption = "Permission";
            this.permissionNameGridColumn.ColumnEdit = this.permissionNameHelpEdit;
            this.permissionNameGridColumn.FieldName = "Name";
            this.permissionNameGridColumn.Name = "permissionNameGridColumn";
            this.permissionNameGridColumn.OptionsColumn.AllowEdit = false;
            this.permissionNameGridColumn.OptionsColumn.ReadOnly = true;
            this.permissionNameGridColumn.Visible = true;
            this.permissionNameGridColumn.VisibleIndex = 0;
            // 
            // permissionNameHelpEdit
            // 
            editorButtonImageOptions2.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions2.Image")));
            this.permissionNameHelpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.permissionNameHelpEdit.Name = "permissionNameHelpEdit";
            this.permissionNameHelpEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // allowGridColumn
            // 
            this.allowGridColumn.AppearanceHeader.Options.UseTextOptions = true;
            this.allowGridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.allowGridColumn.Caption = "Allow";
            this.allowGridColumn.ColumnEdit = this.allowDenyCheckEdit;
            this.allowGridColumn.FieldName = "Allow";
            this.allowGridColumn.Name = "allowGridColumn";
            this.allowGridColumn.OptionsColumn.FixedWidth = true;
            this.allowGridColumn.Visible = true;
            this.allowGridColumn.VisibleIndex = 1;
            // 
            // allowDenyCheckEdit
            // 
            this.allowDenyCheckEdit.Caption = "Check";
            this.allowDenyCheckEdit.Name = "allowDenyCheckEdit";
            this.allowDenyCheckEdit.EditValueChanged += new System.EventHandler(this.allowDenyCheckEdit_EditValueChanged);
            // 
            // denyGridColumn
            // 
            this.denyGridColumn.AppearanceHeader.Options.UseTextOptions = true;
            this.denyGridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.denyGridColumn.Caption = "Deny";
            this.denyGridColumn.ColumnEdit = this.allowDenyCheckEdit;
            this.denyGridColumn.FieldName = "Deny";
            this.denyGridColumn.Name = "denyGridColumn";
            this.denyGridColumn.OptionsColumn.FixedWidth = true;
            this.denyGridColumn.Visible = true;
            this.denyGridColumn.VisibleIndex = 2;
            // 
            // labelControl5
            // 
            this.labelControl5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelControl5.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.aclEntriesBindingSource, "FriendlyName", true));
            this.labelControl5.Location = new System.Drawing.Point(94, 257);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(4, 13);
            this.labelControl5.TabIndex = 12;
            this.labelControl5.Text = "-";
            // 
            // labelControl4
            // 
            this.labelControl4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelControl4.Location = new System.Drawing.Point(19, 257);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(75, 13);
            this.labelControl4.TabIndex = 13;
            this.labelControl4.Text = "Permissions for ";
            // 
            // ShareOnPortalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 464);
            this.Controls.Add(this.permissionsGridControl);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.aclEntryGridControl);
            this.Controls.Add(this.removeEntryButton);
            this.Controls.Add(this.addEntryButton);
            this.Controls.Add(this.resourceNamelabelControl);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.pictureEdit1);
            this.Name = "ShareOnPortalForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Client Portal Permission";
            ((System.ComponentModel.ISupportInitialize)(this.resourceBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.aclEntryGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.aclEntriesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.aclEntryGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.operationsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionNameHelpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allowDenyCheckEdit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LabelControl resourceNamelabelControl;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraGrid.GridControl aclEntryGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView aclEntryGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colIcon;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit iconButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colFriendlyName;
        private DevExpress.XtraEditors.SimpleButton removeEntryButton;
        private DevExpress.XtraEditors.SimpleButton addEntryButton;
        private DevExpress.XtraEditors.SimpleButton applyButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private System.Windows.Forms.BindingSource resourceBindingSource;
        private DevExpress.XtraGrid.GridControl permissionsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView permissionsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn permissionNameGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit permissionNameHelpEdit;
        private DevExpress.XtraGrid.Columns.GridColumn allowGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit allowDenyCheckEdit;
        private DevExpress.XtraGrid.Columns.GridColumn denyGridColumn;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private System.Windows.Forms.BindingSource aclEntriesBindingSource;
        private System.Windows.Forms.BindingSource operationsBindingSource;
    }
}
