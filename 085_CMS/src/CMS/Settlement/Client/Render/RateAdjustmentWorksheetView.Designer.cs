namespace CMS.Settlement.Client.Render
{
    partial class RateAdjustmentWorksheetView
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
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.payableFromComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.chequeTypeComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.conveyancingDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.apportionablesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.settlementItemsTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.adjustmentItemsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.settlementItemsGridControl = new DevExpress.XtraGrid.GridControl();
            this.apportionablesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPayableFor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPayableTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOwingorPaid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPayPeriod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPayPeriodStart = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPayPeriodEnd = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInstalmentsPaid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colArearsInterest = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGSTApplicable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreateCheque = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chequeCreate = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colTypeNew = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colVendorPays = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPurchaserPays = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.adjustmentItemsBottomPanel = new System.Windows.Forms.Panel();
            this.deleteSettlementItemButton = new DevExpress.XtraEditors.SimpleButton();
            this.addApportionableButton = new DevExpress.XtraEditors.SimpleButton();
            this.generateButton = new DevExpress.XtraEditors.SimpleButton();
            this.refreshButton = new DevExpress.XtraEditors.SimpleButton();
            this.settlementChequesTab = new DevExpress.XtraTab.XtraTabPage();
            this.chequesSplitContainer = new System.Windows.Forms.SplitContainer();
            this.settlementChequeGridControl = new DevExpress.XtraGrid.GridControl();
            this.settlementChequeGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPayableFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChequeType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChequePayableTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChequeAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExcludeFromTotal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.excludeCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.chequesBottomPanel = new System.Windows.Forms.Panel();
            this.chequeRefreshButton = new DevExpress.XtraEditors.SimpleButton();
            this.addChequeButton = new DevExpress.XtraEditors.SimpleButton();
            this.deleteChequeButton = new DevExpress.XtraEditors.SimpleButton();
            this.chequeDocGenerateButton = new DevExpress.XtraEditors.SimpleButton();
            this.headerGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.amtDueOnSettlementLabel = new DevExpress.XtraEditors.LabelControl();
            this.amtDueOnStlmentDisplayLabel = new DevExpress.XtraEditors.LabelControl();
            this.ChequeTotalLabel = new DevExpress.XtraEditors.LabelControl();
            this.chequeTotalDisplay = new DevExpress.XtraEditors.LabelControl();
            this.ChequeShortfallLabel = new DevExpress.XtraEditors.LabelControl();
            this.chequeShortfallDisplay = new DevExpress.XtraEditors.LabelControl();
            this.adjustmentDateLabel = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.purchasePriceSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.gstLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.gSTAmountLabel = new DevExpress.XtraEditors.LabelControl();
            this.createGSTChequeButton = new DevExpress.XtraEditors.CheckButton();
            this.gSTChequeLabel = new DevExpress.XtraEditors.LabelControl();
            this.stampDutyChequeLabel = new DevExpress.XtraEditors.LabelControl();
            this.debtorBalanceChequeLabel = new DevExpress.XtraEditors.LabelControl();
            this.differenceChequeLabel = new DevExpress.XtraEditors.LabelControl();
            this.gSTApplies = new System.Windows.Forms.CheckBox();
            this.gSTAppliesLabel = new DevExpress.XtraEditors.LabelControl();
            this.marginRateCheckbox = new System.Windows.Forms.CheckBox();
            this.marginRateLabel = new DevExpress.XtraEditors.LabelControl();
            this.adjustmentDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.createStampDutyChequeButton = new DevExpress.XtraEditors.CheckButton();
            this.createDebtorBalanceChequeButton = new DevExpress.XtraEditors.CheckButton();
            this.createDifferenceChequeButton = new DevExpress.XtraEditors.CheckButton();
            ((System.ComponentModel.ISupportInitialize)(this.payableFromComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeTypeComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.conveyancingDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.apportionablesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.settlementItemsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentItemsSplitContainer)).BeginInit();
            this.adjustmentItemsSplitContainer.Panel1.SuspendLayout();
            this.adjustmentItemsSplitContainer.Panel2.SuspendLayout();
            this.adjustmentItemsSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.settlementItemsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.apportionablesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeCreate)).BeginInit();
            this.adjustmentItemsBottomPanel.SuspendLayout();
            this.settlementChequesTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chequesSplitContainer)).BeginInit();
            this.chequesSplitContainer.Panel1.SuspendLayout();
            this.chequesSplitContainer.Panel2.SuspendLayout();
            this.chequesSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.settlementChequeGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.settlementChequeGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeCheckEdit)).BeginInit();
            this.chequesBottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.headerGroupControl)).BeginInit();
            this.headerGroupControl.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.purchasePriceSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentDateEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // payableFromComboBox
            // 
            this.payableFromComboBox.AutoHeight = false;
            this.payableFromComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.payableFromComboBox.Items.AddRange(new object[] {
            "Client",
            "Mortgage",
            "Trust",
            "Other"});
            this.payableFromComboBox.Name = "payableFromComboBox";
            // 
            // chequeTypeComboBox
            // 
            this.chequeTypeComboBox.AutoHeight = false;
            this.chequeTypeComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.chequeTypeComboBox.Items.AddRange(new object[] {
            "Bank",
            "Trust",
            "Bank/Trust"});
            this.chequeTypeComboBox.Name = "chequeTypeComboBox";
            // 
            // conveyancingDataBindingSource
            // 
            this.conveyancingDataBindingSource.DataSource = typeof(CMS.Settlement.Client.DataTypes.ConveyancingPurchase);
            // 
            // apportionablesBindingSource
            // 
            this.apportionablesBindingSource.DataMember = "AdjustmentItems";
            this.apportionablesBindingSource.DataSource = this.conveyancingDataBindingSource;
            this.apportionablesBindingSource.Filter = "";
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Location = new System.Drawing.Point(5, 148);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.settlementItemsTabPage;
            this.tabControl.Size = new System.Drawing.Size(800, 338);
            this.tabControl.TabIndex = 1;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.settlementItemsTabPage,
            this.settlementChequesTab});
            this.tabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.TabControl_SelectedPageChanged);
            // 
            // settlementItemsTabPage
            // 
            this.settlementItemsTabPage.AutoScroll = true;
            this.settlementItemsTabPage.Controls.Add(this.adjustmentItemsSplitContainer);
            this.settlementItemsTabPage.Name = "settlementItemsTabPage";
            this.settlementItemsTabPage.Size = new System.Drawing.Size(794, 310);
            this.settlementItemsTabPage.Text = "Settlement Items";
            // 
            // adjustmentItemsSplitContainer
            // 
            this.adjustmentItemsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adjustmentItemsSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.adjustmentItemsSplitContainer.IsSplitterFixed = true;
            this.adjustmentItemsSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.adjustmentItemsSplitContainer.Name = "adjustmentItemsSplitContainer";
            this.adjustmentItemsSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // adjustmentItemsSplitContainer.Panel1
            // 
            this.adjustmentItemsSplitContainer.Panel1.Controls.Add(this.settlementItemsGridControl);
            // 
            // adjustmentItemsSplitContainer.Panel2
            // 
            this.adjustmentItemsSplitContainer.Panel2.Controls.Add(this.adjustmentItemsBottomPanel);
            this.adjustmentItemsSplitContainer.Size = new System.Drawing.Size(794, 310);
            this.adjustmentItemsSplitContainer.SplitterDistance = 273;
            this.adjustmentItemsSplitContainer.TabIndex = 18;
            // 
            // settlementItemsGridControl
            // 
            this.settlementItemsGridControl.DataSource = this.apportionablesBindingSource;
            this.settlementItemsGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settlementItemsGridControl.Location = new System.Drawing.Point(0, 0);
            this.settlementItemsGridControl.MainView = this.apportionablesGridView;
            this.settlementItemsGridControl.Name = "settlementItemsGridControl";
            this.settlementItemsGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.chequeCreate});
            this.settlementItemsGridControl.Size = new System.Drawing.Size(794, 273);
            this.settlementItemsGridControl.TabIndex = 0;
            this.settlementItemsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.apportionablesGridView});
            // 
            // apportionablesGridView
            // 
            this.apportionablesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colType,
            this.colPayableFor,
            this.colPayableTo,
            this.colOwingorPaid,
            this.colPayPeriod,
            this.colPayPeriodStart,
            this.colPayPeriodEnd,
            this.colInstalmentsPaid,
            this.colArearsInterest,
            this.colGSTApplicable,
            this.colCreateCheque,
            this.colTypeNew,
            this.colAmount,
            this.colVendorPays,
            this.colPurchaserPays,
            this.colDescription1});
            this.apportionablesGridView.CustomizationFormBounds = new System.Drawing.Rectangle(482, 389, 216, 183);
            this.apportionablesGridView.GridControl = this.settlementItemsGridControl;
            this.apportionablesGridView.Name = "apportionablesGridView";
            this.apportionablesGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.apportionablesGridView.OptionsMenu.EnableFooterMenu = false;
            this.apportionablesGridView.OptionsView.ShowFooter = true;
            this.apportionablesGridView.OptionsView.ShowGroupPanel = false;
            this.apportionablesGridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ApportionablesGridView_KeyUp);
            this.apportionablesGridView.DoubleClick += new System.EventHandler(this.NonApportionablesGridView_DoubleClick);
            // 
            // colType
            // 
            this.colType.FieldName = "Type";
            this.colType.Name = "colType";
            this.colType.OptionsColumn.AllowEdit = false;
            this.colType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colType.OptionsColumn.ReadOnly = true;
            // 
            // colPayableFor
            // 
            this.colPayableFor.FieldName = "PayableFor";
            this.colPayableFor.Name = "colPayableFor";
            this.colPayableFor.OptionsColumn.AllowEdit = false;
            this.colPayableFor.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colPayableFor.OptionsColumn.ReadOnly = true;
            this.colPayableFor.Visible = true;
            this.colPayableFor.VisibleIndex = 2;
            this.colPayableFor.Width = 25;
            // 
            // colPayableTo
            // 
            this.colPayableTo.Caption = "Payable To";
            this.colPayableTo.FieldName = "PayableTo";
            this.colPayableTo.Name = "colPayableTo";
            this.colPayableTo.OptionsColumn.AllowEdit = false;
            this.colPayableTo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colPayableTo.OptionsColumn.ReadOnly = true;
            this.colPayableTo.Width = 195;
            // 
            // colOwingorPaid
            // 
            this.colOwingorPaid.Caption = "Owing/Paid";
            this.colOwingorPaid.FieldName = "OwingorPaid";
            this.colOwingorPaid.Name = "colOwingorPaid";
            this.colOwingorPaid.OptionsColumn.AllowEdit = false;
            this.colOwingorPaid.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colOwingorPaid.OptionsColumn.FixedWidth = true;
            this.colOwingorPaid.OptionsColumn.ReadOnly = true;
            this.colOwingorPaid.Visible = true;
            this.colOwingorPaid.VisibleIndex = 3;
            // 
            // colPayPeriod
            // 
            this.colPayPeriod.Caption = "Pay Period";
            this.colPayPeriod.FieldName = "PayPeriod";
            this.colPayPeriod.Name = "colPayPeriod";
            this.colPayPeriod.OptionsColumn.AllowEdit = false;
            this.colPayPeriod.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colPayPeriod.OptionsColumn.FixedWidth = true;
            this.colPayPeriod.OptionsColumn.ReadOnly = true;
            this.colPayPeriod.Visible = true;
            this.colPayPeriod.VisibleIndex = 4;
            // 
            // colPayPeriodStart
            // 
            this.colPayPeriodStart.Caption = "Paid From";
            this.colPayPeriodStart.DisplayFormat.FormatString = "d";
            this.colPayPeriodStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colPayPeriodStart.FieldName = "PayPeriodStart";
            this.colPayPeriodStart.Name = "colPayPeriodStart";
            this.colPayPeriodStart.OptionsColumn.AllowEdit = false;
            this.colPayPeriodStart.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colPayPeriodStart.OptionsColumn.ReadOnly = true;
            // 
            // colPayPeriodEnd
            // 
            this.colPayPeriodEnd.Caption = "Paid Until";
            this.colPayPeriodEnd.DisplayFormat.FormatString = "d";
            this.colPayPeriodEnd.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colPayPeriodEnd.FieldName = "PayPeriodEnd";
            this.colPayPeriodEnd.Name = "colPayPeriodEnd";
            this.colPayPeriodEnd.OptionsColumn.AllowEdit = false;
            this.colPayPeriodEnd.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colPayPeriodEnd.OptionsColumn.FixedWidth = true;
            this.colPayPeriodEnd.OptionsColumn.ReadOnly = true;
            this.colPayPeriodEnd.Visible = true;
            this.colPayPeriodEnd.VisibleIndex = 5;
            // 
            // colInstalmentsPaid
            // 
            this.colInstalmentsPaid.DisplayFormat.FormatString = "c2";
            this.colInstalmentsPaid.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInstalmentsPaid.FieldName = "InstalmentsPaid";
            this.colInstalmentsPaid.Name = "colInstalmentsPaid";
            this.colInstalmentsPaid.OptionsColumn.AllowEdit = false;
            this.colInstalmentsPaid.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colInstalmentsPaid.OptionsColumn.ReadOnly = true;
            // 
            // colArearsInterest
            // 
            this.colArearsInterest.DisplayFormat.FormatString = "c2";
            this.colArearsInterest.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colArearsInterest.FieldName = "ArearsInterest";
            this.colArearsInterest.Name = "colArearsInterest";
            this.colArearsInterest.OptionsColumn.AllowEdit = false;
            this.colArearsInterest.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colArearsInterest.OptionsColumn.ReadOnly = true;
            // 
            // colGSTApplicable
            // 
            this.colGSTApplicable.FieldName = "GSTApplicable";
            this.colGSTApplicable.Name = "colGSTApplicable";
            this.colGSTApplicable.OptionsColumn.AllowEdit = false;
            this.colGSTApplicable.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colGSTApplicable.OptionsColumn.ReadOnly = true;
            // 
            // colCreateCheque
            // 
            this.colCreateCheque.AppearanceHeader.Options.UseTextOptions = true;
            this.colCreateCheque.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCreateCheque.Caption = "Cheque";
            this.colCreateCheque.ColumnEdit = this.chequeCreate;
            this.colCreateCheque.FieldName = "CreateCheque";
            this.colCreateCheque.Name = "colCreateCheque";
            this.colCreateCheque.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colCreateCheque.OptionsColumn.FixedWidth = true;
            this.colCreateCheque.Visible = true;
            this.colCreateCheque.VisibleIndex = 9;
            this.colCreateCheque.Width = 51;
            // 
            // chequeCreate
            // 
            this.chequeCreate.AutoHeight = false;
            this.chequeCreate.Name = "chequeCreate";
            // 
            // colTypeNew
            // 
            this.colTypeNew.FieldName = "Type";
            this.colTypeNew.Name = "colTypeNew";
            this.colTypeNew.OptionsColumn.AllowEdit = false;
            this.colTypeNew.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colTypeNew.OptionsColumn.ReadOnly = true;
            this.colTypeNew.Visible = true;
            this.colTypeNew.VisibleIndex = 0;
            this.colTypeNew.Width = 25;
            // 
            // colAmount
            // 
            this.colAmount.Caption = "Amount";
            this.colAmount.DisplayFormat.FormatString = "c2";
            this.colAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmount.FieldName = "Amount";
            this.colAmount.Name = "colAmount";
            this.colAmount.OptionsColumn.AllowEdit = false;
            this.colAmount.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colAmount.OptionsColumn.FixedWidth = true;
            this.colAmount.OptionsColumn.ReadOnly = true;
            this.colAmount.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Amount", "{0:c2}")});
            this.colAmount.Visible = true;
            this.colAmount.VisibleIndex = 8;
            // 
            // colVendorPays
            // 
            this.colVendorPays.DisplayFormat.FormatString = "c2";
            this.colVendorPays.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colVendorPays.FieldName = "VendorPaysAmount";
            this.colVendorPays.Name = "colVendorPays";
            this.colVendorPays.OptionsColumn.AllowEdit = false;
            this.colVendorPays.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colVendorPays.OptionsColumn.ReadOnly = true;
            this.colVendorPays.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "VendorPaysAmount", "{0:c2}")});
            this.colVendorPays.Visible = true;
            this.colVendorPays.VisibleIndex = 6;
            this.colVendorPays.Width = 25;
            // 
            // colPurchaserPays
            // 
            this.colPurchaserPays.DisplayFormat.FormatString = "c2";
            this.colPurchaserPays.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colPurchaserPays.FieldName = "PurchaserPaysAmount";
            this.colPurchaserPays.Name = "colPurchaserPays";
            this.colPurchaserPays.OptionsColumn.AllowEdit = false;
            this.colPurchaserPays.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colPurchaserPays.OptionsColumn.ReadOnly = true;
            this.colPurchaserPays.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "PurchaserPaysAmount", "{0:c2}")});
            this.colPurchaserPays.Visible = true;
            this.colPurchaserPays.VisibleIndex = 7;
            this.colPurchaserPays.Width = 28;
            // 
            // colDescription1
            // 
            this.colDescription1.FieldName = "Description";
            this.colDescription1.Name = "colDescription1";
            this.colDescription1.OptionsColumn.AllowEdit = false;
            this.colDescription1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colDescription1.Visible = true;
            this.colDescription1.VisibleIndex = 1;
            this.colDescription1.Width = 124;
            // 
            // adjustmentItemsBottomPanel
            // 
            this.adjustmentItemsBottomPanel.Controls.Add(this.deleteSettlementItemButton);
            this.adjustmentItemsBottomPanel.Controls.Add(this.addApportionableButton);
            this.adjustmentItemsBottomPanel.Controls.Add(this.generateButton);
            this.adjustmentItemsBottomPanel.Controls.Add(this.refreshButton);
            this.adjustmentItemsBottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adjustmentItemsBottomPanel.Location = new System.Drawing.Point(0, 0);
            this.adjustmentItemsBottomPanel.Name = "adjustmentItemsBottomPanel";
            this.adjustmentItemsBottomPanel.Size = new System.Drawing.Size(794, 33);
            this.adjustmentItemsBottomPanel.TabIndex = 18;
            // 
            // deleteSettlementItemButton
            // 
            this.deleteSettlementItemButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deleteSettlementItemButton.Location = new System.Drawing.Point(84, 4);
            this.deleteSettlementItemButton.Name = "deleteSettlementItemButton";
            this.deleteSettlementItemButton.Size = new System.Drawing.Size(75, 23);
            this.deleteSettlementItemButton.TabIndex = 2;
            this.deleteSettlementItemButton.Text = "Delete";
            this.deleteSettlementItemButton.Click += new System.EventHandler(this.DeleteSettlementItemButton_Click);
            // 
            // addApportionableButton
            // 
            this.addApportionableButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addApportionableButton.Location = new System.Drawing.Point(3, 4);
            this.addApportionableButton.Name = "addApportionableButton";
            this.addApportionableButton.Size = new System.Drawing.Size(75, 23);
            this.addApportionableButton.TabIndex = 1;
            this.addApportionableButton.Text = "Add";
            this.addApportionableButton.Click += new System.EventHandler(this.AddSettlementItemButton_Click);
            // 
            // generateButton
            // 
            this.generateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.generateButton.Location = new System.Drawing.Point(165, 4);
            this.generateButton.Name = "generateButton";
            this.generateButton.Size = new System.Drawing.Size(75, 23);
            this.generateButton.TabIndex = 16;
            this.generateButton.Text = "Generate";
            this.generateButton.Click += new System.EventHandler(this.GenerateButton_Click);
            // 
            // refreshButton
            // 
            this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.refreshButton.Location = new System.Drawing.Point(716, 4);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(75, 23);
            this.refreshButton.TabIndex = 17;
            this.refreshButton.Text = "Refresh";
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // settlementChequesTab
            // 
            this.settlementChequesTab.Controls.Add(this.chequesSplitContainer);
            this.settlementChequesTab.Name = "settlementChequesTab";
            this.settlementChequesTab.Size = new System.Drawing.Size(794, 310);
            this.settlementChequesTab.Text = "Settlement Transfers";
            // 
            // chequesSplitContainer
            // 
            this.chequesSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chequesSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.chequesSplitContainer.IsSplitterFixed = true;
            this.chequesSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.chequesSplitContainer.Name = "chequesSplitContainer";
            this.chequesSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // chequesSplitContainer.Panel1
            // 
            this.chequesSplitContainer.Panel1.Controls.Add(this.settlementChequeGridControl);
            // 
            // chequesSplitContainer.Panel2
            // 
            this.chequesSplitContainer.Panel2.Controls.Add(this.chequesBottomPanel);
            this.chequesSplitContainer.Size = new System.Drawing.Size(794, 310);
            this.chequesSplitContainer.SplitterDistance = 273;
            this.chequesSplitContainer.TabIndex = 1;
            // 
            // settlementChequeGridControl
            // 
            this.settlementChequeGridControl.DataMember = "SettlementCheques";
            this.settlementChequeGridControl.DataSource = this.conveyancingDataBindingSource;
            this.settlementChequeGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settlementChequeGridControl.Location = new System.Drawing.Point(0, 0);
            this.settlementChequeGridControl.MainView = this.settlementChequeGridView;
            this.settlementChequeGridControl.Name = "settlementChequeGridControl";
            this.settlementChequeGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.excludeCheckEdit});
            this.settlementChequeGridControl.Size = new System.Drawing.Size(794, 273);
            this.settlementChequeGridControl.TabIndex = 0;
            this.settlementChequeGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.settlementChequeGridView});
            // 
            // settlementChequeGridView
            // 
            this.settlementChequeGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPayableFrom,
            this.colChequeType,
            this.colChequePayableTo,
            this.colDescription,
            this.colChequeAmount,
            this.colExcludeFromTotal});
            this.settlementChequeGridView.GridControl = this.settlementChequeGridControl;
            this.settlementChequeGridView.Name = "settlementChequeGridView";
            this.settlementChequeGridView.OptionsMenu.EnableFooterMenu = false;
            this.settlementChequeGridView.OptionsView.ShowFooter = true;
            this.settlementChequeGridView.OptionsView.ShowGroupPanel = false;
            this.settlementChequeGridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SettlementChequeGridView_KeyUp);
            this.settlementChequeGridView.DoubleClick += new System.EventHandler(this.SettlementChequeGridView_DoubleClick);
            // 
            // colPayableFrom
            // 
            this.colPayableFrom.Caption = "From";
            this.colPayableFrom.ColumnEdit = this.payableFromComboBox;
            this.colPayableFrom.FieldName = "PayableFrom";
            this.colPayableFrom.Name = "colPayableFrom";
            this.colPayableFrom.OptionsColumn.AllowEdit = false;
            this.colPayableFrom.OptionsColumn.FixedWidth = true;
            this.colPayableFrom.OptionsColumn.ReadOnly = true;
            this.colPayableFrom.Visible = true;
            this.colPayableFrom.VisibleIndex = 0;
            // 
            // colChequeType
            // 
            this.colChequeType.Caption = "Type";
            this.colChequeType.ColumnEdit = this.chequeTypeComboBox;
            this.colChequeType.FieldName = "ChequeType";
            this.colChequeType.Name = "colChequeType";
            this.colChequeType.OptionsColumn.AllowEdit = false;
            this.colChequeType.OptionsColumn.FixedWidth = true;
            this.colChequeType.OptionsColumn.ReadOnly = true;
            this.colChequeType.Visible = true;
            this.colChequeType.VisibleIndex = 3;
            // 
            // colChequePayableTo
            // 
            this.colChequePayableTo.Caption = "To";
            this.colChequePayableTo.FieldName = "PayableTo";
            this.colChequePayableTo.Name = "colChequePayableTo";
            this.colChequePayableTo.OptionsColumn.AllowEdit = false;
            this.colChequePayableTo.OptionsColumn.FixedWidth = true;
            this.colChequePayableTo.OptionsColumn.ReadOnly = true;
            this.colChequePayableTo.Visible = true;
            this.colChequePayableTo.VisibleIndex = 1;
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.AllowEdit = false;
            this.colDescription.OptionsColumn.ReadOnly = true;
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 2;
            this.colDescription.Width = 199;
            // 
            // colChequeAmount
            // 
            this.colChequeAmount.Caption = "Amount";
            this.colChequeAmount.DisplayFormat.FormatString = "c2";
            this.colChequeAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colChequeAmount.FieldName = "Amount";
            this.colChequeAmount.Name = "colChequeAmount";
            this.colChequeAmount.OptionsColumn.AllowEdit = false;
            this.colChequeAmount.OptionsColumn.ReadOnly = true;
            this.colChequeAmount.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Amount", "{0:c2}")});
            this.colChequeAmount.Visible = true;
            this.colChequeAmount.VisibleIndex = 4;
            this.colChequeAmount.Width = 103;
            // 
            // colExcludeFromTotal
            // 
            this.colExcludeFromTotal.Caption = "Exclude";
            this.colExcludeFromTotal.ColumnEdit = this.excludeCheckEdit;
            this.colExcludeFromTotal.FieldName = "ExcludeFromTotal";
            this.colExcludeFromTotal.Name = "colExcludeFromTotal";
            this.colExcludeFromTotal.OptionsColumn.FixedWidth = true;
            this.colExcludeFromTotal.Visible = true;
            this.colExcludeFromTotal.VisibleIndex = 5;
            this.colExcludeFromTotal.Width = 51;
            // 
            // excludeCheckEdit
            // 
            this.excludeCheckEdit.AutoHeight = false;
            this.excludeCheckEdit.Name = "excludeCheckEdit";
            // 
            // chequesBottomPanel
            // 
            this.chequesBottomPanel.Controls.Add(this.chequeRefreshButton);
            this.chequesBottomPanel.Controls.Add(this.addChequeButton);
            this.chequesBottomPanel.Controls.Add(this.deleteChequeButton);
            this.chequesBottomPanel.Controls.Add(this.chequeDocGenerateButton);
            this.chequesBottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chequesBottomPanel.Location = new System.Drawing.Point(0, 0);
            this.chequesBottomPanel.Name = "chequesBottomPanel";
            this.chequesBottomPanel.Size = new System.Drawing.Size(794, 33);
            this.chequesBottomPanel.TabIndex = 18;
            // 
            // chequeRefreshButton
            // 
            this.chequeRefreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chequeRefreshButton.Location = new System.Drawing.Point(716, 4);
            this.chequeRefreshButton.Name = "chequeRefreshButton";
            this.chequeRefreshButton.Size = new System.Drawing.Size(75, 23);
            this.chequeRefreshButton.TabIndex = 18;
            this.chequeRefreshButton.Text = "Refresh";
            this.chequeRefreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // addChequeButton
            // 
            this.addChequeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addChequeButton.Location = new System.Drawing.Point(3, 4);
            this.addChequeButton.Name = "addChequeButton";
            this.addChequeButton.Size = new System.Drawing.Size(75, 23);
            this.addChequeButton.TabIndex = 5;
            this.addChequeButton.Text = "Add";
            this.addChequeButton.Click += new System.EventHandler(this.AddChequeButton_Click);
            // 
            // deleteChequeButton
            // 
            this.deleteChequeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deleteChequeButton.Location = new System.Drawing.Point(84, 4);
            this.deleteChequeButton.Name = "deleteChequeButton";
            this.deleteChequeButton.Size = new System.Drawing.Size(75, 23);
            this.deleteChequeButton.TabIndex = 6;
            this.deleteChequeButton.Text = "Delete";
            this.deleteChequeButton.Click += new System.EventHandler(this.DeleteChequeButton_Click);
            // 
            // chequeDocGenerateButton
            // 
            this.chequeDocGenerateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chequeDocGenerateButton.Location = new System.Drawing.Point(165, 4);
            this.chequeDocGenerateButton.Name = "chequeDocGenerateButton";
            this.chequeDocGenerateButton.Size = new System.Drawing.Size(75, 23);
            this.chequeDocGenerateButton.TabIndex = 17;
            this.chequeDocGenerateButton.Text = "Generate";
            this.chequeDocGenerateButton.Click += new System.EventHandler(this.GenerateButton_Click);
            // 
            // headerGroupControl
            // 
            this.headerGroupControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.headerGroupControl.AppearanceCaption.Options.UseFont = true;
            this.headerGroupControl.Controls.Add(this.tableLayoutPanel1);
            this.headerGroupControl.Location = new System.Drawing.Point(5, 5);
            this.headerGroupControl.Name = "headerGroupControl";
            this.headerGroupControl.Size = new System.Drawing.Size(800, 137);
            this.headerGroupControl.TabIndex = 2;
            this.headerGroupControl.Text = "Settlement Adjustment Worksheet";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 8;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 144F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 111F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 115F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 97F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.amtDueOnSettlementLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.amtDueOnStlmentDisplayLabel, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.ChequeTotalLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.chequeTotalDisplay, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.ChequeShortfallLabel, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.chequeShortfallDisplay, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.adjustmentDateLabel, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelControl3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.purchasePriceSpinEdit, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.gstLabelControl, 7, 2);
            this.tableLayoutPanel1.Controls.Add(this.gSTAmountLabel, 6, 2);
            this.tableLayoutPanel1.Controls.Add(this.createGSTChequeButton, 7, 3);
            this.tableLayoutPanel1.Controls.Add(this.gSTChequeLabel, 6, 3);
            this.tableLayoutPanel1.Controls.Add(this.stampDutyChequeLabel, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.debtorBalanceChequeLabel, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.differenceChequeLabel, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.gSTApplies, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.gSTAppliesLabel, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.marginRateCheckbox, 7, 1);
            this.tableLayoutPanel1.Controls.Add(this.marginRateLabel, 6, 1);
            this.tableLayoutPanel1.Controls.Add(this.adjustmentDateEdit, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.createStampDutyChequeButton, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.createDebtorBalanceChequeButton, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.createDifferenceChequeButton, 4, 3);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 23);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(790, 111);
            this.tableLayoutPanel1.TabIndex = 15;
            // 
            // amtDueOnSettlementLabel
            // 
            this.amtDueOnSettlementLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.amtDueOnSettlementLabel.Location = new System.Drawing.Point(3, 34);
            this.amtDueOnSettlementLabel.Name = "amtDueOnSettlementLabel";
            this.amtDueOnSettlementLabel.Size = new System.Drawing.Size(133, 13);
            this.amtDueOnSettlementLabel.TabIndex = 0;
            this.amtDueOnSettlementLabel.Text = "Amount Due on Settlement:";
            // 
            // amtDueOnStlmentDisplayLabel
            // 
            this.amtDueOnStlmentDisplayLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.amtDueOnStlmentDisplayLabel.Appearance.Options.UseTextOptions = true;
            this.amtDueOnStlmentDisplayLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.amtDueOnStlmentDisplayLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.conveyancingDataBindingSource, "AmountDueonSettlement", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "C2"));
            this.amtDueOnStlmentDisplayLabel.Location = new System.Drawing.Point(257, 34);
            this.amtDueOnStlmentDisplayLabel.Name = "amtDueOnStlmentDisplayLabel";
            this.amtDueOnStlmentDisplayLabel.Size = new System.Drawing.Size(4, 13);
            this.amtDueOnStlmentDisplayLabel.TabIndex = 1;
            this.amtDueOnStlmentDisplayLabel.Text = "-";
            // 
            // ChequeTotalLabel
            // 
            this.ChequeTotalLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ChequeTotalLabel.Location = new System.Drawing.Point(3, 61);
            this.ChequeTotalLabel.Name = "ChequeTotalLabel";
            this.ChequeTotalLabel.Size = new System.Drawing.Size(68, 13);
            this.ChequeTotalLabel.TabIndex = 11;
            this.ChequeTotalLabel.Text = "Cheque Total:";
            // 
            // chequeTotalDisplay
            // 
            this.chequeTotalDisplay.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.chequeTotalDisplay.Appearance.Options.UseTextOptions = true;
            this.chequeTotalDisplay.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chequeTotalDisplay.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.conveyancingDataBindingSource, "SettlementChequeTotal", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "C2"));
            this.chequeTotalDisplay.Location = new System.Drawing.Point(257, 61);
            this.chequeTotalDisplay.Name = "chequeTotalDisplay";
            this.chequeTotalDisplay.Size = new System.Drawing.Size(4, 13);
            this.chequeTotalDisplay.TabIndex = 12;
            this.chequeTotalDisplay.Text = "-";
            // 
            // ChequeShortfallLabel
            // 
            this.ChequeShortfallLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ChequeShortfallLabel.Location = new System.Drawing.Point(3, 89);
            this.ChequeShortfallLabel.Name = "ChequeShortfallLabel";
            this.ChequeShortfallLabel.Size = new System.Drawing.Size(54, 13);
            this.ChequeShortfallLabel.TabIndex = 13;
            this.ChequeShortfallLabel.Text = "Difference:";
            // 
            // chequeShortfallDisplay
            // 
            this.chequeShortfallDisplay.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.chequeShortfallDisplay.Appearance.Options.UseTextOptions = true;
            this.chequeShortfallDisplay.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chequeShortfallDisplay.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.conveyancingDataBindingSource, "ChequeShortfall", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "C2"));
            this.chequeShortfallDisplay.Location = new System.Drawing.Point(257, 89);
            this.chequeShortfallDisplay.Name = "chequeShortfallDisplay";
            this.chequeShortfallDisplay.Size = new System.Drawing.Size(4, 13);
            this.chequeShortfallDisplay.TabIndex = 14;
            this.chequeShortfallDisplay.Text = "-";
            this.chequeShortfallDisplay.Paint += new System.Windows.Forms.PaintEventHandler(this.chequeShortfallDisplay_Paint);
            // 
            // adjustmentDateLabel
            // 
            this.adjustmentDateLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adjustmentDateLabel.Location = new System.Drawing.Point(300, 3);
            this.adjustmentDateLabel.Name = "adjustmentDateLabel";
            this.adjustmentDateLabel.Size = new System.Drawing.Size(144, 21);
            this.adjustmentDateLabel.TabIndex = 0;
            this.adjustmentDateLabel.Text = "Adjustment Date:";
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl3.Location = new System.Drawing.Point(3, 7);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(74, 13);
            this.labelControl3.TabIndex = 33;
            this.labelControl3.Text = "Purchase Price:";
            // 
            // purchasePriceSpinEdit
            // 
            this.purchasePriceSpinEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.purchasePriceSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.conveyancingDataBindingSource, "PriceexGST", true));
            this.purchasePriceSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.purchasePriceSpinEdit.Location = new System.Drawing.Point(147, 3);
            this.purchasePriceSpinEdit.Name = "purchasePriceSpinEdit";
            this.purchasePriceSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, false, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.purchasePriceSpinEdit.Properties.DisplayFormat.FormatString = "c2";
            this.purchasePriceSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.purchasePriceSpinEdit.Properties.EditFormat.FormatString = "c2";
            this.purchasePriceSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.purchasePriceSpinEdit.Size = new System.Drawing.Size(114, 20);
            toolTipTitleItem1.Text = "Amount";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "The purchase price excluding GST";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.purchasePriceSpinEdit.SuperTip = superToolTip1;
            this.purchasePriceSpinEdit.TabIndex = 34;
            this.purchasePriceSpinEdit.Enter += new System.EventHandler(this.PurchasePriceSpinEdit_Enter);
            this.purchasePriceSpinEdit.Validated += new System.EventHandler(this.purchasePriceSpinEdit_Validated);
            // 
            // gstLabelControl
            // 
            this.gstLabelControl.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.gstLabelControl.Appearance.Options.UseTextOptions = true;
            this.gstLabelControl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gstLabelControl.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.conveyancingDataBindingSource, "GSTonPrice", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "C2"));
            this.gstLabelControl.Location = new System.Drawing.Point(784, 61);
            this.gstLabelControl.Name = "gstLabelControl";
            this.gstLabelControl.Size = new System.Drawing.Size(4, 13);
            this.gstLabelControl.TabIndex = 29;
            this.gstLabelControl.Text = "-";
            this.gstLabelControl.Visible = false;
            // 
            // gSTAmountLabel
            // 
            this.gSTAmountLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gSTAmountLabel.Location = new System.Drawing.Point(582, 57);
            this.gSTAmountLabel.Name = "gSTAmountLabel";
            this.gSTAmountLabel.Size = new System.Drawing.Size(109, 21);
            this.gSTAmountLabel.TabIndex = 28;
            this.gSTAmountLabel.Text = "GST Amount:";
            this.gSTAmountLabel.Visible = false;
            // 
            // createGSTChequeButton
            // 
            this.createGSTChequeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.createGSTChequeButton.AppearancePressed.BorderColor = System.Drawing.Color.Transparent;
            this.createGSTChequeButton.AppearancePressed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.createGSTChequeButton.AppearancePressed.Options.UseBorderColor = true;
            this.createGSTChequeButton.AppearancePressed.Options.UseForeColor = true;
            this.createGSTChequeButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.createGSTChequeButton.ImageOptions.Image = global::CMS.Settlement.Client.Properties.Resources.percent;
            this.createGSTChequeButton.Location = new System.Drawing.Point(763, 84);
            this.createGSTChequeButton.Name = "createGSTChequeButton";
            this.createGSTChequeButton.Size = new System.Drawing.Size(25, 21);
            this.createGSTChequeButton.TabIndex = 38;
            this.createGSTChequeButton.ToolTip = "Create GST Cheque";
            this.createGSTChequeButton.Visible = false;
            this.createGSTChequeButton.CheckedChanged += new System.EventHandler(this.createGSTChequeButton_CheckedChanged);
            // 
            // gSTChequeLabel
            // 
            this.gSTChequeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gSTChequeLabel.Location = new System.Drawing.Point(582, 84);
            this.gSTChequeLabel.Name = "gSTChequeLabel";
            this.gSTChequeLabel.Size = new System.Drawing.Size(109, 24);
            this.gSTChequeLabel.TabIndex = 39;
            this.gSTChequeLabel.Text = "GST Cheque:";
            this.gSTChequeLabel.Visible = false;
            // 
            // stampDutyChequeLabel
            // 
            this.stampDutyChequeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stampDutyChequeLabel.Location = new System.Drawing.Point(300, 30);
            this.stampDutyChequeLabel.Name = "stampDutyChequeLabel";
            this.stampDutyChequeLabel.Size = new System.Drawing.Size(144, 21);
            this.stampDutyChequeLabel.TabIndex = 40;
            this.stampDutyChequeLabel.Text = "Stamp Duty Cheque:";
            // 
            // debtorBalanceChequeLabel
            // 
            this.debtorBalanceChequeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.debtorBalanceChequeLabel.Location = new System.Drawing.Point(300, 57);
            this.debtorBalanceChequeLabel.Name = "debtorBalanceChequeLabel";
            this.debtorBalanceChequeLabel.Size = new System.Drawing.Size(144, 21);
            this.debtorBalanceChequeLabel.TabIndex = 41;
            this.debtorBalanceChequeLabel.Text = "Debtor Balance Cheque:";
            // 
            // differenceChequeLabel
            // 
            this.differenceChequeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.differenceChequeLabel.Location = new System.Drawing.Point(300, 84);
            this.differenceChequeLabel.Name = "differenceChequeLabel";
            this.differenceChequeLabel.Size = new System.Drawing.Size(144, 24);
            this.differenceChequeLabel.TabIndex = 42;
            this.differenceChequeLabel.Text = "Difference Cheque:";
            // 
            // gSTApplies
            // 
            this.gSTApplies.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.gSTApplies.AutoSize = true;
            this.gSTApplies.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.gSTApplies.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.conveyancingDataBindingSource, "GSTApplies", true));
            this.gSTApplies.Location = new System.Drawing.Point(773, 6);
            this.gSTApplies.Name = "gSTApplies";
            this.gSTApplies.Size = new System.Drawing.Size(15, 14);
            this.gSTApplies.TabIndex = 32;
            this.gSTApplies.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.gSTApplies.UseVisualStyleBackColor = true;
            this.gSTApplies.Visible = false;
            this.gSTApplies.CheckedChanged += new System.EventHandler(this.gSTApplies_CheckedChanged);
            // 
            // gSTAppliesLabel
            // 
            this.gSTAppliesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gSTAppliesLabel.Location = new System.Drawing.Point(582, 3);
            this.gSTAppliesLabel.Name = "gSTAppliesLabel";
            this.gSTAppliesLabel.Size = new System.Drawing.Size(109, 21);
            this.gSTAppliesLabel.TabIndex = 43;
            this.gSTAppliesLabel.Text = "GST Applicable:";
            this.gSTAppliesLabel.Visible = false;
            // 
            // marginRateCheckbox
            // 
            this.marginRateCheckbox.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.marginRateCheckbox.AutoSize = true;
            this.marginRateCheckbox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.marginRateCheckbox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.conveyancingDataBindingSource, "MarginPercentage", true));
            this.marginRateCheckbox.Location = new System.Drawing.Point(773, 33);
            this.marginRateCheckbox.Name = "marginRateCheckbox";
            this.marginRateCheckbox.Size = new System.Drawing.Size(15, 14);
            this.marginRateCheckbox.TabIndex = 31;
            this.marginRateCheckbox.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.marginRateCheckbox.UseVisualStyleBackColor = true;
            this.marginRateCheckbox.Visible = false;
            this.marginRateCheckbox.CheckedChanged += new System.EventHandler(this.marginRateCheckbox_CheckedChanged);
            // 
            // marginRateLabel
            // 
            this.marginRateLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.marginRateLabel.Location = new System.Drawing.Point(582, 30);
            this.marginRateLabel.Name = "marginRateLabel";
            this.marginRateLabel.Size = new System.Drawing.Size(109, 21);
            this.marginRateLabel.TabIndex = 44;
            this.marginRateLabel.Text = "Use 7% Margin Rate:";
            this.marginRateLabel.Visible = false;
            // 
            // adjustmentDateEdit
            // 
            this.adjustmentDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.conveyancingDataBindingSource, "AdjustmentDate", true));
            this.adjustmentDateEdit.EditValue = null;
            this.adjustmentDateEdit.Location = new System.Drawing.Point(450, 3);
            this.adjustmentDateEdit.Name = "adjustmentDateEdit";
            this.adjustmentDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.adjustmentDateEdit.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.False;
            this.adjustmentDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.adjustmentDateEdit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.adjustmentDateEdit.Size = new System.Drawing.Size(105, 20);
            this.adjustmentDateEdit.TabIndex = 10;
            this.adjustmentDateEdit.Validated += new System.EventHandler(this.AdjustmentDateEdit_Validated);
            // 
            // createStampDutyChequeButton
            // 
            this.createStampDutyChequeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.createStampDutyChequeButton.AppearancePressed.BorderColor = System.Drawing.Color.Transparent;
            this.createStampDutyChequeButton.AppearancePressed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.createStampDutyChequeButton.AppearancePressed.Options.UseBorderColor = true;
            this.createStampDutyChequeButton.AppearancePressed.Options.UseForeColor = true;
            this.createStampDutyChequeButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.createStampDutyChequeButton.ImageOptions.Image = global::CMS.Settlement.Client.Properties.Resources.rubberstamp;
            this.createStampDutyChequeButton.Location = new System.Drawing.Point(530, 30);
            this.createStampDutyChequeButton.Name = "createStampDutyChequeButton";
            this.createStampDutyChequeButton.Size = new System.Drawing.Size(25, 21);
            this.createStampDutyChequeButton.TabIndex = 35;
            this.createStampDutyChequeButton.ToolTip = "Create Stamp Duty Cheque";
            this.createStampDutyChequeButton.CheckedChanged += new System.EventHandler(this.createStampDutyChequeButton_CheckedChanged);
            // 
            // createDebtorBalanceChequeButton
            // 
            this.createDebtorBalanceChequeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.createDebtorBalanceChequeButton.AppearancePressed.BorderColor = System.Drawing.Color.Transparent;
            this.createDebtorBalanceChequeButton.AppearancePressed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.createDebtorBalanceChequeButton.AppearancePressed.Options.UseBorderColor = true;
            this.createDebtorBalanceChequeButton.AppearancePressed.Options.UseForeColor = true;
            this.createDebtorBalanceChequeButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.createDebtorBalanceChequeButton.ImageOptions.Image = global::CMS.Settlement.Client.Properties.Resources.money_envelope;
            this.createDebtorBalanceChequeButton.Location = new System.Drawing.Point(530, 57);
            this.createDebtorBalanceChequeButton.Name = "createDebtorBalanceChequeButton";
            this.createDebtorBalanceChequeButton.Size = new System.Drawing.Size(25, 21);
            this.createDebtorBalanceChequeButton.TabIndex = 36;
            this.createDebtorBalanceChequeButton.ToolTip = "Create Debtor Balance Cheque";
            this.createDebtorBalanceChequeButton.CheckedChanged += new System.EventHandler(this.createDebtorBalanceChequeButton_CheckChanged);
            // 
            // createDifferenceChequeButton
            // 
            this.createDifferenceChequeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.createDifferenceChequeButton.AppearancePressed.BorderColor = System.Drawing.Color.Transparent;
            this.createDifferenceChequeButton.AppearancePressed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.createDifferenceChequeButton.AppearancePressed.Options.UseBorderColor = true;
            this.createDifferenceChequeButton.AppearancePressed.Options.UseForeColor = true;
            this.createDifferenceChequeButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.createDifferenceChequeButton.ImageOptions.Image = global::CMS.Settlement.Client.Properties.Resources.row_preferences;
            this.createDifferenceChequeButton.Location = new System.Drawing.Point(530, 84);
            this.createDifferenceChequeButton.Name = "createDifferenceChequeButton";
            this.createDifferenceChequeButton.Size = new System.Drawing.Size(25, 21);
            this.createDifferenceChequeButton.TabIndex = 37;
            this.createDifferenceChequeButton.ToolTip = "Create Difference Cheque";
            this.createDifferenceChequeButton.CheckedChanged += new System.EventHandler(this.createDifferenceChequeButton_CheckedChanged);
            // 
            // RateAdjustmentWorksheetView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.headerGroupControl);
            this.Controls.Add(this.tabControl);
            this.Name = "RateAdjustmentWorksheetView";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(810, 494);
            ((System.ComponentModel.ISupportInitialize)(this.payableFromComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeTypeComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.conveyancingDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.apportionablesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.settlementItemsTabPage.ResumeLayout(false);
            this.adjustmentItemsSplitContainer.Panel1.ResumeLayout(false);
            this.adjustmentItemsSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentItemsSplitContainer)).EndInit();
            this.adjustmentItemsSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.settlementItemsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.apportionablesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeCreate)).EndInit();
            this.adjustmentItemsBottomPanel.ResumeLayout(false);
            this.settlementChequesTab.ResumeLayout(false);
            this.chequesSplitContainer.Panel1.ResumeLayout(false);
            this.chequesSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chequesSplitContainer)).EndInit();
            this.chequesSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.settlementChequeGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.settlementChequeGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeCheckEdit)).EndInit();
            this.chequesBottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.headerGroupControl)).EndInit();
            this.headerGroupControl.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.purchasePriceSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentDateEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.BindingSource conveyancingDataBindingSource;
        private System.Windows.Forms.BindingSource apportionablesBindingSource;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage settlementItemsTabPage;
        private DevExpress.XtraGrid.GridControl settlementItemsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView apportionablesGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colType;
        private DevExpress.XtraGrid.Columns.GridColumn colPayableTo;
        private DevExpress.XtraGrid.Columns.GridColumn colPayableFor;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colOwingorPaid;
        private DevExpress.XtraGrid.Columns.GridColumn colPayPeriod;
        private DevExpress.XtraGrid.Columns.GridColumn colPayPeriodStart;
        private DevExpress.XtraGrid.Columns.GridColumn colPayPeriodEnd;
        private DevExpress.XtraGrid.Columns.GridColumn colInstalmentsPaid;
        private DevExpress.XtraGrid.Columns.GridColumn colArearsInterest;
        private DevExpress.XtraGrid.Columns.GridColumn colGSTApplicable;
        private DevExpress.XtraGrid.Columns.GridColumn colCreateCheque;
        private DevExpress.XtraEditors.GroupControl headerGroupControl;
        private DevExpress.XtraEditors.SimpleButton deleteSettlementItemButton;
        private DevExpress.XtraEditors.SimpleButton addApportionableButton;
        private DevExpress.XtraEditors.LabelControl amtDueOnStlmentDisplayLabel;
        private DevExpress.XtraEditors.LabelControl amtDueOnSettlementLabel;
        private DevExpress.XtraEditors.LabelControl adjustmentDateLabel;
        private DevExpress.XtraTab.XtraTabPage settlementChequesTab;
        private DevExpress.XtraGrid.GridControl settlementChequeGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView settlementChequeGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colPayableFrom;
        private DevExpress.XtraGrid.Columns.GridColumn colChequeType;
        private DevExpress.XtraGrid.Columns.GridColumn colChequePayableTo;
        private DevExpress.XtraGrid.Columns.GridColumn colChequeAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraEditors.SimpleButton deleteChequeButton;
        private DevExpress.XtraEditors.SimpleButton addChequeButton;
        private DevExpress.XtraEditors.DateEdit adjustmentDateEdit;
        private DevExpress.XtraEditors.LabelControl chequeShortfallDisplay;
        private DevExpress.XtraEditors.LabelControl ChequeShortfallLabel;
        private DevExpress.XtraEditors.LabelControl chequeTotalDisplay;
        private DevExpress.XtraEditors.LabelControl ChequeTotalLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.SimpleButton generateButton;
        private DevExpress.XtraGrid.Columns.GridColumn colTypeNew;
        private DevExpress.XtraGrid.Columns.GridColumn colVendorPays;
        private DevExpress.XtraGrid.Columns.GridColumn colPurchaserPays;
        private DevExpress.XtraEditors.SimpleButton chequeDocGenerateButton;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription1;
        private DevExpress.XtraGrid.Columns.GridColumn colExcludeFromTotal;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox payableFromComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox chequeTypeComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chequeCreate;
        private DevExpress.XtraEditors.SimpleButton refreshButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit excludeCheckEdit;
        private System.Windows.Forms.Panel adjustmentItemsBottomPanel;
        private System.Windows.Forms.Panel chequesBottomPanel;
        private System.Windows.Forms.SplitContainer adjustmentItemsSplitContainer;
        private System.Windows.Forms.SplitContainer chequesSplitContainer;
        private DevExpress.XtraEditors.SimpleButton chequeRefreshButton;
        private System.Windows.Forms.CheckBox marginRateCheckbox;
        private System.Windows.Forms.CheckBox gSTApplies;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        internal DevExpress.XtraEditors.SpinEdit purchasePriceSpinEdit;
        private DevExpress.XtraEditors.CheckButton createStampDutyChequeButton;
        private DevExpress.XtraEditors.CheckButton createDebtorBalanceChequeButton;
        private DevExpress.XtraEditors.CheckButton createDifferenceChequeButton;
        private DevExpress.XtraEditors.CheckButton createGSTChequeButton;
        internal DevExpress.XtraEditors.LabelControl gSTAmountLabel;
        internal DevExpress.XtraEditors.LabelControl gstLabelControl;
        internal DevExpress.XtraEditors.LabelControl gSTChequeLabel;
        internal DevExpress.XtraEditors.LabelControl stampDutyChequeLabel;
        internal DevExpress.XtraEditors.LabelControl debtorBalanceChequeLabel;
        internal DevExpress.XtraEditors.LabelControl differenceChequeLabel;
        internal DevExpress.XtraEditors.LabelControl gSTAppliesLabel;
        internal DevExpress.XtraEditors.LabelControl marginRateLabel;
    }
}
