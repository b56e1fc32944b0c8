namespace LANBEREX.SmartClient.BusinessCore.Views
{
    partial class ClientMatterAuditReportParameterView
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
            this.datePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.minDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.maxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.periodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource();
            this.employeeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.employeeButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePanelControl)).BeginInit();
            this.datePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // datePanelControl
            // 
            this.datePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.datePanelControl.Controls.Add(this.minDateEdit);
            this.datePanelControl.Controls.Add(this.maxDateEdit);
            this.datePanelControl.Enabled = false;
            this.datePanelControl.Location = new System.Drawing.Point(147, 38);
            this.datePanelControl.Name = "datePanelControl";
            this.datePanelControl.Size = new System.Drawing.Size(180, 20);
            this.datePanelControl.TabIndex = 48;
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
            this.minDateEdit.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this.minDateEdit.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
            this.minDateEdit.Properties.NullText = "[Anytime]";
            this.minDateEdit.Size = new System.Drawing.Size(87, 20);
            this.minDateEdit.TabIndex = 12;
            // 
            // maxDateEdit
            // 
            this.maxDateEdit.EditValue = null;
            this.maxDateEdit.Location = new System.Drawing.Point(93, 0);
            this.maxDateEdit.Name = "maxDateEdit";
            this.maxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.maxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.maxDateEdit.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this.maxDateEdit.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
            this.maxDateEdit.Properties.NullText = "[Anytime]";
            this.maxDateEdit.Size = new System.Drawing.Size(87, 20);
            this.maxDateEdit.TabIndex = 12;
            // 
            // periodCheckEdit
            // 
            this.periodCheckEdit.Location = new System.Drawing.Point(16, 38);
            this.periodCheckEdit.Name = "periodCheckEdit";
            this.periodCheckEdit.Properties.Caption = "Logged Between:";
            this.periodCheckEdit.Size = new System.Drawing.Size(125, 19);
            this.periodCheckEdit.TabIndex = 47;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(147, 64);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Properties.ShowFooter = false;
            this.divisionLookUpEdit.Properties.ShowHeader = false;
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(180, 20);
            this.divisionLookUpEdit.TabIndex = 49;
            this.divisionLookUpEdit.Visible = false;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // employeeCheckEdit
            // 
            this.employeeCheckEdit.Location = new System.Drawing.Point(16, 12);
            this.employeeCheckEdit.Name = "employeeCheckEdit";
            this.employeeCheckEdit.Properties.Caption = "Performed By:";
            this.employeeCheckEdit.Size = new System.Drawing.Size(108, 19);
            this.employeeCheckEdit.TabIndex = 52;
            // 
            // employeeButtonEdit
            // 
            this.employeeButtonEdit.Enabled = false;
            this.employeeButtonEdit.Location = new System.Drawing.Point(147, 12);
            this.employeeButtonEdit.Name = "employeeButtonEdit";
            this.employeeButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.employeeButtonEdit.Size = new System.Drawing.Size(180, 20);
            this.employeeButtonEdit.TabIndex = 51;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(18, 67);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 13);
            this.labelControl1.TabIndex = 53;
            this.labelControl1.Text = "Division:";
            this.labelControl1.Visible = false;
            // 
            // ClientMatterAuditReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.employeeCheckEdit);
            this.Controls.Add(this.employeeButtonEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.Controls.Add(this.datePanelControl);
            this.Controls.Add(this.periodCheckEdit);
            this.MinimumSize = new System.Drawing.Size(497, 99);
            this.Name = "ClientMatterAuditReportParameterView";
            this.Size = new System.Drawing.Size(497, 99);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePanelControl)).EndInit();
            this.datePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeButtonEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.PanelControl datePanelControl;
        private DevExpress.XtraEditors.DateEdit minDateEdit;
        private DevExpress.XtraEditors.DateEdit maxDateEdit;
        private DevExpress.XtraEditors.CheckEdit periodCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private DevExpress.XtraEditors.CheckEdit employeeCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit employeeButtonEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
    }
}
