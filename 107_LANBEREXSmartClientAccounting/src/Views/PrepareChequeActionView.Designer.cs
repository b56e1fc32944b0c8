namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class PrepareChequeActionView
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
            _disposed = true;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrepareChequeActionView));
            this.chequeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.journalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.templateBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridContextPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.chequeStatusTypeInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cashAccountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.markAsPrintedBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.printSelectedBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.markForReprintBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.reloadChequesBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.tabBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.ribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.prepareChequeRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.mainPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.searchDropDownButton = new DevExpress.XtraEditors.DropDownButton();
            this.chequeNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.chequeNumberCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.includeIssuedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dateCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.dateCriteriaPanel = new System.Windows.Forms.Panel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.maxEntryDatePicker = new DevExpress.XtraEditors.DateEdit();
            this.minEntryDatePicker = new DevExpress.XtraEditors.DateEdit();
            this.chequeGridControl = new DevExpress.XtraGrid.GridControl();
            this.chequeGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colChequeNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTransactionDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOtherEntityName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTransactionDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSummary = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLongSummary = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMemo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmount1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChequeStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chequeStatusLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBankBranch = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDrawer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPayee1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInstitution = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChequeType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIssueDate1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDaysToClear = new DevExpress.XtraGrid.Columns.GridColumn();
            this.employeeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.numberSequenceComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.numberSequenceBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.removeSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.addSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.setNextChequeNumberButton = new DevExpress.XtraEditors.SimpleButton();
            this.nextChequeNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.templateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.colRequesterName = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridContextPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeStatusTypeInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainPanelControl)).BeginInit();
            this.mainPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeNumberCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeIssuedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCriteriaCheckBox.Properties)).BeginInit();
            this.dateCriteriaPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeStatusLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numberSequenceComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberSequenceBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nextChequeNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // chequeBindingSource
            // 
            this.chequeBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedPayment);
            // 
            // journalBindingSource
            // 
            this.journalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // templateBindingSource
            // 
            this.templateBindingSource.DataSource = typeof(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo);
            // 
            // gridContextPopupMenu
            // 
            this.gridContextPopupMenu.Name = "gridContextPopupMenu";
            // 
            // chequeStatusTypeInfoBindingSource
            // 
            this.chequeStatusTypeInfoBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.ChequeStatusTypeInfo);
            // 
            // cashAccountBindingSource
            // 
            this.cashAccountBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Account);
            // 
            // ribbonControl
            // 
            this.ribbonControl.ApplicationButtonText = null;
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.markAsPrintedBarButton,
            this.printSelectedBarButton,
            this.markForReprintBarButton,
            this.reloadChequesBarButton,
            this.tabBarCheckItem});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 7;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage});
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(743, 116);
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl.Visible = false;
            // 
            // markAsPrintedBarButton
            // 
            this.markAsPrintedBarButton.Caption = "Mark As Printed";
            this.markAsPrintedBarButton.Glyph = global::LANBEREX.SmartClient.Accounting.Properties.Resources.Cheque_MarkIssued_16;
            this.markAsPrintedBarButton.Id = 0;
            this.markAsPrintedBarButton.LargeGlyph = global::LANBEREX.SmartClient.Accounting.Properties.Resources.Cheque_MarkIssued_32;
            this.markAsPrintedBarButton.Name = "markAsPrintedBarButton";
            this.markAsPrintedBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.markAsPrintedBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.markAsPrintedBarButton_ItemClick);
            // 
            // printSelectedBarButton
            // 
            this.printSelectedBarButton.Caption = "Print Selected";
            this.printSelectedBarButton.Glyph = global::LANBEREX.SmartClient.Accounting.Properties.Resources.Cheque_Print_16;
            this.printSelectedBarButton.Id = 1;
            this.printSelectedBarButton.LargeGlyph = global::LANBEREX.SmartClient.Accounting.Properties.Resources.Cheque_Print_32;
            this.printSelectedBarButton.Name = "printSelectedBarButton";
            this.printSelectedBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.printSelectedBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printSelectedBarButton_ItemClick);
            // 
            // markForReprintBarButton
            // 
            this.markForReprintBarButton.Caption = "Mark For Reprint";
            this.markForReprintBarButton.Glyph = global::LANBEREX.SmartClient.Accounting.Properties.Resources.Cheque_Reprint_16;
            this.markForReprintBarButton.Id = 4;
            this.markForReprintBarButton.LargeGlyph = global::LANBEREX.SmartClient.Accounting.Properties.Resources.Cheque_Reprint_32;
            this.markForReprintBarButton.Name = "markForReprintBarButton";
            this.markForReprintBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.markForReprintBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.markForReprintBarButton_ItemClick);
            // 
            // reloadChequesBarButton
            // 
            this.reloadChequesBarButton.Caption = "Reload Cheques";
            this.reloadChequesBarButton.Glyph = global::LANBEREX.SmartClient.Accounting.Properties.Resources.replace2;
            this.reloadChequesBarButton.Id = 5;
            this.reloadChequesBarButton.LargeGlyph = global::LANBEREX.SmartClient.Accounting.Properties.Resources.replace2;
            this.reloadChequesBarButton.Name = "reloadChequesBarButton";
            this.reloadChequesBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.reloadChequesBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reloadChequesBarButton_ItemClick);
            // 
            // tabBarCheckItem
            // 
            this.tabBarCheckItem.Caption = "Prepare Cheques";
            this.tabBarCheckItem.Glyph = global::LANBEREX.SmartClient.Accounting.Properties.Resources.printer2;
            this.tabBarCheckItem.Id = 6;
            this.tabBarCheckItem.LargeGlyph = global::LANBEREX.SmartClient.Accounting.Properties.Resources.printer3;
            this.tabBarCheckItem.Name = "tabBarCheckItem";
            this.tabBarCheckItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // ribbonPage
            // 
            this.ribbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.prepareChequeRibbonPageGroup});
            this.ribbonPage.Name = "ribbonPage";
            this.ribbonPage.Text = "Prepare Cheques";
            // 
            // prepareChequeRibbonPageGroup
            // 
            this.prepareChequeRibbonPageGroup.ItemLinks.Add(this.printSelectedBarButton);
            this.prepareChequeRibbonPageGroup.ItemLinks.Add(this.markAsPrintedBarButton, true);
            this.prepareChequeRibbonPageGroup.ItemLinks.Add(this.markForReprintBarButton);
            this.prepareChequeRibbonPageGroup.ItemLinks.Add(this.reloadChequesBarButton, true);
            this.prepareChequeRibbonPageGroup.Name = "prepareChequeRibbonPageGroup";
            this.prepareChequeRibbonPageGroup.ShowCaptionButton = false;
            this.prepareChequeRibbonPageGroup.Text = "Prepare Cheques";
            // 
            // mainPanelControl
            // 
            this.mainPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.mainPanelControl.Controls.Add(this.groupControl2);
            this.mainPanelControl.Controls.Add(this.chequeGridControl);
            this.mainPanelControl.Controls.Add(this.groupControl1);
            this.mainPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanelControl.Location = new System.Drawing.Point(0, 116);
            this.mainPanelControl.Name = "mainPanelControl";
            this.mainPanelControl.Size = new System.Drawing.Size(743, 448);
            this.mainPanelControl.TabIndex = 92;
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.divisionLookUpEdit);
            this.groupControl2.Controls.Add(this.labelControl3);
            this.groupControl2.Controls.Add(this.searchDropDownButton);
            this.groupControl2.Controls.Add(this.chequeNumberTextEdit);
            this.groupControl2.Controls.Add(this.chequeNumberCheckEdit);
            this.groupControl2.Controls.Add(this.includeIssuedCheckEdit);
            this.groupControl2.Controls.Add(this.dateCriteriaCheckBox);
            this.groupControl2.Controls.Add(this.dateCriteriaPanel);
            this.groupControl2.Location = new System.Drawing.Point(3, 121);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(737, 112);
            this.groupControl2.TabIndex = 0;
            this.groupControl2.Text = "Cheque Filter";
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(139, 84);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(230, 20);
            this.divisionLookUpEdit.TabIndex = 17;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(17, 87);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(40, 13);
            this.labelControl3.TabIndex = 3;
            this.labelControl3.Text = "Division:";
            // 
            // searchDropDownButton
            // 
            this.searchDropDownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.searchDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("searchDropDownButton.Image")));
            this.searchDropDownButton.Location = new System.Drawing.Point(599, 55);
            this.searchDropDownButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.searchDropDownButton.Name = "searchDropDownButton";
            this.searchDropDownButton.Size = new System.Drawing.Size(86, 23);
            this.searchDropDownButton.TabIndex = 6;
            this.searchDropDownButton.Text = "Search";
            this.searchDropDownButton.Click += new System.EventHandler(this.searchDropDownButton_Click);
            // 
            // chequeNumberTextEdit
            // 
            this.chequeNumberTextEdit.Location = new System.Drawing.Point(139, 58);
            this.chequeNumberTextEdit.Name = "chequeNumberTextEdit";
            this.chequeNumberTextEdit.Size = new System.Drawing.Size(230, 20);
            this.chequeNumberTextEdit.TabIndex = 2;
            this.chequeNumberTextEdit.Click += new System.EventHandler(this.nextChequeNumberTextEdit_TextChanged);
            // 
            // chequeNumberCheckEdit
            // 
            this.chequeNumberCheckEdit.Location = new System.Drawing.Point(17, 58);
            this.chequeNumberCheckEdit.Name = "chequeNumberCheckEdit";
            this.chequeNumberCheckEdit.Properties.Caption = "&Cheque Number:";
            this.chequeNumberCheckEdit.Size = new System.Drawing.Size(102, 19);
            this.chequeNumberCheckEdit.TabIndex = 1;
            // 
            // includeIssuedCheckEdit
            // 
            this.includeIssuedCheckEdit.Location = new System.Drawing.Point(401, 33);
            this.includeIssuedCheckEdit.Name = "includeIssuedCheckEdit";
            this.includeIssuedCheckEdit.Properties.Caption = "Show &Issued/Printed Cheques";
            this.includeIssuedCheckEdit.Size = new System.Drawing.Size(178, 19);
            this.includeIssuedCheckEdit.TabIndex = 5;
            // 
            // dateCriteriaCheckBox
            // 
            this.dateCriteriaCheckBox.Location = new System.Drawing.Point(17, 33);
            this.dateCriteriaCheckBox.Name = "dateCriteriaCheckBox";
            this.dateCriteriaCheckBox.Properties.Caption = "&Date Range:";
            this.dateCriteriaCheckBox.Size = new System.Drawing.Size(85, 19);
            this.dateCriteriaCheckBox.TabIndex = 0;
            // 
            // dateCriteriaPanel
            // 
            this.dateCriteriaPanel.Controls.Add(this.labelControl1);
            this.dateCriteriaPanel.Controls.Add(this.maxEntryDatePicker);
            this.dateCriteriaPanel.Controls.Add(this.minEntryDatePicker);
            this.dateCriteriaPanel.Location = new System.Drawing.Point(139, 32);
            this.dateCriteriaPanel.Name = "dateCriteriaPanel";
            this.dateCriteriaPanel.Size = new System.Drawing.Size(232, 21);
            this.dateCriteriaPanel.TabIndex = 16;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(106, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(18, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "and";
            // 
            // maxEntryDatePicker
            // 
            this.maxEntryDatePicker.EditValue = new System.DateTime(2008, 1, 11, 21, 48, 50, 297);
            this.maxEntryDatePicker.Location = new System.Drawing.Point(130, 0);
            this.maxEntryDatePicker.Name = "maxEntryDatePicker";
            this.maxEntryDatePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.maxEntryDatePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.maxEntryDatePicker.Size = new System.Drawing.Size(100, 20);
            this.maxEntryDatePicker.TabIndex = 1;
            // 
            // minEntryDatePicker
            // 
            this.minEntryDatePicker.EditValue = new System.DateTime(2008, 1, 11, 21, 48, 59, 813);
            this.minEntryDatePicker.Location = new System.Drawing.Point(0, 0);
            this.minEntryDatePicker.Name = "minEntryDatePicker";
            this.minEntryDatePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.minEntryDatePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.minEntryDatePicker.Size = new System.Drawing.Size(100, 20);
            this.minEntryDatePicker.TabIndex = 0;
            // 
            // chequeGridControl
            // 
            this.chequeGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chequeGridControl.DataSource = this.chequeBindingSource;
            this.chequeGridControl.Location = new System.Drawing.Point(3, 239);
            this.chequeGridControl.MainView = this.chequeGridView;
            this.chequeGridControl.MenuManager = this.ribbonControl;
            this.chequeGridControl.Name = "chequeGridControl";
            this.chequeGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.chequeStatusLookUpEdit1,
            this.employeeLookUpEdit});
            this.chequeGridControl.ShowOnlyPredefinedDetails = true;
            this.chequeGridControl.Size = new System.Drawing.Size(737, 206);
            this.chequeGridControl.TabIndex = 1;
            this.chequeGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.chequeGridView});
            // 
            // chequeGridView
            // 
            this.chequeGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.chequeGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.chequeGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colChequeNumber1,
            this.colTransactionDate,
            this.colOtherEntityName,
            this.colTransactionDescription,
            this.colSummary,
            this.colLongSummary,
            this.colMemo,
            this.colAmount1,
            this.colChequeStatus,
            this.colLastUpdatedOn,
            this.colLastUpdatedBy,
            this.colBankBranch,
            this.colDrawer,
            this.colPayee1,
            this.colInstitution,
            this.colChequeType,
            this.colIssueDate1,
            this.colDaysToClear,
            this.colRequesterName});
            this.chequeGridView.GridControl = this.chequeGridControl;
            this.chequeGridView.GroupCount = 1;
            this.chequeGridView.Name = "chequeGridView";
            this.chequeGridView.OptionsBehavior.AutoExpandAllGroups = true;
            this.chequeGridView.OptionsBehavior.Editable = false;
            this.chequeGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.chequeGridView.OptionsSelection.MultiSelect = true;
            this.chequeGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.chequeGridView.OptionsView.ShowGroupPanel = false;
            this.chequeGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.chequeGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colChequeStatus, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colTransactionDate, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.chequeGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.chequeGridView_SelectionChanged);
            // 
            // colChequeNumber1
            // 
            this.colChequeNumber1.FieldName = "ChequeNumber";
            this.colChequeNumber1.Name = "colChequeNumber1";
            this.colChequeNumber1.OptionsColumn.FixedWidth = true;
            this.colChequeNumber1.Visible = true;
            this.colChequeNumber1.VisibleIndex = 1;
            // 
            // colTransactionDate
            // 
            this.colTransactionDate.FieldName = "TransactionDate";
            this.colTransactionDate.Name = "colTransactionDate";
            this.colTransactionDate.OptionsColumn.FixedWidth = true;
            this.colTransactionDate.OptionsColumn.ReadOnly = true;
            this.colTransactionDate.Visible = true;
            this.colTransactionDate.VisibleIndex = 0;
            // 
            // colOtherEntityName
            // 
            this.colOtherEntityName.Caption = "Payee";
            this.colOtherEntityName.FieldName = "OtherEntityName";
            this.colOtherEntityName.Name = "colOtherEntityName";
            this.colOtherEntityName.Visible = true;
            this.colOtherEntityName.VisibleIndex = 2;
            // 
            // colTransactionDescription
            // 
            this.colTransactionDescription.Caption = "Description";
            this.colTransactionDescription.FieldName = "TransactionDescription";
            this.colTransactionDescription.Name = "colTransactionDescription";
            this.colTransactionDescription.OptionsColumn.ReadOnly = true;
            this.colTransactionDescription.Visible = true;
            this.colTransactionDescription.VisibleIndex = 3;
            // 
            // colSummary
            // 
            this.colSummary.FieldName = "Summary";
            this.colSummary.Name = "colSummary";
            this.colSummary.OptionsColumn.ReadOnly = true;
            // 
            // colLongSummary
            // 
            this.colLongSummary.FieldName = "LongSummary";
            this.colLongSummary.Name = "colLongSummary";
            this.colLongSummary.OptionsColumn.ReadOnly = true;
            // 
            // colMemo
            // 
            this.colMemo.FieldName = "Memo";
            this.colMemo.Name = "colMemo";
            // 
            // colAmount1
            // 
            this.colAmount1.AppearanceHeader.Options.UseTextOptions = true;
            this.colAmount1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmount1.DisplayFormat.FormatString = "c2";
            this.colAmount1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmount1.FieldName = "Amount";
            this.colAmount1.Name = "colAmount1";
            this.colAmount1.OptionsColumn.FixedWidth = true;
            this.colAmount1.Visible = true;
            this.colAmount1.VisibleIndex = 4;
            // 
            // colChequeStatus
            // 
            this.colChequeStatus.Caption = "Status";
            this.colChequeStatus.ColumnEdit = this.chequeStatusLookUpEdit1;
            this.colChequeStatus.FieldName = "ChequeStatus";
            this.colChequeStatus.Name = "colChequeStatus";
            this.colChequeStatus.OptionsColumn.FixedWidth = true;
            this.colChequeStatus.Visible = true;
            this.colChequeStatus.VisibleIndex = 1;
            // 
            // chequeStatusLookUpEdit1
            // 
            this.chequeStatusLookUpEdit1.AutoHeight = false;
            this.chequeStatusLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.chequeStatusLookUpEdit1.DataSource = this.chequeStatusTypeInfoBindingSource;
            this.chequeStatusLookUpEdit1.DisplayMember = "DisplayName";
            this.chequeStatusLookUpEdit1.Name = "chequeStatusLookUpEdit1";
            this.chequeStatusLookUpEdit1.NullText = "-";
            this.chequeStatusLookUpEdit1.ValueMember = "Value";
            // 
            // colLastUpdatedOn
            // 
            this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn.Name = "colLastUpdatedOn";
            this.colLastUpdatedOn.OptionsColumn.FixedWidth = true;
            this.colLastUpdatedOn.Visible = true;
            this.colLastUpdatedOn.VisibleIndex = 5;
            // 
            // colLastUpdatedBy
            // 
            this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy.Name = "colLastUpdatedBy";
            this.colLastUpdatedBy.OptionsColumn.FixedWidth = true;
            this.colLastUpdatedBy.Visible = true;
            this.colLastUpdatedBy.VisibleIndex = 6;
            // 
            // colBankBranch
            // 
            this.colBankBranch.FieldName = "BankBranch";
            this.colBankBranch.Name = "colBankBranch";
            // 
            // colDrawer
            // 
            this.colDrawer.FieldName = "Drawer";
            this.colDrawer.Name = "colDrawer";
            // 
            // colPayee1
            // 
            this.colPayee1.FieldName = "Payee";
            this.colPayee1.Name = "colPayee1";
            // 
            // colInstitution
            // 
            this.colInstitution.FieldName = "Institution";
            this.colInstitution.Name = "colInstitution";
            // 
            // colChequeType
            // 
            this.colChequeType.FieldName = "ChequeType";
            this.colChequeType.Name = "colChequeType";
            // 
            // colIssueDate1
            // 
            this.colIssueDate1.FieldName = "IssueDate";
            this.colIssueDate1.Name = "colIssueDate1";
            // 
            // colDaysToClear
            // 
            this.colDaysToClear.FieldName = "DaysToClear";
            this.colDaysToClear.Name = "colDaysToClear";
            // 
            // employeeLookUpEdit
            // 
            this.employeeLookUpEdit.AutoHeight = false;
            this.employeeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.employeeLookUpEdit.Name = "employeeLookUpEdit";
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.numberSequenceComboBoxEdit);
            this.groupControl1.Controls.Add(this.removeSimpleButton);
            this.groupControl1.Controls.Add(this.addSimpleButton);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.setNextChequeNumberButton);
            this.groupControl1.Controls.Add(this.nextChequeNumberTextEdit);
            this.groupControl1.Controls.Add(this.labelControl5);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.templateLookUpEdit);
            this.groupControl1.Location = new System.Drawing.Point(3, 6);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(737, 109);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "Print Control";
            // 
            // numberSequenceComboBoxEdit
            // 
            this.numberSequenceComboBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.numberSequenceBindingSource, "SequenceName", true));
            this.numberSequenceComboBoxEdit.Location = new System.Drawing.Point(139, 55);
            this.numberSequenceComboBoxEdit.MenuManager = this.ribbonControl;
            this.numberSequenceComboBoxEdit.Name = "numberSequenceComboBoxEdit";
            this.numberSequenceComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.numberSequenceComboBoxEdit.Size = new System.Drawing.Size(230, 20);
            this.numberSequenceComboBoxEdit.TabIndex = 15;
            this.numberSequenceComboBoxEdit.EditValueChanged += new System.EventHandler(this.numberSequenceComboBoxEdit_EditValueChanged);
            // 
            // numberSequenceBindingSource
            // 
            this.numberSequenceBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.NumberSequence);
            // 
            // removeSimpleButton
            // 
            this.removeSimpleButton.Location = new System.Drawing.Point(432, 54);
            this.removeSimpleButton.Name = "removeSimpleButton";
            this.removeSimpleButton.Size = new System.Drawing.Size(51, 23);
            this.removeSimpleButton.TabIndex = 14;
            this.removeSimpleButton.Text = "Remove";
            this.removeSimpleButton.Click += new System.EventHandler(this.removeSimpleButton_Click);
            // 
            // addSimpleButton
            // 
            this.addSimpleButton.Location = new System.Drawing.Point(375, 54);
            this.addSimpleButton.Name = "addSimpleButton";
            this.addSimpleButton.Size = new System.Drawing.Size(51, 23);
            this.addSimpleButton.TabIndex = 13;
            this.addSimpleButton.Text = "Add";
            this.addSimpleButton.Click += new System.EventHandler(this.addSimpleButton_Click);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(19, 58);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(91, 13);
            this.labelControl2.TabIndex = 12;
            this.labelControl2.Text = "Number Sequence:";
            // 
            // setNextChequeNumberButton
            // 
            this.setNextChequeNumberButton.Location = new System.Drawing.Point(375, 80);
            this.setNextChequeNumberButton.Name = "setNextChequeNumberButton";
            this.setNextChequeNumberButton.Size = new System.Drawing.Size(51, 23);
            this.setNextChequeNumberButton.TabIndex = 10;
            this.setNextChequeNumberButton.Text = "Change";
            this.setNextChequeNumberButton.Click += new System.EventHandler(this.setNextChequeNumberButton_Click);
            // 
            // nextChequeNumberTextEdit
            // 
            this.nextChequeNumberTextEdit.Location = new System.Drawing.Point(139, 81);
            this.nextChequeNumberTextEdit.MenuManager = this.ribbonControl;
            this.nextChequeNumberTextEdit.Name = "nextChequeNumberTextEdit";
            this.nextChequeNumberTextEdit.Size = new System.Drawing.Size(230, 20);
            this.nextChequeNumberTextEdit.TabIndex = 9;
            this.nextChequeNumberTextEdit.Click += new System.EventHandler(this.nextChequeNumberTextEdit_TextChanged);
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(19, 84);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(107, 13);
            this.labelControl5.TabIndex = 8;
            this.labelControl5.Text = "Next Cheque Number:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(19, 32);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(88, 13);
            this.labelControl4.TabIndex = 7;
            this.labelControl4.Text = "Cheque Template:";
            // 
            // templateLookUpEdit
            // 
            this.templateLookUpEdit.Location = new System.Drawing.Point(139, 29);
            this.templateLookUpEdit.MenuManager = this.ribbonControl;
            this.templateLookUpEdit.Name = "templateLookUpEdit";
            this.templateLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.templateLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ReportInfo", "ReportInfo", 49, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.templateLookUpEdit.Properties.DataSource = this.templateBindingSource;
            this.templateLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.templateLookUpEdit.Properties.NullText = "";
            this.templateLookUpEdit.Properties.ShowFooter = false;
            this.templateLookUpEdit.Properties.ShowHeader = false;
            this.templateLookUpEdit.Size = new System.Drawing.Size(230, 20);
            this.templateLookUpEdit.TabIndex = 6;
            // 
            // colRequesterName
            // 
            this.colRequesterName.FieldName = "RequesterName";
            this.colRequesterName.Name = "colRequesterName";
            // 
            // PrepareChequeActionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.mainPanelControl);
            this.Controls.Add(this.ribbonControl);
            this.Name = "PrepareChequeActionView";
            this.Size = new System.Drawing.Size(743, 564);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridContextPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeStatusTypeInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainPanelControl)).EndInit();
            this.mainPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeNumberCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeIssuedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCriteriaCheckBox.Properties)).EndInit();
            this.dateCriteriaPanel.ResumeLayout(false);
            this.dateCriteriaPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeStatusLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numberSequenceComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberSequenceBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nextChequeNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource chequeBindingSource;
        private System.Windows.Forms.BindingSource journalBindingSource;
        private System.Windows.Forms.BindingSource templateBindingSource;
        private DevExpress.XtraBars.PopupMenu gridContextPopupMenu;
        private System.Windows.Forms.BindingSource chequeStatusTypeInfoBindingSource;
        private System.Windows.Forms.BindingSource cashAccountBindingSource;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.BarButtonItem markAsPrintedBarButton;
        private DevExpress.XtraBars.BarButtonItem printSelectedBarButton;
        private DevExpress.XtraBars.BarButtonItem markForReprintBarButton;
        private DevExpress.XtraBars.BarButtonItem reloadChequesBarButton;
        private DevExpress.XtraBars.BarCheckItem tabBarCheckItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup prepareChequeRibbonPageGroup;
        private DevExpress.XtraEditors.PanelControl mainPanelControl;
        private DevExpress.XtraGrid.GridControl chequeGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView chequeGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colChequeNumber1;
        private DevExpress.XtraGrid.Columns.GridColumn colTransactionDate;
        private DevExpress.XtraGrid.Columns.GridColumn colOtherEntityName;
        private DevExpress.XtraGrid.Columns.GridColumn colTransactionDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colSummary;
        private DevExpress.XtraGrid.Columns.GridColumn colLongSummary;
        private DevExpress.XtraGrid.Columns.GridColumn colMemo;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount1;
        private DevExpress.XtraGrid.Columns.GridColumn colChequeStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit chequeStatusLookUpEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colBankBranch;
        private DevExpress.XtraGrid.Columns.GridColumn colDrawer;
        private DevExpress.XtraGrid.Columns.GridColumn colPayee1;
        private DevExpress.XtraGrid.Columns.GridColumn colInstitution;
        private DevExpress.XtraGrid.Columns.GridColumn colChequeType;
        private DevExpress.XtraGrid.Columns.GridColumn colIssueDate1;
        private DevExpress.XtraGrid.Columns.GridColumn colDaysToClear;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton setNextChequeNumberButton;
        private DevExpress.XtraEditors.TextEdit nextChequeNumberTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LookUpEdit templateLookUpEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit employeeLookUpEdit;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.CheckEdit dateCriteriaCheckBox;
        private System.Windows.Forms.Panel dateCriteriaPanel;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.DateEdit maxEntryDatePicker;
        private DevExpress.XtraEditors.DateEdit minEntryDatePicker;
        private DevExpress.XtraEditors.CheckEdit includeIssuedCheckEdit;
        private DevExpress.XtraEditors.TextEdit chequeNumberTextEdit;
        private DevExpress.XtraEditors.CheckEdit chequeNumberCheckEdit;
        private DevExpress.XtraEditors.DropDownButton searchDropDownButton;
        private DevExpress.XtraEditors.SimpleButton removeSimpleButton;
        private DevExpress.XtraEditors.SimpleButton addSimpleButton;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private System.Windows.Forms.BindingSource numberSequenceBindingSource;
        private DevExpress.XtraEditors.ComboBoxEdit numberSequenceComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colRequesterName;
    }
}
