/*
 * Describes one change to a lodgement as a data contract. It carries the update action kind, an
 * optional lodgement id and the new state to apply. It also carries the lodgement, payment and
 * accounting event domain objects for the change.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    [DataContract]
    public class LodgementUpdate
    {
        [DataMember]
        public LodgementUpdateType Action { get; set; }

        [DataMember]
        public Int64? LodgementID { get; set; }

        [DataMember]
        public LANBEREX.Accounting.Interface.Constants.LodgementState NewState { get; set; }

        [DataMember]
        public LANBEREX.Infrastructure.Domain.Lodgement Lodgement { get; set; }

        [DataMember]
        public LANBEREX.Infrastructure.Domain.Payment Payment { get; set; }

        [DataMember]
        public LANBEREX.Infrastructure.Domain.AccountingEvent AccountingEvent { get; set; }
    }
}
