/*
 * Holds one client's unpaid invoices in four lists named by age band. The type applies no rule of
 * its own, so whoever fills it decides which list each invoice joins and whether the bands
 * overlap.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class ClientOutstandingInvoicesSummary
    {
        [DataMember]
        public Client Client { get; set; }

        [DataMember]
        public IList<Invoice> CurrentUnpaidInvoices { get; set; }

        [DataMember]
        public IList<Invoice> ThirtyPlusDaysUnpaidInvoices { get; set; }

        [DataMember]
        public IList<Invoice> SixtyPlusDaysUnpaidInvoices { get; set; }

        [DataMember]
        public IList<Invoice> NinetyPlusDaysUnpaidInvoices { get; set; }
    }
}
