namespace SelbeRa.SmartClient.Accounting.Report.Views {
    public partial class MatterCategoryPerformanceReportParameterView : LANBEREX.SmartClient.BusinessCore.Views.ReportParameterView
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
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.journalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.journalLookupEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.journalLabel = new DevExpress.XtraEditors.LabelControl();
            this.clientLabelsTokenEdit = new DevExpress.XtraEditors.TokenEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.dateRangePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.rangeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.minDate = new DevExpress.XtraEditors.DateEdit();
            this.maxDate = new DevExpress.XtraEditors.DateEdit();
            this.matterLabelsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsTokenEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangePanelControl)).BeginInit();
            this.dateRangePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rangeComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(90, 3);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(All)";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(198, 20);
            this.divisionLookUpEdit.TabIndex = 3;
            // 
            // journalBindingSource
            // 
            this.journalBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Journal);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(10, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 13);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "Division:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(9, 36);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(65, 13);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "Invoice Date:";
            // 
            // journalLookupEdit
            // 
            this.journalLookupEdit.Location = new System.Drawing.Point(90, 3);
            this.journalLookupEdit.Name = "journalLookupEdit";
            this.journalLookupEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.journalLookupEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "Name", 68, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.journalLookupEdit.Properties.DataSource = this.journalBindingSource;
            this.journalLookupEdit.Properties.DisplayMember = "JournalName";
            this.journalLookupEdit.Properties.NullText = "(All)";
            this.journalLookupEdit.Size = new System.Drawing.Size(198, 20);
            this.journalLookupEdit.TabIndex = 1;
            // 
            // ValidationProvider
            // 
            DevExpress.XtraEditors.DXErrorProvider.ConditionValidatonRule conditionValidatonRule1 = new DevExpress.XtraEditors.DXErrorProvider.ConditionValidatonRule();
            conditionValidatonRule1.ConditionOperator = DevExpress.XtraEditors.DXErrorProvider.ConditionOperator.NotEquals;
            conditionValidatonRule1.ErrorText = "It seems you haven\'t selected a Journal";
            this.ValidationProvider.SetValidationRule(this.journalLookupEdit, conditionValidatonRule1);
            // 
            // journalLabel
            // 
            this.journalLabel.Location = new System.Drawing.Point(10, 6);
            this.journalLabel.Name = "journalLabel";
            this.journalLabel.Size = new System.Drawing.Size(42, 13);
            this.journalLabel.TabIndex = 0;
            this.journalLabel.Text = "Journal: ";
            // 
            // clientLabelsTokenEdit
            // 
            this.clientLabelsTokenEdit.Location = new System.Drawing.Point(90, 61);
            this.clientLabelsTokenEdit.Name = "clientLabelsTokenEdit";
            this.clientLabelsTokenEdit.Properties.Separators.AddRange(new string[] {
            ","});
            this.clientLabelsTokenEdit.Size = new System.Drawing.Size(198, 20);
            this.clientLabelsTokenEdit.TabIndex = 14;
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(10, 65);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(64, 13);
            this.labelControl11.TabIndex = 13;
            this.labelControl11.Text = "Client Labels:";
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "";
            this.groupingComboBoxEdit.Location = new System.Drawing.Point(494, 3);
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.groupingComboBoxEdit.Size = new System.Drawing.Size(194, 20);
            this.groupingComboBoxEdit.TabIndex = 17;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(431, 6);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 13);
            this.labelControl3.TabIndex = 16;
            this.labelControl3.Text = "Group By:";
            // 
            // dateRangePanelControl
            // 
            this.dateRangePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.dateRangePanelControl.Controls.Add(this.rangeComboBoxEdit);
            this.dateRangePanelControl.Controls.Add(this.minDate);
            this.dateRangePanelControl.Controls.Add(this.maxDate);
            this.dateRangePanelControl.Location = new System.Drawing.Point(89, 33);
            this.dateRangePanelControl.Name = "dateRangePanelControl";
            this.dateRangePanelControl.Size = new System.Drawing.Size(300, 20);
            this.dateRangePanelControl.TabIndex = 18;
            // 
            // rangeComboBoxEdit
            // 
            this.rangeComboBoxEdit.Location = new System.Drawing.Point(0, 0);
            this.rangeComboBoxEdit.Name = "rangeComboBoxEdit";
            this.rangeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.rangeComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.rangeComboBoxEdit.Size = new System.Drawing.Size(101, 20);
            this.rangeComboBoxEdit.TabIndex = 19;
            this.rangeComboBoxEdit.SelectedValueChanged += new System.EventHandler(this.rangeComboBoxEdit_SelectedValueChanged);
            // 
            // minDate
            // 
            this.minDate.EditValue = null;
            this.minDate.Location = new System.Drawing.Point(107, 0);
            this.minDate.Name = "minDate";
            this.minDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.minDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.minDate.Size = new System.Drawing.Size(91, 20);
            this.minDate.TabIndex = 0;
            this.minDate.EditValueChanged += new System.EventHandler(this.dateEdit_EditValueChanged);
            // 
            // maxDate
            // 
            this.maxDate.EditValue = null;
            this.maxDate.Location = new System.Drawing.Point(204, 0);
            this.maxDate.Name = "maxDate";
            this.maxDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.maxDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.maxDate.Size = new System.Drawing.Size(88, 20);
            this.maxDate.TabIndex = 1;
            this.maxDate.EditValueChanged += new System.EventHandler(this.dateEdit_EditValueChanged);
            // 
            // matterLabelsBindingSource
            // 
            this.matterLabelsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Label);
            // 
            // matterLabelFilterUserControl1
            // 
            this.matterLabelFilterUserControl1.Location = new System.Drawing.Point(424, 27);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new System.Drawing.Size(370, 58);
            this.matterLabelFilterUserControl1.TabIndex = 19;
            // 
            // MatterCategoryPerformanceReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.matterLabelFilterUserControl1);
            this.Controls.Add(this.dateRangePanelControl);
            this.Controls.Add(this.groupingComboBoxEdit);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.clientLabelsTokenEdit);
            this.Controls.Add(this.labelControl11);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.divisionLookUpEdit);
            this.Controls.Add(this.journalLabel);
            this.Controls.Add(this.journalLookupEdit);
            this.MinimumSize = new System.Drawing.Size(390, 100);
            this.Name = "MatterCategoryPerformanceReportParameterView";
            this.Size = new System.Drawing.Size(874, 124);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsTokenEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangePanelControl)).EndInit();
            this.dateRangePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rangeComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource journalBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LookUpEdit journalLookupEdit;
        private DevExpress.XtraEditors.LabelControl journalLabel;
        private DevExpress.XtraEditors.TokenEdit clientLabelsTokenEdit;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.ComboBoxEdit groupingComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.PanelControl dateRangePanelControl;
        private DevExpress.XtraEditors.ComboBoxEdit rangeComboBoxEdit;
        private DevExpress.XtraEditors.DateEdit minDate;
        private DevExpress.XtraEditors.DateEdit maxDate;
        private System.Windows.Forms.BindingSource matterLabelsBindingSource;
        private LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl matterLabelFilterUserControl1;
    }
}
