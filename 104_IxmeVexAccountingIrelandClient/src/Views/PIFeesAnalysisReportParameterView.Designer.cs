using System.Collections.Generic;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    partial class PIFeesAnalysisReportParameterView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private DevExpress.XtraEditors.DateEdit invoiceDateToDateEdit;
        private System.Windows.Forms.Label issueDateToLabel;
        private DevExpress.XtraEditors.DateEdit invoiceDateFromDateEdit;
        private System.Windows.Forms.BindingSource journalBindingSource;
        private DevExpress.XtraEditors.LabelControl journalLabel;
        private DevExpress.XtraEditors.LookUpEdit journalLookupEdit;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.ComboBoxEdit groupByComboBoxEdit;

        #region Component Designer generated code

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

        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			DevExpress.XtraEditors.DXErrorProvider.ConditionValidatonRule conditionValidatonRule1 = new DevExpress.XtraEditors.DXErrorProvider.ConditionValidatonRule();
			this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.invoiceDateToDateEdit = new DevExpress.XtraEditors.DateEdit();
			this.issueDateToLabel = new System.Windows.Forms.Label();
			this.invoiceDateFromDateEdit = new DevExpress.XtraEditors.DateEdit();
			this.journalBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.journalLabel = new DevExpress.XtraEditors.LabelControl();
			this.journalLookupEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.groupByComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupByComboBoxEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// divisionBindingSource
			// 
			this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
			// 
			// divisionLookUpEdit
			// 
			this.divisionLookUpEdit.Location = new System.Drawing.Point(132, 29);
			this.divisionLookUpEdit.Name = "divisionLookUpEdit";
			this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
			this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
			this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
			this.divisionLookUpEdit.Properties.NullText = "(All)";
			this.divisionLookUpEdit.Size = new System.Drawing.Size(198, 20);
			this.divisionLookUpEdit.TabIndex = 3;
			// 
			// invoiceDateToDateEdit
			// 
			this.invoiceDateToDateEdit.EditValue = null;
			this.invoiceDateToDateEdit.Location = new System.Drawing.Point(247, 55);
			this.invoiceDateToDateEdit.Name = "invoiceDateToDateEdit";
			this.invoiceDateToDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.invoiceDateToDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.invoiceDateToDateEdit.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
			this.invoiceDateToDateEdit.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.NoBorder;
			this.invoiceDateToDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
			this.invoiceDateToDateEdit.Size = new System.Drawing.Size(83, 20);
			this.invoiceDateToDateEdit.TabIndex = 7;
			// 
			// issueDateToLabel
			// 
			this.issueDateToLabel.Location = new System.Drawing.Point(221, 58);
			this.issueDateToLabel.Name = "issueDateToLabel";
			this.issueDateToLabel.Size = new System.Drawing.Size(31, 20);
			this.issueDateToLabel.TabIndex = 6;
			this.issueDateToLabel.Text = "and";
			// 
			// invoiceDateFromDateEdit
			// 
			this.invoiceDateFromDateEdit.EditValue = null;
			this.invoiceDateFromDateEdit.Location = new System.Drawing.Point(132, 55);
			this.invoiceDateFromDateEdit.Name = "invoiceDateFromDateEdit";
			this.invoiceDateFromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
			this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.NoBorder;
			this.invoiceDateFromDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
			this.invoiceDateFromDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.invoiceDateFromDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
			this.invoiceDateFromDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.invoiceDateFromDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
			this.invoiceDateFromDateEdit.Size = new System.Drawing.Size(83, 20);
			this.invoiceDateFromDateEdit.TabIndex = 5;
			// 
			// journalBindingSource
			// 
			this.journalBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Journal);
			// 
			// journalLabel
			// 
			this.journalLabel.Location = new System.Drawing.Point(10, 6);
			this.journalLabel.Name = "journalLabel";
			this.journalLabel.Size = new System.Drawing.Size(42, 13);
			this.journalLabel.TabIndex = 0;
			this.journalLabel.Text = "Journal: ";
			// 
			// journalLookupEdit
			// 
			this.journalLookupEdit.Location = new System.Drawing.Point(132, 3);
			this.journalLookupEdit.Name = "journalLookupEdit";
			this.journalLookupEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.journalLookupEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "Name", 68, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
			this.journalLookupEdit.Properties.DataSource = this.journalBindingSource;
			this.journalLookupEdit.Properties.DisplayMember = "JournalName";
			this.journalLookupEdit.Properties.NullText = "(All)";
			this.journalLookupEdit.Size = new System.Drawing.Size(198, 20);
			this.journalLookupEdit.TabIndex = 1;
			conditionValidatonRule1.ConditionOperator = DevExpress.XtraEditors.DXErrorProvider.ConditionOperator.IsNotBlank;
			conditionValidatonRule1.ErrorText = "It seems you haven\'t selected a Journal";
			this.ValidationProvider.SetValidationRule(this.journalLookupEdit, conditionValidatonRule1);
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(10, 32);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(40, 13);
			this.labelControl1.TabIndex = 2;
			this.labelControl1.Text = "Division:";
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(10, 58);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(116, 13);
			this.labelControl2.TabIndex = 4;
			this.labelControl2.Text = "Invoice Dated Between:";
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(10, 86);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(88, 13);
			this.labelControl3.TabIndex = 8;
			this.labelControl3.Text = "Group matters by:";
			// 
			// groupByComboBoxEdit
			// 
			this.groupByComboBoxEdit.Location = new System.Drawing.Point(132, 82);
			this.groupByComboBoxEdit.Name = "groupByComboBoxEdit";
			this.groupByComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.groupByComboBoxEdit.Size = new System.Drawing.Size(198, 20);
			this.groupByComboBoxEdit.TabIndex = 9;
			// 
			// PIFeesAnalysisReportParameterView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupByComboBoxEdit);
			this.Controls.Add(this.labelControl3);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.journalLabel);
			this.Controls.Add(this.journalLookupEdit);
			this.Controls.Add(this.invoiceDateToDateEdit);
			this.Controls.Add(this.issueDateToLabel);
			this.Controls.Add(this.invoiceDateFromDateEdit);
			this.Controls.Add(this.divisionLookUpEdit);
			this.MinimumSize = new System.Drawing.Size(390, 140);
			this.Name = "PIFeesAnalysisReportParameterView";
			this.Size = new System.Drawing.Size(390, 140);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupByComboBoxEdit.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

		#endregion
	}
}
