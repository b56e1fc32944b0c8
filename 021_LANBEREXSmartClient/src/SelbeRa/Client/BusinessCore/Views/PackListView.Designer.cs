namespace SelbeRa.Client.BusinessCore.Views {
	partial class PackListView {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.packetBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.packetGridControl = new DevExpress.XtraGrid.GridControl();
			this.packetGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colClient = new DevExpress.XtraGrid.Columns.GridColumn();
			this.clientButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.colMatter = new DevExpress.XtraGrid.Columns.GridColumn();
			this.matterButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.colPacketID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPacketNumber = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPacketName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPacketLocation = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colNotes = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colClientAddress = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMatterTitle = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.packetBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.packetGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.packetGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridViewPanel
			// 
			this.dataGridViewPanel.Controls.Add(this.packetGridControl);
			this.dataGridViewPanel.Size = new System.Drawing.Size(715, 356);
			// 
			// contextualRibbonControl
			// 
			this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
			// 
			// xtraTabControl1
			// 
			this.xtraTabControl1.Enabled = false;
			this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
			// 
			// selectedTabPage
			// 
			this.selectedTabPage.Size = new System.Drawing.Size(715, 329);
			// 
			// packetBindingSource
			// 
			this.packetBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities.UIDocumentPacket);
			// 
			// packetGridControl
			// 
			this.packetGridControl.DataSource = this.packetBindingSource;
			this.packetGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.packetGridControl.Location = new System.Drawing.Point(0, 0);
			this.packetGridControl.MainView = this.packetGridView;
			this.packetGridControl.MenuManager = this.contextualRibbonControl;
			this.packetGridControl.Name = "packetGridControl";
			this.packetGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEdit1,
            this.clientButtonEdit,
            this.matterButtonEdit});
			this.packetGridControl.Size = new System.Drawing.Size(715, 356);
			this.packetGridControl.TabIndex = 1;
			this.packetGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.packetGridView});
			// 
			// packetGridView
			// 
			this.packetGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
			this.packetGridView.Appearance.EvenRow.Options.UseBackColor = true;
			this.packetGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colClient,
            this.colMatter,
            this.colPacketID,
            this.colPacketNumber,
            this.colCreatedOn,
            this.colCreatedBy,
            this.colLastUpdatedOn,
            this.colLastUpdatedBy,
            this.colPacketName,
            this.colPacketLocation,
            this.colNotes,
            this.colClientAddress,
            this.colMatterTitle});
			this.packetGridView.CustomizationFormBounds = new System.Drawing.Rectangle(1064, 506, 216, 185);
			this.packetGridView.GridControl = this.packetGridControl;
			this.packetGridView.Name = "packetGridView";
			this.packetGridView.OptionsBehavior.Editable = false;
			this.packetGridView.OptionsBehavior.ReadOnly = true;
			this.packetGridView.OptionsCustomization.AllowFilter = false;
			this.packetGridView.OptionsCustomization.AllowGroup = false;
			this.packetGridView.OptionsDetail.EnableMasterViewMode = false;
			this.packetGridView.OptionsDetail.ShowDetailTabs = false;
			this.packetGridView.OptionsFilter.AllowColumnMRUFilterList = false;
			this.packetGridView.OptionsFilter.AllowFilterEditor = false;
			this.packetGridView.OptionsFilter.AllowFilterIncrementalSearch = false;
			this.packetGridView.OptionsFilter.AllowMRUFilterList = false;
			this.packetGridView.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
			this.packetGridView.OptionsView.EnableAppearanceEvenRow = true;
			this.packetGridView.OptionsView.ShowGroupPanel = false;
			this.packetGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
			// 
			// colClient
			// 
			this.colClient.ColumnEdit = this.clientButtonEdit;
			this.colClient.FieldName = "Client";
			this.colClient.Name = "colClient";
			this.colClient.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.colClient.Visible = true;
			this.colClient.VisibleIndex = 0;
			this.colClient.Width = 136;
			// 
			// clientButtonEdit
			// 
			this.clientButtonEdit.AutoHeight = false;
			this.clientButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.clientButtonEdit.Name = "clientButtonEdit";
			// 
			// colMatter
			// 
			this.colMatter.ColumnEdit = this.matterButtonEdit;
			this.colMatter.FieldName = "Matter";
			this.colMatter.Name = "colMatter";
			this.colMatter.Visible = true;
			this.colMatter.VisibleIndex = 1;
			// 
			// matterButtonEdit
			// 
			this.matterButtonEdit.AutoHeight = false;
			this.matterButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.matterButtonEdit.Name = "matterButtonEdit";
			// 
			// colPacketID
			// 
			this.colPacketID.FieldName = "PacketID";
			this.colPacketID.Name = "colPacketID";
			this.colPacketID.OptionsColumn.AllowEdit = false;
			this.colPacketID.OptionsColumn.ReadOnly = true;
			// 
			// colPacketNumber
			// 
			this.colPacketNumber.FieldName = "PacketNumber";
			this.colPacketNumber.Name = "colPacketNumber";
			this.colPacketNumber.Visible = true;
			this.colPacketNumber.VisibleIndex = 2;
			this.colPacketNumber.Width = 102;
			// 
			// colCreatedOn
			// 
			this.colCreatedOn.FieldName = "CreatedOn";
			this.colCreatedOn.Name = "colCreatedOn";
			// 
			// colCreatedBy
			// 
			this.colCreatedBy.FieldName = "CreatedBy";
			this.colCreatedBy.Name = "colCreatedBy";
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
			// colPacketName
			// 
			this.colPacketName.FieldName = "PacketName";
			this.colPacketName.Name = "colPacketName";
			this.colPacketName.Visible = true;
			this.colPacketName.VisibleIndex = 3;
			this.colPacketName.Width = 126;
			// 
			// colPacketLocation
			// 
			this.colPacketLocation.FieldName = "PacketLocation";
			this.colPacketLocation.Name = "colPacketLocation";
			this.colPacketLocation.Visible = true;
			this.colPacketLocation.VisibleIndex = 4;
			this.colPacketLocation.Width = 440;
			// 
			// colNotes
			// 
			this.colNotes.FieldName = "Notes";
			this.colNotes.Name = "colNotes";
			// 
			// colClientAddress
			// 
			this.colClientAddress.FieldName = "ClientAddress";
			this.colClientAddress.Name = "colClientAddress";
			// 
			// colMatterTitle
			// 
			this.colMatterTitle.FieldName = "MatterTitle";
			this.colMatterTitle.Name = "colMatterTitle";
			// 
			// repositoryItemButtonEdit1
			// 
			this.repositoryItemButtonEdit1.AutoHeight = false;
			this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
			// 
			// PackListView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "PackListView";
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
			((System.ComponentModel.ISupportInitialize)(this.packetBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.packetGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.packetGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.BindingSource packetBindingSource;
		private DevExpress.XtraGrid.GridControl packetGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView packetGridView;
		private DevExpress.XtraGrid.Columns.GridColumn colClient;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit clientButtonEdit;
		private DevExpress.XtraGrid.Columns.GridColumn colMatter;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit matterButtonEdit;
		private DevExpress.XtraGrid.Columns.GridColumn colPacketID;
		private DevExpress.XtraGrid.Columns.GridColumn colPacketNumber;
		private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
		private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
		private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
		private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
		private DevExpress.XtraGrid.Columns.GridColumn colPacketName;
		private DevExpress.XtraGrid.Columns.GridColumn colPacketLocation;
		private DevExpress.XtraGrid.Columns.GridColumn colNotes;
		private DevExpress.XtraGrid.Columns.GridColumn colClientAddress;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterTitle;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
	}
}
