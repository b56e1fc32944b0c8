using LANBEREX.Accounting.Interface.Constants;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    /// <summary>
    /// Invoice components
    /// </summary>
    [DataContract]
    public class FeeEarnerInvoiceComponent
    {
        /// <summary>
        /// Invoice item type
        /// </summary>
        [DataMember]
        public InvoiceItemType InvoiceItemType { get; set; }

        /// <summary>
        /// Amount
        /// </summary>
        [DataMember]
        public LANBEREX.Infrastructure.Domain.DataTypes.Amount Amount { get; set; }

        /// <summary>
        /// Fee Earner ID
        /// </summary>
        [DataMember]
        public long? FeeEarnerID { get; set; }
    }
}
