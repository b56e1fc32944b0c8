/*
 * Extends PaperDocument with the details written on a cheque, so a cheque is stored and handled
 * wherever a paper document is. All of its own fields are data members.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A cheque held in transit for a client or matter, kept in safe custody like a paper document.
    /// </summary>
    [DataContract]
    public class TransitCheque : PaperDocument
    {
        public TransitCheque()
        {
            Initialise();
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }

        [DataMember]
        public DateTime? ChequeDate { get; set; }

        [DataMember]
        public string ChequeNumber { get; set; }

        [DataMember]
        public string PaidTo { get; set; }

        [DataMember]
        public string PaidFrom { get; set; }

        [DataMember]
        public string BSBCode { get; set; }

        /// <summary>
        /// Amount and ChequeDate are nullable, so a cheque may be stored with no amount or date; a
        /// null amount is distinct from a zero amount.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }

        [DataMember]
        public string ChequeMemo { get; set; }

        [DataMember]
        public string BankName { get; set; }

        [DataMember]
        public string AccountNumber { get; set; }
    }
}
