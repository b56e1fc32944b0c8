/*
 * Loads the accounting settings, office surcharge settings and the number sequence named
 * "InvoiceNumber", then saves them back when the view commits. LoadData fills the three fields and
 * passes them to View.UpdateData, using empty config objects when the service returns null. Commit
 * saves the two config objects that LoadData stored, so LoadData must run first. Commit then
 * re-reads the invoice sequence and writes the new format and next number. It warns before a
 * number is lowered, and shows an error and refreshes the view if the save reports stale data.
 */
using System;
using System.ServiceModel;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.Exceptions;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class BillingConfigViewPresenter : BaseAccountingPresenter<IBillingConfigView>
    {
        /// <summary>
        /// Filled by LoadData and kept until Commit, which saves these objects as they are.
        /// </summary>
        private AccountingConfig accountingConfig;
        private OfficeSurchargeConfig officeSurchargeConfig;
        /// <summary>
        /// Re-read in Commit, so the copy loaded here is only used for display.
        /// </summary>
        private NumberSequence invoiceNumberSequence;

        /// <summary>
        /// Called after the view is set in the presenter.
        /// </summary>
        protected override void OnViewSet()
        {
            base.OnViewSet();
        }

        /// <summary>
        /// This method gets called when the view is opened... this is the point we can start
        /// retrieving data and populating the view.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        /// <summary>
        /// This is called when the view is being Closed.
        /// </summary>
        public override void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// Retrieves the accounting, office surcharge and invoice number settings and
        /// populates the view with them.
        /// </summary>
        public void LoadData()
        {
            // A null result becomes a new AccountingConfig, so the view and Commit never receive
            // null from this step.
            accountingConfig = AccountingService.GetAccountingConfig();
            if (accountingConfig == null)
            {
                accountingConfig = new AccountingConfig();
            }

            officeSurchargeConfig = AccountingService.GetOfficeSurchargeConfig();
            if (officeSurchargeConfig == null)
            {
                officeSurchargeConfig = new OfficeSurchargeConfig();
            }

            invoiceNumberSequence = BusinessCoreService.GetNumberSequenceByName("InvoiceNumber");

            View.UpdateData(accountingConfig, invoiceNumberSequence, officeSurchargeConfig);
        }

        /// <summary>
        /// Commit all config changes for the view
        /// </summary>
        public bool Commit(string invoiceNumberFormat, long nextInvoiceNumber)
        {
            bool result = true;
            // Both configs are saved before the invoice number is checked, so they stay saved even
            // when Commit later returns false.
            AccountingClientServices.SaveAccountingConfig(accountingConfig);
            AccountingClientServices.SaveOfficeSurchargeConfig(officeSurchargeConfig);

            // The sequence is fetched again so the comparison uses the value stored now, not the
            // one shown when the view loaded.
            invoiceNumberSequence = BusinessCoreService.GetNumberSequenceByName("InvoiceNumber");
            // With no stored sequence, the number step is skipped and Commit returns true.
            if (invoiceNumberSequence != null)
            {
                try
                {
                    // The check runs only if the format is unchanged. For example, stored Value
                    // 120 with nextInvoiceNumber 100 and the same format shows the warning. A new
                    // format skips it.
                    if (invoiceNumberSequence.Value > nextInvoiceNumber &&
                        invoiceNumberFormat == invoiceNumberSequence.Format)
                    {
                        // The default button is Button2 (No), so pressing Enter cancels.
                        if (MessageBoxService.Show("The invoice number specified is lower than the last used number which is " + invoiceNumberSequence.Value + ". " +
                            "This may lead to duplicate invoice numbers in the system." + Environment.NewLine + "Would you still like to proceed?",
                            "Invoice Number Validation", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            return false;
                        }
                    }

                    invoiceNumberSequence.Format = invoiceNumberFormat;
                    invoiceNumberSequence.Value = nextInvoiceNumber;
                    BusinessCoreService.SaveNumberSequence(invoiceNumberSequence);
                }
                catch (FaultException<StaleDataFault>)
                {
                    // If SaveNumberSequence threw, Value already holds nextInvoiceNumber. That
                    // value appears in the message, and the view is refreshed with the overwritten
                    // sequence.
                    ShowStatusMessage("The next invoice number specified has already been used, please specify a number higher than " + invoiceNumberSequence.Value + ".", StatusMessageType.Error);
                    View.UpdateData(accountingConfig, invoiceNumberSequence, officeSurchargeConfig);
                    result = false;
                }
            }

            return result;
        }
    }
}
