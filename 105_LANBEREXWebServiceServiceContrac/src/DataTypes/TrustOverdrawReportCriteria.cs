/*
 * Chooses a journal, a set of accounts and a period whose ends may each be null. Range is a
 * struct, so Period itself is never null.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class TrustOverdrawReportCriteria
    {
        [DataMember]
        public long JournalID { get; set; }

        [DataMember]
        public long[] AccountIDs { get; set; }

        [DataMember]
        public Range<Nullable<DateTime>> Period { get; set; }
    }
}
