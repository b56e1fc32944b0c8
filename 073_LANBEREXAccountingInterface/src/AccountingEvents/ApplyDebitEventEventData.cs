/*
 * Payload of an applied debit: the disbursement set it applies to and the amount.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ApplyDebitEventEventData
    {
        [DataMember]
        public long DisbursementSetID { get; set; }

        [DataMember]
        public decimal Amount { get; set; }
    }
}
