/*
 * Returns a report as an array of controlled money ledger rows from the shared report types,
 * together with a single labels string.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class InvestmentControlReportData
    {
        [DataMember]
        public LANBEREX.WebService.ServiceContracts.DataTypes.Reports.ControlledMoneyLedgerReportRow[] Ledgers { get; set; }
        [DataMember]
        public String Labels { get; set; }
    }
}
