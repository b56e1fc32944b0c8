/*
 * Event data carrying the committed FormattedTransaction. It is set only by the constructor and
 * exposed read-only.
 */
using System;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace SelbeRa.SmartClient.Accounting.Interface.Events
{
    public class UITransactionCommittedEventArgs : EventArgs
    {
        /// <summary>
        /// A private auto-property used as backing storage; only the constructor assigns it.
        /// </summary>
        private FormattedTransaction _transaction { get; set; }

        public UITransactionCommittedEventArgs(FormattedTransaction transaction)
        {
            this._transaction = transaction;
        }

        public FormattedTransaction Transaction
        {
            get
            {
                return this._transaction;
            }
        }
    }
}
