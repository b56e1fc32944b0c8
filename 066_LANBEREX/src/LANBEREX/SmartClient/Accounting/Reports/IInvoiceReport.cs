/*
 * Gives an invoice report its data in three parts through SetData overloads: the invoice, ledger
 * report data and division configuration.
 */
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    public interface IInvoiceReport
    {
        void SetData(FormattedInvoice formattedInvoice);
        void SetData(FormattedLedgerReportData ledgerData);
        void SetData(AccountingDivisionConfig divisionConfig);
    }
}
