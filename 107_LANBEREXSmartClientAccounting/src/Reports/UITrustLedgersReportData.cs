using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System.Collections.Generic;
using System.Linq;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>
    /// Report data for UI Trust Trial and Expanded Trust Ledgers Report
    /// </summary>
    public class UITrustLedgersReportData
    {

        #region Fields

        private FormattedAccountSummary _statutoryDepositAccount;
        private FormattedTrustLedgersReportData _data;
        private IList<FormattedAccountSummary> _cashAccounts;
        private IList<FormattedMatterLedgerSummary> _trustLedger;
        private string _groupBy;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public UITrustLedgersReportData(FormattedTrustLedgersReportData paramData)
        {
            _data = paramData;
            // Each source entry is wrapped once here, so the lists hold snapshots taken at
            // construction and later changes to paramData's collections do not show up in them.
            _cashAccounts = (from ac in paramData.CashAccounts
                            select new FormattedAccountSummary(ac)).ToList();
            // The statutory deposit account is optional; when the source has none,
            // StatutoryDepositAccount stays null and callers must check for it.
            if (null != paramData.StatutoryDepositAccount)
            {
                _statutoryDepositAccount = new FormattedAccountSummary(paramData.StatutoryDepositAccount);
            }
            _trustLedger = (from ms in paramData.MatterTrustSummaries
                            select new FormattedMatterLedgerSummary(ms)).ToList();
        }

        /// <summary>
        /// Gets the statutory deposit account
        /// </summary>
        public FormattedAccountSummary StatutoryDepositAccount
        {
            get { return _statutoryDepositAccount; }
        }

        /// <summary>
        /// Gets the formatted trust ledger report data
        /// </summary>
        public FormattedTrustLedgersReportData Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Gets the formatted list of cash accounts
        /// </summary>
        public IList<FormattedAccountSummary> CashAccounts
        {
            get { return _cashAccounts; }
        }

        /// <summary>
        /// Gets the formatted trust ledger
        /// </summary>
        public IList<FormattedMatterLedgerSummary> TrustLedger
        {
            get { return _trustLedger; }
        }

        /// <summary>
        /// Gets or sets the value by which the data is grouped
        /// </summary>
        public string GroupBy
        {
            // No value is set on construction; it stays null until a caller assigns one.
            get { return _groupBy; }
            set { _groupBy = value; }
        }

        /// <summary>
        /// Gets the total of the balances of the trust accounts
        /// </summary>
        public decimal CashAccountBalance
        {
            // This is computed from the raw source accounts each time it is read, not from the
            // formatted copies; debits add and credits subtract, so opening 100, debits 50 and
            // credits 30 give 120. No accounts gives 0.
            get { return _data.CashAccounts.Sum(ca => ca.OpeningBalance + ca.TotalDebits - ca.TotalCredits); }
        }

        /// <summary>
        /// Gets the total of the balances of the matter ledgers with credit balances
        /// </summary>
        public decimal CreditBalance
        {
            // Only ledgers above zero count, so overdrawn or zero ledgers never reduce the total,
            // and it is 0 when none are in credit.
            get { return _trustLedger.Where(tr => tr.LedgerBalance > 0).Sum(tr => tr.LedgerBalance); }
        }
    }
}
