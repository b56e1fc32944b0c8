namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class BillingGradeConfigView
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.billingGradeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.costingGridControl = new DevExpress.XtraGrid.GridControl();
            this.billingGradeGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colGradeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.jobTitleItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.enablePlanCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.defaultCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.addPlanButton = new DevExpress.XtraEditors.SimpleButton();
            this.deletePlanButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingGradeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.costingGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingGradeGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobTitleItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enablePlanCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultCheckEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // billingGradeBindingSource
            // 
            this.billingGradeBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedBillingGrade);
            // 
            // groupControl1
            // 
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.costingGridControl);
            this.groupControl1.Controls.Add(this.addPlanButton);
            this.groupControl1.Controls.Add(this.deletePlanButton);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(742, 437);
            this.groupControl1.TabIndex = 2;
            this.groupControl1.Text = "Billing Grades";
            // 
            // costingGridControl
            // 
            this.costingGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.costingGridControl.DataSource = this.billingGradeBindingSource;
            this.costingGridControl.Location = new System.Drawing.Point(13, 31);
            this.costingGridControl.MainView = this.billingGradeGridView;
            this.costingGridControl.Name = "costingGridControl";
            this.costingGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.jobTitleItemComboBox,
            this.enablePlanCheckEdit,
            this.defaultCheckEdit});
            this.costingGridControl.ShowOnlyPredefinedDetails = true;
            this.costingGridControl.Size = new System.Drawing.Size(716, 359);
            this.costingGridControl.TabIndex = 0;
            this.costingGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.billingGradeGridView});
            // 
            // billingGradeGridView
            // 
            this.billingGradeGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.billingGradeGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.billingGradeGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colGradeName,
            this.gridDescription});
            this.billingGradeGridView.GridControl = this.costingGridControl;
            this.billingGradeGridView.Name = "billingGradeGridView";
            this.billingGradeGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.billingGradeGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.billingGradeGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.billingGradeGridView.OptionsView.ShowGroupPanel = false;
            this.billingGradeGridView.OptionsView.ShowIndicator = false;
            this.billingGradeGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.billingGradeGridView.RowHeight = 21;
            // 
            // colGradeName
            // 
            this.colGradeName.Caption = "Billing Grade Name";
            this.colGradeName.FieldName = "BillingGradeName";
            this.colGradeName.Name = "colGradeName";
            this.colGradeName.Visible = true;
            this.colGradeName.VisibleIndex = 0;
            this.colGradeName.Width = 147;
            // 
            // gridDescription
            // 
            this.gridDescription.Caption = "Description";
            this.gridDescription.FieldName = "BillingGradeDescription";
            this.gridDescription.Name = "gridDescription";
            this.gridDescription.Visible = true;
            this.gridDescription.VisibleIndex = 1;
            this.gridDescription.Width = 467;
            // 
            // jobTitleItemComboBox
            // 
            this.jobTitleItemComboBox.AutoHeight = false;
            this.jobTitleItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.jobTitleItemComboBox.Name = "jobTitleItemComboBox";
            this.jobTitleItemComboBox.Sorted = true;
            this.jobTitleItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // enablePlanCheckEdit
            // 
            this.enablePlanCheckEdit.AutoHeight = false;
            this.enablePlanCheckEdit.Caption = "Check";
            this.enablePlanCheckEdit.Name = "enablePlanCheckEdit";
            // 
            // defaultCheckEdit
            // 
            this.defaultCheckEdit.AutoHeight = false;
            this.defaultCheckEdit.Caption = "Check";
            this.defaultCheckEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.defaultCheckEdit.Name = "defaultCheckEdit";
            // 
            // addPlanButton
            // 
            this.addPlanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addPlanButton.Location = new System.Drawing.Point(13, 396);
            this.addPlanButton.Name = "addPlanButton";
            this.addPlanButton.Size = new System.Drawing.Size(75, 23);
            this.addPlanButton.TabIndex = 1;
            this.addPlanButton.Text = "Add";
            this.addPlanButton.Click += new System.EventHandler(this.addPlanButton_Click);
            // 
            // deletePlanButton
            // 
            this.deletePlanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deletePlanButton.Location = new System.Drawing.Point(94, 396);
            this.deletePlanButton.Name = "deletePlanButton";
            this.deletePlanButton.Size = new System.Drawing.Size(75, 23);
            this.deletePlanButton.TabIndex = 2;
            this.deletePlanButton.Text = "Delete";
            this.deletePlanButton.Click += new System.EventHandler(this.deletePlanButton_Click);
            // 
            // BillingGradeConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "BillingGradeConfigView";
            this.Size = new System.Drawing.Size(742, 437);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingGradeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.costingGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingGradeGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobTitleItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enablePlanCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultCheckEdit)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource billingGradeBindingSource;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraGrid.GridControl costingGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView billingGradeGridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit enablePlanCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit defaultCheckEdit;
        private DevExpress.XtraEditors.SimpleButton addPlanButton;
        private DevExpress.XtraEditors.SimpleButton deletePlanButton;
        private DevExpress.XtraGrid.Columns.GridColumn colGradeName;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox jobTitleItemComboBox;
        private DevExpress.XtraGrid.Columns.GridColumn gridDescription;
    }
}
