namespace SelbeRa.SmartClient.Accounting.Report
{
    partial class MatterBillingReportParameterView
    {
        private bool disposed;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            if (disposing && components != null)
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
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.ShowMattersWithNoWorkItemsCheckbox = new DevExpress.XtraEditors.CheckEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.minDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.periodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.maxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.responsiblePersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.categoryLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.categoryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.datePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.minWIPTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.minWIPCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.minExpenseCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.minExpenseTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.exposureCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.exposureTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.billingContactCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.billingContactButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
            this.formattedJournalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowMattersWithNoWorkItemsCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePanelControl)).BeginInit();
            this.datePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minWIPTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minWIPCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minExpenseCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minExpenseTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exposureCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exposureTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingContactCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingContactButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ShowMattersWithNoWorkItemsCheckbox
            // 
            this.ShowMattersWithNoWorkItemsCheckbox.Location = new System.Drawing.Point(7, 180);
            this.ShowMattersWithNoWorkItemsCheckbox.Margin = new System.Windows.Forms.Padding(4);
            this.ShowMattersWithNoWorkItemsCheckbox.Name = "ShowMattersWithNoWorkItemsCheckbox";
            this.ShowMattersWithNoWorkItemsCheckbox.Properties.Caption = "&Include zero balance 'In Progress' matters";
            this.ShowMattersWithNoWorkItemsCheckbox.Size = new System.Drawing.Size(268, 20);
            this.ShowMattersWithNoWorkItemsCheckbox.TabIndex = 10;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Enabled = false;
            this.divisionLookUpEdit.Location = new System.Drawing.Point(148, 4);
            this.divisionLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Properties.ShowFooter = false;
            this.divisionLookUpEdit.Properties.ShowHeader = false;
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(232, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new System.Drawing.Point(148, 29);
            this.clientButtonEdit.Margin = new System.Windows.Forms.Padding(4);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.clientButtonEdit.Size = new System.Drawing.Size(232, 20);
            this.clientButtonEdit.TabIndex = 3;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(7, 29);
            this.clientCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client";
            this.clientCheckEdit.Size = new System.Drawing.Size(112, 20);
            this.clientCheckEdit.TabIndex = 2;
            this.clientCheckEdit.CheckedChanged += new System.EventHandler(this.clientCheckEdit_CheckedChanged);
            // 
            // divisionCheckEdit
            // 
            this.divisionCheckEdit.Location = new System.Drawing.Point(7, 4);
            this.divisionCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.divisionCheckEdit.Name = "divisionCheckEdit";
            this.divisionCheckEdit.Properties.Caption = "Division";
            this.divisionCheckEdit.Size = new System.Drawing.Size(112, 20);
            this.divisionCheckEdit.TabIndex = 0;
            this.divisionCheckEdit.CheckedChanged += new System.EventHandler(this.divisionCheckEdit_CheckedChanged);
            // 
            // minDateEdit
            // 
            this.minDateEdit.EditValue = null;
            this.minDateEdit.Location = new System.Drawing.Point(0, 0);
            this.minDateEdit.Margin = new System.Windows.Forms.Padding(4);
            this.minDateEdit.Name = "minDateEdit";
            this.minDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.minDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.minDateEdit.Properties.NullText = "[Anytime]";
            this.minDateEdit.Size = new System.Drawing.Size(130, 20);
            this.minDateEdit.TabIndex = 0;
            // 
            // periodCheckEdit
            // 
            this.periodCheckEdit.Location = new System.Drawing.Point(498, 32);
            this.periodCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.periodCheckEdit.Name = "periodCheckEdit";
            this.periodCheckEdit.Properties.Caption = "Assessment Period:";
            this.periodCheckEdit.Size = new System.Drawing.Size(188, 20);
            this.periodCheckEdit.TabIndex = 13;
            this.periodCheckEdit.CheckedChanged += new System.EventHandler(this.clientCheckEdit_CheckedChanged);
            // 
            // maxDateEdit
            // 
            this.maxDateEdit.EditValue = null;
            this.maxDateEdit.Location = new System.Drawing.Point(140, 0);
            this.maxDateEdit.Margin = new System.Windows.Forms.Padding(4);
            this.maxDateEdit.Name = "maxDateEdit";
            this.maxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.maxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.maxDateEdit.Properties.NullText = "[Anytime]";
            this.maxDateEdit.Size = new System.Drawing.Size(130, 20);
            this.maxDateEdit.TabIndex = 1;
            // 
            // responsiblePersonCheckEdit
            // 
            this.responsiblePersonCheckEdit.Location = new System.Drawing.Point(7, 104);
            this.responsiblePersonCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.responsiblePersonCheckEdit.Name = "responsiblePersonCheckEdit";
            this.responsiblePersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.responsiblePersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.responsiblePersonCheckEdit.TabIndex = 8;
            // 
            // responsiblePersonButtonEdit
            // 
            this.responsiblePersonButtonEdit.Enabled = false;
            this.responsiblePersonButtonEdit.Location = new System.Drawing.Point(148, 104);
            this.responsiblePersonButtonEdit.Margin = new System.Windows.Forms.Padding(4);
            this.responsiblePersonButtonEdit.Name = "responsiblePersonButtonEdit";
            this.responsiblePersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.responsiblePersonButtonEdit.Size = new System.Drawing.Size(232, 20);
            this.responsiblePersonButtonEdit.TabIndex = 9;
            // 
            // categoryLookUpEdit
            // 
            this.categoryLookUpEdit.Enabled = false;
            this.categoryLookUpEdit.Location = new System.Drawing.Point(629, 4);
            this.categoryLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
            this.categoryLookUpEdit.Name = "categoryLookUpEdit";
            this.categoryLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.categoryLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 33, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.categoryLookUpEdit.Properties.DataSource = this.matterCategoryBindingSource;
            this.categoryLookUpEdit.Properties.DisplayMember = "Name";
            this.categoryLookUpEdit.Properties.NullText = "[All Matter Category]";
            this.categoryLookUpEdit.Properties.ValueMember = "Value";
            this.categoryLookUpEdit.Size = new System.Drawing.Size(270, 20);
            this.categoryLookUpEdit.TabIndex = 12;
            // 
            // matterCategoryBindingSource
            // 
            this.matterCategoryBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.PropertyValue);
            // 
            // categoryCheckEdit
            // 
            this.categoryCheckEdit.Location = new System.Drawing.Point(498, 4);
            this.categoryCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.categoryCheckEdit.Name = "categoryCheckEdit";
            this.categoryCheckEdit.Properties.Caption = "Matter Category:";
            this.categoryCheckEdit.Size = new System.Drawing.Size(165, 20);
            this.categoryCheckEdit.TabIndex = 11;
            // 
            // datePanelControl
            // 
            this.datePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.datePanelControl.Controls.Add(this.minDateEdit);
            this.datePanelControl.Controls.Add(this.maxDateEdit);
            this.datePanelControl.Enabled = false;
            this.datePanelControl.Location = new System.Drawing.Point(629, 32);
            this.datePanelControl.Margin = new System.Windows.Forms.Padding(4);
            this.datePanelControl.Name = "datePanelControl";
            this.datePanelControl.Size = new System.Drawing.Size(270, 29);
            this.datePanelControl.TabIndex = 14;
            // 
            // minWIPTextEdit
            // 
            this.minWIPTextEdit.Enabled = false;
            this.minWIPTextEdit.Location = new System.Drawing.Point(629, 60);
            this.minWIPTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.minWIPTextEdit.Name = "minWIPTextEdit";
            this.minWIPTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.minWIPTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.minWIPTextEdit.Size = new System.Drawing.Size(246, 20);
            this.minWIPTextEdit.TabIndex = 16;
            // 
            // minWIPCheckEdit
            // 
            this.minWIPCheckEdit.Location = new System.Drawing.Point(498, 60);
            this.minWIPCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.minWIPCheckEdit.Name = "minWIPCheckEdit";
            this.minWIPCheckEdit.Properties.Caption = "Unbilled WIP >=:";
            this.minWIPCheckEdit.Size = new System.Drawing.Size(165, 20);
            this.minWIPCheckEdit.TabIndex = 15;
            this.minWIPCheckEdit.CheckedChanged += new System.EventHandler(this.clientCheckEdit_CheckedChanged);
            // 
            // minExpenseCheckEdit
            // 
            this.minExpenseCheckEdit.Location = new System.Drawing.Point(498, 88);
            this.minExpenseCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.minExpenseCheckEdit.Name = "minExpenseCheckEdit";
            this.minExpenseCheckEdit.Properties.Caption = "Unbilled Expense >=:";
            this.minExpenseCheckEdit.Size = new System.Drawing.Size(212, 20);
            this.minExpenseCheckEdit.TabIndex = 18;
            this.minExpenseCheckEdit.CheckedChanged += new System.EventHandler(this.clientCheckEdit_CheckedChanged);
            // 
            // minExpenseTextEdit
            // 
            this.minExpenseTextEdit.Enabled = false;
            this.minExpenseTextEdit.Location = new System.Drawing.Point(629, 88);
            this.minExpenseTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.minExpenseTextEdit.Name = "minExpenseTextEdit";
            this.minExpenseTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.minExpenseTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.minExpenseTextEdit.Size = new System.Drawing.Size(246, 20);
            this.minExpenseTextEdit.TabIndex = 19;
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Enabled = false;
            this.actingPersonButtonEdit.Location = new System.Drawing.Point(148, 79);
            this.actingPersonButtonEdit.Margin = new System.Windows.Forms.Padding(4);
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingPersonButtonEdit.Size = new System.Drawing.Size(232, 20);
            this.actingPersonButtonEdit.TabIndex = 7;
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(7, 79);
            this.actingPersonCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(112, 20);
            this.actingPersonCheckEdit.TabIndex = 6;
            // 
            // matterCheckEdit
            // 
            this.matterCheckEdit.Location = new System.Drawing.Point(7, 54);
            this.matterCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.matterCheckEdit.Name = "matterCheckEdit";
            this.matterCheckEdit.Properties.Caption = "Matter:";
            this.matterCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.matterCheckEdit.TabIndex = 4;
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.Enabled = false;
            this.matterButtonEdit.Location = new System.Drawing.Point(148, 54);
            this.matterButtonEdit.Margin = new System.Windows.Forms.Padding(4);
            this.matterButtonEdit.Name = "matterButtonEdit";
            this.matterButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Size = new System.Drawing.Size(232, 20);
            this.matterButtonEdit.TabIndex = 5;
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "Acting Person, then by Client";
            this.groupingComboBoxEdit.Location = new System.Drawing.Point(148, 154);
            this.groupingComboBoxEdit.Margin = new System.Windows.Forms.Padding(4);
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.groupingComboBoxEdit.Size = new System.Drawing.Size(232, 20);
            this.groupingComboBoxEdit.TabIndex = 23;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(8, 159);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 13);
            this.labelControl1.TabIndex = 22;
            this.labelControl1.Text = "Group By:";
            // 
            // exposureCheckEdit
            // 
            this.exposureCheckEdit.Location = new System.Drawing.Point(498, 116);
            this.exposureCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.exposureCheckEdit.Name = "exposureCheckEdit";
            this.exposureCheckEdit.Properties.Caption = "Exposure >=:";
            this.exposureCheckEdit.Size = new System.Drawing.Size(212, 20);
            toolTipTitleItem1.Text = "Exposure";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Exposure for a matter is given by: debtors + billable fees, cost recovery, and disbursements. It allows identification of matters that may pose a debt risk to the firm.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.exposureCheckEdit.SuperTip = superToolTip1;
            this.exposureCheckEdit.TabIndex = 20;
            this.exposureCheckEdit.CheckedChanged += new System.EventHandler(this.clientCheckEdit_CheckedChanged);
            // 
            // exposureTextEdit
            // 
            this.exposureTextEdit.Enabled = false;
            this.exposureTextEdit.Location = new System.Drawing.Point(629, 116);
            this.exposureTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.exposureTextEdit.Name = "exposureTextEdit";
            this.exposureTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.exposureTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.exposureTextEdit.Size = new System.Drawing.Size(270, 20);
            this.exposureTextEdit.TabIndex = 21;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(884, 65);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(10, 13);
            this.labelControl2.TabIndex = 17;
            this.labelControl2.Text = "or";
            // 
            // billingContactCheckEdit
            // 
            this.billingContactCheckEdit.Location = new System.Drawing.Point(7, 129);
            this.billingContactCheckEdit.Name = "billingContactCheckEdit";
            this.billingContactCheckEdit.Properties.Caption = "Billing Contact:";
            this.billingContactCheckEdit.Size = new System.Drawing.Size(112, 20);
            this.billingContactCheckEdit.TabIndex = 66;
            // 
            // billingContactButtonEdit
            // 
            this.billingContactButtonEdit.Enabled = false;
            this.billingContactButtonEdit.Location = new System.Drawing.Point(148, 129);
            this.billingContactButtonEdit.Name = "billingContactButtonEdit";
            this.billingContactButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.billingContactButtonEdit.Size = new System.Drawing.Size(232, 20);
            this.billingContactButtonEdit.TabIndex = 67;
            // 
            // matterLabelFilterUserControl1
            // 
            this.matterLabelFilterUserControl1.Location = new System.Drawing.Point(493, 143);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new System.Drawing.Size(355, 60);
            this.matterLabelFilterUserControl1.TabIndex = 68;
            // 
            // formattedJournalBindingSource
            // 
            this.formattedJournalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // MatterBillingReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.matterLabelFilterUserControl1);
            this.Controls.Add(this.billingContactCheckEdit);
            this.Controls.Add(this.billingContactButtonEdit);
            this.Controls.Add(this.groupingComboBoxEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.matterCheckEdit);
            this.Controls.Add(this.matterButtonEdit);
            this.Controls.Add(this.exposureTextEdit);
            this.Controls.Add(this.minExpenseTextEdit);
            this.Controls.Add(this.minWIPTextEdit);
            this.Controls.Add(this.datePanelControl);
            this.Controls.Add(this.categoryLookUpEdit);
            this.Controls.Add(this.categoryCheckEdit);
            this.Controls.Add(this.responsiblePersonCheckEdit);
            this.Controls.Add(this.actingPersonCheckEdit);
            this.Controls.Add(this.responsiblePersonButtonEdit);
            this.Controls.Add(this.actingPersonButtonEdit);
            this.Controls.Add(this.exposureCheckEdit);
            this.Controls.Add(this.minExpenseCheckEdit);
            this.Controls.Add(this.divisionCheckEdit);
            this.Controls.Add(this.minWIPCheckEdit);
            this.Controls.Add(this.periodCheckEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.Controls.Add(this.ShowMattersWithNoWorkItemsCheckbox);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MinimumSize = new System.Drawing.Size(1006, 210);
            this.Name = "MatterBillingReportParameterView";
            this.Size = new System.Drawing.Size(1006, 210);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowMattersWithNoWorkItemsCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePanelControl)).EndInit();
            this.datePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.minWIPTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minWIPCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minExpenseCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minExpenseTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exposureCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exposureTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingContactCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingContactButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.BindingSource formattedJournalBindingSource;
        private DevExpress.XtraEditors.CheckEdit ShowMattersWithNoWorkItemsCheckbox;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.CheckEdit divisionCheckEdit;
        private DevExpress.XtraEditors.DateEdit minDateEdit;
        private DevExpress.XtraEditors.CheckEdit periodCheckEdit;
        private DevExpress.XtraEditors.DateEdit maxDateEdit;
        private System.Windows.Forms.BindingSource criteriaBindingSource;
        private DevExpress.XtraEditors.CheckEdit responsiblePersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit responsiblePersonButtonEdit;
        private DevExpress.XtraEditors.LookUpEdit categoryLookUpEdit;
        private System.Windows.Forms.BindingSource matterCategoryBindingSource;
        private DevExpress.XtraEditors.CheckEdit categoryCheckEdit;
        private DevExpress.XtraEditors.PanelControl datePanelControl;
        private DevExpress.XtraEditors.TextEdit minWIPTextEdit;
        private DevExpress.XtraEditors.CheckEdit minWIPCheckEdit;
        private DevExpress.XtraEditors.CheckEdit minExpenseCheckEdit;
        private DevExpress.XtraEditors.TextEdit minExpenseTextEdit;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.CheckEdit matterCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.ComboBoxEdit groupingComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit exposureCheckEdit;
        private DevExpress.XtraEditors.TextEdit exposureTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.CheckEdit billingContactCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit billingContactButtonEdit;
        private LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl matterLabelFilterUserControl1;
    }
}
