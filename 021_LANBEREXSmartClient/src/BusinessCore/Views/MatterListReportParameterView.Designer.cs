namespace LANBEREX.SmartClient.BusinessCore.Views
{
    partial class MatterListReportParameterView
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
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.datePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.minDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.maxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.categoryLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.categoryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.employeeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.employeeButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.periodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.statusCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.statusesCheckedComboBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.statusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.assistingButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.assistingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePanelControl)).BeginInit();
            this.datePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusesCheckedComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.assistingButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.assistingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // datePanelControl
            // 
            this.datePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.datePanelControl.Controls.Add(this.minDateEdit);
            this.datePanelControl.Enabled = false;
            this.datePanelControl.Location = new System.Drawing.Point(494, 34);
            this.datePanelControl.Name = "datePanelControl";
            this.datePanelControl.Size = new System.Drawing.Size(180, 20);
            this.datePanelControl.TabIndex = 46;
            // 
            // minDateEdit
            // 
            this.minDateEdit.EditValue = null;
            this.minDateEdit.Location = new System.Drawing.Point(0, 0);
            this.minDateEdit.Name = "minDateEdit";
            this.minDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.minDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.minDateEdit.Properties.NullText = "[Anytime]";
            this.minDateEdit.Size = new System.Drawing.Size(87, 20);
            this.minDateEdit.TabIndex = 12;
            // 
            // maxDateEdit
            // 
            this.maxDateEdit.EditValue = null;
            this.maxDateEdit.Location = new System.Drawing.Point(614, 34);
            this.maxDateEdit.Name = "maxDateEdit";
            this.maxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.maxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.maxDateEdit.Properties.NullText = "[Anytime]";
            this.maxDateEdit.Size = new System.Drawing.Size(87, 20);
            this.maxDateEdit.TabIndex = 12;
            // 
            // categoryLookUpEdit
            // 
            this.categoryLookUpEdit.Enabled = false;
            this.categoryLookUpEdit.Location = new System.Drawing.Point(494, 8);
            this.categoryLookUpEdit.Name = "categoryLookUpEdit";
            this.categoryLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.categoryLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 33, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.categoryLookUpEdit.Properties.DataSource = this.matterCategoryBindingSource;
            this.categoryLookUpEdit.Properties.DisplayMember = "Name";
            this.categoryLookUpEdit.Properties.NullText = "[All Matter Category]";
            this.categoryLookUpEdit.Properties.ValueMember = "Value";
            this.categoryLookUpEdit.Size = new System.Drawing.Size(207, 20);
            this.categoryLookUpEdit.TabIndex = 45;
            // 
            // matterCategoryBindingSource
            // 
            this.matterCategoryBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.PropertyValue);
            // 
            // categoryCheckEdit
            // 
            this.categoryCheckEdit.Location = new System.Drawing.Point(363, 8);
            this.categoryCheckEdit.Name = "categoryCheckEdit";
            this.categoryCheckEdit.Properties.Caption = "Matter Category:";
            this.categoryCheckEdit.Size = new System.Drawing.Size(110, 20);
            this.categoryCheckEdit.TabIndex = 44;
            // 
            // responsiblePersonCheckEdit
            // 
            this.responsiblePersonCheckEdit.Location = new System.Drawing.Point(8, 60);
            this.responsiblePersonCheckEdit.Name = "responsiblePersonCheckEdit";
            this.responsiblePersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.responsiblePersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.responsiblePersonCheckEdit.TabIndex = 42;
            // 
            // employeeCheckEdit
            // 
            this.employeeCheckEdit.Location = new System.Drawing.Point(8, 86);
            this.employeeCheckEdit.Name = "employeeCheckEdit";
            this.employeeCheckEdit.Properties.Caption = "Acting Person:";
            this.employeeCheckEdit.Size = new System.Drawing.Size(108, 20);
            this.employeeCheckEdit.TabIndex = 43;
            // 
            // responsiblePersonButtonEdit
            // 
            this.responsiblePersonButtonEdit.Enabled = false;
            this.responsiblePersonButtonEdit.Location = new System.Drawing.Point(139, 60);
            this.responsiblePersonButtonEdit.Name = "responsiblePersonButtonEdit";
            this.responsiblePersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.responsiblePersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.responsiblePersonButtonEdit.TabIndex = 40;
            // 
            // employeeButtonEdit
            // 
            this.employeeButtonEdit.Enabled = false;
            this.employeeButtonEdit.Location = new System.Drawing.Point(139, 86);
            this.employeeButtonEdit.Name = "employeeButtonEdit";
            this.employeeButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.employeeButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.employeeButtonEdit.TabIndex = 41;
            // 
            // periodCheckEdit
            // 
            this.periodCheckEdit.Location = new System.Drawing.Point(363, 34);
            this.periodCheckEdit.Name = "periodCheckEdit";
            this.periodCheckEdit.Properties.Caption = "Opened Between:";
            this.periodCheckEdit.Size = new System.Drawing.Size(125, 20);
            this.periodCheckEdit.TabIndex = 39;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(8, 34);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client:";
            this.clientCheckEdit.Size = new System.Drawing.Size(75, 20);
            this.clientCheckEdit.TabIndex = 38;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new System.Drawing.Point(139, 34);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.clientButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.clientButtonEdit.TabIndex = 36;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(139, 8);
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
            this.divisionLookUpEdit.Size = new System.Drawing.Size(155, 20);
            this.divisionLookUpEdit.TabIndex = 35;
            // 
            // statusCheckEdit
            // 
            this.statusCheckEdit.Location = new System.Drawing.Point(363, 60);
            this.statusCheckEdit.Name = "statusCheckEdit";
            this.statusCheckEdit.Properties.Caption = "Matter Status:";
            this.statusCheckEdit.Size = new System.Drawing.Size(110, 20);
            this.statusCheckEdit.TabIndex = 47;
            // 
            // statusesCheckedComboBox
            // 
            this.statusesCheckedComboBox.Enabled = false;
            this.statusesCheckedComboBox.Location = new System.Drawing.Point(494, 60);
            this.statusesCheckedComboBox.Name = "statusesCheckedComboBox";
            this.statusesCheckedComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusesCheckedComboBox.Properties.DataSource = this.statusBindingSource;
            this.statusesCheckedComboBox.Properties.DisplayMember = "DisplayName";
            this.statusesCheckedComboBox.Properties.ValueMember = "InternalValue";
            this.statusesCheckedComboBox.Size = new System.Drawing.Size(207, 20);
            this.statusesCheckedComboBox.TabIndex = 49;
            // 
            // statusBindingSource
            // 
            this.statusBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Constants.MatterStatusTypeInfo);
            // 
            // assistingButtonEdit
            // 
            this.assistingButtonEdit.Enabled = false;
            this.assistingButtonEdit.Location = new System.Drawing.Point(139, 112);
            this.assistingButtonEdit.Name = "assistingButtonEdit";
            this.assistingButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.assistingButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.assistingButtonEdit.TabIndex = 41;
            // 
            // assistingCheckEdit
            // 
            this.assistingCheckEdit.Location = new System.Drawing.Point(8, 112);
            this.assistingCheckEdit.Name = "assistingCheckEdit";
            this.assistingCheckEdit.Properties.Caption = "Assisting Person:";
            this.assistingCheckEdit.Size = new System.Drawing.Size(125, 20);
            this.assistingCheckEdit.TabIndex = 43;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(8, 11);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 13);
            this.labelControl1.TabIndex = 50;
            this.labelControl1.Text = "Division:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(8, 141);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 13);
            this.labelControl2.TabIndex = 52;
            this.labelControl2.Text = "Group By:";
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "";
            this.groupingComboBoxEdit.Location = new System.Drawing.Point(139, 138);
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.groupingComboBoxEdit.Size = new System.Drawing.Size(155, 20);
            this.groupingComboBoxEdit.TabIndex = 53;
            // 
            // matterLabelFilterUserControl1
            // 
            this.matterLabelFilterUserControl1.Location = new System.Drawing.Point(357, 83);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new System.Drawing.Size(355, 60);
            this.matterLabelFilterUserControl1.TabIndex = 54;
            // 
            // MatterListReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.matterLabelFilterUserControl1);
            this.Controls.Add(this.maxDateEdit);
            this.Controls.Add(this.groupingComboBoxEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.statusesCheckedComboBox);
            this.Controls.Add(this.statusCheckEdit);
            this.Controls.Add(this.datePanelControl);
            this.Controls.Add(this.categoryLookUpEdit);
            this.Controls.Add(this.categoryCheckEdit);
            this.Controls.Add(this.responsiblePersonCheckEdit);
            this.Controls.Add(this.assistingCheckEdit);
            this.Controls.Add(this.employeeCheckEdit);
            this.Controls.Add(this.responsiblePersonButtonEdit);
            this.Controls.Add(this.assistingButtonEdit);
            this.Controls.Add(this.employeeButtonEdit);
            this.Controls.Add(this.periodCheckEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.MinimumSize = new System.Drawing.Size(729, 150);
            this.Name = "MatterListReportParameterView";
            this.Size = new System.Drawing.Size(729, 165);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePanelControl)).EndInit();
            this.datePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusesCheckedComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.assistingButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.assistingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.PanelControl datePanelControl;
        private DevExpress.XtraEditors.DateEdit minDateEdit;
        private DevExpress.XtraEditors.DateEdit maxDateEdit;
        private DevExpress.XtraEditors.LookUpEdit categoryLookUpEdit;
        private System.Windows.Forms.BindingSource matterCategoryBindingSource;
        private DevExpress.XtraEditors.CheckEdit categoryCheckEdit;
        private DevExpress.XtraEditors.CheckEdit responsiblePersonCheckEdit;
        private DevExpress.XtraEditors.CheckEdit employeeCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit responsiblePersonButtonEdit;
        private DevExpress.XtraEditors.ButtonEdit employeeButtonEdit;
        private DevExpress.XtraEditors.CheckEdit periodCheckEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private DevExpress.XtraEditors.CheckEdit statusCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit statusesCheckedComboBox;
        private System.Windows.Forms.BindingSource statusBindingSource;
        private DevExpress.XtraEditors.ButtonEdit assistingButtonEdit;
        private DevExpress.XtraEditors.CheckEdit assistingCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit groupingComboBoxEdit;
        private LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl matterLabelFilterUserControl1;
    }
}
