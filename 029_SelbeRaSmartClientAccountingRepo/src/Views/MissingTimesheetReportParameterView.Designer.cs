namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    partial class MissingTimesheetReportParameterView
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
            this.datePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.minDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.maxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.billingStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.taskTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.includeInactiveCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePanelControl)).BeginInit();
            this.datePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeInactiveCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // datePanelControl
            // 
            this.datePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.datePanelControl.Controls.Add(this.minDateEdit);
            this.datePanelControl.Controls.Add(this.maxDateEdit);
            this.datePanelControl.Location = new System.Drawing.Point(139, 3);
            this.datePanelControl.Name = "datePanelControl";
            this.datePanelControl.Size = new System.Drawing.Size(180, 20);
            this.datePanelControl.TabIndex = 15;
            // 
            // minDateEdit
            // 
            this.minDateEdit.EditValue = null;
            this.minDateEdit.Location = new System.Drawing.Point(0, 0);
            this.minDateEdit.Name = "minDateEdit";
            this.minDateEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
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
            this.maxDateEdit.Location = new System.Drawing.Point(93, 0);
            this.maxDateEdit.Name = "maxDateEdit";
            this.maxDateEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.maxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.maxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.maxDateEdit.Properties.NullText = "[Anytime]";
            this.maxDateEdit.Size = new System.Drawing.Size(87, 20);
            this.maxDateEdit.TabIndex = 12;
            // 
            // matterCategoryBindingSource
            // 
            this.matterCategoryBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.PropertyValue);
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // billingStatusBindingSource
            // 
            this.billingStatusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.BillingStatusTypeInfo);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(10, 6);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(94, 13);
            this.labelControl4.TabIndex = 14;
            this.labelControl4.Text = "Assessment Period:";
            // 
            // taskTypeBindingSource
            // 
            this.taskTypeBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedTaskType);
            // 
            // includeInactiveCheckEdit
            // 
            this.includeInactiveCheckEdit.Location = new System.Drawing.Point(406, 3);
            this.includeInactiveCheckEdit.Name = "hideZeroBalanceCheckEdit";
            this.includeInactiveCheckEdit.Properties.Caption = "Include Inactive Employees";
            this.includeInactiveCheckEdit.Size = new System.Drawing.Size(243, 19);
            this.includeInactiveCheckEdit.TabIndex = 16;
            // 
            // MissingTimesheetReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.includeInactiveCheckEdit);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.datePanelControl);
            this.MinimumSize = new System.Drawing.Size(750, 40);
            this.Name = "MissingTimesheetReportParameterView";
            this.Size = new System.Drawing.Size(750, 40);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePanelControl)).EndInit();
            this.datePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeInactiveCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl datePanelControl;
        private DevExpress.XtraEditors.DateEdit minDateEdit;
        private DevExpress.XtraEditors.DateEdit maxDateEdit;
        private System.Windows.Forms.BindingSource matterCategoryBindingSource;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private System.Windows.Forms.BindingSource billingStatusBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private System.Windows.Forms.BindingSource taskTypeBindingSource;
        private DevExpress.XtraEditors.CheckEdit includeInactiveCheckEdit;
    }
}
