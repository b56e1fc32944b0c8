namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    partial class FeeEarnerPerformanceReportParameterView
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
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.periodComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.activityMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.showDetailsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.feeEarnerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.feeEarnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.characteristicsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.respPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.respPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.departmentComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.departmentCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterLabelFilterUserControl1 = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.periodComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showDetailsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // statusBindingSource
            // 
            this.statusBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Constants.MatterStatusTypeInfo);
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.periodComboBoxEdit);
            this.panelControl1.Controls.Add(this.activityMaxDateEdit);
            this.panelControl1.Location = new System.Drawing.Point(139, 3);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(180, 20);
            this.panelControl1.TabIndex = 53;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(77, 4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(10, 13);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "to";
            // 
            // periodComboBoxEdit
            // 
            this.periodComboBoxEdit.EditValue = "MTD";
            this.periodComboBoxEdit.Location = new System.Drawing.Point(0, 0);
            this.periodComboBoxEdit.Name = "periodComboBoxEdit";
            this.periodComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.periodComboBoxEdit.Properties.Items.AddRange(new object[] {
            "MTD",
            "YTD"});
            this.periodComboBoxEdit.Size = new System.Drawing.Size(71, 20);
            this.periodComboBoxEdit.TabIndex = 54;
            // 
            // activityMaxDateEdit
            // 
            this.activityMaxDateEdit.EditValue = null;
            this.activityMaxDateEdit.Location = new System.Drawing.Point(93, 0);
            this.activityMaxDateEdit.Name = "activityMaxDateEdit";
            this.activityMaxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.activityMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.activityMaxDateEdit.Properties.NullText = "[Anytime]";
            this.activityMaxDateEdit.Size = new System.Drawing.Size(87, 20);
            this.activityMaxDateEdit.TabIndex = 1;
            // 
            // showDetailsCheckEdit
            // 
            this.showDetailsCheckEdit.Location = new System.Drawing.Point(345, 55);
            this.showDetailsCheckEdit.Name = "showDetailsCheckEdit";
            this.showDetailsCheckEdit.Properties.Caption = "Show Details";
            this.showDetailsCheckEdit.Size = new System.Drawing.Size(186, 20);
            this.showDetailsCheckEdit.TabIndex = 9;
            // 
            // feeEarnerButtonEdit
            // 
            this.feeEarnerButtonEdit.Enabled = false;
            this.feeEarnerButtonEdit.Location = new System.Drawing.Point(139, 29);
            this.feeEarnerButtonEdit.Name = "feeEarnerButtonEdit";
            this.feeEarnerButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.feeEarnerButtonEdit.Size = new System.Drawing.Size(180, 20);
            this.feeEarnerButtonEdit.TabIndex = 6;
            // 
            // feeEarnerCheckEdit
            // 
            this.feeEarnerCheckEdit.Location = new System.Drawing.Point(8, 29);
            this.feeEarnerCheckEdit.Name = "feeEarnerCheckEdit";
            this.feeEarnerCheckEdit.Properties.Caption = "Fee Earner:";
            this.feeEarnerCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.feeEarnerCheckEdit.TabIndex = 5;
            // 
            // characteristicsBindingSource
            // 
            this.characteristicsBindingSource.DataSource = typeof(LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.MatterCharacteristicsInfo);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(10, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(94, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Assessment Period:";
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Enabled = false;
            this.actingPersonButtonEdit.Location = new System.Drawing.Point(139, 107);
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingPersonButtonEdit.Size = new System.Drawing.Size(180, 20);
            this.actingPersonButtonEdit.TabIndex = 4;
            this.actingPersonButtonEdit.Visible = false;
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(8, 107);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.actingPersonCheckEdit.TabIndex = 3;
            this.actingPersonCheckEdit.Visible = false;
            // 
            // respPersonButtonEdit
            // 
            this.respPersonButtonEdit.Enabled = false;
            this.respPersonButtonEdit.Location = new System.Drawing.Point(139, 81);
            this.respPersonButtonEdit.Name = "respPersonButtonEdit";
            this.respPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.respPersonButtonEdit.Size = new System.Drawing.Size(180, 20);
            this.respPersonButtonEdit.TabIndex = 2;
            this.respPersonButtonEdit.Visible = false;
            // 
            // respPersonCheckEdit
            // 
            this.respPersonCheckEdit.Location = new System.Drawing.Point(8, 81);
            this.respPersonCheckEdit.Name = "respPersonCheckEdit";
            this.respPersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.respPersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.respPersonCheckEdit.TabIndex = 1;
            this.respPersonCheckEdit.Visible = false;
            // 
            // departmentComboBoxEdit
            // 
            this.departmentComboBoxEdit.Enabled = false;
            this.departmentComboBoxEdit.Location = new System.Drawing.Point(139, 55);
            this.departmentComboBoxEdit.Name = "departmentComboBoxEdit";
            this.departmentComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.departmentComboBoxEdit.Size = new System.Drawing.Size(180, 20);
            this.departmentComboBoxEdit.TabIndex = 74;
            // 
            // departmentCheckEdit
            // 
            this.departmentCheckEdit.Location = new System.Drawing.Point(8, 56);
            this.departmentCheckEdit.Name = "departmentCheckEdit";
            this.departmentCheckEdit.Properties.Caption = "Department:";
            this.departmentCheckEdit.Size = new System.Drawing.Size(119, 20);
            this.departmentCheckEdit.TabIndex = 73;
            // 
            // matterLabelFilterUserControl1
            // 
            this.matterLabelFilterUserControl1.Location = new System.Drawing.Point(339, 1);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new System.Drawing.Size(370, 58);
            this.matterLabelFilterUserControl1.TabIndex = 75;
            // 
            // FeeEarnerPerformanceReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.matterLabelFilterUserControl1);
            this.Controls.Add(this.departmentComboBoxEdit);
            this.Controls.Add(this.departmentCheckEdit);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.respPersonCheckEdit);
            this.Controls.Add(this.actingPersonCheckEdit);
            this.Controls.Add(this.feeEarnerCheckEdit);
            this.Controls.Add(this.respPersonButtonEdit);
            this.Controls.Add(this.actingPersonButtonEdit);
            this.Controls.Add(this.feeEarnerButtonEdit);
            this.Controls.Add(this.showDetailsCheckEdit);
            this.MinimumSize = new System.Drawing.Size(653, 88);
            this.Name = "FeeEarnerPerformanceReportParameterView";
            this.Size = new System.Drawing.Size(703, 140);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.periodComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showDetailsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.BindingSource matterCategoryBindingSource;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private System.Windows.Forms.BindingSource statusBindingSource;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.DateEdit activityMaxDateEdit;
        private DevExpress.XtraEditors.CheckEdit showDetailsCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit feeEarnerButtonEdit;
        private DevExpress.XtraEditors.CheckEdit feeEarnerCheckEdit;
        private System.Windows.Forms.BindingSource characteristicsBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit respPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit respPersonCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit periodComboBoxEdit;
        private DevExpress.XtraEditors.ComboBoxEdit departmentComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit departmentCheckEdit;
        private LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterUserControl matterLabelFilterUserControl1;
    }
}
