using System;
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;


namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// Report criteria for General Matters report
    /// </summary>
    [DataContract]
    public class IrishMattersReportCriteria
        : MattersReportCriteria
    {
        /// <summary>
        /// Search parameter
        /// </summary>
        [DataMember]
        public string ClientLabel { get; set; }

        /// <summary>
        /// Sortfield
        /// </summary>
        public string SortField { get; set; }

        /// <summary>
        /// Sortorder
        /// </summary>
        public string SortOrder { get; set; }

        /// <summary>
        /// ClientBalanceOver
        /// </summary>
        [DataMember]
        public decimal? ClientBalanceOver { get; set; }

        /// <summary>
        /// ClientBalanceComparison
        /// </summary>
        [DataMember]
        public IrishMattersReportCriteriaComparison ClientBalanceComparison { get; set; }

        /// <summary>
        /// DebtorBalanceOver
        /// </summary>
        [DataMember]
        public decimal? DebtorBalanceOver { get; set; }

        /// <summary>
        /// DebtorBalanceComparison
        /// </summary>
        [DataMember]
        public IrishMattersReportCriteriaComparison DebtorBalanceComparison { get; set; }

        /// <summary>
        /// DisbursementBalanceOver
        /// </summary>
        [DataMember]
        public decimal? DisbursementBalanceOver { get; set; }

        /// <summary>
        /// DisbursementBalanceComparison
        /// </summary>
        [DataMember]
        public IrishMattersReportCriteriaComparison DisbursementBalanceComparison { get; set; }

        /// <summary>
        /// CalculatedOutlayBalanceOver
        /// </summary>
        [DataMember]
        public decimal? CalculatedOutlayBalanceOver { get; set; }

        /// <summary>
        /// CalculatedOutlayBalanceComparison
        /// </summary>
        [DataMember]
        public IrishMattersReportCriteriaComparison CalculatedOutlayBalanceComparison { get; set; }

        /// <summary>
        /// WIPBalanceOver
        /// </summary>
        [DataMember]
        public decimal? WIPBalanceOver { get; set; }

        /// <summary>
        /// WIPBalanceComparison
        /// </summary>
        [DataMember]
        public IrishMattersReportCriteriaComparison WIPBalanceComparison { get; set; }

        /// <summary>
        /// MatterCreditsBalanceOver
        /// </summary>
        [DataMember]
        public decimal? MatterCreditsBalanceOver { get; set; }

        /// <summary>
        /// MatterCreditsBalanceComparison
        /// </summary>
        [DataMember]
        public IrishMattersReportCriteriaComparison MatterCreditsBalanceComparison { get; set; }

        /// <summary>
        /// InactiveSince
        /// </summary>
        [DataMember]
        public DateTime? InactiveSince { get; set; }

        /// <summary>
        /// Department
        /// </summary>
        [DataMember]
        public string Department { get; set; }

        /// <summary>
        /// ClientLabelIds
        /// </summary>
        [DataMember]
        public long[] ClientLabelIds { get; set; }

        /// <summary>
        /// SkipDisbursements
        /// </summary>
        [DataMember]
        public bool SkipDisbursements { get; set; }
    }
}
