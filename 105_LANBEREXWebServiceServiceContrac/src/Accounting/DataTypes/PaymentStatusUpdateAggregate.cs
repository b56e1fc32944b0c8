/*
 * Carries a status change for a single payment, identified by PaymentID. There is one pair of
 * cheque fields and one pair of EFT fields, and each status is nullable so either pair can be left
 * out.
 */
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
    [DataContract]
    public class PaymentStatusUpdateAggregate
    {
        [DataMember]
        public long PaymentID { get; set; }

        [DataMember]
        public string ChequeNumber { get; set; }

        [DataMember]
        public ChequeStatusType? ChequeStatus { get; set; }

        [DataMember]
        public string EftReference { get; set; }

        [DataMember]
        public EftProcessStatus? EftProcessStatus { get; set; }
    }
}
