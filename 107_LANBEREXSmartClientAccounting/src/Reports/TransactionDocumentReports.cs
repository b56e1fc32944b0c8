using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>
    /// The notes printed for a single transaction (receipt, cheque, controlled money record,
    /// credit note, matter ledger transfer) in their plainest form: the title and whom it is
    /// from or to, then a line a ledger entry of the transaction.
    /// </summary>
    public class TransactionDocumentReport : BusinessCoreListReport
    {
        protected TransactionDocumentReport(string title)
            : base(title, "EntryDate", "Description", "Amount")
        {
        }

        protected void SetTransaction(string heading, FormattedTransaction transaction)
        {
            Subtitle = transaction == null ? heading
                : string.Format("{0}  {1}  {2:d}  {3}  {4:c2}", heading, transaction.ReferenceNumber, transaction.TransactionDate, transaction.OtherEntityName, transaction.Amount);
            SetRows(transaction == null ? null : transaction.LedgerEntries, null);
        }
    }

    /// <summary>An office or trust receipt.</summary>
    public class ReceiptReport : TransactionDocumentReport
    {
        public ReceiptReport() : base("Receipt")
        {
        }

        public void SetData(ReceiptReportData data)
        {
            SetTransaction(data.ReportTitle, data.Transaction);
        }
    }

    /// <summary>A cheque, to whom it is issued.</summary>
    public class ChequeReport : TransactionDocumentReport
    {
        public ChequeReport() : base("Cheque")
        {
        }

        public void SetData(ChequeReportData data)
        {
            SetTransaction(data.ReportTitle, data.Transaction);
        }
    }

    /// <summary>A controlled money receipt record.</summary>
    public class ControlledMoneyReceiptReport : TransactionDocumentReport
    {
        public ControlledMoneyReceiptReport() : base("Controlled Money Receipt")
        {
        }

        public void SetData(ControlledMoneyTransactionData data)
        {
            SetTransaction(data.Matter == null ? null : data.Matter.DisplayName, data.Transaction);
        }
    }

    /// <summary>A controlled money payment record.</summary>
    public class ControlledMoneyPaymentReport : TransactionDocumentReport
    {
        public ControlledMoneyPaymentReport() : base("Controlled Money Payment")
        {
        }

        public void SetData(ControlledMoneyTransactionData data)
        {
            SetTransaction(data.Matter == null ? null : data.Matter.DisplayName, data.Transaction);
        }
    }

    /// <summary>The payment note of a purchase payment: the payment note.</summary>
    public class PurchasePaymentNoteReport : PaymentNoteReport
    {
    }

    /// <summary>A credit note's data: the ledger entry crediting the matter, the matter, the invoice it credits.</summary>
    public class UICreditNoteReportData
    {
        public FormattedLedgerEntry LedgerEntry { get; set; }

        public FormattedMatter Matter { get; set; }

        public FormattedInvoice Invoice { get; set; }
    }

    /// <summary>A credit note given as a transaction.</summary>
    public class CreditNoteReport : BusinessCoreListReport
    {
        public CreditNoteReport()
            : base("Credit Note", "EntryDate", "Description", "Amount")
        {
        }

        public void SetData(UICreditNoteReportData data)
        {
            Subtitle = string.Format("{0}  Invoice {1}", data.Matter == null ? null : data.Matter.DisplayName, data.Invoice == null ? null : data.Invoice.InvoiceNumber);
            SetRows(data.LedgerEntry == null ? new FormattedLedgerEntry[0] : new[] { data.LedgerEntry }, null);
        }
    }

    /// <summary>An issued credit note's data: the note, the invoice it credits, its matter, the day it was made.</summary>
    public class UICreditNoteIssuedReportData
    {
        public string CreationDate { get; set; }

        public CreditNote CreditNote { get; set; }

        public FormattedInvoice Invoice { get; set; }

        public FormattedMatter Matter { get; set; }
    }

    /// <summary>An issued credit note: the invoice and matter, then the note.</summary>
    public class CreditNoteIssuedReport : BusinessCoreListReport
    {
        public CreditNoteIssuedReport()
            : base("Credit Note", "CreditNoteNumber", "Description", "Amount")
        {
        }

        public void SetData(UICreditNoteIssuedReportData data)
        {
            Subtitle = string.Format("{0}  {1}  Invoice {2}", data.CreationDate, data.Matter == null ? null : data.Matter.DisplayName, data.Invoice == null ? null : data.Invoice.InvoiceNumber);
            SetRows(data.CreditNote == null ? new CreditNote[0] : new[] { data.CreditNote }, null);
        }
    }

    /// <summary>A matter to matter ledger transfer.</summary>
    public class UIMatterLedgerTransferReport
    {
        public FormattedTransaction FormattedTransaction { get; set; }
    }

    /// <summary>A matter to matter ledger transfer: its entries out of one matter and into another.</summary>
    public class MatterLedgerTransferReport : TransactionDocumentReport
    {
        public MatterLedgerTransferReport() : base("Matter Ledger Transfer")
        {
        }

        public void SetData(UIMatterLedgerTransferReport data)
        {
            SetTransaction("Transfer", data.FormattedTransaction);
        }
    }
}
