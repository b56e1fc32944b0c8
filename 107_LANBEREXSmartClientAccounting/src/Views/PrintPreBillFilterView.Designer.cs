namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class PrintPreBillFilterView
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
            this.divisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsibleCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.actingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.matterButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.responsibleButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource();
            this.minWIPCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.minDisbursementCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.minWIPTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.minDisbursementTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.minCostTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.minCostCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.noBillableCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.minAnticipatedDisbursementTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.minAnticipatedDisbursementCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.periodEndDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.periodStartDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.periodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minWIPCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDisbursementCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minWIPTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDisbursementTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minCostTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minCostCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.noBillableCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAnticipatedDisbursementTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAnticipatedDisbursementCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.labelControl5);
            this.advancedPanel.Controls.Add(this.periodEndDateEdit);
            this.advancedPanel.Controls.Add(this.periodStartDateEdit);
            this.advancedPanel.Controls.Add(this.periodCheckEdit);
            this.advancedPanel.Controls.Add(this.labelControl4);
            this.advancedPanel.Controls.Add(this.labelControl3);
            this.advancedPanel.Controls.Add(this.labelControl2);
            this.advancedPanel.Controls.Add(this.labelControl1);
            this.advancedPanel.Controls.Add(this.minAnticipatedDisbursementTextEdit);
            this.advancedPanel.Controls.Add(this.minAnticipatedDisbursementCheckEdit);
            this.advancedPanel.Controls.Add(this.noBillableCheckEdit);
            this.advancedPanel.Controls.Add(this.minCostTextEdit);
            this.advancedPanel.Controls.Add(this.minCostCheckEdit);
            this.advancedPanel.Controls.Add(this.minDisbursementTextEdit);
            this.advancedPanel.Controls.Add(this.minWIPTextEdit);
            this.advancedPanel.Controls.Add(this.minDisbursementCheckEdit);
            this.advancedPanel.Controls.Add(this.minWIPCheckEdit);
            this.advancedPanel.Controls.Add(this.divisionLookUpEdit);
            this.advancedPanel.Controls.Add(this.actingButtonEdit);
            this.advancedPanel.Controls.Add(this.responsibleButtonEdit);
            this.advancedPanel.Controls.Add(this.matterButtonEdit);
            this.advancedPanel.Controls.Add(this.clientButtonEdit);
            this.advancedPanel.Controls.Add(this.actingCheckEdit);
            this.advancedPanel.Controls.Add(this.responsibleCheckEdit);
            this.advancedPanel.Controls.Add(this.matterCheckEdit);
            this.advancedPanel.Controls.Add(this.clientCheckEdit);
            this.advancedPanel.Controls.Add(this.divisionCheckEdit);
            this.advancedPanel.Location = new System.Drawing.Point(3, 3);
            this.advancedPanel.MinimumSize = new System.Drawing.Size(843, 194);
            this.advancedPanel.Size = new System.Drawing.Size(843, 194);
            this.advancedPanel.TabIndex = 0;
            this.advancedPanel.Text = "Filter";
            // 
            // divisionCheckEdit
            // 
            this.divisionCheckEdit.Location = new System.Drawing.Point(11, 33);
            this.divisionCheckEdit.Name = "divisionCheckEdit";
            this.divisionCheckEdit.Properties.Caption = "Division:";
            this.divisionCheckEdit.Size = new System.Drawing.Size(75, 19);
            this.divisionCheckEdit.TabIndex = 0;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(11, 57);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client:";
            this.clientCheckEdit.Size = new System.Drawing.Size(75, 19);
            this.clientCheckEdit.TabIndex = 2;
            // 
            // matterCheckEdit
            // 
            this.matterCheckEdit.Location = new System.Drawing.Point(11, 84);
            this.matterCheckEdit.Name = "matterCheckEdit";
            this.matterCheckEdit.Properties.Caption = "Matter:";
            this.matterCheckEdit.Size = new System.Drawing.Size(75, 19);
            this.matterCheckEdit.TabIndex = 4;
            // 
            // responsibleCheckEdit
            // 
            this.responsibleCheckEdit.Location = new System.Drawing.Point(11, 110);
            this.responsibleCheckEdit.Name = "responsibleCheckEdit";
            this.responsibleCheckEdit.Properties.Caption = "Responsible Person:";
            this.responsibleCheckEdit.Size = new System.Drawing.Size(121, 19);
            this.responsibleCheckEdit.TabIndex = 6;
            // 
            // actingCheckEdit
            // 
            this.actingCheckEdit.Location = new System.Drawing.Point(11, 135);
            this.actingCheckEdit.Name = "actingCheckEdit";
            this.actingCheckEdit.Properties.Caption = "Acting Person:";
            this.actingCheckEdit.Size = new System.Drawing.Size(100, 19);
            this.actingCheckEdit.TabIndex = 8;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.EditValue = "";
            this.clientButtonEdit.Location = new System.Drawing.Point(138, 57);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Properties.NullValuePrompt = "[All Clients]";
            this.clientButtonEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.clientButtonEdit.Size = new System.Drawing.Size(184, 20);
            this.clientButtonEdit.TabIndex = 3;
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.EditValue = "";
            this.matterButtonEdit.Location = new System.Drawing.Point(138, 83);
            this.matterButtonEdit.Name = "matterButtonEdit";
            this.matterButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Properties.NullValuePrompt = "[All Matters]";
            this.matterButtonEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.matterButtonEdit.Size = new System.Drawing.Size(184, 20);
            this.matterButtonEdit.TabIndex = 5;
            // 
            // responsibleButtonEdit
            // 
            this.responsibleButtonEdit.Location = new System.Drawing.Point(138, 109);
            this.responsibleButtonEdit.Name = "responsibleButtonEdit";
            this.responsibleButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.responsibleButtonEdit.Size = new System.Drawing.Size(184, 20);
            this.responsibleButtonEdit.TabIndex = 7;
            // 
            // actingButtonEdit
            // 
            this.actingButtonEdit.Location = new System.Drawing.Point(138, 135);
            this.actingButtonEdit.Name = "actingButtonEdit";
            this.actingButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingButtonEdit.Size = new System.Drawing.Size(184, 20);
            this.actingButtonEdit.TabIndex = 9;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(138, 32);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "Division Name", 76, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(184, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // minWIPCheckEdit
            // 
            this.minWIPCheckEdit.Location = new System.Drawing.Point(369, 57);
            this.minWIPCheckEdit.Name = "minWIPCheckEdit";
            this.minWIPCheckEdit.Properties.Caption = "Unbilled WIP >:";
            this.minWIPCheckEdit.Size = new System.Drawing.Size(114, 19);
            this.minWIPCheckEdit.TabIndex = 10;
            this.minWIPCheckEdit.CheckedChanged += new System.EventHandler(this.minCheckEdit_CheckedChanged);
            // 
            // minDisbursementCheckEdit
            // 
            this.minDisbursementCheckEdit.Location = new System.Drawing.Point(369, 108);
            this.minDisbursementCheckEdit.Name = "minDisbursementCheckEdit";
            this.minDisbursementCheckEdit.Properties.Caption = "Unbilled Disbursement >:";
            this.minDisbursementCheckEdit.Size = new System.Drawing.Size(172, 19);
            this.minDisbursementCheckEdit.TabIndex = 11;
            this.minDisbursementCheckEdit.CheckedChanged += new System.EventHandler(this.minCheckEdit_CheckedChanged);
            // 
            // minWIPTextEdit
            // 
            this.minWIPTextEdit.Location = new System.Drawing.Point(578, 56);
            this.minWIPTextEdit.Name = "minWIPTextEdit";
            this.minWIPTextEdit.Size = new System.Drawing.Size(184, 20);
            this.minWIPTextEdit.TabIndex = 12;
            // 
            // minDisbursementTextEdit
            // 
            this.minDisbursementTextEdit.Location = new System.Drawing.Point(578, 108);
            this.minDisbursementTextEdit.Name = "minDisbursementTextEdit";
            this.minDisbursementTextEdit.Size = new System.Drawing.Size(184, 20);
            this.minDisbursementTextEdit.TabIndex = 13;
            // 
            // minCostTextEdit
            // 
            this.minCostTextEdit.Location = new System.Drawing.Point(578, 82);
            this.minCostTextEdit.Name = "minCostTextEdit";
            this.minCostTextEdit.Size = new System.Drawing.Size(184, 20);
            this.minCostTextEdit.TabIndex = 15;
            // 
            // minCostCheckEdit
            // 
            this.minCostCheckEdit.Location = new System.Drawing.Point(369, 82);
            this.minCostCheckEdit.Name = "minCostCheckEdit";
            this.minCostCheckEdit.Properties.Caption = "Unbilled Cost >:";
            this.minCostCheckEdit.Size = new System.Drawing.Size(172, 19);
            this.minCostCheckEdit.TabIndex = 14;
            this.minCostCheckEdit.CheckedChanged += new System.EventHandler(this.minCheckEdit_CheckedChanged);
            // 
            // noBillableCheckEdit
            // 
            this.noBillableCheckEdit.Location = new System.Drawing.Point(11, 161);
            this.noBillableCheckEdit.Name = "noBillableCheckEdit";
            this.noBillableCheckEdit.Properties.Caption = "Include Matters Without Billable Items";
            this.noBillableCheckEdit.Size = new System.Drawing.Size(273, 19);
            this.noBillableCheckEdit.TabIndex = 16;
            this.noBillableCheckEdit.CheckedChanged += new System.EventHandler(this.noBillableCheckEdit_CheckedChanged);
            // 
            // minAnticipatedDisbursementTextEdit
            // 
            this.minAnticipatedDisbursementTextEdit.Location = new System.Drawing.Point(578, 133);
            this.minAnticipatedDisbursementTextEdit.Name = "minAnticipatedDisbursementTextEdit";
            this.minAnticipatedDisbursementTextEdit.Size = new System.Drawing.Size(184, 20);
            this.minAnticipatedDisbursementTextEdit.TabIndex = 18;
            // 
            // minAnticipatedDisbursementCheckEdit
            // 
            this.minAnticipatedDisbursementCheckEdit.Location = new System.Drawing.Point(369, 133);
            this.minAnticipatedDisbursementCheckEdit.Name = "minAnticipatedDisbursementCheckEdit";
            this.minAnticipatedDisbursementCheckEdit.Properties.Caption = "Unbilled Anticipated Disbursement >:";
            this.minAnticipatedDisbursementCheckEdit.Size = new System.Drawing.Size(206, 19);
            this.minAnticipatedDisbursementCheckEdit.TabIndex = 17;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(767, 60);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(64, 13);
            this.labelControl1.TabIndex = 19;
            this.labelControl1.Text = "excluding tax";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(768, 136);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(64, 13);
            this.labelControl2.TabIndex = 20;
            this.labelControl2.Text = "excluding tax";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(768, 110);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(64, 13);
            this.labelControl3.TabIndex = 21;
            this.labelControl3.Text = "excluding tax";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(768, 84);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(64, 13);
            this.labelControl4.TabIndex = 22;
            this.labelControl4.Text = "excluding tax";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(665, 33);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(10, 13);
            this.labelControl5.TabIndex = 26;
            this.labelControl5.Text = "to";
            // 
            // periodEndDateEdit
            // 
            this.periodEndDateEdit.EditValue = null;
            this.periodEndDateEdit.Location = new System.Drawing.Point(682, 30);
            this.periodEndDateEdit.Name = "periodEndDateEdit";
            this.periodEndDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.periodEndDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.periodEndDateEdit.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this.periodEndDateEdit.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
            this.periodEndDateEdit.Size = new System.Drawing.Size(80, 20);
            this.periodEndDateEdit.TabIndex = 25;
            // 
            // periodStartDateEdit
            // 
            this.periodStartDateEdit.EditValue = null;
            this.periodStartDateEdit.Location = new System.Drawing.Point(578, 30);
            this.periodStartDateEdit.Name = "periodStartDateEdit";
            this.periodStartDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.periodStartDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.periodStartDateEdit.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this.periodStartDateEdit.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
            this.periodStartDateEdit.Size = new System.Drawing.Size(80, 20);
            this.periodStartDateEdit.TabIndex = 24;
            // 
            // periodCheckEdit
            // 
            this.periodCheckEdit.Location = new System.Drawing.Point(369, 32);
            this.periodCheckEdit.Name = "periodCheckEdit";
            this.periodCheckEdit.Properties.Caption = "Billing Period:";
            this.periodCheckEdit.Size = new System.Drawing.Size(174, 19);
            this.periodCheckEdit.TabIndex = 23;
            // 
            // PrintPreBillFilterView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.HideKeywordPanel = true;
            this.MinimumSize = new System.Drawing.Size(618, 129);
            this.Name = "PrintPreBillFilterView";
            this.Size = new System.Drawing.Size(849, 227);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            this.advancedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minWIPCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDisbursementCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minWIPTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDisbursementTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minCostTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minCostCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.noBillableCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAnticipatedDisbursementTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAnticipatedDisbursementCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit divisionCheckEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.CheckEdit matterCheckEdit;
        private DevExpress.XtraEditors.CheckEdit actingCheckEdit;
        private DevExpress.XtraEditors.CheckEdit responsibleCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.ButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.ButtonEdit actingButtonEdit;
        private DevExpress.XtraEditors.ButtonEdit responsibleButtonEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.CheckEdit minWIPCheckEdit;
        private DevExpress.XtraEditors.CheckEdit minDisbursementCheckEdit;
        private DevExpress.XtraEditors.TextEdit minDisbursementTextEdit;
        private DevExpress.XtraEditors.TextEdit minWIPTextEdit;
        private DevExpress.XtraEditors.TextEdit minCostTextEdit;
        private DevExpress.XtraEditors.CheckEdit minCostCheckEdit;
        private DevExpress.XtraEditors.CheckEdit noBillableCheckEdit;
        private DevExpress.XtraEditors.TextEdit minAnticipatedDisbursementTextEdit;
        private DevExpress.XtraEditors.CheckEdit minAnticipatedDisbursementCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.DateEdit periodEndDateEdit;
        private DevExpress.XtraEditors.DateEdit periodStartDateEdit;
        private DevExpress.XtraEditors.CheckEdit periodCheckEdit;
    }
}
