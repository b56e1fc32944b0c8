/*
 * Filter for lodgement searches, as a data contract. Every member is nullable or a collection, so
 * each criterion can be left unset. The criteria span lodged, processed, received and created date
 * ranges, lodging and processing employees, an assignee, and state lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    [DataContract]
    public class LodgementCriteria
    {
        [DataMember]
        public Range<DateTime>? LodgedPeriod { get; set; }

        [DataMember]
        public Range<DateTime>? ProcessedPeriod { get; set; }

        [DataMember]
        public long? LodgedByEmployeeID { get; set; }

        [DataMember]
        public long? ProcessedByEmployeeID { get; set; }

        [DataMember]
        public Guid? AssigneeSID { get; set; }

        [DataMember]
        public IList<LodgementState> LodgementStates { get; set; }

        [DataMember]
        public Range<DateTime>? ReceivedPeriod { get; set; }

        [DataMember]
        public Range<DateTime>? CreatedPeriod { get; set; }

        /// <summary>
        /// AllocationType and Status hold raw Int16 codes, while LodgementStates uses the
        /// LodgementState type.
        /// </summary>
        [DataMember]
        public List<Int16> AllocationType { get; set; }

        [DataMember]
        public List<Int16> Status { get; set; }
    }
}
