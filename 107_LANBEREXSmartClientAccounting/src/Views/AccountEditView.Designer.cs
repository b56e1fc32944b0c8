namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class AccountEditView
    {
        private System.ComponentModel.IContainer components;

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
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            this.journalAccountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.accountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.accountTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.accountTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.bankPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.xtraTabControl2 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.eftNumberFormatTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.eftNumberBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.eftNumberNextTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.eftNumberLastTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.bankAccountNumber = new DevExpress.XtraEditors.TextEdit();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl30 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl31 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
            this.bankBranchTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.bankBsbCodeTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.bankAccountNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.bankNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.isDefaultCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.warnOverdrawCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
            this.abaUserIdTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.abaFinInstCodeTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.abaUserPreferredSpecTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.bankFeedTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.bankFeedPanel = new DevExpress.XtraEditors.PanelControl();
            this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.enableBankFeedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.banksBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.categoryPopupEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.categoryPopupContainer = new DevExpress.XtraEditors.PopupContainerControl();
            this.categoryTreeList = new DevExpress.XtraTreeList.TreeList();
            this.colCategoryName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.accountCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.textEdit7 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.accountCategoryLookUpEdit1 = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.accountNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.standardPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.isControlCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.taxCodeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.taxCodeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.commitButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.accountLockedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.memoEdit2 = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.interJournalTransferPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.associatedJournalLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.journalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.budgetTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.budgetPanelControl = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalAccountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountTypeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankPanelControl)).BeginInit();
            this.bankPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).BeginInit();
            this.xtraTabControl2.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eftNumberFormatTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eftNumberBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eftNumberNextTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eftNumberLastTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankAccountNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankBranchTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankBsbCodeTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankAccountNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankNameTextEdit.Properties)).BeginInit();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.isDefaultCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warnOverdrawCheckEdit.Properties)).BeginInit();
            this.xtraTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.abaUserIdTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.abaFinInstCodeTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.abaUserPreferredSpecTextEdit.Properties)).BeginInit();
            this.bankFeedTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bankFeedPanel)).BeginInit();
            this.bankFeedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enableBankFeedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.banksBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryPopupEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryPopupContainer)).BeginInit();
            this.categoryPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.categoryTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountCategoryLookUpEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.standardPanelControl)).BeginInit();
            this.standardPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.isControlCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountLockedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.interJournalTransferPanelControl)).BeginInit();
            this.interJournalTransferPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.associatedJournalLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
            this.budgetTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.budgetPanelControl)).BeginInit();
            this.SuspendLayout();
            // 
            // journalAccountBindingSource
            // 
            this.journalAccountBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournalAccount);
            // 
            // accountBindingSource
            // 
            this.accountBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccount);
            // 
            // accountTypeBindingSource
            // 
            this.accountTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.AccountTypeInfo);
            // 
            // accountTypeLookUpEdit
            // 
            this.accountTypeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.journalAccountBindingSource, "AccountType", true));
            this.accountTypeLookUpEdit.Location = new System.Drawing.Point(134, 89);
            this.accountTypeLookUpEdit.Name = "accountTypeLookUpEdit";
            this.accountTypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.accountTypeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default)});
            this.accountTypeLookUpEdit.Properties.DataSource = this.accountTypeBindingSource;
            this.accountTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.accountTypeLookUpEdit.Properties.NullText = "";
            this.accountTypeLookUpEdit.Properties.ShowHeader = false;
            this.accountTypeLookUpEdit.Properties.ValueMember = "Value";
            this.accountTypeLookUpEdit.Size = new System.Drawing.Size(145, 20);
            this.accountTypeLookUpEdit.TabIndex = 4;
            this.accountTypeLookUpEdit.EditValueChanged += new System.EventHandler(this.accountTypeLookUpEdit_EditValueChanged);
            // 
            // bankPanelControl
            // 
            this.bankPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.bankPanelControl.Controls.Add(this.xtraTabControl2);
            this.bankPanelControl.Location = new System.Drawing.Point(15, 197);
            this.bankPanelControl.Name = "bankPanelControl";
            this.bankPanelControl.Size = new System.Drawing.Size(469, 275);
            this.bankPanelControl.TabIndex = 17;
            // 
            // xtraTabControl2
            // 
            this.xtraTabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl2.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl2.Name = "xtraTabControl2";
            this.xtraTabControl2.SelectedTabPage = this.xtraTabPage2;
            this.xtraTabControl2.Size = new System.Drawing.Size(469, 275);
            this.xtraTabControl2.TabIndex = 7;
            this.xtraTabControl2.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage4,
            this.bankFeedTabPage});
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.labelControl10);
            this.xtraTabPage2.Controls.Add(this.eftNumberFormatTextEdit);
            this.xtraTabPage2.Controls.Add(this.eftNumberNextTextEdit);
            this.xtraTabPage2.Controls.Add(this.eftNumberLastTextEdit);
            this.xtraTabPage2.Controls.Add(this.bankAccountNumber);
            this.xtraTabPage2.Controls.Add(this.labelControl12);
            this.xtraTabPage2.Controls.Add(this.labelControl11);
            this.xtraTabPage2.Controls.Add(this.labelControl30);
            this.xtraTabPage2.Controls.Add(this.labelControl31);
            this.xtraTabPage2.Controls.Add(this.labelControl4);
            this.xtraTabPage2.Controls.Add(this.labelControl29);
            this.xtraTabPage2.Controls.Add(this.bankBranchTextEdit);
            this.xtraTabPage2.Controls.Add(this.labelControl3);
            this.xtraTabPage2.Controls.Add(this.bankBsbCodeTextEdit);
            this.xtraTabPage2.Controls.Add(this.bankAccountNameTextEdit);
            this.xtraTabPage2.Controls.Add(this.bankNameTextEdit);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(463, 247);
            this.xtraTabPage2.Text = "Bank Details";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(14, 16);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(57, 13);
            this.labelControl10.TabIndex = 0;
            this.labelControl10.Text = "Bank Name:";
            // 
            // eftNumberFormatTextEdit
            // 
            this.eftNumberFormatTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.eftNumberBindingSource, "Format", true));
            this.eftNumberFormatTextEdit.Location = new System.Drawing.Point(133, 187);
            this.eftNumberFormatTextEdit.Name = "eftNumberFormatTextEdit";
            this.eftNumberFormatTextEdit.Size = new System.Drawing.Size(145, 20);
            this.eftNumberFormatTextEdit.TabIndex = 7;
            // 
            // eftNumberBindingSource
            // 
            this.eftNumberBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedNumberSequence);
            // 
            // eftNumberNextTextEdit
            // 
            this.eftNumberNextTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.eftNumberBindingSource, "NextNumberExample", true));
            this.eftNumberNextTextEdit.Location = new System.Drawing.Point(133, 213);
            this.eftNumberNextTextEdit.Name = "eftNumberNextTextEdit";
            this.eftNumberNextTextEdit.Properties.ReadOnly = true;
            this.eftNumberNextTextEdit.Size = new System.Drawing.Size(145, 20);
            this.eftNumberNextTextEdit.TabIndex = 8;
            // 
            // eftNumberLastTextEdit
            // 
            this.eftNumberLastTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.eftNumberBindingSource, "Value", true));
            this.eftNumberLastTextEdit.Location = new System.Drawing.Point(133, 161);
            this.eftNumberLastTextEdit.Name = "eftNumberLastTextEdit";
            this.eftNumberLastTextEdit.Size = new System.Drawing.Size(145, 20);
            this.eftNumberLastTextEdit.TabIndex = 6;
            // 
            // bankAccountNumber
            // 
            this.bankAccountNumber.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "BankAccountNumber", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.bankAccountNumber.Location = new System.Drawing.Point(133, 117);
            this.bankAccountNumber.Name = "bankAccountNumber";
            this.bankAccountNumber.Size = new System.Drawing.Size(145, 20);
            this.bankAccountNumber.TabIndex = 5;
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(14, 42);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(99, 13);
            this.labelControl12.TabIndex = 0;
            this.labelControl12.Text = "Bank Account Name:";
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(14, 94);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(76, 13);
            this.labelControl11.TabIndex = 0;
            this.labelControl11.Text = "Bank BSB Code:";
            // 
            // labelControl30
            // 
            this.labelControl30.Location = new System.Drawing.Point(14, 190);
            this.labelControl30.Name = "labelControl30";
            this.labelControl30.Size = new System.Drawing.Size(99, 13);
            this.labelControl30.TabIndex = 0;
            this.labelControl30.Text = "EFT Number Format:";
            // 
            // labelControl31
            // 
            this.labelControl31.Location = new System.Drawing.Point(14, 216);
            this.labelControl31.Name = "labelControl31";
            this.labelControl31.Size = new System.Drawing.Size(88, 13);
            this.labelControl31.TabIndex = 0;
            this.labelControl31.Text = "Next EFT Number:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(14, 68);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(63, 13);
            this.labelControl4.TabIndex = 0;
            this.labelControl4.Text = "Bank Branch:";
            // 
            // labelControl29
            // 
            this.labelControl29.Location = new System.Drawing.Point(14, 164);
            this.labelControl29.Name = "labelControl29";
            this.labelControl29.Size = new System.Drawing.Size(85, 13);
            this.labelControl29.TabIndex = 0;
            this.labelControl29.Text = "Last EFT Number:";
            // 
            // bankBranchTextEdit
            // 
            this.bankBranchTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "BankBranch", true));
            this.bankBranchTextEdit.Location = new System.Drawing.Point(133, 65);
            this.bankBranchTextEdit.Name = "bankBranchTextEdit";
            this.bankBranchTextEdit.Size = new System.Drawing.Size(145, 20);
            this.bankBranchTextEdit.TabIndex = 3;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(14, 120);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(109, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Bank Account Number:";
            // 
            // bankBsbCodeTextEdit
            // 
            this.bankBsbCodeTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "BankBSB", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.bankBsbCodeTextEdit.Location = new System.Drawing.Point(133, 91);
            this.bankBsbCodeTextEdit.Name = "bankBsbCodeTextEdit";
            this.bankBsbCodeTextEdit.Size = new System.Drawing.Size(145, 20);
            this.bankBsbCodeTextEdit.TabIndex = 4;
            // 
            // bankAccountNameTextEdit
            // 
            this.bankAccountNameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "BankAccountName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.bankAccountNameTextEdit.Location = new System.Drawing.Point(133, 39);
            this.bankAccountNameTextEdit.Name = "bankAccountNameTextEdit";
            this.bankAccountNameTextEdit.Size = new System.Drawing.Size(248, 20);
            this.bankAccountNameTextEdit.TabIndex = 2;
            // 
            // bankNameTextEdit
            // 
            this.bankNameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "BankName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.bankNameTextEdit.Location = new System.Drawing.Point(133, 13);
            this.bankNameTextEdit.Name = "bankNameTextEdit";
            this.bankNameTextEdit.Size = new System.Drawing.Size(248, 20);
            this.bankNameTextEdit.TabIndex = 1;
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.labelControl19);
            this.xtraTabPage3.Controls.Add(this.isDefaultCheckEdit);
            this.xtraTabPage3.Controls.Add(this.labelControl5);
            this.xtraTabPage3.Controls.Add(this.warnOverdrawCheckEdit);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(463, 247);
            this.xtraTabPage3.Text = "Settings";
            // 
            // labelControl19
            // 
            this.labelControl19.Location = new System.Drawing.Point(49, 19);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(100, 13);
            toolTipTitleItem1.Text = "Account Locked";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Prevent any transactions from being posted to this account.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.labelControl19.SuperTip = superToolTip1;
            this.labelControl19.TabIndex = 0;
            this.labelControl19.Text = "Warn if Overdrawing";
            // 
            // isDefaultCheckEdit
            // 
            this.isDefaultCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "IsDefault", true));
            this.isDefaultCheckEdit.Location = new System.Drawing.Point(16, 42);
            this.isDefaultCheckEdit.Name = "isDefaultCheckEdit";
            this.isDefaultCheckEdit.Properties.Caption = "";
            this.isDefaultCheckEdit.Size = new System.Drawing.Size(27, 19);
            this.isDefaultCheckEdit.TabIndex = 2;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(49, 44);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(104, 13);
            toolTipTitleItem2.Text = "Account Locked";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Prevent any transactions from being posted to this account.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.labelControl5.SuperTip = superToolTip2;
            this.labelControl5.TabIndex = 0;
            this.labelControl5.Text = "Default Cash Account";
            // 
            // warnOverdrawCheckEdit
            // 
            this.warnOverdrawCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "WarnOnOverdraw", true));
            this.warnOverdrawCheckEdit.Location = new System.Drawing.Point(16, 17);
            this.warnOverdrawCheckEdit.Name = "warnOverdrawCheckEdit";
            this.warnOverdrawCheckEdit.Properties.Caption = "";
            this.warnOverdrawCheckEdit.Size = new System.Drawing.Size(27, 19);
            this.warnOverdrawCheckEdit.TabIndex = 1;
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Controls.Add(this.abaUserIdTextEdit);
            this.xtraTabPage4.Controls.Add(this.labelControl21);
            this.xtraTabPage4.Controls.Add(this.labelControl22);
            this.xtraTabPage4.Controls.Add(this.abaFinInstCodeTextEdit);
            this.xtraTabPage4.Controls.Add(this.labelControl23);
            this.xtraTabPage4.Controls.Add(this.abaUserPreferredSpecTextEdit);
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Size = new System.Drawing.Size(463, 247);
            this.xtraTabPage4.Text = "ABA Options";
            // 
            // abaUserIdTextEdit
            // 
            this.abaUserIdTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "ABAUserID", true));
            this.abaUserIdTextEdit.Location = new System.Drawing.Point(161, 73);
            this.abaUserIdTextEdit.Name = "abaUserIdTextEdit";
            this.abaUserIdTextEdit.Properties.MaxLength = 6;
            this.abaUserIdTextEdit.Size = new System.Drawing.Size(145, 20);
            this.abaUserIdTextEdit.TabIndex = 5;
            // 
            // labelControl21
            // 
            this.labelControl21.Location = new System.Drawing.Point(11, 50);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(138, 13);
            this.labelControl21.TabIndex = 2;
            this.labelControl21.Text = "User Preferred Specification:";
            // 
            // labelControl22
            // 
            this.labelControl22.Location = new System.Drawing.Point(11, 24);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(125, 13);
            this.labelControl22.TabIndex = 0;
            this.labelControl22.Text = "Financial Institution Code:";
            // 
            // abaFinInstCodeTextEdit
            // 
            this.abaFinInstCodeTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "ABAFinancialInstitution", true));
            this.abaFinInstCodeTextEdit.Location = new System.Drawing.Point(161, 21);
            this.abaFinInstCodeTextEdit.Name = "abaFinInstCodeTextEdit";
            this.abaFinInstCodeTextEdit.Properties.MaxLength = 3;
            this.abaFinInstCodeTextEdit.Size = new System.Drawing.Size(145, 20);
            this.abaFinInstCodeTextEdit.TabIndex = 1;
            // 
            // labelControl23
            // 
            this.labelControl23.Location = new System.Drawing.Point(11, 76);
            this.labelControl23.Name = "labelControl23";
            this.labelControl23.Size = new System.Drawing.Size(118, 13);
            this.labelControl23.TabIndex = 4;
            this.labelControl23.Text = "User ID Number (APCA):";
            // 
            // abaUserPreferredSpecTextEdit
            // 
            this.abaUserPreferredSpecTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "ABAUserPreferredSpecification", true));
            this.abaUserPreferredSpecTextEdit.Location = new System.Drawing.Point(161, 47);
            this.abaUserPreferredSpecTextEdit.Name = "abaUserPreferredSpecTextEdit";
            this.abaUserPreferredSpecTextEdit.Properties.MaxLength = 26;
            this.abaUserPreferredSpecTextEdit.Size = new System.Drawing.Size(145, 20);
            this.abaUserPreferredSpecTextEdit.TabIndex = 3;
            // 
            // bankFeedTabPage
            // 
            this.bankFeedTabPage.Controls.Add(this.bankFeedPanel);
            this.bankFeedTabPage.Controls.Add(this.enableBankFeedCheckEdit);
            this.bankFeedTabPage.Controls.Add(this.labelControl24);
            this.bankFeedTabPage.Controls.Add(this.simpleButton1);
            this.bankFeedTabPage.Name = "bankFeedTabPage";
            this.bankFeedTabPage.PageVisible = false;
            this.bankFeedTabPage.Size = new System.Drawing.Size(463, 247);
            this.bankFeedTabPage.Text = "Bank Feed";
            // 
            // bankFeedPanel
            // 
            this.bankFeedPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.bankFeedPanel.Controls.Add(this.textEdit4);
            this.bankFeedPanel.Controls.Add(this.textEdit3);
            this.bankFeedPanel.Controls.Add(this.textEdit2);
            this.bankFeedPanel.Controls.Add(this.textEdit1);
            this.bankFeedPanel.Controls.Add(this.simpleButton2);
            this.bankFeedPanel.Controls.Add(this.labelControl28);
            this.bankFeedPanel.Controls.Add(this.labelControl27);
            this.bankFeedPanel.Controls.Add(this.labelControl26);
            this.bankFeedPanel.Controls.Add(this.labelControl25);
            this.bankFeedPanel.Location = new System.Drawing.Point(3, 34);
            this.bankFeedPanel.Name = "bankFeedPanel";
            this.bankFeedPanel.Size = new System.Drawing.Size(457, 168);
            this.bankFeedPanel.TabIndex = 1;
            // 
            // textEdit4
            // 
            this.textEdit4.Location = new System.Drawing.Point(135, 26);
            this.textEdit4.Name = "textEdit4";
            this.textEdit4.Size = new System.Drawing.Size(286, 20);
            this.textEdit4.TabIndex = 3;
            // 
            // textEdit3
            // 
            this.textEdit3.Location = new System.Drawing.Point(135, 0);
            this.textEdit3.Name = "textEdit3";
            this.textEdit3.Size = new System.Drawing.Size(286, 20);
            this.textEdit3.TabIndex = 2;
            // 
            // textEdit2
            // 
            this.textEdit2.Location = new System.Drawing.Point(135, 78);
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.Size = new System.Drawing.Size(286, 20);
            this.textEdit2.TabIndex = 7;
            // 
            // textEdit1
            // 
            this.textEdit1.Location = new System.Drawing.Point(135, 52);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(286, 20);
            this.textEdit1.TabIndex = 5;
            // 
            // simpleButton2
            // 
            this.simpleButton2.Location = new System.Drawing.Point(135, 104);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(75, 23);
            this.simpleButton2.TabIndex = 8;
            this.simpleButton2.Text = "Update Now";
            // 
            // labelControl28
            // 
            this.labelControl28.Location = new System.Drawing.Point(22, 81);
            this.labelControl28.Name = "labelControl28";
            this.labelControl28.Size = new System.Drawing.Size(82, 13);
            this.labelControl28.TabIndex = 6;
            this.labelControl28.Text = "Next Update On:";
            // 
            // labelControl27
            // 
            this.labelControl27.Location = new System.Drawing.Point(22, 55);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(35, 13);
            this.labelControl27.TabIndex = 4;
            this.labelControl27.Text = "Status:";
            // 
            // labelControl26
            // 
            this.labelControl26.Location = new System.Drawing.Point(22, 29);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new System.Drawing.Size(43, 13);
            this.labelControl26.TabIndex = 2;
            this.labelControl26.Text = "Account:";
            // 
            // labelControl25
            // 
            this.labelControl25.Location = new System.Drawing.Point(22, 3);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Size = new System.Drawing.Size(97, 13);
            this.labelControl25.TabIndex = 0;
            this.labelControl25.Text = "Financial Institution:";
            // 
            // enableBankFeedCheckEdit
            // 
            this.enableBankFeedCheckEdit.Location = new System.Drawing.Point(23, 9);
            this.enableBankFeedCheckEdit.Name = "enableBankFeedCheckEdit";
            this.enableBankFeedCheckEdit.Properties.Caption = "Enable Bank Feed";
            this.enableBankFeedCheckEdit.Size = new System.Drawing.Size(257, 19);
            this.enableBankFeedCheckEdit.TabIndex = 0;
            // 
            // labelControl24
            // 
            this.labelControl24.AllowHtmlString = true;
            this.labelControl24.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl24.Location = new System.Drawing.Point(14, 208);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(434, 26);
            this.labelControl24.TabIndex = 2;
            this.labelControl24.Text = "Transaction data is provided by Yodlee. IxmeVex does not store your login details. See <a href=\"http://www.ixmevex.example/\">website</a> for more details";
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(373, 8);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 23);
            this.simpleButton1.TabIndex = 1;
            this.simpleButton1.Text = "Setup...";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // banksBindingSource
            // 
            this.banksBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.DataTypes.BankFeedSiteData);
            // 
            // categoryPopupEdit
            // 
            this.categoryPopupEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "AccountCategoryID", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.categoryPopupEdit.Location = new System.Drawing.Point(134, 37);
            this.categoryPopupEdit.Name = "categoryPopupEdit";
            this.categoryPopupEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.categoryPopupEdit.Properties.PopupControl = this.categoryPopupContainer;
            this.categoryPopupEdit.Size = new System.Drawing.Size(145, 20);
            this.categoryPopupEdit.TabIndex = 2;
            this.categoryPopupEdit.QueryResultValue += new DevExpress.XtraEditors.Controls.QueryResultValueEventHandler(this.categoryPopupEdit_QueryResultValue);
            this.categoryPopupEdit.QueryDisplayText += new DevExpress.XtraEditors.Controls.QueryDisplayTextEventHandler(this.categoryPopupEdit_QueryDisplayText);
            this.categoryPopupEdit.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.categoryPopupEdit_QueryPopUp);
            this.categoryPopupEdit.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.categoryPopupEdit_CloseUp);
            this.categoryPopupEdit.FormatEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.categoryPopupEdit_FormatEditValue);
            this.categoryPopupEdit.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.categoryPopupEdit_CustomDisplayText);
            // 
            // categoryPopupContainer
            // 
            this.categoryPopupContainer.Controls.Add(this.categoryTreeList);
            this.categoryPopupContainer.Location = new System.Drawing.Point(134, 60);
            this.categoryPopupContainer.Name = "categoryPopupContainer";
            this.categoryPopupContainer.Size = new System.Drawing.Size(221, 139);
            this.categoryPopupContainer.TabIndex = 20;
            // 
            // categoryTreeList
            // 
            this.categoryTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colCategoryName});
            this.categoryTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.categoryTreeList.DataSource = this.accountCategoryBindingSource;
            this.categoryTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.categoryTreeList.KeyFieldName = "AccountCategoryID";
            this.categoryTreeList.Location = new System.Drawing.Point(0, 0);
            this.categoryTreeList.Name = "categoryTreeList";
            this.categoryTreeList.OptionsMenu.EnableNodeMenu = false;
            this.categoryTreeList.OptionsBehavior.Editable = false;
            this.categoryTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.categoryTreeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.categoryTreeList.OptionsView.ShowColumns = false;
            this.categoryTreeList.OptionsView.ShowHorzLines = false;
            this.categoryTreeList.OptionsView.ShowIndicator = false;
            this.categoryTreeList.OptionsView.ShowVertLines = false;
            this.categoryTreeList.ParentFieldName = "ParentCategoryID";
            this.categoryTreeList.RootValue = null;
            this.categoryTreeList.Size = new System.Drawing.Size(221, 139);
            this.categoryTreeList.TabIndex = 18;
            this.categoryTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.categoryTreeList_FocusedNodeChanged);
            // 
            // colCategoryName
            // 
            this.colCategoryName.FieldName = "CategoryName";
            this.colCategoryName.Name = "colCategoryName";
            this.colCategoryName.Visible = true;
            this.colCategoryName.VisibleIndex = 0;
            this.colCategoryName.Width = 20;
            // 
            // accountCategoryBindingSource
            // 
            this.accountCategoryBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.AccountCategory);
            // 
            // textEdit7
            // 
            this.textEdit7.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "AccountCode", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit7.Location = new System.Drawing.Point(134, 63);
            this.textEdit7.Name = "textEdit7";
            this.textEdit7.Size = new System.Drawing.Size(145, 20);
            this.textEdit7.TabIndex = 3;
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(19, 66);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(71, 13);
            this.labelControl13.TabIndex = 0;
            this.labelControl13.Text = "Account Code:";
            // 
            // accountCategoryLookUpEdit1
            // 
            this.accountCategoryLookUpEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "AccountCategoryID", true));
            this.accountCategoryLookUpEdit1.Location = new System.Drawing.Point(134, 37);
            this.accountCategoryLookUpEdit1.Name = "accountCategoryLookUpEdit1";
            this.accountCategoryLookUpEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.accountCategoryLookUpEdit1.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.accountCategoryLookUpEdit1.Properties.DisplayMember = "CategoryName";
            this.accountCategoryLookUpEdit1.Properties.NullText = "";
            this.accountCategoryLookUpEdit1.Properties.ShowFooter = false;
            this.accountCategoryLookUpEdit1.Properties.ShowHeader = false;
            this.accountCategoryLookUpEdit1.Properties.ValueMember = "AccountCategoryID";
            this.accountCategoryLookUpEdit1.Size = new System.Drawing.Size(145, 20);
            this.accountCategoryLookUpEdit1.TabIndex = 4;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(19, 92);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(70, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Account Type:";
            // 
            // labelControl14
            // 
            this.labelControl14.Location = new System.Drawing.Point(19, 40);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(91, 13);
            this.labelControl14.TabIndex = 0;
            this.labelControl14.Text = "Account Category:";
            // 
            // accountNameTextEdit
            // 
            this.accountNameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "AccountName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.accountNameTextEdit.Location = new System.Drawing.Point(134, 11);
            this.accountNameTextEdit.Name = "accountNameTextEdit";
            this.accountNameTextEdit.Size = new System.Drawing.Size(190, 20);
            this.accountNameTextEdit.TabIndex = 1;
            // 
            // labelControl17
            // 
            this.labelControl17.Location = new System.Drawing.Point(330, 66);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(65, 13);
            this.labelControl17.TabIndex = 2;
            this.labelControl17.Text = "(e.g. 4-3000)";
            // 
            // labelControl15
            // 
            this.labelControl15.Location = new System.Drawing.Point(330, 14);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(133, 13);
            this.labelControl15.TabIndex = 2;
            this.labelControl15.Text = "(e.g. ANZ Cheque Account)";
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(19, 14);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(73, 13);
            this.labelControl16.TabIndex = 0;
            this.labelControl16.Text = "Account Name:";
            // 
            // standardPanelControl
            // 
            this.standardPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.standardPanelControl.Controls.Add(this.isControlCheckEdit);
            this.standardPanelControl.Controls.Add(this.taxCodeLookUpEdit);
            this.standardPanelControl.Controls.Add(this.labelControl9);
            this.standardPanelControl.Controls.Add(this.labelControl2);
            this.standardPanelControl.Location = new System.Drawing.Point(15, 193);
            this.standardPanelControl.Name = "standardPanelControl";
            this.standardPanelControl.Size = new System.Drawing.Size(380, 111);
            this.standardPanelControl.TabIndex = 22;
            // 
            // isControlCheckEdit
            // 
            this.isControlCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.journalAccountBindingSource, "IsControl", true));
            this.isControlCheckEdit.Location = new System.Drawing.Point(119, 32);
            this.isControlCheckEdit.Name = "isControlCheckEdit";
            this.isControlCheckEdit.Properties.Caption = "";
            this.isControlCheckEdit.Size = new System.Drawing.Size(27, 19);
            this.isControlCheckEdit.TabIndex = 13;
            this.isControlCheckEdit.CheckedChanged += new System.EventHandler(this.isControlCheckEdit_CheckedChanged);
            // 
            // taxCodeLookUpEdit
            // 
            this.taxCodeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "TaxCode", true));
            this.taxCodeLookUpEdit.Location = new System.Drawing.Point(119, 6);
            this.taxCodeLookUpEdit.Name = "taxCodeLookUpEdit";
            this.taxCodeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.taxCodeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.taxCodeLookUpEdit.Properties.DataSource = this.taxCodeBindingSource;
            this.taxCodeLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.taxCodeLookUpEdit.Properties.NullText = "";
            this.taxCodeLookUpEdit.Properties.ShowFooter = false;
            this.taxCodeLookUpEdit.Properties.ShowHeader = false;
            this.taxCodeLookUpEdit.Properties.ValueMember = "TaxCodeDefinitionID";
            this.taxCodeLookUpEdit.Size = new System.Drawing.Size(145, 20);
            this.taxCodeLookUpEdit.TabIndex = 12;
            // 
            // taxCodeBindingSource
            // 
            this.taxCodeBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.TaxCodeDefinition);
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(2, 34);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(81, 13);
            toolTipTitleItem3.Text = "Control Account";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Ensure no general journal transactions can be recorded by the user against this account.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.labelControl9.SuperTip = superToolTip3;
            this.labelControl9.TabIndex = 3;
            this.labelControl9.Text = "Control Account:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(2, 9);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(88, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "Default Tax Code:";
            // 
            // commitButton
            // 
            this.commitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.commitButton.Location = new System.Drawing.Point(349, 526);
            this.commitButton.Name = "commitButton";
            this.commitButton.Size = new System.Drawing.Size(75, 23);
            this.commitButton.TabIndex = 8;
            this.commitButton.Text = "OK";
            this.commitButton.Click += new System.EventHandler(this.commitButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(430, 526);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabControl1.Location = new System.Drawing.Point(3, 3);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(507, 517);
            this.xtraTabControl1.TabIndex = 7;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.budgetTabPage});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.accountLockedCheckEdit);
            this.xtraTabPage1.Controls.Add(this.memoEdit2);
            this.xtraTabPage1.Controls.Add(this.accountTypeLookUpEdit);
            this.xtraTabPage1.Controls.Add(this.labelControl18);
            this.xtraTabPage1.Controls.Add(this.labelControl16);
            this.xtraTabPage1.Controls.Add(this.categoryPopupEdit);
            this.xtraTabPage1.Controls.Add(this.textEdit7);
            this.xtraTabPage1.Controls.Add(this.labelControl15);
            this.xtraTabPage1.Controls.Add(this.labelControl13);
            this.xtraTabPage1.Controls.Add(this.labelControl17);
            this.xtraTabPage1.Controls.Add(this.accountCategoryLookUpEdit1);
            this.xtraTabPage1.Controls.Add(this.accountNameTextEdit);
            this.xtraTabPage1.Controls.Add(this.labelControl7);
            this.xtraTabPage1.Controls.Add(this.labelControl1);
            this.xtraTabPage1.Controls.Add(this.labelControl14);
            this.xtraTabPage1.Controls.Add(this.bankPanelControl);
            this.xtraTabPage1.Controls.Add(this.categoryPopupContainer);
            this.xtraTabPage1.Controls.Add(this.interJournalTransferPanelControl);
            this.xtraTabPage1.Controls.Add(this.standardPanelControl);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(501, 489);
            this.xtraTabPage1.Text = "Account Details";
            // 
            // accountLockedCheckEdit
            // 
            this.accountLockedCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "IsLocked", true));
            this.accountLockedCheckEdit.Location = new System.Drawing.Point(132, 174);
            this.accountLockedCheckEdit.Name = "accountLockedCheckEdit";
            this.accountLockedCheckEdit.Properties.Caption = "";
            this.accountLockedCheckEdit.Size = new System.Drawing.Size(27, 19);
            this.accountLockedCheckEdit.TabIndex = 6;
            // 
            // memoEdit2
            // 
            this.memoEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "Notes", true));
            this.memoEdit2.Location = new System.Drawing.Point(134, 115);
            this.memoEdit2.Name = "memoEdit2";
            this.memoEdit2.Size = new System.Drawing.Size(190, 53);
            this.memoEdit2.TabIndex = 5;
            // 
            // labelControl18
            // 
            this.labelControl18.Location = new System.Drawing.Point(17, 176);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(79, 13);
            toolTipTitleItem4.Text = "Account Locked";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Prevent any transactions from being posted to this account.";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.labelControl18.SuperTip = superToolTip4;
            this.labelControl18.TabIndex = 3;
            this.labelControl18.Text = "Account Locked:";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(19, 118);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(32, 13);
            this.labelControl7.TabIndex = 0;
            this.labelControl7.Text = "Notes:";
            // 
            // interJournalTransferPanelControl
            // 
            this.interJournalTransferPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.interJournalTransferPanelControl.Controls.Add(this.associatedJournalLookUpEdit);
            this.interJournalTransferPanelControl.Controls.Add(this.labelControl20);
            this.interJournalTransferPanelControl.Controls.Add(this.labelControl8);
            this.interJournalTransferPanelControl.Location = new System.Drawing.Point(15, 193);
            this.interJournalTransferPanelControl.Name = "interJournalTransferPanelControl";
            this.interJournalTransferPanelControl.Size = new System.Drawing.Size(380, 100);
            this.interJournalTransferPanelControl.TabIndex = 25;
            this.interJournalTransferPanelControl.Visible = false;
            // 
            // associatedJournalLookUpEdit
            // 
            this.associatedJournalLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.associatedJournalLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.journalAccountBindingSource, "OtherJournalID", true));
            this.associatedJournalLookUpEdit.Location = new System.Drawing.Point(119, 7);
            this.associatedJournalLookUpEdit.Name = "associatedJournalLookUpEdit";
            this.associatedJournalLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.associatedJournalLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "JournalName", 150, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalTypeName", "JournalTypeName", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.associatedJournalLookUpEdit.Properties.DataSource = this.journalBindingSource;
            this.associatedJournalLookUpEdit.Properties.DisplayMember = "JournalName";
            this.associatedJournalLookUpEdit.Properties.NullText = "";
            this.associatedJournalLookUpEdit.Properties.ShowFooter = false;
            this.associatedJournalLookUpEdit.Properties.ShowHeader = false;
            this.associatedJournalLookUpEdit.Properties.ValueMember = "JournalID";
            this.associatedJournalLookUpEdit.Size = new System.Drawing.Size(190, 20);
            this.associatedJournalLookUpEdit.TabIndex = 8;
            // 
            // journalBindingSource
            // 
            this.journalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // labelControl20
            // 
            this.labelControl20.Appearance.Options.UseTextOptions = true;
            this.labelControl20.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl20.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl20.Location = new System.Drawing.Point(119, 33);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(188, 39);
            toolTipTitleItem5.Text = "Control Account";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "Ensure no general journal transactions can be recorded by the user against this account.";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.labelControl20.SuperTip = superToolTip5;
            this.labelControl20.TabIndex = 3;
            this.labelControl20.Text = "When recording inter-journal transfers loans to/from this journal will be recorded against this account.";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(2, 10);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(94, 13);
            toolTipTitleItem6.Text = "Control Account";
            toolTipItem6.LeftIndent = 6;
            toolTipItem6.Text = "Ensure no general journal transactions can be recorded by the user against this account.";
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipItem6);
            this.labelControl8.SuperTip = superToolTip6;
            this.labelControl8.TabIndex = 3;
            this.labelControl8.Text = "Associated Journal:";
            // 
            // budgetTabPage
            // 
            this.budgetTabPage.Controls.Add(this.labelControl6);
            this.budgetTabPage.Controls.Add(this.budgetPanelControl);
            this.budgetTabPage.Name = "budgetTabPage";
            this.budgetTabPage.Padding = new System.Windows.Forms.Padding(10);
            this.budgetTabPage.PageEnabled = false;
            this.budgetTabPage.PageVisible = false;
            this.budgetTabPage.Size = new System.Drawing.Size(501, 489);
            this.budgetTabPage.Text = "Budgets";
            // 
            // labelControl6
            // 
            this.labelControl6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl6.Location = new System.Drawing.Point(13, 369);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(475, 19);
            this.labelControl6.TabIndex = 11;
            this.labelControl6.Text = "Use a negative value to denote a revenue (credit), a positive value to denote an expense (debit)";
            // 
            // budgetPanelControl
            // 
            this.budgetPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.budgetPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.budgetPanelControl.Location = new System.Drawing.Point(13, 13);
            this.budgetPanelControl.Name = "budgetPanelControl";
            this.budgetPanelControl.Size = new System.Drawing.Size(475, 349);
            this.budgetPanelControl.TabIndex = 0;
            // 
            // AccountEditView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.commitButton);
            this.MinimumSize = new System.Drawing.Size(513, 563);
            this.Name = "AccountEditView";
            this.Size = new System.Drawing.Size(513, 563);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalAccountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountTypeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankPanelControl)).EndInit();
            this.bankPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).EndInit();
            this.xtraTabControl2.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eftNumberFormatTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eftNumberBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eftNumberNextTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eftNumberLastTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankAccountNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankBranchTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankBsbCodeTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankAccountNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankNameTextEdit.Properties)).EndInit();
            this.xtraTabPage3.ResumeLayout(false);
            this.xtraTabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.isDefaultCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warnOverdrawCheckEdit.Properties)).EndInit();
            this.xtraTabPage4.ResumeLayout(false);
            this.xtraTabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.abaUserIdTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.abaFinInstCodeTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.abaUserPreferredSpecTextEdit.Properties)).EndInit();
            this.bankFeedTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bankFeedPanel)).EndInit();
            this.bankFeedPanel.ResumeLayout(false);
            this.bankFeedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enableBankFeedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.banksBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryPopupEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryPopupContainer)).EndInit();
            this.categoryPopupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.categoryTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountCategoryLookUpEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.standardPanelControl)).EndInit();
            this.standardPanelControl.ResumeLayout(false);
            this.standardPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.isControlCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountLockedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.interJournalTransferPanelControl)).EndInit();
            this.interJournalTransferPanelControl.ResumeLayout(false);
            this.interJournalTransferPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.associatedJournalLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
            this.budgetTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.budgetPanelControl)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.BindingSource journalAccountBindingSource;
        private System.Windows.Forms.BindingSource accountBindingSource;
        private System.Windows.Forms.BindingSource accountTypeBindingSource;
        private DevExpress.XtraEditors.PopupContainerEdit categoryPopupEdit;
        private DevExpress.XtraEditors.PopupContainerControl categoryPopupContainer;
        private DevExpress.XtraTreeList.TreeList categoryTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCategoryName;
        private DevExpress.XtraEditors.TextEdit textEdit7;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LookUpEdit accountCategoryLookUpEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.TextEdit accountNameTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.PanelControl bankPanelControl;
        private DevExpress.XtraEditors.TextEdit bankAccountNumber;
        private DevExpress.XtraEditors.TextEdit bankBsbCodeTextEdit;
        private DevExpress.XtraEditors.TextEdit bankNameTextEdit;
        private DevExpress.XtraEditors.TextEdit bankAccountNameTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.SimpleButton commitButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LookUpEdit accountTypeLookUpEdit;
        private System.Windows.Forms.BindingSource accountCategoryBindingSource;
        private DevExpress.XtraEditors.PanelControl standardPanelControl;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LookUpEdit taxCodeLookUpEdit;
        private System.Windows.Forms.BindingSource taxCodeBindingSource;
        private DevExpress.XtraEditors.TextEdit bankBranchTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage budgetTabPage;
        private System.Windows.Forms.BindingSource eftNumberBindingSource;
        private DevExpress.XtraEditors.MemoEdit memoEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.CheckEdit isControlCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.CheckEdit accountLockedCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.CheckEdit warnOverdrawCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.CheckEdit isDefaultCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.PanelControl budgetPanelControl;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.PanelControl interJournalTransferPanelControl;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private System.Windows.Forms.BindingSource journalBindingSource;
        private DevExpress.XtraEditors.LookUpEdit associatedJournalLookUpEdit;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        private DevExpress.XtraEditors.TextEdit abaUserIdTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.TextEdit abaFinInstCodeTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.TextEdit abaUserPreferredSpecTextEdit;
        private DevExpress.XtraTab.XtraTabPage bankFeedTabPage;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.CheckEdit enableBankFeedCheckEdit;
        private DevExpress.XtraEditors.PanelControl bankFeedPanel;
        private DevExpress.XtraEditors.TextEdit textEdit2;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private System.Windows.Forms.BindingSource banksBindingSource;
        private DevExpress.XtraEditors.TextEdit textEdit4;
        private DevExpress.XtraEditors.TextEdit textEdit3;
        private DevExpress.XtraEditors.TextEdit eftNumberFormatTextEdit;
        private DevExpress.XtraEditors.TextEdit eftNumberLastTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        private DevExpress.XtraEditors.TextEdit eftNumberNextTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl31;
    }
}
