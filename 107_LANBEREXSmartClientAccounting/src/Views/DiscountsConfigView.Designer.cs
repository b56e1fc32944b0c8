namespace LANBEREX.SmartClient.Accounting.Views
{
	partial class DiscountsConfigView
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.discountBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.discountsGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.discountGridControl = new DevExpress.XtraGrid.GridControl();
			this.discountGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colDiscountCode = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDiscountDescription = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDiscountPercent = new DevExpress.XtraGrid.Columns.GridColumn();
			this.defaultCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.addDiscountButton = new DevExpress.XtraEditors.SimpleButton();
			this.deleteDiscountButton = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.discountBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.discountsGroupControl)).BeginInit();
			this.discountsGroupControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.discountGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.discountGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.defaultCheckEdit)).BeginInit();
			this.SuspendLayout();
			// 
			// discountBindingSource
			// 
			this.discountBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedDiscount);
			// 
			// discountsGroupControl
			// 
			this.discountsGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.discountsGroupControl.AppearanceCaption.Options.UseFont = true;
			this.discountsGroupControl.Controls.Add(this.discountGridControl);
			this.discountsGroupControl.Controls.Add(this.addDiscountButton);
			this.discountsGroupControl.Controls.Add(this.deleteDiscountButton);
			this.discountsGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.discountsGroupControl.Location = new System.Drawing.Point(0, 0);
			this.discountsGroupControl.Name = "discountsGroupControl";
			this.discountsGroupControl.Size = new System.Drawing.Size(742, 437);
			this.discountsGroupControl.TabIndex = 2;
			this.discountsGroupControl.Text = "Discounts";
			// 
			// discountGridControl
			// 
			this.discountGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.discountGridControl.DataSource = this.discountBindingSource;
			this.discountGridControl.Location = new System.Drawing.Point(13, 31);
			this.discountGridControl.MainView = this.discountGridView;
			this.discountGridControl.Name = "discountGridControl";
			this.discountGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.defaultCheckEdit});
			this.discountGridControl.ShowOnlyPredefinedDetails = true;
			this.discountGridControl.Size = new System.Drawing.Size(716, 359);
			this.discountGridControl.TabIndex = 0;
			this.discountGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.discountGridView});
			// 
			// discountGridView
			// 
			this.discountGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
			this.discountGridView.Appearance.EvenRow.Options.UseBackColor = true;
			this.discountGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colDiscountCode,
			this.colDiscountDescription,
			this.colDiscountPercent});
			this.discountGridView.GridControl = this.discountGridControl;
			this.discountGridView.Name = "discountGridView";
			this.discountGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.discountGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.discountGridView.OptionsView.EnableAppearanceEvenRow = true;
			this.discountGridView.OptionsView.ShowGroupPanel = false;
			this.discountGridView.OptionsView.ShowIndicator = false;
			this.discountGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
			this.discountGridView.RowHeight = 21;
			// 
			// colDiscountCode
			// 
			this.colDiscountCode.Caption = "Code";
			this.colDiscountCode.FieldName = "DiscountCode";
			this.colDiscountCode.Name = "colDiscountCode";
			this.colDiscountCode.Visible = true;
			this.colDiscountCode.VisibleIndex = 0;
			this.colDiscountCode.Width = 150;
			// 
			// colDiscountDescription
			// 
			this.colDiscountDescription.Caption = "Description";
			this.colDiscountDescription.FieldName = "DiscountDescription";
			this.colDiscountDescription.Name = "colDiscountDescription";
			this.colDiscountDescription.Visible = true;
			this.colDiscountDescription.VisibleIndex = 1;
			this.colDiscountDescription.Width = 467;
			// 
			// colDiscountPercent
			// 
			this.colDiscountPercent.Caption = "Discount (%)";
			this.colDiscountPercent.FieldName = "DiscountPercent";
			this.colDiscountPercent.Name = "colDiscountPercent";
			this.colDiscountPercent.Visible = true;
			this.colDiscountPercent.VisibleIndex = 2;
			this.colDiscountPercent.Width = 150;
			// 
			// defaultCheckEdit
			// 
			this.defaultCheckEdit.AutoHeight = false;
			this.defaultCheckEdit.Caption = "Check";
			this.defaultCheckEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
			this.defaultCheckEdit.Name = "defaultCheckEdit";
			// 
			// addDiscountButton
			// 
			this.addDiscountButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.addDiscountButton.Location = new System.Drawing.Point(13, 396);
			this.addDiscountButton.Name = "addDiscountButton";
			this.addDiscountButton.Size = new System.Drawing.Size(75, 23);
			this.addDiscountButton.TabIndex = 1;
			this.addDiscountButton.Text = "Add";
			this.addDiscountButton.Click += new System.EventHandler(this.addDiscountButton_Click);
			// 
			// deleteDiscountButton
			// 
			this.deleteDiscountButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.deleteDiscountButton.Location = new System.Drawing.Point(94, 396);
			this.deleteDiscountButton.Name = "deleteDiscountButton";
			this.deleteDiscountButton.Size = new System.Drawing.Size(75, 23);
			this.deleteDiscountButton.TabIndex = 2;
			this.deleteDiscountButton.Text = "Delete";
			this.deleteDiscountButton.Click += new System.EventHandler(this.deleteDiscountButton_Click);
			// 
			// DiscountsConfigView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.discountsGroupControl);
			this.Name = "DiscountsConfigView";
			this.Size = new System.Drawing.Size(742, 437);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.discountBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.discountsGroupControl)).EndInit();
			this.discountsGroupControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.discountGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.discountGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.defaultCheckEdit)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.BindingSource discountBindingSource;
		private DevExpress.XtraEditors.GroupControl discountsGroupControl;
		private DevExpress.XtraGrid.GridControl discountGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView discountGridView;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit defaultCheckEdit;
		private DevExpress.XtraEditors.SimpleButton addDiscountButton;
		private DevExpress.XtraEditors.SimpleButton deleteDiscountButton;
		private DevExpress.XtraGrid.Columns.GridColumn colDiscountCode;
		private DevExpress.XtraGrid.Columns.GridColumn colDiscountDescription;
		private DevExpress.XtraGrid.Columns.GridColumn colDiscountPercent;
	}
}
