/*
 * Holds one division's part of a statement: the division, its matter account summaries and its
 * invoice summaries. Only Invoices is virtual.
 */
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class StatementDivision
    {
        [DataMember]
        public Division Division { get; set; }

        [DataMember]
        public MatterAccountSummary[] MatterAccountSummaries { get; set; }

        [DataMember]
        public virtual InvoiceSummary[] Invoices { get; set; }
    }
}
