namespace IxmeVex.Accounting.Ireland.Client.Views
{
    partial class MattersReportParameterView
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
            if (disposed) { return; }

            this.disposed = true;
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.formattedJournalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.responsiblePersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.categoryLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.categoryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.characteristicsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.characteristicsLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.characteristicsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusesCheckedComboBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.statusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.balancesAsAtDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.balanceAsAtCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.textClientBalanceOver = new DevExpress.XtraEditors.TextEdit();
            this.textDebtorBalanceOver = new DevExpress.XtraEditors.TextEdit();
            this.textDisbursementBalanceOver = new DevExpress.XtraEditors.TextEdit();
            this.textWIPBalanceOver = new DevExpress.XtraEditors.TextEdit();
            this.inactiveSinceCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dateInactiveSince = new DevExpress.XtraEditors.DateEdit();
            this.clientBalanceCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.cboClientBalComparison = new System.Windows.Forms.ComboBox();
            this.debtorBalCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.cboDebtorBalanceComparison = new System.Windows.Forms.ComboBox();
            this.disbursementBalanceCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.cboDisbursementBalanceComparison = new System.Windows.Forms.ComboBox();
            this.wipBalanceCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.cboWIPBalance = new System.Windows.Forms.ComboBox();
            this.cboMatterCredits = new System.Windows.Forms.ComboBox();
            this.matterCreditsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.textMatterCreditsOver = new DevExpress.XtraEditors.TextEdit();
            this.calculatedOutlayCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.cboCalculatedOutlayBalanceComparison = new System.Windows.Forms.ComboBox();
            this.textCalculatedOutlayBalanceOver = new DevExpress.XtraEditors.TextEdit();
            this.departmentCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.departmentComboboxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.matterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientLabelCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.sortOrderLookUpEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.sortingLookUpEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.clientPartnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientPartnerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientLabelsCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.clientLabelsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusesCheckedComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.balancesAsAtDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.balancesAsAtDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textClientBalanceOver.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textDebtorBalanceOver.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textDisbursementBalanceOver.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textWIPBalanceOver.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inactiveSinceCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateInactiveSince.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateInactiveSince.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientBalanceCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorBalCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementBalanceCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wipBalanceCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCreditsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textMatterCreditsOver.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calculatedOutlayCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textCalculatedOutlayBalanceOver.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboboxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sortOrderLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sortingLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // formattedJournalBindingSource
            // 
            this.formattedJournalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Enabled = false;
            this.divisionLookUpEdit.Location = new System.Drawing.Point(137, 3);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "[Show All Divisions]";
            this.divisionLookUpEdit.Properties.ShowFooter = false;
            this.divisionLookUpEdit.Properties.ShowHeader = false;
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(155, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new System.Drawing.Point(137, 29);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.clientButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.clientButtonEdit.TabIndex = 3;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(6, 29);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client:";
            this.clientCheckEdit.Size = new System.Drawing.Size(75, 20);
            this.clientCheckEdit.TabIndex = 2;
            this.clientCheckEdit.CheckedChanged += new System.EventHandler(this.clientCheckEdit_CheckedChanged);
            // 
            // divisionCheckEdit
            // 
            this.divisionCheckEdit.Location = new System.Drawing.Point(6, 3);
            this.divisionCheckEdit.Name = "divisionCheckEdit";
            this.divisionCheckEdit.Properties.Caption = "Division:";
            this.divisionCheckEdit.Size = new System.Drawing.Size(75, 20);
            this.divisionCheckEdit.TabIndex = 0;
            this.divisionCheckEdit.CheckedChanged += new System.EventHandler(this.divisionCheckEdit_CheckedChanged);
            // 
            // responsiblePersonCheckEdit
            // 
            this.responsiblePersonCheckEdit.Location = new System.Drawing.Point(8, 105);
            this.responsiblePersonCheckEdit.Name = "responsiblePersonCheckEdit";
            this.responsiblePersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.responsiblePersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.responsiblePersonCheckEdit.TabIndex = 8;
            // 
            // responsiblePersonButtonEdit
            // 
            this.responsiblePersonButtonEdit.Enabled = false;
            this.responsiblePersonButtonEdit.Location = new System.Drawing.Point(135, 105);
            this.responsiblePersonButtonEdit.Name = "responsiblePersonButtonEdit";
            this.responsiblePersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.responsiblePersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.responsiblePersonButtonEdit.TabIndex = 9;
            // 
            // categoryLookUpEdit
            // 
            this.categoryLookUpEdit.Enabled = false;
            this.categoryLookUpEdit.Location = new System.Drawing.Point(442, 3);
            this.categoryLookUpEdit.Name = "categoryLookUpEdit";
            this.categoryLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.categoryLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 33, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.categoryLookUpEdit.Properties.DataSource = this.matterCategoryBindingSource;
            this.categoryLookUpEdit.Properties.DisplayMember = "Name";
            this.categoryLookUpEdit.Properties.NullText = "[All Matter Category]";
            this.categoryLookUpEdit.Properties.ValueMember = "Value";
            this.categoryLookUpEdit.Size = new System.Drawing.Size(180, 20);
            this.categoryLookUpEdit.TabIndex = 22;
            // 
            // matterCategoryBindingSource
            // 
            this.matterCategoryBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.PropertyValue);
            // 
            // categoryCheckEdit
            // 
            this.categoryCheckEdit.Location = new System.Drawing.Point(311, 3);
            this.categoryCheckEdit.Name = "categoryCheckEdit";
            this.categoryCheckEdit.Properties.Caption = "Matter Category:";
            this.categoryCheckEdit.Size = new System.Drawing.Size(110, 20);
            this.categoryCheckEdit.TabIndex = 21;
            // 
            // characteristicsCheckEdit
            // 
            this.characteristicsCheckEdit.Location = new System.Drawing.Point(311, 55);
            this.characteristicsCheckEdit.Name = "characteristicsCheckEdit";
            this.characteristicsCheckEdit.Properties.Caption = "Characteristics:";
            this.characteristicsCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.characteristicsCheckEdit.TabIndex = 25;
            // 
            // characteristicsLookUpEdit
            // 
            this.characteristicsLookUpEdit.Enabled = false;
            this.characteristicsLookUpEdit.Location = new System.Drawing.Point(442, 55);
            this.characteristicsLookUpEdit.Name = "characteristicsLookUpEdit";
            this.characteristicsLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.characteristicsLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.characteristicsLookUpEdit.Properties.DataSource = this.characteristicsBindingSource;
            this.characteristicsLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.characteristicsLookUpEdit.Properties.NullText = "[Show All Characteristics]";
            this.characteristicsLookUpEdit.Properties.ShowFooter = false;
            this.characteristicsLookUpEdit.Properties.ShowHeader = false;
            this.characteristicsLookUpEdit.Properties.ValueMember = "InternalValue";
            this.characteristicsLookUpEdit.Size = new System.Drawing.Size(180, 20);
            this.characteristicsLookUpEdit.TabIndex = 26;
            // 
            // characteristicsBindingSource
            // 
            this.characteristicsBindingSource.DataSource = typeof(LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.MatterCharacteristicsInfo);
            // 
            // statusesCheckedComboBox
            // 
            this.statusesCheckedComboBox.Enabled = false;
            this.statusesCheckedComboBox.Location = new System.Drawing.Point(442, 29);
            this.statusesCheckedComboBox.Name = "statusesCheckedComboBox";
            this.statusesCheckedComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusesCheckedComboBox.Properties.DataSource = this.statusBindingSource;
            this.statusesCheckedComboBox.Properties.DisplayMember = "DisplayName";
            this.statusesCheckedComboBox.Properties.ValueMember = "InternalValue";
            this.statusesCheckedComboBox.Size = new System.Drawing.Size(180, 20);
            this.statusesCheckedComboBox.TabIndex = 24;
            // 
            // statusBindingSource
            // 
            this.statusBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Constants.MatterStatusTypeInfo);
            // 
            // statusCheckEdit
            // 
            this.statusCheckEdit.Location = new System.Drawing.Point(311, 29);
            this.statusCheckEdit.Name = "statusCheckEdit";
            this.statusCheckEdit.Properties.Caption = "Matter Status:";
            this.statusCheckEdit.Size = new System.Drawing.Size(110, 20);
            this.statusCheckEdit.TabIndex = 23;
            // 
            // balancesAsAtDateEdit
            // 
            this.balancesAsAtDateEdit.EditValue = null;
            this.balancesAsAtDateEdit.Enabled = false;
            this.balancesAsAtDateEdit.Location = new System.Drawing.Point(137, 54);
            this.balancesAsAtDateEdit.Name = "balancesAsAtDateEdit";
            this.balancesAsAtDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.balancesAsAtDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.balancesAsAtDateEdit.Size = new System.Drawing.Size(155, 20);
            this.balancesAsAtDateEdit.TabIndex = 5;
            // 
            // balanceAsAtCheckEdit
            // 
            this.balanceAsAtCheckEdit.Location = new System.Drawing.Point(8, 55);
            this.balanceAsAtCheckEdit.Name = "balanceAsAtCheckEdit";
            this.balanceAsAtCheckEdit.Properties.Caption = "Balances As At:";
            this.balanceAsAtCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.balanceAsAtCheckEdit.TabIndex = 4;
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(8, 81);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.actingPersonCheckEdit.TabIndex = 6;
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Enabled = false;
            this.actingPersonButtonEdit.Location = new System.Drawing.Point(135, 80);
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingPersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.actingPersonButtonEdit.TabIndex = 7;
            // 
            // textClientBalanceOver
            // 
            this.textClientBalanceOver.Location = new System.Drawing.Point(180, 155);
            this.textClientBalanceOver.Name = "textClientBalanceOver";
            this.textClientBalanceOver.Size = new System.Drawing.Size(110, 20);
            this.textClientBalanceOver.TabIndex = 14;
            // 
            // textDebtorBalanceOver
            // 
            this.textDebtorBalanceOver.Location = new System.Drawing.Point(482, 160);
            this.textDebtorBalanceOver.Name = "textDebtorBalanceOver";
            this.textDebtorBalanceOver.Size = new System.Drawing.Size(142, 20);
            this.textDebtorBalanceOver.TabIndex = 36;
            // 
            // textDisbursementBalanceOver
            // 
            this.textDisbursementBalanceOver.Location = new System.Drawing.Point(482, 188);
            this.textDisbursementBalanceOver.Name = "textDisbursementBalanceOver";
            this.textDisbursementBalanceOver.Size = new System.Drawing.Size(140, 20);
            this.textDisbursementBalanceOver.TabIndex = 39;
            // 
            // textWIPBalanceOver
            // 
            this.textWIPBalanceOver.Location = new System.Drawing.Point(180, 184);
            this.textWIPBalanceOver.Name = "textWIPBalanceOver";
            this.textWIPBalanceOver.Size = new System.Drawing.Size(110, 20);
            this.textWIPBalanceOver.TabIndex = 17;
            // 
            // inactiveSinceCheckEdit
            // 
            this.inactiveSinceCheckEdit.Location = new System.Drawing.Point(648, 108);
            this.inactiveSinceCheckEdit.Name = "inactiveSinceCheckEdit";
            this.inactiveSinceCheckEdit.Properties.Caption = "Inactive Since:";
            this.inactiveSinceCheckEdit.Size = new System.Drawing.Size(104, 20);
            this.inactiveSinceCheckEdit.TabIndex = 43;
            this.inactiveSinceCheckEdit.Visible = false;
            // 
            // dateInactiveSince
            // 
            this.dateInactiveSince.EditValue = null;
            this.dateInactiveSince.Location = new System.Drawing.Point(747, 107);
            this.dateInactiveSince.Name = "dateInactiveSince";
            this.dateInactiveSince.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateInactiveSince.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateInactiveSince.Size = new System.Drawing.Size(111, 20);
            this.dateInactiveSince.TabIndex = 44;
            this.dateInactiveSince.Visible = false;
            // 
            // clientBalanceCheckEdit
            // 
            this.clientBalanceCheckEdit.Location = new System.Drawing.Point(8, 155);
            this.clientBalanceCheckEdit.Name = "clientBalanceCheckEdit";
            this.clientBalanceCheckEdit.Properties.Caption = "Client Balance:";
            this.clientBalanceCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.clientBalanceCheckEdit.TabIndex = 12;
            // 
            // cboClientBalComparison
            // 
            this.cboClientBalComparison.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboClientBalComparison.FormattingEnabled = true;
            this.cboClientBalComparison.Items.AddRange(new object[] {
            ">",
            "<",
            "!="});
            this.cboClientBalComparison.Location = new System.Drawing.Point(135, 154);
            this.cboClientBalComparison.Name = "cboClientBalComparison";
            this.cboClientBalComparison.Size = new System.Drawing.Size(39, 21);
            this.cboClientBalComparison.TabIndex = 13;
            // 
            // debtorBalCheckEdit
            // 
            this.debtorBalCheckEdit.Location = new System.Drawing.Point(313, 160);
            this.debtorBalCheckEdit.Name = "debtorBalCheckEdit";
            this.debtorBalCheckEdit.Properties.Caption = "Debtor Balance:";
            this.debtorBalCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.debtorBalCheckEdit.TabIndex = 34;
            // 
            // cboDebtorBalanceComparison
            // 
            this.cboDebtorBalanceComparison.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDebtorBalanceComparison.FormattingEnabled = true;
            this.cboDebtorBalanceComparison.Items.AddRange(new object[] {
            ">",
            "<",
            "!="});
            this.cboDebtorBalanceComparison.Location = new System.Drawing.Point(444, 159);
            this.cboDebtorBalanceComparison.Name = "cboDebtorBalanceComparison";
            this.cboDebtorBalanceComparison.Size = new System.Drawing.Size(32, 21);
            this.cboDebtorBalanceComparison.TabIndex = 35;
            // 
            // disbursementBalanceCheckEdit
            // 
            this.disbursementBalanceCheckEdit.Location = new System.Drawing.Point(313, 188);
            this.disbursementBalanceCheckEdit.Name = "disbursementBalanceCheckEdit";
            this.disbursementBalanceCheckEdit.Properties.Caption = "Disbursement Balance:";
            this.disbursementBalanceCheckEdit.Size = new System.Drawing.Size(132, 20);
            this.disbursementBalanceCheckEdit.TabIndex = 37;
            // 
            // cboDisbursementBalanceComparison
            // 
            this.cboDisbursementBalanceComparison.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDisbursementBalanceComparison.FormattingEnabled = true;
            this.cboDisbursementBalanceComparison.Items.AddRange(new object[] {
            ">",
            "<",
            "!="});
            this.cboDisbursementBalanceComparison.Location = new System.Drawing.Point(444, 187);
            this.cboDisbursementBalanceComparison.Name = "cboDisbursementBalanceComparison";
            this.cboDisbursementBalanceComparison.Size = new System.Drawing.Size(34, 21);
            this.cboDisbursementBalanceComparison.TabIndex = 38;
            // 
            // wipBalanceCheckEdit
            // 
            this.wipBalanceCheckEdit.Location = new System.Drawing.Point(8, 184);
            this.wipBalanceCheckEdit.Name = "wipBalanceCheckEdit";
            this.wipBalanceCheckEdit.Properties.Caption = "WIP Balance:";
            this.wipBalanceCheckEdit.Size = new System.Drawing.Size(103, 20);
            this.wipBalanceCheckEdit.TabIndex = 15;
            // 
            // cboWIPBalance
            //
            this.cboWIPBalance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWIPBalance.FormattingEnabled = true;
            this.cboWIPBalance.Items.AddRange(new object[] {
            ">",
            "<",
            "!="});
            this.cboWIPBalance.Location = new System.Drawing.Point(135, 182);
            this.cboWIPBalance.Name = "cboWIPBalance";
            this.cboWIPBalance.Size = new System.Drawing.Size(39, 21);
            this.cboWIPBalance.TabIndex = 16;
            // 
            // cboMatterCredits
            // 
            this.cboMatterCredits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMatterCredits.FormattingEnabled = true;
            this.cboMatterCredits.Items.AddRange(new object[] {
            ">",
            "<",
            "!="});
            this.cboMatterCredits.Location = new System.Drawing.Point(135, 210);
            this.cboMatterCredits.Name = "cboMatterCredits";
            this.cboMatterCredits.Size = new System.Drawing.Size(39, 21);
            this.cboMatterCredits.TabIndex = 19;
            // 
            // matterCreditsCheckEdit
            // 
            this.matterCreditsCheckEdit.Location = new System.Drawing.Point(8, 210);
            this.matterCreditsCheckEdit.Name = "matterCreditsCheckEdit";
            this.matterCreditsCheckEdit.Properties.Caption = "Matter Credits:";
            this.matterCreditsCheckEdit.Size = new System.Drawing.Size(132, 20);
            this.matterCreditsCheckEdit.TabIndex = 18;
            // 
            // textMatterCreditsOver
            // 
            this.textMatterCreditsOver.Location = new System.Drawing.Point(180, 210);
            this.textMatterCreditsOver.Name = "textMatterCreditsOver";
            this.textMatterCreditsOver.Size = new System.Drawing.Size(110, 20);
            this.textMatterCreditsOver.TabIndex = 20;
            // 
            // calculatedOutlayCheckEdit
            // 
            this.calculatedOutlayCheckEdit.Location = new System.Drawing.Point(313, 216);
            this.calculatedOutlayCheckEdit.Name = "calculatedOutlayCheckEdit";
            this.calculatedOutlayCheckEdit.Properties.Caption = "Calculated Outlay:";
            this.calculatedOutlayCheckEdit.Size = new System.Drawing.Size(132, 20);
            this.calculatedOutlayCheckEdit.TabIndex = 40;
            // 
            // cboCalculatedOutlayBalanceComparison
            // 
            this.cboCalculatedOutlayBalanceComparison.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCalculatedOutlayBalanceComparison.FormattingEnabled = true;
            this.cboCalculatedOutlayBalanceComparison.Items.AddRange(new object[] {
            ">",
            "<",
            "!="});
            this.cboCalculatedOutlayBalanceComparison.Location = new System.Drawing.Point(444, 215);
            this.cboCalculatedOutlayBalanceComparison.Name = "cboCalculatedOutlayBalanceComparison";
            this.cboCalculatedOutlayBalanceComparison.Size = new System.Drawing.Size(34, 21);
            this.cboCalculatedOutlayBalanceComparison.TabIndex = 41;
            // 
            // textCalculatedOutlayBalanceOver
            // 
            this.textCalculatedOutlayBalanceOver.Location = new System.Drawing.Point(482, 217);
            this.textCalculatedOutlayBalanceOver.Name = "textCalculatedOutlayBalanceOver";
            this.textCalculatedOutlayBalanceOver.Size = new System.Drawing.Size(140, 20);
            this.textCalculatedOutlayBalanceOver.TabIndex = 42;
            // 
            // departmentCheckEdit
            // 
            this.departmentCheckEdit.Location = new System.Drawing.Point(313, 107);
            this.departmentCheckEdit.Name = "departmentCheckEdit";
            this.departmentCheckEdit.Properties.Caption = "Department:";
            this.departmentCheckEdit.Size = new System.Drawing.Size(82, 20);
            this.departmentCheckEdit.TabIndex = 30;
            // 
            // departmentComboboxEdit
            // 
            this.departmentComboboxEdit.Location = new System.Drawing.Point(442, 107);
            this.departmentComboboxEdit.Name = "departmentComboboxEdit";
            this.departmentComboboxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.departmentComboboxEdit.Size = new System.Drawing.Size(180, 20);
            this.departmentComboboxEdit.TabIndex = 31;
            // 
            // matterCheckEdit
            // 
            this.matterCheckEdit.Location = new System.Drawing.Point(313, 132);
            this.matterCheckEdit.Name = "matterCheckEdit";
            this.matterCheckEdit.Properties.Caption = "Matter:";
            this.matterCheckEdit.Size = new System.Drawing.Size(82, 20);
            this.matterCheckEdit.TabIndex = 32;
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.Enabled = false;
            this.matterButtonEdit.Location = new System.Drawing.Point(442, 131);
            this.matterButtonEdit.Name = "matterButtonEdit";
            this.matterButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Size = new System.Drawing.Size(180, 20);
            this.matterButtonEdit.TabIndex = 33;
            // 
            // clientLabelCheckEdit
            // 
            this.clientLabelCheckEdit.Location = new System.Drawing.Point(648, 3);
            this.clientLabelCheckEdit.Name = "clientLabelCheckEdit";
            this.clientLabelCheckEdit.Properties.Caption = "Client Labels:";
            this.clientLabelCheckEdit.Size = new System.Drawing.Size(92, 20);
            this.clientLabelCheckEdit.TabIndex = 45;
            this.clientLabelCheckEdit.CheckedChanged += new System.EventHandler(this.clientLabelCheckEdit_CheckedChanged);
            // 
            // sortOrderLookUpEdit
            // 
            this.sortOrderLookUpEdit.Location = new System.Drawing.Point(648, 82);
            this.sortOrderLookUpEdit.Name = "sortOrderLookUpEdit";
            this.sortOrderLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sortOrderLookUpEdit.Size = new System.Drawing.Size(112, 20);
            this.sortOrderLookUpEdit.TabIndex = 29;
            // 
            // sortingLookUpEdit
            // 
            this.sortingLookUpEdit.Location = new System.Drawing.Point(442, 81);
            this.sortingLookUpEdit.Name = "sortingLookUpEdit";
            this.sortingLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sortingLookUpEdit.Size = new System.Drawing.Size(180, 20);
            this.sortingLookUpEdit.TabIndex = 28;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(313, 85);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(43, 13);
            this.labelControl1.TabIndex = 27;
            this.labelControl1.Text = "Order By";
            // 
            // clientPartnerCheckEdit
            // 
            this.clientPartnerCheckEdit.Location = new System.Drawing.Point(8, 129);
            this.clientPartnerCheckEdit.Name = "clientPartnerCheckEdit";
            this.clientPartnerCheckEdit.Properties.Caption = "Client Partner";
            this.clientPartnerCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.clientPartnerCheckEdit.TabIndex = 10;
            // 
            // clientPartnerButtonEdit
            // 
            this.clientPartnerButtonEdit.Enabled = false;
            this.clientPartnerButtonEdit.Location = new System.Drawing.Point(135, 129);
            this.clientPartnerButtonEdit.Name = "clientPartnerButtonEdit";
            this.clientPartnerButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientPartnerButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.clientPartnerButtonEdit.TabIndex = 11;
            // 
            // clientLabelsCheckedComboBoxEdit
            // 
            this.clientLabelsCheckedComboBoxEdit.EditValue = "";
            this.clientLabelsCheckedComboBoxEdit.Location = new System.Drawing.Point(746, 3);
            this.clientLabelsCheckedComboBoxEdit.Name = "clientLabelsCheckedComboBoxEdit";
            this.clientLabelsCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.clientLabelsCheckedComboBoxEdit.Properties.DataSource = this.clientLabelsBindingSource;
            this.clientLabelsCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.clientLabelsCheckedComboBoxEdit.Properties.ReadOnly = true;
            this.clientLabelsCheckedComboBoxEdit.Properties.ValueMember = "LabelID";
            this.clientLabelsCheckedComboBoxEdit.Size = new System.Drawing.Size(111, 20);
            this.clientLabelsCheckedComboBoxEdit.TabIndex = 47;
            // 
            // clientLabelsBindingSource
            // 
            this.clientLabelsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Label);
            // 
            // matterLabelFilterUserControl1
            // 
            this.matterLabelFilterUserControl1.Location = new System.Drawing.Point(642, 25);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new System.Drawing.Size(358, 56);
            this.matterLabelFilterUserControl1.TabIndex = 48;
            // 
            // MattersReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.clientLabelsCheckedComboBoxEdit);
            this.Controls.Add(this.clientPartnerCheckEdit);
            this.Controls.Add(this.clientPartnerButtonEdit);
            this.Controls.Add(this.sortOrderLookUpEdit);
            this.Controls.Add(this.sortingLookUpEdit);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.clientLabelCheckEdit);
            this.Controls.Add(this.matterButtonEdit);
            this.Controls.Add(this.matterCheckEdit);
            this.Controls.Add(this.departmentComboboxEdit);
            this.Controls.Add(this.departmentCheckEdit);
            this.Controls.Add(this.textCalculatedOutlayBalanceOver);
            this.Controls.Add(this.cboCalculatedOutlayBalanceComparison);
            this.Controls.Add(this.calculatedOutlayCheckEdit);
            this.Controls.Add(this.cboMatterCredits);
            this.Controls.Add(this.matterCreditsCheckEdit);
            this.Controls.Add(this.textMatterCreditsOver);
            this.Controls.Add(this.cboWIPBalance);
            this.Controls.Add(this.wipBalanceCheckEdit);
            this.Controls.Add(this.cboDisbursementBalanceComparison);
            this.Controls.Add(this.disbursementBalanceCheckEdit);
            this.Controls.Add(this.cboDebtorBalanceComparison);
            this.Controls.Add(this.debtorBalCheckEdit);
            this.Controls.Add(this.cboClientBalComparison);
            this.Controls.Add(this.clientBalanceCheckEdit);
            this.Controls.Add(this.dateInactiveSince);
            this.Controls.Add(this.inactiveSinceCheckEdit);
            this.Controls.Add(this.textWIPBalanceOver);
            this.Controls.Add(this.textDisbursementBalanceOver);
            this.Controls.Add(this.textDebtorBalanceOver);
            this.Controls.Add(this.textClientBalanceOver);
            this.Controls.Add(this.actingPersonButtonEdit);
            this.Controls.Add(this.actingPersonCheckEdit);
            this.Controls.Add(this.balancesAsAtDateEdit);
            this.Controls.Add(this.balanceAsAtCheckEdit);
            this.Controls.Add(this.statusesCheckedComboBox);
            this.Controls.Add(this.statusCheckEdit);
            this.Controls.Add(this.categoryLookUpEdit);
            this.Controls.Add(this.categoryCheckEdit);
            this.Controls.Add(this.characteristicsCheckEdit);
            this.Controls.Add(this.responsiblePersonCheckEdit);
            this.Controls.Add(this.responsiblePersonButtonEdit);
            this.Controls.Add(this.divisionCheckEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.characteristicsLookUpEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.Controls.Add(this.matterLabelFilterUserControl1);
            this.MinimumSize = new System.Drawing.Size(743, 221);
            this.Name = "MattersReportParameterView";
            this.Size = new System.Drawing.Size(1165, 244);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusesCheckedComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.balancesAsAtDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.balancesAsAtDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textClientBalanceOver.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textDebtorBalanceOver.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textDisbursementBalanceOver.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textWIPBalanceOver.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inactiveSinceCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateInactiveSince.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateInactiveSince.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientBalanceCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorBalCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementBalanceCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wipBalanceCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCreditsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textMatterCreditsOver.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calculatedOutlayCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textCalculatedOutlayBalanceOver.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboboxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sortOrderLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sortingLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource formattedJournalBindingSource;

        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.CheckEdit divisionCheckEdit;
        private System.Windows.Forms.BindingSource criteriaBindingSource;
        private DevExpress.XtraEditors.CheckEdit responsiblePersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit responsiblePersonButtonEdit;
        private DevExpress.XtraEditors.LookUpEdit categoryLookUpEdit;
        private System.Windows.Forms.BindingSource matterCategoryBindingSource;
        private DevExpress.XtraEditors.CheckEdit categoryCheckEdit;
        private DevExpress.XtraEditors.CheckEdit characteristicsCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit characteristicsLookUpEdit;
        private System.Windows.Forms.BindingSource characteristicsBindingSource;
        private DevExpress.XtraEditors.CheckedComboBoxEdit statusesCheckedComboBox;
        private System.Windows.Forms.BindingSource statusBindingSource;
        private DevExpress.XtraEditors.CheckEdit statusCheckEdit;
        private DevExpress.XtraEditors.DateEdit balancesAsAtDateEdit;
        private DevExpress.XtraEditors.CheckEdit balanceAsAtCheckEdit;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.TextEdit textClientBalanceOver;
        private DevExpress.XtraEditors.TextEdit textDebtorBalanceOver;
        private DevExpress.XtraEditors.TextEdit textDisbursementBalanceOver;
        private DevExpress.XtraEditors.TextEdit textWIPBalanceOver;
        private DevExpress.XtraEditors.CheckEdit inactiveSinceCheckEdit;
        private DevExpress.XtraEditors.DateEdit dateInactiveSince;
        private DevExpress.XtraEditors.CheckEdit clientBalanceCheckEdit;
        private System.Windows.Forms.ComboBox cboClientBalComparison;
        private DevExpress.XtraEditors.CheckEdit debtorBalCheckEdit;
        private System.Windows.Forms.ComboBox cboDebtorBalanceComparison;
        private DevExpress.XtraEditors.CheckEdit disbursementBalanceCheckEdit;
        private System.Windows.Forms.ComboBox cboDisbursementBalanceComparison;
        private DevExpress.XtraEditors.CheckEdit wipBalanceCheckEdit;
        private System.Windows.Forms.ComboBox cboWIPBalance;
        private System.Windows.Forms.ComboBox cboMatterCredits;
        private DevExpress.XtraEditors.CheckEdit matterCreditsCheckEdit;
        private DevExpress.XtraEditors.TextEdit textMatterCreditsOver;
        private DevExpress.XtraEditors.CheckEdit calculatedOutlayCheckEdit;
        private System.Windows.Forms.ComboBox cboCalculatedOutlayBalanceComparison;
        private DevExpress.XtraEditors.TextEdit textCalculatedOutlayBalanceOver;
        private DevExpress.XtraEditors.CheckEdit departmentCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit departmentComboboxEdit;
        private DevExpress.XtraEditors.CheckEdit matterCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.CheckEdit clientLabelCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit sortOrderLookUpEdit;
        private DevExpress.XtraEditors.ComboBoxEdit sortingLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit clientPartnerCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientPartnerButtonEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit clientLabelsCheckedComboBoxEdit;
        private System.Windows.Forms.BindingSource clientLabelsBindingSource;
        private LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl matterLabelFilterUserControl1;

    }
}
