using LANBEREX.Infrastructure.Library.DataTypes;
using System;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    /// <summary>
    /// PI fees analysis report criteria
    /// </summary>
    [DataContract]
    public class PIFeesAnalysisReportCriteria
    {
        /// <summary>
        /// Date range
        /// </summary>
        [DataMember]
        public Range<DateTime> Period { get; set; }

        /// <summary>
        /// Division ID
        /// </summary>
        [DataMember]
        public long? DivisionID { get; set; }

        /// <summary>
        /// Journal ID
        /// </summary>
        [DataMember]
        public long? JournalID { get; set; }

        /// <summary>
        /// Group by type
        /// </summary>
        [DataMember]
        public PIFeesAnalysisReportGroupByType GroupByType { get; set; }
    }
}
