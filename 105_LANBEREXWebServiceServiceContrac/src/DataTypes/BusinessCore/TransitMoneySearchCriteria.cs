/*
 * Holds the search filters for transit money records. It matches SafeCustodySearchCriteria member
 * for member, except that ChequeDate takes the place of ReviewDate. The values are only carried,
 * never applied here.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.BusinessCore
{
    [DataContract]
    public class TransitMoneySearchCriteria
    {
        [DataMember]
        public long? MatterID { get; set; }

        [DataMember]
        public long? ClientID { get; set; }

        [DataMember]
        public long? PacketID { get; set; }

        [DataMember]
        public string Keywords { get; set; }

        [DataMember]
        public string DocumentType { get; set; }

        [DataMember]
        public Range<DateTime>? ReceivedOn { get; set; }

        /// <summary>
        /// ShowDispatched and IsDeleted are plain bools and read as false when they are missing
        /// from the payload.
        /// </summary>
        [DataMember]
        public bool ShowDispatched { get; set; }

        [DataMember]
        public Range<DateTime>? DispatchedOn { get; set; }

        [DataMember]
        public Range<DateTime>? DocumentDate { get; set; }

        /// <summary>
        /// ChequeDate is the one date window here that SafeCustodySearchCriteria lacks. Like the
        /// others, it is a nullable Range&lt;DateTime&gt;, so it can be left unset.
        /// </summary>
        [DataMember]
        public Range<DateTime>? ChequeDate { get; set; }

        [DataMember]
        public string DocumentName { get; set; }

        [DataMember]
        public string PacketNumber { get; set; }

        [DataMember]
        public long? DivisionID { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
