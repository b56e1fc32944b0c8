/*
 * Wraps an invoice report result for display: it builds one formatted row per invoice up front and
 * keeps the source report data alongside.
 */
using System.Collections.Generic;
using System.Linq;
using SelbeRa.SmartClient.Accounting.Report.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    public class UIInvoiceReportData
    {
        private List<FormattedInvoiceReportRow> _row;
        private InvoiceReportData _data;

        public UIInvoiceReportData(InvoiceReportData data)
        {
            _data = data;

            // Rows are built once, in invoice order; ToList fixes them, so later changes to
            // data.Invoices are not seen, and a null Invoices throws here.
            _row = data.Invoices.Select(iv => new FormattedInvoiceReportRow(iv)).ToList();
        }

        public InvoiceReportData ReportData
        {
            get
            {
                return _data;
            }
        }

        /// <summary>
        /// Hands out the same list instance every call, so edits by one caller are visible to all.
        /// </summary>
        public List<FormattedInvoiceReportRow> Invoices
        {
            get
            {
                return _row;
            }
        }
    }
}
