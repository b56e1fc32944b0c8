/*
 * Groups a lodgement with its matter, invoice summary, payment data, payment method name and three
 * employee aggregates for display.
 */
namespace LANBEREX.Accounting.Interface.DataTypes
{
    using System;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.WebService.ServiceContracts.DataTypes;

    /// <summary>
    /// Represents a Lodgement with related data suitable for a view.
    /// </summary>
    [DataContract]
    public class LodgementAggregate
    {
        [DataMember]
        public Lodgement Lodgement { get; set; }

        [DataMember]
        public MatterSimpleAggregate Matter { get; set; }

        [DataMember]
        public InvoiceSummary Invoice { get; set; }

        [DataMember]
        public PaymentData Payment { get; set; }

        [DataMember]
        public String PaymentMethodName { get; set; }

        /// <summary>
        /// ReceivedBy, LodgedBy and ProcessedBy carry no DataMember attribute.
        /// DataContractSerializer therefore does not send them, and after deserialization they are
        /// null.
        /// </summary>
        public EmployeeSimpleAggregate ReceivedBy { get; set; }

        public EmployeeSimpleAggregate LodgedBy { get; set; }

        public EmployeeSimpleAggregate ProcessedBy { get; set; }
    }
}
