/*
 * Read-only report view over a disbursement record that passes its fields through from the wrapped
 * object and adds a tax-inclusive total. The payments are exposed as a binding list so that bound
 * report or grid controls can show them.
 */
using System;
using System.ComponentModel;

using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.BusinessEntities
{
    public class FormattedDisbursementData : Decorator<DisbursementData>
    {
        private BindingList<DisbursementPaymentData> _payments;

        public FormattedDisbursementData(DisbursementData inner)
            : base(inner)
        {
            // BindingList wraps the given list instead of copying it, so this view and the inner
            // record share the same payments; a null Payments makes this constructor throw.
            _payments = new BindingList<DisbursementPaymentData>(inner.Payments);
        }

        public DateTime Date { get { return Inner.Date; } }
        public DateTime? DueDate { get { return Inner.DueDate; } }
        public string Reference { get { return Inner.Reference; } }
        public string Description { get { return Inner.Description; } }
        public string SupplierName { get { return Inner.SupplierName; } }
        public decimal Amount { get { return Inner.Amount; } }
        public decimal Tax { get { return Inner.Tax; } }
        /// <summary>
        /// Computed on each read, so it follows the inner values; for example Amount 100 and Tax 10
        /// give 110.
        /// </summary>
        public decimal TotalAmount { get { return Amount + Tax; } }
        public decimal BalanceDue { get { return Inner.BalanceDue; } }
        public BindingList<DisbursementPaymentData> Payments { get { return _payments; } }
    }
}
