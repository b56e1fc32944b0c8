/*
 * Holds the report header fields, which are the journal name, the account names as one string and
 * an optional period, around a list of entry rows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class TrustOverdrawReportData
    {
        [DataMember]
        public string JournalName { get; set; }

        [DataMember]
        public string AccountNames { get; set; }

        [DataMember]
        public Nullable<DateTime> PeriodStart { get; set; }

        [DataMember]
        public Nullable<DateTime> PeriodEnd { get; set; }

        [DataMember]
        public List<TrustOverdrawEntryData> Entries { get; set; }

        /// <summary>
        /// Nullable, so a start page that was never given stays distinct from page zero.
        /// </summary>
        [DataMember]
        public Nullable<int> StartPage { get; set; }
    }
}
