using System;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    /// <summary>
    /// Fees received report criteria
    /// </summary>
    [DataContract]
    public class FeesReceivedReportCriteria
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
        /// Client ID
        /// </summary>
        [DataMember]
        public long? ClientID { get; set; }

        /// <summary>
        /// Matter ID
        /// </summary>
        [DataMember]
        public long? MatterID { get; set; }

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
        /// Client Display label
        /// </summary>
        [DataMember]
        public string ClientLabel { get; set; }

        /// <summary>
        /// Group by column
        /// </summary>
        [DataMember]
        public string GroupBy { get; set; }

        /// <summary>
        /// Division ID
        /// </summary>
        [DataMember]
        public long? DivisionID { get; set; }
    }
}
