/*
 * Filter for interest entries, as a data contract: an optional interest type, a date range, source
 * and cost recovery id arrays, and a flag asking for all entries for disbursements.
 */
namespace LANBEREX.Accounting.Interface.DataTypes
{
    using LANBEREX.Accounting.Interface.Constants ;
    using LANBEREX.Infrastructure.Library.DataTypes ;
    using Infrastructure.Interface ;
    using System;
    using System.Runtime.Serialization ;

    [DataContract]
    public class InterestEntryCriteria
    {
        [DataMember]
        public InterestType? InterestType { get; set; }

        [DataMember]
        public Range<DateTime> DateRange { get; set; }

        [DataMember]
        public long[] SourceIDs { get; set; }

        [DataMember]
        public long[] CostRecoveryIDs { get; set; }

        [DataMember]
        public bool AllEntriesForDisbursements { get; set; }
    }
}
