namespace CMS.Settlement.Client.Views
{
    partial class DischargePanel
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
            if (disposing && components != null)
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
            this.dischargeGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.mortgagesToDischargeSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.mortgagesLabel = new System.Windows.Forms.Label();
            this.pricePerMortgageSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.adjustmentItemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            System.Windows.Forms.Label pricePerDischargeLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dischargeGroupControl)).BeginInit();
            this.dischargeGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mortgagesToDischargeSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pricePerMortgageSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentItemsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // pricePerDischargeLabel
            // 
            pricePerDischargeLabel.AutoSize = true;
            pricePerDischargeLabel.Location = new System.Drawing.Point(19, 65);
            pricePerDischargeLabel.Name = "pricePerDischargeLabel";
            pricePerDischargeLabel.Size = new System.Drawing.Size(103, 13);
            pricePerDischargeLabel.TabIndex = 13;
            pricePerDischargeLabel.Text = "Price Per Discharge:";
            // 
            // dischargeGroupControl
            // 
            this.dischargeGroupControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dischargeGroupControl.Controls.Add(this.mortgagesToDischargeSpinEdit);
            this.dischargeGroupControl.Controls.Add(this.mortgagesLabel);
            this.dischargeGroupControl.Controls.Add(this.pricePerMortgageSpinEdit);
            this.dischargeGroupControl.Controls.Add(pricePerDischargeLabel);
            this.dischargeGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dischargeGroupControl.Location = new System.Drawing.Point(0, 0);
            this.dischargeGroupControl.MinimumSize = new System.Drawing.Size(0, 80);
            this.dischargeGroupControl.Name = "dischargeGroupControl";
            this.dischargeGroupControl.Size = new System.Drawing.Size(483, 296);
            this.dischargeGroupControl.TabIndex = 21;
            this.dischargeGroupControl.Text = "Discharge of Mortgage";
            // 
            // mortgagesToDischargeSpinEdit
            // 
            this.mortgagesToDischargeSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "MortgagestobeDischarged", true));
            this.mortgagesToDischargeSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.mortgagesToDischargeSpinEdit.Location = new System.Drawing.Point(128, 36);
            this.mortgagesToDischargeSpinEdit.Name = "mortgagesToDischargeSpinEdit";
            this.mortgagesToDischargeSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.mortgagesToDischargeSpinEdit.Size = new System.Drawing.Size(337, 20);
            this.mortgagesToDischargeSpinEdit.TabIndex = 31;
            // 
            // mortgagesLabel
            // 
            this.mortgagesLabel.AutoSize = true;
            this.mortgagesLabel.Location = new System.Drawing.Point(19, 39);
            this.mortgagesLabel.Name = "mortgagesLabel";
            this.mortgagesLabel.Size = new System.Drawing.Size(62, 13);
            this.mortgagesLabel.TabIndex = 2;
            this.mortgagesLabel.Text = "Mortgages:";
            // 
            // pricePerMortgageSpinEdit
            // 
            this.pricePerMortgageSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "PriceperMortgagetobeDischarged", true));
            this.pricePerMortgageSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.pricePerMortgageSpinEdit.Location = new System.Drawing.Point(128, 62);
            this.pricePerMortgageSpinEdit.Name = "pricePerMortgageSpinEdit";
            this.pricePerMortgageSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.pricePerMortgageSpinEdit.Properties.DisplayFormat.FormatString = "c2";
            this.pricePerMortgageSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.pricePerMortgageSpinEdit.Size = new System.Drawing.Size(337, 20);
            this.pricePerMortgageSpinEdit.TabIndex = 32;
            // 
            // adjustmentItemsBindingSource
            // 
            this.adjustmentItemsBindingSource.DataSource = typeof(CMS.Settlement.Client.DataTypes.ConveyancingAdjustmentItem);
            // 
            // DischargePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dischargeGroupControl);
            this.Name = "DischargePanel";
            this.Size = new System.Drawing.Size(483, 296);
            ((System.ComponentModel.ISupportInitialize)(this.dischargeGroupControl)).EndInit();
            this.dischargeGroupControl.ResumeLayout(false);
            this.dischargeGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mortgagesToDischargeSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pricePerMortgageSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentItemsBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        internal DevExpress.XtraEditors.GroupControl dischargeGroupControl;
        internal DevExpress.XtraEditors.SpinEdit mortgagesToDischargeSpinEdit;
        internal DevExpress.XtraEditors.SpinEdit pricePerMortgageSpinEdit;
        public System.Windows.Forms.BindingSource adjustmentItemsBindingSource;
        internal System.Windows.Forms.Label mortgagesLabel;
    }
}
