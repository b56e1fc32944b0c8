namespace SelbeRa.SmartClient.Accounting.Report
{
    partial class AgedWIPReportParameterView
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
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AgedWIPReportParameterView));
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.respPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.respPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.feeEarnerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.feeEarnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dateRangeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dateRange1SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.dateRange2SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.dateRange3SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.balanceAsAtDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.balanceAsAtCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.useBillingAmountCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.departmentComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.departmentCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.reportAsAtCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.reportAsAtDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.clientPartnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientPartnerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientLabelsCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.clientLabelsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.clientLabelCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange1SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange2SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange3SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.useBillingAmountCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportAsAtCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportAsAtDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportAsAtDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(131, 3);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(155, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(6, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Division:";
            // 
            // respPersonCheckEdit
            // 
            this.respPersonCheckEdit.Location = new System.Drawing.Point(4, 29);
            this.respPersonCheckEdit.Name = "respPersonCheckEdit";
            this.respPersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.respPersonCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.respPersonCheckEdit.TabIndex = 2;
            // 
            // respPersonButtonEdit
            // 
            this.respPersonButtonEdit.Enabled = false;
            this.respPersonButtonEdit.Location = new System.Drawing.Point(131, 29);
            this.respPersonButtonEdit.Name = "respPersonButtonEdit";
            this.respPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.respPersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.respPersonButtonEdit.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(315, 31);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 13);
            this.labelControl2.TabIndex = 12;
            this.labelControl2.Text = "Group By:";
            // 
            // feeEarnerButtonEdit
            // 
            this.feeEarnerButtonEdit.Enabled = false;
            this.feeEarnerButtonEdit.Location = new System.Drawing.Point(131, 55);
            this.feeEarnerButtonEdit.Name = "feeEarnerButtonEdit";
            this.feeEarnerButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.feeEarnerButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.feeEarnerButtonEdit.TabIndex = 5;
            // 
            // feeEarnerCheckEdit
            // 
            this.feeEarnerCheckEdit.Location = new System.Drawing.Point(4, 55);
            this.feeEarnerCheckEdit.Name = "feeEarnerCheckEdit";
            this.feeEarnerCheckEdit.Properties.Caption = "Just for Fee Earner:";
            this.feeEarnerCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.feeEarnerCheckEdit.TabIndex = 4;
            // 
            // dateRangeCheckEdit
            // 
            this.dateRangeCheckEdit.Location = new System.Drawing.Point(636, 4);
            this.dateRangeCheckEdit.Name = "dateRangeCheckEdit";
            this.dateRangeCheckEdit.Properties.Caption = "Date Range (days):";
            this.dateRangeCheckEdit.Size = new System.Drawing.Size(131, 20);
            this.dateRangeCheckEdit.TabIndex = 18;
            this.dateRangeCheckEdit.CheckedChanged += new System.EventHandler(this.dateRangeCheckEdit_CheckedChanged);
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "";
            this.groupingComboBoxEdit.Location = new System.Drawing.Point(443, 28);
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.groupingComboBoxEdit.Size = new System.Drawing.Size(162, 20);
            this.groupingComboBoxEdit.TabIndex = 13;
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Enabled = false;
            this.actingPersonButtonEdit.Location = new System.Drawing.Point(131, 81);
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingPersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.actingPersonButtonEdit.TabIndex = 7;
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(4, 81);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.actingPersonCheckEdit.TabIndex = 6;
            // 
            // dateRange1SpinEdit
            // 
            this.dateRange1SpinEdit.EditValue = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.dateRange1SpinEdit.Enabled = false;
            this.dateRange1SpinEdit.Location = new System.Drawing.Point(766, 3);
            this.dateRange1SpinEdit.Name = "dateRange1SpinEdit";
            this.dateRange1SpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateRange1SpinEdit.Properties.IsFloatValue = false;
            this.dateRange1SpinEdit.Properties.Mask.EditMask = "N00";
            this.dateRange1SpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.dateRange1SpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dateRange1SpinEdit.Size = new System.Drawing.Size(50, 20);
            this.dateRange1SpinEdit.TabIndex = 19;
            this.dateRange1SpinEdit.ValueChanged += new System.EventHandler(this.dateRangeSpinEdit_ValueChanged);
            // 
            // dateRange2SpinEdit
            // 
            this.dateRange2SpinEdit.EditValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.dateRange2SpinEdit.Enabled = false;
            this.dateRange2SpinEdit.Location = new System.Drawing.Point(822, 3);
            this.dateRange2SpinEdit.Name = "dateRange2SpinEdit";
            this.dateRange2SpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateRange2SpinEdit.Properties.IsFloatValue = false;
            this.dateRange2SpinEdit.Properties.Mask.EditMask = "N00";
            this.dateRange2SpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.dateRange2SpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dateRange2SpinEdit.Size = new System.Drawing.Size(50, 20);
            this.dateRange2SpinEdit.TabIndex = 20;
            this.dateRange2SpinEdit.ValueChanged += new System.EventHandler(this.dateRangeSpinEdit_ValueChanged);
            // 
            // dateRange3SpinEdit
            // 
            this.dateRange3SpinEdit.EditValue = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.dateRange3SpinEdit.Enabled = false;
            this.dateRange3SpinEdit.Location = new System.Drawing.Point(878, 3);
            this.dateRange3SpinEdit.Name = "dateRange3SpinEdit";
            this.dateRange3SpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateRange3SpinEdit.Properties.IsFloatValue = false;
            this.dateRange3SpinEdit.Properties.Mask.EditMask = "N00";
            this.dateRange3SpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.dateRange3SpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dateRange3SpinEdit.Size = new System.Drawing.Size(50, 20);
            this.dateRange3SpinEdit.TabIndex = 21;
            this.dateRange3SpinEdit.ValueChanged += new System.EventHandler(this.dateRangeSpinEdit_ValueChanged);
            // 
            // balanceAsAtDateEdit
            // 
            this.balanceAsAtDateEdit.EditValue = null;
            this.balanceAsAtDateEdit.Enabled = false;
            this.balanceAsAtDateEdit.Location = new System.Drawing.Point(443, 54);
            this.balanceAsAtDateEdit.Name = "balanceAsAtDateEdit";
            this.balanceAsAtDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.balanceAsAtDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.balanceAsAtDateEdit.Size = new System.Drawing.Size(162, 20);
            this.balanceAsAtDateEdit.TabIndex = 15;
            // 
            // balanceAsAtCheckEdit
            // 
            this.balanceAsAtCheckEdit.Location = new System.Drawing.Point(313, 54);
            this.balanceAsAtCheckEdit.Name = "balanceAsAtCheckEdit";
            this.balanceAsAtCheckEdit.Properties.Caption = "Balance As At:";
            this.balanceAsAtCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.balanceAsAtCheckEdit.TabIndex = 14;
            // 
            // useBillingAmountCheckEdit
            // 
            this.useBillingAmountCheckEdit.Location = new System.Drawing.Point(636, 30);
            this.useBillingAmountCheckEdit.Name = "useBillingAmountCheckEdit";
            this.useBillingAmountCheckEdit.Properties.Caption = "Report on Billing Amount if Present";
            this.useBillingAmountCheckEdit.Size = new System.Drawing.Size(199, 20);
            toolTipTitleItem2.Text = "Report on Billing Amount if Present";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = resources.GetString("toolTipItem2.Text");
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.useBillingAmountCheckEdit.SuperTip = superToolTip2;
            this.useBillingAmountCheckEdit.TabIndex = 22;
            // 
            // departmentComboBoxEdit
            // 
            this.departmentComboBoxEdit.Enabled = false;
            this.departmentComboBoxEdit.Location = new System.Drawing.Point(443, 4);
            this.departmentComboBoxEdit.Name = "departmentComboBoxEdit";
            this.departmentComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.departmentComboBoxEdit.Size = new System.Drawing.Size(162, 20);
            this.departmentComboBoxEdit.TabIndex = 11;
            // 
            // departmentCheckEdit
            // 
            this.departmentCheckEdit.Location = new System.Drawing.Point(313, 4);
            this.departmentCheckEdit.Name = "departmentCheckEdit";
            this.departmentCheckEdit.Properties.Caption = "Department:";
            this.departmentCheckEdit.Size = new System.Drawing.Size(119, 20);
            this.departmentCheckEdit.TabIndex = 10;
            // 
            // reportAsAtCheckEdit
            // 
            this.reportAsAtCheckEdit.Location = new System.Drawing.Point(313, 80);
            this.reportAsAtCheckEdit.Name = "reportAsAtCheckEdit";
            this.reportAsAtCheckEdit.Properties.Caption = "Report As At:";
            this.reportAsAtCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.reportAsAtCheckEdit.TabIndex = 16;
            // 
            // reportAsAtDateEdit
            // 
            this.reportAsAtDateEdit.EditValue = null;
            this.reportAsAtDateEdit.Enabled = false;
            this.reportAsAtDateEdit.Location = new System.Drawing.Point(443, 80);
            this.reportAsAtDateEdit.Name = "reportAsAtDateEdit";
            this.reportAsAtDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.reportAsAtDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.reportAsAtDateEdit.Size = new System.Drawing.Size(162, 20);
            this.reportAsAtDateEdit.TabIndex = 17;
            // 
            // clientPartnerCheckEdit
            // 
            this.clientPartnerCheckEdit.Location = new System.Drawing.Point(4, 106);
            this.clientPartnerCheckEdit.Name = "clientPartnerCheckEdit";
            this.clientPartnerCheckEdit.Properties.Caption = "Client Partner:";
            this.clientPartnerCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.clientPartnerCheckEdit.TabIndex = 8;
            // 
            // clientPartnerButtonEdit
            // 
            this.clientPartnerButtonEdit.Enabled = false;
            this.clientPartnerButtonEdit.Location = new System.Drawing.Point(131, 107);
            this.clientPartnerButtonEdit.Name = "clientPartnerButtonEdit";
            this.clientPartnerButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientPartnerButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.clientPartnerButtonEdit.TabIndex = 9;
            // 
            // clientLabelsCheckedComboBoxEdit
            // 
            this.clientLabelsCheckedComboBoxEdit.EditValue = "";
            this.clientLabelsCheckedComboBoxEdit.Location = new System.Drawing.Point(443, 107);
            this.clientLabelsCheckedComboBoxEdit.Name = "clientLabelsCheckedComboBoxEdit";
            this.clientLabelsCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.clientLabelsCheckedComboBoxEdit.Properties.DataSource = this.clientLabelsBindingSource;
            this.clientLabelsCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.clientLabelsCheckedComboBoxEdit.Properties.ReadOnly = true;
            this.clientLabelsCheckedComboBoxEdit.Properties.ValueMember = "LabelID";
            this.clientLabelsCheckedComboBoxEdit.Size = new System.Drawing.Size(162, 20);
            this.clientLabelsCheckedComboBoxEdit.TabIndex = 39;
            // 
            // clientLabelsBindingSource
            // 
            this.clientLabelsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Label);
            // 
            // clientLabelCheckEdit
            // 
            this.clientLabelCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clientLabelCheckEdit.Location = new System.Drawing.Point(315, 107);
            this.clientLabelCheckEdit.Name = "clientLabelCheckEdit";
            this.clientLabelCheckEdit.Properties.Caption = "Client Label:";
            this.clientLabelCheckEdit.Size = new System.Drawing.Size(117, 20);
            this.clientLabelCheckEdit.TabIndex = 38;
            this.clientLabelCheckEdit.CheckedChanged += new System.EventHandler(this.clientLabelCheckEdit_CheckedChanged);
            // 
            // matterLabelFilterUserControl1
            // 
            this.matterLabelFilterUserControl1.Location = new System.Drawing.Point(631, 50);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new System.Drawing.Size(370, 58);
            this.matterLabelFilterUserControl1.TabIndex = 40;
            // 
            // AgedWIPReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.matterLabelFilterUserControl1);
            this.Controls.Add(this.clientLabelsCheckedComboBoxEdit);
            this.Controls.Add(this.clientLabelCheckEdit);
            this.Controls.Add(this.clientPartnerCheckEdit);
            this.Controls.Add(this.clientPartnerButtonEdit);
            this.Controls.Add(this.departmentComboBoxEdit);
            this.Controls.Add(this.departmentCheckEdit);
            this.Controls.Add(this.reportAsAtDateEdit);
            this.Controls.Add(this.balanceAsAtDateEdit);
            this.Controls.Add(this.reportAsAtCheckEdit);
            this.Controls.Add(this.useBillingAmountCheckEdit);
            this.Controls.Add(this.balanceAsAtCheckEdit);
            this.Controls.Add(this.dateRange3SpinEdit);
            this.Controls.Add(this.dateRange2SpinEdit);
            this.Controls.Add(this.dateRange1SpinEdit);
            this.Controls.Add(this.groupingComboBoxEdit);
            this.Controls.Add(this.dateRangeCheckEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.feeEarnerCheckEdit);
            this.Controls.Add(this.actingPersonCheckEdit);
            this.Controls.Add(this.respPersonCheckEdit);
            this.Controls.Add(this.feeEarnerButtonEdit);
            this.Controls.Add(this.actingPersonButtonEdit);
            this.Controls.Add(this.respPersonButtonEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.MinimumSize = new System.Drawing.Size(613, 145);
            this.Name = "AgedWIPReportParameterView";
            this.Size = new System.Drawing.Size(1139, 146);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange1SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange2SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange3SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.useBillingAmountCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportAsAtCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportAsAtDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportAsAtDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.CheckEdit respPersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit respPersonButtonEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ButtonEdit feeEarnerButtonEdit;
        private DevExpress.XtraEditors.CheckEdit feeEarnerCheckEdit;
        private DevExpress.XtraEditors.CheckEdit dateRangeCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit groupingComboBoxEdit;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.SpinEdit dateRange1SpinEdit;
        private DevExpress.XtraEditors.SpinEdit dateRange2SpinEdit;
        private DevExpress.XtraEditors.SpinEdit dateRange3SpinEdit;
        private DevExpress.XtraEditors.DateEdit balanceAsAtDateEdit;
        private DevExpress.XtraEditors.CheckEdit balanceAsAtCheckEdit;
        private DevExpress.XtraEditors.CheckEdit useBillingAmountCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit departmentComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit departmentCheckEdit;
        private DevExpress.XtraEditors.CheckEdit reportAsAtCheckEdit;
        private DevExpress.XtraEditors.DateEdit reportAsAtDateEdit;
        private DevExpress.XtraEditors.CheckEdit clientPartnerCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientPartnerButtonEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit clientLabelsCheckedComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit clientLabelCheckEdit;
        private System.Windows.Forms.BindingSource clientLabelsBindingSource;
        private LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl matterLabelFilterUserControl1;
    }
}
