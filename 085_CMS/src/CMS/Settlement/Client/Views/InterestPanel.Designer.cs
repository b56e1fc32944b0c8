namespace CMS.Settlement.Client.Views
{
    partial class InterestPanel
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
            System.Windows.Forms.Label interestPeriodStartLabel;
            System.Windows.Forms.Label interestPeriodEndLabel;
            System.Windows.Forms.Label interestRateLabel;
            System.Windows.Forms.Label interestPayableLabel;
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SuperToolTip superToolTip15 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem15 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem15 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip16 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem16 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem16 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip17 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem17 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem17 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip18 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem18 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem18 = new DevExpress.Utils.ToolTipItem();
            this.defaultInterestGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.interestPayableSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.adjustmentItemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.interestRateStartDate = new DevExpress.XtraEditors.DateEdit();
            this.interestRateEndDate = new DevExpress.XtraEditors.DateEdit();
            this.interestRateSpin = new DevExpress.XtraEditors.SpinEdit();
            this.summaryLabel = new DevExpress.XtraEditors.LabelControl();
            interestPeriodStartLabel = new System.Windows.Forms.Label();
            interestPeriodEndLabel = new System.Windows.Forms.Label();
            interestRateLabel = new System.Windows.Forms.Label();
            interestPayableLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.defaultInterestGroupControl)).BeginInit();
            this.defaultInterestGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.interestPayableSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentItemsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRateStartDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRateStartDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRateEndDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRateEndDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRateSpin.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // interestPeriodStartLabel
            // 
            interestPeriodStartLabel.AutoSize = true;
            interestPeriodStartLabel.Location = new System.Drawing.Point(14, 65);
            interestPeriodStartLabel.Name = "interestRatePeriodStartLabel";
            interestPeriodStartLabel.Size = new System.Drawing.Size(68, 13);
            interestPeriodStartLabel.TabIndex = 19;
            interestPeriodStartLabel.Text = "Period Start:";
            // 
            // interestPeriodEndLabel
            // 
            interestPeriodEndLabel.AutoSize = true;
            interestPeriodEndLabel.Location = new System.Drawing.Point(14, 92);
            interestPeriodEndLabel.Name = "interestRatePeriodEndLabel";
            interestPeriodEndLabel.Size = new System.Drawing.Size(62, 13);
            interestPeriodEndLabel.TabIndex = 18;
            interestPeriodEndLabel.Text = "Period End:";
            // 
            // interestRateLabel
            // 
            interestRateLabel.AutoSize = true;
            interestRateLabel.Location = new System.Drawing.Point(14, 39);
            interestRateLabel.Name = "interestRateLabel";
            interestRateLabel.Size = new System.Drawing.Size(61, 13);
            interestRateLabel.TabIndex = 2;
            interestRateLabel.Text = "Rate (p/a):";
            // 
            // interestPayableLabel
            // 
            interestPayableLabel.AutoSize = true;
            interestPayableLabel.Location = new System.Drawing.Point(14, 204);
            interestPayableLabel.Name = "interestPayableLabel";
            interestPayableLabel.Size = new System.Drawing.Size(91, 13);
            interestPayableLabel.TabIndex = 28;
            interestPayableLabel.Text = "Interest Payable:";
            // 
            // defaultInterestGroupControl
            // 
            this.defaultInterestGroupControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.defaultInterestGroupControl.Controls.Add(this.summaryLabel);
            this.defaultInterestGroupControl.Controls.Add(interestPayableLabel);
            this.defaultInterestGroupControl.Controls.Add(this.interestPayableSpinEdit);
            this.defaultInterestGroupControl.Controls.Add(interestPeriodStartLabel);
            this.defaultInterestGroupControl.Controls.Add(interestPeriodEndLabel);
            this.defaultInterestGroupControl.Controls.Add(this.interestRateStartDate);
            this.defaultInterestGroupControl.Controls.Add(this.interestRateEndDate);
            this.defaultInterestGroupControl.Controls.Add(this.interestRateSpin);
            this.defaultInterestGroupControl.Controls.Add(interestRateLabel);
            this.defaultInterestGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.defaultInterestGroupControl.Location = new System.Drawing.Point(0, 0);
            this.defaultInterestGroupControl.MinimumSize = new System.Drawing.Size(0, 80);
            this.defaultInterestGroupControl.Name = "defaultInterestGroupControl";
            this.defaultInterestGroupControl.Size = new System.Drawing.Size(516, 321);
            this.defaultInterestGroupControl.TabIndex = 43;
            this.defaultInterestGroupControl.Text = "Default Interest";
            // 
            // interestPayableSpinEdit
            // 
            this.interestPayableSpinEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.interestPayableSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "InterestPayable", true));
            this.interestPayableSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.interestPayableSpinEdit.Location = new System.Drawing.Point(111, 201);
            this.interestPayableSpinEdit.Name = "interestPayableSpinEdit";
            this.interestPayableSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(1)), "", -1, true, false, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.interestPayableSpinEdit.Properties.DisplayFormat.FormatString = "c2";
            this.interestPayableSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.interestPayableSpinEdit.Properties.ReadOnly = true;
            this.interestPayableSpinEdit.Size = new System.Drawing.Size(385, 20);
            toolTipTitleItem15.Text = "Amount";
            toolTipItem15.LeftIndent = 6;
            toolTipItem15.Text = "The total tax-inclusive amount as it appears on the bill issued by the authority.";
            superToolTip15.Items.Add(toolTipTitleItem15);
            superToolTip15.Items.Add(toolTipItem15);
            this.interestPayableSpinEdit.SuperTip = superToolTip15;
            this.interestPayableSpinEdit.TabIndex = 4;
            // 
            // adjustmentItemsBindingSource
            // 
            this.adjustmentItemsBindingSource.DataSource = typeof(CMS.Settlement.Client.DataTypes.ConveyancingAdjustmentItem);
            // 
            // interestRateStartDate
            // 
            this.interestRateStartDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.interestRateStartDate.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "InterestPeriodStart", true));
            this.interestRateStartDate.EditValue = null;
            this.interestRateStartDate.Location = new System.Drawing.Point(111, 62);
            this.interestRateStartDate.Name = "interestRateStartDate";
            this.interestRateStartDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(-5)))});
            this.interestRateStartDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.interestRateStartDate.Size = new System.Drawing.Size(385, 20);
            toolTipTitleItem16.Text = "Interest Period";
            toolTipItem16.LeftIndent = 6;
            toolTipItem16.Text = "The period from which default interest is being calculated";
            superToolTip16.Items.Add(toolTipTitleItem16);
            superToolTip16.Items.Add(toolTipItem16);
            this.interestRateStartDate.SuperTip = superToolTip16;
            this.interestRateStartDate.TabIndex = 2;
            // 
            // interestRateEndDate
            // 
            this.interestRateEndDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.interestRateEndDate.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "InterestPeriodEnd", true));
            this.interestRateEndDate.EditValue = null;
            this.interestRateEndDate.Location = new System.Drawing.Point(111, 89);
            this.interestRateEndDate.Name = "interestRateEndDate";
            this.interestRateEndDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(-5)))});
            this.interestRateEndDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.interestRateEndDate.Size = new System.Drawing.Size(385, 20);
            toolTipTitleItem17.Text = "Period End";
            toolTipItem17.LeftIndent = 6;
            toolTipItem17.Text = "The end of the range over which interest is being calculated.";
            superToolTip17.Items.Add(toolTipTitleItem17);
            superToolTip17.Items.Add(toolTipItem17);
            this.interestRateEndDate.SuperTip = superToolTip17;
            this.interestRateEndDate.TabIndex = 3;
            // 
            // interestRateSpin
            // 
            this.interestRateSpin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.interestRateSpin.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "InterestPerAnnum", true));
            this.interestRateSpin.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.interestRateSpin.Location = new System.Drawing.Point(111, 36);
            this.interestRateSpin.Name = "interestRateSpin";
            this.interestRateSpin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.interestRateSpin.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.interestRateSpin.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.interestRateSpin.Properties.Mask.EditMask = "P2";
            this.interestRateSpin.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.interestRateSpin.Size = new System.Drawing.Size(385, 20);
            toolTipTitleItem18.Text = "Rate (per annum)";
            toolTipItem18.LeftIndent = 6;
            toolTipItem18.Text = "The per annum rate that interest is being charged at.";
            superToolTip18.Items.Add(toolTipTitleItem18);
            superToolTip18.Items.Add(toolTipItem18);
            this.interestRateSpin.SuperTip = superToolTip18;
            this.interestRateSpin.TabIndex = 1;
            // 
            // summaryLabel
            // 
            this.summaryLabel.Appearance.Options.UseTextOptions = true;
            this.summaryLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.summaryLabel.Location = new System.Drawing.Point(365, 123);
            this.summaryLabel.Name = "summaryLabel";
            this.summaryLabel.Size = new System.Drawing.Size(131, 65);
            this.summaryLabel.TabIndex = 29;
            this.summaryLabel.Text = "Amount Due at Settlement:\r\n\r\nNumber of Days:\r\n\r\nEffective Daily Rate:\r\n";
            // 
            // InterestPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.defaultInterestGroupControl);
            this.Name = "InterestPanel";
            this.Size = new System.Drawing.Size(516, 321);
            ((System.ComponentModel.ISupportInitialize)(this.defaultInterestGroupControl)).EndInit();
            this.defaultInterestGroupControl.ResumeLayout(false);
            this.defaultInterestGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.interestPayableSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentItemsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRateStartDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRateStartDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRateEndDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRateEndDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestRateSpin.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl defaultInterestGroupControl;
        private DevExpress.XtraEditors.DateEdit interestRateStartDate;
        private DevExpress.XtraEditors.DateEdit interestRateEndDate;
        private DevExpress.XtraEditors.SpinEdit interestRateSpin;
        public System.Windows.Forms.BindingSource adjustmentItemsBindingSource;
        internal DevExpress.XtraEditors.SpinEdit interestPayableSpinEdit;
        private DevExpress.XtraEditors.LabelControl summaryLabel;
    }
}
