/*
 * Plain data holders that group an optional period, a list of ledgers each paired with its
 * formatted entries, and one label string.
 */
using System;
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    public class UIInvestmentControlReportData
    {
        public DateTime? PeriodStart { get; set; }
        public DateTime? PeriodEnd { get; set; }
        public List<UIInvestmentControlLedgerData> Ledgers { get; set; }
        public string TransactionLabels { get; set; }
    }

    public class UIInvestmentControlLedgerData
    {
        public ControlledMoneyLedgerReportRow Ledger { get; set; }
        /// <summary>
        /// Nothing here checks that these entries belong to the paired ledger row, or that the list
        /// is non-null.
        /// </summary>
        public List<FormattedLedgerEntry> LedgerEntries { get; set; }
    }
}
