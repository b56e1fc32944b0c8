/*
 * A DevExpress WinForms panel edits the occupation-fee fields of a ConveyancingAdjustmentItem
 * through a BindingSource and keeps the parent SettlementItemEditView in step with the payment
 * status. Each change of the status selection calls SetPurchaserSellerVisibility. That method
 * writes PayableBy to the view's Target and payer combo, switches which allowance editor is shown,
 * and then recalculates the Target. The constructor must run InitializeComponent before it fills
 * the combo lists.
 */
using CMS.Settlement.Client.DataTypes;
using CMS.Settlement.Client.Render;
using CMS.Settlement.Shared.Constants;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace CMS.Settlement.Client.Views
{
    /// <summary>
    /// Panel for occupation fees; the payment status chosen here decides whether the purchaser or
    /// the vendor pays, and the shared edit view is updated to match.
    /// </summary>
    public class RentPanel : UserControl
    {
        private bool payableDrawing = false;
        /// <summary>
        /// The parent edit view whose Target, payer combo and allowance editors this panel writes;
        /// it is dereferenced with no null check, so it must be non-null.
        /// </summary>
        private SettlementItemEditView view;
        private IContainer components;
        internal GroupControl rentGroupControl;
        internal Label amountRentLabel;
        internal Label purchaserRentLabel;
        internal SpinEdit amountRentSpin;
        internal Label vendorRentLabel;
        internal SpinEdit vendorRentSpin;
        internal SpinEdit purchaserRentSpin;
        internal SpinEdit rentSpinEdit;
        internal ComboBoxEdit occupationPeriodBoxEdit;
        internal DateEdit rentPeriodStartDateEdit;
        internal DateEdit rentPeriodEndDateEdit;
        /// <summary>
        /// Each editor binds its EditValue to a ConveyancingAdjustmentItem property by name
        /// (OwingorPaid, Amount, RentPayable and others), so those strings must match the property
        /// names.
        /// </summary>
        internal BindingSource adjustmentItemsBindingSource;
        internal ComboBoxEdit owingOrPaidComboBoxEdit;
        internal Label owingOrPaidLabel;

        public RentPanel(SettlementItemEditView view)
        {
            this.view = view;
            InitializeComponent();
            // Items are added after InitializeComponent, so the designer defaults are set before
            // these lists exist.
            this.occupationPeriodBoxEdit.Properties.Items.AddRange(PeriodTypes.PeriodTypesArray);
            this.owingOrPaidComboBoxEdit.Properties.Items.AddRange(PaymentStatusTypes.StatusArray);
        }

        /// <summary>
        /// InitializeComponent attaches this handler to SelectedValueChanged, so it runs on every
        /// change of the selection and not only on validation.
        /// </summary>
        private void owingOrPaidComboBoxEdit_Validated(object sender, EventArgs e)
        {
            SetPurchaserSellerVisibility();
        }

        internal void SetPurchaserSellerVisibility()
        {
            // Setting view.payableByComboEdit can raise change events that call back into this
            // method; the flag stops that re-entry.
            if (payableDrawing)
                return;

            bool isOwing;
            payableDrawing = true;
            // The 'as' cast turns a non-string EditValue into null, which matches none of the
            // status constants.
            var ed = owingOrPaidComboBoxEdit.EditValue as string;
            isOwing = ed == PaymentStatusTypes.Owing;
            // Owing makes the purchaser pay and shows only the vendor allows field; Paid and
            // Adjusted as Paid do the reverse.
            if (isOwing)
            {
                view.Target.PayableBy = PayableByType.Purchaser;
                view.payableByComboEdit.EditValue = PayableByType.Purchaser;
                view.purchaserAllowsEdit.Visible = false;
                view.vendorAllowsEdit.Visible = view.allowsLabel.Visible = true;
            }
            else if (ed == PaymentStatusTypes.Paid
                     || ed == PaymentStatusTypes.AdjustedAsPaid)
            {
                view.Target.PayableBy = PayableByType.Vendor;
                view.payableByComboEdit.EditValue = PayableByType.Vendor;
                view.purchaserAllowsEdit.Visible = view.allowsLabel.Visible = true;
                view.vendorAllowsEdit.Visible = false;
            }

            // Any other status, including null, leaves PayableBy and visibility as they were, but
            // the target is still recalculated.
            view.Target.Calculate();
            // Not reset on an exception, so a throw from Calculate leaves every later call
            // returning at once.
            payableDrawing = false;
        }

        /// <summary>
        /// The components container owns the binding source; the base call then disposes the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Amount and both share spins are read-only, and the two share editors start hidden. The
        /// status default "Adjusted as Paid" is set before the constructor adds the status list.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            Label rentPerPeriod;
            Label payPeriodStartLabel;
            Label rentPeriodLabel;
            Label payPeriodEndLabel;
            SuperToolTip superToolTip1 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem1 = new ToolTipTitleItem();
            ToolTipItem toolTipItem1 = new ToolTipItem();
            SuperToolTip superToolTip2 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem2 = new ToolTipTitleItem();
            ToolTipItem toolTipItem2 = new ToolTipItem();
            SuperToolTip superToolTip3 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem3 = new ToolTipTitleItem();
            ToolTipItem toolTipItem3 = new ToolTipItem();
            this.owingOrPaidLabel = new Label();
            this.rentGroupControl = new GroupControl();
            this.owingOrPaidComboBoxEdit = new ComboBoxEdit();
            this.adjustmentItemsBindingSource = new BindingSource(this.components);
            this.amountRentLabel = new Label();
            this.purchaserRentLabel = new Label();
            this.amountRentSpin = new SpinEdit();
            this.vendorRentLabel = new Label();
            this.vendorRentSpin = new SpinEdit();
            this.purchaserRentSpin = new SpinEdit();
            this.rentSpinEdit = new SpinEdit();
            this.occupationPeriodBoxEdit = new ComboBoxEdit();
            this.rentPeriodStartDateEdit = new DateEdit();
            this.rentPeriodEndDateEdit = new DateEdit();
            rentPerPeriod = new Label();
            payPeriodStartLabel = new Label();
            rentPeriodLabel = new Label();
            payPeriodEndLabel = new Label();
            ((ISupportInitialize)(this.rentGroupControl)).BeginInit();
            this.rentGroupControl.SuspendLayout();
            ((ISupportInitialize)(this.owingOrPaidComboBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.adjustmentItemsBindingSource)).BeginInit();
            ((ISupportInitialize)(this.amountRentSpin.Properties)).BeginInit();
            ((ISupportInitialize)(this.vendorRentSpin.Properties)).BeginInit();
            ((ISupportInitialize)(this.purchaserRentSpin.Properties)).BeginInit();
            ((ISupportInitialize)(this.rentSpinEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.occupationPeriodBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.rentPeriodStartDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.rentPeriodStartDateEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.rentPeriodEndDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.rentPeriodEndDateEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // rentPerPeriod
            // 
            rentPerPeriod.AutoSize = true;
            rentPerPeriod.Location = new Point(16, 112);
            rentPerPeriod.Name = "rentPerPeriod";
            rentPerPeriod.Size = new Size(34, 13);
            rentPerPeriod.TabIndex = 0;
            rentPerPeriod.Text = "Rent:";
            // 
            // payPeriodStartLabel
            // 
            payPeriodStartLabel.AutoSize = true;
            payPeriodStartLabel.Location = new Point(16, 58);
            payPeriodStartLabel.Name = "payPeriodStartLabel";
            payPeriodStartLabel.Size = new Size(92, 13);
            payPeriodStartLabel.TabIndex = 0;
            payPeriodStartLabel.Text = "Occupation From:";
            // 
            // rentPeriodLabel
            // 
            rentPeriodLabel.AutoSize = true;
            rentPeriodLabel.Location = new Point(16, 32);
            rentPeriodLabel.Name = "rentPeriodLabel";
            rentPeriodLabel.Size = new Size(67, 13);
            rentPeriodLabel.TabIndex = 0;
            rentPeriodLabel.Text = "Rent Period:";
            // 
            // payPeriodEndLabel
            // 
            payPeriodEndLabel.AutoSize = true;
            payPeriodEndLabel.Location = new Point(285, 59);
            payPeriodEndLabel.Name = "payPeriodEndLabel";
            payPeriodEndLabel.Size = new Size(17, 13);
            payPeriodEndLabel.TabIndex = 14;
            payPeriodEndLabel.Text = "to";
            // 
            // owingOrPaidLabel
            // 
            this.owingOrPaidLabel.AutoSize = true;
            this.owingOrPaidLabel.Location = new Point(16, 84);
            this.owingOrPaidLabel.Name = "owingOrPaidLabel";
            this.owingOrPaidLabel.Size = new Size(77, 13);
            this.owingOrPaidLabel.TabIndex = 16;
            this.owingOrPaidLabel.Text = "Owing or Paid:";
            // 
            // rentGroupControl
            // 
            this.rentGroupControl.Controls.Add(this.owingOrPaidLabel);
            this.rentGroupControl.Controls.Add(this.owingOrPaidComboBoxEdit);
            this.rentGroupControl.Controls.Add(this.amountRentLabel);
            this.rentGroupControl.Controls.Add(this.purchaserRentLabel);
            this.rentGroupControl.Controls.Add(this.amountRentSpin);
            this.rentGroupControl.Controls.Add(this.vendorRentLabel);
            this.rentGroupControl.Controls.Add(this.vendorRentSpin);
            this.rentGroupControl.Controls.Add(this.purchaserRentSpin);
            this.rentGroupControl.Controls.Add(rentPerPeriod);
            this.rentGroupControl.Controls.Add(this.rentSpinEdit);
            this.rentGroupControl.Controls.Add(this.occupationPeriodBoxEdit);
            this.rentGroupControl.Controls.Add(payPeriodStartLabel);
            this.rentGroupControl.Controls.Add(this.rentPeriodStartDateEdit);
            this.rentGroupControl.Controls.Add(rentPeriodLabel);
            this.rentGroupControl.Controls.Add(payPeriodEndLabel);
            this.rentGroupControl.Controls.Add(this.rentPeriodEndDateEdit);
            this.rentGroupControl.Dock = DockStyle.Fill;
            this.rentGroupControl.Location = new Point(0, 0);
            this.rentGroupControl.Name = "rentGroupControl";
            this.rentGroupControl.Size = new Size(489, 259);
            this.rentGroupControl.TabIndex = 40;
            this.rentGroupControl.Text = "Occupation Fees";
            // 
            // owingOrPaidComboBoxEdit
            // 
            this.owingOrPaidComboBoxEdit.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.owingOrPaidComboBoxEdit.DataBindings.Add(new Binding("EditValue", this.adjustmentItemsBindingSource, "OwingorPaid", true));
            this.owingOrPaidComboBoxEdit.EditValue = "Adjusted as Paid";
            this.owingOrPaidComboBoxEdit.Location = new Point(128, 81);
            this.owingOrPaidComboBoxEdit.Name = "owingOrPaidComboBoxEdit";
            this.owingOrPaidComboBoxEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.owingOrPaidComboBoxEdit.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.owingOrPaidComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.owingOrPaidComboBoxEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.owingOrPaidComboBoxEdit.Size = new Size(337, 20);
            superToolTip1.AllowHtmlText = DefaultBoolean.True;
            toolTipTitleItem1.Text = "Payment Status";
            toolTipItem1.LeftIndent = 6;
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.owingOrPaidComboBoxEdit.SuperTip = superToolTip1;
            this.owingOrPaidComboBoxEdit.TabIndex = 15;
            this.owingOrPaidComboBoxEdit.SelectedValueChanged += new EventHandler(this.owingOrPaidComboBoxEdit_Validated);
            // 
            // adjustmentItemsBindingSource
            // 
            this.adjustmentItemsBindingSource.DataSource = typeof(ConveyancingAdjustmentItem);
            // 
            // amountRentLabel
            // 
            this.amountRentLabel.AutoSize = true;
            this.amountRentLabel.Location = new Point(16, 139);
            this.amountRentLabel.Name = "amountRentLabel";
            this.amountRentLabel.Size = new Size(48, 13);
            this.amountRentLabel.TabIndex = 0;
            this.amountRentLabel.Text = "Amount:";
            // 
            // purchaserRentLabel
            // 
            this.purchaserRentLabel.AutoSize = true;
            this.purchaserRentLabel.Location = new Point(16, 191);
            this.purchaserRentLabel.Name = "purchaserRentLabel";
            this.purchaserRentLabel.Size = new Size(90, 13);
            this.purchaserRentLabel.TabIndex = 0;
            this.purchaserRentLabel.Text = "Purchaser Share:";
            this.purchaserRentLabel.Visible = false;
            // 
            // amountRentSpin
            // 
            this.amountRentSpin.DataBindings.Add(new Binding("EditValue", this.adjustmentItemsBindingSource, "Amount", true));
            this.amountRentSpin.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.amountRentSpin.Location = new Point(128, 136);
            this.amountRentSpin.Name = "amountRentSpin";
            this.amountRentSpin.Properties.AppearanceReadOnly.BackColor = Color.Silver;
            this.amountRentSpin.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.amountRentSpin.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.amountRentSpin.Properties.DisplayFormat.FormatString = "c2";
            this.amountRentSpin.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.amountRentSpin.Properties.EditFormat.FormatString = "c2";
            this.amountRentSpin.Properties.EditFormat.FormatType = FormatType.Numeric;
            this.amountRentSpin.Properties.ReadOnly = true;
            this.amountRentSpin.Properties.UseReadOnlyAppearance = false;
            this.amountRentSpin.Size = new Size(337, 20);
            this.amountRentSpin.TabIndex = 5;
            // 
            // vendorRentLabel
            // 
            this.vendorRentLabel.AutoSize = true;
            this.vendorRentLabel.Location = new Point(16, 165);
            this.vendorRentLabel.Name = "vendorRentLabel";
            this.vendorRentLabel.Size = new Size(76, 13);
            this.vendorRentLabel.TabIndex = 0;
            this.vendorRentLabel.Text = "Vendor Share:";
            this.vendorRentLabel.Visible = false;
            // 
            // vendorRentSpin
            // 
            this.vendorRentSpin.DataBindings.Add(new Binding("EditValue", this.adjustmentItemsBindingSource, "VendorRentAdjustment", true));
            this.vendorRentSpin.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.vendorRentSpin.Location = new Point(128, 162);
            this.vendorRentSpin.Name = "vendorRentSpin";
            this.vendorRentSpin.Properties.AppearanceReadOnly.BackColor = Color.Silver;
            this.vendorRentSpin.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.vendorRentSpin.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.vendorRentSpin.Properties.DisplayFormat.FormatString = "c2";
            this.vendorRentSpin.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.vendorRentSpin.Properties.EditFormat.FormatString = "c2";
            this.vendorRentSpin.Properties.EditFormat.FormatType = FormatType.Numeric;
            this.vendorRentSpin.Properties.ReadOnly = true;
            this.vendorRentSpin.Properties.UseReadOnlyAppearance = false;
            this.vendorRentSpin.Size = new Size(337, 20);
            this.vendorRentSpin.TabIndex = 6;
            this.vendorRentSpin.Visible = false;
            // 
            // purchaserRentSpin
            // 
            this.purchaserRentSpin.DataBindings.Add(new Binding("EditValue", this.adjustmentItemsBindingSource, "PurchaserRentAdjustment", true));
            this.purchaserRentSpin.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.purchaserRentSpin.Location = new Point(128, 188);
            this.purchaserRentSpin.Name = "purchaserRentSpin";
            this.purchaserRentSpin.Properties.AppearanceReadOnly.BackColor = Color.Silver;
            this.purchaserRentSpin.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.purchaserRentSpin.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.purchaserRentSpin.Properties.DisplayFormat.FormatString = "c2";
            this.purchaserRentSpin.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.purchaserRentSpin.Properties.EditFormat.FormatString = "c2";
            this.purchaserRentSpin.Properties.EditFormat.FormatType = FormatType.Numeric;
            this.purchaserRentSpin.Properties.ReadOnly = true;
            this.purchaserRentSpin.Properties.UseReadOnlyAppearance = false;
            this.purchaserRentSpin.Size = new Size(337, 20);
            this.purchaserRentSpin.TabIndex = 7;
            this.purchaserRentSpin.Visible = false;
            // 
            // rentSpinEdit
            // 
            this.rentSpinEdit.DataBindings.Add(new Binding("EditValue", this.adjustmentItemsBindingSource, "RentPayable", true));
            this.rentSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.rentSpinEdit.Location = new Point(128, 109);
            this.rentSpinEdit.Name = "rentSpinEdit";
            this.rentSpinEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.rentSpinEdit.Properties.DisplayFormat.FormatString = "c2";
            this.rentSpinEdit.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.rentSpinEdit.Size = new Size(337, 20);
            this.rentSpinEdit.TabIndex = 4;
            // 
            // occupationPeriodBoxEdit
            // 
            this.occupationPeriodBoxEdit.DataBindings.Add(new Binding("EditValue", this.adjustmentItemsBindingSource, "RentPeriod", true));
            this.occupationPeriodBoxEdit.EditValue = "Monthly";
            this.occupationPeriodBoxEdit.Location = new Point(128, 29);
            this.occupationPeriodBoxEdit.Name = "occupationPeriodBoxEdit";
            this.occupationPeriodBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.occupationPeriodBoxEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.occupationPeriodBoxEdit.Size = new Size(337, 20);
            toolTipTitleItem2.Text = "Pay Period";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "The length of the period covered by the bill. This is a convenience option that automatically calculates the end of the pay period when you specify the start.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.occupationPeriodBoxEdit.SuperTip = superToolTip2;
            this.occupationPeriodBoxEdit.TabIndex = 1;
            // 
            // rentPeriodStartDateEdit
            // 
            this.rentPeriodStartDateEdit.DataBindings.Add(new Binding("EditValue", this.adjustmentItemsBindingSource, "RentPeriodStart", true));
            this.rentPeriodStartDateEdit.EditValue = null;
            this.rentPeriodStartDateEdit.Location = new Point(128, 55);
            this.rentPeriodStartDateEdit.Name = "rentPeriodStartDateEdit";
            this.rentPeriodStartDateEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.rentPeriodStartDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.rentPeriodStartDateEdit.Size = new Size(141, 20);
            toolTipTitleItem3.Text = "Pay Period";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "The billing period as specified on the bill issued by the authority.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.rentPeriodStartDateEdit.SuperTip = superToolTip3;
            this.rentPeriodStartDateEdit.TabIndex = 2;
            // 
            // rentPeriodEndDateEdit
            // 
            this.rentPeriodEndDateEdit.DataBindings.Add(new Binding("EditValue", this.adjustmentItemsBindingSource, "RentPeriodEnd", true));
            this.rentPeriodEndDateEdit.EditValue = null;
            this.rentPeriodEndDateEdit.Location = new Point(324, 54);
            this.rentPeriodEndDateEdit.Name = "rentPeriodEndDateEdit";
            this.rentPeriodEndDateEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.rentPeriodEndDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.rentPeriodEndDateEdit.Size = new Size(141, 20);
            this.rentPeriodEndDateEdit.TabIndex = 3;
            // 
            // RentPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.rentGroupControl);
            this.Name = "RentPanel";
            this.Size = new Size(489, 259);
            ((ISupportInitialize)(this.rentGroupControl)).EndInit();
            this.rentGroupControl.ResumeLayout(false);
            this.rentGroupControl.PerformLayout();
            ((ISupportInitialize)(this.owingOrPaidComboBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.adjustmentItemsBindingSource)).EndInit();
            ((ISupportInitialize)(this.amountRentSpin.Properties)).EndInit();
            ((ISupportInitialize)(this.vendorRentSpin.Properties)).EndInit();
            ((ISupportInitialize)(this.purchaserRentSpin.Properties)).EndInit();
            ((ISupportInitialize)(this.rentSpinEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.occupationPeriodBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.rentPeriodStartDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.rentPeriodStartDateEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.rentPeriodEndDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.rentPeriodEndDateEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
