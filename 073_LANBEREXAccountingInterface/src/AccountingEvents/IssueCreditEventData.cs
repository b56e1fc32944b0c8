/*
 * Payload of an issued credit: the matter, the amount, the tax code, the tax and an optional
 * account.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using System.Runtime.Serialization;

    [DataContract]
    public class IssueCreditEventData
    {
        [DataMember]
        public long MatterID { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public long TaxCode { get; set; }

        [DataMember]
        public decimal Tax { get; set; }

        /// <summary>
        /// Nullable, so the account may be left unset.
        /// </summary>
        [DataMember]
        public long? AccountID { get; set; }
    }
}
