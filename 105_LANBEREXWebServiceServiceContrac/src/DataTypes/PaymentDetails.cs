/*
 * Extends PaymentAggregate with an array of ledger entry report rows for each payment.
 */
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class PaymentDetails : PaymentAggregate
    {
        [DataMember]
        public LedgerEntryData[] LedgerEntries { get; set; }
    }
}
