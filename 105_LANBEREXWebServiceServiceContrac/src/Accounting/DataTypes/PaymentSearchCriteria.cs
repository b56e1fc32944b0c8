/*
 * Holds the filters for a payment search, covering cheque and EFT payments. Some members are
 * non-nullable, so they always carry a value even when the caller sets nothing. Others are
 * nullable or arrays that can be left unset.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
    [DataContract]
    public class PaymentSearchCriteria
    {
        /// <summary>
        /// As a non-nullable enum this is never absent; when omitted it takes the enum's zero
        /// value.
        /// </summary>
        [DataMember]
        public PaymentMethodType PaymentMethodType { get; set; }

        /// <summary>
        /// AccountID is a plain long and arrives as 0 when not set, unlike the nullable DivisionID
        /// below.
        /// </summary>
        [DataMember]
        public long AccountID { get; set; }

        [DataMember]
        public string ChequeNumber { get; set; }

        [DataMember]
        public string Payee { get; set; }

        [DataMember]
        public DateTime? IssueDateFrom { get; set; }

        [DataMember]
        public DateTime? IssueDateTo { get; set; }

        [DataMember]
        public LANBEREX.Accounting.Interface.Constants.ChequeStatusType[] ChequeStatuses { get; set; }

        [DataMember]
        public LANBEREX.Accounting.Interface.Constants.EftProcessStatus[] EftProcessStatuses { get; set; }

        /// <summary>
        /// Only one payment status can be given here, while the cheque and EFT statuses above take
        /// arrays.
        /// </summary>
        [DataMember]
        public LANBEREX.Accounting.Interface.Constants.PaymentStatusType? PaymentStatus { get; set; }

        [DataMember]
        public bool ShowReversals { get; set; }

        [DataMember]
        public long? DivisionID { get; set; }
    }
}
