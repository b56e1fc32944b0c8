namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class PrintControlledMoneyLedgerFilterView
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.showOpenAccountCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.statusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusesCheckedComboBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.periodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.periodStartDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.periodEndDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.showAccountInPeriodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.accountTypeComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showOpenAccountCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusesCheckedComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showAccountInPeriodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountTypeComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.accountTypeComboBoxEdit);
            this.advancedPanel.Controls.Add(this.labelControl4);
            this.advancedPanel.Controls.Add(this.showAccountInPeriodCheckEdit);
            this.advancedPanel.Controls.Add(this.labelControl3);
            this.advancedPanel.Controls.Add(this.labelControl2);
            this.advancedPanel.Controls.Add(this.labelControl1);
            this.advancedPanel.Controls.Add(this.periodEndDateEdit);
            this.advancedPanel.Controls.Add(this.periodStartDateEdit);
            this.advancedPanel.Controls.Add(this.divisionLookUpEdit);
            this.advancedPanel.Controls.Add(this.statusesCheckedComboBox);
            this.advancedPanel.Controls.Add(this.showOpenAccountCheckEdit);
            this.advancedPanel.Controls.Add(this.periodCheckEdit);
            this.advancedPanel.Location = new System.Drawing.Point(3, 3);
            this.advancedPanel.Size = new System.Drawing.Size(706, 113);
            this.advancedPanel.TabIndex = 0;
            this.advancedPanel.Text = "Filter";
            // 
            // showOpenAccountCheckEdit
            // 
            this.showOpenAccountCheckEdit.EditValue = true;
            this.showOpenAccountCheckEdit.Location = new System.Drawing.Point(317, 80);
            this.showOpenAccountCheckEdit.Name = "showOpenAccountCheckEdit";
            this.showOpenAccountCheckEdit.Properties.Caption = "Only Show Open Accounts";
            this.showOpenAccountCheckEdit.Size = new System.Drawing.Size(161, 19);
            this.showOpenAccountCheckEdit.TabIndex = 4;
            // 
            // statusBindingSource
            // 
            this.statusBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Constants.MatterStatusTypeInfo);
            // 
            // statusesCheckedComboBox
            // 
            this.statusesCheckedComboBox.Location = new System.Drawing.Point(107, 56);
            this.statusesCheckedComboBox.Name = "statusesCheckedComboBox";
            this.statusesCheckedComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusesCheckedComboBox.Properties.DataSource = this.statusBindingSource;
            this.statusesCheckedComboBox.Properties.DisplayMember = "DisplayName";
            this.statusesCheckedComboBox.Properties.ValueMember = "InternalValue";
            this.statusesCheckedComboBox.Size = new System.Drawing.Size(180, 20);
            this.statusesCheckedComboBox.TabIndex = 10;
            // 
            // periodCheckEdit
            // 
            this.periodCheckEdit.Location = new System.Drawing.Point(317, 30);
            this.periodCheckEdit.Name = "periodCheckEdit";
            this.periodCheckEdit.Properties.Caption = "Statement Period:";
            this.periodCheckEdit.Size = new System.Drawing.Size(122, 19);
            this.periodCheckEdit.TabIndex = 7;
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(107, 30);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "Division Name", 76, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(180, 20);
            this.divisionLookUpEdit.TabIndex = 11;
            // 
            // periodStartDateEdit
            // 
            this.periodStartDateEdit.EditValue = null;
            this.periodStartDateEdit.Location = new System.Drawing.Point(445, 29);
            this.periodStartDateEdit.Name = "periodStartDateEdit";
            this.periodStartDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.periodStartDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.periodStartDateEdit.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this.periodStartDateEdit.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
            this.periodStartDateEdit.Size = new System.Drawing.Size(80, 20);
            this.periodStartDateEdit.TabIndex = 12;
            // 
            // periodEndDateEdit
            // 
            this.periodEndDateEdit.EditValue = null;
            this.periodEndDateEdit.Location = new System.Drawing.Point(550, 29);
            this.periodEndDateEdit.Name = "periodEndDateEdit";
            this.periodEndDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.periodEndDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.periodEndDateEdit.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this.periodEndDateEdit.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
            this.periodEndDateEdit.Size = new System.Drawing.Size(80, 20);
            this.periodEndDateEdit.TabIndex = 13;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(22, 34);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 13);
            this.labelControl1.TabIndex = 14;
            this.labelControl1.Text = "Division:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(532, 32);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(10, 13);
            this.labelControl2.TabIndex = 15;
            this.labelControl2.Text = "to";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(22, 59);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(70, 13);
            this.labelControl3.TabIndex = 16;
            this.labelControl3.Text = "Matter Status:";
            // 
            // showAccountInPeriodCheckEdit
            // 
            this.showAccountInPeriodCheckEdit.Location = new System.Drawing.Point(317, 55);
            this.showAccountInPeriodCheckEdit.Name = "showAccountInPeriodCheckEdit";
            this.showAccountInPeriodCheckEdit.Properties.Caption = "Only Show Accounts with Transactions in the Selected Period";
            this.showAccountInPeriodCheckEdit.Size = new System.Drawing.Size(326, 19);
            this.showAccountInPeriodCheckEdit.TabIndex = 17;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(22, 85);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(70, 13);
            this.labelControl4.TabIndex = 18;
            this.labelControl4.Text = "Account Type:";
            // 
            // accountTypeComboBoxEdit
            // 
            this.accountTypeComboBoxEdit.Location = new System.Drawing.Point(107, 82);
            this.accountTypeComboBoxEdit.Name = "accountTypeComboBoxEdit";
            this.accountTypeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.accountTypeComboBoxEdit.Properties.NullText = "[Show All]";
            this.accountTypeComboBoxEdit.Properties.NullValuePrompt = "[Show All]";
            this.accountTypeComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.accountTypeComboBoxEdit.Size = new System.Drawing.Size(180, 20);
            this.accountTypeComboBoxEdit.TabIndex = 19;
            // 
            // PrintControlledMoneyLedgerFilterView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.HideKeywordPanel = true;
            this.MinimumSize = new System.Drawing.Size(703, 146);
            this.Name = "PrintControlledMoneyLedgerFilterView";
            this.Size = new System.Drawing.Size(712, 146);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            this.advancedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showOpenAccountCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusesCheckedComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showAccountInPeriodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountTypeComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.CheckEdit showOpenAccountCheckEdit;
        private System.Windows.Forms.BindingSource statusBindingSource;
        private DevExpress.XtraEditors.CheckedComboBoxEdit statusesCheckedComboBox;
        private DevExpress.XtraEditors.CheckEdit periodCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.DateEdit periodStartDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.DateEdit periodEndDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.CheckEdit showAccountInPeriodCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit accountTypeComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl4;
    }
}
