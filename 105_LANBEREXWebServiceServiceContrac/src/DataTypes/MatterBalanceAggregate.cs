/*
 * Pairs a matter with a decimal balance.
 */
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class MatterBalanceAggregate
    {
        /// <summary>
        /// Lets callers create an empty instance and fill it through the public setters. The second
        /// constructor sets both values at once.
        /// </summary>
        public MatterBalanceAggregate()
        {
            
        }
        public MatterBalanceAggregate(Matter matter, decimal balance)
        {
            Matter = matter;
            Balance = balance;
        }

        [DataMember]
        public Matter Matter { get; set; }

        [DataMember]
        public decimal Balance { get; set; }
    }
}
