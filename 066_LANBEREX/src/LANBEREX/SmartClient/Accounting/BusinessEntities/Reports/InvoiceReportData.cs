/*
 * Holds what an invoice report binds to: the formatted invoice, its ledger data and the accounting
 * division settings. The invoice totals are read through from Invoice.
 */
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using LANBEREX.Accounting.Interface.Configuration;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities.Reports
{
    public class InvoiceReportData
    {
        public FormattedInvoice Invoice { get; set; }
        public FormattedLedgerReportData LedgerData { get; set; }
        public AccountingDivisionConfig DivisionConfig { get; set; }

        public decimal InvoiceTotalAmount
        {
            get
            {
                // Invoice must be assigned before any Invoice* property is read, or a
                // NullReferenceException is thrown.
                return Invoice.TotalAmount;
            }
        }

        public decimal? InvoiceTotalAmountExTax
        {
            get
            {
                return Invoice.TotalAmountExTax;
            }
        }

        public decimal? InvoiceTotalTax
        {
            get
            {
                return Invoice.TotalTax;
            }
        }

        /// <summary>
        /// Set by the caller and independent of Invoice and LedgerData; it defaults to 0.
        /// </summary>
        public decimal TrustBalance { get; set; }

        public decimal? InvoiceDisbursementsPaid
        {
            get
            {
                return Invoice.DisbursementsPaid;
            }
        }

        
    }
}
