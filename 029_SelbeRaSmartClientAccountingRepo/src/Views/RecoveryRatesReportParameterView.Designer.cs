namespace SelbeRa.SmartClient.Accounting.Report.Views
{
	partial class RecoveryRatesReportParameterView
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.checkEditDepartment = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditMatter = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditFeeEarner = new DevExpress.XtraEditors.CheckEdit();
			this.labelControlDivision = new DevExpress.XtraEditors.LabelControl();
			this.lookUpEditDivision = new DevExpress.XtraEditors.LookUpEdit();
			this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.comboBoxEditDepartment = new DevExpress.XtraEditors.ComboBoxEdit();
			this.buttonEditMatter = new DevExpress.XtraEditors.ButtonEdit();
			this.buttonEditFeeEarner = new DevExpress.XtraEditors.ButtonEdit();
			this.checkEditClient = new DevExpress.XtraEditors.CheckEdit();
			this.buttonEditClient = new DevExpress.XtraEditors.ButtonEdit();
			this.labelControlGroupBy = new DevExpress.XtraEditors.LabelControl();
			this.comboBoxEditGroupBy = new DevExpress.XtraEditors.ComboBoxEdit();
			this.activityMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
			this.labelControlAppearance = new DevExpress.XtraEditors.LabelControl();
			this.labelControlTo = new DevExpress.XtraEditors.LabelControl();
			this.periodComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDepartment.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditMatter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditFeeEarner.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lookUpEditDivision.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEditDepartment.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonEditMatter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonEditFeeEarner.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditClient.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonEditClient.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEditGroupBy.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.periodComboBoxEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// checkEditDepartment
			// 
			this.checkEditDepartment.Location = new System.Drawing.Point(29, 60);
			this.checkEditDepartment.Name = "checkEditDepartment";
			this.checkEditDepartment.Properties.Caption = "Department";
			this.checkEditDepartment.Size = new System.Drawing.Size(82, 20);
			this.checkEditDepartment.TabIndex = 0;
			// 
			// checkEditMatter
			// 
			this.checkEditMatter.Location = new System.Drawing.Point(29, 84);
			this.checkEditMatter.Name = "checkEditMatter";
			this.checkEditMatter.Properties.Caption = "Matter";
			this.checkEditMatter.Size = new System.Drawing.Size(75, 20);
			this.checkEditMatter.TabIndex = 1;
			// 
			// checkEditFeeEarner
			// 
			this.checkEditFeeEarner.Location = new System.Drawing.Point(29, 110);
			this.checkEditFeeEarner.Name = "checkEditFeeEarner";
			this.checkEditFeeEarner.Properties.Caption = "FeeEarner";
			this.checkEditFeeEarner.Size = new System.Drawing.Size(75, 20);
			this.checkEditFeeEarner.TabIndex = 2;
			// 
			// labelControlDivision
			// 
			this.labelControlDivision.Location = new System.Drawing.Point(29, 35);
			this.labelControlDivision.Name = "labelControlDivision";
			this.labelControlDivision.Size = new System.Drawing.Size(40, 13);
			this.labelControlDivision.TabIndex = 4;
			this.labelControlDivision.Text = "Division:";
			// 
			// lookUpEditDivision
			// 
			this.lookUpEditDivision.Location = new System.Drawing.Point(110, 32);
			this.lookUpEditDivision.Name = "lookUpEditDivision";
			this.lookUpEditDivision.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.lookUpEditDivision.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
			new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.lookUpEditDivision.Properties.DataSource = this.divisionsBindingSource;
			this.lookUpEditDivision.Properties.DisplayMember = "DivisionName";
			this.lookUpEditDivision.Properties.NullText = "(Show All Divisions)";
			this.lookUpEditDivision.Size = new System.Drawing.Size(254, 20);
			this.lookUpEditDivision.TabIndex = 5;
			// 
			// comboBoxEditDepartment
			// 
			this.comboBoxEditDepartment.Location = new System.Drawing.Point(110, 58);
			this.comboBoxEditDepartment.Name = "comboBoxEditDepartment";
			this.comboBoxEditDepartment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEditDepartment.Size = new System.Drawing.Size(254, 20);
			this.comboBoxEditDepartment.TabIndex = 6;
			// 
			// buttonEditMatter
			// 
			this.buttonEditMatter.Location = new System.Drawing.Point(110, 84);
			this.buttonEditMatter.Name = "buttonEditMatter";
			this.buttonEditMatter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.buttonEditMatter.Size = new System.Drawing.Size(254, 20);
			this.buttonEditMatter.TabIndex = 7;
			// 
			// buttonEditFeeEarner
			// 
			this.buttonEditFeeEarner.Location = new System.Drawing.Point(110, 110);
			this.buttonEditFeeEarner.Name = "buttonEditFeeEarner";
			this.buttonEditFeeEarner.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.buttonEditFeeEarner.Size = new System.Drawing.Size(254, 20);
			this.buttonEditFeeEarner.TabIndex = 8;
			// 
			// checkEditClient
			// 
			this.checkEditClient.Location = new System.Drawing.Point(29, 137);
			this.checkEditClient.Name = "checkEditClient";
			this.checkEditClient.Properties.Caption = "Client";
			this.checkEditClient.Size = new System.Drawing.Size(75, 20);
			this.checkEditClient.TabIndex = 9;
			// 
			// buttonEditClient
			// 
			this.buttonEditClient.Location = new System.Drawing.Point(110, 137);
			this.buttonEditClient.Name = "buttonEditClient";
			this.buttonEditClient.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.buttonEditClient.Size = new System.Drawing.Size(254, 20);
			this.buttonEditClient.TabIndex = 10;
			// 
			// labelControlGroupBy
			// 
			this.labelControlGroupBy.Location = new System.Drawing.Point(439, 63);
			this.labelControlGroupBy.Name = "labelControlGroupBy";
			this.labelControlGroupBy.Size = new System.Drawing.Size(48, 13);
			this.labelControlGroupBy.TabIndex = 16;
			this.labelControlGroupBy.Text = "Group By:";
			// 
			// comboBoxEditGroupBy
			// 
			this.comboBoxEditGroupBy.Location = new System.Drawing.Point(554, 58);
			this.comboBoxEditGroupBy.Name = "comboBoxEditGroupBy";
			this.comboBoxEditGroupBy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEditGroupBy.Size = new System.Drawing.Size(222, 20);
			this.comboBoxEditGroupBy.TabIndex = 17;
			// 
			// activityMaxDateEdit
			// 
			this.activityMaxDateEdit.EditValue = null;
			this.activityMaxDateEdit.Location = new System.Drawing.Point(690, 33);
			this.activityMaxDateEdit.Name = "activityMaxDateEdit";
			this.activityMaxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.activityMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.activityMaxDateEdit.Properties.NullText = "[Anytime]";
			this.activityMaxDateEdit.Size = new System.Drawing.Size(87, 20);
			this.activityMaxDateEdit.TabIndex = 57;
			// 
			// labelControlAppearance
			// 
			this.labelControlAppearance.Location = new System.Drawing.Point(439, 35);
			this.labelControlAppearance.Name = "labelControlAppearance";
			this.labelControlAppearance.Size = new System.Drawing.Size(94, 13);
			this.labelControlAppearance.TabIndex = 55;
			this.labelControlAppearance.Text = "Assessment Period:";
			// 
			// labelControlTo
			// 
			this.labelControlTo.Location = new System.Drawing.Point(650, 35);
			this.labelControlTo.Name = "labelControlTo";
			this.labelControlTo.Size = new System.Drawing.Size(10, 13);
			this.labelControlTo.TabIndex = 56;
			this.labelControlTo.Text = "to";
			// 
			// periodComboBoxEdit
			// 
			this.periodComboBoxEdit.EditValue = "MTD";
			this.periodComboBoxEdit.Location = new System.Drawing.Point(554, 32);
			this.periodComboBoxEdit.Name = "periodComboBoxEdit";
			this.periodComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.periodComboBoxEdit.Properties.Items.AddRange(new object[] {
			"MTD",
			"YTD"});
			this.periodComboBoxEdit.Size = new System.Drawing.Size(71, 20);
			this.periodComboBoxEdit.TabIndex = 58;
			// 
			// matterLabelFilterUserControl1
			// 
			this.matterLabelFilterUserControl1.Location = new System.Drawing.Point(433, 83);
			this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
			this.matterLabelFilterUserControl1.Size = new System.Drawing.Size(370, 58);
			this.matterLabelFilterUserControl1.TabIndex = 59;
			// 
			// RecoveryRatesReportParameterView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoSize = true;
			this.Controls.Add(this.matterLabelFilterUserControl1);
			this.Controls.Add(this.activityMaxDateEdit);
			this.Controls.Add(this.labelControlAppearance);
			this.Controls.Add(this.labelControlTo);
			this.Controls.Add(this.periodComboBoxEdit);
			this.Controls.Add(this.comboBoxEditGroupBy);
			this.Controls.Add(this.labelControlGroupBy);
			this.Controls.Add(this.buttonEditClient);
			this.Controls.Add(this.checkEditClient);
			this.Controls.Add(this.buttonEditFeeEarner);
			this.Controls.Add(this.buttonEditMatter);
			this.Controls.Add(this.comboBoxEditDepartment);
			this.Controls.Add(this.lookUpEditDivision);
			this.Controls.Add(this.labelControlDivision);
			this.Controls.Add(this.checkEditFeeEarner);
			this.Controls.Add(this.checkEditMatter);
			this.Controls.Add(this.checkEditDepartment);
			this.MinimumSize = new System.Drawing.Size(895, 183);
			this.Name = "RecoveryRatesReportParameterView";
			this.Size = new System.Drawing.Size(895, 183);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDepartment.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditMatter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditFeeEarner.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lookUpEditDivision.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEditDepartment.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonEditMatter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonEditFeeEarner.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditClient.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonEditClient.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEditGroupBy.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.periodComboBoxEdit.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private DevExpress.XtraEditors.CheckEdit checkEditDepartment;
		private DevExpress.XtraEditors.CheckEdit checkEditMatter;
		private DevExpress.XtraEditors.CheckEdit checkEditFeeEarner;
		private DevExpress.XtraEditors.LabelControl labelControlDivision;
		private DevExpress.XtraEditors.LookUpEdit lookUpEditDivision;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditDepartment;
		private DevExpress.XtraEditors.ButtonEdit buttonEditMatter;
		private DevExpress.XtraEditors.ButtonEdit buttonEditFeeEarner;
		private DevExpress.XtraEditors.CheckEdit checkEditClient;
		private DevExpress.XtraEditors.ButtonEdit buttonEditClient;
		private DevExpress.XtraEditors.LabelControl labelControlGroupBy;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditGroupBy;
		private DevExpress.XtraEditors.DateEdit activityMaxDateEdit;
		private DevExpress.XtraEditors.LabelControl labelControlAppearance;
		private DevExpress.XtraEditors.LabelControl labelControlTo;
		private DevExpress.XtraEditors.ComboBoxEdit periodComboBoxEdit;
		private System.Windows.Forms.BindingSource divisionsBindingSource;
		private LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl matterLabelFilterUserControl1;
	}
}
