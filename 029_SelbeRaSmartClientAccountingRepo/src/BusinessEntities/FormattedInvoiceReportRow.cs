/*
 * Read-only report row over an invoice record: plain fields pass straight through to the wrapped
 * row, while the balance and per-category values are worked out from them on each read. Charges
 * come in five categories (fees, cost recovery, disbursements, other, discounts), each with GST,
 * Tax and FRE parts and a derived Value. Free-form matter properties are reshaped into a one-row
 * DataTable so a report can bind to them by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.BusinessEntities
{
    public class FormattedInvoiceReportRow : Decorator<InvoiceReportRow>
    {
        public FormattedInvoiceReportRow(InvoiceReportRow inner) : base(inner) { }

        public string MatterNumber { get { return Inner.MatterNumber; } }
        public string MatterTitle { get { return Inner.MatterTitle; } }
        public string MatterCategory { get { return Inner.MatterCategory; } }
        /// <summary>
        /// Pass-through to the inner dictionary; only Properties reads it.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> _matterProperties { get { return Inner.MatterProperties; } }

        /// <summary>
        /// Builds a new table on every read: one column per property key and a single row of the
        /// values. Dictionary enumerates Keys and Values in the same order, so each value lands
        /// under its own key. A null dictionary makes this throw. Virtual, so a subclass can supply
        /// a different table.
        /// </summary>
        public virtual DataTable Properties
        {
            get
            {
                var t = new DataTable("Properties");
                t.Columns.AddRange(_matterProperties.Keys.Select(mp => new DataColumn(mp)).ToArray());
                t.Rows.Add(_matterProperties.Values.ToArray());
                return t;
            }
        }

        public string ClientName { get { return Inner.ClientName; } }
        public string BillingContactName { get { return Inner.BillingContactName; } }
        public string ResponsiblePerson { get { return Inner.ResponsiblePerson; } }
        public DateTime InvoiceDate { get { return Inner.InvoiceDate; } }
        public string InvoiceNumber { get { return Inner.InvoiceNumber; } }
        public decimal InvoiceTotal { get { return Inner.InvoiceTotal; } }
        public decimal AmountPaid { get { return Inner.AmountPaid; } }
        public decimal Adjustments { get { return Inner.Adjustments; } }
        /// <summary>
        /// Adjustments are added, not subtracted: a total of 1000, 600 paid and -50 adjustments
        /// give 1000 - 600 + (-50) = 350.
        /// </summary>
        public decimal Balance { get { return InvoiceTotal - AmountPaid + Adjustments; } }

        public decimal FeesGST { get { return Inner.FeesGST; } }
        public decimal FeesTax { get { return Inner.FeesTax; } }
        public decimal FeesFRE { get { return Inner.FeesFRE; } }
        /// <summary>
        /// The Value of each category is FRE plus GST only; the Tax part is exposed separately and
        /// left out, e.g. FRE 200 and GST 20 give 220 whatever FeesTax is.
        /// </summary>
        public decimal FeesValue { get { return FeesFRE + FeesGST; } }

        public decimal CostRecoveryGST { get { return Inner.CostRecoveryGST; } }
        public decimal CostRecoveryTax { get { return Inner.CostRecoveryTax; } }
        public decimal CostRecoveryFRE { get { return Inner.CostRecoveryFRE; } }
        public decimal CostRecoveryValue { get { return CostRecoveryFRE + CostRecoveryGST; } }

        public decimal DisbursementGST { get { return Inner.DisbursementGST; } }
        public decimal DisbursementTax { get { return Inner.DisbursementTax; } }
        public decimal DisbursementFRE { get { return Inner.DisbursementFRE; } }
        public decimal DisbursementValue { get { return DisbursementFRE + DisbursementGST; } }

        public decimal OtherGST { get { return Inner.OtherGST; } }
        public decimal OtherTax { get { return Inner.OtherTax; } }
        public decimal OtherFRE { get { return Inner.OtherFRE; } }
        public decimal OtherValue { get { return OtherFRE + OtherGST; } }

        public decimal DiscountGST { get { return Inner.DiscountGST; } }
        public decimal DiscountTax { get { return Inner.DiscountTax; } }
        public decimal DiscountFRE { get { return Inner.DiscountFRE; } }
        public decimal DiscountValue { get { return DiscountFRE + DiscountGST; } }
    }
}
