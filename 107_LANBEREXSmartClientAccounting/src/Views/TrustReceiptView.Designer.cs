namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class TrustReceiptView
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
            this.journalEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.allocationGridControl = new DevExpress.XtraGrid.GridControl();
            this.allocationGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colMatter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmountApplied = new DevExpress.XtraGrid.Columns.GridColumn();
            this.amountAppliedTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colProtectedTrust = new DevExpress.XtraGrid.Columns.GridColumn();
            this.matterButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.invoiceButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.bankAccountLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.cashAccountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.journalComboBox = new DevExpress.XtraEditors.LookUpEdit();
            this.journalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.receiptNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.transactionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.trustReceiptRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.trustReceiptRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.saveBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.saveNewBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.acceptBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.closeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.targetInfoRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.openMatterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).BeginInit();
            this.leftPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationPanelControl)).BeginInit();
            this.allocationPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.entityTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxInclusiveCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountingEventTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoPopupContainerEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reasonPopupContainerEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.originalDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.originalDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalEntryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountAppliedTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankAccountLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receiptNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // leftPanelControl
            // 
            this.leftPanelControl.Appearance.BackColor = System.Drawing.Color.DimGray;
            this.leftPanelControl.Appearance.BackColor2 = System.Drawing.Color.Gainsboro;
            this.leftPanelControl.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.leftPanelControl.Appearance.Options.UseBackColor = true;
            this.leftPanelControl.Controls.Add(this.groupControl4);
            this.leftPanelControl.Location = new System.Drawing.Point(0, 95);
            this.leftPanelControl.Padding = new System.Windows.Forms.Padding(6);
            this.leftPanelControl.Size = new System.Drawing.Size(175, 521);
            // 
            // ribbonControl
            // 
            // 
            // 
            // 
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.saveBarButtonItem,
            this.saveNewBarButtonItem,
            this.closeBarButtonItem,
            this.openMatterBarButtonItem,
            this.acceptBarButtonItem});
            this.ribbonControl.Margin = new System.Windows.Forms.Padding(4);
            this.ribbonControl.MaxItemId = 7;
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.trustReceiptRibbonPage});
            this.ribbonControl.Size = new System.Drawing.Size(874, 95);
            // 
            // allocationBindingSource
            // 
            this.allocationBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.MatterAllocationTarget);
            this.allocationBindingSource.CurrentItemChanged += new System.EventHandler(this.allocationBindingSource_CurrentItemChanged);
            // 
            // allocationPanelControl
            // 
            this.allocationPanelControl.Controls.Add(this.allocationGridControl);
            this.allocationPanelControl.Margin = new System.Windows.Forms.Padding(4);
            this.allocationPanelControl.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
            this.allocationPanelControl.Size = new System.Drawing.Size(699, 182);
            // 
            // entityTextBox
            // 
            this.entityTextBox.Margin = new System.Windows.Forms.Padding(5);
            this.entityTextBox.Size = new System.Drawing.Size(233, 20);
            // 
            // amountTextBox
            // 
            this.amountTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.amountTextBox.Properties.DisplayFormat.FormatString = "c2";
            this.amountTextBox.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.amountTextBox.Properties.EditFormat.FormatString = "n2";
            this.amountTextBox.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.amountTextBox.Properties.Mask.EditMask = "n2";
            this.amountTextBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.amountTextBox.Size = new System.Drawing.Size(142, 20);
            this.amountTextBox.Validated += new System.EventHandler(this.amountTextBox_Validated);
            // 
            // addressMemoEdit
            // 
            this.addressMemoEdit.Margin = new System.Windows.Forms.Padding(5);
            this.addressMemoEdit.Size = new System.Drawing.Size(233, 54);
            // 
            // taxInclusiveCheckEdit
            // 
            this.taxInclusiveCheckEdit.Location = new System.Drawing.Point(600, 251);
            this.taxInclusiveCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.taxInclusiveCheckEdit.Visible = false;
            // 
            // memoPopupContainerEdit
            // 
            this.memoPopupContainerEdit.Margin = new System.Windows.Forms.Padding(5);
            this.memoPopupContainerEdit.Size = new System.Drawing.Size(233, 20);
            // 
            // entryDatePicker
            // 
            this.entryDatePicker.EditValue = null;
            this.entryDatePicker.Margin = new System.Windows.Forms.Padding(4);
            this.entryDatePicker.Size = new System.Drawing.Size(142, 20);
            // 
            // reasonPopupContainerEdit
            // 
            this.reasonPopupContainerEdit.Margin = new System.Windows.Forms.Padding(5);
            this.reasonPopupContainerEdit.Size = new System.Drawing.Size(233, 20);
            this.reasonPopupContainerEdit.Validated += new System.EventHandler(this.ReasonPopupContainerEdit_Validated);
            // 
            // originalDateEdit
            // 
            this.originalDateEdit.EditValue = new System.DateTime(2008, 1, 16, 23, 31, 5, 219);
            // 
            // journalEntryBindingSource
            // 
            this.journalEntryBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournalEntry);
            // 
            // allocationGridControl
            // 
            this.allocationGridControl.DataSource = this.allocationBindingSource;
            this.allocationGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.allocationGridControl.Location = new System.Drawing.Point(6, 0);
            this.allocationGridControl.MainView = this.allocationGridView;
            this.allocationGridControl.Name = "allocationGridControl";
            this.allocationGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.matterButtonEdit,
            this.invoiceButtonEdit,
            this.amountAppliedTextEdit});
            this.allocationGridControl.Size = new System.Drawing.Size(687, 176);
            this.allocationGridControl.TabIndex = 1;
            this.allocationGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.allocationGridView});
            // 
            // allocationGridView
            // 
            this.allocationGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colMatter,
            this.colDescription,
            this.colAmountApplied,
            this.colProtectedTrust});
            this.allocationGridView.GridControl = this.allocationGridControl;
            this.allocationGridView.Name = "allocationGridView";
            this.allocationGridView.NewItemRowText = "Click here to make a new allocation";
            this.allocationGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            this.allocationGridView.OptionsView.ShowGroupPanel = false;
            this.allocationGridView.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.allocationGridView_CustomRowCellEditForEditing);
            this.allocationGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.allocationGridView_KeyDown);
            // 
            // colMatter
            // 
            this.colMatter.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colMatter.AppearanceCell.Options.UseFont = true;
            this.colMatter.Caption = "Matter";
            this.colMatter.FieldName = "Target";
            this.colMatter.Name = "colMatter";
            this.colMatter.Visible = true;
            this.colMatter.VisibleIndex = 0;
            this.colMatter.Width = 102;
            // 
            // colDescription
            // 
            this.colDescription.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colDescription.AppearanceCell.Options.UseFont = true;
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 1;
            this.colDescription.Width = 231;
            // 
            // colAmountApplied
            // 
            this.colAmountApplied.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colAmountApplied.AppearanceCell.Options.UseFont = true;
            this.colAmountApplied.AppearanceHeader.Options.UseTextOptions = true;
            this.colAmountApplied.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmountApplied.Caption = "Apply Amount";
            this.colAmountApplied.ColumnEdit = this.amountAppliedTextEdit;
            this.colAmountApplied.DisplayFormat.FormatString = "c2";
            this.colAmountApplied.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmountApplied.FieldName = "EditAmount";
            this.colAmountApplied.Name = "colAmountApplied";
            this.colAmountApplied.Visible = true;
            this.colAmountApplied.VisibleIndex = 3;
            this.colAmountApplied.Width = 93;
            // 
            // amountAppliedTextEdit
            // 
            this.amountAppliedTextEdit.AutoHeight = false;
            this.amountAppliedTextEdit.Mask.EditMask = "n2";
            this.amountAppliedTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.amountAppliedTextEdit.Name = "amountAppliedTextEdit";
            // 
            // colProtectedTrust
            // 
            this.colProtectedTrust.Caption = "Mark Protected";
            this.colProtectedTrust.FieldName = "ProtectedTrust";
            this.colProtectedTrust.Name = "colProtectedTrust";
            this.colProtectedTrust.OptionsColumn.FixedWidth = true;
            this.colProtectedTrust.ToolTip = "Mark receipt as protected funds. Protected trust funds may not be used in Trust to" +
    " Office transfers.";
            this.colProtectedTrust.Visible = true;
            this.colProtectedTrust.VisibleIndex = 2;
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.AutoHeight = false;
            this.matterButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Name = "matterButtonEdit";
            // 
            // invoiceButtonEdit
            // 
            this.invoiceButtonEdit.AutoHeight = false;
            this.invoiceButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.invoiceButtonEdit.Name = "invoiceButtonEdit";
            // 
            // groupControl4
            // 
            this.groupControl4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl4.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.groupControl4.Appearance.Options.UseBackColor = true;
            this.groupControl4.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl4.AppearanceCaption.Options.UseFont = true;
            this.groupControl4.ContentImage = global::LANBEREX.SmartClient.Accounting.IconResources.TrustReceipt_32;
            this.groupControl4.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.groupControl4.Controls.Add(this.labelControl6);
            this.groupControl4.Controls.Add(this.divisionLookUpEdit);
            this.groupControl4.Controls.Add(this.labelControl3);
            this.groupControl4.Controls.Add(this.labelControl1);
            this.groupControl4.Controls.Add(this.bankAccountLookUpEdit);
            this.groupControl4.Controls.Add(this.journalComboBox);
            this.groupControl4.Controls.Add(this.receiptNumberTextEdit);
            this.groupControl4.Controls.Add(this.labelControl2);
            this.groupControl4.Location = new System.Drawing.Point(9, 9);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(158, 260);
            this.groupControl4.TabIndex = 0;
            this.groupControl4.Text = "Record Trust Receipt";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(9, 65);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(40, 13);
            this.labelControl6.TabIndex = 8;
            this.labelControl6.Text = "Division:";
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(9, 84);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.divisionLookUpEdit.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.divisionLookUpEdit.Properties.Appearance.Options.UseBackColor = true;
            this.divisionLookUpEdit.Properties.Appearance.Options.UseForeColor = true;
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(141, 20);
            this.divisionLookUpEdit.TabIndex = 9;
            this.divisionLookUpEdit.EditValueChanged += new System.EventHandler(this.divisionLookUpEdit_EditValueChanged);
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccountingDivision);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(9, 155);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(43, 13);
            this.labelControl3.TabIndex = 2;
            this.labelControl3.Text = "Account:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(9, 110);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(39, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Journal:";
            // 
            // bankAccountLookUpEdit
            // 
            this.bankAccountLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bankAccountLookUpEdit.Location = new System.Drawing.Point(9, 174);
            this.bankAccountLookUpEdit.Name = "bankAccountLookUpEdit";
            this.bankAccountLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.bankAccountLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountName", "Account Name", 72, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.bankAccountLookUpEdit.Properties.DataSource = this.cashAccountBindingSource;
            this.bankAccountLookUpEdit.Properties.DisplayMember = "AccountName";
            this.bankAccountLookUpEdit.Properties.NullText = "";
            this.bankAccountLookUpEdit.Properties.ShowFooter = false;
            this.bankAccountLookUpEdit.Properties.ShowHeader = false;
            this.bankAccountLookUpEdit.Size = new System.Drawing.Size(142, 20);
            this.bankAccountLookUpEdit.TabIndex = 3;
            // 
            // cashAccountBindingSource
            // 
            this.cashAccountBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccount);
            // 
            // journalComboBox
            // 
            this.journalComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.journalComboBox.Location = new System.Drawing.Point(9, 129);
            this.journalComboBox.Name = "journalComboBox";
            this.journalComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.journalComboBox.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "JournalName", 150, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalTypeName", "JournalTypeName", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.journalComboBox.Properties.DataSource = this.journalBindingSource;
            this.journalComboBox.Properties.DisplayMember = "JournalName";
            this.journalComboBox.Properties.NullText = "";
            this.journalComboBox.Properties.ShowFooter = false;
            this.journalComboBox.Properties.ShowHeader = false;
            this.journalComboBox.Size = new System.Drawing.Size(142, 20);
            this.journalComboBox.TabIndex = 1;
            this.journalComboBox.EditValueChanged += new System.EventHandler(this.journalComboBox_EditValueChanged);
            // 
            // journalBindingSource
            // 
            this.journalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // receiptNumberTextEdit
            // 
            this.receiptNumberTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.receiptNumberTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "ReferenceNumber", true));
            this.receiptNumberTextEdit.Location = new System.Drawing.Point(9, 219);
            this.receiptNumberTextEdit.Name = "receiptNumberTextEdit";
            this.receiptNumberTextEdit.Properties.NullValuePrompt = "<Auto Generate>";
            this.receiptNumberTextEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.receiptNumberTextEdit.Size = new System.Drawing.Size(142, 20);
            this.receiptNumberTextEdit.TabIndex = 5;
            // 
            // transactionBindingSource
            // 
            this.transactionBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedTransaction);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(9, 200);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(80, 13);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "Receipt Number:";
            // 
            // trustReceiptRibbonPage
            // 
            this.trustReceiptRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.trustReceiptRibbonPageGroup,
            this.targetInfoRibbonPageGroup});
            this.trustReceiptRibbonPage.Name = "trustReceiptRibbonPage";
            this.trustReceiptRibbonPage.Text = "Trust Receipt";
            // 
            // trustReceiptRibbonPageGroup
            // 
            this.trustReceiptRibbonPageGroup.ItemLinks.Add(this.saveBarButtonItem);
            this.trustReceiptRibbonPageGroup.ItemLinks.Add(this.saveNewBarButtonItem);
            this.trustReceiptRibbonPageGroup.ItemLinks.Add(this.acceptBarButtonItem);
            this.trustReceiptRibbonPageGroup.ItemLinks.Add(this.closeBarButtonItem);
            this.trustReceiptRibbonPageGroup.Name = "trustReceiptRibbonPageGroup";
            this.trustReceiptRibbonPageGroup.ShowCaptionButton = false;
            this.trustReceiptRibbonPageGroup.Text = "Trust Receipt";
            // 
            // saveBarButtonItem
            // 
            this.saveBarButtonItem.Caption = "Save";
            this.saveBarButtonItem.Id = 2;
            this.saveBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.disk_blue;
            this.saveBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.disk_blue1;
            this.saveBarButtonItem.Name = "saveBarButtonItem";
            this.saveBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.saveBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveBarButtonItem_ItemClick);
            // 
            // saveNewBarButtonItem
            // 
            this.saveNewBarButtonItem.Caption = "Save && New";
            this.saveNewBarButtonItem.Id = 3;
            this.saveNewBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.SaveNew_32;
            this.saveNewBarButtonItem.Name = "saveNewBarButtonItem";
            this.saveNewBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.saveNewBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveNewBarButtonItem_ItemClick);
            // 
            // acceptBarButtonItem
            // 
            this.acceptBarButtonItem.Caption = "Accept";
            this.acceptBarButtonItem.Id = 6;
            this.acceptBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.SaveAccept_32;
            this.acceptBarButtonItem.Name = "acceptBarButtonItem";
            this.acceptBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.acceptBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.acceptBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.acceptBarButtonItem_ItemClick);
            // 
            // closeBarButtonItem
            // 
            this.closeBarButtonItem.Caption = "Close";
            this.closeBarButtonItem.Id = 4;
            this.closeBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Close_32;
            this.closeBarButtonItem.Name = "closeBarButtonItem";
            this.closeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.closeBarButtonItem_ItemClick);
            // 
            // targetInfoRibbonPageGroup
            // 
            this.targetInfoRibbonPageGroup.ItemLinks.Add(this.openMatterBarButtonItem);
            this.targetInfoRibbonPageGroup.Name = "targetInfoRibbonPageGroup";
            this.targetInfoRibbonPageGroup.ShowCaptionButton = false;
            this.targetInfoRibbonPageGroup.Text = "Target Info";
            this.targetInfoRibbonPageGroup.Visible = false;
            // 
            // openMatterBarButtonItem
            // 
            this.openMatterBarButtonItem.Caption = "Open Matter";
            this.openMatterBarButtonItem.Id = 5;
            this.openMatterBarButtonItem.ImageOptions.Image = LANBEREX.SmartClient.Accounting.IconResources.Matter_Edit_16;
            this.openMatterBarButtonItem.ImageOptions.LargeImage = LANBEREX.SmartClient.Accounting.IconResources.Matter_Edit_32;
            this.openMatterBarButtonItem.Name = "openMatterBarButtonItem";
            this.openMatterBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openMatterBarButton_ItemClick);
            // 
            // TrustReceiptView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MinimumSize = new System.Drawing.Size(699, 493);
            this.Name = "TrustReceiptView";
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).EndInit();
            this.leftPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationPanelControl)).EndInit();
            this.allocationPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.entityTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxInclusiveCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountingEventTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoPopupContainerEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reasonPopupContainerEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.originalDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.originalDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalEntryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountAppliedTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            this.groupControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankAccountLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receiptNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource journalEntryBindingSource;
        private DevExpress.XtraGrid.GridControl allocationGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView allocationGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colMatter;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit invoiceButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colAmountApplied;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit amountAppliedTextEdit;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.TextEdit receiptNumberTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraBars.BarButtonItem saveBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem saveNewBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage trustReceiptRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup trustReceiptRibbonPageGroup;
        private System.Windows.Forms.BindingSource transactionBindingSource;
        private DevExpress.XtraBars.BarButtonItem closeBarButtonItem;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LookUpEdit bankAccountLookUpEdit;
        private System.Windows.Forms.BindingSource cashAccountBindingSource;
        private DevExpress.XtraEditors.LookUpEdit journalComboBox;
        private System.Windows.Forms.BindingSource journalBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colProtectedTrust;
        private DevExpress.XtraBars.BarButtonItem openMatterBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup targetInfoRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem acceptBarButtonItem;
    }
}
