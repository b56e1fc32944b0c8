namespace CMS.Settlement.Client.Views
{
    partial class SimpleWaterPanel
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.simpleWaterGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.secondPeriodDaysSpin = new DevExpress.XtraEditors.SpinEdit();
            this.adjustmentItemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.secondPeriodDaysLabel = new System.Windows.Forms.Label();
            this.daysCoveredSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.firstPeriodChargeLabel = new System.Windows.Forms.Label();
            this.firstPeriodChargeSpin = new DevExpress.XtraEditors.SpinEdit();
            this.secondPeriodChargeLabel = new System.Windows.Forms.Label();
            this.secondPeriodChargeSpin = new DevExpress.XtraEditors.SpinEdit();
            this.waterSecondSubtotal = new DevExpress.XtraEditors.SpinEdit();
            this.waterUsageTotalEdit = new DevExpress.XtraEditors.SpinEdit();
            this.waterSubtotalSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.waterExtraUsageSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.waterDaysToAdjSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.secondPeriodPricePerKlLabel = new System.Windows.Forms.Label();
            this.secondPeriodStartLabel = new System.Windows.Forms.Label();
            this.periodStartDate = new DevExpress.XtraEditors.DateEdit();
            this.meterReadDate = new DevExpress.XtraEditors.DateEdit();
            this.meterReadingSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.lastReadingSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.dailyUsageSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.pricePerKlSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.secondPeriodCheckBox = new System.Windows.Forms.CheckBox();
            this.secondPeriodStartEdit = new DevExpress.XtraEditors.DateEdit();
            this.secondPeriodPricePerKLEdit = new DevExpress.XtraEditors.SpinEdit();
            this.usageInkLSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            System.Windows.Forms.Label daysCoveredLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label extraChargeLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label totalLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label subtotalLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label extraUsageLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label daysToAdjustmentLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label avgDailyUsageLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label secondPeriodLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label pricePerKlSimpleLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label finalReadLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label previousReadLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label usageInKlSimpleLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label periodEndSimpleLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label periodStartSimpleLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.simpleWaterGroupControl)).BeginInit();
            this.simpleWaterGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondPeriodDaysSpin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentItemsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.daysCoveredSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstPeriodChargeSpin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondPeriodChargeSpin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterSecondSubtotal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterUsageTotalEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterSubtotalSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterExtraUsageSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterDaysToAdjSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.meterReadDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.meterReadDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.meterReadingSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastReadingSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dailyUsageSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pricePerKlSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondPeriodStartEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondPeriodStartEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondPeriodPricePerKLEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usageInkLSpinEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // daysCoveredLabel
            // 
            daysCoveredLabel.AutoSize = true;
            daysCoveredLabel.Location = new System.Drawing.Point(25, 81);
            daysCoveredLabel.Name = "label19";
            daysCoveredLabel.Size = new System.Drawing.Size(79, 13);
            daysCoveredLabel.TabIndex = 89;
            daysCoveredLabel.Text = "Days Covered:";
            // 
            // extraChargeLabel
            // 
            extraChargeLabel.AutoSize = true;
            extraChargeLabel.Location = new System.Drawing.Point(261, 263);
            extraChargeLabel.Name = "label17";
            extraChargeLabel.Size = new System.Drawing.Size(75, 13);
            extraChargeLabel.TabIndex = 83;
            extraChargeLabel.Text = "Extra Charge:";
            // 
            // totalLabel
            // 
            totalLabel.AutoSize = true;
            totalLabel.Location = new System.Drawing.Point(261, 288);
            totalLabel.Name = "label16";
            totalLabel.Size = new System.Drawing.Size(35, 13);
            totalLabel.TabIndex = 81;
            totalLabel.Text = "Total:";
            // 
            // subtotalLabel
            // 
            subtotalLabel.AutoSize = true;
            subtotalLabel.Location = new System.Drawing.Point(262, 237);
            subtotalLabel.Name = "label15";
            subtotalLabel.Size = new System.Drawing.Size(51, 13);
            subtotalLabel.TabIndex = 79;
            subtotalLabel.Text = "Subtotal:";
            // 
            // extraUsageLabel
            // 
            extraUsageLabel.AutoSize = true;
            extraUsageLabel.Location = new System.Drawing.Point(26, 263);
            extraUsageLabel.Name = "extraUsageLabel";
            extraUsageLabel.Size = new System.Drawing.Size(70, 13);
            extraUsageLabel.TabIndex = 76;
            extraUsageLabel.Text = "Extra Usage:";
            // 
            // daysToAdjustmentLabel
            // 
            daysToAdjustmentLabel.AutoSize = true;
            daysToAdjustmentLabel.Location = new System.Drawing.Point(26, 237);
            daysToAdjustmentLabel.Name = "label4";
            daysToAdjustmentLabel.Size = new System.Drawing.Size(105, 13);
            daysToAdjustmentLabel.TabIndex = 75;
            daysToAdjustmentLabel.Text = "Days to adjustment:";
            // 
            // avgDailyUsageLabel
            // 
            avgDailyUsageLabel.AutoSize = true;
            avgDailyUsageLabel.Location = new System.Drawing.Point(261, 106);
            avgDailyUsageLabel.Name = "avgDailyUsageLabel";
            avgDailyUsageLabel.Size = new System.Drawing.Size(67, 13);
            avgDailyUsageLabel.TabIndex = 25;
            avgDailyUsageLabel.Text = "Daily Usage:";
            // 
            // secondPeriodLabel
            // 
            secondPeriodLabel.AutoSize = true;
            secondPeriodLabel.Location = new System.Drawing.Point(26, 132);
            secondPeriodLabel.Name = "label14";
            secondPeriodLabel.Size = new System.Drawing.Size(79, 13);
            secondPeriodLabel.TabIndex = 23;
            secondPeriodLabel.Text = "Second Period:";
            // 
            // pricePerKlSimpleLabel
            // 
            pricePerKlSimpleLabel.AutoSize = true;
            pricePerKlSimpleLabel.Location = new System.Drawing.Point(26, 106);
            pricePerKlSimpleLabel.Name = "pricePerKlSImpleLabel";
            pricePerKlSimpleLabel.Size = new System.Drawing.Size(66, 13);
            pricePerKlSimpleLabel.TabIndex = 13;
            pricePerKlSimpleLabel.Text = "Price Per kL:";
            // 
            // finalReadLabel
            // 
            finalReadLabel.AutoSize = true;
            finalReadLabel.Location = new System.Drawing.Point(261, 56);
            finalReadLabel.Name = "finalReadLabel";
            finalReadLabel.Size = new System.Drawing.Size(61, 13);
            finalReadLabel.TabIndex = 19;
            finalReadLabel.Text = "Final Read:";
            // 
            // previousReadLabel
            // 
            previousReadLabel.AutoSize = true;
            previousReadLabel.Location = new System.Drawing.Point(261, 31);
            previousReadLabel.Name = "previousReadLabel";
            previousReadLabel.Size = new System.Drawing.Size(80, 13);
            previousReadLabel.TabIndex = 18;
            previousReadLabel.Text = "Previous Read:";
            // 
            // usageInKlSimpleLabel
            // 
            usageInKlSimpleLabel.AutoSize = true;
            usageInKlSimpleLabel.Location = new System.Drawing.Point(261, 81);
            usageInKlSimpleLabel.Name = "UsangeinklSimpleLabel";
            usageInKlSimpleLabel.Size = new System.Drawing.Size(65, 13);
            usageInKlSimpleLabel.TabIndex = 15;
            usageInKlSimpleLabel.Text = "Usage in kL:";
            // 
            // periodEndSimpleLabel
            // 
            periodEndSimpleLabel.AutoSize = true;
            periodEndSimpleLabel.Location = new System.Drawing.Point(25, 56);
            periodEndSimpleLabel.Name = "PeriodEndSimpleLabel";
            periodEndSimpleLabel.Size = new System.Drawing.Size(87, 13);
            periodEndSimpleLabel.TabIndex = 14;
            periodEndSimpleLabel.Text = "Final Read Date:";
            // 
            // periodStartSimpleLabel
            // 
            periodStartSimpleLabel.AutoSize = true;
            periodStartSimpleLabel.Location = new System.Drawing.Point(25, 30);
            periodStartSimpleLabel.Name = "PeriodStartSimpleLabel";
            periodStartSimpleLabel.Size = new System.Drawing.Size(106, 13);
            periodStartSimpleLabel.TabIndex = 2;
            periodStartSimpleLabel.Text = "Previous Read Date:";
            // 
            // simpleWaterGroupControl
            // 
            this.simpleWaterGroupControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.simpleWaterGroupControl.Controls.Add(this.secondPeriodDaysSpin);
            this.simpleWaterGroupControl.Controls.Add(this.secondPeriodDaysLabel);
            this.simpleWaterGroupControl.Controls.Add(daysCoveredLabel);
            this.simpleWaterGroupControl.Controls.Add(this.daysCoveredSpinEdit);
            this.simpleWaterGroupControl.Controls.Add(this.firstPeriodChargeLabel);
            this.simpleWaterGroupControl.Controls.Add(this.firstPeriodChargeSpin);
            this.simpleWaterGroupControl.Controls.Add(this.secondPeriodChargeLabel);
            this.simpleWaterGroupControl.Controls.Add(this.secondPeriodChargeSpin);
            this.simpleWaterGroupControl.Controls.Add(extraChargeLabel);
            this.simpleWaterGroupControl.Controls.Add(this.waterSecondSubtotal);
            this.simpleWaterGroupControl.Controls.Add(totalLabel);
            this.simpleWaterGroupControl.Controls.Add(this.waterUsageTotalEdit);
            this.simpleWaterGroupControl.Controls.Add(subtotalLabel);
            this.simpleWaterGroupControl.Controls.Add(this.waterSubtotalSpinEdit);
            this.simpleWaterGroupControl.Controls.Add(this.waterExtraUsageSpinEdit);
            this.simpleWaterGroupControl.Controls.Add(extraUsageLabel);
            this.simpleWaterGroupControl.Controls.Add(daysToAdjustmentLabel);
            this.simpleWaterGroupControl.Controls.Add(this.waterDaysToAdjSpinEdit);
            this.simpleWaterGroupControl.Controls.Add(this.secondPeriodPricePerKlLabel);
            this.simpleWaterGroupControl.Controls.Add(this.secondPeriodStartLabel);
            this.simpleWaterGroupControl.Controls.Add(this.periodStartDate);
            this.simpleWaterGroupControl.Controls.Add(this.meterReadDate);
            this.simpleWaterGroupControl.Controls.Add(this.meterReadingSpinEdit);
            this.simpleWaterGroupControl.Controls.Add(this.lastReadingSpinEdit);
            this.simpleWaterGroupControl.Controls.Add(this.dailyUsageSpinEdit);
            this.simpleWaterGroupControl.Controls.Add(this.pricePerKlSpinEdit);
            this.simpleWaterGroupControl.Controls.Add(avgDailyUsageLabel);
            this.simpleWaterGroupControl.Controls.Add(secondPeriodLabel);
            this.simpleWaterGroupControl.Controls.Add(this.secondPeriodCheckBox);
            this.simpleWaterGroupControl.Controls.Add(this.secondPeriodStartEdit);
            this.simpleWaterGroupControl.Controls.Add(this.secondPeriodPricePerKLEdit);
            this.simpleWaterGroupControl.Controls.Add(pricePerKlSimpleLabel);
            this.simpleWaterGroupControl.Controls.Add(finalReadLabel);
            this.simpleWaterGroupControl.Controls.Add(previousReadLabel);
            this.simpleWaterGroupControl.Controls.Add(this.usageInkLSpinEdit);
            this.simpleWaterGroupControl.Controls.Add(usageInKlSimpleLabel);
            this.simpleWaterGroupControl.Controls.Add(periodEndSimpleLabel);
            this.simpleWaterGroupControl.Controls.Add(periodStartSimpleLabel);
            this.simpleWaterGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleWaterGroupControl.Location = new System.Drawing.Point(0, 0);
            this.simpleWaterGroupControl.MinimumSize = new System.Drawing.Size(0, 80);
            this.simpleWaterGroupControl.Name = "simpleWaterGroupControl";
            this.simpleWaterGroupControl.Size = new System.Drawing.Size(487, 326);
            this.simpleWaterGroupControl.TabIndex = 22;
            this.simpleWaterGroupControl.Text = "Water Usage";
            // 
            // secondPeriodDaysSpin
            // 
            this.secondPeriodDaysSpin.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "WaterSecondPeriodDaysInPeriod", true));
            this.secondPeriodDaysSpin.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.secondPeriodDaysSpin.Location = new System.Drawing.Point(137, 180);
            this.secondPeriodDaysSpin.Name = "secondPeriodDaysSpin";
            this.secondPeriodDaysSpin.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Silver;
            this.secondPeriodDaysSpin.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.secondPeriodDaysSpin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.secondPeriodDaysSpin.Properties.ReadOnly = true;
            this.secondPeriodDaysSpin.Properties.UseReadOnlyAppearance = false;
            this.secondPeriodDaysSpin.Size = new System.Drawing.Size(114, 20);
            this.secondPeriodDaysSpin.TabIndex = 91;
            this.secondPeriodDaysSpin.Visible = false;
            // 
            // adjustmentItemsBindingSource
            // 
            this.adjustmentItemsBindingSource.DataSource = typeof(CMS.Settlement.Client.DataTypes.ConveyancingAdjustmentItem);
            // 
            // secondPeriodDaysLabel
            // 
            this.secondPeriodDaysLabel.AutoSize = true;
            this.secondPeriodDaysLabel.Location = new System.Drawing.Point(26, 183);
            this.secondPeriodDaysLabel.Name = "secondPeriodDaysLabel";
            this.secondPeriodDaysLabel.Size = new System.Drawing.Size(79, 13);
            this.secondPeriodDaysLabel.TabIndex = 90;
            this.secondPeriodDaysLabel.Text = "Days Covered:";
            this.secondPeriodDaysLabel.Visible = false;
            // 
            // daysCoveredSpinEdit
            // 
            this.daysCoveredSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "WaterDaysInPeriod", true));
            this.daysCoveredSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.daysCoveredSpinEdit.Location = new System.Drawing.Point(137, 78);
            this.daysCoveredSpinEdit.Name = "daysCoveredSpinEdit";
            this.daysCoveredSpinEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Silver;
            this.daysCoveredSpinEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.daysCoveredSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.daysCoveredSpinEdit.Properties.ReadOnly = true;
            this.daysCoveredSpinEdit.Properties.UseReadOnlyAppearance = false;
            this.daysCoveredSpinEdit.Size = new System.Drawing.Size(114, 20);
            this.daysCoveredSpinEdit.TabIndex = 88;
            // 
            // firstPeriodChargeLabel
            // 
            this.firstPeriodChargeLabel.AutoSize = true;
            this.firstPeriodChargeLabel.Location = new System.Drawing.Point(261, 132);
            this.firstPeriodChargeLabel.Name = "firstPeriodChargeLabel";
            this.firstPeriodChargeLabel.Size = new System.Drawing.Size(46, 13);
            this.firstPeriodChargeLabel.TabIndex = 87;
            this.firstPeriodChargeLabel.Text = "Charge:";
            this.firstPeriodChargeLabel.Visible = false;
            // 
            // firstPeriodChargeSpin
            // 
            this.firstPeriodChargeSpin.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "WaterFirstPeriodCharge", true));
            this.firstPeriodChargeSpin.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.firstPeriodChargeSpin.Location = new System.Drawing.Point(342, 130);
            this.firstPeriodChargeSpin.Name = "firstPeriodChargeSpin";
            this.firstPeriodChargeSpin.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Silver;
            this.firstPeriodChargeSpin.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.firstPeriodChargeSpin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.firstPeriodChargeSpin.Properties.DisplayFormat.FormatString = "c2";
            this.firstPeriodChargeSpin.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.firstPeriodChargeSpin.Properties.EditFormat.FormatString = "c2";
            this.firstPeriodChargeSpin.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.firstPeriodChargeSpin.Properties.ReadOnly = true;
            this.firstPeriodChargeSpin.Properties.UseReadOnlyAppearance = false;
            this.firstPeriodChargeSpin.Size = new System.Drawing.Size(123, 20);
            this.firstPeriodChargeSpin.TabIndex = 86;
            this.firstPeriodChargeSpin.Visible = false;
            // 
            // secondPeriodChargeLabel
            // 
            this.secondPeriodChargeLabel.AutoSize = true;
            this.secondPeriodChargeLabel.Location = new System.Drawing.Point(261, 211);
            this.secondPeriodChargeLabel.Name = "secondPeriodChargeLabel";
            this.secondPeriodChargeLabel.Size = new System.Drawing.Size(46, 13);
            this.secondPeriodChargeLabel.TabIndex = 85;
            this.secondPeriodChargeLabel.Text = "Charge:";
            this.secondPeriodChargeLabel.Visible = false;
            // 
            // secondPeriodChargeSpin
            // 
            this.secondPeriodChargeSpin.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "WaterSecondPeriodCharge", true));
            this.secondPeriodChargeSpin.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.secondPeriodChargeSpin.Location = new System.Drawing.Point(342, 208);
            this.secondPeriodChargeSpin.Name = "secondPeriodChargeSpin";
            this.secondPeriodChargeSpin.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Silver;
            this.secondPeriodChargeSpin.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.secondPeriodChargeSpin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.secondPeriodChargeSpin.Properties.DisplayFormat.FormatString = "c2";
            this.secondPeriodChargeSpin.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.secondPeriodChargeSpin.Properties.EditFormat.FormatString = "c2";
            this.secondPeriodChargeSpin.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.secondPeriodChargeSpin.Properties.ReadOnly = true;
            this.secondPeriodChargeSpin.Properties.UseReadOnlyAppearance = false;
            this.secondPeriodChargeSpin.Size = new System.Drawing.Size(123, 20);
            this.secondPeriodChargeSpin.TabIndex = 84;
            this.secondPeriodChargeSpin.Visible = false;
            // 
            // waterSecondSubtotal
            // 
            this.waterSecondSubtotal.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "WaterExtraSubtotal", true));
            this.waterSecondSubtotal.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.waterSecondSubtotal.Location = new System.Drawing.Point(342, 260);
            this.waterSecondSubtotal.Name = "waterSecondSubtotal";
            this.waterSecondSubtotal.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Silver;
            this.waterSecondSubtotal.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.waterSecondSubtotal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.waterSecondSubtotal.Properties.DisplayFormat.FormatString = "c2";
            this.waterSecondSubtotal.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.waterSecondSubtotal.Properties.EditFormat.FormatString = "c2";
            this.waterSecondSubtotal.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.waterSecondSubtotal.Properties.ReadOnly = true;
            this.waterSecondSubtotal.Properties.UseReadOnlyAppearance = false;
            this.waterSecondSubtotal.Size = new System.Drawing.Size(123, 20);
            this.waterSecondSubtotal.TabIndex = 82;
            // 
            // waterUsageTotalEdit
            // 
            this.waterUsageTotalEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "WaterFinalTotal", true));
            this.waterUsageTotalEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.waterUsageTotalEdit.Location = new System.Drawing.Point(342, 285);
            this.waterUsageTotalEdit.Name = "waterUsageTotalEdit";
            this.waterUsageTotalEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.waterUsageTotalEdit.Properties.DisplayFormat.FormatString = "c2";
            this.waterUsageTotalEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.waterUsageTotalEdit.Properties.EditFormat.FormatString = "c2";
            this.waterUsageTotalEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.waterUsageTotalEdit.Properties.ReadOnly = true;
            this.waterUsageTotalEdit.Properties.UseReadOnlyAppearance = false;
            this.waterUsageTotalEdit.Size = new System.Drawing.Size(123, 20);
            this.waterUsageTotalEdit.TabIndex = 80;
            // 
            // waterSubtotalSpinEdit
            // 
            this.waterSubtotalSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "WaterSubtotal", true));
            this.waterSubtotalSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.waterSubtotalSpinEdit.Location = new System.Drawing.Point(342, 234);
            this.waterSubtotalSpinEdit.Name = "waterSubtotalSpinEdit";
            this.waterSubtotalSpinEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Silver;
            this.waterSubtotalSpinEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.waterSubtotalSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.waterSubtotalSpinEdit.Properties.DisplayFormat.FormatString = "c2";
            this.waterSubtotalSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.waterSubtotalSpinEdit.Properties.EditFormat.FormatString = "c2";
            this.waterSubtotalSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.waterSubtotalSpinEdit.Properties.ReadOnly = true;
            this.waterSubtotalSpinEdit.Properties.UseReadOnlyAppearance = false;
            this.waterSubtotalSpinEdit.Size = new System.Drawing.Size(123, 20);
            this.waterSubtotalSpinEdit.TabIndex = 78;
            // 
            // waterExtraUsageSpinEdit
            // 
            this.waterExtraUsageSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "WaterExtraUsage", true));
            this.waterExtraUsageSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.waterExtraUsageSpinEdit.Location = new System.Drawing.Point(137, 260);
            this.waterExtraUsageSpinEdit.Name = "waterExtraUsageSpinEdit";
            this.waterExtraUsageSpinEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Silver;
            this.waterExtraUsageSpinEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.waterExtraUsageSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.waterExtraUsageSpinEdit.Properties.DisplayFormat.FormatString = "f4";
            this.waterExtraUsageSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.waterExtraUsageSpinEdit.Properties.EditFormat.FormatString = "f4";
            this.waterExtraUsageSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.waterExtraUsageSpinEdit.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.waterExtraUsageSpinEdit.Properties.ReadOnly = true;
            this.waterExtraUsageSpinEdit.Properties.UseReadOnlyAppearance = false;
            this.waterExtraUsageSpinEdit.Size = new System.Drawing.Size(114, 20);
            this.waterExtraUsageSpinEdit.TabIndex = 77;
            // 
            // waterDaysToAdjSpinEdit
            // 
            this.waterDaysToAdjSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "WaterDaysToAdj", true));
            this.waterDaysToAdjSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.waterDaysToAdjSpinEdit.Location = new System.Drawing.Point(137, 234);
            this.waterDaysToAdjSpinEdit.Name = "waterDaysToAdjSpinEdit";
            this.waterDaysToAdjSpinEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Silver;
            this.waterDaysToAdjSpinEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.waterDaysToAdjSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.waterDaysToAdjSpinEdit.Properties.ReadOnly = true;
            this.waterDaysToAdjSpinEdit.Properties.UseReadOnlyAppearance = false;
            this.waterDaysToAdjSpinEdit.Size = new System.Drawing.Size(114, 20);
            this.waterDaysToAdjSpinEdit.TabIndex = 74;
            // 
            // secondPeriodPricePerKlLabel
            // 
            this.secondPeriodPricePerKlLabel.AutoSize = true;
            this.secondPeriodPricePerKlLabel.Location = new System.Drawing.Point(26, 211);
            this.secondPeriodPricePerKlLabel.Name = "secondPeriodPricePerKlLabel";
            this.secondPeriodPricePerKlLabel.Size = new System.Drawing.Size(66, 13);
            this.secondPeriodPricePerKlLabel.TabIndex = 73;
            this.secondPeriodPricePerKlLabel.Text = "Price Per kL:";
            this.secondPeriodPricePerKlLabel.Visible = false;
            // 
            // secondPeriodStartLabel
            // 
            this.secondPeriodStartLabel.AutoSize = true;
            this.secondPeriodStartLabel.Location = new System.Drawing.Point(26, 158);
            this.secondPeriodStartLabel.Name = "secondPeriodStartLabel";
            this.secondPeriodStartLabel.Size = new System.Drawing.Size(106, 13);
            this.secondPeriodStartLabel.TabIndex = 72;
            this.secondPeriodStartLabel.Text = "Second Period Start:";
            this.secondPeriodStartLabel.Visible = false;
            // 
            // periodStartDate
            // 
            this.periodStartDate.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "LastReadingDate", true));
            this.periodStartDate.EditValue = null;
            this.periodStartDate.Location = new System.Drawing.Point(137, 27);
            this.periodStartDate.Name = "periodStartDate";
            this.periodStartDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.periodStartDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.periodStartDate.Size = new System.Drawing.Size(114, 20);
            this.periodStartDate.TabIndex = 42;
            // 
            // meterReadDate
            // 
            this.meterReadDate.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "MeterReadingDate", true));
            this.meterReadDate.EditValue = null;
            this.meterReadDate.Location = new System.Drawing.Point(137, 53);
            this.meterReadDate.Name = "meterReadDate";
            this.meterReadDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.meterReadDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.meterReadDate.Size = new System.Drawing.Size(114, 20);
            this.meterReadDate.TabIndex = 43;
            // 
            // meterReadingSpinEdit
            // 
            this.meterReadingSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "MeterReadingValue", true));
            this.meterReadingSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.meterReadingSpinEdit.Location = new System.Drawing.Point(342, 53);
            this.meterReadingSpinEdit.Name = "meterReadingSpinEdit";
            this.meterReadingSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.meterReadingSpinEdit.Size = new System.Drawing.Size(123, 20);
            this.meterReadingSpinEdit.TabIndex = 45;
            // 
            // lastReadingSpinEdit
            // 
            this.lastReadingSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "LastReadingValue", true));
            this.lastReadingSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.lastReadingSpinEdit.Location = new System.Drawing.Point(342, 28);
            this.lastReadingSpinEdit.Name = "lastReadingSpinEdit";
            this.lastReadingSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.lastReadingSpinEdit.Size = new System.Drawing.Size(123, 20);
            this.lastReadingSpinEdit.TabIndex = 44;
            // 
            // dailyUsageSpinEdit
            // 
            this.dailyUsageSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "AverageDailyUsage", true));
            this.dailyUsageSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dailyUsageSpinEdit.Location = new System.Drawing.Point(342, 103);
            this.dailyUsageSpinEdit.Name = "dailyUsageSpinEdit";
            this.dailyUsageSpinEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Silver;
            this.dailyUsageSpinEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.dailyUsageSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dailyUsageSpinEdit.Properties.DisplayFormat.FormatString = "f4";
            this.dailyUsageSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.dailyUsageSpinEdit.Properties.EditFormat.FormatString = "f4";
            this.dailyUsageSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.dailyUsageSpinEdit.Properties.ReadOnly = true;
            this.dailyUsageSpinEdit.Properties.UseReadOnlyAppearance = false;
            this.dailyUsageSpinEdit.Size = new System.Drawing.Size(123, 20);
            this.dailyUsageSpinEdit.TabIndex = 38;
            this.dailyUsageSpinEdit.TabStop = false;
            // 
            // pricePerKlSpinEdit
            // 
            this.pricePerKlSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "PricePerKiloLitre", true));
            this.pricePerKlSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.pricePerKlSpinEdit.Location = new System.Drawing.Point(137, 103);
            this.pricePerKlSpinEdit.Name = "pricePerKlSpinEdit";
            this.pricePerKlSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.pricePerKlSpinEdit.Properties.DisplayFormat.FormatString = "c4";
            this.pricePerKlSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.pricePerKlSpinEdit.Properties.EditFormat.FormatString = "c4";
            this.pricePerKlSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.pricePerKlSpinEdit.Size = new System.Drawing.Size(114, 20);
            this.pricePerKlSpinEdit.TabIndex = 46;
            // 
            // secondPeriodCheckBox
            // 
            this.secondPeriodCheckBox.AutoSize = true;
            this.secondPeriodCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.adjustmentItemsBindingSource, "SecondPeriodCheckbox", true));
            this.secondPeriodCheckBox.Location = new System.Drawing.Point(137, 132);
            this.secondPeriodCheckBox.Name = "secondPeriodCheckBox";
            this.secondPeriodCheckBox.Size = new System.Drawing.Size(15, 14);
            this.secondPeriodCheckBox.TabIndex = 47;
            this.secondPeriodCheckBox.UseVisualStyleBackColor = true;
            this.secondPeriodCheckBox.CheckedChanged += new System.EventHandler(this.secondPeriodCheckBox_CheckedChanged);
            // 
            // secondPeriodStartEdit
            // 
            this.secondPeriodStartEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "SecondPeriodStartDate", true));
            this.secondPeriodStartEdit.EditValue = null;
            this.secondPeriodStartEdit.Location = new System.Drawing.Point(137, 155);
            this.secondPeriodStartEdit.Name = "secondPeriodStartEdit";
            this.secondPeriodStartEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.secondPeriodStartEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.secondPeriodStartEdit.Size = new System.Drawing.Size(114, 20);
            this.secondPeriodStartEdit.TabIndex = 48;
            this.secondPeriodStartEdit.Visible = false;
            // 
            // secondPeriodPricePerKLEdit
            // 
            this.secondPeriodPricePerKLEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "SecondPeriodPricePerKiloLitre", true));
            this.secondPeriodPricePerKLEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.secondPeriodPricePerKLEdit.Location = new System.Drawing.Point(137, 208);
            this.secondPeriodPricePerKLEdit.Name = "secondPeriodPricePerKLEdit";
            this.secondPeriodPricePerKLEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.secondPeriodPricePerKLEdit.Properties.DisplayFormat.FormatString = "c4";
            this.secondPeriodPricePerKLEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.secondPeriodPricePerKLEdit.Properties.EditFormat.FormatString = "c4";
            this.secondPeriodPricePerKLEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.secondPeriodPricePerKLEdit.Size = new System.Drawing.Size(114, 20);
            this.secondPeriodPricePerKLEdit.TabIndex = 49;
            this.secondPeriodPricePerKLEdit.Visible = false;
            // 
            // usageInkLSpinEdit
            // 
            this.usageInkLSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "VendorWaterUsage", true));
            this.usageInkLSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.usageInkLSpinEdit.Location = new System.Drawing.Point(342, 78);
            this.usageInkLSpinEdit.Name = "usageInkLSpinEdit";
            this.usageInkLSpinEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Silver;
            this.usageInkLSpinEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.usageInkLSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.usageInkLSpinEdit.Properties.DisplayFormat.FormatString = "f4";
            this.usageInkLSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.usageInkLSpinEdit.Properties.EditFormat.FormatString = "f4";
            this.usageInkLSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.usageInkLSpinEdit.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.usageInkLSpinEdit.Properties.ReadOnly = true;
            this.usageInkLSpinEdit.Properties.UseReadOnlyAppearance = false;
            this.usageInkLSpinEdit.Size = new System.Drawing.Size(123, 20);
            this.usageInkLSpinEdit.TabIndex = 10;
            // 
            // SimpleWaterPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.simpleWaterGroupControl);
            this.Name = "SimpleWaterPanel";
            this.Size = new System.Drawing.Size(487, 326);
            ((System.ComponentModel.ISupportInitialize)(this.simpleWaterGroupControl)).EndInit();
            this.simpleWaterGroupControl.ResumeLayout(false);
            this.simpleWaterGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondPeriodDaysSpin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentItemsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.daysCoveredSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstPeriodChargeSpin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondPeriodChargeSpin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterSecondSubtotal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterUsageTotalEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterSubtotalSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterExtraUsageSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waterDaysToAdjSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.meterReadDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.meterReadDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.meterReadingSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastReadingSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dailyUsageSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pricePerKlSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondPeriodStartEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondPeriodStartEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondPeriodPricePerKLEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usageInkLSpinEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.GroupControl simpleWaterGroupControl;
        private DevExpress.XtraEditors.SpinEdit secondPeriodDaysSpin;
        private System.Windows.Forms.Label secondPeriodDaysLabel;
        private DevExpress.XtraEditors.SpinEdit daysCoveredSpinEdit;
        private System.Windows.Forms.Label firstPeriodChargeLabel;
        private DevExpress.XtraEditors.SpinEdit firstPeriodChargeSpin;
        private System.Windows.Forms.Label secondPeriodChargeLabel;
        private DevExpress.XtraEditors.SpinEdit secondPeriodChargeSpin;
        private DevExpress.XtraEditors.SpinEdit waterSecondSubtotal;
        private DevExpress.XtraEditors.SpinEdit waterUsageTotalEdit;
        private DevExpress.XtraEditors.SpinEdit waterSubtotalSpinEdit;
        private DevExpress.XtraEditors.SpinEdit waterExtraUsageSpinEdit;
        private DevExpress.XtraEditors.SpinEdit waterDaysToAdjSpinEdit;
        private System.Windows.Forms.Label secondPeriodPricePerKlLabel;
        private System.Windows.Forms.Label secondPeriodStartLabel;
        private DevExpress.XtraEditors.DateEdit periodStartDate;
        private DevExpress.XtraEditors.DateEdit meterReadDate;
        private DevExpress.XtraEditors.SpinEdit meterReadingSpinEdit;
        private DevExpress.XtraEditors.SpinEdit lastReadingSpinEdit;
        private DevExpress.XtraEditors.SpinEdit dailyUsageSpinEdit;
        private DevExpress.XtraEditors.SpinEdit pricePerKlSpinEdit;
        private System.Windows.Forms.CheckBox secondPeriodCheckBox;
        private DevExpress.XtraEditors.DateEdit secondPeriodStartEdit;
        private DevExpress.XtraEditors.SpinEdit secondPeriodPricePerKLEdit;
        private DevExpress.XtraEditors.SpinEdit usageInkLSpinEdit;
        internal System.Windows.Forms.BindingSource adjustmentItemsBindingSource;
    }
}
