/*
 * Data contract holding the period, an optional client introducer id, a detail flag and a grouping
 * choice for an introducer report request.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    [DataContract]
    public class IntroducerReportCriteria
    {
        [DataMember]
        public Range<DateTime> Period { get; set; }

        
        [DataMember]
        public long? ClientIntroducerID { get; set; }

        
        [DataMember]
        public bool ShowDetails { get; set; }


        [DataMember]
        public IntroducerReportGrouping Grouping { get; set; }
    }
}
