/*
 * Flat client update message keyed by ClientID. It carries plan, rate set, payment term, cost
 * centre, invoice template, ACL and billing schedule as IDs rather than objects. Only ClientID is
 * non-nullable; every other member accepts null, and labels are given as an array of IDs.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class ClientUpdateSimpleAggregate
    {
        [DataMember]
        public Int64 ClientID { get; set; }

        [DataMember]
        public Int64? DebtorPlanID { get; set; }

        [DataMember]
        public Int64? RateSetID { get; set; }

        [DataMember]
        public Int64? BillingRateSetID { get; set; }

        [DataMember]
        public Int32? DefaultPaymentTerm { get; set; }

        [DataMember]
        public Int64? CostCentreID { get; set; }

        [DataMember]
        public Int64[] LabelIDs { get; set; }

        [DataMember]
        public Guid? InvoiceTemplateID { get; set; }

        [DataMember]
        public Guid? ACLGuid { get; set; }
        [DataMember]
        public Int64? AutoBillingScheduleID { get; set; }
    }
}
