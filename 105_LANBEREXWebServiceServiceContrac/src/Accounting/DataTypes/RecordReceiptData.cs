/*
 * Holds the values needed to record a receipt. The journal, account, date and amount come first,
 * followed by four optional fields.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
    [DataContract]
    public class RecordReceiptData
    {
        /// <summary>
        /// The first four members are non-nullable. If a caller omits them, the IDs arrive as 0,
        /// the date as DateTime.MinValue and the amount as 0.
        /// </summary>
        [DataMember]
        public long JournalID { get; set; }

        [DataMember]
        public long AccountID { get; set; }

        [DataMember]
        public DateTime EntryDate { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        /// <summary>
        /// Optional
        /// </summary>
        [DataMember]
        public string OtherParty { get; set; }

        /// <summary>
        /// Optional
        /// </summary>
        [DataMember]
        public string OtherEntityAddress { get; set; }

        /// <summary>
        /// Optional
        /// </summary>
        [DataMember]
        public long? OtherEntityID { get; set; }

        /// <summary>
        /// Optional
        /// </summary>
        [DataMember]
        public string Description { get; set; }
    }
}
