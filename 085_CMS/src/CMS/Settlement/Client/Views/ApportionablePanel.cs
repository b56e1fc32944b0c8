/*
 * A WinForms panel for editing an adjustable settlement item's payment status, pay period, dates
 * and amounts, each bound through one binding source. The parent edit view is passed in and kept.
 * When the payment status is validated, the panel sets the view's payer, toggles its pays and
 * allows editors and recalculates the view's target.
 */
#pragma warning disable 1591

using CMS.Settlement.Client.Render;
using Constants = CMS.Settlement.Shared.Constants;

namespace CMS.Settlement.Client.Views
{
    public class ApportionablePanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Re-entrancy guard: while an update is running, any nested call to
        /// SetPurchaserSellerVisibility returns at once.
        /// </summary>
        private bool payableDrawing;
        private SettlementItemEditView view;

        /// <summary>
        /// The combo lists are filled after InitializeComponent because the editors are created
        /// there.
        /// </summary>
        public ApportionablePanel(SettlementItemEditView view)
        {
            this.view = view;
            InitializeComponent();
            paymentStatusBoxEdit.Properties.Items.AddRange(Constants.PaymentStatusTypes.StatusArray);
            payPeriodBoxEdit.Properties.Items.AddRange(Constants.PeriodTypes.PeriodTypesArray);
        }

        private void paymentStatusBoxEdit_Validated(object sender, System.EventArgs e)
        {
            SetPurchaserSellerVisibility();
        }

        /// <summary>
        /// "Owing" makes the vendor the payer, while "Paid" and "Adjusted as Paid" make the
        /// purchaser the payer. Any other value, including a null or non-string EditValue, leaves
        /// the payer and visibility unchanged but still recalculates.
        /// </summary>
        internal void SetPurchaserSellerVisibility()
        {
            if (payableDrawing)
            {
                return;
            }
            payableDrawing = true;
            string status = paymentStatusBoxEdit.EditValue as string;
            if (status == Constants.PaymentStatusTypes.Owing)
            {
                // The model and the view's combo are set to the same value so that they agree.
                view.Target.PayableBy = Constants.PayableByType.Vendor;
                view.payableByComboEdit.EditValue = Constants.PayableByType.Vendor;
                view.purchaserAllowsEdit.Visible = view.purchaserPaysEdit.Visible = false;
                view.vendorPaysEdit.Visible = view.paysLabel.Visible = true;
                view.vendorAllowsEdit.Visible = view.allowsLabel.Visible = true;
            }
            else if (status == Constants.PaymentStatusTypes.Paid || status == Constants.PaymentStatusTypes.AdjustedAsPaid)
            {
                view.Target.PayableBy = Constants.PayableByType.Purchaser;
                view.payableByComboEdit.EditValue = Constants.PayableByType.Purchaser;
                view.purchaserPaysEdit.Visible = view.paysLabel.Visible = true;
                view.purchaserAllowsEdit.Visible = view.allowsLabel.Visible = true;
                view.vendorAllowsEdit.Visible = view.vendorPaysEdit.Visible = false;
            }
            // Runs on every non-nested call, whichever branch was taken.
            view.Target.Calculate();
            payableDrawing = false;
        }

        private void interestCalcButton_Click(object sender, System.EventArgs e)
        {
            // Opens without blocking and works on the same target object as the view, not a copy.
            new InterestCalculatorForm(view.Target) { StartPosition = System.Windows.Forms.FormStartPosition.CenterParent }.Show();
        }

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
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() 
        {
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Label periodStartLabel;
			System.Windows.Forms.Label amountLabel;
			System.Windows.Forms.Label arearsInterestLabel;
			System.Windows.Forms.Label amountOutstandingLabel;
			System.Windows.Forms.Label owingorPaidLabel;
			System.Windows.Forms.Label payPeriodLabel;
			System.Windows.Forms.Label periodEndLabel;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApportionablePanel));
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
			this.adjustableGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.interestCalcButton = new DevExpress.XtraEditors.SimpleButton();
			this.paymentStatusBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.adjustmentItemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.payPeriodBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			periodStartLabel = new System.Windows.Forms.Label();
			this.payPeriodStartDateEdit = new DevExpress.XtraEditors.DateEdit();
			amountLabel = new System.Windows.Forms.Label();
			this.adjustableAmountSpinEdit = new DevExpress.XtraEditors.SpinEdit();
			arearsInterestLabel = new System.Windows.Forms.Label();
			this.arearsInterestSpinEdit = new DevExpress.XtraEditors.SpinEdit();
			amountOutstandingLabel = new System.Windows.Forms.Label();
			this.outstandingSpinEdit = new DevExpress.XtraEditors.SpinEdit();
			owingorPaidLabel = new System.Windows.Forms.Label();
			payPeriodLabel = new System.Windows.Forms.Label();
			periodEndLabel = new System.Windows.Forms.Label();
			this.payPeriodEndDateEdit = new DevExpress.XtraEditors.DateEdit();
			((System.ComponentModel.ISupportInitialize)(this.adjustableGroupControl)).BeginInit();
			this.adjustableGroupControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.paymentStatusBoxEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.adjustmentItemsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.payPeriodBoxEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.payPeriodStartDateEdit.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.payPeriodStartDateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.adjustableAmountSpinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.arearsInterestSpinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.outstandingSpinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.payPeriodEndDateEdit.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.payPeriodEndDateEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// periodStartLabel
			// 
			periodStartLabel.AutoSize = true;
			periodStartLabel.Location = new System.Drawing.Point(12, 84);
			periodStartLabel.Name = "periodStartLabel";
			periodStartLabel.Size = new System.Drawing.Size(68, 13);
			periodStartLabel.TabIndex = 0;
			periodStartLabel.Text = "Period Start:";
			// 
			// amountLabel
			// 
			amountLabel.AutoSize = true;
			amountLabel.Location = new System.Drawing.Point(12, 232);
			amountLabel.Name = "amountLabel";
			amountLabel.Size = new System.Drawing.Size(48, 13);
			amountLabel.TabIndex = 0;
			amountLabel.Text = "Amount:";
			// 
			// arearsInterestLabel
			// 
			arearsInterestLabel.AutoSize = true;
			arearsInterestLabel.Location = new System.Drawing.Point(12, 257);
			arearsInterestLabel.Name = "arearsInterestLabel";
			arearsInterestLabel.Size = new System.Drawing.Size(86, 13);
			arearsInterestLabel.TabIndex = 0;
			arearsInterestLabel.Text = "Arears/Interest:";
			// 
			// amountOutstandingLabel
			// 
			amountOutstandingLabel.AutoSize = true;
			amountOutstandingLabel.Location = new System.Drawing.Point(12, 284);
			amountOutstandingLabel.Name = "amountOutstandingLabel";
			amountOutstandingLabel.Size = new System.Drawing.Size(110, 13);
			amountOutstandingLabel.TabIndex = 0;
			amountOutstandingLabel.Text = "Amount Outstanding:";
			// 
			// owingorPaidLabel
			// 
			owingorPaidLabel.AutoSize = true;
			owingorPaidLabel.Location = new System.Drawing.Point(12, 32);
			owingorPaidLabel.Name = "owingorPaidLabel";
			owingorPaidLabel.Size = new System.Drawing.Size(87, 13);
			owingorPaidLabel.TabIndex = 0;
			owingorPaidLabel.Text = "Payment Status:";
			// 
			// payPeriodLabel
			// 
			payPeriodLabel.AutoSize = true;
			payPeriodLabel.Location = new System.Drawing.Point(12, 58);
			payPeriodLabel.Name = "payPeriodLabel";
			payPeriodLabel.Size = new System.Drawing.Size(62, 13);
			payPeriodLabel.TabIndex = 0;
			payPeriodLabel.Text = "Pay Period:";
			// 
			// periodEndLabel
			// 
			periodEndLabel.AutoSize = true;
			periodEndLabel.Location = new System.Drawing.Point(12, 110);
			periodEndLabel.Name = "periodEndLabel";
			periodEndLabel.Size = new System.Drawing.Size(62, 13);
			periodEndLabel.TabIndex = 0;
			periodEndLabel.Text = "Period End:";
			// 
			// adjustableGroupControl
			// 
			this.adjustableGroupControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.adjustableGroupControl.Controls.Add(this.interestCalcButton);
			this.adjustableGroupControl.Controls.Add(this.paymentStatusBoxEdit);
			this.adjustableGroupControl.Controls.Add(this.payPeriodBoxEdit);
			this.adjustableGroupControl.Controls.Add(periodStartLabel);
			this.adjustableGroupControl.Controls.Add(this.payPeriodStartDateEdit);
			this.adjustableGroupControl.Controls.Add(amountLabel);
			this.adjustableGroupControl.Controls.Add(this.adjustableAmountSpinEdit);
			this.adjustableGroupControl.Controls.Add(arearsInterestLabel);
			this.adjustableGroupControl.Controls.Add(this.arearsInterestSpinEdit);
			this.adjustableGroupControl.Controls.Add(amountOutstandingLabel);
			this.adjustableGroupControl.Controls.Add(this.outstandingSpinEdit);
			this.adjustableGroupControl.Controls.Add(owingorPaidLabel);
			this.adjustableGroupControl.Controls.Add(payPeriodLabel);
			this.adjustableGroupControl.Controls.Add(periodEndLabel);
			this.adjustableGroupControl.Controls.Add(this.payPeriodEndDateEdit);
			this.adjustableGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.adjustableGroupControl.Location = new System.Drawing.Point(0, 0);
			this.adjustableGroupControl.MinimumSize = new System.Drawing.Size(0, 95);
			this.adjustableGroupControl.Name = "adjustableGroupControl";
			this.adjustableGroupControl.Size = new System.Drawing.Size(535, 309);
			this.adjustableGroupControl.TabIndex = 42;
			this.adjustableGroupControl.Text = "Adjustable Item";
			// 
			// interestCalcButton
			// 
			this.interestCalcButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.interestCalcButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("interestCalcButton.ImageOptions.Image")));
			this.interestCalcButton.Location = new System.Drawing.Point(505, 254);
			this.interestCalcButton.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
			this.interestCalcButton.Name = "interestCalcButton";
			this.interestCalcButton.Size = new System.Drawing.Size(25, 20);
			this.interestCalcButton.TabIndex = 7;
			this.interestCalcButton.ToolTip = "Compound Interest Calculator";
			this.interestCalcButton.Click += new System.EventHandler(this.interestCalcButton_Click);
			// 
			// paymentStatusBoxEdit
			// 
			this.paymentStatusBoxEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.paymentStatusBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "OwingorPaid", true));
			this.paymentStatusBoxEdit.EditValue = "Adjusted as Paid";
			this.paymentStatusBoxEdit.Location = new System.Drawing.Point(128, 29);
			this.paymentStatusBoxEdit.Name = "paymentStatusBoxEdit";
			this.paymentStatusBoxEdit.Properties.Appearance.Options.UseTextOptions = true;
			this.paymentStatusBoxEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.paymentStatusBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.paymentStatusBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.paymentStatusBoxEdit.Size = new System.Drawing.Size(369, 20);
			superToolTip1.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
			toolTipTitleItem1.Text = "Payment Status";
			toolTipItem1.LeftIndent = 6;
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			this.paymentStatusBoxEdit.SuperTip = superToolTip1;
			this.paymentStatusBoxEdit.TabIndex = 1;
			this.paymentStatusBoxEdit.Validated += new System.EventHandler(this.paymentStatusBoxEdit_Validated);
			// 
			// adjustmentItemsBindingSource
			// 
			this.adjustmentItemsBindingSource.DataSource = typeof(CMS.Settlement.Client.DataTypes.ConveyancingAdjustmentItem);
			// 
			// payPeriodBoxEdit
			// 
			this.payPeriodBoxEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.payPeriodBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "PayPeriod", true));
			this.payPeriodBoxEdit.EditValue = "Monthly";
			this.payPeriodBoxEdit.Location = new System.Drawing.Point(128, 55);
			this.payPeriodBoxEdit.Name = "payPeriodBoxEdit";
			this.payPeriodBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.payPeriodBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.payPeriodBoxEdit.Size = new System.Drawing.Size(369, 20);
			toolTipTitleItem2.Text = "Pay Period";
			toolTipItem2.LeftIndent = 6;
			toolTipItem2.Text = "The length of the period covered by the bill. This is a convenience option that au" +
    "tomatically calculates the end of the pay period when you specify the start.";
			superToolTip2.Items.Add(toolTipTitleItem2);
			superToolTip2.Items.Add(toolTipItem2);
			this.payPeriodBoxEdit.SuperTip = superToolTip2;
			this.payPeriodBoxEdit.TabIndex = 2;
			// 
			// payPeriodStartDateEdit
			// 
			this.payPeriodStartDateEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.payPeriodStartDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "PayPeriodStart", true));
			this.payPeriodStartDateEdit.EditValue = null;
			this.payPeriodStartDateEdit.Location = new System.Drawing.Point(128, 81);
			this.payPeriodStartDateEdit.Name = "payPeriodStartDateEdit";
			this.payPeriodStartDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.payPeriodStartDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.payPeriodStartDateEdit.Size = new System.Drawing.Size(369, 20);
			toolTipTitleItem3.Text = "Pay Period";
			toolTipItem3.LeftIndent = 6;
			toolTipItem3.Text = "The billing period as specified on the bill issued by the authority.";
			superToolTip3.Items.Add(toolTipTitleItem3);
			superToolTip3.Items.Add(toolTipItem3);
			this.payPeriodStartDateEdit.SuperTip = superToolTip3;
			this.payPeriodStartDateEdit.TabIndex = 3;
			// 
			// adjustableAmountSpinEdit
			// 
			this.adjustableAmountSpinEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.adjustableAmountSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "Amount", true));
			this.adjustableAmountSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.adjustableAmountSpinEdit.Location = new System.Drawing.Point(128, 229);
			this.adjustableAmountSpinEdit.Name = "adjustableAmountSpinEdit";
			this.adjustableAmountSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Up, "", -1, true, false, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
			this.adjustableAmountSpinEdit.Properties.DisplayFormat.FormatString = "c2";
			this.adjustableAmountSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.adjustableAmountSpinEdit.Size = new System.Drawing.Size(369, 20);
			toolTipTitleItem4.Text = "Amount";
			toolTipItem4.LeftIndent = 6;
			toolTipItem4.Text = "The total tax-inclusive amount as it appears on the bill issued by the authority." +
    "";
			superToolTip4.Items.Add(toolTipTitleItem4);
			superToolTip4.Items.Add(toolTipItem4);
			this.adjustableAmountSpinEdit.SuperTip = superToolTip4;
			this.adjustableAmountSpinEdit.TabIndex = 5;
			// 
			// arearsInterestSpinEdit
			// 
			this.arearsInterestSpinEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.arearsInterestSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "ArearsInterest", true));
			this.arearsInterestSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.arearsInterestSpinEdit.Location = new System.Drawing.Point(128, 255);
			this.arearsInterestSpinEdit.Name = "arearsInterestSpinEdit";
			this.arearsInterestSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Up, "", -1, true, false, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
			this.arearsInterestSpinEdit.Properties.DisplayFormat.FormatString = "c2";
			this.arearsInterestSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.arearsInterestSpinEdit.Size = new System.Drawing.Size(369, 20);
			toolTipTitleItem5.Text = "Arears/Interest";
			toolTipItem5.LeftIndent = 6;
			toolTipItem5.Text = "Any previously unpaid bill amount, plus interest charged for late payment.";
			superToolTip5.Items.Add(toolTipTitleItem5);
			superToolTip5.Items.Add(toolTipItem5);
			this.arearsInterestSpinEdit.SuperTip = superToolTip5;
			this.arearsInterestSpinEdit.TabIndex = 6;
			// 
			// outstandingSpinEdit
			// 
			this.outstandingSpinEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.outstandingSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "AmountOutstanding", true));
			this.outstandingSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.outstandingSpinEdit.Location = new System.Drawing.Point(128, 281);
			this.outstandingSpinEdit.Name = "outstandingSpinEdit";
			this.outstandingSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Up, "", -1, true, false, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
			this.outstandingSpinEdit.Properties.DisplayFormat.FormatString = "c2";
			this.outstandingSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.outstandingSpinEdit.Size = new System.Drawing.Size(369, 20);
			toolTipTitleItem6.Text = "Amount Outstanding";
			toolTipItem6.LeftIndent = 6;
			toolTipItem6.Text = "The amount owing to the authority, inclusive of tax.";
			superToolTip6.Items.Add(toolTipTitleItem6);
			superToolTip6.Items.Add(toolTipItem6);
			this.outstandingSpinEdit.SuperTip = superToolTip6;
			this.outstandingSpinEdit.TabIndex = 8;
			// 
			// payPeriodEndDateEdit
			// 
			this.payPeriodEndDateEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.payPeriodEndDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.adjustmentItemsBindingSource, "PayPeriodEnd", true));
			this.payPeriodEndDateEdit.EditValue = null;
			this.payPeriodEndDateEdit.Location = new System.Drawing.Point(128, 107);
			this.payPeriodEndDateEdit.Name = "payPeriodEndDateEdit";
			this.payPeriodEndDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.payPeriodEndDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.payPeriodEndDateEdit.Size = new System.Drawing.Size(369, 20);
			this.payPeriodEndDateEdit.TabIndex = 4;
			// 
			// ApportionablePanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.adjustableGroupControl);
			this.Name = "ApportionablePanel";
			this.Size = new System.Drawing.Size(535, 309);
			((System.ComponentModel.ISupportInitialize)(this.adjustableGroupControl)).EndInit();
			this.adjustableGroupControl.ResumeLayout(false);
			this.adjustableGroupControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.paymentStatusBoxEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.adjustmentItemsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.payPeriodBoxEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.payPeriodStartDateEdit.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.payPeriodStartDateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.adjustableAmountSpinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.arearsInterestSpinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.outstandingSpinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.payPeriodEndDateEdit.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.payPeriodEndDateEdit.Properties)).EndInit();
			this.ResumeLayout(false);

        }

		#endregion

		internal DevExpress.XtraEditors.GroupControl adjustableGroupControl;
		internal DevExpress.XtraEditors.SimpleButton interestCalcButton;
		internal DevExpress.XtraEditors.ComboBoxEdit paymentStatusBoxEdit;
		internal DevExpress.XtraEditors.ComboBoxEdit payPeriodBoxEdit;
		internal DevExpress.XtraEditors.DateEdit payPeriodStartDateEdit;
		internal DevExpress.XtraEditors.SpinEdit adjustableAmountSpinEdit;
		internal DevExpress.XtraEditors.SpinEdit arearsInterestSpinEdit;
		internal DevExpress.XtraEditors.SpinEdit outstandingSpinEdit;
		internal DevExpress.XtraEditors.DateEdit payPeriodEndDateEdit;
		/// <summary>
		/// Typed at design time to ConveyancingAdjustmentItem; the bound item is supplied by code
		/// outside this class.
		/// </summary>
		public System.Windows.Forms.BindingSource adjustmentItemsBindingSource;
	}
}
#pragma warning restore 1591
