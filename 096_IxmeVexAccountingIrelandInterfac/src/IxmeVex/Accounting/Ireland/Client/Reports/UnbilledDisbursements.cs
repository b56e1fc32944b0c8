/*
 * Every member is nullable, so a matter, amount or tax absent from the message stays null rather
 * than zero.
 */
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    [DataContract]
    public class UnbilledDisbursements
    {
        [DataMember]
        public long? MatterId { get; set; }

        [DataMember]
        public decimal? Amount { get; set; }

        [DataMember]
        public decimal? Tax { get; set; }
    }
}
