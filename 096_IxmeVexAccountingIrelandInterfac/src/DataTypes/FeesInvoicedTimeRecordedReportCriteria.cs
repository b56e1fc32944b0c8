using LANBEREX.Infrastructure.Interface.DataTypes;
using System;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    /// <summary>
    /// Fees invoiced and time recorded report criteria
    /// </summary>
    [DataContract]
    public class FeesInvoicedTimeRecordedReportCriteria
    {
        /// <summary>
        /// From date
        /// </summary>
        [DataMember]
        public DateTime From { get; set; }

        /// <summary>
        /// To date
        /// </summary>
        [DataMember]
        public DateTime To { get; set; }

        /// <summary>
        /// Fee earner ID
        /// </summary>
        [DataMember]
        public long? FeeEarnerID { get; set; }

        /// <summary>
        /// Department code
        /// </summary>
        [DataMember]
        public string Department { get; set; }

        /// <summary>
        /// Worktype
        /// </summary>
        [DataMember]
        public string Worktype { get; set; }

        /// <summary>
        /// Client ID
        /// </summary>
        [DataMember]
        public long? ClientID { get; set; }

        /// <summary>
        /// Matter ID
        /// </summary>
        [DataMember]
        public long? MatterID { get; set; }
    }
}
