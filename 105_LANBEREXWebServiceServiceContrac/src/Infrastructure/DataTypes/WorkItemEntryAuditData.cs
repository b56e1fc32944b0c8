/*
 * Audit record for one work item entry on a matter. It holds the matter id and number, the entry
 * id, start time and narration. It pairs units, rate, total and tax with adjusted units, rate and
 * total.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes
{
    #region class WorkItemEntryAuditData
    [DataContract]
    public class WorkItemEntryAuditData
    {
        #region properties

        [DataMember]
        public long MatterID { get; set; }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public long EntryID { get; set; }

        [DataMember]
        public DateTime StartTime { get; set; }

        [DataMember]
        public string Narration { get; set; }

        /// <summary>
        /// Units and the money values are nullable, so an entry can omit any of them.
        /// </summary>
        [DataMember]
        public int? Units { get; set; }

        [DataMember]
        public decimal? Rate { get; set; }

        [DataMember]
        public decimal? Total { get; set; }

        [DataMember]
        public decimal? Tax { get; set; }

        /// <summary>
        /// The adjusted values stand apart from the originals; nothing in this type computes one
        /// from the other, and there is no adjusted tax.
        /// </summary>
        [DataMember]
        public int? AdjustedUnits { get; set; }

        [DataMember]
        public decimal? AdjustedRate { get; set; }

        [DataMember]
        public decimal? AdjustedTotal { get; set; }

        [DataMember]
        public long? TaskTypeID { get; set; }

        #endregion
    }
    #endregion
}
