#region Using Directives

using LANBEREX.Infrastructure.Library.DataTypes;
using System;
using System.Linq;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// A DebtorNoticeCriteria to filter the debtor notice invoices to include.
    /// A null value for a field will allow any value.
    /// </summary>
    /// <remarks>
    /// In naming the criteria members use the ending "Id" rather than "ID" so that the SOAP serialization
    /// properly handles the code generation.
    /// </remarks>
    [DataContract]
    public class DebtorNoticeCriteria
    {
        /// <summary>
        /// The debtor plan to filter the notice invoices to include.
        /// </summary>
        [DataMember]
        public long? DebtorPlanID { get; set; }

        /// <summary>
        /// How to group the results.
        /// </summary>
        [DataMember]
        public DebtorNoticeGrouping? Grouping { get; set; }

        /// <summary>
        /// The invoice period range to filter the notice invoices to include.
        /// </summary>
        [DataMember]
        public Range<DateTime>? InvoicePeriod { get; set; }

        /// <summary>
        /// The division to filter the notice invoices to include.
        /// </summary>
        [DataMember]
        public long? DivisionID { get; set; }

        /// <summary>
        /// The maximum date to include the date of the last notice sent to filter the notice invoices to include. Null if we should include all invoices.
        /// </summary>
        [DataMember]
        public DateTime? LastNoticeSentBefore { get; set; }

        /// <summary>
        /// The keyword to filter the notice invoices to include.
        /// </summary>
        /// <example>
        /// Example: "My*" will match all client names starting with My.
        ///         "*My*" will match all client names containing My.
        /// </example>
        [DataMember]
        public string ClientKeyword { get; set; }

        /// <summary>
        /// The responsible person to filter the notice invoices to include.
        /// </summary>
        [DataMember]
        public long? ResponsiblePersonID { get; set; }

        /// <summary>
        /// The acting person to filter the notice invoices to include. The acting person is the person with carriage of the matter.
        /// </summary>
        [DataMember]
        public long? ActingPersonID { get; set; }

        /// <summary>
        /// True if we should include the matter account summary in the debtor notice. 
        /// The matter account summary contains the last invoice and receipt, the current WIP for the matter and the total WIP for the client associated with the matter.
        /// </summary>
        [DataMember]
        public bool IncludeMatterAccountSummary { get; set; }

        /// <summary>
        /// The set of invoice labels to exclude from the debtor notice invoices.
        /// </summary>
        [DataMember]
        public long[] ExcludeInvoiceLabels { get; set; }

        /// <summary>
        /// The credit controller to filter the notice invoices to include.
        /// </summary>
        [DataMember]
        public long? CreditControllerID { get; set; }

        /// <summary>
        /// The client statuses to exclude from the debtor notices.
        /// </summary>
        [DataMember]
        public string[] ExcludeClientStatuses { get; set; }

        /// <summary>
        /// True if we should include invoices on instalment plans in the debtor notices.
        /// </summary>
        [DataMember]
        public bool IncludeInstalmentPlanInvoices { get; set; }
    }
}
