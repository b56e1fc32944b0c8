/*
 * Holds plain data for a fees-invoiced report, with no logic of its own. UIFeesInvoicedReportData
 * carries the chosen filters as display strings, plus two lists. One list has a row per invoice
 * line (UIFeesInvoicedReportDataRow) and the other has an amount per account code
 * (UIFeesInvoicedReportDataAccountRow).
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using IxmeVex.Accounting.Ireland.Interface.Services;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// From and To are strings rather than dates, so any formatting is done before they are stored
    /// here.
    /// </summary>
    public class UIFeesInvoicedReportData
    {
        public string From { get; set; }
        public string To { get; set; }
        public string FeeEarner { get; set; }
        public string WorkType { get; set; }
        public string Client { get; set; }
        public string Matter { get; set; }
        public string Department { get; set; }
        public string ClientLabel { get; set; }
        public List<UIFeesInvoicedReportDataRow> Rows { get; set; }
        public List<UIFeesInvoicedReportDataAccountRow> AccountRows { get; set; }
    }
    
    public class UIFeesInvoicedReportDataAccountRow
    {
        public string AccountCode { get; set; }
        public decimal Amount  { get; set; }
    }

    public class UIFeesInvoicedReportDataRow
    {
        public DateTime InvoiceDate { get; set; }
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// Nullable, so a row may have no fee earner ID while still carrying a FeeEarner name.
        /// </summary>
        public long? FeeEarnerID { get; set; }
        public string FeeEarner { get; set; }
        public string WorkType { get; set; }
        public string Department { get; set; }
        public string ClientNumber { get; set; }
        public string ClientLabel { get; set; }
        public long ClientID { get; set; }
        public string MatterNumber { get; set; }
        public string ClientName { get; set; }
        public string MatterName { get; set; }
        /// <summary>
        /// Fees, Disbursements, CostRecovery, VAT and Total are separate stored values; nothing
        /// here computes Total from the others.
        /// </summary>
        public decimal Fees { get; set; }
        public decimal Disbursements { get; set; }
        public decimal CostRecovery { get; set; }
        public decimal VAT { get; set; }
        public decimal Total { get; set; }
    }
}
