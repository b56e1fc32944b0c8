namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    partial class EmployeeContributionReportParamView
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
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.employeeButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.groupMatterCategoryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.minDate = new DevExpress.XtraEditors.DateEdit();
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.maxDate = new DevExpress.XtraEditors.DateEdit();
            this.dateRangeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.employeeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.employeeGroupCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dateRangePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.categoryLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.categoryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.clientGroupCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupMatterCategoryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeGroupCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangePanelControl)).BeginInit();
            this.dateRangePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientGroupCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(325, 5);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(47, 13);
            this.labelControl4.TabIndex = 1;
            this.labelControl4.Text = "Grouping:";
            // 
            // employeeButtonEdit
            // 
            this.employeeButtonEdit.Enabled = false;
            this.employeeButtonEdit.Location = new System.Drawing.Point(119, 28);
            this.employeeButtonEdit.Name = "employeeButtonEdit";
            this.employeeButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.employeeButtonEdit.Size = new System.Drawing.Size(187, 20);
            this.employeeButtonEdit.TabIndex = 3;
            // 
            // groupMatterCategoryCheckEdit
            // 
            this.groupMatterCategoryCheckEdit.Location = new System.Drawing.Point(378, 23);
            this.groupMatterCategoryCheckEdit.Name = "groupMatterCategoryCheckEdit";
            this.groupMatterCategoryCheckEdit.Properties.Caption = "Matter Category";
            this.groupMatterCategoryCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.groupMatterCategoryCheckEdit.Properties.RadioGroupIndex = 0;
            this.groupMatterCategoryCheckEdit.Size = new System.Drawing.Size(145, 19);
            this.groupMatterCategoryCheckEdit.TabIndex = 6;
            this.groupMatterCategoryCheckEdit.TabStop = false;
            // 
            // minDate
            // 
            this.minDate.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "TimePeriodStart", true));
            this.minDate.EditValue = null;
            this.minDate.Location = new System.Drawing.Point(0, 0);
            this.minDate.Name = "minDate";
            this.minDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.minDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.minDate.Size = new System.Drawing.Size(90, 20);
            this.minDate.TabIndex = 7;
            // 
            // criteriaBindingSource
            // 
            this.criteriaBindingSource.DataSource = typeof(LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports.EmployeeWIPReportCriteria);
            // 
            // maxDate
            // 
            this.maxDate.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "TimePeriodEnd", true));
            this.maxDate.EditValue = null;
            this.maxDate.Location = new System.Drawing.Point(99, 0);
            this.maxDate.Name = "maxDate";
            this.maxDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.maxDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.maxDate.Size = new System.Drawing.Size(88, 20);
            this.maxDate.TabIndex = 7;
            // 
            // dateRangeCheckEdit
            // 
            this.dateRangeCheckEdit.EditValue = true;
            this.dateRangeCheckEdit.Location = new System.Drawing.Point(3, 2);
            this.dateRangeCheckEdit.Name = "dateRangeCheckEdit";
            this.dateRangeCheckEdit.Properties.Caption = "Date Range:";
            this.dateRangeCheckEdit.Properties.ReadOnly = true;
            this.dateRangeCheckEdit.Size = new System.Drawing.Size(87, 19);
            this.dateRangeCheckEdit.TabIndex = 9;
            // 
            // employeeCheckEdit
            // 
            this.employeeCheckEdit.Location = new System.Drawing.Point(3, 28);
            this.employeeCheckEdit.Name = "employeeCheckEdit";
            this.employeeCheckEdit.Properties.Caption = "Employee:";
            this.employeeCheckEdit.Size = new System.Drawing.Size(87, 19);
            this.employeeCheckEdit.TabIndex = 9;
            // 
            // employeeGroupCheckEdit
            // 
            this.employeeGroupCheckEdit.EditValue = true;
            this.employeeGroupCheckEdit.Location = new System.Drawing.Point(378, 3);
            this.employeeGroupCheckEdit.Name = "employeeGroupCheckEdit";
            this.employeeGroupCheckEdit.Properties.Caption = "Employee";
            this.employeeGroupCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.employeeGroupCheckEdit.Properties.RadioGroupIndex = 0;
            this.employeeGroupCheckEdit.Size = new System.Drawing.Size(145, 19);
            this.employeeGroupCheckEdit.TabIndex = 6;
            // 
            // dateRangePanelControl
            // 
            this.dateRangePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.dateRangePanelControl.Controls.Add(this.minDate);
            this.dateRangePanelControl.Controls.Add(this.maxDate);
            this.dateRangePanelControl.Location = new System.Drawing.Point(119, 2);
            this.dateRangePanelControl.Name = "dateRangePanelControl";
            this.dateRangePanelControl.Size = new System.Drawing.Size(187, 20);
            this.dateRangePanelControl.TabIndex = 10;
            // 
            // categoryLookUpEdit
            // 
            this.categoryLookUpEdit.Enabled = false;
            this.categoryLookUpEdit.Location = new System.Drawing.Point(119, 54);
            this.categoryLookUpEdit.Name = "categoryLookUpEdit";
            this.categoryLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.categoryLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 33, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.categoryLookUpEdit.Properties.DataSource = this.matterCategoryBindingSource;
            this.categoryLookUpEdit.Properties.DisplayMember = "Name";
            this.categoryLookUpEdit.Properties.NullText = "[All Matter Category]";
            this.categoryLookUpEdit.Properties.ValueMember = "Value";
            this.categoryLookUpEdit.Size = new System.Drawing.Size(187, 20);
            this.categoryLookUpEdit.TabIndex = 11;
            // 
            // matterCategoryBindingSource
            // 
            this.matterCategoryBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.PropertyValue);
            // 
            // categoryCheckEdit
            // 
            this.categoryCheckEdit.Location = new System.Drawing.Point(3, 54);
            this.categoryCheckEdit.Name = "categoryCheckEdit";
            this.categoryCheckEdit.Properties.Caption = "Matter Category:";
            this.categoryCheckEdit.Size = new System.Drawing.Size(110, 19);
            this.categoryCheckEdit.TabIndex = 9;
            // 
            // divisionCheckEdit
            // 
            this.divisionCheckEdit.Location = new System.Drawing.Point(3, 80);
            this.divisionCheckEdit.Name = "divisionCheckEdit";
            this.divisionCheckEdit.Properties.Caption = "Division";
            this.divisionCheckEdit.Size = new System.Drawing.Size(75, 19);
            this.divisionCheckEdit.TabIndex = 13;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Enabled = false;
            this.divisionLookUpEdit.Location = new System.Drawing.Point(119, 80);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "[All Divisions]";
            this.divisionLookUpEdit.Properties.ShowFooter = false;
            this.divisionLookUpEdit.Properties.ShowHeader = false;
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(187, 20);
            this.divisionLookUpEdit.TabIndex = 12;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // clientGroupCheckEdit
            // 
            this.clientGroupCheckEdit.Location = new System.Drawing.Point(378, 44);
            this.clientGroupCheckEdit.Name = "clientGroupCheckEdit";
            this.clientGroupCheckEdit.Properties.Caption = "Client";
            this.clientGroupCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.clientGroupCheckEdit.Properties.RadioGroupIndex = 0;
            this.clientGroupCheckEdit.Size = new System.Drawing.Size(145, 19);
            this.clientGroupCheckEdit.TabIndex = 6;
            this.clientGroupCheckEdit.TabStop = false;
            // 
            // EmployeeContributionReportParamView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.divisionCheckEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.Controls.Add(this.categoryLookUpEdit);
            this.Controls.Add(this.dateRangePanelControl);
            this.Controls.Add(this.categoryCheckEdit);
            this.Controls.Add(this.employeeCheckEdit);
            this.Controls.Add(this.dateRangeCheckEdit);
            this.Controls.Add(this.employeeGroupCheckEdit);
            this.Controls.Add(this.clientGroupCheckEdit);
            this.Controls.Add(this.groupMatterCategoryCheckEdit);
            this.Controls.Add(this.employeeButtonEdit);
            this.Controls.Add(this.labelControl4);
            this.MinimumSize = new System.Drawing.Size(537, 118);
            this.Name = "EmployeeContributionReportParamView";
            this.Size = new System.Drawing.Size(537, 118);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupMatterCategoryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDate.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDate.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeGroupCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangePanelControl)).EndInit();
            this.dateRangePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientGroupCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ButtonEdit employeeButtonEdit;
        private DevExpress.XtraEditors.CheckEdit groupMatterCategoryCheckEdit;
        private System.Windows.Forms.BindingSource criteriaBindingSource;
        private DevExpress.XtraEditors.DateEdit minDate;
        private DevExpress.XtraEditors.DateEdit maxDate;
        private DevExpress.XtraEditors.CheckEdit dateRangeCheckEdit;
        private DevExpress.XtraEditors.CheckEdit employeeCheckEdit;
        private DevExpress.XtraEditors.CheckEdit employeeGroupCheckEdit;
        private DevExpress.XtraEditors.PanelControl dateRangePanelControl;
        private DevExpress.XtraEditors.LookUpEdit categoryLookUpEdit;
        private DevExpress.XtraEditors.CheckEdit categoryCheckEdit;
        private System.Windows.Forms.BindingSource matterCategoryBindingSource;
        private DevExpress.XtraEditors.CheckEdit divisionCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.CheckEdit clientGroupCheckEdit;
    }
}
