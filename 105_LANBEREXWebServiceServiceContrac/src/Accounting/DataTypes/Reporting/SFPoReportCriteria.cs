/*
 * Input criteria for the SFPo report. They select journals, filter by cost centre and division IDs
 * (alongside display-name strings), and fix the point in time. Flags control the accounting basis,
 * whether all accounts are included, and whether zero balances without a budget are hidden. The
 * second data set type and the comparison point are optional.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class SFPoReportCriteria
    {
        [DataMember]
        public long[] JournalIDs { get; set; }

        /// <summary>
        /// The element type is long?, so a list may contain null entries alongside real IDs.
        /// </summary>
        [DataMember]
        public IList<long?> CostCentreIDs { get; set; }

        [DataMember]
        public string CostCentresNames { get; set; }

        [DataMember]
        public IList<long?> DivisionIDs { get; set; }

        [DataMember]
        public string DivisionsNames { get; set; }

        [DataMember]
        public DateTimeOffset PointInTime { get; set; }

        [DataMember]
        public bool AccrualBasis { get; set; }

        [DataMember]
        public bool IncludeAllAccounts { get; set; }

        [DataMember]
        public bool HideZeroBalanceWithoutBudget { get; set; }

        /// <summary>
        /// Null leaves this cutoff unset. The value is a DateTime, whereas PointInTime is a
        /// DateTimeOffset.
        /// </summary>
        [DataMember]
        public DateTime? ExcludeClosingEntriesAfter { get; set; }

        [DataMember]
        public GLReportPointInTimeType? DataSet2Type { get; set; }

        [DataMember]
        public DateTime? ComparisonPointInTime { get; set; }
    }
}
