using LANBEREX.SmartClient.Accounting;
using DevExpress.XtraGrid.Columns;
namespace LANBEREX.SmartClient.Accounting.Views
{
	partial class ApplyInterestListView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplyInterestListView));
            this.targetListGridControl = new DevExpress.XtraGrid.GridControl();
            this.targetListGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colMatter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFeeValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDisbursementValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCostRecoveryValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvoiceBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOfficeBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colApplicableTotal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInterest = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).BeginInit();
            this.dataGridViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).BeginInit();
            this.entityListPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.searchTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetListGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetListGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIApplyInterestTarget);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Controls.Add(this.targetListGridControl);
            this.dataGridViewPanel.Size = new System.Drawing.Size(715, 354);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            // 
            // contextualRibbonControl.SearchEditItem
            // 
            this.contextualRibbonControl.SearchEditItem.AccessibleName = "Search Item";
            this.contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Near;
            this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
            this.contextualRibbonControl.SearchEditItem.Id = -5000;
            this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Size = new System.Drawing.Size(719, 384);
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // targetListGridControl
            // 
            this.targetListGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.targetListGridControl.DataSource = this.itemBindingSource;
            this.targetListGridControl.Location = new System.Drawing.Point(0, 0);
            this.targetListGridControl.MainView = this.targetListGridView;
            this.targetListGridControl.Name = "targetListGridControl";
            this.targetListGridControl.ShowOnlyPredefinedDetails = true;
            this.targetListGridControl.Size = new System.Drawing.Size(715, 331);
            this.targetListGridControl.TabIndex = 1;
            this.targetListGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.targetListGridView});
            // 
            // targetListGridView
            // 
            this.targetListGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.targetListGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.targetListGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colMatter,
            this.colFeeValue,
            this.colDisbursementValue,
            this.colCostRecoveryValue,
            this.colInvoiceBalance,
            this.colOfficeBalance,
            this.colApplicableTotal,
            this.colInterest});
            this.targetListGridView.GridControl = this.targetListGridControl;
            this.targetListGridView.Name = "targetListGridView";
            this.targetListGridView.OptionsBehavior.Editable = false;
            this.targetListGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.targetListGridView.OptionsView.ShowGroupPanel = false;
            this.targetListGridView.RowHeight = 21;
            // 
            // colMatter
            // 
            this.colMatter.FieldName = "Matter";
            this.colMatter.Name = "colMatter";
            this.colMatter.Visible = true;
            this.colMatter.VisibleIndex = 0;
            this.colMatter.Width = 97;
            // 
            // colFeeValue
            // 
            this.colFeeValue.AppearanceHeader.Options.UseTextOptions = true;
            this.colFeeValue.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFeeValue.Caption = "Fee (ex. tax)";
            this.colFeeValue.DisplayFormat.FormatString = "c2";
            this.colFeeValue.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colFeeValue.FieldName = "FeeValue";
            this.colFeeValue.Name = "colFeeValue";
            this.colFeeValue.OptionsColumn.FixedWidth = true;
            this.colFeeValue.Visible = true;
            this.colFeeValue.VisibleIndex = 1;
            this.colFeeValue.Width = 85;
            // 
            // colDisbursementValue
            // 
            this.colDisbursementValue.AppearanceHeader.Options.UseTextOptions = true;
            this.colDisbursementValue.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colDisbursementValue.Caption = "Disbursement (ex. tax)";
            this.colDisbursementValue.DisplayFormat.FormatString = "c2";
            this.colDisbursementValue.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDisbursementValue.FieldName = "DisbursementValue";
            this.colDisbursementValue.Name = "colDisbursementValue";
            this.colDisbursementValue.OptionsColumn.FixedWidth = true;
            this.colDisbursementValue.Visible = true;
            this.colDisbursementValue.VisibleIndex = 2;
            this.colDisbursementValue.Width = 85;
            // 
            // colCostRecoveryValue
            // 
            this.colCostRecoveryValue.AppearanceHeader.Options.UseTextOptions = true;
            this.colCostRecoveryValue.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCostRecoveryValue.Caption = "Cost Recovery (ex. tax)";
            this.colCostRecoveryValue.DisplayFormat.FormatString = "c2";
            this.colCostRecoveryValue.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colCostRecoveryValue.FieldName = "CostRecoveryValue";
            this.colCostRecoveryValue.Name = "colCostRecoveryValue";
            this.colCostRecoveryValue.OptionsColumn.FixedWidth = true;
            this.colCostRecoveryValue.Visible = true;
            this.colCostRecoveryValue.VisibleIndex = 3;
            this.colCostRecoveryValue.Width = 85;
            // 
            // colInvoiceBalance
            // 
            this.colInvoiceBalance.AppearanceHeader.Options.UseTextOptions = true;
            this.colInvoiceBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colInvoiceBalance.DisplayFormat.FormatString = "c2";
            this.colInvoiceBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInvoiceBalance.FieldName = "InvoiceBalance";
            this.colInvoiceBalance.Name = "colInvoiceBalance";
            this.colInvoiceBalance.OptionsColumn.FixedWidth = true;
            this.colInvoiceBalance.Visible = true;
            this.colInvoiceBalance.VisibleIndex = 4;
            this.colInvoiceBalance.Width = 85;
            // 
            // colOfficeBalance
            // 
            this.colOfficeBalance.AppearanceHeader.Options.UseTextOptions = true;
            this.colOfficeBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colOfficeBalance.DisplayFormat.FormatString = "c2";
            this.colOfficeBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOfficeBalance.FieldName = "OfficeBalance";
            this.colOfficeBalance.Name = "colOfficeBalance";
            this.colOfficeBalance.OptionsColumn.FixedWidth = true;
            this.colOfficeBalance.Visible = true;
            this.colOfficeBalance.VisibleIndex = 5;
            this.colOfficeBalance.Width = 85;
            // 
            // colApplicableTotal
            // 
            this.colApplicableTotal.AppearanceCell.BackColor = System.Drawing.Color.WhiteSmoke;
            this.colApplicableTotal.AppearanceCell.Options.UseBackColor = true;
            this.colApplicableTotal.AppearanceHeader.Options.UseTextOptions = true;
            this.colApplicableTotal.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colApplicableTotal.DisplayFormat.FormatString = "c2";
            this.colApplicableTotal.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colApplicableTotal.FieldName = "ApplicableTotal";
            this.colApplicableTotal.Name = "colApplicableTotal";
            this.colApplicableTotal.OptionsColumn.FixedWidth = true;
            this.colApplicableTotal.OptionsColumn.ReadOnly = true;
            this.colApplicableTotal.Visible = true;
            this.colApplicableTotal.VisibleIndex = 6;
            this.colApplicableTotal.Width = 85;
            // 
            // colInterest
            // 
            this.colInterest.AppearanceCell.BackColor = System.Drawing.Color.WhiteSmoke;
            this.colInterest.AppearanceCell.Options.UseBackColor = true;
            this.colInterest.AppearanceHeader.Options.UseTextOptions = true;
            this.colInterest.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colInterest.DisplayFormat.FormatString = "c2";
            this.colInterest.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInterest.FieldName = "Interest";
            this.colInterest.Name = "colInterest";
            this.colInterest.OptionsColumn.FixedWidth = true;
            this.colInterest.Visible = true;
            this.colInterest.VisibleIndex = 7;
            this.colInterest.Width = 85;
            // 
            // ApplyInterestListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "ApplyInterestListView";
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).EndInit();
            this.dataGridViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).EndInit();
            this.entityListPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.searchTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetListGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetListGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private DevExpress.XtraGrid.GridControl targetListGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView targetListGridView;
        private GridColumn colMatter;
        private GridColumn colFeeValue;
        private GridColumn colDisbursementValue;
        private GridColumn colCostRecoveryValue;
        private GridColumn colInvoiceBalance;
        private GridColumn colOfficeBalance;
        private GridColumn colApplicableTotal;
        private GridColumn colInterest;
	}
}
