#region Using Directives

using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// Contains the data for an invoice to include in a debtor notice.
    /// </summary>
    [DataContract]
    public class DebtorNoticeInvoice
    {
        /// <summary>
        /// Gets or sets the debtor plan.
        /// </summary>
        [DataMember]
        public DebtorPlan Plan { get; set; }

        /// <summary>
        /// Gets or sets the next stage.
        /// </summary>
        [DataMember]
        public DebtorPlanStage NextStage { get; set; }

        /// <summary>
        /// Gets or sets the summary of the invoice.
        /// </summary>
        [DataMember]
        public InvoiceSummary Invoice { get; set; }
    }
}
