/*
 * Carries everything for one entity update in a single data contract. It holds the domain Entity,
 * its contacts and addresses as arrays, update aggregates for its associates, and an optional
 * event id.
 */
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes
{
    using System;
    using System.Runtime.Serialization;
    using LANBEREX.WebService.ServiceContracts.DataTypes;

    #region class EntityUpdateAggregate
    [DataContract]
    public class EntityUpdateAggregate
    {
        #region properties

        [DataMember]
        public Entity                        Entity                                 { get; set; }

        [DataMember]
        public Contact[]                     Contacts                               { get; set; }

        [DataMember]
        public Address[]                     Addresses                              { get; set; }

        /// <summary>
        /// The elements are association update aggregates, not domain objects, so each associate is
        /// sent in update form.
        /// </summary>
        [DataMember]
        public EntityAssociationUpdateAggregate[]      Associates                               { get; set; }

        /// <summary>
        /// Nullable, so the update can be sent without an event id.
        /// </summary>
        [DataMember]
        public Guid?                         EventID                                { get; set; }

        #endregion
    }
    #endregion
}
