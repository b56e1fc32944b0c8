/*
 * Adds client filters to the inherited entity search criteria. The ID, name, employee, ID array
 * and credit rating can each be left unset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class ClientSearchCriteria : EntitySearchCriteria
    {
        [DataMember]
        public Nullable<long> ClientID { get; set; }
        
        [DataMember]
        public String ClientName { get; set; }

        [DataMember]
        public Boolean SearchAssociates { get; set; }

        [DataMember]
        public Nullable<long> EmployeeID { get; set; }

        [DataMember]
        public long[] ClientIDs { get; set; }

        [DataMember]
        public String ClientCreditRating { get; set; }

        /// <summary>
        /// This property has no DataMember attribute, so the data contract serializer skips it and
        /// it arrives null from a remote caller.
        /// </summary>
        public IList<SortSpec> SortSpecs { get; set; }
    }
}
