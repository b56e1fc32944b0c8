/*
 * Defines two deposit slip contracts that share the same slip, account and transaction members.
 * They differ only in the payment array: the simple form holds PaymentAggregate items, and the
 * full form holds PaymentDetails items.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class DepositSlipSimpleAggregate
    {
        [DataMember]
        public DepositSlip DepositSlip { get; set; }

        [DataMember]
        public Account Account { get; set; }

        [DataMember]
        public PaymentAggregate[] Payments { get; set; }

        [DataMember]
        public Transaction Transaction { get; set; }
    }

    [DataContract]
    public class DepositSlipAggregate
    {
        [DataMember]
        public DepositSlip DepositSlip { get; set; }

        [DataMember]
        public Account Account { get; set; }

        /// <summary>
        /// PaymentDetails derives from PaymentAggregate and adds ledger entry rows, so this form
        /// carries each payment's ledger data.
        /// </summary>
        [DataMember]
        public PaymentDetails[] Payments { get; set; }

        [DataMember]
        public Transaction Transaction { get; set; }
    }
}
