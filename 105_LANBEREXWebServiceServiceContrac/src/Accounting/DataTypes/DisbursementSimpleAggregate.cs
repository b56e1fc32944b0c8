/*
 * Pairs a disbursement with its account and matter summary so that one message carries all three.
 * Each member can be null on its own.
 */
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
    [DataContract]
    public class DisbursementSimpleAggregate
    {
        [DataMember]
        public LANBEREX.Infrastructure.Domain.Disbursement Disbursement
        {
            get;
            set;
        }

        [DataMember]
        public LANBEREX.Infrastructure.Domain.Account Account
        {
            get;
            set;
        }

        /// <summary>
        /// The type name is written in full because this file imports only
        /// System.Runtime.Serialization.
        /// </summary>
        [DataMember]
        public LANBEREX.WebService.ServiceContracts.DataTypes.MatterSimpleAggregate Matter { get; set; }
    }
}
