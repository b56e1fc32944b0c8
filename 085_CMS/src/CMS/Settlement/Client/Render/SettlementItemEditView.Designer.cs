namespace CMS.Settlement.Client.Render
{
    partial class SettlementItemEditView
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gSTApplicableLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label payableToLabel;
            System.Windows.Forms.Label typeLabel;
            System.Windows.Forms.Label unitLotEntitlementLabel;
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            this.manualAdjustmentLabel = new System.Windows.Forms.Label();
            this.payableByLabel = new System.Windows.Forms.Label();
            this.payableForLabel = new System.Windows.Forms.Label();
            this.manualAdjustmentSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.adjustmentItemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.typeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.payableByComboEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.amountSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.paysLabel = new System.Windows.Forms.Label();
            this.vendorAllowsEdit = new DevExpress.XtraEditors.TextEdit();
            this.purchaserAllowsEdit = new DevExpress.XtraEditors.TextEdit();
            this.allowsLabel = new System.Windows.Forms.Label();
            this.purchaserPaysEdit = new DevExpress.XtraEditors.TextEdit();
            this.vendorPaysEdit = new DevExpress.XtraEditors.TextEdit();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.commitButton = new DevExpress.XtraEditors.SimpleButton();
            this.lotsTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.unitsTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.unitLotSlashLabel = new System.Windows.Forms.Label();
            this.unitLotEntitlementCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.gSTApplicableCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.apportionItemVertSplitContainer = new System.Windows.Forms.SplitContainer();
            this.apportionItemHoriSplitContainer = new System.Windows.Forms.SplitContainer();
            this.detailsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.payableToComboBoxEditButton = new System.Windows.Forms.Button();
            this.payableForComboBoxEditButton = new System.Windows.Forms.Button();
            this.amountLabel = new System.Windows.Forms.Label();
            this.payableToComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.payableForComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            payableToLabel = new System.Windows.Forms.Label();
            typeLabel = new System.Windows.Forms.Label();
            unitLotEntitlementLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.manualAdjustmentSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentItemsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.payableByComboEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vendorAllowsEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.purchaserAllowsEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.purchaserPaysEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vendorPaysEdit.Properties)).BeginInit();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lotsTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitsTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitLotEntitlementCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gSTApplicableCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.apportionItemVertSplitContainer)).BeginInit();
            this.apportionItemVertSplitContainer.Panel1.SuspendLayout();
            this.apportionItemVertSplitContainer.Panel2.SuspendLayout();
            this.apportionItemVertSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.apportionItemHoriSplitContainer)).BeginInit();
            this.apportionItemHoriSplitContainer.Panel1.SuspendLayout();
            this.apportionItemHoriSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.detailsGroupControl)).BeginInit();
            this.detailsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.payableToComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.payableForComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // payableToLabel
            // 
            payableToLabel.AutoSize = true;
            payableToLabel.Location = new System.Drawing.Point(16, 83);
            payableToLabel.Name = "payableToLabel";
            payableToLabel.Size = new System.Drawing.Size(64, 13);
            payableToLabel.TabIndex = 6;
            payableToLabel.Text = "Payable To:";
            // 
            // typeLabel
            // 
            typeLabel.AutoSize = true;
            typeLabel.Location = new System.Drawing.Point(45, 32);
            typeLabel.Name = "typeLabel";
            typeLabel.Size = new System.Drawing.Size(35, 13);
            typeLabel.TabIndex = 0;
            typeLabel.Text = "Type:";
            // 
            // unitLotEntitlementLabel
            // 
            unitLotEntitlementLabel.AutoSize = true;
            unitLotEntitlementLabel.Location = new System.Drawing.Point(146, 187);
            unitLotEntitlementLabel.Name = "unitLotEntitlementLabel";
            unitLotEntitlementLabel.Size = new System.Drawing.Size(106, 13);
            unitLotEntitlementLabel.TabIndex = 68;
            unitLotEntitlementLabel.Text = "Unit/Lot Entitlement:";
            // 
            // gSTApplicableLabel
            // 
            this.gSTApplicableLabel.AutoSize = true;
            this.gSTApplicableLabel.Location = new System.Drawing.Point(171, 234);
            this.gSTApplicableLabel.Name = "gSTApplicableLabel";
            this.gSTApplicableLabel.Size = new System.Drawing.Size(81, 13);
            this.gSTApplicableLabel.TabIndex = 52;
            this.gSTApplicableLabel.Text = "GST Applicable:";
            // 
            // manualAdjustmentLabel
            // 
            this.manualAdjustmentLabel.AutoSize = true;
            this.manualAdjustmentLabel.Location = new System.Drawing.Point(16, 284);
            this.manualAdjustmentLabel.Name = "manualAdjustmentLabel";
            this.manualAdjustmentLabel.Size = new System.Drawing.Size(64, 13);
            this.manualAdjustmentLabel.TabIndex = 71;
            this.manualAdjustmentLabel.Text = "Manual Adj:";
            // 
            // payableByLabel
            // 
            this.payableByLabel.AutoSize = true;
            this.payableByLabel.Location = new System.Drawing.Point(16, 110);
            this.payableByLabel.Name = "payableByLabel";
            this.payableByLabel.Size = new System.Drawing.Size(64, 13);
            this.payableByLabel.TabIndex = 73;
            this.payableByLabel.Text = "Payable By:";
            // 
            // payableForLabel
            // 
            this.payableForLabel.AutoSize = true;
            this.payableForLabel.Location = new System.Drawing.Point(12, 58);
            this.payableForLabel.Name = "payableForLabel";
            this.payableForLabel.Size = new System.Drawing.Size(68, 13);
            this.payableForLabel.TabIndex = 72;
            this.payableForLabel.Text = "Payable For:";
            // 
            // manualAdjustmentSpinEdit
            // 
            this.manualAdjustmentSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "ManualAdjustment", true));
            this.manualAdjustmentSpinEdit.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.manualAdjustmentSpinEdit.Location = new System.Drawing.Point(83, 281);
            this.manualAdjustmentSpinEdit.Name = "manualAdjustmentSpinEdit";
            this.manualAdjustmentSpinEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Silver;
            this.manualAdjustmentSpinEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.manualAdjustmentSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.manualAdjustmentSpinEdit.Properties.DisplayFormat.FormatString = "c2";
            this.manualAdjustmentSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.manualAdjustmentSpinEdit.Properties.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.manualAdjustmentSpinEdit.Size = new System.Drawing.Size(192, 20);
            this.manualAdjustmentSpinEdit.TabIndex = 7;
            // 
            // adjustmentItemsBindingSource
            // 
            this.adjustmentItemsBindingSource.DataSource = typeof(CMS.Settlement.Client.DataTypes.ConveyancingAdjustmentItem);
            // 
            // typeComboBoxEdit
            // 
            this.typeComboBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "Type", true));
            this.typeComboBoxEdit.Location = new System.Drawing.Point(83, 29);
            this.typeComboBoxEdit.Name = "typeComboBoxEdit";
            this.typeComboBoxEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.typeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.typeComboBoxEdit.Properties.DropDownRows = 17;
            this.typeComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.typeComboBoxEdit.Size = new System.Drawing.Size(192, 20);
            this.typeComboBoxEdit.TabIndex = 0;
            this.typeComboBoxEdit.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.typeComboBoxEdit_DrawItem);
            this.typeComboBoxEdit.EditValueChanged += new System.EventHandler(this.typeComboBoxEdit_EditValueChanged);
            this.typeComboBoxEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.typeComboBoxEdit_EditValueChanging);
            // 
            // payableByComboEdit
            // 
            this.payableByComboEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "PayableBy", true));
            this.payableByComboEdit.Location = new System.Drawing.Point(83, 107);
            this.payableByComboEdit.Name = "payableByComboEdit";
            this.payableByComboEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Silver;
            this.payableByComboEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.payableByComboEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.payableByComboEdit.Size = new System.Drawing.Size(192, 20);
            this.payableByComboEdit.TabIndex = 2;
            // 
            // amountSpinEdit
            // 
            this.amountSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "Amount", true));
            this.amountSpinEdit.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.amountSpinEdit.Location = new System.Drawing.Point(83, 255);
            this.amountSpinEdit.Name = "amountSpinEdit";
            this.amountSpinEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Silver;
            this.amountSpinEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.amountSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.amountSpinEdit.Properties.DisplayFormat.FormatString = "c2";
            this.amountSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.amountSpinEdit.Size = new System.Drawing.Size(192, 20);
            this.amountSpinEdit.TabIndex = 6;
            // 
            // paysLabel
            // 
            this.paysLabel.AutoSize = true;
            this.paysLabel.Location = new System.Drawing.Point(45, 162);
            this.paysLabel.Name = "paysLabel";
            this.paysLabel.Size = new System.Drawing.Size(34, 13);
            this.paysLabel.TabIndex = 61;
            this.paysLabel.Text = "Pays:";
            this.paysLabel.Visible = false;
            // 
            // vendorAllowsEdit
            // 
            this.vendorAllowsEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "VendorAllowsDays", true));
            this.vendorAllowsEdit.Location = new System.Drawing.Point(83, 133);
            this.vendorAllowsEdit.Name = "vendorAllowsEdit";
            this.vendorAllowsEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.vendorAllowsEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.vendorAllowsEdit.Properties.ReadOnly = true;
            this.vendorAllowsEdit.Size = new System.Drawing.Size(192, 20);
            this.vendorAllowsEdit.TabIndex = 64;
            this.vendorAllowsEdit.Visible = false;
            // 
            // purchaserAllowsEdit
            // 
            this.purchaserAllowsEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "PurchaserAllowsDays", true));
            this.purchaserAllowsEdit.Location = new System.Drawing.Point(83, 133);
            this.purchaserAllowsEdit.Name = "purchaserAllowsEdit";
            this.purchaserAllowsEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.purchaserAllowsEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.purchaserAllowsEdit.Properties.ReadOnly = true;
            this.purchaserAllowsEdit.Size = new System.Drawing.Size(192, 20);
            this.purchaserAllowsEdit.TabIndex = 59;
            this.purchaserAllowsEdit.Visible = false;
            // 
            // allowsLabel
            // 
            this.allowsLabel.AutoSize = true;
            this.allowsLabel.Location = new System.Drawing.Point(5, 136);
            this.allowsLabel.Name = "allowsLabel";
            this.allowsLabel.Size = new System.Drawing.Size(75, 13);
            this.allowsLabel.TabIndex = 58;
            this.allowsLabel.Text = "Allows (days):";
            this.allowsLabel.Visible = false;
            // 
            // purchaserPaysEdit
            // 
            this.purchaserPaysEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "PurchaserPaysAmount", true));
            this.purchaserPaysEdit.Location = new System.Drawing.Point(83, 159);
            this.purchaserPaysEdit.Name = "purchaserPaysEdit";
            this.purchaserPaysEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.purchaserPaysEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.purchaserPaysEdit.Properties.DisplayFormat.FormatString = "c2";
            this.purchaserPaysEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.purchaserPaysEdit.Properties.EditFormat.FormatString = "n2";
            this.purchaserPaysEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.purchaserPaysEdit.Properties.ReadOnly = true;
            this.purchaserPaysEdit.Size = new System.Drawing.Size(192, 20);
            this.purchaserPaysEdit.TabIndex = 62;
            this.purchaserPaysEdit.Visible = false;
            // 
            // vendorPaysEdit
            // 
            this.vendorPaysEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "VendorPaysAmount", true));
            this.vendorPaysEdit.Location = new System.Drawing.Point(83, 159);
            this.vendorPaysEdit.Name = "vendorPaysEdit";
            this.vendorPaysEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.vendorPaysEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.vendorPaysEdit.Properties.DisplayFormat.FormatString = "c2";
            this.vendorPaysEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.vendorPaysEdit.Properties.EditFormat.FormatString = "n2";
            this.vendorPaysEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.vendorPaysEdit.Properties.ReadOnly = true;
            this.vendorPaysEdit.Size = new System.Drawing.Size(192, 20);
            this.vendorPaysEdit.TabIndex = 67;
            this.vendorPaysEdit.Visible = false;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Controls.Add(this.commitButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel.Location = new System.Drawing.Point(0, 0);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(778, 34);
            this.buttonPanel.TabIndex = 32;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(680, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 48;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // commitButton
            // 
            this.commitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.commitButton.Location = new System.Drawing.Point(599, 6);
            this.commitButton.Name = "commitButton";
            this.commitButton.Size = new System.Drawing.Size(75, 23);
            this.commitButton.TabIndex = 47;
            this.commitButton.Text = "OK";
            this.commitButton.Click += new System.EventHandler(this.CommitButton_Click);
            // 
            // lotsTextEdit
            // 
            this.lotsTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "UnitEntitlementLots", true));
            this.lotsTextEdit.Location = new System.Drawing.Point(197, 206);
            this.lotsTextEdit.Name = "lotsTextEdit";
            this.lotsTextEdit.Size = new System.Drawing.Size(78, 20);
            this.lotsTextEdit.TabIndex = 22;
            this.lotsTextEdit.Visible = false;
            // 
            // unitsTextEdit
            // 
            this.unitsTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "UnitEntitlementUnits", true));
            this.unitsTextEdit.Location = new System.Drawing.Point(83, 206);
            this.unitsTextEdit.Name = "unitsTextEdit";
            this.unitsTextEdit.Size = new System.Drawing.Size(78, 20);
            this.unitsTextEdit.TabIndex = 21;
            this.unitsTextEdit.Visible = false;
            // 
            // unitLotSlashLabel
            // 
            this.unitLotSlashLabel.AutoSize = true;
            this.unitLotSlashLabel.Location = new System.Drawing.Point(173, 209);
            this.unitLotSlashLabel.Name = "unitLotSlashLabel";
            this.unitLotSlashLabel.Size = new System.Drawing.Size(11, 13);
            this.unitLotSlashLabel.TabIndex = 56;
            this.unitLotSlashLabel.Text = "/";
            this.unitLotSlashLabel.Visible = false;
            // 
            // unitLotEntitlementCheckEdit
            // 
            this.unitLotEntitlementCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "UseUnitEntitlement", true));
            this.unitLotEntitlementCheckEdit.Location = new System.Drawing.Point(258, 184);
            this.unitLotEntitlementCheckEdit.Name = "unitLotEntitlementCheckEdit";
            this.unitLotEntitlementCheckEdit.Properties.Caption = "";
            this.unitLotEntitlementCheckEdit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.unitLotEntitlementCheckEdit.Size = new System.Drawing.Size(17, 19);
            toolTipTitleItem1.Text = "GST Applicable";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "A flag that indicates whether or not the amounts above are GST applicable. This flag does not affect any calculation; it is merely a note.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.unitLotEntitlementCheckEdit.SuperTip = superToolTip1;
            this.unitLotEntitlementCheckEdit.TabIndex = 20;
            this.unitLotEntitlementCheckEdit.CheckedChanged += new System.EventHandler(this.UnitLotEntitlementCheckEdit_CheckedChanged);
            // 
            // gSTApplicableCheckEdit
            // 
            this.gSTApplicableCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "GSTApplicable", true));
            this.gSTApplicableCheckEdit.Location = new System.Drawing.Point(258, 231);
            this.gSTApplicableCheckEdit.Name = "gSTApplicableCheckEdit";
            this.gSTApplicableCheckEdit.Properties.Caption = "";
            this.gSTApplicableCheckEdit.Size = new System.Drawing.Size(17, 19);
            toolTipTitleItem2.Text = "GST Applicable";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "A flag that indicates whether or not the amounts above are GST applicable. This flag does not affect any calculation; it is merely a note.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.gSTApplicableCheckEdit.SuperTip = superToolTip2;
            this.gSTApplicableCheckEdit.TabIndex = 19;
            // 
            // apportionItemVertSplitContainer
            // 
            this.apportionItemVertSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.apportionItemVertSplitContainer.IsSplitterFixed = true;
            this.apportionItemVertSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.apportionItemVertSplitContainer.Name = "apportionItemVertSplitContainer";
            this.apportionItemVertSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // apportionItemVertSplitContainer.Panel1
            // 
            this.apportionItemVertSplitContainer.Panel1.Controls.Add(this.apportionItemHoriSplitContainer);
            // 
            // apportionItemVertSplitContainer.Panel2
            // 
            this.apportionItemVertSplitContainer.Panel2.Controls.Add(this.buttonPanel);
            this.apportionItemVertSplitContainer.Size = new System.Drawing.Size(778, 351);
            this.apportionItemVertSplitContainer.SplitterDistance = 313;
            this.apportionItemVertSplitContainer.TabIndex = 0;
            // 
            // apportionItemHoriSplitContainer
            // 
            this.apportionItemHoriSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.apportionItemHoriSplitContainer.IsSplitterFixed = true;
            this.apportionItemHoriSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.apportionItemHoriSplitContainer.Name = "apportionItemHoriSplitContainer";
            // 
            // apportionItemHoriSplitContainer.Panel1
            // 
            this.apportionItemHoriSplitContainer.Panel1.Controls.Add(this.detailsGroupControl);
            this.apportionItemHoriSplitContainer.Size = new System.Drawing.Size(778, 313);
            this.apportionItemHoriSplitContainer.SplitterDistance = 286;
            this.apportionItemHoriSplitContainer.TabIndex = 74;
            // 
            // detailsGroupControl
            // 
            this.detailsGroupControl.Controls.Add(this.payableToComboBoxEditButton);
            this.detailsGroupControl.Controls.Add(this.payableForComboBoxEditButton);
            this.detailsGroupControl.Controls.Add(unitLotEntitlementLabel);
            this.detailsGroupControl.Controls.Add(this.lotsTextEdit);
            this.detailsGroupControl.Controls.Add(this.amountLabel);
            this.detailsGroupControl.Controls.Add(this.unitsTextEdit);
            this.detailsGroupControl.Controls.Add(this.typeComboBoxEdit);
            this.detailsGroupControl.Controls.Add(this.manualAdjustmentLabel);
            this.detailsGroupControl.Controls.Add(this.payableByLabel);
            this.detailsGroupControl.Controls.Add(this.vendorPaysEdit);
            this.detailsGroupControl.Controls.Add(this.payableForLabel);
            this.detailsGroupControl.Controls.Add(this.purchaserPaysEdit);
            this.detailsGroupControl.Controls.Add(this.allowsLabel);
            this.detailsGroupControl.Controls.Add(this.purchaserAllowsEdit);
            this.detailsGroupControl.Controls.Add(this.unitLotSlashLabel);
            this.detailsGroupControl.Controls.Add(this.manualAdjustmentSpinEdit);
            this.detailsGroupControl.Controls.Add(this.payableToComboBoxEdit);
            this.detailsGroupControl.Controls.Add(typeLabel);
            this.detailsGroupControl.Controls.Add(payableToLabel);
            this.detailsGroupControl.Controls.Add(this.unitLotEntitlementCheckEdit);
            this.detailsGroupControl.Controls.Add(this.gSTApplicableLabel);
            this.detailsGroupControl.Controls.Add(this.gSTApplicableCheckEdit);
            this.detailsGroupControl.Controls.Add(this.vendorAllowsEdit);
            this.detailsGroupControl.Controls.Add(this.amountSpinEdit);
            this.detailsGroupControl.Controls.Add(this.payableByComboEdit);
            this.detailsGroupControl.Controls.Add(this.paysLabel);
            this.detailsGroupControl.Controls.Add(this.payableForComboBoxEdit);
            this.detailsGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailsGroupControl.Location = new System.Drawing.Point(0, 0);
            this.detailsGroupControl.Name = "detailsGroupControl";
            this.detailsGroupControl.Size = new System.Drawing.Size(286, 313);
            this.detailsGroupControl.TabIndex = 40;
            this.detailsGroupControl.Text = "Details";
            // 
            // payableToComboBoxEditButton
            // 
            this.payableToComboBoxEditButton.Location = new System.Drawing.Point(236, 78);
            this.payableToComboBoxEditButton.Name = "payableToComboBoxEditButton";
            this.payableToComboBoxEditButton.Size = new System.Drawing.Size(39, 23);
            this.payableToComboBoxEditButton.TabIndex = 76;
            this.payableToComboBoxEditButton.Text = "Edit";
            this.payableToComboBoxEditButton.UseVisualStyleBackColor = true;
            this.payableToComboBoxEditButton.Click += new System.EventHandler(this.payableToComboBoxEditButton_Click);
            // 
            // payableForComboBoxEditButton
            // 
            this.payableForComboBoxEditButton.Location = new System.Drawing.Point(236, 53);
            this.payableForComboBoxEditButton.Name = "payableForComboBoxEditButton";
            this.payableForComboBoxEditButton.Size = new System.Drawing.Size(39, 23);
            this.payableForComboBoxEditButton.TabIndex = 75;
            this.payableForComboBoxEditButton.Text = "Edit";
            this.payableForComboBoxEditButton.UseVisualStyleBackColor = true;
            this.payableForComboBoxEditButton.Click += new System.EventHandler(this.payableForComboBoxEditButton_Click);
            // 
            // amountLabel
            // 
            this.amountLabel.AutoSize = true;
            this.amountLabel.Location = new System.Drawing.Point(32, 258);
            this.amountLabel.Name = "amountLabel";
            this.amountLabel.Size = new System.Drawing.Size(48, 13);
            this.amountLabel.TabIndex = 74;
            this.amountLabel.Text = "Amount:";
            // 
            // payableToComboBoxEdit
            // 
            this.payableToComboBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "PayableTo", true));
            this.payableToComboBoxEdit.Location = new System.Drawing.Point(83, 80);
            this.payableToComboBoxEdit.Name = "payableToComboBoxEdit";
            this.payableToComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.payableToComboBoxEdit.Size = new System.Drawing.Size(147, 20);
            this.payableToComboBoxEdit.TabIndex = 3;
            // 
            // payableForComboBoxEdit
            // 
            this.payableForComboBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "PayableFor", true));
            this.payableForComboBoxEdit.Location = new System.Drawing.Point(83, 55);
            this.payableForComboBoxEdit.Name = "payableForComboBoxEdit";
            this.payableForComboBoxEdit.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Silver;
            this.payableForComboBoxEdit.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.payableForComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.payableForComboBoxEdit.Size = new System.Drawing.Size(147, 20);
            this.payableForComboBoxEdit.TabIndex = 1;
            // 
            // SettlementItemEditView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.apportionItemVertSplitContainer);
            this.Name = "SettlementItemEditView";
            this.Size = new System.Drawing.Size(778, 351);
            ((System.ComponentModel.ISupportInitialize)(this.manualAdjustmentSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.adjustmentItemsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.payableByComboEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vendorAllowsEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.purchaserAllowsEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.purchaserPaysEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vendorPaysEdit.Properties)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lotsTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitsTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitLotEntitlementCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gSTApplicableCheckEdit.Properties)).EndInit();
            this.apportionItemVertSplitContainer.Panel1.ResumeLayout(false);
            this.apportionItemVertSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.apportionItemVertSplitContainer)).EndInit();
            this.apportionItemVertSplitContainer.ResumeLayout(false);
            this.apportionItemHoriSplitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.apportionItemHoriSplitContainer)).EndInit();
            this.apportionItemHoriSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.detailsGroupControl)).EndInit();
            this.detailsGroupControl.ResumeLayout(false);
            this.detailsGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.payableToComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.payableForComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.BindingSource adjustmentItemsBindingSource;
        public DevExpress.XtraEditors.ComboBoxEdit typeComboBoxEdit;
        public DevExpress.XtraEditors.ComboBoxEdit payableByComboEdit;
        public System.Windows.Forms.Panel buttonPanel;
        public DevExpress.XtraEditors.SimpleButton cancelButton;
        public DevExpress.XtraEditors.SimpleButton commitButton;
        public DevExpress.XtraEditors.SpinEdit amountSpinEdit;
        public DevExpress.XtraEditors.SpinEdit manualAdjustmentSpinEdit;
        public DevExpress.XtraEditors.TextEdit lotsTextEdit;
        public DevExpress.XtraEditors.TextEdit unitsTextEdit;
        public System.Windows.Forms.Label paysLabel;
        public System.Windows.Forms.Label allowsLabel;
        public System.Windows.Forms.Label unitLotSlashLabel;
        public DevExpress.XtraEditors.CheckEdit unitLotEntitlementCheckEdit;
        public DevExpress.XtraEditors.CheckEdit gSTApplicableCheckEdit;
        public DevExpress.XtraEditors.TextEdit vendorPaysEdit;
        public DevExpress.XtraEditors.TextEdit purchaserPaysEdit;
        public DevExpress.XtraEditors.TextEdit vendorAllowsEdit;
        public DevExpress.XtraEditors.TextEdit purchaserAllowsEdit;
        public System.Windows.Forms.SplitContainer apportionItemVertSplitContainer;
        public System.Windows.Forms.Label manualAdjustmentLabel;
        public System.Windows.Forms.Label payableForLabel;
        public System.Windows.Forms.Label payableByLabel;
        public System.Windows.Forms.Label gSTApplicableLabel;
        public System.Windows.Forms.SplitContainer apportionItemHoriSplitContainer;
        public DevExpress.XtraEditors.GroupControl detailsGroupControl;
        public System.Windows.Forms.Label amountLabel;
        public System.Windows.Forms.Button payableForComboBoxEditButton;
        public DevExpress.XtraEditors.ComboBoxEdit payableForComboBoxEdit;
        public System.Windows.Forms.Button payableToComboBoxEditButton;
        public DevExpress.XtraEditors.ComboBoxEdit payableToComboBoxEdit;
    }
}
