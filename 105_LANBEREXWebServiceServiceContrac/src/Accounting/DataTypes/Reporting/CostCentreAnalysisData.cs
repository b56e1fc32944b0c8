/*
 * Carries one data set of a cost centre analysis report: the period and journal it covers, its
 * reporting method, the account summaries and any comparison periods, each sent as a data contract
 * member.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class CostCentreAnalysisData
    {
        [DataMember] public string PeriodName { get; set; }
        [DataMember] public DateTime PeriodStart { get; set; }
        [DataMember] public DateTime PeriodEnd { get; set; }
        [DataMember] public string JournalName { get; set; }
        [DataMember] public string ReportingMethod { get; set; }
        [DataMember] public IList<LANBEREX.Accounting.Interface.DataTypes.GLAccountSummaryData> Accounts { get; set; }
        [DataMember] public IList<CostCentreAnalysisComparisonData> ComparisonPeriods { get; set; }
    }
}
