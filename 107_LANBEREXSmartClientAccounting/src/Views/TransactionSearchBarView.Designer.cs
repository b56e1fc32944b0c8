namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class TransactionSearchBarView
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransactionSearchBarView));
            this.transactionTypeLookUpEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.transactionTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.accountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.accountCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.accountListComboBox = new DevExpress.XtraEditors.LookUpEdit();
            this.transactionIdCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.transactionTypeCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.amountCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.dateCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.transactionIdCriteriaPanel = new DevExpress.XtraEditors.PanelControl();
            this.referenceTextBox = new DevExpress.XtraEditors.TextEdit();
            this.amountCriteriaPanel = new DevExpress.XtraEditors.PanelControl();
            this.maxAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.minAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            this.absoluteCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dateCriteriaPanel = new DevExpress.XtraEditors.PanelControl();
            this.dateBound2Picker = new DevExpress.XtraEditors.DateEdit();
            this.dateBound1Picker = new DevExpress.XtraEditors.DateEdit();
            this.label3 = new DevExpress.XtraEditors.LabelControl();
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.costCentreBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.enteredOnPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.enteredToDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.enteredFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.enteredPeriodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.otherPartyCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.otherPartyTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.showReversalCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.paymentRefTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.paymentRefCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.descriptionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.descriptionTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.costCentreCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.costCentreCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.divisionCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionTypeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountListComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionIdCriteriaCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionTypeCriteriaCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCriteriaCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionIdCriteriaPanel)).BeginInit();
            this.transactionIdCriteriaPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.referenceTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaPanel)).BeginInit();
            this.amountCriteriaPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.absoluteCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCriteriaPanel)).BeginInit();
            this.dateCriteriaPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateBound2Picker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateBound2Picker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateBound1Picker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateBound1Picker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enteredOnPanelControl)).BeginInit();
            this.enteredOnPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.enteredToDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enteredToDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enteredFromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enteredFromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enteredPeriodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.otherPartyCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.otherPartyTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showReversalCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.paymentRefTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentRefCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckedComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.divisionCheckedComboBoxEdit);
            this.advancedPanel.Controls.Add(this.costCentreCheckedComboBoxEdit);
            this.advancedPanel.Controls.Add(this.divisionCheckEdit);
            this.advancedPanel.Controls.Add(this.costCentreCheckEdit);
            this.advancedPanel.Controls.Add(this.descriptionTextEdit);
            this.advancedPanel.Controls.Add(this.otherPartyTextEdit);
            this.advancedPanel.Controls.Add(this.transactionTypeLookUpEdit);
            this.advancedPanel.Controls.Add(this.showReversalCheckEdit);
            this.advancedPanel.Controls.Add(this.accountCheckEdit);
            this.advancedPanel.Controls.Add(this.accountListComboBox);
            this.advancedPanel.Controls.Add(this.otherPartyCheckEdit);
            this.advancedPanel.Controls.Add(this.descriptionCheckEdit);
            this.advancedPanel.Controls.Add(this.paymentRefCheckEdit);
            this.advancedPanel.Controls.Add(this.transactionIdCriteriaCheckBox);
            this.advancedPanel.Controls.Add(this.transactionTypeCriteriaCheckBox);
            this.advancedPanel.Controls.Add(this.amountCriteriaCheckBox);
            this.advancedPanel.Controls.Add(this.enteredPeriodCheckEdit);
            this.advancedPanel.Controls.Add(this.panelControl1);
            this.advancedPanel.Controls.Add(this.dateCriteriaCheckBox);
            this.advancedPanel.Controls.Add(this.transactionIdCriteriaPanel);
            this.advancedPanel.Controls.Add(this.enteredOnPanelControl);
            this.advancedPanel.Controls.Add(this.amountCriteriaPanel);
            this.advancedPanel.Controls.Add(this.dateCriteriaPanel);
            this.advancedPanel.Location = new System.Drawing.Point(3, 3);
            this.advancedPanel.ShowCaption = false;
            this.advancedPanel.Size = new System.Drawing.Size(817, 136);
            this.advancedPanel.TabIndex = 0;
            this.advancedPanel.Text = "Filter";
            // 
            // transactionTypeLookUpEdit
            // 
            this.transactionTypeLookUpEdit.EditValue = "";
            this.transactionTypeLookUpEdit.Location = new System.Drawing.Point(435, 9);
            this.transactionTypeLookUpEdit.Name = "transactionTypeLookUpEdit";
            this.transactionTypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.transactionTypeLookUpEdit.Properties.DataSource = this.transactionTypeBindingSource;
            this.transactionTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.transactionTypeLookUpEdit.Properties.ValueMember = "InternalValue";
            this.transactionTypeLookUpEdit.Size = new System.Drawing.Size(135, 20);
            this.transactionTypeLookUpEdit.TabIndex = 10;
            // 
            // transactionTypeBindingSource
            // 
            this.transactionTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.TransactionTypeInfo);
            // 
            // accountBindingSource
            // 
            this.accountBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Account);
            // 
            // accountCheckEdit
            // 
            this.accountCheckEdit.Location = new System.Drawing.Point(10, 9);
            this.accountCheckEdit.Name = "accountCheckEdit";
            this.accountCheckEdit.Properties.Caption = "Account";
            this.accountCheckEdit.Size = new System.Drawing.Size(75, 19);
            this.accountCheckEdit.TabIndex = 0;
            // 
            // accountListComboBox
            // 
            this.accountListComboBox.Location = new System.Drawing.Point(123, 8);
            this.accountListComboBox.Name = "accountListComboBox";
            this.accountListComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.accountListComboBox.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountCode", "Code", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountName", "Account Name", 100, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.accountListComboBox.Properties.DataSource = this.accountBindingSource;
            this.accountListComboBox.Properties.DisplayMember = "AccountName";
            this.accountListComboBox.Properties.NullText = "";
            this.accountListComboBox.Properties.ValueMember = "AccountID";
            this.accountListComboBox.Size = new System.Drawing.Size(193, 20);
            this.accountListComboBox.TabIndex = 1;
            // 
            // transactionIdCriteriaCheckBox
            // 
            this.transactionIdCriteriaCheckBox.Location = new System.Drawing.Point(589, 9);
            this.transactionIdCriteriaCheckBox.Name = "transactionIdCriteriaCheckBox";
            this.transactionIdCriteriaCheckBox.Properties.Caption = "Transaction Ref:";
            this.transactionIdCriteriaCheckBox.Size = new System.Drawing.Size(105, 19);
            this.transactionIdCriteriaCheckBox.TabIndex = 15;
            // 
            // transactionTypeCriteriaCheckBox
            // 
            this.transactionTypeCriteriaCheckBox.Location = new System.Drawing.Point(327, 9);
            this.transactionTypeCriteriaCheckBox.Name = "transactionTypeCriteriaCheckBox";
            this.transactionTypeCriteriaCheckBox.Properties.Caption = "Transaction Type";
            this.transactionTypeCriteriaCheckBox.Size = new System.Drawing.Size(109, 19);
            this.transactionTypeCriteriaCheckBox.TabIndex = 9;
            // 
            // amountCriteriaCheckBox
            // 
            this.amountCriteriaCheckBox.Location = new System.Drawing.Point(10, 87);
            this.amountCriteriaCheckBox.Name = "amountCriteriaCheckBox";
            this.amountCriteriaCheckBox.Properties.Caption = "Amount Between";
            this.amountCriteriaCheckBox.Size = new System.Drawing.Size(109, 19);
            this.amountCriteriaCheckBox.TabIndex = 6;
            // 
            // dateCriteriaCheckBox
            // 
            this.dateCriteriaCheckBox.EditValue = true;
            this.dateCriteriaCheckBox.Location = new System.Drawing.Point(10, 35);
            this.dateCriteriaCheckBox.Name = "dateCriteriaCheckBox";
            this.dateCriteriaCheckBox.Properties.Caption = "Date Between";
            this.dateCriteriaCheckBox.Size = new System.Drawing.Size(108, 19);
            this.dateCriteriaCheckBox.TabIndex = 2;
            // 
            // transactionIdCriteriaPanel
            // 
            this.transactionIdCriteriaPanel.AutoSize = true;
            this.transactionIdCriteriaPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.transactionIdCriteriaPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.transactionIdCriteriaPanel.Controls.Add(this.referenceTextBox);
            this.transactionIdCriteriaPanel.Location = new System.Drawing.Point(697, 6);
            this.transactionIdCriteriaPanel.Name = "transactionIdCriteriaPanel";
            this.transactionIdCriteriaPanel.Size = new System.Drawing.Size(111, 26);
            this.transactionIdCriteriaPanel.TabIndex = 16;
            // 
            // referenceTextBox
            // 
            this.referenceTextBox.Location = new System.Drawing.Point(3, 3);
            this.referenceTextBox.Name = "referenceTextBox";
            this.referenceTextBox.Size = new System.Drawing.Size(105, 20);
            this.referenceTextBox.TabIndex = 0;
            // 
            // amountCriteriaPanel
            // 
            this.amountCriteriaPanel.AutoSize = true;
            this.amountCriteriaPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.amountCriteriaPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.amountCriteriaPanel.Controls.Add(this.maxAmountTextEdit);
            this.amountCriteriaPanel.Controls.Add(this.minAmountTextEdit);
            this.amountCriteriaPanel.Controls.Add(this.label4);
            this.amountCriteriaPanel.Controls.Add(this.absoluteCheckEdit);
            this.amountCriteriaPanel.Location = new System.Drawing.Point(120, 84);
            this.amountCriteriaPanel.Name = "amountCriteriaPanel";
            this.amountCriteriaPanel.Size = new System.Drawing.Size(277, 25);
            this.amountCriteriaPanel.TabIndex = 7;
            // 
            // maxAmountTextEdit
            // 
            this.maxAmountTextEdit.Location = new System.Drawing.Point(116, 2);
            this.maxAmountTextEdit.Name = "maxAmountTextEdit";
            this.maxAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.maxAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.maxAmountTextEdit.Properties.EditFormat.FormatString = "f";
            this.maxAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.maxAmountTextEdit.Properties.Mask.EditMask = "f";
            this.maxAmountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.maxAmountTextEdit.Size = new System.Drawing.Size(80, 20);
            this.maxAmountTextEdit.TabIndex = 2;
            // 
            // minAmountTextEdit
            // 
            this.minAmountTextEdit.Location = new System.Drawing.Point(3, 2);
            this.minAmountTextEdit.Name = "minAmountTextEdit";
            this.minAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.minAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.minAmountTextEdit.Properties.EditFormat.FormatString = "f";
            this.minAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.minAmountTextEdit.Properties.Mask.EditMask = "f";
            this.minAmountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.minAmountTextEdit.Size = new System.Drawing.Size(80, 20);
            this.minAmountTextEdit.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(89, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(18, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "and";
            // 
            // absoluteCheckEdit
            // 
            this.absoluteCheckEdit.Location = new System.Drawing.Point(207, 3);
            this.absoluteCheckEdit.Name = "absoluteCheckEdit";
            this.absoluteCheckEdit.Properties.Caption = "Absolute";
            this.absoluteCheckEdit.Size = new System.Drawing.Size(67, 19);
            toolTipTitleItem1.Text = "Absolute Value";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = resources.GetString("toolTipItem1.Text");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.absoluteCheckEdit.SuperTip = superToolTip1;
            this.absoluteCheckEdit.TabIndex = 3;
            // 
            // dateCriteriaPanel
            // 
            this.dateCriteriaPanel.AutoSize = true;
            this.dateCriteriaPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dateCriteriaPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.dateCriteriaPanel.Controls.Add(this.dateBound2Picker);
            this.dateCriteriaPanel.Controls.Add(this.dateBound1Picker);
            this.dateCriteriaPanel.Controls.Add(this.label3);
            this.dateCriteriaPanel.Location = new System.Drawing.Point(120, 32);
            this.dateCriteriaPanel.Name = "dateCriteriaPanel";
            this.dateCriteriaPanel.Size = new System.Drawing.Size(199, 26);
            this.dateCriteriaPanel.TabIndex = 3;
            // 
            // dateBound2Picker
            // 
            this.dateBound2Picker.EditValue = null;
            this.dateBound2Picker.Location = new System.Drawing.Point(116, 3);
            this.dateBound2Picker.Name = "dateBound2Picker";
            this.dateBound2Picker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateBound2Picker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateBound2Picker.Size = new System.Drawing.Size(80, 20);
            this.dateBound2Picker.TabIndex = 2;
            // 
            // dateBound1Picker
            // 
            this.dateBound1Picker.EditValue = null;
            this.dateBound1Picker.Location = new System.Drawing.Point(3, 3);
            this.dateBound1Picker.Name = "dateBound1Picker";
            this.dateBound1Picker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateBound1Picker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateBound1Picker.Size = new System.Drawing.Size(80, 20);
            this.dateBound1Picker.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(89, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(18, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "and";
            // 
            // criteriaBindingSource
            // 
            this.criteriaBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Account);
            // 
            // costCentreBindingSource
            // 
            this.costCentreBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UICostCentre);
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(TransactionSearchBarView.Division);
            // 
            // enteredOnPanelControl
            // 
            this.enteredOnPanelControl.AutoSize = true;
            this.enteredOnPanelControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.enteredOnPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.enteredOnPanelControl.Controls.Add(this.enteredToDateEdit);
            this.enteredOnPanelControl.Controls.Add(this.enteredFromDateEdit);
            this.enteredOnPanelControl.Controls.Add(this.labelControl1);
            this.enteredOnPanelControl.Location = new System.Drawing.Point(120, 58);
            this.enteredOnPanelControl.Name = "enteredOnPanelControl";
            this.enteredOnPanelControl.Size = new System.Drawing.Size(199, 26);
            this.enteredOnPanelControl.TabIndex = 5;
            // 
            // enteredToDateEdit
            // 
            this.enteredToDateEdit.EditValue = null;
            this.enteredToDateEdit.Location = new System.Drawing.Point(116, 2);
            this.enteredToDateEdit.Name = "enteredToDateEdit";
            this.enteredToDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.enteredToDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.enteredToDateEdit.Size = new System.Drawing.Size(80, 20);
            this.enteredToDateEdit.TabIndex = 2;
            // 
            // enteredFromDateEdit
            // 
            this.enteredFromDateEdit.EditValue = null;
            this.enteredFromDateEdit.Location = new System.Drawing.Point(3, 3);
            this.enteredFromDateEdit.Name = "enteredFromDateEdit";
            this.enteredFromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.enteredFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.enteredFromDateEdit.Size = new System.Drawing.Size(80, 20);
            this.enteredFromDateEdit.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(89, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(18, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "and";
            // 
            // enteredPeriodCheckEdit
            // 
            this.enteredPeriodCheckEdit.Location = new System.Drawing.Point(10, 61);
            this.enteredPeriodCheckEdit.Name = "enteredPeriodCheckEdit";
            this.enteredPeriodCheckEdit.Properties.Caption = "Entered Between";
            this.enteredPeriodCheckEdit.Size = new System.Drawing.Size(108, 19);
            this.enteredPeriodCheckEdit.TabIndex = 4;
            // 
            // otherPartyCheckEdit
            // 
            this.otherPartyCheckEdit.Location = new System.Drawing.Point(327, 35);
            this.otherPartyCheckEdit.Name = "otherPartyCheckEdit";
            this.otherPartyCheckEdit.Properties.Caption = "Other Party";
            this.otherPartyCheckEdit.Size = new System.Drawing.Size(103, 19);
            this.otherPartyCheckEdit.TabIndex = 11;
            // 
            // otherPartyTextEdit
            // 
            this.otherPartyTextEdit.Location = new System.Drawing.Point(435, 35);
            this.otherPartyTextEdit.Name = "otherPartyTextEdit";
            this.otherPartyTextEdit.Size = new System.Drawing.Size(135, 20);
            this.otherPartyTextEdit.TabIndex = 12;
            // 
            // showReversalCheckEdit
            // 
            this.showReversalCheckEdit.Location = new System.Drawing.Point(433, 86);
            this.showReversalCheckEdit.Name = "showReversalCheckEdit";
            this.showReversalCheckEdit.Properties.Caption = "Show Reversals";
            this.showReversalCheckEdit.Size = new System.Drawing.Size(100, 19);
            this.showReversalCheckEdit.TabIndex = 19;
            // 
            // panelControl1
            // 
            this.panelControl1.AutoSize = true;
            this.panelControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.paymentRefTextEdit);
            this.panelControl1.Location = new System.Drawing.Point(697, 32);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(111, 26);
            this.panelControl1.TabIndex = 18;
            // 
            // paymentRefTextEdit
            // 
            this.paymentRefTextEdit.Location = new System.Drawing.Point(3, 3);
            this.paymentRefTextEdit.Name = "paymentRefTextEdit";
            this.paymentRefTextEdit.Size = new System.Drawing.Size(105, 20);
            this.paymentRefTextEdit.TabIndex = 0;
            // 
            // paymentRefCheckEdit
            // 
            this.paymentRefCheckEdit.Location = new System.Drawing.Point(589, 35);
            this.paymentRefCheckEdit.Name = "paymentRefCheckEdit";
            this.paymentRefCheckEdit.Properties.Caption = "Payment Ref:";
            this.paymentRefCheckEdit.Size = new System.Drawing.Size(91, 19);
            this.paymentRefCheckEdit.TabIndex = 17;
            // 
            // descriptionCheckEdit
            // 
            this.descriptionCheckEdit.Location = new System.Drawing.Point(327, 61);
            this.descriptionCheckEdit.Name = "descriptionCheckEdit";
            this.descriptionCheckEdit.Properties.Caption = "Description:";
            this.descriptionCheckEdit.Size = new System.Drawing.Size(91, 19);
            this.descriptionCheckEdit.TabIndex = 13;
            // 
            // descriptionTextEdit
            // 
            this.descriptionTextEdit.Location = new System.Drawing.Point(435, 61);
            this.descriptionTextEdit.Name = "descriptionTextEdit";
            this.descriptionTextEdit.Size = new System.Drawing.Size(370, 20);
            this.descriptionTextEdit.TabIndex = 14;
            // 
            // costCentreCheckEdit
            // 
            this.costCentreCheckEdit.Location = new System.Drawing.Point(10, 113);
            this.costCentreCheckEdit.Name = "costCentreCheckEdit";
            this.costCentreCheckEdit.Properties.Caption = "Cost Centre";
            this.costCentreCheckEdit.Size = new System.Drawing.Size(108, 19);
            this.costCentreCheckEdit.TabIndex = 8;
            // 
            // divisionCheckEdit
            // 
            this.divisionCheckEdit.Location = new System.Drawing.Point(327, 113);
            this.divisionCheckEdit.Name = "divisionCheckEdit";
            this.divisionCheckEdit.Properties.Caption = "Division";
            this.divisionCheckEdit.Size = new System.Drawing.Size(103, 19);
            this.divisionCheckEdit.TabIndex = 20;
            // 
            // costCentreCheckedComboBoxEdit
            // 
            this.costCentreCheckedComboBoxEdit.EditValue = "";
            this.costCentreCheckedComboBoxEdit.Location = new System.Drawing.Point(123, 112);
            this.costCentreCheckedComboBoxEdit.Name = "costCentreCheckedComboBoxEdit";
            this.costCentreCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.costCentreCheckedComboBoxEdit.Properties.DataSource = this.costCentreBindingSource;
            this.costCentreCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.costCentreCheckedComboBoxEdit.Properties.NullText = "[Unspecified]";
            this.costCentreCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.costCentreCheckedComboBoxEdit.Properties.ValueMember = "CostCenterID";
            this.costCentreCheckedComboBoxEdit.Size = new System.Drawing.Size(193, 20);
            this.costCentreCheckedComboBoxEdit.TabIndex = 8;
            // 
            // divisionCheckedComboBoxEdit
            // 
            this.divisionCheckedComboBoxEdit.EditValue = "";
            this.divisionCheckedComboBoxEdit.Location = new System.Drawing.Point(433, 112);
            this.divisionCheckedComboBoxEdit.Name = "divisionCheckedComboBoxEdit";
            this.divisionCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionCheckedComboBoxEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.divisionCheckedComboBoxEdit.Properties.NullText = "[Unspecified]";
            this.divisionCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.divisionCheckedComboBoxEdit.Properties.ValueMember = "DivisionID";
            this.divisionCheckedComboBoxEdit.Size = new System.Drawing.Size(137, 20);
            this.divisionCheckedComboBoxEdit.TabIndex = 22;
            // 
            // TransactionSearchBarView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.HideKeywordPanel = true;
            this.Name = "TransactionSearchBarView";
            this.Size = new System.Drawing.Size(823, 169);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            this.advancedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionTypeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountListComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionIdCriteriaCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionTypeCriteriaCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCriteriaCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionIdCriteriaPanel)).EndInit();
            this.transactionIdCriteriaPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.referenceTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaPanel)).EndInit();
            this.amountCriteriaPanel.ResumeLayout(false);
            this.amountCriteriaPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.absoluteCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCriteriaPanel)).EndInit();
            this.dateCriteriaPanel.ResumeLayout(false);
            this.dateCriteriaPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateBound2Picker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateBound2Picker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateBound1Picker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateBound1Picker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enteredOnPanelControl)).EndInit();
            this.enteredOnPanelControl.ResumeLayout(false);
            this.enteredOnPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.enteredToDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enteredToDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enteredFromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enteredFromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enteredPeriodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.otherPartyCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.otherPartyTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showReversalCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.paymentRefTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentRefCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckedComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.CheckedComboBoxEdit transactionTypeLookUpEdit;
        private System.Windows.Forms.BindingSource transactionTypeBindingSource;
        private DevExpress.XtraEditors.CheckEdit accountCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit accountListComboBox;
        private System.Windows.Forms.BindingSource accountBindingSource;
        private DevExpress.XtraEditors.CheckEdit transactionIdCriteriaCheckBox;
        private DevExpress.XtraEditors.CheckEdit transactionTypeCriteriaCheckBox;
        private DevExpress.XtraEditors.CheckEdit amountCriteriaCheckBox;
        private DevExpress.XtraEditors.CheckEdit dateCriteriaCheckBox;
        private DevExpress.XtraEditors.PanelControl transactionIdCriteriaPanel;
        private DevExpress.XtraEditors.TextEdit referenceTextBox;
        private DevExpress.XtraEditors.PanelControl amountCriteriaPanel;
        private DevExpress.XtraEditors.TextEdit maxAmountTextEdit;
        private DevExpress.XtraEditors.TextEdit minAmountTextEdit;
        private DevExpress.XtraEditors.LabelControl label4;
        private DevExpress.XtraEditors.PanelControl dateCriteriaPanel;
        private DevExpress.XtraEditors.DateEdit dateBound2Picker;
        private DevExpress.XtraEditors.DateEdit dateBound1Picker;
        private DevExpress.XtraEditors.LabelControl label3;
        private System.Windows.Forms.BindingSource criteriaBindingSource;
        private System.Windows.Forms.BindingSource costCentreBindingSource;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.CheckEdit enteredPeriodCheckEdit;
        private DevExpress.XtraEditors.PanelControl enteredOnPanelControl;
        private DevExpress.XtraEditors.DateEdit enteredToDateEdit;
        private DevExpress.XtraEditors.DateEdit enteredFromDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit absoluteCheckEdit;
        private DevExpress.XtraEditors.TextEdit otherPartyTextEdit;
        private DevExpress.XtraEditors.CheckEdit otherPartyCheckEdit;
        private DevExpress.XtraEditors.CheckEdit showReversalCheckEdit;
        private DevExpress.XtraEditors.CheckEdit paymentRefCheckEdit;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.TextEdit paymentRefTextEdit;
        private DevExpress.XtraEditors.TextEdit descriptionTextEdit;
        private DevExpress.XtraEditors.CheckEdit descriptionCheckEdit;
        private DevExpress.XtraEditors.CheckEdit divisionCheckEdit;
        private DevExpress.XtraEditors.CheckEdit costCentreCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit divisionCheckedComboBoxEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit costCentreCheckedComboBoxEdit;
    }
}
