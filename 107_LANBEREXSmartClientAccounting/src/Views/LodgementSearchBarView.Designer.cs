namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class LodgementSearchBarView
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lodgedOnCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.lodgedOnFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.lodgedOnPanel = new DevExpress.XtraEditors.PanelControl();
            this.lodgedOnToDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.receivedOnPanel = new DevExpress.XtraEditors.PanelControl();
            this.receivedOnToDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.receivedOnFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.receivedOnCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.createdOnPanel = new DevExpress.XtraEditors.PanelControl();
            this.createdOnToDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.createdOnFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.createdOnCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.allocationTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.allocationTypeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.allocationTypeCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.statusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.statusCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgedOnCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgedOnFromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgedOnFromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgedOnPanel)).BeginInit();
            this.lodgedOnPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lodgedOnToDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgedOnToDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedOnPanel)).BeginInit();
            this.receivedOnPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.receivedOnToDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedOnToDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedOnFromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedOnFromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedOnCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.createdOnPanel)).BeginInit();
            this.createdOnPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.createdOnToDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.createdOnToDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.createdOnFromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.createdOnFromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.createdOnCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationTypesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationTypeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationTypeCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.statusCheckedComboBoxEdit);
            this.advancedPanel.Controls.Add(this.statusCheckEdit);
            this.advancedPanel.Controls.Add(this.allocationTypeCheckedComboBoxEdit);
            this.advancedPanel.Controls.Add(this.allocationTypeCheckEdit);
            this.advancedPanel.Controls.Add(this.createdOnPanel);
            this.advancedPanel.Controls.Add(this.createdOnCheckEdit);
            this.advancedPanel.Controls.Add(this.receivedOnPanel);
            this.advancedPanel.Controls.Add(this.receivedOnCheckEdit);
            this.advancedPanel.Controls.Add(this.lodgedOnPanel);
            this.advancedPanel.Controls.Add(this.lodgedOnCheckEdit);
            this.advancedPanel.Location = new System.Drawing.Point(3, 3);
            this.advancedPanel.Size = new System.Drawing.Size(571, 110);
            this.advancedPanel.Text = "Filter";
            this.advancedPanel.Controls.SetChildIndex(this.lodgedOnCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.lodgedOnPanel, 0);
            this.advancedPanel.Controls.SetChildIndex(this.receivedOnCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.receivedOnPanel, 0);
            this.advancedPanel.Controls.SetChildIndex(this.createdOnCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.createdOnPanel, 0);
            this.advancedPanel.Controls.SetChildIndex(this.allocationTypeCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.allocationTypeCheckedComboBoxEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.statusCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.statusCheckedComboBoxEdit, 0);
            // 
            // lodgedOnCheckEdit
            // 
            this.lodgedOnCheckEdit.Location = new System.Drawing.Point(6, 24);
            this.lodgedOnCheckEdit.Name = "lodgedOnCheckEdit";
            this.lodgedOnCheckEdit.Properties.Caption = "Lodged Between:";
            this.lodgedOnCheckEdit.Size = new System.Drawing.Size(114, 20);
            this.lodgedOnCheckEdit.TabIndex = 0;
            // 
            // lodgedOnFromDateEdit
            // 
            this.lodgedOnFromDateEdit.EditValue = null;
            this.lodgedOnFromDateEdit.Location = new System.Drawing.Point(2, 3);
            this.lodgedOnFromDateEdit.Name = "lodgedOnFromDateEdit";
            this.lodgedOnFromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lodgedOnFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lodgedOnFromDateEdit.Size = new System.Drawing.Size(80, 20);
            this.lodgedOnFromDateEdit.TabIndex = 0;
            // 
            // lodgedOnPanel
            // 
            this.lodgedOnPanel.Controls.Add(this.lodgedOnToDateEdit);
            this.lodgedOnPanel.Controls.Add(this.labelControl1);
            this.lodgedOnPanel.Controls.Add(this.lodgedOnFromDateEdit);
            this.lodgedOnPanel.Location = new System.Drawing.Point(122, 21);
            this.lodgedOnPanel.Name = "lodgedOnPanel";
            this.lodgedOnPanel.Size = new System.Drawing.Size(194, 26);
            this.lodgedOnPanel.TabIndex = 1;
            // 
            // lodgedOnToDateEdit
            // 
            this.lodgedOnToDateEdit.EditValue = null;
            this.lodgedOnToDateEdit.Location = new System.Drawing.Point(110, 3);
            this.lodgedOnToDateEdit.Name = "lodgedOnToDateEdit";
            this.lodgedOnToDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lodgedOnToDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lodgedOnToDateEdit.Size = new System.Drawing.Size(80, 20);
            this.lodgedOnToDateEdit.TabIndex = 3;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(86, 7);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(18, 13);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "and";
            // 
            // receivedOnPanel
            // 
            this.receivedOnPanel.Controls.Add(this.receivedOnToDateEdit);
            this.receivedOnPanel.Controls.Add(this.labelControl2);
            this.receivedOnPanel.Controls.Add(this.receivedOnFromDateEdit);
            this.receivedOnPanel.Location = new System.Drawing.Point(122, 50);
            this.receivedOnPanel.Name = "receivedOnPanel";
            this.receivedOnPanel.Size = new System.Drawing.Size(194, 26);
            this.receivedOnPanel.TabIndex = 3;
            // 
            // receivedOnToDateEdit
            // 
            this.receivedOnToDateEdit.EditValue = null;
            this.receivedOnToDateEdit.Location = new System.Drawing.Point(110, 3);
            this.receivedOnToDateEdit.Name = "receivedOnToDateEdit";
            this.receivedOnToDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.receivedOnToDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.receivedOnToDateEdit.Size = new System.Drawing.Size(80, 20);
            this.receivedOnToDateEdit.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(86, 7);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(18, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "and";
            // 
            // receivedOnFromDateEdit
            // 
            this.receivedOnFromDateEdit.EditValue = null;
            this.receivedOnFromDateEdit.Location = new System.Drawing.Point(2, 3);
            this.receivedOnFromDateEdit.Name = "receivedOnFromDateEdit";
            this.receivedOnFromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.receivedOnFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.receivedOnFromDateEdit.Size = new System.Drawing.Size(80, 20);
            this.receivedOnFromDateEdit.TabIndex = 1;
            // 
            // receivedOnCheckEdit
            // 
            this.receivedOnCheckEdit.Location = new System.Drawing.Point(6, 53);
            this.receivedOnCheckEdit.Name = "receivedOnCheckEdit";
            this.receivedOnCheckEdit.Properties.Caption = "Received Between:";
            this.receivedOnCheckEdit.Size = new System.Drawing.Size(114, 20);
            this.receivedOnCheckEdit.TabIndex = 2;
            // 
            // createdOnPanel
            // 
            this.createdOnPanel.Controls.Add(this.createdOnToDateEdit);
            this.createdOnPanel.Controls.Add(this.labelControl3);
            this.createdOnPanel.Controls.Add(this.createdOnFromDateEdit);
            this.createdOnPanel.Location = new System.Drawing.Point(122, 79);
            this.createdOnPanel.Name = "createdOnPanel";
            this.createdOnPanel.Size = new System.Drawing.Size(194, 26);
            this.createdOnPanel.TabIndex = 5;
            // 
            // createdOnToDateEdit
            // 
            this.createdOnToDateEdit.EditValue = null;
            this.createdOnToDateEdit.Location = new System.Drawing.Point(110, 3);
            this.createdOnToDateEdit.Name = "createdOnToDateEdit";
            this.createdOnToDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.createdOnToDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.createdOnToDateEdit.Size = new System.Drawing.Size(80, 20);
            this.createdOnToDateEdit.TabIndex = 3;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(86, 7);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(18, 13);
            this.labelControl3.TabIndex = 2;
            this.labelControl3.Text = "and";
            // 
            // createdOnFromDateEdit
            // 
            this.createdOnFromDateEdit.EditValue = null;
            this.createdOnFromDateEdit.Location = new System.Drawing.Point(2, 3);
            this.createdOnFromDateEdit.Name = "createdOnFromDateEdit";
            this.createdOnFromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.createdOnFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.createdOnFromDateEdit.Size = new System.Drawing.Size(80, 20);
            this.createdOnFromDateEdit.TabIndex = 1;
            // 
            // createdOnCheckEdit
            // 
            this.createdOnCheckEdit.Location = new System.Drawing.Point(6, 83);
            this.createdOnCheckEdit.Name = "createdOnCheckEdit";
            this.createdOnCheckEdit.Properties.Caption = "Created Between:";
            this.createdOnCheckEdit.Size = new System.Drawing.Size(112, 20);
            this.createdOnCheckEdit.TabIndex = 4;
            // 
            // allocationTypeCheckEdit
            // 
            this.allocationTypeCheckEdit.Location = new System.Drawing.Point(342, 25);
            this.allocationTypeCheckEdit.Name = "allocationTypeCheckEdit";
            this.allocationTypeCheckEdit.Properties.Caption = "Allocation Type:";
            this.allocationTypeCheckEdit.Size = new System.Drawing.Size(97, 20);
            this.allocationTypeCheckEdit.TabIndex = 6;
            // 
            // allocationTypeCheckedComboBoxEdit
            // 
            this.allocationTypeCheckedComboBoxEdit.EditValue = "";
            this.allocationTypeCheckedComboBoxEdit.Location = new System.Drawing.Point(445, 24);
            this.allocationTypeCheckedComboBoxEdit.Name = "allocationTypeCheckedComboBoxEdit";
            this.allocationTypeCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.allocationTypeCheckedComboBoxEdit.Properties.DataSource = this.allocationTypesBindingSource;
            this.allocationTypeCheckedComboBoxEdit.Properties.DisplayMember = "DisplayName";
            this.allocationTypeCheckedComboBoxEdit.Properties.ValueMember = "Value";
            this.allocationTypeCheckedComboBoxEdit.Size = new System.Drawing.Size(120, 20);
            this.allocationTypeCheckedComboBoxEdit.TabIndex = 7;
            // 
            // statusCheckedComboBoxEdit
            // 
            this.statusCheckedComboBoxEdit.Location = new System.Drawing.Point(445, 53);
            this.statusCheckedComboBoxEdit.Name = "statusCheckedComboBoxEdit";
            this.statusCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusCheckedComboBoxEdit.Properties.DataSource = this.statusBindingSource;
            this.statusCheckedComboBoxEdit.Properties.DisplayMember = "DisplayName";
            this.statusCheckedComboBoxEdit.Properties.ValueMember = "Value";
            this.statusCheckedComboBoxEdit.Size = new System.Drawing.Size(120, 20);
            this.statusCheckedComboBoxEdit.TabIndex = 9;
            // 
            // statusCheckEdit
            // 
            this.statusCheckEdit.EditValue = true;
            this.statusCheckEdit.Location = new System.Drawing.Point(342, 53);
            this.statusCheckEdit.Name = "statusCheckEdit";
            this.statusCheckEdit.Properties.Caption = "Status:";
            this.statusCheckEdit.Size = new System.Drawing.Size(97, 20);
            this.statusCheckEdit.TabIndex = 8;
            // 
            // LodgementSearchBarView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.HideKeywordPanel = true;
            this.Name = "LodgementSearchBarView";
            this.Size = new System.Drawing.Size(577, 143);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgedOnCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgedOnFromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgedOnFromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgedOnPanel)).EndInit();
            this.lodgedOnPanel.ResumeLayout(false);
            this.lodgedOnPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lodgedOnToDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgedOnToDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedOnPanel)).EndInit();
            this.receivedOnPanel.ResumeLayout(false);
            this.receivedOnPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.receivedOnToDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedOnToDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedOnFromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedOnFromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedOnCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.createdOnPanel)).EndInit();
            this.createdOnPanel.ResumeLayout(false);
            this.createdOnPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.createdOnToDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.createdOnToDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.createdOnFromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.createdOnFromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.createdOnCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationTypesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationTypeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationTypeCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private DevExpress.XtraEditors.CheckEdit lodgedOnCheckEdit;
        private DevExpress.XtraEditors.DateEdit lodgedOnFromDateEdit;
        private DevExpress.XtraEditors.PanelControl lodgedOnPanel;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.DateEdit lodgedOnToDateEdit;
        private DevExpress.XtraEditors.PanelControl createdOnPanel;
        private DevExpress.XtraEditors.DateEdit createdOnToDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.DateEdit createdOnFromDateEdit;
        private DevExpress.XtraEditors.CheckEdit createdOnCheckEdit;
        private DevExpress.XtraEditors.PanelControl receivedOnPanel;
        private DevExpress.XtraEditors.DateEdit receivedOnToDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.DateEdit receivedOnFromDateEdit;
        private DevExpress.XtraEditors.CheckEdit receivedOnCheckEdit;
        private DevExpress.XtraEditors.CheckEdit allocationTypeCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit allocationTypeCheckedComboBoxEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit statusCheckedComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit statusCheckEdit;
        private System.Windows.Forms.BindingSource allocationTypesBindingSource;
        private System.Windows.Forms.BindingSource statusBindingSource;
    }
}
