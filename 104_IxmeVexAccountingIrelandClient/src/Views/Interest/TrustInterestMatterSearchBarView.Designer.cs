namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    partial class TrustInterestMatterSearchBarView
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
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource();
            this.InvoiceStatusTypeInfoBindingSource = new System.Windows.Forms.BindingSource();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource();
            this.amountCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.amountCriteriaPanel = new DevExpress.XtraEditors.PanelControl();
            this.maxAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.minAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            this.propertyBindingSource = new System.Windows.Forms.BindingSource();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvoiceStatusTypeInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaPanel)).BeginInit();
            this.amountCriteriaPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.amountCriteriaCheckBox);
            this.advancedPanel.Controls.Add(this.amountCriteriaPanel);
            this.advancedPanel.Size = new System.Drawing.Size(1046, 219);
            this.advancedPanel.TabIndex = 0;
            // 
            // criteriaBindingSource
            // 
            this.criteriaBindingSource.DataSource = typeof(IxmeVex.Accounting.Ireland.Client.DataTypes.MatterTrustInterestSearchCriteria);
            // 
            // InvoiceStatusTypeInfoBindingSource
            // 
            this.InvoiceStatusTypeInfoBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.InvoiceStatusTypeInfo);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.CustomizationFormText = "layoutControlItem11";
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 167);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(676, 25);
            this.layoutControlItem11.TextSize = new System.Drawing.Size(50, 20);
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // amountCriteriaCheckBox
            // 
            this.amountCriteriaCheckBox.Location = new System.Drawing.Point(5, 23);
            this.amountCriteriaCheckBox.Name = "amountCriteriaCheckBox";
            this.amountCriteriaCheckBox.Properties.Caption = "Amount Between";
            this.amountCriteriaCheckBox.Size = new System.Drawing.Size(109, 19);
            this.amountCriteriaCheckBox.TabIndex = 28;
            this.amountCriteriaCheckBox.CheckedChanged += new System.EventHandler(this.amountCriteriaCheckBox_CheckedChanged);
            // 
            // amountCriteriaPanel
            // 
            this.amountCriteriaPanel.AutoSize = true;
            this.amountCriteriaPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.amountCriteriaPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.amountCriteriaPanel.Controls.Add(this.maxAmountTextEdit);
            this.amountCriteriaPanel.Controls.Add(this.minAmountTextEdit);
            this.amountCriteriaPanel.Controls.Add(this.label4);
            this.amountCriteriaPanel.Enabled = false;
            this.amountCriteriaPanel.Location = new System.Drawing.Point(151, 23);
            this.amountCriteriaPanel.Name = "amountCriteriaPanel";
            this.amountCriteriaPanel.Size = new System.Drawing.Size(228, 25);
            this.amountCriteriaPanel.TabIndex = 29;
            // 
            // maxAmountTextEdit
            // 
            this.maxAmountTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "AmountMax", true));
            this.maxAmountTextEdit.Location = new System.Drawing.Point(132, 2);
            this.maxAmountTextEdit.Name = "maxAmountTextEdit";
            this.maxAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.maxAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.maxAmountTextEdit.Properties.EditFormat.FormatString = "f";
            this.maxAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.maxAmountTextEdit.Properties.Mask.EditMask = "f";
            this.maxAmountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.maxAmountTextEdit.Size = new System.Drawing.Size(93, 20);
            this.maxAmountTextEdit.TabIndex = 2;
            // 
            // minAmountTextEdit
            // 
            this.minAmountTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "AmountMin", true));
            this.minAmountTextEdit.Location = new System.Drawing.Point(3, 2);
            this.minAmountTextEdit.Name = "minAmountTextEdit";
            this.minAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.minAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.minAmountTextEdit.Properties.EditFormat.FormatString = "f";
            this.minAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.minAmountTextEdit.Properties.Mask.EditMask = "f";
            this.minAmountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.minAmountTextEdit.Size = new System.Drawing.Size(99, 20);
            this.minAmountTextEdit.TabIndex = 0;
            this.minAmountTextEdit.EditValueChanged += new System.EventHandler(this.minAmountTextEdit_EditValueChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(108, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(18, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "and";
            // 
            // propertyBindingSource
            // 
            this.propertyBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Interface.EnumInfo);
            // 
            // TrustInterestMatterSearchBarView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "TrustInterestMatterSearchBarView";
            this.Size = new System.Drawing.Size(1052, 252);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            this.advancedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvoiceStatusTypeInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaPanel)).EndInit();
            this.amountCriteriaPanel.ResumeLayout(false);
            this.amountCriteriaPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource propertyBindingSource;
        private System.Windows.Forms.BindingSource criteriaBindingSource;
        private System.Windows.Forms.BindingSource InvoiceStatusTypeInfoBindingSource;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.CheckEdit amountCriteriaCheckBox;
        private DevExpress.XtraEditors.PanelControl amountCriteriaPanel;
        private DevExpress.XtraEditors.TextEdit maxAmountTextEdit;
        private DevExpress.XtraEditors.TextEdit minAmountTextEdit;
        private DevExpress.XtraEditors.LabelControl label4;
    }
}
