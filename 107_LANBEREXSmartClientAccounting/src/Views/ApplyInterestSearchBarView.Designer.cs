namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class ApplyInterestSearchBarView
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
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.openedPeriodPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.billedMinDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.billedMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.openedPeriodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterNumberPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.minMatterNumberTextBox = new DevExpress.XtraEditors.TextEdit();
            this.maxMatterNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.matterNumberCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.matterCategoryCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource();
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.respPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterCategoryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.respPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterCriteriaBindingSource = new System.Windows.Forms.BindingSource();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.dateEdit3 = new DevExpress.XtraEditors.DateEdit();
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource();
            this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
            this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
            this.overdueTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.interestTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.costRecoveryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.disbursementCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.feesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.ledgerBalanceCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.invoicesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            this.groupControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.openedPeriodPanelControl)).BeginInit();
            this.openedPeriodPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.billedMinDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billedMinDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billedMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billedMaxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.openedPeriodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberPanelControl)).BeginInit();
            this.matterNumberPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minMatterNumberTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxMatterNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCriteriaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.overdueTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costRecoveryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerBalanceCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoicesCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.advancedPanel.Controls.Add(this.groupControl5);
            this.advancedPanel.Controls.Add(this.groupControl1);
            this.advancedPanel.Location = new System.Drawing.Point(3, 3);
            this.advancedPanel.Size = new System.Drawing.Size(740, 296);
            this.advancedPanel.Text = "Filter";
            // 
            // groupControl5
            // 
            this.groupControl5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl5.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl5.AppearanceCaption.Options.UseFont = true;
            this.groupControl5.Controls.Add(this.openedPeriodPanelControl);
            this.groupControl5.Controls.Add(this.openedPeriodCheckEdit);
            this.groupControl5.Controls.Add(this.matterNumberPanelControl);
            this.groupControl5.Controls.Add(this.matterNumberCheckBox);
            this.groupControl5.Controls.Add(this.matterCategoryCheckedComboBoxEdit);
            this.groupControl5.Controls.Add(this.actingPersonButtonEdit);
            this.groupControl5.Controls.Add(this.respPersonButtonEdit);
            this.groupControl5.Controls.Add(this.clientButtonEdit);
            this.groupControl5.Controls.Add(this.clientCheckEdit);
            this.groupControl5.Controls.Add(this.actingPersonCheckEdit);
            this.groupControl5.Controls.Add(this.matterCategoryCheckEdit);
            this.groupControl5.Controls.Add(this.respPersonCheckEdit);
            this.groupControl5.Location = new System.Drawing.Point(0, 173);
            this.groupControl5.Name = "groupControl5";
            this.groupControl5.Size = new System.Drawing.Size(740, 121);
            this.groupControl5.TabIndex = 1;
            this.groupControl5.Text = "2. Apply only to matters with...";
            // 
            // openedPeriodPanelControl
            // 
            this.openedPeriodPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.openedPeriodPanelControl.Controls.Add(this.billedMinDateEdit);
            this.openedPeriodPanelControl.Controls.Add(this.billedMaxDateEdit);
            this.openedPeriodPanelControl.Controls.Add(this.labelControl7);
            this.openedPeriodPanelControl.Enabled = false;
            this.openedPeriodPanelControl.Location = new System.Drawing.Point(134, 84);
            this.openedPeriodPanelControl.Name = "openedPeriodPanelControl";
            this.openedPeriodPanelControl.Size = new System.Drawing.Size(201, 20);
            this.openedPeriodPanelControl.TabIndex = 5;
            // 
            // billedMinDateEdit
            // 
            this.billedMinDateEdit.EditValue = null;
            this.billedMinDateEdit.Location = new System.Drawing.Point(0, 0);
            this.billedMinDateEdit.Name = "billedMinDateEdit";
            this.billedMinDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.billedMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.billedMinDateEdit.Properties.NullText = "[Anytime]";
            this.billedMinDateEdit.Size = new System.Drawing.Size(85, 20);
            this.billedMinDateEdit.TabIndex = 0;
            // 
            // billedMaxDateEdit
            // 
            this.billedMaxDateEdit.EditValue = null;
            this.billedMaxDateEdit.Location = new System.Drawing.Point(109, 0);
            this.billedMaxDateEdit.Name = "billedMaxDateEdit";
            this.billedMaxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.billedMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.billedMaxDateEdit.Properties.NullText = "[Anytime]";
            this.billedMaxDateEdit.Size = new System.Drawing.Size(85, 20);
            this.billedMaxDateEdit.TabIndex = 2;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(88, 4);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(18, 13);
            this.labelControl7.TabIndex = 2;
            this.labelControl7.Text = "and";
            // 
            // openedPeriodCheckEdit
            // 
            this.openedPeriodCheckEdit.Location = new System.Drawing.Point(15, 84);
            this.openedPeriodCheckEdit.Name = "openedPeriodCheckEdit";
            this.openedPeriodCheckEdit.Properties.Caption = "Opened Between:";
            this.openedPeriodCheckEdit.Size = new System.Drawing.Size(113, 19);
            this.openedPeriodCheckEdit.TabIndex = 4;
            // 
            // matterNumberPanelControl
            // 
            this.matterNumberPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.matterNumberPanelControl.Controls.Add(this.minMatterNumberTextBox);
            this.matterNumberPanelControl.Controls.Add(this.maxMatterNumberTextEdit);
            this.matterNumberPanelControl.Controls.Add(this.labelControl6);
            this.matterNumberPanelControl.Location = new System.Drawing.Point(134, 58);
            this.matterNumberPanelControl.Name = "matterNumberPanelControl";
            this.matterNumberPanelControl.Size = new System.Drawing.Size(201, 22);
            this.matterNumberPanelControl.TabIndex = 3;
            // 
            // minMatterNumberTextBox
            // 
            this.minMatterNumberTextBox.Location = new System.Drawing.Point(0, 0);
            this.minMatterNumberTextBox.Name = "minMatterNumberTextBox";
            this.minMatterNumberTextBox.Size = new System.Drawing.Size(85, 20);
            this.minMatterNumberTextBox.TabIndex = 0;
            // 
            // maxMatterNumberTextEdit
            // 
            this.maxMatterNumberTextEdit.Location = new System.Drawing.Point(109, 0);
            this.maxMatterNumberTextEdit.Name = "maxMatterNumberTextEdit";
            this.maxMatterNumberTextEdit.Size = new System.Drawing.Size(85, 20);
            this.maxMatterNumberTextEdit.TabIndex = 2;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(90, 3);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(10, 13);
            this.labelControl6.TabIndex = 2;
            this.labelControl6.Text = "to";
            // 
            // matterNumberCheckBox
            // 
            this.matterNumberCheckBox.Location = new System.Drawing.Point(15, 58);
            this.matterNumberCheckBox.Name = "matterNumberCheckBox";
            this.matterNumberCheckBox.Properties.Caption = "&Matter number:";
            this.matterNumberCheckBox.Size = new System.Drawing.Size(101, 19);
            this.matterNumberCheckBox.TabIndex = 2;
            // 
            // matterCategoryCheckedComboBoxEdit
            // 
            this.matterCategoryCheckedComboBoxEdit.EditValue = "";
            this.matterCategoryCheckedComboBoxEdit.Location = new System.Drawing.Point(500, 32);
            this.matterCategoryCheckedComboBoxEdit.Name = "matterCategoryCheckedComboBoxEdit";
            this.matterCategoryCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.matterCategoryCheckedComboBoxEdit.Properties.DataSource = this.matterCategoryBindingSource;
            this.matterCategoryCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.matterCategoryCheckedComboBoxEdit.Properties.ValueMember = "Value";
            this.matterCategoryCheckedComboBoxEdit.Size = new System.Drawing.Size(150, 20);
            this.matterCategoryCheckedComboBoxEdit.TabIndex = 7;
            // 
            // matterCategoryBindingSource
            // 
            this.matterCategoryBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.PropertyValue);
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Location = new System.Drawing.Point(500, 84);
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingPersonButtonEdit.Size = new System.Drawing.Size(148, 20);
            this.actingPersonButtonEdit.TabIndex = 11;
            // 
            // respPersonButtonEdit
            // 
            this.respPersonButtonEdit.Location = new System.Drawing.Point(500, 58);
            this.respPersonButtonEdit.Name = "respPersonButtonEdit";
            this.respPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.respPersonButtonEdit.Size = new System.Drawing.Size(148, 20);
            this.respPersonButtonEdit.TabIndex = 9;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.Location = new System.Drawing.Point(134, 32);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Size = new System.Drawing.Size(194, 20);
            this.clientButtonEdit.TabIndex = 1;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(15, 32);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client:";
            this.clientCheckEdit.Size = new System.Drawing.Size(75, 19);
            this.clientCheckEdit.TabIndex = 0;
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(362, 84);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(132, 19);
            this.actingPersonCheckEdit.TabIndex = 10;
            // 
            // matterCategoryCheckEdit
            // 
            this.matterCategoryCheckEdit.Location = new System.Drawing.Point(362, 32);
            this.matterCategoryCheckEdit.Name = "matterCategoryCheckEdit";
            this.matterCategoryCheckEdit.Properties.Caption = "Matter Category:";
            this.matterCategoryCheckEdit.Size = new System.Drawing.Size(117, 19);
            this.matterCategoryCheckEdit.TabIndex = 6;
            // 
            // respPersonCheckEdit
            // 
            this.respPersonCheckEdit.Location = new System.Drawing.Point(362, 58);
            this.respPersonCheckEdit.Name = "respPersonCheckEdit";
            this.respPersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.respPersonCheckEdit.Size = new System.Drawing.Size(132, 19);
            this.respPersonCheckEdit.TabIndex = 8;
            // 
            // matterCriteriaBindingSource
            // 
            this.matterCriteriaBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.Views.BusinessEntities.UIMatterSearchCriteria);
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.dateEdit3);
            this.groupControl1.Controls.Add(this.dateEdit2);
            this.groupControl1.Controls.Add(this.dateEdit1);
            this.groupControl1.Controls.Add(this.overdueTextEdit);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.interestTextEdit);
            this.groupControl1.Controls.Add(this.labelControl5);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.labelControl8);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.labelControl9);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.costRecoveryCheckEdit);
            this.groupControl1.Controls.Add(this.disbursementCheckEdit);
            this.groupControl1.Controls.Add(this.feesCheckEdit);
            this.groupControl1.Controls.Add(this.ledgerBalanceCheckEdit);
            this.groupControl1.Controls.Add(this.invoicesCheckEdit);
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(740, 167);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "1. Calculate interest on:";
            // 
            // dateEdit3
            // 
            this.dateEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "InterestPeriodTo", true));
            this.dateEdit3.EditValue = null;
            this.dateEdit3.Location = new System.Drawing.Point(543, 108);
            this.dateEdit3.Name = "dateEdit3";
            this.dateEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit3.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit3.Size = new System.Drawing.Size(100, 20);
            this.dateEdit3.TabIndex = 16;
            // 
            // criteriaBindingSource
            // 
            this.criteriaBindingSource.DataSource = typeof(UIApplyInterestSearchCriteria);
            // 
            // dateEdit2
            // 
            this.dateEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "InterestPeriodFrom", true));
            this.dateEdit2.EditValue = null;
            this.dateEdit2.Location = new System.Drawing.Point(421, 108);
            this.dateEdit2.Name = "dateEdit2";
            this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit2.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit2.Size = new System.Drawing.Size(100, 20);
            this.dateEdit2.TabIndex = 14;
            // 
            // dateEdit1
            // 
            this.dateEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ApplyDate", true));
            this.dateEdit1.EditValue = null;
            this.dateEdit1.Location = new System.Drawing.Point(421, 82);
            this.dateEdit1.Name = "dateEdit1";
            this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit1.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit1.Size = new System.Drawing.Size(100, 20);
            this.dateEdit1.TabIndex = 12;
            // 
            // overdueTextEdit
            // 
            this.overdueTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ApplyToItemsOverAgeDays", true));
            this.overdueTextEdit.Location = new System.Drawing.Point(421, 29);
            this.overdueTextEdit.Name = "overdueTextEdit";
            this.overdueTextEdit.Properties.Mask.EditMask = "[0-9]{1,5}";
            this.overdueTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.overdueTextEdit.Size = new System.Drawing.Size(48, 20);
            this.overdueTextEdit.TabIndex = 6;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(334, 111);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(53, 13);
            this.labelControl4.TabIndex = 13;
            this.labelControl4.Text = "For Period:";
            // 
            // interestTextEdit
            // 
            this.interestTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "InterestRate", true));
            this.interestTextEdit.Location = new System.Drawing.Point(421, 55);
            this.interestTextEdit.Name = "interestTextEdit";
            this.interestTextEdit.Properties.Mask.EditMask = "p2";
            this.interestTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.interestTextEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.interestTextEdit.Size = new System.Drawing.Size(100, 20);
            this.interestTextEdit.TabIndex = 9;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(334, 85);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(58, 13);
            this.labelControl5.TabIndex = 11;
            this.labelControl5.Text = "Apply as at:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(475, 32);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(23, 13);
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "days";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(527, 111);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(10, 13);
            this.labelControl8.TabIndex = 15;
            this.labelControl8.Text = "to";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(527, 58);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(20, 13);
            this.labelControl1.TabIndex = 10;
            this.labelControl1.Text = "p.a.";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(334, 32);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(81, 13);
            this.labelControl9.TabIndex = 5;
            this.labelControl9.Text = "Aged older than:";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(334, 58);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(69, 13);
            this.labelControl3.TabIndex = 8;
            this.labelControl3.Text = "Interest Rate:";
            // 
            // costRecoveryCheckEdit
            // 
            this.costRecoveryCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ApplyToCostRecovery", true));
            this.costRecoveryCheckEdit.Location = new System.Drawing.Point(15, 104);
            this.costRecoveryCheckEdit.Name = "costRecoveryCheckEdit";
            this.costRecoveryCheckEdit.Properties.Caption = "Billable Cost Recovery";
            this.costRecoveryCheckEdit.Size = new System.Drawing.Size(172, 19);
            this.costRecoveryCheckEdit.TabIndex = 3;
            // 
            // disbursementCheckEdit
            // 
            this.disbursementCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ApplyToDisbursements", true));
            this.disbursementCheckEdit.Location = new System.Drawing.Point(15, 79);
            this.disbursementCheckEdit.Name = "disbursementCheckEdit";
            this.disbursementCheckEdit.Properties.Caption = "Billable Disbursements";
            this.disbursementCheckEdit.Size = new System.Drawing.Size(172, 19);
            this.disbursementCheckEdit.TabIndex = 2;
            // 
            // feesCheckEdit
            // 
            this.feesCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ApplyToFees", true));
            this.feesCheckEdit.Location = new System.Drawing.Point(15, 129);
            this.feesCheckEdit.Name = "feesCheckEdit";
            this.feesCheckEdit.Properties.Caption = "Billable Fees";
            this.feesCheckEdit.Size = new System.Drawing.Size(172, 19);
            this.feesCheckEdit.TabIndex = 4;
            // 
            // ledgerBalanceCheckEdit
            // 
            this.ledgerBalanceCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ApplyToOfficeLedgerBalance", true));
            this.ledgerBalanceCheckEdit.Location = new System.Drawing.Point(15, 54);
            this.ledgerBalanceCheckEdit.Name = "ledgerBalanceCheckEdit";
            this.ledgerBalanceCheckEdit.Properties.Caption = "Matter Office Ledger Balance";
            this.ledgerBalanceCheckEdit.Size = new System.Drawing.Size(172, 19);
            this.ledgerBalanceCheckEdit.TabIndex = 1;
            // 
            // invoicesCheckEdit
            // 
            this.invoicesCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ApplyToInvoiceBalance", true));
            this.invoicesCheckEdit.Location = new System.Drawing.Point(15, 29);
            this.invoicesCheckEdit.Name = "invoicesCheckEdit";
            this.invoicesCheckEdit.Properties.Caption = "Balance of Invoices overdue according to Debtor Plan";
            this.invoicesCheckEdit.Size = new System.Drawing.Size(313, 19);
            this.invoicesCheckEdit.TabIndex = 0;
            // 
            // ApplyInterestSearchBarView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.HideKeywordPanel = true;
            this.MinimumSize = new System.Drawing.Size(746, 329);
            this.Name = "ApplyInterestSearchBarView";
            this.Size = new System.Drawing.Size(746, 329);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
            this.groupControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.openedPeriodPanelControl)).EndInit();
            this.openedPeriodPanelControl.ResumeLayout(false);
            this.openedPeriodPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.billedMinDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billedMinDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billedMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billedMaxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.openedPeriodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberPanelControl)).EndInit();
            this.matterNumberPanelControl.ResumeLayout(false);
            this.matterNumberPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minMatterNumberTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxMatterNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCriteriaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.overdueTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costRecoveryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerBalanceCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoicesCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraEditors.PanelControl openedPeriodPanelControl;
        private DevExpress.XtraEditors.DateEdit billedMinDateEdit;
        private DevExpress.XtraEditors.DateEdit billedMaxDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.CheckEdit openedPeriodCheckEdit;
        private DevExpress.XtraEditors.PanelControl matterNumberPanelControl;
        private DevExpress.XtraEditors.TextEdit minMatterNumberTextBox;
        private DevExpress.XtraEditors.TextEdit maxMatterNumberTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.CheckEdit matterNumberCheckBox;
        private DevExpress.XtraEditors.CheckedComboBoxEdit matterCategoryCheckedComboBoxEdit;
        private DevExpress.XtraEditors.ButtonEdit respPersonButtonEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.CheckEdit matterCategoryCheckEdit;
        private DevExpress.XtraEditors.CheckEdit respPersonCheckEdit;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.DateEdit dateEdit1;
        private DevExpress.XtraEditors.TextEdit overdueTextEdit;
        private DevExpress.XtraEditors.TextEdit interestTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.CheckEdit costRecoveryCheckEdit;
        private DevExpress.XtraEditors.CheckEdit disbursementCheckEdit;
        private DevExpress.XtraEditors.CheckEdit feesCheckEdit;
        private DevExpress.XtraEditors.CheckEdit ledgerBalanceCheckEdit;
        private DevExpress.XtraEditors.CheckEdit invoicesCheckEdit;
        private System.Windows.Forms.BindingSource criteriaBindingSource;
        private System.Windows.Forms.BindingSource matterCriteriaBindingSource;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private System.Windows.Forms.BindingSource matterCategoryBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.DateEdit dateEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.DateEdit dateEdit3;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl9;

    }
}
