namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class PrintTrustLedgerFilterView
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.lastPrintedBeforeDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.lastPrintedBeforeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.includeLedgerWithBalanceCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.lastPrintedOnDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.lastPrintedOnCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.statusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusesCheckedComboBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.periodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.periodEndDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.periodStartDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.onlyShowAccountInPeriodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.clientNameContainingTextBox = new DevExpress.XtraEditors.TextEdit();
            this.clientNameContainingCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.matterButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.matterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.actingButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.responsibleButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsibleCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.hasBalanceAndUnreportedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterCreatedBeforeDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.matterCreatedBeforeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.templatesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastPrintedBeforeDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastPrintedBeforeDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastPrintedBeforeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeLedgerWithBalanceCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastPrintedOnDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastPrintedOnDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastPrintedOnCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusesCheckedComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.onlyShowAccountInPeriodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameContainingTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameContainingCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hasBalanceAndUnreportedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCreatedBeforeDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCreatedBeforeDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCreatedBeforeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templatesBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.matterCreatedBeforeDateEdit);
            this.advancedPanel.Controls.Add(this.matterCreatedBeforeCheckEdit);
            this.advancedPanel.Controls.Add(this.actingButtonEdit);
            this.advancedPanel.Controls.Add(this.responsibleButtonEdit);
            this.advancedPanel.Controls.Add(this.actingCheckEdit);
            this.advancedPanel.Controls.Add(this.responsibleCheckEdit);
            this.advancedPanel.Controls.Add(this.matterButtonEdit);
            this.advancedPanel.Controls.Add(this.matterCheckEdit);
            this.advancedPanel.Controls.Add(this.clientNameContainingTextBox);
            this.advancedPanel.Controls.Add(this.clientNameContainingCheckBox);
            this.advancedPanel.Controls.Add(this.labelControl3);
            this.advancedPanel.Controls.Add(this.onlyShowAccountInPeriodCheckEdit);
            this.advancedPanel.Controls.Add(this.labelControl2);
            this.advancedPanel.Controls.Add(this.periodEndDateEdit);
            this.advancedPanel.Controls.Add(this.periodStartDateEdit);
            this.advancedPanel.Controls.Add(this.labelControl1);
            this.advancedPanel.Controls.Add(this.divisionLookUpEdit);
            this.advancedPanel.Controls.Add(this.statusesCheckedComboBox);
            this.advancedPanel.Controls.Add(this.lastPrintedOnCheckEdit);
            this.advancedPanel.Controls.Add(this.lastPrintedBeforeCheckEdit);
            this.advancedPanel.Controls.Add(this.hasBalanceAndUnreportedCheckEdit);
            this.advancedPanel.Controls.Add(this.includeLedgerWithBalanceCheckEdit);
            this.advancedPanel.Controls.Add(this.periodCheckEdit);
            this.advancedPanel.Controls.Add(this.lastPrintedOnDateEdit);
            this.advancedPanel.Controls.Add(this.lastPrintedBeforeDateEdit);
            this.advancedPanel.Location = new System.Drawing.Point(3, 3);
            this.advancedPanel.Size = new System.Drawing.Size(1069, 170);
            this.advancedPanel.TabIndex = 0;
            this.advancedPanel.Text = "Filter";
            // 
            // lastPrintedBeforeDateEdit
            // 
            this.lastPrintedBeforeDateEdit.EditValue = null;
            this.lastPrintedBeforeDateEdit.Location = new System.Drawing.Point(191, 86);
            this.lastPrintedBeforeDateEdit.Name = "lastPrintedBeforeDateEdit";
            this.lastPrintedBeforeDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lastPrintedBeforeDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.lastPrintedBeforeDateEdit.Size = new System.Drawing.Size(100, 20);
            this.lastPrintedBeforeDateEdit.TabIndex = 14;
            // 
            // lastPrintedBeforeCheckEdit
            // 
            this.lastPrintedBeforeCheckEdit.EditValue = true;
            this.lastPrintedBeforeCheckEdit.Location = new System.Drawing.Point(12, 86);
            this.lastPrintedBeforeCheckEdit.Name = "lastPrintedBeforeCheckEdit";
            this.lastPrintedBeforeCheckEdit.Properties.Caption = "Last statement issued before:";
            this.lastPrintedBeforeCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.lastPrintedBeforeCheckEdit.Properties.RadioGroupIndex = 1;
            this.lastPrintedBeforeCheckEdit.Size = new System.Drawing.Size(179, 19);
            this.lastPrintedBeforeCheckEdit.TabIndex = 13;
            // 
            // includeLedgerWithBalanceCheckEdit
            // 
            this.includeLedgerWithBalanceCheckEdit.EditValue = true;
            this.includeLedgerWithBalanceCheckEdit.Location = new System.Drawing.Point(663, 86);
            this.includeLedgerWithBalanceCheckEdit.Name = "includeLedgerWithBalanceCheckEdit";
            this.includeLedgerWithBalanceCheckEdit.Properties.Caption = "Only show ledgers with a balance";
            this.includeLedgerWithBalanceCheckEdit.Size = new System.Drawing.Size(340, 19);
            this.includeLedgerWithBalanceCheckEdit.TabIndex = 24;
            // 
            // lastPrintedOnDateEdit
            // 
            this.lastPrintedOnDateEdit.EditValue = null;
            this.lastPrintedOnDateEdit.Location = new System.Drawing.Point(191, 112);
            this.lastPrintedOnDateEdit.Name = "lastPrintedOnDateEdit";
            this.lastPrintedOnDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lastPrintedOnDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.lastPrintedOnDateEdit.Size = new System.Drawing.Size(100, 20);
            this.lastPrintedOnDateEdit.TabIndex = 16;
            // 
            // lastPrintedOnCheckEdit
            // 
            this.lastPrintedOnCheckEdit.Location = new System.Drawing.Point(12, 112);
            this.lastPrintedOnCheckEdit.Name = "lastPrintedOnCheckEdit";
            this.lastPrintedOnCheckEdit.Properties.Caption = "Last statement issued on:";
            this.lastPrintedOnCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.lastPrintedOnCheckEdit.Properties.RadioGroupIndex = 1;
            this.lastPrintedOnCheckEdit.Size = new System.Drawing.Size(168, 19);
            this.lastPrintedOnCheckEdit.TabIndex = 15;
            this.lastPrintedOnCheckEdit.TabStop = false;
            // 
            // statusBindingSource
            // 
            this.statusBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Constants.MatterStatusTypeInfo);
            // 
            // statusesCheckedComboBox
            // 
            this.statusesCheckedComboBox.EditValue = "";
            this.statusesCheckedComboBox.Location = new System.Drawing.Point(111, 55);
            this.statusesCheckedComboBox.Name = "statusesCheckedComboBox";
            this.statusesCheckedComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusesCheckedComboBox.Properties.DataSource = this.statusBindingSource;
            this.statusesCheckedComboBox.Properties.DisplayMember = "DisplayName";
            this.statusesCheckedComboBox.Properties.ValueMember = "InternalValue";
            this.statusesCheckedComboBox.Size = new System.Drawing.Size(180, 20);
            this.statusesCheckedComboBox.TabIndex = 4;
            // 
            // periodCheckEdit
            // 
            this.periodCheckEdit.Location = new System.Drawing.Point(313, 87);
            this.periodCheckEdit.Name = "periodCheckEdit";
            this.periodCheckEdit.Properties.Caption = "Statement period:";
            this.periodCheckEdit.Size = new System.Drawing.Size(112, 19);
            this.periodCheckEdit.TabIndex = 18;
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(111, 29);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "Division Name", 76, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(180, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(14, 33);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Division:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(546, 90);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(10, 13);
            this.labelControl2.TabIndex = 20;
            this.labelControl2.Text = "to";
            // 
            // periodEndDateEdit
            // 
            this.periodEndDateEdit.EditValue = null;
            this.periodEndDateEdit.Location = new System.Drawing.Point(564, 87);
            this.periodEndDateEdit.Name = "periodEndDateEdit";
            this.periodEndDateEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.periodEndDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.periodEndDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.periodEndDateEdit.Size = new System.Drawing.Size(80, 20);
            this.periodEndDateEdit.TabIndex = 21;
            // 
            // periodStartDateEdit
            // 
            this.periodStartDateEdit.EditValue = null;
            this.periodStartDateEdit.Location = new System.Drawing.Point(459, 87);
            this.periodStartDateEdit.Name = "periodStartDateEdit";
            this.periodStartDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.periodStartDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.periodStartDateEdit.Size = new System.Drawing.Size(80, 20);
            this.periodStartDateEdit.TabIndex = 19;
            // 
            // onlyShowAccountInPeriodCheckEdit
            // 
            this.onlyShowAccountInPeriodCheckEdit.Location = new System.Drawing.Point(663, 112);
            this.onlyShowAccountInPeriodCheckEdit.Name = "onlyShowAccountInPeriodCheckEdit";
            this.onlyShowAccountInPeriodCheckEdit.Properties.Caption = "Only show ledgers with transactions in the statement period";
            this.onlyShowAccountInPeriodCheckEdit.Size = new System.Drawing.Size(340, 19);
            this.onlyShowAccountInPeriodCheckEdit.TabIndex = 25;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(14, 58);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(70, 13);
            this.labelControl3.TabIndex = 3;
            this.labelControl3.Text = "Matter Status:";
            // 
            // clientNameContainingTextBox
            // 
            this.clientNameContainingTextBox.Location = new System.Drawing.Point(459, 30);
            this.clientNameContainingTextBox.Name = "clientNameContainingTextBox";
            this.clientNameContainingTextBox.Size = new System.Drawing.Size(185, 20);
            this.clientNameContainingTextBox.TabIndex = 6;
            // 
            // clientNameContainingCheckBox
            // 
            this.clientNameContainingCheckBox.Location = new System.Drawing.Point(313, 30);
            this.clientNameContainingCheckBox.Name = "clientNameContainingCheckBox";
            this.clientNameContainingCheckBox.Properties.Caption = "Client name containing:";
            this.clientNameContainingCheckBox.Size = new System.Drawing.Size(140, 19);
            this.clientNameContainingCheckBox.TabIndex = 5;
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.EditValue = "";
            this.matterButtonEdit.Location = new System.Drawing.Point(459, 56);
            this.matterButtonEdit.Name = "matterButtonEdit";
            this.matterButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Properties.NullValuePrompt = "[All Matters]";
            this.matterButtonEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.matterButtonEdit.Size = new System.Drawing.Size(185, 20);
            this.matterButtonEdit.TabIndex = 8;
            // 
            // matterCheckEdit
            // 
            this.matterCheckEdit.Location = new System.Drawing.Point(313, 55);
            this.matterCheckEdit.Name = "matterCheckEdit";
            this.matterCheckEdit.Properties.Caption = "Matter:";
            this.matterCheckEdit.Size = new System.Drawing.Size(75, 19);
            this.matterCheckEdit.TabIndex = 7;
            // 
            // actingButtonEdit
            // 
            this.actingButtonEdit.Location = new System.Drawing.Point(809, 56);
            this.actingButtonEdit.Name = "actingButtonEdit";
            this.actingButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingButtonEdit.Size = new System.Drawing.Size(185, 20);
            this.actingButtonEdit.TabIndex = 12;
            // 
            // responsibleButtonEdit
            // 
            this.responsibleButtonEdit.Location = new System.Drawing.Point(809, 30);
            this.responsibleButtonEdit.Name = "responsibleButtonEdit";
            this.responsibleButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.responsibleButtonEdit.Size = new System.Drawing.Size(185, 20);
            this.responsibleButtonEdit.TabIndex = 10;
            // 
            // actingCheckEdit
            // 
            this.actingCheckEdit.Location = new System.Drawing.Point(663, 56);
            this.actingCheckEdit.Name = "actingCheckEdit";
            this.actingCheckEdit.Properties.Caption = "Acting Person:";
            this.actingCheckEdit.Size = new System.Drawing.Size(100, 19);
            this.actingCheckEdit.TabIndex = 11;
            // 
            // responsibleCheckEdit
            // 
            this.responsibleCheckEdit.Location = new System.Drawing.Point(663, 29);
            this.responsibleCheckEdit.Name = "responsibleCheckEdit";
            this.responsibleCheckEdit.Properties.Caption = "Responsible Person:";
            this.responsibleCheckEdit.Size = new System.Drawing.Size(139, 19);
            this.responsibleCheckEdit.TabIndex = 9;
            // 
            // hasBalanceAndUnreportedCheckEdit
            // 
            this.hasBalanceAndUnreportedCheckEdit.Location = new System.Drawing.Point(663, 137);
            this.hasBalanceAndUnreportedCheckEdit.Name = "hasBalanceAndUnreportedCheckEdit";
            this.hasBalanceAndUnreportedCheckEdit.Properties.Caption = "Only show ledgers with balance OR has unreported transactions";
            this.hasBalanceAndUnreportedCheckEdit.Size = new System.Drawing.Size(340, 19);
            this.hasBalanceAndUnreportedCheckEdit.TabIndex = 26;
            // 
            // matterCreatedBeforeDateEdit
            // 
            this.matterCreatedBeforeDateEdit.EditValue = null;
            this.matterCreatedBeforeDateEdit.Location = new System.Drawing.Point(191, 138);
            this.matterCreatedBeforeDateEdit.Name = "matterCreatedBeforeDateEdit";
            this.matterCreatedBeforeDateEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.matterCreatedBeforeDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.matterCreatedBeforeDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterCreatedBeforeDateEdit.Size = new System.Drawing.Size(100, 20);
            this.matterCreatedBeforeDateEdit.TabIndex = 28;
            // 
            // matterCreatedBeforeCheckEdit
            // 
            this.matterCreatedBeforeCheckEdit.Location = new System.Drawing.Point(12, 137);
            this.matterCreatedBeforeCheckEdit.Name = "matterCreatedBeforeCheckEdit";
            this.matterCreatedBeforeCheckEdit.Properties.Caption = "Matter opened before:";
            this.matterCreatedBeforeCheckEdit.Size = new System.Drawing.Size(168, 19);
            toolTipTitleItem1.Text = "Matter opened before";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Exclude matters that were opened on or before the selected date.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.matterCreatedBeforeCheckEdit.SuperTip = superToolTip1;
            this.matterCreatedBeforeCheckEdit.TabIndex = 27;
            // 
            // templatesBindingSource
            // 
            this.templatesBindingSource.DataSource = typeof(ReportVariationInfo);
            // 
            // PrintTrustLedgerFilterView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.HideKeywordPanel = true;
            this.MinimumSize = new System.Drawing.Size(703, 146);
            this.Name = "PrintTrustLedgerFilterView";
            this.Size = new System.Drawing.Size(1075, 203);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            this.advancedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastPrintedBeforeDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastPrintedBeforeDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastPrintedBeforeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeLedgerWithBalanceCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastPrintedOnDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastPrintedOnDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastPrintedOnCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusesCheckedComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.onlyShowAccountInPeriodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameContainingTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameContainingCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hasBalanceAndUnreportedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCreatedBeforeDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCreatedBeforeDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCreatedBeforeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templatesBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.DateEdit lastPrintedBeforeDateEdit;
        private DevExpress.XtraEditors.CheckEdit lastPrintedBeforeCheckEdit;
        private DevExpress.XtraEditors.CheckEdit includeLedgerWithBalanceCheckEdit;
        private DevExpress.XtraEditors.CheckEdit lastPrintedOnCheckEdit;
        private DevExpress.XtraEditors.DateEdit lastPrintedOnDateEdit;
        private System.Windows.Forms.BindingSource statusBindingSource;
        private DevExpress.XtraEditors.CheckedComboBoxEdit statusesCheckedComboBox;
        private DevExpress.XtraEditors.CheckEdit periodCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.DateEdit periodEndDateEdit;
        private DevExpress.XtraEditors.DateEdit periodStartDateEdit;
        private DevExpress.XtraEditors.CheckEdit onlyShowAccountInPeriodCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit clientNameContainingTextBox;
        private DevExpress.XtraEditors.CheckEdit clientNameContainingCheckBox;
        private DevExpress.XtraEditors.ButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.CheckEdit matterCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit actingButtonEdit;
        private DevExpress.XtraEditors.ButtonEdit responsibleButtonEdit;
        private DevExpress.XtraEditors.CheckEdit actingCheckEdit;
        private DevExpress.XtraEditors.CheckEdit responsibleCheckEdit;
        private DevExpress.XtraEditors.CheckEdit hasBalanceAndUnreportedCheckEdit;
        private System.Windows.Forms.BindingSource templatesBindingSource;
        private DevExpress.XtraEditors.DateEdit matterCreatedBeforeDateEdit;
        private DevExpress.XtraEditors.CheckEdit matterCreatedBeforeCheckEdit;
    }
}
