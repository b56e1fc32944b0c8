using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// Essentially combines the information on the matter from various services, and contains the core
    /// accounting domain entities to help us transfer information between systems
    /// </summary>
    [DataContract, Serializable]
    public class AccountingMatterAggregate
    {
        /// <summary>
        /// Pairs a matter summary with its accounting record.
        /// </summary>
        [DataMember]
        public MatterSimpleAggregate Matter { get; set; }

        [DataMember]
        public AccountingMatter AccountingMatter { get; set; }
    }
}
