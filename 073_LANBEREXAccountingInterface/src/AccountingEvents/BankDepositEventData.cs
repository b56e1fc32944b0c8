/*
 * Payload of a bank deposit: journal, cash account, reference and the IDs of the payments
 * deposited.
 */
namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using System.Runtime.Serialization;

    [DataContract]
    public class BankDepositEventData
    {
        [DataMember]
        public long JournalID { get; set; }

        [DataMember]
        public long CashAccountID { get; set; }

        [DataMember]
        public string Reference { get; set; }

        /// <summary>
        /// Null until assigned; no constructor creates the array.
        /// </summary>
        [DataMember]
        public long[] PaymentIDs { get; set; }
    }
}
