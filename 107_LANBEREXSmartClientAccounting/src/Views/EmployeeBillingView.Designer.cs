namespace LANBEREX.SmartClient.Accounting.Views
{
  using LANBEREX.SmartClient.Accounting.Properties;
  
  partial class EmployeeBillingView
  {
  	private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmployeeBillingView));
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
      this.employeeBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.billingRateConfigPanel = new DevExpress.XtraEditors.PanelControl();
      this.jobTitlesBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.rateDefinitionBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.timedNonchargeableFixedDailyUnitsLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedChargeableFixedDailyUnitsLabel = new DevExpress.XtraEditors.LabelControl();
      this.amountNonchargeableCheckEdit = new DevExpress.XtraEditors.CheckEdit();
      this.amountChargeableCheckEdit = new DevExpress.XtraEditors.CheckEdit();
      this.timedNonchargeableCheckEdit = new DevExpress.XtraEditors.CheckEdit();
      this.timedNonchargeableFixedDailySpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedChargeableCheckEdit = new DevExpress.XtraEditors.CheckEdit();
      this.reallocateFeesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
      this.timedChargeableFixedDailySpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
      this.navBarControl = new DevExpress.XtraNavBar.NavBarControl();
      this.feeTargetsNavBarGroup = new DevExpress.XtraNavBar.NavBarGroup();
      this.feeTargetsNavBarGroupControlContainer = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
      this.feeTargetsAccordionControl = new DevExpress.XtraBars.Navigation.AccordionControl();
      this.reallocateFeesNavBarGroup = new DevExpress.XtraNavBar.NavBarGroup();
      this.reallocateFeesNavBarGroupControlContainer = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
      this.reallocateFeesAccordionControl = new DevExpress.XtraBars.Navigation.AccordionControl();
      this.timedChargeableAccordionContent = new DevExpress.XtraBars.Navigation.AccordionContentContainer();
      this.timedChargeableWeeklySpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedChargeableWeeklyUnitsLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedChargeableVarDailyPanel = new DevExpress.XtraEditors.PanelControl();
      this.timedChargeableVarDailyUnitsLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedChargeableSunLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedChargeableSatLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedChargeableFriLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedChargeableThursLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedChargeableWedLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedChargeableTuesLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedChargeableMonLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedChargeableSunSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedChargeableSatSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedChargeableFriSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedChargeableThursSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedChargeableWedSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedChargeableTuesSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedChargeableMonSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedChargeableVarDailyTotalTextEdit = new DevExpress.XtraEditors.TextEdit();
      this.timedChargeableRadioGroup = new DevExpress.XtraEditors.RadioGroup();
      this.timedNonchargeableAccordionContent = new DevExpress.XtraBars.Navigation.AccordionContentContainer();
      this.timedNonchargeableWeeklySpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedNonchargeableWeeklyUnitsLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedNonchargeableVarDailyPanel = new DevExpress.XtraEditors.PanelControl();
      this.timedNonchargeableVarDailyTotalTextEdit = new DevExpress.XtraEditors.TextEdit();
      this.timedNonchargeableVarDailyUnitsLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedNonchargeableSunLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedNonchargeableSatLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedNonchargeableFriLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedNonchargeableThursLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedNonchargeableWedLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedNonchargeableTuesLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedNonchargeableMonLabel = new DevExpress.XtraEditors.LabelControl();
      this.timedNonchargeableSunSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedNonchargeableSatSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedNonchargeableFriSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedNonchargeableThursSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedNonchargeableWedSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedNonchargeableTuesSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedNonchargeableMonSpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedNonchargeableRadioGroup = new DevExpress.XtraEditors.RadioGroup();
      this.amountNonchargeableAccordionContent = new DevExpress.XtraBars.Navigation.AccordionContentContainer();
      this.amountNonchargeableFixedDailyLabel = new DevExpress.XtraEditors.LabelControl();
      this.amountNonchargeableFixedDailySpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.amountChargeableAccordionContent = new DevExpress.XtraBars.Navigation.AccordionContentContainer();
      this.amountChargeableFixedDailyLabel = new DevExpress.XtraEditors.LabelControl();
      this.amountChargeableFixedDailySpinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.timedChargeableAccordionControlElement = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.accordionControlElement2 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.amountChargeableAccordionControlElement = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.accordionControlElement6 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.timedNonchargeableAccordionControlElement = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.accordionControlElement7 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.amountNonchargeableAccordionControlElement = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.accordionControlElement8 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.navBarGroupControlContainer1 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
      this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
      this.budgetTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
      this.budgetTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.budgetPanelControl = new DevExpress.XtraEditors.PanelControl();
      this.navBarGroupControlContainer3 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.ledesTitleTextEdit = new DevExpress.XtraEditors.TextEdit();
      this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
      this.setLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
      this.rateSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.navBarGroupControlContainer4 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
      this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
      this.lookUpEdit1 = new DevExpress.XtraEditors.LookUpEdit();
      this.costCentreBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.navBarGroupControlContainer5 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
      this.signatureButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
      this.signaturePictureBox = new System.Windows.Forms.PictureBox();
      this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
      this.navBarGroupControlContainer6 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
      this.billingGradeConfigPanel = new DevExpress.XtraEditors.PanelControl();
      this.billingRatesNavBarGroup = new DevExpress.XtraNavBar.NavBarGroup();
      this.budgetNavBarGroup = new DevExpress.XtraNavBar.NavBarGroup();
      this.costCentreNavBarGroup = new DevExpress.XtraNavBar.NavBarGroup();
      this.signatureNavBarGroup = new DevExpress.XtraNavBar.NavBarGroup();
      this.ledesNavBarGroup = new DevExpress.XtraNavBar.NavBarGroup();
      ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.billingRateConfigPanel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.jobTitlesBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rateDefinitionBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.amountNonchargeableCheckEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.amountChargeableCheckEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableCheckEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableFixedDailySpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableCheckEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.reallocateFeesCheckEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableFixedDailySpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
      this.panelControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.navBarControl)).BeginInit();
      this.navBarControl.SuspendLayout();
      this.feeTargetsNavBarGroupControlContainer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.feeTargetsAccordionControl)).BeginInit();
      this.feeTargetsAccordionControl.SuspendLayout();
      this.reallocateFeesNavBarGroupControlContainer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.reallocateFeesAccordionControl)).BeginInit();
      this.reallocateFeesAccordionControl.SuspendLayout();
      this.timedChargeableAccordionContent.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableWeeklySpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableVarDailyPanel)).BeginInit();
      this.timedChargeableVarDailyPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableSunSpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableSatSpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableFriSpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableThursSpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableWedSpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableTuesSpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableMonSpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableVarDailyTotalTextEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableRadioGroup.Properties)).BeginInit();
      this.timedNonchargeableAccordionContent.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableWeeklySpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableVarDailyPanel)).BeginInit();
      this.timedNonchargeableVarDailyPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableVarDailyTotalTextEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableSunSpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableSatSpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableFriSpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableThursSpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableWedSpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableTuesSpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableMonSpinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableRadioGroup.Properties)).BeginInit();
      this.amountNonchargeableAccordionContent.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.amountNonchargeableFixedDailySpinEdit.Properties)).BeginInit();
      this.amountChargeableAccordionContent.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.amountChargeableFixedDailySpinEdit.Properties)).BeginInit();
      this.navBarGroupControlContainer1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.budgetTypeLookUpEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.budgetTypeBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.budgetPanelControl)).BeginInit();
      this.navBarGroupControlContainer3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ledesTitleTextEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.setLookUpEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rateSetBindingSource)).BeginInit();
      this.navBarGroupControlContainer4.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).BeginInit();
      this.navBarGroupControlContainer5.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.signatureButtonEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.signaturePictureBox)).BeginInit();
      this.navBarGroupControlContainer6.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.billingGradeConfigPanel)).BeginInit();
      this.SuspendLayout();
      // 
      // employeeBindingSource
      // 
      this.employeeBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee);
      // 
      // billingRateConfigPanel
      // 
      this.billingRateConfigPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.billingRateConfigPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.billingRateConfigPanel.Location = new System.Drawing.Point(10, 71);
      this.billingRateConfigPanel.Margin = new System.Windows.Forms.Padding(4);
      this.billingRateConfigPanel.Name = "billingRateConfigPanel";
      this.billingRateConfigPanel.Size = new System.Drawing.Size(1277, 230);
      this.billingRateConfigPanel.TabIndex = 2;
      // 
      // jobTitlesBindingSource
      // 
      this.jobTitlesBindingSource.DataSource = typeof(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.UIPropertyValue);
      // 
      // rateDefinitionBindingSource
      // 
      this.rateDefinitionBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedRateDefinition);
      // 
      // timedNonchargeableFixedDailyUnitsLabel
      // 
      this.timedNonchargeableFixedDailyUnitsLabel.Location = new System.Drawing.Point(266, 25);
      this.timedNonchargeableFixedDailyUnitsLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableFixedDailyUnitsLabel.Name = "timedNonchargeableFixedDailyUnitsLabel";
      this.timedNonchargeableFixedDailyUnitsLabel.Size = new System.Drawing.Size(27, 16);
      this.timedNonchargeableFixedDailyUnitsLabel.TabIndex = 2;
      this.timedNonchargeableFixedDailyUnitsLabel.Text = "units";
      // 
      // timedChargeableFixedDailyUnitsLabel
      // 
      this.timedChargeableFixedDailyUnitsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.timedChargeableFixedDailyUnitsLabel.Location = new System.Drawing.Point(266, 28);
      this.timedChargeableFixedDailyUnitsLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableFixedDailyUnitsLabel.Name = "timedChargeableFixedDailyUnitsLabel";
      this.timedChargeableFixedDailyUnitsLabel.Size = new System.Drawing.Size(27, 16);
      this.timedChargeableFixedDailyUnitsLabel.TabIndex = 2;
      this.timedChargeableFixedDailyUnitsLabel.Text = "units";
      // 
      // amountNonchargeableCheckEdit
      // 
      this.amountNonchargeableCheckEdit.Location = new System.Drawing.Point(13, 540);
      this.amountNonchargeableCheckEdit.Margin = new System.Windows.Forms.Padding(4);
      this.amountNonchargeableCheckEdit.Name = "amountNonchargeableCheckEdit";
      this.amountNonchargeableCheckEdit.Properties.Caption = "Amount Non-Chargeable Target:";
      this.amountNonchargeableCheckEdit.Size = new System.Drawing.Size(265, 24);
      this.amountNonchargeableCheckEdit.TabIndex = 3;
      this.amountNonchargeableCheckEdit.CheckedChanged += new System.EventHandler(this.amountNonchargeableCheckEdit_CheckedChanged);
      // 
      // amountChargeableCheckEdit
      // 
      this.amountChargeableCheckEdit.Location = new System.Drawing.Point(13, 234);
      this.amountChargeableCheckEdit.Margin = new System.Windows.Forms.Padding(4);
      this.amountChargeableCheckEdit.Name = "amountChargeableCheckEdit";
      this.amountChargeableCheckEdit.Properties.Caption = "Amount Chargeable Target:";
      this.amountChargeableCheckEdit.Size = new System.Drawing.Size(242, 24);
      this.amountChargeableCheckEdit.TabIndex = 3;
      this.amountChargeableCheckEdit.CheckedChanged += new System.EventHandler(this.amountChargeableCheckEdit_CheckedChanged);
      // 
      // timedNonchargeableCheckEdit
      // 
      this.timedNonchargeableCheckEdit.Location = new System.Drawing.Point(13, 312);
      this.timedNonchargeableCheckEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableCheckEdit.Name = "timedNonchargeableCheckEdit";
      this.timedNonchargeableCheckEdit.Properties.Caption = "Timed Non-Chargeable Target:";
      this.timedNonchargeableCheckEdit.Size = new System.Drawing.Size(265, 24);
      this.timedNonchargeableCheckEdit.TabIndex = 0;
      this.timedNonchargeableCheckEdit.CheckedChanged += new System.EventHandler(this.timedNonchargeableCheckEdit_CheckedChanged);
      // 
      // timedNonchargeableFixedDailySpinEdit
      // 
      this.timedNonchargeableFixedDailySpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "DailyNonChargeableTargetUnits", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedNonchargeableFixedDailySpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedNonchargeableFixedDailySpinEdit.Location = new System.Drawing.Point(152, 21);
      this.timedNonchargeableFixedDailySpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableFixedDailySpinEdit.Name = "timedNonchargeableFixedDailySpinEdit";
      this.timedNonchargeableFixedDailySpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.timedNonchargeableFixedDailySpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedNonchargeableFixedDailySpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableFixedDailySpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedNonchargeableFixedDailySpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableFixedDailySpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedNonchargeableFixedDailySpinEdit.TabIndex = 1;
      this.timedNonchargeableFixedDailySpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedChargeableCheckEdit
      // 
      this.timedChargeableCheckEdit.Location = new System.Drawing.Point(13, 6);
      this.timedChargeableCheckEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableCheckEdit.Name = "timedChargeableCheckEdit";
      this.timedChargeableCheckEdit.Properties.Caption = "Timed Chargeable Target:";
      this.timedChargeableCheckEdit.Size = new System.Drawing.Size(242, 24);
      this.timedChargeableCheckEdit.TabIndex = 0;
      this.timedChargeableCheckEdit.CheckedChanged += new System.EventHandler(this.timedChargeableCheckEdit_CheckedChanged);
      // 
      // timedChargeableFixedDailySpinEdit
      // 
      this.timedChargeableFixedDailySpinEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.timedChargeableFixedDailySpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "DailyTargetUnits", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedChargeableFixedDailySpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedChargeableFixedDailySpinEdit.Location = new System.Drawing.Point(152, 24);
      this.timedChargeableFixedDailySpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableFixedDailySpinEdit.Name = "timedChargeableFixedDailySpinEdit";
      this.timedChargeableFixedDailySpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.timedChargeableFixedDailySpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedChargeableFixedDailySpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableFixedDailySpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedChargeableFixedDailySpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableFixedDailySpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedChargeableFixedDailySpinEdit.TabIndex = 1;
      this.timedChargeableFixedDailySpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // reallocateFeesCheckEdit
      // 
      this.reallocateFeesCheckEdit.Location = new System.Drawing.Point(13, 6);
      this.reallocateFeesCheckEdit.Margin = new System.Windows.Forms.Padding(4);
      this.reallocateFeesCheckEdit.Name = "reallocateFeesCheckEdit";
      this.reallocateFeesCheckEdit.Properties.Caption = "Reallocate Fees";
      this.reallocateFeesCheckEdit.Size = new System.Drawing.Size(242, 24);
      this.reallocateFeesCheckEdit.TabIndex = 0;
      this.reallocateFeesCheckEdit.CheckedChanged += new System.EventHandler(this.reallocateFeesCheckEdit_CheckedChanged);
      // 
      // panelControl1
      // 
      this.panelControl1.AutoSize = true;
      this.panelControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelControl1.Controls.Add(this.navBarControl);
      this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelControl1.Location = new System.Drawing.Point(6, 6);
      this.panelControl1.Margin = new System.Windows.Forms.Padding(4);
      this.panelControl1.Name = "panelControl1";
      this.panelControl1.Size = new System.Drawing.Size(1617, 1239);
      this.panelControl1.TabIndex = 0;
      // 
      // navBarControl
      // 
      this.navBarControl.ActiveGroup = this.feeTargetsNavBarGroup;
      this.navBarControl.ContentButtonHint = null;
      this.navBarControl.Controls.Add(this.navBarGroupControlContainer1);
      this.navBarControl.Controls.Add(this.feeTargetsNavBarGroupControlContainer);
      this.navBarControl.Controls.Add(this.reallocateFeesNavBarGroupControlContainer);
      this.navBarControl.Controls.Add(this.navBarGroupControlContainer3);
      this.navBarControl.Controls.Add(this.navBarGroupControlContainer4);
      this.navBarControl.Controls.Add(this.navBarGroupControlContainer5);
      this.navBarControl.Controls.Add(this.navBarGroupControlContainer6);
      this.navBarControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.navBarControl.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.billingRatesNavBarGroup,
            this.budgetNavBarGroup,
            this.costCentreNavBarGroup,
            this.feeTargetsNavBarGroup,
            this.reallocateFeesNavBarGroup,
            this.signatureNavBarGroup,
            this.ledesNavBarGroup});
      this.navBarControl.Location = new System.Drawing.Point(0, 0);
      this.navBarControl.Margin = new System.Windows.Forms.Padding(4);
      this.navBarControl.Name = "navBarControl";
      this.navBarControl.OptionsNavPane.ExpandedWidth = 1617;
      this.navBarControl.Size = new System.Drawing.Size(1617, 1239);
      this.navBarControl.TabIndex = 3;
      this.navBarControl.GroupExpanded += new DevExpress.XtraNavBar.NavBarGroupEventHandler(this.navBarControl_GroupExpanded);
      this.navBarControl.Click += new System.EventHandler(this.navBarControl_Click);
      // 
      // feeTargetsNavBarGroup
      // 
      this.feeTargetsNavBarGroup.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.feeTargetsNavBarGroup.Appearance.Options.UseFont = true;
      this.feeTargetsNavBarGroup.Caption = "Fee Targets";
      this.feeTargetsNavBarGroup.ControlContainer = this.feeTargetsNavBarGroupControlContainer;
      this.feeTargetsNavBarGroup.GroupClientHeight = 501;
      this.feeTargetsNavBarGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
      this.feeTargetsNavBarGroup.ImageOptions.SmallImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.briefcase_out;
      this.feeTargetsNavBarGroup.Name = "feeTargetsNavBarGroup";
      // 
      // feeTargetsNavBarGroupControlContainer
      // 
      this.feeTargetsNavBarGroupControlContainer.Controls.Add(this.feeTargetsAccordionControl);
      this.feeTargetsNavBarGroupControlContainer.Margin = new System.Windows.Forms.Padding(4);
      this.feeTargetsNavBarGroupControlContainer.Name = "feeTargetsNavBarGroupControlContainer";
      this.feeTargetsNavBarGroupControlContainer.Padding = new System.Windows.Forms.Padding(6);
      this.feeTargetsNavBarGroupControlContainer.Size = new System.Drawing.Size(1617, 626);
      this.feeTargetsNavBarGroupControlContainer.TabIndex = 1;
      // 
      // feeTargetsAccordionControl
      // 
      this.feeTargetsAccordionControl.Controls.Add(this.timedChargeableAccordionContent);
      this.feeTargetsAccordionControl.Controls.Add(this.timedChargeableCheckEdit);
      this.feeTargetsAccordionControl.Controls.Add(this.timedNonchargeableAccordionContent);
      this.feeTargetsAccordionControl.Controls.Add(this.amountNonchargeableAccordionContent);
      this.feeTargetsAccordionControl.Controls.Add(this.amountChargeableAccordionContent);
      this.feeTargetsAccordionControl.Controls.Add(this.timedNonchargeableCheckEdit);
      this.feeTargetsAccordionControl.Controls.Add(this.amountNonchargeableCheckEdit);
      this.feeTargetsAccordionControl.Controls.Add(this.amountChargeableCheckEdit);
      this.feeTargetsAccordionControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.feeTargetsAccordionControl.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.timedChargeableAccordionControlElement,
            this.amountChargeableAccordionControlElement,
            this.timedNonchargeableAccordionControlElement,
            this.amountNonchargeableAccordionControlElement});
      this.feeTargetsAccordionControl.ExpandGroupOnHeaderClick = false;
      this.feeTargetsAccordionControl.Location = new System.Drawing.Point(6, 6);
      this.feeTargetsAccordionControl.Margin = new System.Windows.Forms.Padding(4);
      this.feeTargetsAccordionControl.Name = "feeTargetsAccordionControl";
      this.feeTargetsAccordionControl.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Touch;
      this.feeTargetsAccordionControl.ShowGroupExpandButtons = false;
      this.feeTargetsAccordionControl.Size = new System.Drawing.Size(1605, 614);
      this.feeTargetsAccordionControl.TabIndex = 5;
      // 
      // reallocateFeesNavBarGroup
      // 
      this.reallocateFeesNavBarGroup.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.reallocateFeesNavBarGroup.Appearance.Options.UseFont = true;
      this.reallocateFeesNavBarGroup.Caption = "Reallocate Employee Fees";
      this.reallocateFeesNavBarGroup.ControlContainer = this.reallocateFeesNavBarGroupControlContainer;
      this.reallocateFeesNavBarGroup.GroupClientHeight = 501;
      this.reallocateFeesNavBarGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
      this.reallocateFeesNavBarGroup.ImageOptions.SmallImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.money_add1;
      this.reallocateFeesNavBarGroup.Name = "reallocateFeesNavBarGroup";
      // 
      // reallocateFeesNavBarGroupControlContainer
      // 
      this.reallocateFeesNavBarGroupControlContainer.Controls.Add(this.reallocateFeesAccordionControl);
      this.reallocateFeesNavBarGroupControlContainer.Margin = new System.Windows.Forms.Padding(4);
      this.reallocateFeesNavBarGroupControlContainer.Name = "reallocateFeesNavBarGroupControlContainer";
      this.reallocateFeesNavBarGroupControlContainer.Padding = new System.Windows.Forms.Padding(6);
      this.reallocateFeesNavBarGroupControlContainer.Size = new System.Drawing.Size(1617, 626);
      this.reallocateFeesNavBarGroupControlContainer.TabIndex = 9;
      // 
      // reallocateFeesAccordionControl
      // 
      this.reallocateFeesAccordionControl.Controls.Add(this.reallocateFeesCheckEdit);
      this.reallocateFeesAccordionControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.reallocateFeesAccordionControl.ExpandGroupOnHeaderClick = false;
      this.reallocateFeesAccordionControl.Location = new System.Drawing.Point(6, 6);
      this.reallocateFeesAccordionControl.Margin = new System.Windows.Forms.Padding(4);
      this.reallocateFeesAccordionControl.Name = "reallocateFeesAccordionControl";
      this.reallocateFeesAccordionControl.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Touch;
      this.reallocateFeesAccordionControl.ShowGroupExpandButtons = false;
      this.reallocateFeesAccordionControl.Size = new System.Drawing.Size(1605, 614);
      this.reallocateFeesAccordionControl.TabIndex = 10;
      // 
      // timedChargeableAccordionContent
      // 
      this.timedChargeableAccordionContent.Controls.Add(this.timedChargeableWeeklySpinEdit);
      this.timedChargeableAccordionContent.Controls.Add(this.timedChargeableWeeklyUnitsLabel);
      this.timedChargeableAccordionContent.Controls.Add(this.timedChargeableVarDailyPanel);
      this.timedChargeableAccordionContent.Controls.Add(this.timedChargeableFixedDailySpinEdit);
      this.timedChargeableAccordionContent.Controls.Add(this.timedChargeableFixedDailyUnitsLabel);
      this.timedChargeableAccordionContent.Controls.Add(this.timedChargeableRadioGroup);
      this.timedChargeableAccordionContent.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableAccordionContent.Name = "timedChargeableAccordionContent";
      this.timedChargeableAccordionContent.Size = new System.Drawing.Size(1603, 184);
      this.timedChargeableAccordionContent.TabIndex = 8;
      // 
      // timedChargeableWeeklySpinEdit
      // 
      this.timedChargeableWeeklySpinEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.timedChargeableWeeklySpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "WeeklyTargetUnits", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedChargeableWeeklySpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedChargeableWeeklySpinEdit.Location = new System.Drawing.Point(152, 135);
      this.timedChargeableWeeklySpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableWeeklySpinEdit.Name = "timedChargeableWeeklySpinEdit";
      this.timedChargeableWeeklySpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.timedChargeableWeeklySpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedChargeableWeeklySpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableWeeklySpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedChargeableWeeklySpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableWeeklySpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedChargeableWeeklySpinEdit.TabIndex = 4;
      this.timedChargeableWeeklySpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedChargeableWeeklyUnitsLabel
      // 
      this.timedChargeableWeeklyUnitsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.timedChargeableWeeklyUnitsLabel.Location = new System.Drawing.Point(266, 139);
      this.timedChargeableWeeklyUnitsLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableWeeklyUnitsLabel.Name = "timedChargeableWeeklyUnitsLabel";
      this.timedChargeableWeeklyUnitsLabel.Size = new System.Drawing.Size(27, 16);
      this.timedChargeableWeeklyUnitsLabel.TabIndex = 5;
      this.timedChargeableWeeklyUnitsLabel.Text = "units";
      // 
      // timedChargeableVarDailyPanel
      // 
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableVarDailyUnitsLabel);
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableSunLabel);
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableSatLabel);
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableFriLabel);
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableThursLabel);
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableWedLabel);
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableTuesLabel);
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableMonLabel);
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableSunSpinEdit);
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableSatSpinEdit);
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableFriSpinEdit);
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableThursSpinEdit);
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableWedSpinEdit);
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableTuesSpinEdit);
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableMonSpinEdit);
      this.timedChargeableVarDailyPanel.Controls.Add(this.timedChargeableVarDailyTotalTextEdit);
      this.timedChargeableVarDailyPanel.Location = new System.Drawing.Point(152, 56);
      this.timedChargeableVarDailyPanel.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableVarDailyPanel.Name = "timedChargeableVarDailyPanel";
      this.timedChargeableVarDailyPanel.Size = new System.Drawing.Size(932, 71);
      this.timedChargeableVarDailyPanel.TabIndex = 3;
      // 
      // timedChargeableVarDailyUnitsLabel
      // 
      this.timedChargeableVarDailyUnitsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.timedChargeableVarDailyUnitsLabel.Location = new System.Drawing.Point(810, 10);
      this.timedChargeableVarDailyUnitsLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableVarDailyUnitsLabel.Name = "timedChargeableVarDailyUnitsLabel";
      this.timedChargeableVarDailyUnitsLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedChargeableVarDailyUnitsLabel.Size = new System.Drawing.Size(65, 16);
      this.timedChargeableVarDailyUnitsLabel.TabIndex = 4;
      this.timedChargeableVarDailyUnitsLabel.Text = "Total Units";
      // 
      // timedChargeableSunLabel
      // 
      this.timedChargeableSunLabel.Location = new System.Drawing.Point(696, 10);
      this.timedChargeableSunLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableSunLabel.Name = "timedChargeableSunLabel";
      this.timedChargeableSunLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedChargeableSunLabel.Size = new System.Drawing.Size(19, 16);
      this.timedChargeableSunLabel.TabIndex = 13;
      this.timedChargeableSunLabel.Text = "Su";
      // 
      // timedChargeableSatLabel
      // 
      this.timedChargeableSatLabel.Location = new System.Drawing.Point(582, 10);
      this.timedChargeableSatLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableSatLabel.Name = "timedChargeableSatLabel";
      this.timedChargeableSatLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedChargeableSatLabel.Size = new System.Drawing.Size(19, 16);
      this.timedChargeableSatLabel.TabIndex = 12;
      this.timedChargeableSatLabel.Text = "Sa";
      // 
      // timedChargeableFriLabel
      // 
      this.timedChargeableFriLabel.Location = new System.Drawing.Point(469, 10);
      this.timedChargeableFriLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableFriLabel.Name = "timedChargeableFriLabel";
      this.timedChargeableFriLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedChargeableFriLabel.Size = new System.Drawing.Size(16, 16);
      this.timedChargeableFriLabel.TabIndex = 11;
      this.timedChargeableFriLabel.Text = "Fr";
      // 
      // timedChargeableThursLabel
      // 
      this.timedChargeableThursLabel.Location = new System.Drawing.Point(355, 10);
      this.timedChargeableThursLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableThursLabel.Name = "timedChargeableThursLabel";
      this.timedChargeableThursLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedChargeableThursLabel.Size = new System.Drawing.Size(19, 16);
      this.timedChargeableThursLabel.TabIndex = 10;
      this.timedChargeableThursLabel.Text = "Th";
      // 
      // timedChargeableWedLabel
      // 
      this.timedChargeableWedLabel.Location = new System.Drawing.Point(241, 10);
      this.timedChargeableWedLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableWedLabel.Name = "timedChargeableWedLabel";
      this.timedChargeableWedLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedChargeableWedLabel.Size = new System.Drawing.Size(23, 16);
      this.timedChargeableWedLabel.TabIndex = 9;
      this.timedChargeableWedLabel.Text = "We";
      // 
      // timedChargeableTuesLabel
      // 
      this.timedChargeableTuesLabel.Location = new System.Drawing.Point(128, 10);
      this.timedChargeableTuesLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableTuesLabel.Name = "timedChargeableTuesLabel";
      this.timedChargeableTuesLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedChargeableTuesLabel.Size = new System.Drawing.Size(19, 16);
      this.timedChargeableTuesLabel.TabIndex = 8;
      this.timedChargeableTuesLabel.Text = "Tu";
      // 
      // timedChargeableMonLabel
      // 
      this.timedChargeableMonLabel.Location = new System.Drawing.Point(12, 10);
      this.timedChargeableMonLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableMonLabel.Name = "timedChargeableMonLabel";
      this.timedChargeableMonLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedChargeableMonLabel.Size = new System.Drawing.Size(21, 16);
      this.timedChargeableMonLabel.TabIndex = 7;
      this.timedChargeableMonLabel.Text = "Mo";
      // 
      // timedChargeableSunSpinEdit
      // 
      this.timedChargeableSunSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "ByDayTargetUnits.Sunday", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedChargeableSunSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedChargeableSunSpinEdit.Location = new System.Drawing.Point(696, 34);
      this.timedChargeableSunSpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableSunSpinEdit.Name = "timedChargeableSunSpinEdit";
      this.timedChargeableSunSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.timedChargeableSunSpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedChargeableSunSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableSunSpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedChargeableSunSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableSunSpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedChargeableSunSpinEdit.TabIndex = 6;
      this.timedChargeableSunSpinEdit.ValueChanged += new System.EventHandler(this.timedChargeableVarDaily_EditValueChanged);
      this.timedChargeableSunSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedChargeableSatSpinEdit
      // 
      this.timedChargeableSatSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "ByDayTargetUnits.Saturday", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedChargeableSatSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedChargeableSatSpinEdit.Location = new System.Drawing.Point(582, 34);
      this.timedChargeableSatSpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableSatSpinEdit.Name = "timedChargeableSatSpinEdit";
      this.timedChargeableSatSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.timedChargeableSatSpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedChargeableSatSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableSatSpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedChargeableSatSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableSatSpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedChargeableSatSpinEdit.TabIndex = 5;
      this.timedChargeableSatSpinEdit.ValueChanged += new System.EventHandler(this.timedChargeableVarDaily_EditValueChanged);
      this.timedChargeableSatSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedChargeableFriSpinEdit
      // 
      this.timedChargeableFriSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "ByDayTargetUnits.Friday", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedChargeableFriSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedChargeableFriSpinEdit.Location = new System.Drawing.Point(469, 34);
      this.timedChargeableFriSpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableFriSpinEdit.Name = "timedChargeableFriSpinEdit";
      this.timedChargeableFriSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.timedChargeableFriSpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedChargeableFriSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableFriSpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedChargeableFriSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableFriSpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedChargeableFriSpinEdit.TabIndex = 4;
      this.timedChargeableFriSpinEdit.ValueChanged += new System.EventHandler(this.timedChargeableVarDaily_EditValueChanged);
      this.timedChargeableFriSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedChargeableThursSpinEdit
      // 
      this.timedChargeableThursSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "ByDayTargetUnits.Thursday", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedChargeableThursSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedChargeableThursSpinEdit.Location = new System.Drawing.Point(355, 34);
      this.timedChargeableThursSpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableThursSpinEdit.Name = "timedChargeableThursSpinEdit";
      this.timedChargeableThursSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.timedChargeableThursSpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedChargeableThursSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableThursSpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedChargeableThursSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableThursSpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedChargeableThursSpinEdit.TabIndex = 3;
      this.timedChargeableThursSpinEdit.ValueChanged += new System.EventHandler(this.timedChargeableVarDaily_EditValueChanged);
      this.timedChargeableThursSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedChargeableWedSpinEdit
      // 
      this.timedChargeableWedSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "ByDayTargetUnits.Wednesday", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedChargeableWedSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedChargeableWedSpinEdit.Location = new System.Drawing.Point(241, 34);
      this.timedChargeableWedSpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableWedSpinEdit.Name = "timedChargeableWedSpinEdit";
      this.timedChargeableWedSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.timedChargeableWedSpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedChargeableWedSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableWedSpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedChargeableWedSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableWedSpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedChargeableWedSpinEdit.TabIndex = 2;
      this.timedChargeableWedSpinEdit.ValueChanged += new System.EventHandler(this.timedChargeableVarDaily_EditValueChanged);
      this.timedChargeableWedSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedChargeableTuesSpinEdit
      // 
      this.timedChargeableTuesSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "ByDayTargetUnits.Tuesday", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedChargeableTuesSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedChargeableTuesSpinEdit.Location = new System.Drawing.Point(128, 34);
      this.timedChargeableTuesSpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableTuesSpinEdit.Name = "timedChargeableTuesSpinEdit";
      this.timedChargeableTuesSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.timedChargeableTuesSpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedChargeableTuesSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableTuesSpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedChargeableTuesSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableTuesSpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedChargeableTuesSpinEdit.TabIndex = 1;
      this.timedChargeableTuesSpinEdit.ValueChanged += new System.EventHandler(this.timedChargeableVarDaily_EditValueChanged);
      this.timedChargeableTuesSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedChargeableMonSpinEdit
      // 
      this.timedChargeableMonSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "ByDayTargetUnits.Monday", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedChargeableMonSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedChargeableMonSpinEdit.Location = new System.Drawing.Point(12, 34);
      this.timedChargeableMonSpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableMonSpinEdit.Name = "timedChargeableMonSpinEdit";
      this.timedChargeableMonSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.timedChargeableMonSpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedChargeableMonSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableMonSpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedChargeableMonSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableMonSpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedChargeableMonSpinEdit.TabIndex = 0;
      this.timedChargeableMonSpinEdit.ValueChanged += new System.EventHandler(this.timedChargeableVarDaily_EditValueChanged);
      this.timedChargeableMonSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedChargeableVarDailyTotalTextEdit
      // 
      this.timedChargeableVarDailyTotalTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedChargeableVarDailyTotalTextEdit.Location = new System.Drawing.Point(810, 34);
      this.timedChargeableVarDailyTotalTextEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableVarDailyTotalTextEdit.Name = "timedChargeableVarDailyTotalTextEdit";
      this.timedChargeableVarDailyTotalTextEdit.Properties.Appearance.Options.UseTextOptions = true;
      this.timedChargeableVarDailyTotalTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.timedChargeableVarDailyTotalTextEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedChargeableVarDailyTotalTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableVarDailyTotalTextEdit.Properties.EditFormat.FormatString = "n0";
      this.timedChargeableVarDailyTotalTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedChargeableVarDailyTotalTextEdit.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
      this.timedChargeableVarDailyTotalTextEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
      this.timedChargeableVarDailyTotalTextEdit.Properties.ReadOnly = true;
      this.timedChargeableVarDailyTotalTextEdit.Size = new System.Drawing.Size(106, 22);
      this.timedChargeableVarDailyTotalTextEdit.TabIndex = 14;
      // 
      // timedChargeableRadioGroup
      // 
      this.timedChargeableRadioGroup.Dock = System.Windows.Forms.DockStyle.Fill;
      this.timedChargeableRadioGroup.Location = new System.Drawing.Point(0, 0);
      this.timedChargeableRadioGroup.Margin = new System.Windows.Forms.Padding(4);
      this.timedChargeableRadioGroup.Name = "timedChargeableRadioGroup";
      this.timedChargeableRadioGroup.Properties.AllowMouseWheel = false;
      this.timedChargeableRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.timedChargeableRadioGroup.Properties.Appearance.Options.UseBackColor = true;
      this.timedChargeableRadioGroup.Properties.Columns = 1;
      this.timedChargeableRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Fixed Daily"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Variable Daily"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Fixed Weekly")});
      this.timedChargeableRadioGroup.Size = new System.Drawing.Size(1603, 184);
      this.timedChargeableRadioGroup.TabIndex = 0;
      this.timedChargeableRadioGroup.SelectedIndexChanged += new System.EventHandler(this.timedChargeableRadioGroup_SelectedIndexChanged);
      // 
      // timedNonchargeableAccordionContent
      // 
      this.timedNonchargeableAccordionContent.Controls.Add(this.timedNonchargeableWeeklySpinEdit);
      this.timedNonchargeableAccordionContent.Controls.Add(this.timedNonchargeableWeeklyUnitsLabel);
      this.timedNonchargeableAccordionContent.Controls.Add(this.timedNonchargeableVarDailyPanel);
      this.timedNonchargeableAccordionContent.Controls.Add(this.timedNonchargeableFixedDailySpinEdit);
      this.timedNonchargeableAccordionContent.Controls.Add(this.timedNonchargeableFixedDailyUnitsLabel);
      this.timedNonchargeableAccordionContent.Controls.Add(this.timedNonchargeableRadioGroup);
      this.timedNonchargeableAccordionContent.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableAccordionContent.Name = "timedNonchargeableAccordionContent";
      this.timedNonchargeableAccordionContent.Size = new System.Drawing.Size(1603, 184);
      this.timedNonchargeableAccordionContent.TabIndex = 11;
      // 
      // timedNonchargeableWeeklySpinEdit
      // 
      this.timedNonchargeableWeeklySpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "WeeklyNonChargeableTargetUnits", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedNonchargeableWeeklySpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedNonchargeableWeeklySpinEdit.Location = new System.Drawing.Point(152, 132);
      this.timedNonchargeableWeeklySpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableWeeklySpinEdit.Name = "timedNonchargeableWeeklySpinEdit";
      this.timedNonchargeableWeeklySpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.timedNonchargeableWeeklySpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedNonchargeableWeeklySpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableWeeklySpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedNonchargeableWeeklySpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableWeeklySpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedNonchargeableWeeklySpinEdit.TabIndex = 5;
      this.timedNonchargeableWeeklySpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedNonchargeableWeeklyUnitsLabel
      // 
      this.timedNonchargeableWeeklyUnitsLabel.Location = new System.Drawing.Point(266, 136);
      this.timedNonchargeableWeeklyUnitsLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableWeeklyUnitsLabel.Name = "timedNonchargeableWeeklyUnitsLabel";
      this.timedNonchargeableWeeklyUnitsLabel.Size = new System.Drawing.Size(27, 16);
      this.timedNonchargeableWeeklyUnitsLabel.TabIndex = 6;
      this.timedNonchargeableWeeklyUnitsLabel.Text = "units";
      // 
      // timedNonchargeableVarDailyPanel
      // 
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableVarDailyTotalTextEdit);
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableVarDailyUnitsLabel);
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableSunLabel);
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableSatLabel);
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableFriLabel);
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableThursLabel);
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableWedLabel);
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableTuesLabel);
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableMonLabel);
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableSunSpinEdit);
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableSatSpinEdit);
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableFriSpinEdit);
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableThursSpinEdit);
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableWedSpinEdit);
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableTuesSpinEdit);
      this.timedNonchargeableVarDailyPanel.Controls.Add(this.timedNonchargeableMonSpinEdit);
      this.timedNonchargeableVarDailyPanel.Location = new System.Drawing.Point(152, 54);
      this.timedNonchargeableVarDailyPanel.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableVarDailyPanel.Name = "timedNonchargeableVarDailyPanel";
      this.timedNonchargeableVarDailyPanel.Size = new System.Drawing.Size(932, 71);
      this.timedNonchargeableVarDailyPanel.TabIndex = 4;
      // 
      // timedNonchargeableVarDailyTotalTextEdit
      // 
      this.timedNonchargeableVarDailyTotalTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedNonchargeableVarDailyTotalTextEdit.Location = new System.Drawing.Point(809, 34);
      this.timedNonchargeableVarDailyTotalTextEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableVarDailyTotalTextEdit.Name = "timedNonchargeableVarDailyTotalTextEdit";
      this.timedNonchargeableVarDailyTotalTextEdit.Properties.Appearance.Options.UseTextOptions = true;
      this.timedNonchargeableVarDailyTotalTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.timedNonchargeableVarDailyTotalTextEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedNonchargeableVarDailyTotalTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableVarDailyTotalTextEdit.Properties.EditFormat.FormatString = "n0";
      this.timedNonchargeableVarDailyTotalTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableVarDailyTotalTextEdit.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
      this.timedNonchargeableVarDailyTotalTextEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
      this.timedNonchargeableVarDailyTotalTextEdit.Properties.ReadOnly = true;
      this.timedNonchargeableVarDailyTotalTextEdit.Size = new System.Drawing.Size(106, 22);
      this.timedNonchargeableVarDailyTotalTextEdit.TabIndex = 15;
      // 
      // timedNonchargeableVarDailyUnitsLabel
      // 
      this.timedNonchargeableVarDailyUnitsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.timedNonchargeableVarDailyUnitsLabel.Location = new System.Drawing.Point(810, 10);
      this.timedNonchargeableVarDailyUnitsLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableVarDailyUnitsLabel.Name = "timedNonchargeableVarDailyUnitsLabel";
      this.timedNonchargeableVarDailyUnitsLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedNonchargeableVarDailyUnitsLabel.Size = new System.Drawing.Size(65, 16);
      this.timedNonchargeableVarDailyUnitsLabel.TabIndex = 4;
      this.timedNonchargeableVarDailyUnitsLabel.Text = "Total Units";
      // 
      // timedNonchargeableSunLabel
      // 
      this.timedNonchargeableSunLabel.Location = new System.Drawing.Point(695, 10);
      this.timedNonchargeableSunLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableSunLabel.Name = "timedNonchargeableSunLabel";
      this.timedNonchargeableSunLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedNonchargeableSunLabel.Size = new System.Drawing.Size(19, 16);
      this.timedNonchargeableSunLabel.TabIndex = 13;
      this.timedNonchargeableSunLabel.Text = "Su";
      // 
      // timedNonchargeableSatLabel
      // 
      this.timedNonchargeableSatLabel.Location = new System.Drawing.Point(581, 10);
      this.timedNonchargeableSatLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableSatLabel.Name = "timedNonchargeableSatLabel";
      this.timedNonchargeableSatLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedNonchargeableSatLabel.Size = new System.Drawing.Size(19, 16);
      this.timedNonchargeableSatLabel.TabIndex = 12;
      this.timedNonchargeableSatLabel.Text = "Sa";
      // 
      // timedNonchargeableFriLabel
      // 
      this.timedNonchargeableFriLabel.Location = new System.Drawing.Point(468, 10);
      this.timedNonchargeableFriLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableFriLabel.Name = "timedNonchargeableFriLabel";
      this.timedNonchargeableFriLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedNonchargeableFriLabel.Size = new System.Drawing.Size(16, 16);
      this.timedNonchargeableFriLabel.TabIndex = 11;
      this.timedNonchargeableFriLabel.Text = "Fr";
      // 
      // timedNonchargeableThursLabel
      // 
      this.timedNonchargeableThursLabel.Location = new System.Drawing.Point(354, 10);
      this.timedNonchargeableThursLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableThursLabel.Name = "timedNonchargeableThursLabel";
      this.timedNonchargeableThursLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedNonchargeableThursLabel.Size = new System.Drawing.Size(19, 16);
      this.timedNonchargeableThursLabel.TabIndex = 10;
      this.timedNonchargeableThursLabel.Text = "Th";
      // 
      // timedNonchargeableWedLabel
      // 
      this.timedNonchargeableWedLabel.Location = new System.Drawing.Point(240, 10);
      this.timedNonchargeableWedLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableWedLabel.Name = "timedNonchargeableWedLabel";
      this.timedNonchargeableWedLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedNonchargeableWedLabel.Size = new System.Drawing.Size(23, 16);
      this.timedNonchargeableWedLabel.TabIndex = 9;
      this.timedNonchargeableWedLabel.Text = "We";
      // 
      // timedNonchargeableTuesLabel
      // 
      this.timedNonchargeableTuesLabel.Location = new System.Drawing.Point(126, 10);
      this.timedNonchargeableTuesLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableTuesLabel.Name = "timedNonchargeableTuesLabel";
      this.timedNonchargeableTuesLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedNonchargeableTuesLabel.Size = new System.Drawing.Size(19, 16);
      this.timedNonchargeableTuesLabel.TabIndex = 8;
      this.timedNonchargeableTuesLabel.Text = "Tu";
      // 
      // timedNonchargeableMonLabel
      // 
      this.timedNonchargeableMonLabel.Location = new System.Drawing.Point(12, 10);
      this.timedNonchargeableMonLabel.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableMonLabel.Name = "timedNonchargeableMonLabel";
      this.timedNonchargeableMonLabel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.timedNonchargeableMonLabel.Size = new System.Drawing.Size(21, 16);
      this.timedNonchargeableMonLabel.TabIndex = 7;
      this.timedNonchargeableMonLabel.Text = "Mo";
      // 
      // timedNonchargeableSunSpinEdit
      // 
      this.timedNonchargeableSunSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "ByDayNonChargeableTargetUnits.Sunday", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedNonchargeableSunSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedNonchargeableSunSpinEdit.Location = new System.Drawing.Point(695, 34);
      this.timedNonchargeableSunSpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableSunSpinEdit.Name = "timedNonchargeableSunSpinEdit";
      this.timedNonchargeableSunSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.timedNonchargeableSunSpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedNonchargeableSunSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableSunSpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedNonchargeableSunSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableSunSpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedNonchargeableSunSpinEdit.TabIndex = 6;
      this.timedNonchargeableSunSpinEdit.ValueChanged += new System.EventHandler(this.timedNonchargeableVarDaily_EditValueChanged);
      this.timedNonchargeableSunSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedNonchargeableSatSpinEdit
      // 
      this.timedNonchargeableSatSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "ByDayNonChargeableTargetUnits.Saturday", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedNonchargeableSatSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedNonchargeableSatSpinEdit.Location = new System.Drawing.Point(581, 34);
      this.timedNonchargeableSatSpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableSatSpinEdit.Name = "timedNonchargeableSatSpinEdit";
      this.timedNonchargeableSatSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.timedNonchargeableSatSpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedNonchargeableSatSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableSatSpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedNonchargeableSatSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableSatSpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedNonchargeableSatSpinEdit.TabIndex = 5;
      this.timedNonchargeableSatSpinEdit.ValueChanged += new System.EventHandler(this.timedNonchargeableVarDaily_EditValueChanged);
      this.timedNonchargeableSatSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedNonchargeableFriSpinEdit
      // 
      this.timedNonchargeableFriSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "ByDayNonChargeableTargetUnits.Friday", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedNonchargeableFriSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedNonchargeableFriSpinEdit.Location = new System.Drawing.Point(468, 34);
      this.timedNonchargeableFriSpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableFriSpinEdit.Name = "timedNonchargeableFriSpinEdit";
      this.timedNonchargeableFriSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.timedNonchargeableFriSpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedNonchargeableFriSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableFriSpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedNonchargeableFriSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableFriSpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedNonchargeableFriSpinEdit.TabIndex = 4;
      this.timedNonchargeableFriSpinEdit.ValueChanged += new System.EventHandler(this.timedNonchargeableVarDaily_EditValueChanged);
      this.timedNonchargeableFriSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedNonchargeableThursSpinEdit
      // 
      this.timedNonchargeableThursSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "ByDayNonChargeableTargetUnits.Thursday", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedNonchargeableThursSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedNonchargeableThursSpinEdit.Location = new System.Drawing.Point(354, 34);
      this.timedNonchargeableThursSpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableThursSpinEdit.Name = "timedNonchargeableThursSpinEdit";
      this.timedNonchargeableThursSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.timedNonchargeableThursSpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedNonchargeableThursSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableThursSpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedNonchargeableThursSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableThursSpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedNonchargeableThursSpinEdit.TabIndex = 3;
      this.timedNonchargeableThursSpinEdit.ValueChanged += new System.EventHandler(this.timedNonchargeableVarDaily_EditValueChanged);
      this.timedNonchargeableThursSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedNonchargeableWedSpinEdit
      // 
      this.timedNonchargeableWedSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "ByDayNonChargeableTargetUnits.Wednesday", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedNonchargeableWedSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedNonchargeableWedSpinEdit.Location = new System.Drawing.Point(240, 34);
      this.timedNonchargeableWedSpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableWedSpinEdit.Name = "timedNonchargeableWedSpinEdit";
      this.timedNonchargeableWedSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.timedNonchargeableWedSpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedNonchargeableWedSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableWedSpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedNonchargeableWedSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableWedSpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedNonchargeableWedSpinEdit.TabIndex = 2;
      this.timedNonchargeableWedSpinEdit.ValueChanged += new System.EventHandler(this.timedNonchargeableVarDaily_EditValueChanged);
      this.timedNonchargeableWedSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedNonchargeableTuesSpinEdit
      // 
      this.timedNonchargeableTuesSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "ByDayNonChargeableTargetUnits.Tuesday", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedNonchargeableTuesSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedNonchargeableTuesSpinEdit.Location = new System.Drawing.Point(126, 34);
      this.timedNonchargeableTuesSpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableTuesSpinEdit.Name = "timedNonchargeableTuesSpinEdit";
      this.timedNonchargeableTuesSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.timedNonchargeableTuesSpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedNonchargeableTuesSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableTuesSpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedNonchargeableTuesSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableTuesSpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedNonchargeableTuesSpinEdit.TabIndex = 1;
      this.timedNonchargeableTuesSpinEdit.ValueChanged += new System.EventHandler(this.timedNonchargeableVarDaily_EditValueChanged);
      this.timedNonchargeableTuesSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedNonchargeableMonSpinEdit
      // 
      this.timedNonchargeableMonSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "ByDayNonChargeableTargetUnits.Monday", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.timedNonchargeableMonSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.timedNonchargeableMonSpinEdit.Location = new System.Drawing.Point(12, 34);
      this.timedNonchargeableMonSpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableMonSpinEdit.Name = "timedNonchargeableMonSpinEdit";
      this.timedNonchargeableMonSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.timedNonchargeableMonSpinEdit.Properties.DisplayFormat.FormatString = "n0";
      this.timedNonchargeableMonSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableMonSpinEdit.Properties.EditFormat.FormatString = "n0";
      this.timedNonchargeableMonSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.timedNonchargeableMonSpinEdit.Size = new System.Drawing.Size(106, 24);
      this.timedNonchargeableMonSpinEdit.TabIndex = 0;
      this.timedNonchargeableMonSpinEdit.ValueChanged += new System.EventHandler(this.timedNonchargeableVarDaily_EditValueChanged);
      this.timedNonchargeableMonSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedNonchargeableRadioGroup
      // 
      this.timedNonchargeableRadioGroup.Dock = System.Windows.Forms.DockStyle.Fill;
      this.timedNonchargeableRadioGroup.Location = new System.Drawing.Point(0, 0);
      this.timedNonchargeableRadioGroup.Margin = new System.Windows.Forms.Padding(4);
      this.timedNonchargeableRadioGroup.Name = "timedNonchargeableRadioGroup";
      this.timedNonchargeableRadioGroup.Properties.AllowMouseWheel = false;
      this.timedNonchargeableRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.timedNonchargeableRadioGroup.Properties.Appearance.Options.UseBackColor = true;
      this.timedNonchargeableRadioGroup.Properties.Columns = 1;
      this.timedNonchargeableRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Fixed Daily"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Variable Daily"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Fixed Weekly")});
      this.timedNonchargeableRadioGroup.Size = new System.Drawing.Size(1603, 184);
      this.timedNonchargeableRadioGroup.TabIndex = 3;
      this.timedNonchargeableRadioGroup.SelectedIndexChanged += new System.EventHandler(this.timedNonchargeableRadioGroup_SelectedIndexChanged);
      // 
      // amountNonchargeableAccordionContent
      // 
      this.amountNonchargeableAccordionContent.Controls.Add(this.amountNonchargeableFixedDailyLabel);
      this.amountNonchargeableAccordionContent.Controls.Add(this.amountNonchargeableFixedDailySpinEdit);
      this.amountNonchargeableAccordionContent.Margin = new System.Windows.Forms.Padding(4);
      this.amountNonchargeableAccordionContent.Name = "amountNonchargeableAccordionContent";
      this.amountNonchargeableAccordionContent.Size = new System.Drawing.Size(1603, 36);
      this.amountNonchargeableAccordionContent.TabIndex = 12;
      // 
      // amountNonchargeableFixedDailyLabel
      // 
      this.amountNonchargeableFixedDailyLabel.Location = new System.Drawing.Point(30, 8);
      this.amountNonchargeableFixedDailyLabel.Margin = new System.Windows.Forms.Padding(4);
      this.amountNonchargeableFixedDailyLabel.Name = "amountNonchargeableFixedDailyLabel";
      this.amountNonchargeableFixedDailyLabel.Size = new System.Drawing.Size(61, 16);
      this.amountNonchargeableFixedDailyLabel.TabIndex = 6;
      this.amountNonchargeableFixedDailyLabel.Text = "Fixed Daily";
      // 
      // amountNonchargeableFixedDailySpinEdit
      // 
      this.amountNonchargeableFixedDailySpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "DailyNonChargeableTargetAmount", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.amountNonchargeableFixedDailySpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.amountNonchargeableFixedDailySpinEdit.Location = new System.Drawing.Point(152, 4);
      this.amountNonchargeableFixedDailySpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.amountNonchargeableFixedDailySpinEdit.Name = "amountNonchargeableFixedDailySpinEdit";
      this.amountNonchargeableFixedDailySpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.amountNonchargeableFixedDailySpinEdit.Properties.DisplayFormat.FormatString = "c2";
      this.amountNonchargeableFixedDailySpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.amountNonchargeableFixedDailySpinEdit.Properties.EditFormat.FormatString = "c2";
      this.amountNonchargeableFixedDailySpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.amountNonchargeableFixedDailySpinEdit.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
      this.amountNonchargeableFixedDailySpinEdit.Size = new System.Drawing.Size(99, 24);
      this.amountNonchargeableFixedDailySpinEdit.TabIndex = 4;
      this.amountNonchargeableFixedDailySpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // amountChargeableAccordionContent
      // 
      this.amountChargeableAccordionContent.Controls.Add(this.amountChargeableFixedDailyLabel);
      this.amountChargeableAccordionContent.Controls.Add(this.amountChargeableFixedDailySpinEdit);
      this.amountChargeableAccordionContent.Margin = new System.Windows.Forms.Padding(4);
      this.amountChargeableAccordionContent.Name = "amountChargeableAccordionContent";
      this.amountChargeableAccordionContent.Size = new System.Drawing.Size(1603, 34);
      this.amountChargeableAccordionContent.TabIndex = 10;
      // 
      // amountChargeableFixedDailyLabel
      // 
      this.amountChargeableFixedDailyLabel.Location = new System.Drawing.Point(30, 8);
      this.amountChargeableFixedDailyLabel.Margin = new System.Windows.Forms.Padding(4);
      this.amountChargeableFixedDailyLabel.Name = "amountChargeableFixedDailyLabel";
      this.amountChargeableFixedDailyLabel.Size = new System.Drawing.Size(61, 16);
      this.amountChargeableFixedDailyLabel.TabIndex = 5;
      this.amountChargeableFixedDailyLabel.Text = "Fixed Daily";
      // 
      // amountChargeableFixedDailySpinEdit
      // 
      this.amountChargeableFixedDailySpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "DailyTargetAmount", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.amountChargeableFixedDailySpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.amountChargeableFixedDailySpinEdit.Location = new System.Drawing.Point(152, 4);
      this.amountChargeableFixedDailySpinEdit.Margin = new System.Windows.Forms.Padding(4);
      this.amountChargeableFixedDailySpinEdit.Name = "amountChargeableFixedDailySpinEdit";
      this.amountChargeableFixedDailySpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.amountChargeableFixedDailySpinEdit.Properties.DisplayFormat.FormatString = "c2";
      this.amountChargeableFixedDailySpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.amountChargeableFixedDailySpinEdit.Properties.EditFormat.FormatString = "c2";
      this.amountChargeableFixedDailySpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.amountChargeableFixedDailySpinEdit.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
      this.amountChargeableFixedDailySpinEdit.Size = new System.Drawing.Size(106, 24);
      this.amountChargeableFixedDailySpinEdit.TabIndex = 4;
      this.amountChargeableFixedDailySpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // timedChargeableAccordionControlElement
      // 
      this.timedChargeableAccordionControlElement.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accordionControlElement2});
      this.timedChargeableAccordionControlElement.Expanded = true;
      this.timedChargeableAccordionControlElement.HeaderControl = this.timedChargeableCheckEdit;
      this.timedChargeableAccordionControlElement.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Left),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Left),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Right)});
      this.timedChargeableAccordionControlElement.Name = "timedChargeableAccordionControlElement";
      this.timedChargeableAccordionControlElement.Click += new System.EventHandler(this.timedChargeableAccordionControlElement_Click);
      // 
      // accordionControlElement2
      // 
      this.accordionControlElement2.ContentContainer = this.timedChargeableAccordionContent;
      this.accordionControlElement2.Expanded = true;
      this.accordionControlElement2.HeaderVisible = false;
      this.accordionControlElement2.Name = "accordionControlElement2";
      this.accordionControlElement2.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      this.accordionControlElement2.Text = "Element2";
      // 
      // amountChargeableAccordionControlElement
      // 
      this.amountChargeableAccordionControlElement.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accordionControlElement6});
      this.amountChargeableAccordionControlElement.Expanded = true;
      this.amountChargeableAccordionControlElement.HeaderControl = this.amountChargeableCheckEdit;
      this.amountChargeableAccordionControlElement.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Left),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Right)});
      this.amountChargeableAccordionControlElement.Name = "amountChargeableAccordionControlElement";
      this.amountChargeableAccordionControlElement.Click += new System.EventHandler(this.amountChargeableAccordionControlElement_Click);
      // 
      // accordionControlElement6
      // 
      this.accordionControlElement6.ContentContainer = this.amountChargeableAccordionContent;
      this.accordionControlElement6.Expanded = true;
      this.accordionControlElement6.HeaderVisible = false;
      this.accordionControlElement6.Name = "accordionControlElement6";
      this.accordionControlElement6.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      // 
      // timedNonchargeableAccordionControlElement
      // 
      this.timedNonchargeableAccordionControlElement.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accordionControlElement7});
      this.timedNonchargeableAccordionControlElement.Expanded = true;
      this.timedNonchargeableAccordionControlElement.HeaderControl = this.timedNonchargeableCheckEdit;
      this.timedNonchargeableAccordionControlElement.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Left),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Right)});
      this.timedNonchargeableAccordionControlElement.Name = "timedNonchargeableAccordionControlElement";
      this.timedNonchargeableAccordionControlElement.Click += new System.EventHandler(this.timedNonchargeableAccordionControlElement_Click);
      // 
      // accordionControlElement7
      // 
      this.accordionControlElement7.ContentContainer = this.timedNonchargeableAccordionContent;
      this.accordionControlElement7.Expanded = true;
      this.accordionControlElement7.HeaderVisible = false;
      this.accordionControlElement7.Name = "accordionControlElement7";
      this.accordionControlElement7.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      // 
      // amountNonchargeableAccordionControlElement
      // 
      this.amountNonchargeableAccordionControlElement.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accordionControlElement8});
      this.amountNonchargeableAccordionControlElement.Expanded = true;
      this.amountNonchargeableAccordionControlElement.HeaderControl = this.amountNonchargeableCheckEdit;
      this.amountNonchargeableAccordionControlElement.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Left),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Right)});
      this.amountNonchargeableAccordionControlElement.Name = "amountNonchargeableAccordionControlElement";
      this.amountNonchargeableAccordionControlElement.Click += new System.EventHandler(this.amountNonchargeableAccordionControlElement_Click);
      // 
      // accordionControlElement8
      // 
      this.accordionControlElement8.ContentContainer = this.amountNonchargeableAccordionContent;
      this.accordionControlElement8.Expanded = true;
      this.accordionControlElement8.HeaderVisible = false;
      this.accordionControlElement8.Name = "accordionControlElement8";
      this.accordionControlElement8.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      // 
      // navBarGroupControlContainer1
      // 
      this.navBarGroupControlContainer1.Controls.Add(this.labelControl3);
      this.navBarGroupControlContainer1.Controls.Add(this.budgetTypeLookUpEdit);
      this.navBarGroupControlContainer1.Controls.Add(this.budgetPanelControl);
      this.navBarGroupControlContainer1.Margin = new System.Windows.Forms.Padding(4);
      this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
      this.navBarGroupControlContainer1.Size = new System.Drawing.Size(744, 336);
      this.navBarGroupControlContainer1.TabIndex = 0;
      // 
      // labelControl3
      // 
      this.labelControl3.Location = new System.Drawing.Point(15, 15);
      this.labelControl3.Margin = new System.Windows.Forms.Padding(4);
      this.labelControl3.Name = "labelControl3";
      this.labelControl3.Size = new System.Drawing.Size(76, 16);
      this.labelControl3.TabIndex = 2;
      this.labelControl3.Text = "Budget Type:";
      // 
      // budgetTypeLookUpEdit
      // 
      this.budgetTypeLookUpEdit.Location = new System.Drawing.Point(129, 11);
      this.budgetTypeLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
      this.budgetTypeLookUpEdit.Name = "budgetTypeLookUpEdit";
      this.budgetTypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.budgetTypeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 92, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
      this.budgetTypeLookUpEdit.Properties.DataSource = this.budgetTypeBindingSource;
      this.budgetTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
      this.budgetTypeLookUpEdit.Properties.ValueMember = "InternalValue";
      this.budgetTypeLookUpEdit.Size = new System.Drawing.Size(240, 22);
      this.budgetTypeLookUpEdit.TabIndex = 1;
      this.budgetTypeLookUpEdit.EditValueChanged += new System.EventHandler(this.budgetTypeLookUpEdit_EditValueChanged);
      // 
      // budgetTypeBindingSource
      // 
      this.budgetTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.FeeEarnerBudgetTypeInfo);
      // 
      // budgetPanelControl
      // 
      this.budgetPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.budgetPanelControl.Location = new System.Drawing.Point(15, 44);
      this.budgetPanelControl.Margin = new System.Windows.Forms.Padding(4);
      this.budgetPanelControl.Name = "budgetPanelControl";
      this.budgetPanelControl.Size = new System.Drawing.Size(718, 271);
      this.budgetPanelControl.TabIndex = 0;
      // 
      // navBarGroupControlContainer3
      // 
      this.navBarGroupControlContainer3.Controls.Add(this.labelControl1);
      this.navBarGroupControlContainer3.Controls.Add(this.ledesTitleTextEdit);
      this.navBarGroupControlContainer3.Controls.Add(this.labelControl6);
      this.navBarGroupControlContainer3.Controls.Add(this.labelControl7);
      this.navBarGroupControlContainer3.Controls.Add(this.setLookUpEdit);
      this.navBarGroupControlContainer3.Controls.Add(this.billingRateConfigPanel);
      this.navBarGroupControlContainer3.Margin = new System.Windows.Forms.Padding(4);
      this.navBarGroupControlContainer3.Name = "navBarGroupControlContainer3";
      this.navBarGroupControlContainer3.Padding = new System.Windows.Forms.Padding(5);
      this.navBarGroupControlContainer3.Size = new System.Drawing.Size(1293, 295);
      this.navBarGroupControlContainer3.TabIndex = 2;
      this.navBarGroupControlContainer3.Resize += new System.EventHandler(this.navBarGroupControlContainer3_Resize);
      // 
      // labelControl1
      // 
      this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.labelControl1.Location = new System.Drawing.Point(765, 8);
      this.labelControl1.Margin = new System.Windows.Forms.Padding(2);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Size = new System.Drawing.Size(413, 39);
      this.labelControl1.TabIndex = 10;
      this.labelControl1.Text = resources.GetString("labelControl1.Text");
      // 
      // ledesTitleTextEdit
      // 
      this.ledesTitleTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "LedesJobTitleCode", true));
      this.ledesTitleTextEdit.Location = new System.Drawing.Point(186, 6);
      this.ledesTitleTextEdit.Margin = new System.Windows.Forms.Padding(4);
      this.ledesTitleTextEdit.Name = "ledesTitleTextEdit";
      this.ledesTitleTextEdit.Size = new System.Drawing.Size(262, 22);
      this.ledesTitleTextEdit.TabIndex = 1;
      this.ledesTitleTextEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ledesTitleTextValueChangingHandler);
      // 
      // labelControl6
      // 
      this.labelControl6.Location = new System.Drawing.Point(10, 42);
      this.labelControl6.Margin = new System.Windows.Forms.Padding(4);
      this.labelControl6.Name = "labelControl6";
      this.labelControl6.Size = new System.Drawing.Size(54, 16);
      this.labelControl6.TabIndex = 9;
      this.labelControl6.Text = "Rate Set:";
      // 
      // labelControl7
      // 
      this.labelControl7.Location = new System.Drawing.Point(10, 10);
      this.labelControl7.Margin = new System.Windows.Forms.Padding(4);
      this.labelControl7.Name = "labelControl7";
      this.labelControl7.Size = new System.Drawing.Size(152, 16);
      this.labelControl7.TabIndex = 0;
      this.labelControl7.Text = "LEDES Classification Code:";
      // 
      // setLookUpEdit
      // 
      this.setLookUpEdit.Location = new System.Drawing.Point(186, 39);
      this.setLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
      this.setLookUpEdit.Name = "setLookUpEdit";
      this.setLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.setLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("SetName", "Set Name", 6, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
      this.setLookUpEdit.Properties.DataSource = this.rateSetBindingSource;
      this.setLookUpEdit.Properties.DisplayMember = "SetName";
      this.setLookUpEdit.Properties.NullText = "Default";
      this.setLookUpEdit.Properties.ShowFooter = false;
      this.setLookUpEdit.Properties.ShowHeader = false;
      this.setLookUpEdit.Properties.ValueMember = "RateSetID";
      this.setLookUpEdit.Size = new System.Drawing.Size(262, 22);
      this.setLookUpEdit.TabIndex = 8;
      this.setLookUpEdit.EditValueChanged += new System.EventHandler(this.setLookUpEdit_EditValueChanged);
      this.setLookUpEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.setLookUpEdit_EditValueChanging);
      // 
      // rateSetBindingSource
      // 
      this.rateSetBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIRateSet);
      // 
      // navBarGroupControlContainer4
      // 
      this.navBarGroupControlContainer4.Controls.Add(this.labelControl5);
      this.navBarGroupControlContainer4.Controls.Add(this.labelControl4);
      this.navBarGroupControlContainer4.Controls.Add(this.lookUpEdit1);
      this.navBarGroupControlContainer4.Margin = new System.Windows.Forms.Padding(4);
      this.navBarGroupControlContainer4.Name = "navBarGroupControlContainer4";
      this.navBarGroupControlContainer4.Size = new System.Drawing.Size(1617, 89);
      this.navBarGroupControlContainer4.TabIndex = 3;
      // 
      // labelControl5
      // 
      this.labelControl5.Location = new System.Drawing.Point(129, 49);
      this.labelControl5.Margin = new System.Windows.Forms.Padding(4);
      this.labelControl5.Name = "labelControl5";
      this.labelControl5.Size = new System.Drawing.Size(389, 16);
      this.labelControl5.TabIndex = 1;
      this.labelControl5.Text = "Specify the cost centre to allow related transactions to be classified.";
      // 
      // labelControl4
      // 
      this.labelControl4.Location = new System.Drawing.Point(15, 20);
      this.labelControl4.Margin = new System.Windows.Forms.Padding(4);
      this.labelControl4.Name = "labelControl4";
      this.labelControl4.Size = new System.Drawing.Size(72, 16);
      this.labelControl4.TabIndex = 1;
      this.labelControl4.Text = "Cost Centre:";
      // 
      // lookUpEdit1
      // 
      this.lookUpEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.employeeBindingSource, "CostCentreID", true));
      this.lookUpEdit1.Location = new System.Drawing.Point(129, 16);
      this.lookUpEdit1.Margin = new System.Windows.Forms.Padding(4);
      this.lookUpEdit1.Name = "lookUpEdit1";
      this.lookUpEdit1.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
      this.lookUpEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.lookUpEdit1.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 46, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description", 79, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
      this.lookUpEdit1.Properties.DataSource = this.costCentreBindingSource;
      this.lookUpEdit1.Properties.DisplayMember = "Name";
      this.lookUpEdit1.Properties.NullText = "[Unspecified]";
      this.lookUpEdit1.Properties.ValueMember = "CostCenterID";
      this.lookUpEdit1.Size = new System.Drawing.Size(240, 22);
      this.lookUpEdit1.TabIndex = 0;
      this.lookUpEdit1.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // costCentreBindingSource
      // 
      this.costCentreBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UICostCentre);
      // 
      // navBarGroupControlContainer5
      // 
      this.navBarGroupControlContainer5.Appearance.BackColor = System.Drawing.SystemColors.Control;
      this.navBarGroupControlContainer5.Appearance.Options.UseBackColor = true;
      this.navBarGroupControlContainer5.Controls.Add(this.signatureButtonEdit);
      this.navBarGroupControlContainer5.Controls.Add(this.signaturePictureBox);
      this.navBarGroupControlContainer5.Controls.Add(this.labelControl20);
      this.navBarGroupControlContainer5.Margin = new System.Windows.Forms.Padding(4);
      this.navBarGroupControlContainer5.Name = "navBarGroupControlContainer5";
      this.navBarGroupControlContainer5.Size = new System.Drawing.Size(1617, 251);
      this.navBarGroupControlContainer5.TabIndex = 4;
      // 
      // signatureButtonEdit
      // 
      this.signatureButtonEdit.Location = new System.Drawing.Point(150, 5);
      this.signatureButtonEdit.Margin = new System.Windows.Forms.Padding(4);
      this.signatureButtonEdit.Name = "signatureButtonEdit";
      this.signatureButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Upload a signature to the employee", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete, "", -1, true, false, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "Permanently remove the signature from the employee", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
      this.signatureButtonEdit.Properties.NullText = "Select a signature";
      this.signatureButtonEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      this.signatureButtonEdit.Size = new System.Drawing.Size(298, 22);
      this.signatureButtonEdit.TabIndex = 41;
      this.signatureButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.signatureButtonEdit_ButtonClick);
      this.signatureButtonEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Field_EditValueChanging);
      // 
      // signaturePictureBox
      // 
      this.signaturePictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.signaturePictureBox.Location = new System.Drawing.Point(150, 38);
      this.signaturePictureBox.Margin = new System.Windows.Forms.Padding(4);
      this.signaturePictureBox.Name = "signaturePictureBox";
      this.signaturePictureBox.Size = new System.Drawing.Size(520, 191);
      this.signaturePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.signaturePictureBox.TabIndex = 40;
      this.signaturePictureBox.TabStop = false;
      // 
      // labelControl20
      // 
      this.labelControl20.Location = new System.Drawing.Point(15, 9);
      this.labelControl20.Margin = new System.Windows.Forms.Padding(4);
      this.labelControl20.Name = "labelControl20";
      this.labelControl20.Size = new System.Drawing.Size(60, 16);
      this.labelControl20.TabIndex = 39;
      this.labelControl20.Text = "Signature:";
      // 
      // navBarGroupControlContainer6
      // 
      this.navBarGroupControlContainer6.Appearance.BackColor = System.Drawing.SystemColors.Control;
      this.navBarGroupControlContainer6.Appearance.Options.UseBackColor = true;
      this.navBarGroupControlContainer6.Controls.Add(this.billingGradeConfigPanel);
      this.navBarGroupControlContainer6.Margin = new System.Windows.Forms.Padding(4);
      this.navBarGroupControlContainer6.Name = "navBarGroupControlContainer6";
      this.navBarGroupControlContainer6.Size = new System.Drawing.Size(1617, 341);
      this.navBarGroupControlContainer6.TabIndex = 5;
      // 
      // billingGradeConfigPanel
      // 
      this.billingGradeConfigPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.billingGradeConfigPanel.Location = new System.Drawing.Point(0, 0);
      this.billingGradeConfigPanel.Margin = new System.Windows.Forms.Padding(4);
      this.billingGradeConfigPanel.Name = "billingGradeConfigPanel";
      this.billingGradeConfigPanel.Size = new System.Drawing.Size(1617, 341);
      this.billingGradeConfigPanel.TabIndex = 0;
      // 
      // billingRatesNavBarGroup
      // 
      this.billingRatesNavBarGroup.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.billingRatesNavBarGroup.Appearance.Options.UseFont = true;
      this.billingRatesNavBarGroup.Caption = "Billing Rates";
      this.billingRatesNavBarGroup.ControlContainer = this.navBarGroupControlContainer3;
      this.billingRatesNavBarGroup.Expanded = true;
      this.billingRatesNavBarGroup.GroupClientHeight = 369;
      this.billingRatesNavBarGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
      this.billingRatesNavBarGroup.ImageOptions.SmallImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.clock1;
      this.billingRatesNavBarGroup.Name = "billingRatesNavBarGroup";
      // 
      // budgetNavBarGroup
      // 
      this.budgetNavBarGroup.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.budgetNavBarGroup.Appearance.Options.UseFont = true;
      this.budgetNavBarGroup.Caption = "Budget";
      this.budgetNavBarGroup.ControlContainer = this.navBarGroupControlContainer1;
      this.budgetNavBarGroup.GroupClientHeight = 336;
      this.budgetNavBarGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
      this.budgetNavBarGroup.ImageOptions.SmallImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.book_blue;
      this.budgetNavBarGroup.Name = "budgetNavBarGroup";
      // 
      // costCentreNavBarGroup
      // 
      this.costCentreNavBarGroup.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.costCentreNavBarGroup.Appearance.Options.UseFont = true;
      this.costCentreNavBarGroup.Caption = "Cost Centre";
      this.costCentreNavBarGroup.ControlContainer = this.navBarGroupControlContainer4;
      this.costCentreNavBarGroup.GroupClientHeight = 89;
      this.costCentreNavBarGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
      this.costCentreNavBarGroup.ImageOptions.SmallImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.clipboard;
      this.costCentreNavBarGroup.Name = "costCentreNavBarGroup";
      // 
      // signatureNavBarGroup
      // 
      this.signatureNavBarGroup.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.signatureNavBarGroup.Appearance.Options.UseFont = true;
      this.signatureNavBarGroup.Caption = "Signature";
      this.signatureNavBarGroup.ControlContainer = this.navBarGroupControlContainer5;
      this.signatureNavBarGroup.GroupClientHeight = 251;
      this.signatureNavBarGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
      this.signatureNavBarGroup.ImageOptions.SmallImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.document_ok;
      this.signatureNavBarGroup.Name = "signatureNavBarGroup";
      // 
      // ledesNavBarGroup
      // 
      this.ledesNavBarGroup.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ledesNavBarGroup.Appearance.Options.UseFont = true;
      this.ledesNavBarGroup.Caption = "Billing Grade";
      this.ledesNavBarGroup.ControlContainer = this.navBarGroupControlContainer6;
      this.ledesNavBarGroup.Expanded = false;
      this.ledesNavBarGroup.GroupClientHeight = 341;
      this.ledesNavBarGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
      this.ledesNavBarGroup.ImageOptions.SmallImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.application_form_edit;
      this.ledesNavBarGroup.Name = "ledesNavBarGroup";
      // 
      // EmployeeBillingView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.Controls.Add(this.panelControl1);
      this.Margin = new System.Windows.Forms.Padding(5);
      this.MinimumSize = new System.Drawing.Size(756, 368);
      this.Name = "EmployeeBillingView";
      this.Padding = new System.Windows.Forms.Padding(6);
      this.Size = new System.Drawing.Size(1629, 1251);
      ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.billingRateConfigPanel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.jobTitlesBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rateDefinitionBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.amountNonchargeableCheckEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.amountChargeableCheckEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableCheckEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableFixedDailySpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableCheckEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.reallocateFeesCheckEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableFixedDailySpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
      this.panelControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.navBarControl)).EndInit();
      this.navBarControl.ResumeLayout(false);
      this.feeTargetsNavBarGroupControlContainer.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.feeTargetsAccordionControl)).EndInit();
      this.feeTargetsAccordionControl.ResumeLayout(false);
      this.reallocateFeesNavBarGroupControlContainer.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.reallocateFeesAccordionControl)).EndInit();
      this.reallocateFeesAccordionControl.ResumeLayout(false);
      this.timedChargeableAccordionContent.ResumeLayout(false);
      this.timedChargeableAccordionContent.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableWeeklySpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableVarDailyPanel)).EndInit();
      this.timedChargeableVarDailyPanel.ResumeLayout(false);
      this.timedChargeableVarDailyPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableSunSpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableSatSpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableFriSpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableThursSpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableWedSpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableTuesSpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableMonSpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableVarDailyTotalTextEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedChargeableRadioGroup.Properties)).EndInit();
      this.timedNonchargeableAccordionContent.ResumeLayout(false);
      this.timedNonchargeableAccordionContent.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableWeeklySpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableVarDailyPanel)).EndInit();
      this.timedNonchargeableVarDailyPanel.ResumeLayout(false);
      this.timedNonchargeableVarDailyPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableVarDailyTotalTextEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableSunSpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableSatSpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableFriSpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableThursSpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableWedSpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableTuesSpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableMonSpinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.timedNonchargeableRadioGroup.Properties)).EndInit();
      this.amountNonchargeableAccordionContent.ResumeLayout(false);
      this.amountNonchargeableAccordionContent.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.amountNonchargeableFixedDailySpinEdit.Properties)).EndInit();
      this.amountChargeableAccordionContent.ResumeLayout(false);
      this.amountChargeableAccordionContent.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.amountChargeableFixedDailySpinEdit.Properties)).EndInit();
      this.navBarGroupControlContainer1.ResumeLayout(false);
      this.navBarGroupControlContainer1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.budgetTypeLookUpEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.budgetTypeBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.budgetPanelControl)).EndInit();
      this.navBarGroupControlContainer3.ResumeLayout(false);
      this.navBarGroupControlContainer3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ledesTitleTextEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.setLookUpEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rateSetBindingSource)).EndInit();
      this.navBarGroupControlContainer4.ResumeLayout(false);
      this.navBarGroupControlContainer4.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).EndInit();
      this.navBarGroupControlContainer5.ResumeLayout(false);
      this.navBarGroupControlContainer5.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.signatureButtonEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.signaturePictureBox)).EndInit();
      this.navBarGroupControlContainer6.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.billingGradeConfigPanel)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

  	}
  }
}
