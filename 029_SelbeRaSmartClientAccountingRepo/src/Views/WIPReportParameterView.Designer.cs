namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    partial class WIPReportParameterView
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
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WIPReportParameterView));
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            this.datePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.minDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.maxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.categoryLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource( this.components );
            this.employeeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.employeeButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource( this.components );
            this.showCommentsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.matterButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.matterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.statusCheckedComboBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.billingStatusBindingSource = new System.Windows.Forms.BindingSource( this.components );
            this.statusUpdatedPeriodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.statusUpdatedPeriodPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.statusUpdatedMinDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.statusUpdatedMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.entryTypeCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.taskTypeCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.taskTypeBindingSource = new System.Windows.Forms.BindingSource( this.components );
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.billingStatusCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.useBillingAmountCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.calcUnbilledWIPTotalCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.showDeletedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.createdByButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.createdByCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.createdOnPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.createdOnMinDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.createdOnMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.billingContactCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.billingContactButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.labelTokenEdit = new DevExpress.XtraEditors.TokenEdit();
            this.clientLabelCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientPartnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientPartnerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            ( (System.ComponentModel.ISupportInitialize)( this.ValidationProvider ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.ErrorProvider ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.datePanelControl ) ).BeginInit();
            this.datePanelControl.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.minDateEdit.Properties.CalendarTimeProperties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.minDateEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.maxDateEdit.Properties.CalendarTimeProperties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.maxDateEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.categoryLookUpEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.matterCategoryBindingSource ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.employeeCheckEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.employeeButtonEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clientCheckEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clientButtonEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.divisionLookUpEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.divisionsBindingSource ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.showCommentsCheckEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.checkEdit1.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.matterButtonEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.matterCheckEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.responsiblePersonCheckEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.responsiblePersonButtonEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.statusCheckedComboBox.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.billingStatusBindingSource ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.statusUpdatedPeriodCheckEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.statusUpdatedPeriodPanelControl ) ).BeginInit();
            this.statusUpdatedPeriodPanelControl.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.statusUpdatedMinDateEdit.Properties.CalendarTimeProperties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.statusUpdatedMinDateEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.statusUpdatedMaxDateEdit.Properties.CalendarTimeProperties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.statusUpdatedMaxDateEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupingComboBoxEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.entryTypeCheckedComboBoxEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.taskTypeCheckedComboBoxEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.taskTypeBindingSource ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.billingStatusCheckedComboBoxEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.useBillingAmountCheckEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.actingPersonButtonEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.actingPersonCheckEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.calcUnbilledWIPTotalCheckEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.showDeletedCheckEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.createdByButtonEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.createdByCheckEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.createdOnPanelControl ) ).BeginInit();
            this.createdOnPanelControl.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.createdOnMinDateEdit.Properties.CalendarTimeProperties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.createdOnMinDateEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.createdOnMaxDateEdit.Properties.CalendarTimeProperties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.createdOnMaxDateEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.billingContactCheckEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.billingContactButtonEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.labelTokenEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clientLabelCheckEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clientPartnerCheckEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clientPartnerButtonEdit.Properties ) ).BeginInit();
            this.SuspendLayout();
            // 
            // datePanelControl
            // 
            this.datePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.datePanelControl.Controls.Add( this.minDateEdit );
            this.datePanelControl.Controls.Add( this.maxDateEdit );
            this.datePanelControl.Location = new System.Drawing.Point( 448, 3 );
            this.datePanelControl.Name = "datePanelControl";
            this.datePanelControl.Size = new System.Drawing.Size( 180, 20 );
            this.datePanelControl.TabIndex = 19;
            // 
            // minDateEdit
            // 
            this.minDateEdit.EditValue = null;
            this.minDateEdit.Location = new System.Drawing.Point( 0, 0 );
            this.minDateEdit.Name = "minDateEdit";
            this.minDateEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.minDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.minDateEdit.Properties.NullText = "[Anytime]";
            this.minDateEdit.Size = new System.Drawing.Size( 87, 20 );
            this.minDateEdit.TabIndex = 0;
            // 
            // maxDateEdit
            // 
            this.maxDateEdit.EditValue = null;
            this.maxDateEdit.Location = new System.Drawing.Point( 93, 0 );
            this.maxDateEdit.Name = "maxDateEdit";
            this.maxDateEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.maxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.maxDateEdit.Properties.NullText = "[Anytime]";
            this.maxDateEdit.Size = new System.Drawing.Size( 87, 20 );
            this.maxDateEdit.TabIndex = 1;
            // 
            // categoryLookUpEdit
            // 
            this.categoryLookUpEdit.Location = new System.Drawing.Point( 132, 29 );
            this.categoryLookUpEdit.Name = "categoryLookUpEdit";
            this.categoryLookUpEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.categoryLookUpEdit.Properties.Columns.AddRange( new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 33, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)} );
            this.categoryLookUpEdit.Properties.DataSource = this.matterCategoryBindingSource;
            this.categoryLookUpEdit.Properties.DisplayMember = "Name";
            this.categoryLookUpEdit.Properties.NullText = "[All Matter Categories]";
            this.categoryLookUpEdit.Properties.ValueMember = "Value";
            this.categoryLookUpEdit.Size = new System.Drawing.Size( 155, 20 );
            this.categoryLookUpEdit.TabIndex = 3;
            // 
            // matterCategoryBindingSource
            // 
            this.matterCategoryBindingSource.DataSource = typeof( LANBEREX.Infrastructure.Domain.PropertyValue );
            // 
            // employeeCheckEdit
            // 
            this.employeeCheckEdit.Location = new System.Drawing.Point( 3, 107 );
            this.employeeCheckEdit.Name = "employeeCheckEdit";
            this.employeeCheckEdit.Properties.Caption = "Fee Earner:";
            this.employeeCheckEdit.Size = new System.Drawing.Size( 91, 20 );
            this.employeeCheckEdit.TabIndex = 8;
            // 
            // employeeButtonEdit
            // 
            this.employeeButtonEdit.Enabled = false;
            this.employeeButtonEdit.Location = new System.Drawing.Point( 132, 107 );
            this.employeeButtonEdit.Name = "employeeButtonEdit";
            this.employeeButtonEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.employeeButtonEdit.Size = new System.Drawing.Size( 155, 20 );
            this.employeeButtonEdit.TabIndex = 9;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point( 3, 55 );
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client";
            this.clientCheckEdit.Size = new System.Drawing.Size( 75, 20 );
            this.clientCheckEdit.TabIndex = 4;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new System.Drawing.Point( 132, 55 );
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.clientButtonEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.clientButtonEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.clientButtonEdit.Size = new System.Drawing.Size( 155, 20 );
            this.clientButtonEdit.TabIndex = 5;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point( 132, 3 );
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.divisionLookUpEdit.Properties.Columns.AddRange( new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)} );
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Properties.ShowFooter = false;
            this.divisionLookUpEdit.Properties.ShowHeader = false;
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size( 155, 20 );
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof( LANBEREX.Infrastructure.Domain.Division );
            // 
            // showCommentsCheckEdit
            // 
            this.showCommentsCheckEdit.EditValue = true;
            this.showCommentsCheckEdit.Location = new System.Drawing.Point( 640, 54 );
            this.showCommentsCheckEdit.Name = "showCommentsCheckEdit";
            this.showCommentsCheckEdit.Properties.Caption = "&Show matter comments";
            this.showCommentsCheckEdit.Size = new System.Drawing.Size( 170, 20 );
            this.showCommentsCheckEdit.TabIndex = 37;
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point( 640, 29 );
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "&Show detailed listing";
            this.checkEdit1.Size = new System.Drawing.Size( 149, 20 );
            this.checkEdit1.TabIndex = 36;
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.Enabled = false;
            this.matterButtonEdit.Location = new System.Drawing.Point( 132, 133 );
            this.matterButtonEdit.Name = "matterButtonEdit";
            this.matterButtonEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.matterButtonEdit.Size = new System.Drawing.Size( 155, 20 );
            this.matterButtonEdit.TabIndex = 11;
            // 
            // matterCheckEdit
            // 
            this.matterCheckEdit.Location = new System.Drawing.Point( 3, 133 );
            this.matterCheckEdit.Name = "matterCheckEdit";
            this.matterCheckEdit.Properties.Caption = "Matter:";
            this.matterCheckEdit.Size = new System.Drawing.Size( 91, 20 );
            this.matterCheckEdit.TabIndex = 10;
            // 
            // responsiblePersonCheckEdit
            // 
            this.responsiblePersonCheckEdit.Location = new System.Drawing.Point( 3, 159 );
            this.responsiblePersonCheckEdit.Name = "responsiblePersonCheckEdit";
            this.responsiblePersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.responsiblePersonCheckEdit.Size = new System.Drawing.Size( 123, 20 );
            this.responsiblePersonCheckEdit.TabIndex = 12;
            // 
            // responsiblePersonButtonEdit
            // 
            this.responsiblePersonButtonEdit.Enabled = false;
            this.responsiblePersonButtonEdit.Location = new System.Drawing.Point( 132, 159 );
            this.responsiblePersonButtonEdit.Name = "responsiblePersonButtonEdit";
            this.responsiblePersonButtonEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.responsiblePersonButtonEdit.Size = new System.Drawing.Size( 155, 20 );
            this.responsiblePersonButtonEdit.TabIndex = 13;
            // 
            // statusCheckedComboBox
            // 
            this.statusCheckedComboBox.EditValue = "Finalised, Pending";
            this.statusCheckedComboBox.Location = new System.Drawing.Point( 448, 159 );
            this.statusCheckedComboBox.Name = "statusCheckedComboBox";
            this.statusCheckedComboBox.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.statusCheckedComboBox.Properties.Items.AddRange( new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Finalised", "Finalised", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Pending", "Pending", System.Windows.Forms.CheckState.Checked)} );
            this.statusCheckedComboBox.Size = new System.Drawing.Size( 180, 20 );
            this.statusCheckedComboBox.TabIndex = 29;
            // 
            // billingStatusBindingSource
            // 
            this.billingStatusBindingSource.DataSource = typeof( LANBEREX.Accounting.Interface.Constants.BillingStatusTypeInfo );
            // 
            // statusUpdatedPeriodCheckEdit
            // 
            this.statusUpdatedPeriodCheckEdit.Location = new System.Drawing.Point( 304, 55 );
            this.statusUpdatedPeriodCheckEdit.Name = "statusUpdatedPeriodCheckEdit";
            this.statusUpdatedPeriodCheckEdit.Properties.Caption = "Updated Between:";
            this.statusUpdatedPeriodCheckEdit.Size = new System.Drawing.Size( 138, 20 );
            toolTipTitleItem1.Text = "Billing Status Updated Between";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Only show time entries where its billing status was last updated between these dat" +
    "es.";
            superToolTip1.Items.Add( toolTipTitleItem1 );
            superToolTip1.Items.Add( toolTipItem1 );
            this.statusUpdatedPeriodCheckEdit.SuperTip = superToolTip1;
            this.statusUpdatedPeriodCheckEdit.TabIndex = 22;
            // 
            // statusUpdatedPeriodPanelControl
            // 
            this.statusUpdatedPeriodPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.statusUpdatedPeriodPanelControl.Controls.Add( this.statusUpdatedMinDateEdit );
            this.statusUpdatedPeriodPanelControl.Controls.Add( this.statusUpdatedMaxDateEdit );
            this.statusUpdatedPeriodPanelControl.Enabled = false;
            this.statusUpdatedPeriodPanelControl.Location = new System.Drawing.Point( 448, 55 );
            this.statusUpdatedPeriodPanelControl.Name = "statusUpdatedPeriodPanelControl";
            this.statusUpdatedPeriodPanelControl.Size = new System.Drawing.Size( 180, 20 );
            this.statusUpdatedPeriodPanelControl.TabIndex = 23;
            // 
            // statusUpdatedMinDateEdit
            // 
            this.statusUpdatedMinDateEdit.EditValue = null;
            this.statusUpdatedMinDateEdit.Location = new System.Drawing.Point( 0, 0 );
            this.statusUpdatedMinDateEdit.Name = "statusUpdatedMinDateEdit";
            this.statusUpdatedMinDateEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.statusUpdatedMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.statusUpdatedMinDateEdit.Properties.NullText = "[Anytime]";
            this.statusUpdatedMinDateEdit.Size = new System.Drawing.Size( 87, 20 );
            this.statusUpdatedMinDateEdit.TabIndex = 0;
            // 
            // statusUpdatedMaxDateEdit
            // 
            this.statusUpdatedMaxDateEdit.EditValue = null;
            this.statusUpdatedMaxDateEdit.Location = new System.Drawing.Point( 93, 0 );
            this.statusUpdatedMaxDateEdit.Name = "statusUpdatedMaxDateEdit";
            this.statusUpdatedMaxDateEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.statusUpdatedMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.statusUpdatedMaxDateEdit.Properties.NullText = "[Anytime]";
            this.statusUpdatedMaxDateEdit.Size = new System.Drawing.Size( 87, 20 );
            this.statusUpdatedMaxDateEdit.TabIndex = 1;
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "";
            this.groupingComboBoxEdit.Location = new System.Drawing.Point( 705, 3 );
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.groupingComboBoxEdit.Properties.Items.AddRange( new object[] {
            "Acting Person, then by Client",
            "Acting Person, then by Matter",
            "Client",
            "Invoice Age",
            "Responsible Person, then by Client",
            "Responsible Person, then by Matter"} );
            this.groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.groupingComboBoxEdit.Size = new System.Drawing.Size( 162, 20 );
            this.groupingComboBoxEdit.TabIndex = 35;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point( 642, 6 );
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size( 48, 13 );
            this.labelControl2.TabIndex = 34;
            this.labelControl2.Text = "Group By:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point( 5, 6 );
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size( 40, 13 );
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Division:";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point( 5, 32 );
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size( 84, 13 );
            this.labelControl3.TabIndex = 2;
            this.labelControl3.Text = "Matter Category:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point( 306, 6 );
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size( 107, 13 );
            this.labelControl4.TabIndex = 19;
            this.labelControl4.Text = "Entry Dated Between:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point( 306, 162 );
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size( 64, 13 );
            this.labelControl5.TabIndex = 28;
            this.labelControl5.Text = "Entry Status:";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point( 306, 32 );
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size( 64, 13 );
            this.labelControl6.TabIndex = 20;
            this.labelControl6.Text = "Billing Status:";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point( 306, 110 );
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size( 57, 13 );
            this.labelControl7.TabIndex = 24;
            this.labelControl7.Text = "Entry Type:";
            // 
            // entryTypeCheckedComboBoxEdit
            // 
            this.entryTypeCheckedComboBoxEdit.Location = new System.Drawing.Point( 448, 107 );
            this.entryTypeCheckedComboBoxEdit.Name = "entryTypeCheckedComboBoxEdit";
            this.entryTypeCheckedComboBoxEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.entryTypeCheckedComboBoxEdit.Properties.DisplayMember = "DisplayName";
            this.entryTypeCheckedComboBoxEdit.Properties.NullValuePrompt = "[Show All]";
            this.entryTypeCheckedComboBoxEdit.Properties.ValueMember = "InternalValue";
            this.entryTypeCheckedComboBoxEdit.Size = new System.Drawing.Size( 180, 20 );
            this.entryTypeCheckedComboBoxEdit.TabIndex = 25;
            // 
            // taskTypeCheckedComboBoxEdit
            // 
            this.taskTypeCheckedComboBoxEdit.Location = new System.Drawing.Point( 448, 133 );
            this.taskTypeCheckedComboBoxEdit.Name = "taskTypeCheckedComboBoxEdit";
            this.taskTypeCheckedComboBoxEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.taskTypeCheckedComboBoxEdit.Properties.DataSource = this.taskTypeBindingSource;
            this.taskTypeCheckedComboBoxEdit.Properties.DisplayMember = "TaskTypeName";
            this.taskTypeCheckedComboBoxEdit.Properties.NullText = "[Show All]";
            this.taskTypeCheckedComboBoxEdit.Properties.NullValuePrompt = "[Show All]";
            this.taskTypeCheckedComboBoxEdit.Properties.ValueMember = "TaskTypeID";
            this.taskTypeCheckedComboBoxEdit.Size = new System.Drawing.Size( 180, 20 );
            this.taskTypeCheckedComboBoxEdit.TabIndex = 27;
            // 
            // taskTypeBindingSource
            // 
            this.taskTypeBindingSource.DataSource = typeof( LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedTaskType );
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point( 306, 136 );
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size( 53, 13 );
            this.labelControl8.TabIndex = 26;
            this.labelControl8.Text = "Task Type:";
            // 
            // billingStatusCheckedComboBoxEdit
            // 
            this.billingStatusCheckedComboBoxEdit.Location = new System.Drawing.Point( 448, 29 );
            this.billingStatusCheckedComboBoxEdit.Name = "billingStatusCheckedComboBoxEdit";
            this.billingStatusCheckedComboBoxEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.billingStatusCheckedComboBoxEdit.Properties.DataSource = this.billingStatusBindingSource;
            this.billingStatusCheckedComboBoxEdit.Properties.DisplayMember = "DisplayName";
            this.billingStatusCheckedComboBoxEdit.Properties.NullText = "[Show All]";
            this.billingStatusCheckedComboBoxEdit.Properties.NullValuePrompt = "[Show All]";
            this.billingStatusCheckedComboBoxEdit.Properties.ValueMember = "InternalValue";
            this.billingStatusCheckedComboBoxEdit.Size = new System.Drawing.Size( 180, 20 );
            this.billingStatusCheckedComboBoxEdit.TabIndex = 21;
            // 
            // useBillingAmountCheckEdit
            // 
            this.useBillingAmountCheckEdit.Location = new System.Drawing.Point( 640, 79 );
            this.useBillingAmountCheckEdit.Name = "useBillingAmountCheckEdit";
            this.useBillingAmountCheckEdit.Properties.Caption = "Report on Billing Amount if Present";
            this.useBillingAmountCheckEdit.Size = new System.Drawing.Size( 199, 20 );
            toolTipTitleItem2.Text = "Report on Billing Amount if Present";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = resources.GetString( "toolTipItem2.Text" );
            superToolTip2.Items.Add( toolTipTitleItem2 );
            superToolTip2.Items.Add( toolTipItem2 );
            this.useBillingAmountCheckEdit.SuperTip = superToolTip2;
            this.useBillingAmountCheckEdit.TabIndex = 38;
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Enabled = false;
            this.actingPersonButtonEdit.Location = new System.Drawing.Point( 132, 185 );
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.actingPersonButtonEdit.Size = new System.Drawing.Size( 155, 20 );
            this.actingPersonButtonEdit.TabIndex = 15;
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.Location = new System.Drawing.Point( 3, 185 );
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size( 123, 20 );
            this.actingPersonCheckEdit.TabIndex = 14;
            // 
            // calcUnbilledWIPTotalCheckEdit
            // 
            this.calcUnbilledWIPTotalCheckEdit.Location = new System.Drawing.Point( 640, 104 );
            this.calcUnbilledWIPTotalCheckEdit.Name = "calcUnbilledWIPTotalCheckEdit";
            this.calcUnbilledWIPTotalCheckEdit.Properties.Caption = "Calculate Matter Unbilled WIP Total";
            this.calcUnbilledWIPTotalCheckEdit.Size = new System.Drawing.Size( 199, 20 );
            toolTipTitleItem3.Text = "Calculate Matter Unbilled WIP Total";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "When checked, the total unbilled WIP for each matter will be calculated. Dependin" +
    "g on the Work Items Report template used, it can be shown on the report.";
            superToolTip3.Items.Add( toolTipTitleItem3 );
            superToolTip3.Items.Add( toolTipItem3 );
            this.calcUnbilledWIPTotalCheckEdit.SuperTip = superToolTip3;
            this.calcUnbilledWIPTotalCheckEdit.TabIndex = 39;
            // 
            // showDeletedCheckEdit
            // 
            this.showDeletedCheckEdit.Location = new System.Drawing.Point( 640, 129 );
            this.showDeletedCheckEdit.Name = "showDeletedCheckEdit";
            this.showDeletedCheckEdit.Properties.Caption = "Include deleted entries";
            this.showDeletedCheckEdit.Size = new System.Drawing.Size( 199, 20 );
            toolTipTitleItem4.Text = "Calculate Matter Unbilled WIP Total";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Include entries that have been deleted on the report.";
            superToolTip4.Items.Add( toolTipTitleItem4 );
            superToolTip4.Items.Add( toolTipItem4 );
            this.showDeletedCheckEdit.SuperTip = superToolTip4;
            this.showDeletedCheckEdit.TabIndex = 40;
            // 
            // createdByButtonEdit
            // 
            this.createdByButtonEdit.Enabled = false;
            this.createdByButtonEdit.Location = new System.Drawing.Point( 448, 185 );
            this.createdByButtonEdit.Name = "createdByButtonEdit";
            this.createdByButtonEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.createdByButtonEdit.Size = new System.Drawing.Size( 180, 20 );
            this.createdByButtonEdit.TabIndex = 31;
            // 
            // createdByCheckEdit
            // 
            this.createdByCheckEdit.Location = new System.Drawing.Point( 303, 185 );
            this.createdByCheckEdit.Name = "createdByCheckEdit";
            this.createdByCheckEdit.Properties.Caption = "Created By:";
            this.createdByCheckEdit.Size = new System.Drawing.Size( 91, 20 );
            this.createdByCheckEdit.TabIndex = 30;
            // 
            // createdOnPanelControl
            // 
            this.createdOnPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.createdOnPanelControl.Controls.Add( this.createdOnMinDateEdit );
            this.createdOnPanelControl.Controls.Add( this.createdOnMaxDateEdit );
            this.createdOnPanelControl.Location = new System.Drawing.Point( 448, 211 );
            this.createdOnPanelControl.Name = "createdOnPanelControl";
            this.createdOnPanelControl.Size = new System.Drawing.Size( 180, 20 );
            this.createdOnPanelControl.TabIndex = 33;
            // 
            // createdOnMinDateEdit
            // 
            this.createdOnMinDateEdit.EditValue = null;
            this.createdOnMinDateEdit.Location = new System.Drawing.Point( 0, 0 );
            this.createdOnMinDateEdit.Name = "createdOnMinDateEdit";
            this.createdOnMinDateEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.createdOnMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.createdOnMinDateEdit.Properties.NullText = "[Anytime]";
            this.createdOnMinDateEdit.Size = new System.Drawing.Size( 87, 20 );
            this.createdOnMinDateEdit.TabIndex = 0;
            // 
            // createdOnMaxDateEdit
            // 
            this.createdOnMaxDateEdit.EditValue = null;
            this.createdOnMaxDateEdit.Location = new System.Drawing.Point( 93, 0 );
            this.createdOnMaxDateEdit.Name = "createdOnMaxDateEdit";
            this.createdOnMaxDateEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.createdOnMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.createdOnMaxDateEdit.Properties.NullText = "[Anytime]";
            this.createdOnMaxDateEdit.Size = new System.Drawing.Size( 87, 20 );
            this.createdOnMaxDateEdit.TabIndex = 1;
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point( 306, 214 );
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size( 88, 13 );
            this.labelControl9.TabIndex = 32;
            this.labelControl9.Text = "Created Between:";
            // 
            // billingContactCheckEdit
            // 
            this.billingContactCheckEdit.Location = new System.Drawing.Point( 3, 211 );
            this.billingContactCheckEdit.Name = "billingContactCheckEdit";
            this.billingContactCheckEdit.Properties.Caption = "Billing Contact:";
            this.billingContactCheckEdit.Size = new System.Drawing.Size( 123, 20 );
            this.billingContactCheckEdit.TabIndex = 16;
            // 
            // billingContactButtonEdit
            // 
            this.billingContactButtonEdit.Enabled = false;
            this.billingContactButtonEdit.Location = new System.Drawing.Point( 132, 211 );
            this.billingContactButtonEdit.Name = "billingContactButtonEdit";
            this.billingContactButtonEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.billingContactButtonEdit.Size = new System.Drawing.Size( 155, 20 );
            this.billingContactButtonEdit.TabIndex = 17;
            // 
            // labelTokenEdit
            // 
            this.labelTokenEdit.Enabled = false;
            this.labelTokenEdit.Location = new System.Drawing.Point( 132, 81 );
            this.labelTokenEdit.Name = "labelTokenEdit";
            this.labelTokenEdit.Properties.Separators.AddRange( new string[] {
            ","} );
            this.labelTokenEdit.Size = new System.Drawing.Size( 155, 20 );
            this.labelTokenEdit.TabIndex = 7;
            // 
            // clientLabelCheckEdit
            // 
            this.clientLabelCheckEdit.Location = new System.Drawing.Point( 3, 81 );
            this.clientLabelCheckEdit.Name = "clientLabelCheckEdit";
            this.clientLabelCheckEdit.Properties.Caption = "Client Labels";
            this.clientLabelCheckEdit.Size = new System.Drawing.Size( 91, 20 );
            this.clientLabelCheckEdit.TabIndex = 6;
            // 
            // clientPartnerCheckEdit
            // 
            this.clientPartnerCheckEdit.Location = new System.Drawing.Point( 3, 237 );
            this.clientPartnerCheckEdit.Name = "clientPartnerCheckEdit";
            this.clientPartnerCheckEdit.Properties.Caption = "Client Partner:";
            this.clientPartnerCheckEdit.Size = new System.Drawing.Size( 123, 20 );
            this.clientPartnerCheckEdit.TabIndex = 18;
            // 
            // clientPartnerButtonEdit
            // 
            this.clientPartnerButtonEdit.Enabled = false;
            this.clientPartnerButtonEdit.Location = new System.Drawing.Point( 132, 237 );
            this.clientPartnerButtonEdit.Name = "clientPartnerButtonEdit";
            this.clientPartnerButtonEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.clientPartnerButtonEdit.Size = new System.Drawing.Size( 155, 20 );
            this.clientPartnerButtonEdit.TabIndex = 19;
            // 
            // WIPReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add( this.clientPartnerCheckEdit );
            this.Controls.Add( this.clientPartnerButtonEdit );
            this.Controls.Add( this.labelTokenEdit );
            this.Controls.Add( this.billingContactCheckEdit );
            this.Controls.Add( this.billingContactButtonEdit );
            this.Controls.Add( this.showDeletedCheckEdit );
            this.Controls.Add( this.calcUnbilledWIPTotalCheckEdit );
            this.Controls.Add( this.useBillingAmountCheckEdit );
            this.Controls.Add( this.taskTypeCheckedComboBoxEdit );
            this.Controls.Add( this.labelControl8 );
            this.Controls.Add( this.entryTypeCheckedComboBoxEdit );
            this.Controls.Add( this.labelControl7 );
            this.Controls.Add( this.labelControl6 );
            this.Controls.Add( this.labelControl5 );
            this.Controls.Add( this.labelControl9 );
            this.Controls.Add( this.labelControl4 );
            this.Controls.Add( this.labelControl3 );
            this.Controls.Add( this.labelControl1 );
            this.Controls.Add( this.groupingComboBoxEdit );
            this.Controls.Add( this.labelControl2 );
            this.Controls.Add( this.billingStatusCheckedComboBoxEdit );
            this.Controls.Add( this.statusCheckedComboBox );
            this.Controls.Add( this.actingPersonCheckEdit );
            this.Controls.Add( this.responsiblePersonCheckEdit );
            this.Controls.Add( this.actingPersonButtonEdit );
            this.Controls.Add( this.responsiblePersonButtonEdit );
            this.Controls.Add( this.createdOnPanelControl );
            this.Controls.Add( this.statusUpdatedPeriodPanelControl );
            this.Controls.Add( this.datePanelControl );
            this.Controls.Add( this.categoryLookUpEdit );
            this.Controls.Add( this.matterCheckEdit );
            this.Controls.Add( this.createdByCheckEdit );
            this.Controls.Add( this.employeeCheckEdit );
            this.Controls.Add( this.matterButtonEdit );
            this.Controls.Add( this.createdByButtonEdit );
            this.Controls.Add( this.employeeButtonEdit );
            this.Controls.Add( this.statusUpdatedPeriodCheckEdit );
            this.Controls.Add( this.clientLabelCheckEdit );
            this.Controls.Add( this.clientCheckEdit );
            this.Controls.Add( this.clientButtonEdit );
            this.Controls.Add( this.divisionLookUpEdit );
            this.Controls.Add( this.checkEdit1 );
            this.Controls.Add( this.showCommentsCheckEdit );
            this.MinimumSize = new System.Drawing.Size( 874, 262 );
            this.Name = "WIPReportParameterView";
            this.Size = new System.Drawing.Size( 874, 262 );
            ( (System.ComponentModel.ISupportInitialize)( this.ValidationProvider ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.ErrorProvider ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.datePanelControl ) ).EndInit();
            this.datePanelControl.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.minDateEdit.Properties.CalendarTimeProperties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.minDateEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.maxDateEdit.Properties.CalendarTimeProperties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.maxDateEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.categoryLookUpEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.matterCategoryBindingSource ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.employeeCheckEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.employeeButtonEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clientCheckEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clientButtonEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.divisionLookUpEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.divisionsBindingSource ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.showCommentsCheckEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.checkEdit1.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.matterButtonEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.matterCheckEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.responsiblePersonCheckEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.responsiblePersonButtonEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.statusCheckedComboBox.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.billingStatusBindingSource ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.statusUpdatedPeriodCheckEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.statusUpdatedPeriodPanelControl ) ).EndInit();
            this.statusUpdatedPeriodPanelControl.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.statusUpdatedMinDateEdit.Properties.CalendarTimeProperties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.statusUpdatedMinDateEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.statusUpdatedMaxDateEdit.Properties.CalendarTimeProperties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.statusUpdatedMaxDateEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupingComboBoxEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.entryTypeCheckedComboBoxEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.taskTypeCheckedComboBoxEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.taskTypeBindingSource ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.billingStatusCheckedComboBoxEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.useBillingAmountCheckEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.actingPersonButtonEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.actingPersonCheckEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.calcUnbilledWIPTotalCheckEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.showDeletedCheckEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.createdByButtonEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.createdByCheckEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.createdOnPanelControl ) ).EndInit();
            this.createdOnPanelControl.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.createdOnMinDateEdit.Properties.CalendarTimeProperties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.createdOnMinDateEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.createdOnMaxDateEdit.Properties.CalendarTimeProperties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.createdOnMaxDateEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.billingContactCheckEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.billingContactButtonEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.labelTokenEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clientLabelCheckEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clientPartnerCheckEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.clientPartnerButtonEdit.Properties ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }        

        #endregion

        private DevExpress.XtraEditors.PanelControl datePanelControl;
        private DevExpress.XtraEditors.DateEdit minDateEdit;
        private DevExpress.XtraEditors.DateEdit maxDateEdit;
        private DevExpress.XtraEditors.LookUpEdit categoryLookUpEdit;
        private System.Windows.Forms.BindingSource matterCategoryBindingSource;
        private DevExpress.XtraEditors.CheckEdit employeeCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit employeeButtonEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.CheckEdit showCommentsCheckEdit;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraEditors.ButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.CheckEdit matterCheckEdit;
        private DevExpress.XtraEditors.CheckEdit responsiblePersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit responsiblePersonButtonEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit statusCheckedComboBox;
        private System.Windows.Forms.BindingSource billingStatusBindingSource;
        private DevExpress.XtraEditors.CheckEdit statusUpdatedPeriodCheckEdit;
        private DevExpress.XtraEditors.PanelControl statusUpdatedPeriodPanelControl;
        private DevExpress.XtraEditors.DateEdit statusUpdatedMinDateEdit;
        private DevExpress.XtraEditors.DateEdit statusUpdatedMaxDateEdit;
        private DevExpress.XtraEditors.ComboBoxEdit groupingComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.CheckedComboBoxEdit entryTypeCheckedComboBoxEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit taskTypeCheckedComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private System.Windows.Forms.BindingSource taskTypeBindingSource;
        private DevExpress.XtraEditors.CheckedComboBoxEdit billingStatusCheckedComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit useBillingAmountCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.CheckEdit calcUnbilledWIPTotalCheckEdit;
        private DevExpress.XtraEditors.CheckEdit showDeletedCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit createdByButtonEdit;
        private DevExpress.XtraEditors.CheckEdit createdByCheckEdit;
        private DevExpress.XtraEditors.PanelControl createdOnPanelControl;
        private DevExpress.XtraEditors.DateEdit createdOnMinDateEdit;
        private DevExpress.XtraEditors.DateEdit createdOnMaxDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.CheckEdit billingContactCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit billingContactButtonEdit;
        private DevExpress.XtraEditors.TokenEdit labelTokenEdit;
        private DevExpress.XtraEditors.CheckEdit clientLabelCheckEdit;
        private DevExpress.XtraEditors.CheckEdit clientPartnerCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientPartnerButtonEdit;
    }
}
