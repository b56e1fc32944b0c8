namespace SelbeRa.SmartClient.Accounting.Report
{
    partial class AgedBillingReportParameterView
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AgedBillingReportParameterView));
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.respPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.respPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dateRangeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.dateRange1SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.dateRange2SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.balanceAsAtDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.balanceAsAtCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.useBillingAmountCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange1SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange2SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.useBillingAmountCheckEdit.Properties)).BeginInit();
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
            this.labelControl2.Location = new System.Drawing.Point(314, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 13);
            this.labelControl2.TabIndex = 6;
            this.labelControl2.Text = "Group By:";
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Enabled = false;
            this.actingPersonButtonEdit.Location = new System.Drawing.Point(131, 55);
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingPersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.actingPersonButtonEdit.TabIndex = 5;
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(4, 56);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.actingPersonCheckEdit.TabIndex = 4;
            // 
            // dateRangeCheckEdit
            // 
            this.dateRangeCheckEdit.Location = new System.Drawing.Point(312, 57);
            this.dateRangeCheckEdit.Name = "dateRangeCheckEdit";
            this.dateRangeCheckEdit.Properties.Caption = "Date Range (days):";
            this.dateRangeCheckEdit.Size = new System.Drawing.Size(131, 20);
            this.dateRangeCheckEdit.TabIndex = 10;
            this.dateRangeCheckEdit.CheckedChanged += new System.EventHandler(this.dateRangeCheckEdit_CheckedChanged);
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "";
            this.groupingComboBoxEdit.Location = new System.Drawing.Point(436, 3);
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.groupingComboBoxEdit.Size = new System.Drawing.Size(162, 20);
            this.groupingComboBoxEdit.TabIndex = 7;
            // 
            // dateRange1SpinEdit
            // 
            this.dateRange1SpinEdit.EditValue = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.dateRange1SpinEdit.Enabled = false;
            this.dateRange1SpinEdit.Location = new System.Drawing.Point(436, 57);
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
            this.dateRange1SpinEdit.TabIndex = 11;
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
            this.dateRange2SpinEdit.Location = new System.Drawing.Point(492, 57);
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
            this.dateRange2SpinEdit.TabIndex = 12;
            this.dateRange2SpinEdit.ValueChanged += new System.EventHandler(this.dateRangeSpinEdit_ValueChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(6, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Division:";
            // 
            // balanceAsAtDateEdit
            // 
            this.balanceAsAtDateEdit.EditValue = null;
            this.balanceAsAtDateEdit.Enabled = false;
            this.balanceAsAtDateEdit.Location = new System.Drawing.Point(436, 29);
            this.balanceAsAtDateEdit.Name = "balanceAsAtDateEdit";
            this.balanceAsAtDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.balanceAsAtDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.balanceAsAtDateEdit.Size = new System.Drawing.Size(162, 20);
            this.balanceAsAtDateEdit.TabIndex = 9;
            // 
            // balanceAsAtCheckEdit
            // 
            this.balanceAsAtCheckEdit.Location = new System.Drawing.Point(312, 29);
            this.balanceAsAtCheckEdit.Name = "balanceAsAtCheckEdit";
            this.balanceAsAtCheckEdit.Properties.Caption = "Balance As At:";
            this.balanceAsAtCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.balanceAsAtCheckEdit.TabIndex = 8;
            // 
            // useBillingAmountCheckEdit
            // 
            this.useBillingAmountCheckEdit.Location = new System.Drawing.Point(4, 81);
            this.useBillingAmountCheckEdit.Name = "useBillingAmountCheckEdit";
            this.useBillingAmountCheckEdit.Properties.Caption = "Report on Billing Amount for WIP if Present";
            this.useBillingAmountCheckEdit.Size = new System.Drawing.Size(246, 20);
            toolTipTitleItem1.Text = "Report on Billing Amount for WIP if Present";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = resources.GetString("toolTipItem1.Text");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.useBillingAmountCheckEdit.SuperTip = superToolTip1;
            this.useBillingAmountCheckEdit.TabIndex = 19;
            // 
            // matterLabelFilterUserControl1
            // 
            this.matterLabelFilterUserControl1.Location = new System.Drawing.Point(619, 4);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new System.Drawing.Size(370, 90);
            this.matterLabelFilterUserControl1.TabIndex = 20;
            // 
            // AgedBillingReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.matterLabelFilterUserControl1);
            this.Controls.Add(this.useBillingAmountCheckEdit);
            this.Controls.Add(this.balanceAsAtDateEdit);
            this.Controls.Add(this.balanceAsAtCheckEdit);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.dateRange2SpinEdit);
            this.Controls.Add(this.dateRange1SpinEdit);
            this.Controls.Add(this.groupingComboBoxEdit);
            this.Controls.Add(this.dateRangeCheckEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.actingPersonCheckEdit);
            this.Controls.Add(this.respPersonCheckEdit);
            this.Controls.Add(this.actingPersonButtonEdit);
            this.Controls.Add(this.respPersonButtonEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.MinimumSize = new System.Drawing.Size(604, 111);
            this.Name = "AgedBillingReportParameterView";
            this.Size = new System.Drawing.Size(1028, 111);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange1SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange2SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.balanceAsAtCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.useBillingAmountCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.CheckEdit respPersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit respPersonButtonEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.CheckEdit dateRangeCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit groupingComboBoxEdit;
        private DevExpress.XtraEditors.SpinEdit dateRange1SpinEdit;
        private DevExpress.XtraEditors.SpinEdit dateRange2SpinEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.DateEdit balanceAsAtDateEdit;
        private DevExpress.XtraEditors.CheckEdit balanceAsAtCheckEdit;
        private DevExpress.XtraEditors.CheckEdit useBillingAmountCheckEdit;
        private LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl matterLabelFilterUserControl1;
    }
}
