namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class AccountSearchBarView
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
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.InvoiceStatusTypeInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.propertyBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvoiceStatusTypeInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            ((System.Windows.Forms.Control)(this.advancedPanel)).Size = new System.Drawing.Size(677, 0);
            // 
            // criteriaBindingSource
            // 
            this.criteriaBindingSource.DataSource = typeof(InvoiceSearchCriteria);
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
            this.layoutControlItem11.Text = "layoutControlItem11";
            this.layoutControlItem11.TextSize = new System.Drawing.Size(50, 20);
            this.layoutControlItem11.TextToControlDistance = 5;
            // 
            // propertyBindingSource
            // 
            this.propertyBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Interface.EnumInfo);
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // AccountSearchBarView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "AccountSearchBarView";
            this.Size = new System.Drawing.Size(683, 30);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvoiceStatusTypeInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource propertyBindingSource;
        private System.Windows.Forms.BindingSource criteriaBindingSource;
        private System.Windows.Forms.BindingSource InvoiceStatusTypeInfoBindingSource;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private System.Windows.Forms.BindingSource divisionBindingSource;
    }
}
