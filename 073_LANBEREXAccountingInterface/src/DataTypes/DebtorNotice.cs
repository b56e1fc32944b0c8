#region Using Directives

using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// Contains all of the details necessary to produce a debtor notice for a client.
    /// </summary>
    [DataContract]
    public class DebtorNotice
    {
        /// <summary>
        /// Gets or sets the list of invoices to show on the debtor notice.
        /// </summary>
        [DataMember]
        public IList<DebtorNoticeInvoice> Invoices { get; set; }

        /// <summary>
        /// The grouping of the debtor notice invoices.
        /// </summary>
        /// <remarks>Note that this is needed so we know how to read the invoices list properly.</remarks>
        [DataMember]
        public DebtorNoticeGrouping Grouping { get; set; }

        /// <summary>
        /// The list of matter summaries to include in the report.
        /// </summary>
        [DataMember]
        public IList<MatterAccountSummary> MatterSummaries { get; set; }
    }
}
