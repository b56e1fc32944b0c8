namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class PaymentMethodConfigView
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
            this.paymentMethodsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.removeDefinitionButton = new DevExpress.XtraEditors.SimpleButton();
            this.addDefinitionButton = new DevExpress.XtraEditors.SimpleButton();
            this.paymentMethodsGridControl = new DevExpress.XtraGrid.GridControl();
            this.paymentMethodsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPaymentMethodName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPaymentMethodType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.typeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.typeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colRequiresBanking = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.defaultPaymentMethodLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentMethodsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentMethodsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentMethodsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultPaymentMethodLookUpEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // paymentMethodsBindingSource
            // 
            this.paymentMethodsBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIPaymentMethod);
            // 
            // removeDefinitionButton
            // 
            this.removeDefinitionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeDefinitionButton.Location = new System.Drawing.Point(84, 236);
            this.removeDefinitionButton.Name = "removeDefinitionButton";
            this.removeDefinitionButton.Size = new System.Drawing.Size(75, 23);
            this.removeDefinitionButton.TabIndex = 5;
            this.removeDefinitionButton.Text = "Remove";
            this.removeDefinitionButton.Click += new System.EventHandler(this.removeDefinitionButton_Click);
            // 
            // addDefinitionButton
            // 
            this.addDefinitionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addDefinitionButton.Location = new System.Drawing.Point(3, 236);
            this.addDefinitionButton.Name = "addDefinitionButton";
            this.addDefinitionButton.Size = new System.Drawing.Size(75, 23);
            this.addDefinitionButton.TabIndex = 4;
            this.addDefinitionButton.Text = "Add";
            this.addDefinitionButton.Click += new System.EventHandler(this.addDefinitionButton_Click);
            // 
            // paymentMethodsGridControl
            // 
            this.paymentMethodsGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.paymentMethodsGridControl.DataSource = this.paymentMethodsBindingSource;
            this.paymentMethodsGridControl.Location = new System.Drawing.Point(3, 3);
            this.paymentMethodsGridControl.MainView = this.paymentMethodsGridView;
            this.paymentMethodsGridControl.Name = "paymentMethodsGridControl";
            this.paymentMethodsGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.typeLookUpEdit});
            this.paymentMethodsGridControl.ShowOnlyPredefinedDetails = true;
            this.paymentMethodsGridControl.Size = new System.Drawing.Size(528, 227);
            this.paymentMethodsGridControl.TabIndex = 3;
            this.paymentMethodsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.paymentMethodsGridView,
            this.gridView2});
            // 
            // paymentMethodsGridView
            // 
            this.paymentMethodsGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.paymentMethodsGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.paymentMethodsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPaymentMethodName,
            this.colPaymentMethodType,
            this.colRequiresBanking});
            this.paymentMethodsGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.paymentMethodsGridView.GridControl = this.paymentMethodsGridControl;
            this.paymentMethodsGridView.Name = "paymentMethodsGridView";
            this.paymentMethodsGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.paymentMethodsGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.paymentMethodsGridView.OptionsBehavior.Editable = false;
            this.paymentMethodsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.paymentMethodsGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.paymentMethodsGridView.OptionsView.ShowGroupPanel = false;
            this.paymentMethodsGridView.OptionsView.ShowIndicator = false;
            this.paymentMethodsGridView.OptionsView.ShowVertLines = false;
            this.paymentMethodsGridView.RowHeight = 21;
            this.paymentMethodsGridView.DoubleClick += new System.EventHandler(this.paymentMethodsGridView_DoubleClick);
            // 
            // colPaymentMethodName
            // 
            this.colPaymentMethodName.Caption = "Name";
            this.colPaymentMethodName.FieldName = "PaymentMethodName";
            this.colPaymentMethodName.Name = "colPaymentMethodName";
            this.colPaymentMethodName.Visible = true;
            this.colPaymentMethodName.VisibleIndex = 0;
            this.colPaymentMethodName.Width = 299;
            // 
            // colPaymentMethodType
            // 
            this.colPaymentMethodType.AppearanceCell.Options.UseTextOptions = true;
            this.colPaymentMethodType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPaymentMethodType.Caption = "Type";
            this.colPaymentMethodType.ColumnEdit = this.typeLookUpEdit;
            this.colPaymentMethodType.FieldName = "PaymentMethodType";
            this.colPaymentMethodType.Name = "colPaymentMethodType";
            this.colPaymentMethodType.OptionsColumn.FixedWidth = true;
            this.colPaymentMethodType.Visible = true;
            this.colPaymentMethodType.VisibleIndex = 1;
            // 
            // typeLookUpEdit
            // 
            this.typeLookUpEdit.AutoHeight = false;
            this.typeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.typeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.typeLookUpEdit.DataSource = this.typeBindingSource;
            this.typeLookUpEdit.DisplayMember = "DisplayName";
            this.typeLookUpEdit.Name = "typeLookUpEdit";
            this.typeLookUpEdit.NullText = "-";
            this.typeLookUpEdit.ShowFooter = false;
            this.typeLookUpEdit.ShowHeader = false;
            this.typeLookUpEdit.ValueMember = "Value";
            // 
            // typeBindingSource
            // 
            this.typeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.PaymentMethodTypeInfo);
            // 
            // colRequiresBanking
            // 
            this.colRequiresBanking.Caption = "Needs Banking";
            this.colRequiresBanking.FieldName = "RequiresBanking";
            this.colRequiresBanking.Name = "colRequiresBanking";
            this.colRequiresBanking.OptionsColumn.FixedWidth = true;
            this.colRequiresBanking.Visible = true;
            this.colRequiresBanking.VisibleIndex = 2;
            this.colRequiresBanking.Width = 100;
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.paymentMethodsGridControl;
            this.gridView2.Name = "gridView2";
            // 
            // defaultPaymentMethodLookUpEdit
            // 
            this.defaultPaymentMethodLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.defaultPaymentMethodLookUpEdit.Location = new System.Drawing.Point(137, 272);
            this.defaultPaymentMethodLookUpEdit.Name = "defaultPaymentMethodLookUpEdit";
            this.defaultPaymentMethodLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.defaultPaymentMethodLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("PaymentMethodName", "Payment Method Name", 121, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.defaultPaymentMethodLookUpEdit.Properties.DataSource = this.paymentMethodsBindingSource;
            this.defaultPaymentMethodLookUpEdit.Properties.DisplayMember = "PaymentMethodName";
            this.defaultPaymentMethodLookUpEdit.Properties.NullText = "[Not Set]";
            this.defaultPaymentMethodLookUpEdit.Properties.ShowFooter = false;
            this.defaultPaymentMethodLookUpEdit.Properties.ShowHeader = false;
            this.defaultPaymentMethodLookUpEdit.Properties.ValueMember = "PaymentMethodID";
            this.defaultPaymentMethodLookUpEdit.Size = new System.Drawing.Size(149, 20);
            this.defaultPaymentMethodLookUpEdit.TabIndex = 6;
            this.defaultPaymentMethodLookUpEdit.EditValueChanged += new System.EventHandler(this.defaultPaymentMethodLookUpEdit_EditValueChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelControl1.Location = new System.Drawing.Point(3, 275);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(123, 13);
            this.labelControl1.TabIndex = 7;
            this.labelControl1.Text = "Default Payment Method:";
            // 
            // PaymentMethodConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.defaultPaymentMethodLookUpEdit);
            this.Controls.Add(this.removeDefinitionButton);
            this.Controls.Add(this.addDefinitionButton);
            this.Controls.Add(this.paymentMethodsGridControl);
            this.MinimumSize = new System.Drawing.Size(534, 295);
            this.Name = "PaymentMethodConfigView";
            this.Size = new System.Drawing.Size(534, 295);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentMethodsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentMethodsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentMethodsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultPaymentMethodLookUpEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.BindingSource paymentMethodsBindingSource;
        private DevExpress.XtraEditors.SimpleButton removeDefinitionButton;
        private DevExpress.XtraEditors.SimpleButton addDefinitionButton;
        private DevExpress.XtraGrid.GridControl paymentMethodsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView paymentMethodsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colPaymentMethodName;
        private DevExpress.XtraGrid.Columns.GridColumn colPaymentMethodType;
        private DevExpress.XtraGrid.Columns.GridColumn colRequiresBanking;
        private System.Windows.Forms.BindingSource typeBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit typeLookUpEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraEditors.LookUpEdit defaultPaymentMethodLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
    }
}
