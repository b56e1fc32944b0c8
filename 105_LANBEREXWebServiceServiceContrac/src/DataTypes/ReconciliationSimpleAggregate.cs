using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// Links a transaction to the date it was reconciled.
    /// </summary>
    [DataContract]
    public class ReconciliationSimpleAggregate
    {
        [DataMember]
        public long TransactionID { get; set; }

        /// <summary>
        /// Gets or sets the date that reconciliation was performed.
        /// </summary>
        [DataMember]
        public DateTime ReconciliationDate { get; set; }
    }
}
