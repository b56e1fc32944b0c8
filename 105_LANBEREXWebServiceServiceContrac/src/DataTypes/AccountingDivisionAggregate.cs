using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// Essentially combines the information on the division from various services, and contains the core
    /// accounting domain entities to help us transfer information between systems
    /// </summary>
    [DataContract, Serializable]
    public class AccountingDivisionAggregate
    {
        /// <summary>
        /// Pairs the accounting-side division with the general Division entity.
        /// </summary>
        [DataMember]
        public AccountingDivision AccountingDivision { get; set; }

        [DataMember]
        public Division Division { get; set; }
    }
}
