/*
 * Holds the data handed to the payment signature report: a key constant for invoice bindings and a
 * PaymentSignatureReportData object. The invoice constructor copies amounts, dates and names from
 * the invoice at construction time and substitutes zero for missing balances. Firm, division and
 * the remaining fields are left to callers; the payment signature controller sets FirmInfo and
 * DivisionConfig.
 */
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System;
using i = LANBEREX.SmartClient.Accounting.BusinessEntities;
namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>
    /// This class defines the constants that will be used as keys in the
    /// report parameter bindings.
    /// </summary>
    public class InvoiceDataItem
    {
        public const string Invoice = "Invoice";
    }

    public class PaymentSignatureReportData
    {
        /// <summary>
        /// Leaves Invoice null and every amount zero; the report controller creates one this way
        /// when the context holds none.
        /// </summary>
        public PaymentSignatureReportData() { }
        /// <summary>
        /// The invoice must not be null, since its members are read directly.
        /// </summary>
        public PaymentSignatureReportData(FormattedInvoice invoice)
        {
            Invoice = invoice;
            RetainedAmount = invoice.RetainedAmount;
            // A missing account summary yields 0 for all five summary balances rather than
            // throwing.
            DebtorBalance = invoice.MatterAccountSummary?.DebtorBalance ?? 0M;
            TrustBalance = invoice.MatterAccountSummary?.TrustBalance ?? 0M;            
            UnprotectedTrustBalance = invoice.MatterAccountSummary?.UnprotectedTrustBalance ?? 0M;
            ProtectedTrustAmount = invoice.MatterAccountSummary?.ProtectedTrustAmount ?? 0M;
            ClearedTrustBalance = invoice.MatterAccountSummary?.ClearedTrustBalance ?? 0M;
            TotalAmount = invoice.TotalAmount;
            // Balance and AmountPaid default to 0 when null, while RetainedAmount and DueDate stay
            // nullable.
            Balance = invoice.Balance ?? 0M;
            AmountPaid = invoice.AmountPaid ?? 0M;
            IssuedDate = invoice.InvoiceDate;
            DueDate = invoice.DueDate;
            Name = invoice.BillingEntityName;
            ReferenceNumber = invoice.InvoiceNumber;
        }
        public FormattedEntity FirmInfo { get; set; }
        public AccountingDivisionConfig DivisionConfig { get; set; }

        public FormattedInvoice Invoice { get; private set; }
        
        #region #405
        public string Name { get; set; }
        public string ReferenceNumber { get; set; }
        #endregion
        public decimal TotalAmount { get; set; }
        public decimal? RetainedAmount { get; set; }    

        public decimal DebtorBalance { get; set; }
        public decimal TrustBalance { get; set; }
        public decimal UnprotectedTrustBalance { get; set; }
        public decimal ProtectedTrustAmount { get; set; }        
        public decimal ClearedTrustBalance { get; set; }
        /// <summary>
        /// InstalmentAmount, CashAccount and OtherData are never set by either constructor and keep
        /// their defaults until assigned.
        /// </summary>
        public decimal InstalmentAmount { get; set; }  

        public DateTime IssuedDate { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal AmountPaid { get; set; }
        public decimal Balance { get; set; }
        public Account CashAccount { get; set; }
        public object OtherData { get; set; }  

    }
}
