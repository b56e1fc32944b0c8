using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class PrintTrustLedgerPrintingView
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            this.printOptionsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.includeReversalsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.templateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.templatesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statementSelectorLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.markAsIssuedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printOptionsGroupControl)).BeginInit();
            this.printOptionsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.includeReversalsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templatesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.markAsIssuedCheckEdit.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // printOptionsGroupControl
            // 
            this.printOptionsGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.printOptionsGroupControl.AppearanceCaption.Options.UseFont = true;
            this.printOptionsGroupControl.Controls.Add(this.includeReversalsCheckEdit);
            this.printOptionsGroupControl.Controls.Add(this.templateLookUpEdit);
            this.printOptionsGroupControl.Controls.Add(this.statementSelectorLabelControl);
            this.printOptionsGroupControl.Controls.Add(this.markAsIssuedCheckEdit);
            this.printOptionsGroupControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.printOptionsGroupControl.Location = new System.Drawing.Point(0, 30);
            this.printOptionsGroupControl.Name = "printOptionsGroupControl";
            this.printOptionsGroupControl.Size = new System.Drawing.Size(703, 50);
            this.printOptionsGroupControl.TabIndex = 0;
            this.printOptionsGroupControl.Text = "Printing Options";
            // 
            // includeReversalsCheckEdit
            // 
            this.includeReversalsCheckEdit.Location = new System.Drawing.Point(250, 23);
            this.includeReversalsCheckEdit.Name = "includeReversalsCheckEdit";
            this.includeReversalsCheckEdit.Properties.Caption = "Show reversals";
            this.includeReversalsCheckEdit.Size = new System.Drawing.Size(130, 19);
            toolTipTitleItem1.Text = "Include Reversals in Statement";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "If you have reversals that need to be presented to the client ticking this box wi" +
    "ll include them in the printed statement.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.includeReversalsCheckEdit.SuperTip = superToolTip1;
            this.includeReversalsCheckEdit.TabIndex = 26;
            // 
            // templateLookUpEdit
            // 
            this.templateLookUpEdit.Location = new System.Drawing.Point(491, 23);
            this.templateLookUpEdit.Name = "templateLookUpEdit";
            this.templateLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.templateLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.templateLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 46, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.templateLookUpEdit.Properties.DataSource = this.templatesBindingSource;
            this.templateLookUpEdit.Properties.DisplayMember = "Name";
            this.templateLookUpEdit.Properties.NullText = "";
            this.templateLookUpEdit.Properties.ShowFooter = false;
            this.templateLookUpEdit.Properties.ShowHeader = false;
            this.templateLookUpEdit.Properties.ValueMember = "Variation";
            this.templateLookUpEdit.Size = new System.Drawing.Size(185, 20);
            this.templateLookUpEdit.TabIndex = 25;
            // 
            // templatesBindingSource
            // 
            this.templatesBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.Views.ReportVariationInfo);
            // 
            // statementSelectorLabelControl
            // 
            this.statementSelectorLabelControl.Location = new System.Drawing.Point(386, 26);
            this.statementSelectorLabelControl.Name = "statementSelectorLabelControl";
            this.statementSelectorLabelControl.Size = new System.Drawing.Size(99, 13);
            this.statementSelectorLabelControl.TabIndex = 24;
            this.statementSelectorLabelControl.Text = "Statement template:";
            // 
            // markAsIssuedCheckEdit
            // 
            this.markAsIssuedCheckEdit.EditValue = true;
            this.markAsIssuedCheckEdit.Location = new System.Drawing.Point(5, 23);
            this.markAsIssuedCheckEdit.Name = "markAsIssuedCheckEdit";
            this.markAsIssuedCheckEdit.Properties.Caption = "Mark statement as issued when processed";
            this.markAsIssuedCheckEdit.Size = new System.Drawing.Size(279, 19);
            toolTipTitleItem2.Text = "Mark statement as issued when processed";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Many jurisdictions have regulatory requirements to issue trust statements to clie" +
    "nts at defined times. Checking this will note the current date as having issued" +
    " a statement.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.markAsIssuedCheckEdit.SuperTip = superToolTip2;
            this.markAsIssuedCheckEdit.TabIndex = 18;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.printOptionsGroupControl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(703, 80);
            this.panel1.TabIndex = 2;
            // 
            // PrintTrustLedgerPrintingView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(703, 50);
            this.Name = "PrintTrustLedgerPrintingView";
            this.Size = new System.Drawing.Size(703, 80);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printOptionsGroupControl)).EndInit();
            this.printOptionsGroupControl.ResumeLayout(false);
            this.printOptionsGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.includeReversalsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templatesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.markAsIssuedCheckEdit.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl printOptionsGroupControl;
        private DevExpress.XtraEditors.CheckEdit markAsIssuedCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit templateLookUpEdit;
        private DevExpress.XtraEditors.LabelControl statementSelectorLabelControl;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.BindingSource templatesBindingSource;
        private DevExpress.XtraEditors.CheckEdit includeReversalsCheckEdit;
    }
}
