using System;

using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Attributes;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Client side search criteria for an unbilled invoice search
    /// </summary>
    public class UnbilledInvoiceSearchCriteria : SearchCriteria
    {
        #region Public Properties
        /// <summary>
        /// The Matter Number Minimum of the search criteria for unbilled invoices
        /// </summary>        
        public string MatterNumberMin { get; set; }

        /// <summary>
        /// The Matter Number Maximum of the search criteria for unbilled invoices
        /// </summary>        
        public string MatterNumberMax { get; set; }
        /// <summary>
        /// The Client Name to search for unbilled invoices
        /// </summary>
        [CaseInsensitiveComparison(false)]
        public string ClientName { get; set; }
        /// <summary>
        /// Optional billing period bounds; null leaves that side open.
        /// </summary>
        public DateTime? BillingPeriodStart { get; set; }
        public DateTime? BillingPeriodEnd { get; set; }
        /// <summary>
        /// Optional filters; null means no restriction on that field.
        /// </summary>
        public long? DivisionID { get; set; }
        public long? ResponsiblePersonID { get; set; }
        public long? ActingPersonID { get; set; }
        /// <summary>
        /// The Matter Labels to search in
        /// </summary>
        public long[] MatterLabelIds { get; set; }
        /// <summary>
        /// The Client Labels to Search in
        /// </summary>
        public long[] ClientLabelIds { get; set; }
        #endregion
    }

    /// <summary>
    /// EnumInfo to search types of Unbilled Invoice searches
    /// </summary>
    public class UnbilledInvoiceSearchCriteriaEnumInfo : EnumInfo
    {
        /// <summary>
        /// Narrows the stored value to short; values outside the short range wrap rather than
        /// throw.
        /// </summary>
        public short Value => (short)InternalValue;
    }
}
