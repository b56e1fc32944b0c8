namespace LANBEREX.SmartClient.BusinessCore.Views
{
    partial class PracticeExplorerView
    {
        private System.ComponentModel.IContainer components;
        private PracticeExplorerView.ExplorerTreeList explorerTreeList;
        private System.Windows.Forms.BindingSource resultBindingSource;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarButtonItem matterBarButton;
        private DevExpress.XtraBars.BarButtonItem clientBarButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit repositoryItemRichTextEdit1;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage myClientsTabPage;
        private DevExpress.XtraTab.XtraTabPage allClientsTabPage;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraTreeList.Columns.TreeListColumn captionTreeListColumn;
        private DevExpress.XtraEditors.ButtonEdit searchButtonEdit;
        private System.Windows.Forms.ImageList imageList;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
        private DevExpress.XtraTab.XtraTabPage searchTabPage;
        private DevExpress.XtraGrid.GridControl resultGridControl;
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit summaryRichTextEdit;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView resultsGridView;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand resultsGridBand;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn titleGridColumn;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn summaryGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit summaryMemoEdit;
        private DevExpress.XtraBars.PopupMenu searchTargetsPopupMenu;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colGlyph;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colBreadcrumb;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit glyphImageEdit;
        private DevExpress.XtraBars.BarButtonItem addToFavBarButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit glyphPictureEdit;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PracticeExplorerView));
            this.explorerTreeList = new PracticeExplorerView.ExplorerTreeList();
            this.captionTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.resultBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.matterBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.clientBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemRichTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.myClientsTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.allClientsTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.searchTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.searchButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.resultGridControl = new DevExpress.XtraGrid.GridControl();
            this.resultsGridView = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.resultsGridBand = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colGlyph = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.glyphPictureEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.titleGridColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colBreadcrumb = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.summaryGridColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.summaryMemoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.summaryRichTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit();
            this.glyphImageEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.searchTargetsPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.explorerTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRichTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.searchTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.glyphPictureEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryMemoEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryRichTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.glyphImageEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchTargetsPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // explorerTreeList
            // 
            this.explorerTreeList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.explorerTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.captionTreeListColumn});
            this.explorerTreeList.ListMode = PracticeExplorerView.ExplorerTreeList.ListModes.MyClients;
            this.explorerTreeList.Location = new System.Drawing.Point(3, 28);
            this.explorerTreeList.Name = "explorerTreeList";
            this.explorerTreeList.OptionsBehavior.AllowIncrementalSearch = true;
            this.explorerTreeList.OptionsBehavior.Editable = false;
            this.explorerTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.explorerTreeList.OptionsView.ShowColumns = false;
            this.explorerTreeList.OptionsView.ShowHorzLines = false;
            this.explorerTreeList.OptionsView.ShowIndicator = false;
            this.explorerTreeList.OptionsView.ShowVertLines = false;
            this.explorerTreeList.Presenter = null;
            this.explorerTreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPopupContainerEdit1});
            this.explorerTreeList.RowHeight = 22;
            this.explorerTreeList.SearchPattern = null;
            this.explorerTreeList.Size = new System.Drawing.Size(212, 422);
            this.explorerTreeList.TabIndex = 0;
            this.explorerTreeList.View = null;
            this.explorerTreeList.WorkItem = null;
            this.explorerTreeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.explorerTreeList_CustomDrawNodeCell);
            // 
            // captionTreeListColumn
            // 
            this.captionTreeListColumn.Caption = "Caption";
            this.captionTreeListColumn.FieldName = "NodeText";
            this.captionTreeListColumn.MinWidth = 37;
            this.captionTreeListColumn.Name = "captionTreeListColumn";
            this.captionTreeListColumn.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.captionTreeListColumn.Visible = true;
            this.captionTreeListColumn.VisibleIndex = 0;
            // 
            // repositoryItemPopupContainerEdit1
            // 
            this.repositoryItemPopupContainerEdit1.AutoHeight = false;
            this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
            // 
            // resultBindingSource
            // 
            this.resultBindingSource.DataSource = typeof(GlobalSearchResult);
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.matterBarButton,
            this.clientBarButton,
            this.barButtonItem1});
            this.barManager.MaxItemId = 10;
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemRichTextEdit1});
            // 
            // matterBarButton
            // 
            this.matterBarButton.Id = 6;
            this.matterBarButton.Name = "matterBarButton";
            // 
            // clientBarButton
            // 
            this.clientBarButton.Id = 7;
            this.clientBarButton.Name = "clientBarButton";
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Unstar";
            this.barButtonItem1.Id = 9;
            this.barButtonItem1.Name = "manageAppointmentsBarButtonItem";
            // 
            // repositoryItemRichTextEdit1
            // 
            this.repositoryItemRichTextEdit1.Name = "repositoryItemRichTextEdit1";
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.myClientsTabPage;
            this.tabControl.Size = new System.Drawing.Size(221, 459);
            this.tabControl.TabIndex = 5;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.myClientsTabPage,
            this.allClientsTabPage,
            this.searchTabPage});
            this.tabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            // 
            // myClientsTabPage
            // 
            this.myClientsTabPage.Image = global::LANBEREX.SmartClient.BusinessCore.Properties.Resources.Star_16;
            this.myClientsTabPage.Name = "myClientsTabPage";
            this.myClientsTabPage.Size = new System.Drawing.Size(212, 426);
            this.myClientsTabPage.Text = "Starred";
            // 
            // allClientsTabPage
            // 
            this.allClientsTabPage.Image = ((System.Drawing.Image)(resources.GetObject("allClientsTabPage.Image")));
            this.allClientsTabPage.Name = "allClientsTabPage";
            this.allClientsTabPage.Size = new System.Drawing.Size(212, 426);
            this.allClientsTabPage.Text = "All";
            // 
            // searchTabPage
            // 
            this.searchTabPage.Controls.Add(this.searchButtonEdit);
            this.searchTabPage.Controls.Add(this.resultGridControl);
            this.searchTabPage.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.Image")));
            this.searchTabPage.Name = "searchTabPage";
            this.searchTabPage.Size = new System.Drawing.Size(212, 426);
            this.searchTabPage.Text = "Search";
            // 
            // searchButtonEdit
            // 
            this.searchButtonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.searchButtonEdit.Location = new System.Drawing.Point(0, 3);
            this.searchButtonEdit.Name = "searchButtonEdit";
            this.searchButtonEdit.Size = new System.Drawing.Size(212, 20);
            this.searchButtonEdit.TabIndex = 1;
            this.searchButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.searchButtonEdit_ButtonClick);
            this.searchButtonEdit.EditValueChanged += new System.EventHandler(this.searchButtonEdit_EditValueChanged);
            this.searchButtonEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.searchButtonEdit_KeyDown);
            // 
            // resultGridControl
            // 
            this.resultGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resultGridControl.DataSource = this.resultBindingSource;
            this.resultGridControl.Location = new System.Drawing.Point(0, 31);
            this.resultGridControl.MainView = this.resultsGridView;
            this.resultGridControl.Name = "resultGridControl";
            this.resultGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.summaryRichTextEdit,
            this.summaryMemoEdit,
            this.glyphImageEdit,
            this.glyphPictureEdit});
            this.resultGridControl.ShowOnlyPredefinedDetails = true;
            this.resultGridControl.Size = new System.Drawing.Size(212, 394);
            this.resultGridControl.TabIndex = 0;
            this.resultGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.resultsGridView});
            // 
            // resultsGridView
            // 
            this.resultsGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.resultsGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.resultsGridView.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.resultsGridBand});
            this.resultsGridView.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colGlyph,
            this.titleGridColumn,
            this.colBreadcrumb,
            this.summaryGridColumn});
            this.resultsGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.resultsGridView.GridControl = this.resultGridControl;
            this.resultsGridView.Name = "resultsGridView";
            this.resultsGridView.OptionsBehavior.Editable = false;
            this.resultsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.resultsGridView.OptionsView.ColumnAutoWidth = true;
            this.resultsGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.resultsGridView.OptionsView.ShowBands = false;
            this.resultsGridView.OptionsView.ShowColumnHeaders = false;
            this.resultsGridView.OptionsView.ShowGroupPanel = false;
            this.resultsGridView.OptionsView.ShowHorzLines = false;
            this.resultsGridView.OptionsView.ShowIndicator = false;
            this.resultsGridView.OptionsView.ShowVertLines = false;
            this.resultsGridView.RowHeight = 23;
            this.resultsGridView.RowSeparatorHeight = 3;
            this.resultsGridView.DoubleClick += new System.EventHandler(this.resultsGridView_DoubleClick);
            this.resultsGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.resultsGridView_CustomDrawCell);
            this.resultsGridView.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.resultsGridView_ShowGridMenu);
            // 
            // resultsGridBand
            // 
            this.resultsGridBand.Caption = "Title";
            this.resultsGridBand.Children.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand2});
            this.resultsGridBand.MinWidth = 20;
            this.resultsGridBand.Name = "resultsGridBand";
            this.resultsGridBand.Width = 208;
            // 
            // gridBand2
            // 
            this.gridBand2.Caption = "Summary";
            this.gridBand2.Columns.Add(this.colGlyph);
            this.gridBand2.Columns.Add(this.titleGridColumn);
            this.gridBand2.Columns.Add(this.colBreadcrumb);
            this.gridBand2.Columns.Add(this.summaryGridColumn);
            this.gridBand2.MinWidth = 20;
            this.gridBand2.Name = "gridBand2";
            this.gridBand2.Width = 208;
            // 
            // colGlyph
            // 
            this.colGlyph.Caption = "Glyph";
            this.colGlyph.ColumnEdit = this.glyphPictureEdit;
            this.colGlyph.FieldName = "Glyph";
            this.colGlyph.MinWidth = 23;
            this.colGlyph.Name = "colGlyph";
            this.colGlyph.OptionsColumn.AllowSize = false;
            this.colGlyph.OptionsColumn.FixedWidth = true;
            this.colGlyph.OptionsColumn.ShowCaption = false;
            this.colGlyph.Visible = true;
            this.colGlyph.Width = 23;
            // 
            // glyphPictureEdit
            // 
            this.glyphPictureEdit.Name = "glyphPictureEdit";
            // 
            // titleGridColumn
            // 
            this.titleGridColumn.Caption = "Title";
            this.titleGridColumn.FieldName = "Title";
            this.titleGridColumn.Name = "titleGridColumn";
            this.titleGridColumn.Visible = true;
            this.titleGridColumn.Width = 185;
            // 
            // colBreadcrumb
            // 
            this.colBreadcrumb.Caption = "Breadcrumb";
            this.colBreadcrumb.FieldName = "Breadcrumb";
            this.colBreadcrumb.Name = "colBreadcrumb";
            this.colBreadcrumb.RowIndex = 1;
            this.colBreadcrumb.Visible = true;
            this.colBreadcrumb.Width = 208;
            // 
            // summaryGridColumn
            // 
            this.summaryGridColumn.Caption = "Summary";
            this.summaryGridColumn.ColumnEdit = this.summaryMemoEdit;
            this.summaryGridColumn.FieldName = "Summary";
            this.summaryGridColumn.Name = "summaryGridColumn";
            this.summaryGridColumn.RowIndex = 2;
            this.summaryGridColumn.Visible = true;
            this.summaryGridColumn.Width = 208;
            // 
            // summaryMemoEdit
            // 
            this.summaryMemoEdit.Name = "summaryMemoEdit";
            // 
            // summaryRichTextEdit
            // 
            this.summaryRichTextEdit.Name = "summaryRichTextEdit";
            // 
            // glyphImageEdit
            // 
            this.glyphImageEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.glyphImageEdit.Name = "glyphImageEdit";
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "Summary";
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.Width = 75;
            // 
            // searchTargetsPopupMenu
            // 
            this.searchTargetsPopupMenu.Manager = this.barManager;
            this.searchTargetsPopupMenu.Name = "searchTargetsPopupMenu";
            // 
            // PracticeExplorerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.explorerTreeList);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PracticeExplorerView";
            this.Size = new System.Drawing.Size(221, 459);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.explorerTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRichTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.searchTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.searchButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.glyphPictureEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryMemoEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryRichTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.glyphImageEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchTargetsPopupMenu)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
