using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    /// <summary>
    /// Recovery rates filters. Each nullable filter is unapplied when null.
    /// </summary>
    [DataContract]
    public class RecoveryRatesReportCriteria
    {
        /// <summary>
        /// report for only a specifc division
        /// </summary>
        [DataMember]
        public long? DivisionID { get; set; }

        /// <summary>
        /// report only for matter in the entire department
        /// </summary>
        [DataMember]
        public string Department { get; set; }
        
        /// <summary>
        /// report only for matters of a particular fee earner
        /// </summary>
        [DataMember]
        public long? FeeEarnerID { get; set; }

        /// <summary>
        /// report for only a specific client
        /// </summary>
        [DataMember]
        public long? ClientID { get; set; }

        /// <summary>
        /// report for only a specific matter
        /// </summary>
        [DataMember]
        public long? MatterID { get; set; }

        /// <summary>
        /// report for only a period, with inclusive min date and exclusive max date
        /// </summary>
        [DataMember]
        public Range<DateTime> Period { get; set; }

        /// <summary>
        /// calculated value. if true, report should recalculate the calculated fields for all matters.
        /// </summary>
        [DataMember]
        public bool Recalculate { get; set; }
    }
}
