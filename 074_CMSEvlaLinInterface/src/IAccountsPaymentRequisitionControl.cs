/*
 * Contract for committing a payment requisition built from a PaymentRequestPromptTarget; the
 * outcome comes back as a bool.
 */
using SelbeRa.SmartClient.Accounting.Interface.Data;

namespace CMS.EvlaLin.Interface
{
    public interface IAccountsPaymentRequisitionControl
    {
        /// <summary>
        /// Collect data from the form and craft the reuquest to send to xero
        /// </summary>
        /// <param name="chequeRequisition"></param>
        /// <returns></returns>
        bool Commit(PaymentRequestPromptTarget chequeRequisition);
    }
}
