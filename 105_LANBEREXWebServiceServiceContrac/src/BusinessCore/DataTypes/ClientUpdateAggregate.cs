/*
 * Update payload that pairs a domain Client with an optional event id, both sent as data members
 * of one contract.
 */
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes
{
    using System;
    using System.Runtime.Serialization;

    #region class ClientUpdateAggregate
    [DataContract]
    public class ClientUpdateAggregate
    {
        #region properties

        [DataMember]
        public Client               Client                  { get; set; }
        /// <summary>
        /// Nullable Guid, so an update may be sent with no event id at all.
        /// </summary>
        [DataMember]
        public Guid?                EventID                 { get; set; }

        #endregion
    }
    #endregion
}
