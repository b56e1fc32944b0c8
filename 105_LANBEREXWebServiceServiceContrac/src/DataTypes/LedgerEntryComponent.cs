/*
 * Describes one named component of a ledger entry, with its own decimal amount and tax.
 */
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class LedgerEntryComponent
    {

        [DataMember]
        public string ComponentName { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public decimal Tax { get; set; }
    }
}
