namespace LANBEREX.SmartClient.Accounting.Views {
    partial class DisbursementInterestConfigView {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
            this.label1 = new System.Windows.Forms.Label();
            this.addRateBandButton = new DevExpress.XtraEditors.SimpleButton();
            this.deleteRateBandButton = new DevExpress.XtraEditors.SimpleButton();
            this.interestRatesGridControl = new DevExpress.XtraGrid.GridControl();
            this.interestRatesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.interestRatesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEffectiveFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridViewDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.colFromAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.colInterestRate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.jobTitleItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.matterCategoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.compoundInterestCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.compoundFrequencyComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.compoundFrequencyLabel = new DevExpress.XtraEditors.LabelControl();
            this.compoundPanelControl = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRatesGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRatesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRatesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDateEdit.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobTitleItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compoundInterestCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compoundFrequencyComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compoundPanelControl)).BeginInit();
            this.compoundPanelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-3, 33);
            this.label1.Margin = new System.Windows.Forms.Padding(3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(158, 13);
            this.label1.TabIndex = 46;
            this.label1.Text = "Compound Interest Rate Bands";
            // 
            // addRateBandButton
            // 
            this.addRateBandButton.Location = new System.Drawing.Point(0, 313);
            this.addRateBandButton.Margin = new System.Windows.Forms.Padding(2);
            this.addRateBandButton.Name = "addRateBandButton";
            this.addRateBandButton.Size = new System.Drawing.Size(60, 18);
            this.addRateBandButton.TabIndex = 44;
            this.addRateBandButton.Text = "Add";
            this.addRateBandButton.Click += new System.EventHandler(this.AddRateBandButton_Click);
            // 
            // deleteRateBandButton
            // 
            this.deleteRateBandButton.Location = new System.Drawing.Point(65, 313);
            this.deleteRateBandButton.Margin = new System.Windows.Forms.Padding(2);
            this.deleteRateBandButton.Name = "deleteRateBandButton";
            this.deleteRateBandButton.Size = new System.Drawing.Size(60, 18);
            this.deleteRateBandButton.TabIndex = 45;
            this.deleteRateBandButton.Text = "Delete";
            this.deleteRateBandButton.Click += new System.EventHandler(this.DeleteRateBandButton_Click);
            // 
            // interestRatesGridControl
            // 
            this.interestRatesGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.interestRatesGridControl.DataSource = this.interestRatesBindingSource;
            this.interestRatesGridControl.Location = new System.Drawing.Point(0, 52);
            this.interestRatesGridControl.MainView = this.interestRatesGridView;
            this.interestRatesGridControl.Name = "interestRatesGridControl";
            this.interestRatesGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.gridViewDateEdit,
            this.jobTitleItemComboBox,
            this.matterCategoryItemComboBox,
            this.repositoryItemMemoEdit1,
            this.repositoryItemMemoEdit2});
            this.interestRatesGridControl.Size = new System.Drawing.Size(446, 250);
            this.interestRatesGridControl.TabIndex = 43;
            this.interestRatesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.interestRatesGridView});
            // 
            // interestRatesBindingSource
            // 
            this.interestRatesBindingSource.AllowNew = false;
            this.interestRatesBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedInterestRateBand);
            // 
            // interestRatesGridView
            // 
            this.interestRatesGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.interestRatesGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.interestRatesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEffectiveFrom,
            this.colFromAmount,
            this.colInterestRate});
            this.interestRatesGridView.GridControl = this.interestRatesGridControl;
            this.interestRatesGridView.Name = "interestRatesGridView";
            this.interestRatesGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.interestRatesGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.interestRatesGridView.OptionsCustomization.AllowGroup = false;
            this.interestRatesGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.interestRatesGridView.OptionsView.ShowDetailButtons = false;
            this.interestRatesGridView.OptionsView.ShowGroupPanel = false;
            // 
            // colEffectiveFrom
            // 
            this.colEffectiveFrom.Caption = "Effective From";
            this.colEffectiveFrom.ColumnEdit = this.gridViewDateEdit;
            this.colEffectiveFrom.FieldName = "EffectiveFrom";
            this.colEffectiveFrom.Name = "colEffectiveFrom";
            this.colEffectiveFrom.Visible = true;
            this.colEffectiveFrom.VisibleIndex = 1;
            this.colEffectiveFrom.Width = 327;
            // 
            // gridViewDateEdit
            // 
            this.gridViewDateEdit.AutoHeight = false;
            this.gridViewDateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // 
            // 
            // 
            this.gridViewDateEdit.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.gridViewDateEdit.Name = "gridViewDateEdit";
            // 
            // colFromAmount
            // 
            this.colFromAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.colFromAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFromAmount.Caption = "Principal Amount From";
            this.colFromAmount.ColumnEdit = this.repositoryItemMemoEdit1;
            this.colFromAmount.DisplayFormat.FormatString = "c2";
            this.colFromAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colFromAmount.FieldName = "FromAmount";
            this.colFromAmount.Name = "colFromAmount";
            this.colFromAmount.Visible = true;
            this.colFromAmount.VisibleIndex = 0;
            this.colFromAmount.Width = 402;
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            // 
            // colInterestRate
            // 
            this.colInterestRate.Caption = "Interest Rate (p.a.)";
            this.colInterestRate.ColumnEdit = this.repositoryItemMemoEdit2;
            this.colInterestRate.DisplayFormat.FormatString = "{0:0.00}%";
            this.colInterestRate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInterestRate.FieldName = "InterestRate";
            this.colInterestRate.Name = "colInterestRate";
            this.colInterestRate.Visible = true;
            this.colInterestRate.VisibleIndex = 2;
            this.colInterestRate.Width = 337;
            // 
            // repositoryItemMemoEdit2
            // 
            this.repositoryItemMemoEdit2.Name = "repositoryItemMemoEdit2";
            // 
            // jobTitleItemComboBox
            // 
            this.jobTitleItemComboBox.AutoHeight = false;
            this.jobTitleItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.jobTitleItemComboBox.Name = "jobTitleItemComboBox";
            this.jobTitleItemComboBox.NullText = "[Any]";
            this.jobTitleItemComboBox.NullValuePrompt = "[Any]";
            this.jobTitleItemComboBox.Sorted = true;
            // 
            // matterCategoryItemComboBox
            // 
            this.matterCategoryItemComboBox.AutoHeight = false;
            this.matterCategoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.matterCategoryItemComboBox.Name = "matterCategoryItemComboBox";
            this.matterCategoryItemComboBox.NullText = "[Any]";
            this.matterCategoryItemComboBox.NullValuePrompt = "[Any]";
            this.matterCategoryItemComboBox.Sorted = true;
            // 
            // compoundInterestCheckEdit
            // 
            this.compoundInterestCheckEdit.Location = new System.Drawing.Point(5, 17);
            this.compoundInterestCheckEdit.Name = "compoundInterestCheckEdit";
            this.compoundInterestCheckEdit.Properties.Caption = "Use daily compound interest for new interest calculations on billable disbursement" +
                "s";
            this.compoundInterestCheckEdit.Size = new System.Drawing.Size(451, 20);
            this.compoundInterestCheckEdit.TabIndex = 0;
            this.compoundInterestCheckEdit.CheckedChanged += new System.EventHandler(this.compoundInterestCheckEdit_CheckedChanged);
            // 
            // compoundFrequencyComboBoxEdit
            // 
            this.compoundFrequencyComboBoxEdit.EditValue = "Daily";
            this.compoundFrequencyComboBoxEdit.Location = new System.Drawing.Point(113, 3);
            this.compoundFrequencyComboBoxEdit.Name = "compoundFrequencyComboBoxEdit";
            this.compoundFrequencyComboBoxEdit.Properties.AutoComplete = false;
            this.compoundFrequencyComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.compoundFrequencyComboBoxEdit.Properties.DropDownRows = 3;
            this.compoundFrequencyComboBoxEdit.Properties.Items.AddRange(new object[] {
            "Daily",
            "Monthly",
            "Yearly"});
            this.compoundFrequencyComboBoxEdit.Properties.Sorted = true;
            this.compoundFrequencyComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.compoundFrequencyComboBoxEdit.Size = new System.Drawing.Size(125, 20);
            this.compoundFrequencyComboBoxEdit.TabIndex = 2;
            this.compoundFrequencyComboBoxEdit.Visible = false;
            // 
            // compoundFrequencyLabel
            // 
            this.compoundFrequencyLabel.Location = new System.Drawing.Point(0, 5);
            this.compoundFrequencyLabel.Name = "compoundFrequencyLabel";
            this.compoundFrequencyLabel.Size = new System.Drawing.Size(107, 13);
            this.compoundFrequencyLabel.TabIndex = 1;
            this.compoundFrequencyLabel.Text = "Compound frequency:";
            this.compoundFrequencyLabel.Visible = false;
            // 
            // compoundPanelControl
            // 
            this.compoundPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.compoundPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.compoundPanelControl.Controls.Add(this.compoundFrequencyLabel);
            this.compoundPanelControl.Controls.Add(this.deleteRateBandButton);
            this.compoundPanelControl.Controls.Add(this.compoundFrequencyComboBoxEdit);
            this.compoundPanelControl.Controls.Add(this.addRateBandButton);
            this.compoundPanelControl.Controls.Add(this.label1);
            this.compoundPanelControl.Controls.Add(this.interestRatesGridControl);
            this.compoundPanelControl.Enabled = false;
            this.compoundPanelControl.Location = new System.Drawing.Point(5, 43);
            this.compoundPanelControl.Name = "compoundPanelControl";
            this.compoundPanelControl.Size = new System.Drawing.Size(451, 338);
            this.compoundPanelControl.TabIndex = 47;
            // 
            // DisbursementInterestConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.compoundPanelControl);
            this.Controls.Add(this.compoundInterestCheckEdit);
            this.Name = "DisbursementInterestConfigView";
            this.Size = new System.Drawing.Size(459, 402);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRatesGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRatesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRatesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDateEdit.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobTitleItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCategoryItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.compoundInterestCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.compoundFrequencyComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.compoundPanelControl)).EndInit();
            this.compoundPanelControl.ResumeLayout(false);
            this.compoundPanelControl.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SimpleButton addRateBandButton;
        private DevExpress.XtraEditors.SimpleButton deleteRateBandButton;
        private DevExpress.XtraGrid.GridControl interestRatesGridControl;
        private System.Windows.Forms.BindingSource interestRatesBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView interestRatesGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colEffectiveFrom;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit gridViewDateEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colFromAmount;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colInterestRate;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox jobTitleItemComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox matterCategoryItemComboBox;
        private DevExpress.XtraEditors.CheckEdit compoundInterestCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit compoundFrequencyComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl compoundFrequencyLabel;
        private DevExpress.XtraEditors.PanelControl compoundPanelControl;
    }
}
