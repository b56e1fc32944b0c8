/*
 * Wraps a service-side invoice ledger report and its rows in client-side decorators so the report
 * layer can bind to plain properties. UIInvoiceLedgerReportData passes the header filters (period,
 * client, matters, people, categories, reversal flag) straight through from the wrapped object. At
 * construction it converts every service row into a UIInvoiceIssuedReportRow, once. Each row
 * passes its own fields through as well. It adds computed columns that split the invoice's
 * Components dictionary by item type into fees, disbursements, cost recovery and other amounts,
 * plus the total tax across all components.
 */
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.SmartClient.BusinessCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class UIInvoiceLedgerReportData : LANBEREX.SmartClient.Infrastructure.Interface.Decorator<LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.InvoiceLedgerReportData>
    {
        /// <summary>
        /// Built once in the constructor and handed out unchanged by Rows, so callers share one
        /// list whose order follows Inner.Rows. An empty source gives an empty list, not null.
        /// </summary>
        private IList<UIInvoiceIssuedReportRow> _innerRows;

        public UIInvoiceLedgerReportData( LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.InvoiceLedgerReportData inner)
            : base(inner)
        {         
                _innerRows = base.Inner.Rows.Select(r =>
                {
                    return new UIInvoiceIssuedReportRow(r);
                })
                .ToList();

            }
        public DateTime PeriodStart => base.Inner.PeriodStart;

        public DateTime PeriodEnd => base.Inner.PeriodEnd;

        public string ClientName => base.Inner.ClientName;

        public string MatterNumbers => base.Inner.MatterNumbers;

        public string DivisionName => base.Inner.DivisionName;

        public string ResponsiblePersonName => base.Inner.ResponsiblePersonName;

        public string ActingPersonName => base.Inner.ActingPersonName;

        public string MatterCategories => base.Inner.MatterCategories;

        public bool ExcludeReversals => base.Inner.ExcludeReversals;

        /// <summary>
        /// Returns the cached wrappers, so rows added to or removed from Inner.Rows after
        /// construction do not show up here.
        /// </summary>
        public IList<UIInvoiceIssuedReportRow> Rows => this._innerRows;

    }


    public class UIInvoiceIssuedReportRow : LANBEREX.SmartClient.Infrastructure.Interface.Decorator<LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.InvoiceLedgerReportRow>
    {
        public UIInvoiceIssuedReportRow(LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.InvoiceLedgerReportRow inner)
            : base(inner) { }

        public long InvoiceID => base.Inner.InvoiceID;

        public long MatterID => base.Inner.MatterID;

        public string MatterNumber => base.Inner.MatterNumber;

        public string MatterCategory => base.Inner.MatterCategory;

        public string MatterTitle => base.Inner.MatterTitle;

        public IDictionary<string, string> MatterProperties => base.Inner.MatterProperties;

        public long ClientID => base.Inner.ClientID;

        public string ClientName => base.Inner.ClientName;

        public long? ResponsiblePersonID => base.Inner.ResponsiblePersonID;

        public string ResponsiblePersonName => base.Inner.ResponsiblePersonName;

        public long? ActingPersonID => base.Inner.ActingPersonID;

        public string ActingPersonName => base.Inner.ActingPersonName;

        public string BillingContactName => base.Inner.BillingContactName;

        public DateTime TransactionDate => base.Inner.TransactionDate;

        public string TransactionReference => base.Inner.TransactionReference;

        public string OtherEntityName => base.Inner.OtherEntityName;

        public decimal LedgerAmount => base.Inner.LedgerAmount;

        public string LedgerDescription => base.Inner.LedgerDescription;

        public string PaymentMethodName => base.Inner.PaymentMethodName;

        public string PaymentMethodDetails => base.Inner.PaymentMethodDetails;

        public DateTime InvoiceDate => base.Inner.InvoiceDate;

        public string InvoiceNumber => base.Inner.InvoiceNumber;
        
        public decimal InvoiceTotal => base.Inner.InvoiceTotal;

        public decimal InvoiceBalance => base.Inner.InvoiceBalance;

        /// <summary>
        /// Keyed by invoice item type. The amount properties below read from this map through
        /// TryGetValue, so a type that is absent counts as no amount rather than raising an error.
        /// </summary>
        public IDictionary<LANBEREX.Accounting.Interface.Constants.InvoiceItemType, Amount> Components => base.Inner.Components;

        /// <summary>
        /// Null, not zero, when no Fee component exists; otherwise the Value of the Fee amount.
        /// </summary>
        public decimal? FeesAmount
        {
            get
            {
                LANBEREX.Infrastructure.Domain.DataTypes.Amount amt;
                if (Components.TryGetValue(LANBEREX.Accounting.Interface.Constants.InvoiceItemType.Fee, out amt))
                    return amt.Value;
                else
                    return null;
            }
        }

        /// <summary>
        /// Adds the Disbursement and SupplierChargeDisbursement components into one figure,
        /// starting from Amount.Zero, so a missing type contributes nothing. For example, 100 and
        /// 50 give 150. When neither type is present the result is 0 rather than null, unlike
        /// FeesAmount.
        /// </summary>
        public decimal? DisbursementAmount
        {
            get
            {
                LANBEREX.Infrastructure.Domain.DataTypes.Amount amt;
                Amount value = LANBEREX.Infrastructure.Domain.DataTypes.Amount.Zero;
                if (Components.TryGetValue(LANBEREX.Accounting.Interface.Constants.InvoiceItemType.Disbursement, out amt))
                    value += amt;
                if (Components.TryGetValue(LANBEREX.Accounting.Interface.Constants.InvoiceItemType.SupplierChargeDisbursement, out amt))
                    value += amt;

                return value.Value;
            }
        }

        /// <summary>
        /// Same pattern as FeesAmount: the Value of the CostRecovery component, or null when that
        /// type is absent.
        /// </summary>
        public decimal? CostRecoveryAmount
        {
            get
            {
                LANBEREX.Infrastructure.Domain.DataTypes.Amount amt;
                if (Components.TryGetValue(LANBEREX.Accounting.Interface.Constants.InvoiceItemType.CostRecovery, out amt))
                    return amt.Value;
                else
                    return null;
            }
        }

        /// <summary>
        /// Combines Refund and Other the same way DisbursementAmount combines its two types, so it
        /// also returns 0 rather than null when both are missing.
        /// </summary>
        public decimal? OtherAmount
        {
            get
            {
                LANBEREX.Infrastructure.Domain.DataTypes.Amount amt;
                Amount value = LANBEREX.Infrastructure.Domain.DataTypes.Amount.Zero;
                if (Components.TryGetValue(LANBEREX.Accounting.Interface.Constants.InvoiceItemType.Refund, out amt))
                    value += amt;
                if (Components.TryGetValue(LANBEREX.Accounting.Interface.Constants.InvoiceItemType.Other, out amt))
                    value += amt;

                return value.Value;
            }
        }

        /// <summary>
        /// Sums Tax over every component, including any types not covered by the amount properties
        /// above. An empty Components map yields 0.
        /// </summary>
        public decimal? TotalTax
        {
            get
            {
                return Components.Values.Sum(a => a.Tax);
            }
        }
    }
}
