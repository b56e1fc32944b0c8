namespace SelbeRa.SmartClient.Accounting.Report
{
    partial class AgedDisbursementsReportParameterView
    {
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
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.respPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.respPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.dateRangeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.debtorsAsAtDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.debtorsAsAtCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dateRange1SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.dateRange3SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.dateRange2SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.departmentComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.departmentCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.showListingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange1SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange3SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange2SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showListingCheckEdit.Properties)).BeginInit();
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
            this.labelControl2.Location = new System.Drawing.Point(314, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 13);
            this.labelControl2.TabIndex = 8;
            this.labelControl2.Text = "Group By:";
            // 
            // dateRangeCheckEdit
            // 
            this.dateRangeCheckEdit.Location = new System.Drawing.Point(312, 55);
            this.dateRangeCheckEdit.Name = "dateRangeCheckEdit";
            this.dateRangeCheckEdit.Properties.Caption = "Date Range (days):";
            this.dateRangeCheckEdit.Size = new System.Drawing.Size(131, 20);
            this.dateRangeCheckEdit.TabIndex = 12;
            this.dateRangeCheckEdit.CheckedChanged += new System.EventHandler(this.dateRangeCheckEdit_CheckedChanged);
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "";
            this.groupingComboBoxEdit.Location = new System.Drawing.Point(442, 3);
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.groupingComboBoxEdit.Size = new System.Drawing.Size(162, 20);
            this.groupingComboBoxEdit.TabIndex = 9;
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
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(4, 55);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.actingPersonCheckEdit.TabIndex = 4;
            // 
            // debtorsAsAtDateEdit
            // 
            this.debtorsAsAtDateEdit.EditValue = null;
            this.debtorsAsAtDateEdit.Enabled = false;
            this.debtorsAsAtDateEdit.Location = new System.Drawing.Point(442, 29);
            this.debtorsAsAtDateEdit.Name = "debtorsAsAtDateEdit";
            this.debtorsAsAtDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.debtorsAsAtDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.debtorsAsAtDateEdit.Size = new System.Drawing.Size(162, 20);
            this.debtorsAsAtDateEdit.TabIndex = 11;
            // 
            // debtorsAsAtCheckEdit
            // 
            this.debtorsAsAtCheckEdit.Location = new System.Drawing.Point(312, 29);
            this.debtorsAsAtCheckEdit.Name = "debtorsAsAtCheckEdit";
            this.debtorsAsAtCheckEdit.Properties.Caption = "Balance As At:";
            this.debtorsAsAtCheckEdit.Size = new System.Drawing.Size(121, 20);
            this.debtorsAsAtCheckEdit.TabIndex = 10;
            // 
            // dateRange1SpinEdit
            // 
            this.dateRange1SpinEdit.EditValue = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.dateRange1SpinEdit.Enabled = false;
            this.dateRange1SpinEdit.Location = new System.Drawing.Point(442, 54);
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
            this.dateRange1SpinEdit.TabIndex = 13;
            this.dateRange1SpinEdit.ValueChanged += new System.EventHandler(this.spinEdit_ValueChanged);
            // 
            // dateRange3SpinEdit
            // 
            this.dateRange3SpinEdit.EditValue = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.dateRange3SpinEdit.Enabled = false;
            this.dateRange3SpinEdit.Location = new System.Drawing.Point(554, 54);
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
            this.dateRange3SpinEdit.TabIndex = 15;
            this.dateRange3SpinEdit.ValueChanged += new System.EventHandler(this.spinEdit_ValueChanged);
            // 
            // dateRange2SpinEdit
            // 
            this.dateRange2SpinEdit.EditValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.dateRange2SpinEdit.Enabled = false;
            this.dateRange2SpinEdit.Location = new System.Drawing.Point(498, 54);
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
            this.dateRange2SpinEdit.TabIndex = 14;
            this.dateRange2SpinEdit.ValueChanged += new System.EventHandler(this.spinEdit_ValueChanged);
            // 
            // departmentComboBoxEdit
            // 
            this.departmentComboBoxEdit.Enabled = false;
            this.departmentComboBoxEdit.Location = new System.Drawing.Point(131, 80);
            this.departmentComboBoxEdit.Name = "departmentComboBoxEdit";
            this.departmentComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.departmentComboBoxEdit.Size = new System.Drawing.Size(155, 20);
            this.departmentComboBoxEdit.TabIndex = 7;
            // 
            // departmentCheckEdit
            // 
            this.departmentCheckEdit.Location = new System.Drawing.Point(4, 80);
            this.departmentCheckEdit.Name = "departmentCheckEdit";
            this.departmentCheckEdit.Properties.Caption = "Department:";
            this.departmentCheckEdit.Size = new System.Drawing.Size(119, 20);
            this.departmentCheckEdit.TabIndex = 6;
            // 
            // showListingCheckEdit
            // 
            this.showListingCheckEdit.Location = new System.Drawing.Point(312, 80);
            this.showListingCheckEdit.Name = "showListingCheckEdit";
            this.showListingCheckEdit.Properties.Caption = "Show Disbursement Listing";
            this.showListingCheckEdit.Size = new System.Drawing.Size(203, 20);
            this.showListingCheckEdit.TabIndex = 12;
            this.showListingCheckEdit.CheckedChanged += new System.EventHandler(this.dateRangeCheckEdit_CheckedChanged);
            // 
            // matterLabelFilterUserControl1
            // 
            this.matterLabelFilterUserControl1.Location = new System.Drawing.Point(610, 3);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new System.Drawing.Size(370, 90);
            this.matterLabelFilterUserControl1.TabIndex = 16;
            // 
            // AgedDisbursementsReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.matterLabelFilterUserControl1);
            this.Controls.Add(this.departmentComboBoxEdit);
            this.Controls.Add(this.departmentCheckEdit);
            this.Controls.Add(this.dateRange2SpinEdit);
            this.Controls.Add(this.dateRange3SpinEdit);
            this.Controls.Add(this.dateRange1SpinEdit);
            this.Controls.Add(this.debtorsAsAtDateEdit);
            this.Controls.Add(this.debtorsAsAtCheckEdit);
            this.Controls.Add(this.groupingComboBoxEdit);
            this.Controls.Add(this.showListingCheckEdit);
            this.Controls.Add(this.dateRangeCheckEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.actingPersonCheckEdit);
            this.Controls.Add(this.respPersonCheckEdit);
            this.Controls.Add(this.actingPersonButtonEdit);
            this.Controls.Add(this.respPersonButtonEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.MinimumSize = new System.Drawing.Size(613, 124);
            this.Name = "AgedDisbursementsReportParameterView";
            this.Size = new System.Drawing.Size(991, 124);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange1SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange3SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange2SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showListingCheckEdit.Properties)).EndInit();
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
        private DevExpress.XtraEditors.CheckEdit dateRangeCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit groupingComboBoxEdit;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.DateEdit debtorsAsAtDateEdit;
        private DevExpress.XtraEditors.CheckEdit debtorsAsAtCheckEdit;
        private DevExpress.XtraEditors.SpinEdit dateRange1SpinEdit;
        private DevExpress.XtraEditors.SpinEdit dateRange3SpinEdit;
        private DevExpress.XtraEditors.SpinEdit dateRange2SpinEdit;
        private DevExpress.XtraEditors.ComboBoxEdit departmentComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit departmentCheckEdit;
        private DevExpress.XtraEditors.CheckEdit showListingCheckEdit;
        private LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl matterLabelFilterUserControl1;
    }
}
