/*
 * Carries a disbursement set with its supplier, its disbursements, its related ledger entry
 * transactions and a balance. The balance is a stored value and is not summed here from the
 * arrays.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class DisbursementSetAggregate
    {
        [DataMember]
        public DisbursementSet DisbursementSet { get; set; }

        [DataMember]
        public SupplierAggregate SupplierAggregate { get; set; }

        [DataMember]
        public DisbursementSimpleAggregate[] Disbursements { get; set; }

        [DataMember]
        public LedgerEntryTransactionAggregate[] LedgerEntries { get; set; }

        [DataMember]
        public decimal Balance { get; set; }
    }
}
