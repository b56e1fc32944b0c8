/*
 * Data contract carrying the invoice id, matter number, client name and actioning user's name for
 * an invoice notification.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    [DataContract]
    public class InvoiceNotificationState
    {
        [DataMember]
        public long InvoiceID { get; set; }
        [DataMember]
        public string MatterNumber { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string ActionedBy { get; set; }
    }
}
