/*
 * Carries the request for a cost centre analysis: the journals and main period, an optional
 * comparison period, the basis flag, period types for two data sets, display options and the cost
 * centres to include.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class CostCentreAnalysisReportCriteria
    {
        [DataMember] public IList<long> JournalIDs { get; set; }
        [DataMember] public DateTime PeriodStart { get; set; }
        [DataMember] public DateTime PeriodEnd { get; set; }
        /// <summary>
        /// Both comparison bounds are nullable, so a request may leave the comparison period out.
        /// </summary>
        [DataMember] public DateTime? ComparisonPeriodStart { get; set; }
        [DataMember] public DateTime? ComparisonPeriodEnd { get; set; }
        [DataMember] public bool AccrualBasis { get; set; }
        [DataMember] public LANBEREX.Accounting.Interface.DataTypes.GLReportPeriodType? DataSet1PeriodType { get; set; }
        [DataMember] public LANBEREX.Accounting.Interface.DataTypes.GLReportPeriodType? DataSet2PeriodType { get; set; }
        [DataMember] public bool HideZeroBalanceWithoutBudget { get; set; }
        [DataMember] public bool ShowOnlyCategories { get; set; }
        [DataMember] public int ShowToDepth { get; set; }
        /// <summary>
        /// The entries are nullable longs, so the list may hold null alongside real IDs.
        /// </summary>
        [DataMember] public IList<long?> CostCentreIDs { get; set; }
    }
}
