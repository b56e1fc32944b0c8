/*
 * Names a journal by ID with an optional start date and end date. Either date may be null without
 * the other.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class JournalSummaryCriteria
    {
        [DataMember]
        public long JournalID { get; set; }

        [DataMember]
        public Nullable<DateTime> PeriodStart { get; set; }

        [DataMember]
        public Nullable<DateTime> PeriodEnd { get; set; }
    }
}
