namespace SelbeRa.SmartClient.Accounting.Report
{
    partial class IntroducerReportParameterView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.matterCategoryBindingSource = new System.Windows.Forms.BindingSource();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource();
            this.statusBindingSource = new System.Windows.Forms.BindingSource();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.activityMinDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.activityMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.showDetailsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.characteristicsBindingSource = new System.Windows.Forms.BindingSource();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.clientIntroducerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientIntroducerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.groupByComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.activityMinDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMinDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showDetailsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientIntroducerButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientIntroducerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupByComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // statusBindingSource
            // 
            this.statusBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Constants.MatterStatusTypeInfo);
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.activityMinDateEdit);
            this.panelControl1.Controls.Add(this.activityMaxDateEdit);
            this.panelControl1.Location = new System.Drawing.Point(139, 3);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(180, 20);
            this.panelControl1.TabIndex = 53;
            // 
            // activityMinDateEdit
            // 
            this.activityMinDateEdit.EditValue = null;
            this.activityMinDateEdit.Location = new System.Drawing.Point(0, 0);
            this.activityMinDateEdit.Name = "activityMinDateEdit";
            this.activityMinDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.activityMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.activityMinDateEdit.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this.activityMinDateEdit.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.NoBorder;
            this.activityMinDateEdit.Properties.NullText = "[Anytime]";
            this.activityMinDateEdit.Size = new System.Drawing.Size(87, 20);
            this.activityMinDateEdit.TabIndex = 0;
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
            this.activityMaxDateEdit.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this.activityMaxDateEdit.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.NoBorder;
            this.activityMaxDateEdit.Properties.NullText = "[Anytime]";
            this.activityMaxDateEdit.Size = new System.Drawing.Size(87, 20);
            this.activityMaxDateEdit.TabIndex = 1;
            // 
            // showDetailsCheckEdit
            // 
            this.showDetailsCheckEdit.Location = new System.Drawing.Point(8, 55);
            this.showDetailsCheckEdit.Name = "showDetailsCheckEdit";
            this.showDetailsCheckEdit.Properties.Caption = "Show Matter Listing";
            this.showDetailsCheckEdit.Size = new System.Drawing.Size(186, 19);
            this.showDetailsCheckEdit.TabIndex = 9;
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
            // clientIntroducerButtonEdit
            // 
            this.clientIntroducerButtonEdit.Enabled = false;
            this.clientIntroducerButtonEdit.Location = new System.Drawing.Point(139, 29);
            this.clientIntroducerButtonEdit.Name = "clientIntroducerButtonEdit";
            this.clientIntroducerButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientIntroducerButtonEdit.Size = new System.Drawing.Size(180, 20);
            this.clientIntroducerButtonEdit.TabIndex = 2;
            // 
            // clientIntroducerCheckEdit
            // 
            this.clientIntroducerCheckEdit.Location = new System.Drawing.Point(8, 29);
            this.clientIntroducerCheckEdit.Name = "clientIntroducerCheckEdit";
            this.clientIntroducerCheckEdit.Properties.Caption = "Client Introducer:";
            this.clientIntroducerCheckEdit.Size = new System.Drawing.Size(123, 19);
            this.clientIntroducerCheckEdit.TabIndex = 1;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(361, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 13);
            this.labelControl2.TabIndex = 54;
            this.labelControl2.Text = "Group By:";
            // 
            // groupByComboBoxEdit
            // 
            this.groupByComboBoxEdit.EditValue = "Introducer";
            this.groupByComboBoxEdit.Location = new System.Drawing.Point(427, 3);
            this.groupByComboBoxEdit.Name = "groupByComboBoxEdit";
            this.groupByComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.groupByComboBoxEdit.Properties.Items.AddRange(new object[] {
            "Introducer",
            "Introducer, then by Matter",
            "Introducer, Client, then by Matter",
            "Specified by Template"});
            this.groupByComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.groupByComboBoxEdit.Size = new System.Drawing.Size(170, 20);
            this.groupByComboBoxEdit.TabIndex = 55;
            // 
            // IntroducerReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.groupByComboBoxEdit);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.clientIntroducerCheckEdit);
            this.Controls.Add(this.clientIntroducerButtonEdit);
            this.Controls.Add(this.showDetailsCheckEdit);
            this.MinimumSize = new System.Drawing.Size(653, 119);
            this.Name = "IntroducerReportParameterView";
            this.Size = new System.Drawing.Size(653, 119);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.activityMinDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMinDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showDetailsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.characteristicsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientIntroducerButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientIntroducerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupByComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource matterCategoryBindingSource;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private System.Windows.Forms.BindingSource statusBindingSource;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.DateEdit activityMinDateEdit;
        private DevExpress.XtraEditors.DateEdit activityMaxDateEdit;
        private DevExpress.XtraEditors.CheckEdit showDetailsCheckEdit;
        private System.Windows.Forms.BindingSource characteristicsBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ButtonEdit clientIntroducerButtonEdit;
        private DevExpress.XtraEditors.CheckEdit clientIntroducerCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit groupByComboBoxEdit;
    }
}
