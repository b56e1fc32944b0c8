/*
 * A settings page for billing options. Check boxes and text boxes edit the accounting config and
 * office surcharge objects through binding sources, while the invoice number format, the last
 * invoice number and the fee allocation choice sit in unbound controls that are copied by hand.
 * OnLoad fills the fee allocation list and then calls the presenter. UpdateData looks values up in
 * that list, so it must run after OnLoad. Commit validates, writes the fee allocation choice into
 * the stored accounting config, and passes the invoice sequence values to the presenter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Accounting;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class BillingConfigView : BaseView, IBillingConfigView, ISettingsItemView, ICommitableView
    {
        private LANBEREX.Accounting.Interface.Configuration.AccountingConfig accountingConfig;
        private LANBEREX.Accounting.Interface.Configuration.OfficeSurchargeConfig officeSurchargeConfig;

        /// <summary>
        /// Wraps each tax code definition for the surcharge tax code lookup; the AddingNew handler
        /// wraps a fresh entity the same way.
        /// </summary>
        DecoratedItemTrackingList<TaxCodeDefinition, UITaxCodeDefinition> definitions;
        private const string AccrualMethod = "Accrual Method";
        private const string CashMethod = "Cash Method";
         /// <summary>
         /// Set in OnLoad and read by UpdateData and Commit, so both depend on OnLoad having run.
         /// </summary>
         private IList<FeeAllocationRecipientInfo> feeAllocationRecipients;
        private BillingConfigViewPresenter _presenter;

        public BillingConfigView()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// The builder creates the presenter and links it back to this view; the designer's Dispose
        /// disposes it.
        /// </summary>
        [CreateNew]
        public BillingConfigViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        protected override void OnLoad(System.EventArgs e)
        {
            feeAllocationRecipients = LANBEREX.Infrastructure.Interface.EnumUtils.ToBindingList<LANBEREX.Accounting.Interface.Constants.FeeAllocationRecipient, LANBEREX.Accounting.Interface.Constants.FeeAllocationRecipientInfo>();
            cbFeeAllocation.Properties.Items.Clear();
            cbFeeAllocation.Properties.Items.AddRange(feeAllocationRecipients.ToArray());
            // Preselects the MatterResponsibleAndActing entry; UpdateData replaces it with the
            // stored value.
            cbFeeAllocation.EditValue = feeAllocationRecipients.FirstOrDefault(ei => (FeeAllocationRecipient)ei.InternalValue == FeeAllocationRecipient.MatterResponsibleAndActing);

            _presenter.OnViewReady();
        }

        public override bool ValidateChildren()
        {
            // Clearing happens before the base validation, so errors set by ValidationProvider in
            // base.ValidateChildren stay on screen together with the invoice number error.
            ErrorProvider.ClearErrors();

            bool success = base.ValidateChildren();

            long longInvoiceNumber;
            // Empty or non-numeric text fails, so "20307" passes but "INV1" or "" sets the error.
            if (!long.TryParse(lastInvoiceNumberTextEdit.Text, out longInvoiceNumber))
            {
                ErrorProvider.SetError(lastInvoiceNumberTextEdit, "Please specify an integral number (i.e. 20307)");
                success = false;
            }

            return success;
        }

        void IBillingConfigView.UpdateData(LANBEREX.Accounting.Interface.Configuration.AccountingConfig accountingConfig, LANBEREX.Infrastructure.Domain.NumberSequence invoiceNumberSequence, LANBEREX.Accounting.Interface.Configuration.OfficeSurchargeConfig officeSurchargeConfig)
        {
            accountingConfigBindingSource.DataSource = this.accountingConfig = accountingConfig;
            officeSurchargeBindingSource.DataSource= this.officeSurchargeConfig = officeSurchargeConfig;
            // With a null sequence, both invoice boxes are cleared.
            invoiceNumberFormatTextEdit.Text = invoiceNumberSequence != null ? invoiceNumberSequence.Format : null;
            lastInvoiceNumberTextEdit.EditValue = invoiceNumberSequence != null ? invoiceNumberSequence.Value : null;
            // The combo is unbound, so the stored recipient is shown here. First throws if no list
            // entry matches it.
            cbFeeAllocation.EditValue= feeAllocationRecipients.First(recipient => recipient.Value == accountingConfig.FeeAllocationRecipient);


            UpdateInvoiceFormat();
        }

        public void LoadSettings()
        {
            _presenter.LoadData();


            // Tax code definitions come from AccountingService after the presenter has loaded its
            // data.
            definitions = new DecoratedItemTrackingList<TaxCodeDefinition, UITaxCodeDefinition>(AccountingService.FindTaxCodeDefinitions().ToList(), entity => new UITaxCodeDefinition(entity));
            definitions.AddingNew += (s, e) =>
            {
                e.NewObject = new UITaxCodeDefinition(new TaxCodeDefinition());
            };
            this.taxDefinitionBindingSource.DataSource = definitions;

        }

        public bool Commit()
        {
            if (!ValidateChildren())
            {
                return false;
            }
            // Copied by hand because the combo has no binding; accountingConfig must already be
            // set by UpdateData.
            accountingConfig.FeeAllocationRecipient = ((FeeAllocationRecipientInfo)cbFeeAllocation.EditValue).Value;
            // The parse cannot fail here because ValidateChildren has just checked the same text.
            return _presenter.Commit(invoiceNumberFormatTextEdit.Text, long.Parse(lastInvoiceNumberTextEdit.Text));
        }

        public void Cancel()
        {

        }

        private void invoiceNumberFormatTextEdit_Validated(object sender, System.EventArgs e)
        {
            UpdateInvoiceFormat();
        }

        private void UpdateInvoiceFormat()
        {
            long longInvoiceNumber;
            if (long.TryParse(lastInvoiceNumberTextEdit.Text, out longInvoiceNumber))
            {
                // Worked example: last number 20307 with format "INV-000000" gives "INV-020308".
                // An empty format falls back to general formatting, giving "20308". If the last
                // number does not parse, the preview keeps its old text.
                nextInvoiceNumberTextEdit.Text = (longInvoiceNumber + 1).ToString(invoiceNumberFormatTextEdit.Text);
            }
        }

        private void baseEdit_Modified(object sender, System.EventArgs e)
        {
            // Clears that box's error as soon as the user edits it; wired to the last number and
            // format boxes.
            DevExpress.XtraEditors.BaseEdit baseEdit = (DevExpress.XtraEditors.BaseEdit)sender;
            ErrorProvider.SetError(baseEdit, null);
        }
    }
}
