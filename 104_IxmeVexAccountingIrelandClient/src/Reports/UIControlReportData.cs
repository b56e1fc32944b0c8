/*
 * Wraps a ControlReportData for UI binding, exposing its balances and its transactions as a
 * BindingList.
 */
using System.ComponentModel;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class UIControlReportData : Decorator<ControlReportData>
    {
        private ControlReportData _inner;
        private BindingList<ControlReportDataRow> _transactions;

        public UIControlReportData(ControlReportData inner)
            : base(inner)
        {
        }

        /// <summary>
        /// The fields are set here, not in the constructor, so until OnDecorate has run the balance
        /// properties throw and Transactions returns null.
        /// </summary>
        protected override void OnDecorate(ControlReportData inner)
        {
            _inner = inner;
            // The BindingList wraps inner.Transactions rather than copying it, so edits made
            // through it change the underlying list.
            _transactions = new BindingList<ControlReportDataRow>(inner.Transactions);
        }

        public decimal OpeningBalance
        {
            get { return _inner.OpeningBalance; }
        }

        public decimal ClosingBalance
        {
            get { return _inner.ClosingBalance; }
        }

        public BindingList<ControlReportDataRow> Transactions
        {
            get { return _transactions; }
        }
    }
}
