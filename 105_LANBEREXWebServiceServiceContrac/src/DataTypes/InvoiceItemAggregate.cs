using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// Data contract for aggregate of <see cref="InvoiceItem"/> and related domain objects.
    /// </summary>
    [DataContract]
    public class InvoiceItemAggregate
    {
        /// <summary>
        /// Gets or sets the invoice item.
        /// </summary>
        /// <value>The invoice item.</value>
        [DataMember]
        public InvoiceItem InvoiceItem { get; set; }
        /// <summary>
        /// Gets or sets the child invoice items.
        /// </summary>
        /// <value>The child items.</value>
        [DataMember]
        public InvoiceItemAggregate[] ChildItems { get; set; }
        /// <summary>
        /// Gets or sets the work item entry.
        /// </summary>
        /// <value>The work item entry associated with the invoice item.</value>
        [DataMember] 
        public WorkItemEntry WorkItemEntry { get; set; }
        /// <summary>
        /// Gets or sets the disbursement.
        /// </summary>
        /// <value>The disbursement associated with the invoice item.</value>
        [DataMember] 
        public Disbursement Disbursement { get; set; }
        /// <summary>
        /// Gets or sets the source matter identifier.
        /// </summary>
        /// <value>The source matter identifier.</value>
        [DataMember] 
        public long? SourceMatterID { get; set; }
        /// <summary>
        /// Gets or sets the source invoice identifier.
        /// </summary>
        /// <value>The source invoice identifier.</value>
        [DataMember]
        public long? SourceInvoiceID { get; set; }
    }
}
