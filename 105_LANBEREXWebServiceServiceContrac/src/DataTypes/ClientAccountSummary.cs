/*
 * Groups a client report with arrays of matter account summaries and invoice summaries. All three
 * members are virtual, and each stays null until it is set.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class ClientAccountSummary
    {
        [DataMember]
        public virtual ClientReportAggregate Client { get; set; }

        [DataMember]
        public virtual MatterAccountSummary[] MatterSummaries { get; set; }

        [DataMember]
        public virtual InvoiceSummary[] Invoices { get; set; }
    }
}
