/*
 * Filters for finding credit notes by invoice, division, matter, the people involved, several date
 * ranges, status, amount and labels. Every ID, date and amount is nullable, so it can be left
 * unset, which is distinct from zero or the minimum date. Dates and amounts come in Min/Max pairs.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class CreditNoteSearchCriteria
    {
        [DataMember]
        public Nullable<long> CreditNoteID { get; set; }

        [DataMember]
        public Nullable<long> InvoiceID { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        [DataMember]
        public Nullable<long> DivisionID { get; set; }

        [DataMember]
        public Nullable<long> MatterID { get; set; }

        [DataMember]
        public Nullable<long> ResponsiblePersonID { get; set; }

        [DataMember]
        public Nullable<long> ActingPersonID { get; set; }

        [DataMember]
        public Nullable<long> TeamMemberID { get; set; }

        [DataMember]
        public Nullable<long> FeeEarnerID { get; set; }

        /// <summary>
        /// Each Min/Max pair bounds one field, and either end may be null on its own. Nothing here
        /// checks that Min is no later than Max.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> InvoiceCreatedMinDate { get; set; }

        [DataMember]
        public Nullable<DateTime> InvoiceCreatedMaxDate { get; set; }

        [DataMember]
        public Nullable<DateTime> InvoiceSentDateMin { get; set; }

        [DataMember]
        public Nullable<DateTime> InvoiceSentDateMax { get; set; }

        [DataMember]
        public Nullable<DateTime> ApprovedDateMin { get; set; }

        [DataMember]
        public Nullable<DateTime> ApprovedDateMax { get; set; }

        [DataMember]
        public Nullable<DateTime> CreatedOnMin { get; set; }

        [DataMember]
        public Nullable<DateTime> CreatedOnMax { get; set; }

        /// <summary>
        /// Plain bools default to false, including when they are absent from an incoming message,
        /// because the serializer runs no constructor.
        /// </summary>
        [DataMember]
        public bool HideSentInvoice { get; set; }

        [DataMember]
        public bool HideApprovedInvoice { get; set; }

        /// <summary>
        /// Arrays stay null unless set, and a null array and an empty array remain different values
        /// to whatever reads them.
        /// </summary>
        [DataMember]
        public InvoiceStatusType[] InvoiceStatus { get; set; }

        [DataMember]
        public Nullable<decimal> AmountMin { get; set; }

        [DataMember]
        public Nullable<decimal> AmountMax { get; set; }

        [DataMember]
        public long[] InvoiceLabelIds { get; set; }

        [DataMember]
        public Nullable<long> ClientPartnerID { get; set; }
    }
}
