namespace LANBEREX.SmartClient.Accounting.Views {
    partial class BillingRateConfigView {

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl billingRateDefinitionPanel;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton printButton;
        private DevExpress.XtraGrid.GridControl setGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView setGridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit enablePlanCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit defaultCheckEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraEditors.SimpleButton addSetButton;
        private System.Windows.Forms.BindingSource rateSetBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colEnabled;
        private DevExpress.XtraGrid.Columns.GridColumn colSetName;
        private DevExpress.XtraEditors.SimpleButton copySimpleButton;
        private DevExpress.XtraEditors.ComboBoxEdit copyComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit prioritiseTaskTypeRatesCheckEdit;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.billingRateDefinitionPanel = new DevExpress.XtraEditors.PanelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.prioritiseTaskTypeRatesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.printButton = new DevExpress.XtraEditors.SimpleButton();
            this.setGridControl = new DevExpress.XtraGrid.GridControl();
            this.rateSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.setGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEnabled = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSetName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.enablePlanCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.defaultCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.addSetButton = new DevExpress.XtraEditors.SimpleButton();
            this.copySimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.copyComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingRateDefinitionPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.prioritiseTaskTypeRatesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rateSetBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enablePlanCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // billingRateDefinitionPanel
            // 
            this.billingRateDefinitionPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.billingRateDefinitionPanel.Location = new System.Drawing.Point(8, 195);
            this.billingRateDefinitionPanel.Name = "billingRateDefinitionPanel";
            this.billingRateDefinitionPanel.Size = new System.Drawing.Size(576, 189);
            this.billingRateDefinitionPanel.TabIndex = 0;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.prioritiseTaskTypeRatesCheckEdit);
            this.panelControl1.Controls.Add(this.printButton);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(5, 390);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(582, 59);
            this.panelControl1.TabIndex = 1;
            // 
            // prioritiseTaskTypeRatesCheckEdit
            // 
            this.prioritiseTaskTypeRatesCheckEdit.Location = new System.Drawing.Point(3, 35);
            this.prioritiseTaskTypeRatesCheckEdit.Name = "prioritiseTaskTypeRatesCheckEdit";
            this.prioritiseTaskTypeRatesCheckEdit.Properties.Caption = "Prioritise Task Type rates over Matter rates";
            this.prioritiseTaskTypeRatesCheckEdit.Size = new System.Drawing.Size(363, 19);
            this.prioritiseTaskTypeRatesCheckEdit.TabIndex = 1;
            // 
            // printButton
            // 
            this.printButton.Image = LANBEREX.SmartClient.Accounting.IconResources.Print_16;
            this.printButton.Location = new System.Drawing.Point(3, 6);
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(75, 23);
            this.printButton.TabIndex = 0;
            this.printButton.Text = "Print List";
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // setGridControl
            // 
            this.setGridControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.setGridControl.DataSource = this.rateSetBindingSource;
            this.setGridControl.Location = new System.Drawing.Point(8, 8);
            this.setGridControl.MainView = this.setGridView;
            this.setGridControl.Name = "setGridControl";
            this.setGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.enablePlanCheckEdit,
            this.defaultCheckEdit});
            this.setGridControl.ShowOnlyPredefinedDetails = true;
            this.setGridControl.Size = new System.Drawing.Size(576, 139);
            this.setGridControl.TabIndex = 3;
            this.setGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.setGridView,
            this.gridView2});
            // 
            // rateSetBindingSource
            // 
            this.rateSetBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.RateSet);
            this.rateSetBindingSource.CurrentChanged += new System.EventHandler(this.rateSetBindingSource_CurrentChanged);
            // 
            // setGridView
            // 
            this.setGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.setGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.setGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEnabled,
            this.colSetName});
            this.setGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.setGridView.GridControl = this.setGridControl;
            this.setGridView.Name = "setGridView";
            this.setGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.setGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.setGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.setGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.setGridView.OptionsView.ShowGroupPanel = false;
            this.setGridView.OptionsView.ShowIndicator = false;
            this.setGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.setGridView.RowHeight = 21;
            this.setGridView.BeforeLeaveRow += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.setGridView_BeforeLeaveRow);
            // 
            // colEnabled
            // 
            this.colEnabled.AppearanceCell.Options.UseTextOptions = true;
            this.colEnabled.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colEnabled.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colEnabled.AppearanceHeader.Options.UseTextOptions = true;
            this.colEnabled.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colEnabled.FieldName = "Enabled";
            this.colEnabled.MaxWidth = 61;
            this.colEnabled.Name = "colEnabled";
            this.colEnabled.OptionsColumn.FixedWidth = true;
            this.colEnabled.Visible = true;
            this.colEnabled.VisibleIndex = 0;
            this.colEnabled.Width = 61;
            // 
            // colSetName
            // 
            this.colSetName.FieldName = "SetName";
            this.colSetName.Name = "colSetName";
            this.colSetName.Visible = true;
            this.colSetName.VisibleIndex = 1;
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
            // gridView2
            // 
            this.gridView2.GridControl = this.setGridControl;
            this.gridView2.Name = "gridView2";
            // 
            // addSetButton
            // 
            this.addSetButton.Location = new System.Drawing.Point(8, 153);
            this.addSetButton.Name = "addSetButton";
            this.addSetButton.Size = new System.Drawing.Size(101, 23);
            this.addSetButton.TabIndex = 4;
            this.addSetButton.Text = "Add";
            this.addSetButton.Click += new System.EventHandler(this.addSetButton_Click);
            // 
            // copySimpleButton
            // 
            this.copySimpleButton.Location = new System.Drawing.Point(287, 153);
            this.copySimpleButton.Name = "copySimpleButton";
            this.copySimpleButton.Size = new System.Drawing.Size(108, 23);
            this.copySimpleButton.TabIndex = 5;
            this.copySimpleButton.Text = "Copy Rates From ";
            this.copySimpleButton.Click += new System.EventHandler(this.copySimpleButton_Click);
            // 
            // copyComboBoxEdit
            // 
            this.copyComboBoxEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.copyComboBoxEdit.Location = new System.Drawing.Point(401, 156);
            this.copyComboBoxEdit.Name = "copyComboBoxEdit";
            this.copyComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.copyComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.copyComboBoxEdit.Size = new System.Drawing.Size(183, 20);
            this.copyComboBoxEdit.TabIndex = 7;
            // 
            // BillingRateConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.copyComboBoxEdit);
            this.Controls.Add(this.copySimpleButton);
            this.Controls.Add(this.setGridControl);
            this.Controls.Add(this.addSetButton);
            this.Controls.Add(this.billingRateDefinitionPanel);
            this.Controls.Add(this.panelControl1);
            this.Name = "BillingRateConfigView";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(592, 454);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingRateDefinitionPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.prioritiseTaskTypeRatesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rateSetBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enablePlanCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
