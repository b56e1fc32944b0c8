/*
 * Bundles a cheque requisition with the records related to it, so one message can return the
 * requisition, its matter, division, disbursement, payment, people and supplier together. The
 * domain entities are embedded as they are. The simpler aggregate types are used where a reduced
 * view of an employee or supplier is enough.
 */
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
    [DataContract]
    public class ChequeRequisitionAggregate
    {
        [DataMember]
        public LANBEREX.Infrastructure.Domain.ChequeRequisition ChequeRequisition
        { get; set;}

        [DataMember]
        public AccountingMatterAggregate AccountingMatter
        { get; set; }

        [DataMember]
        public LANBEREX.Infrastructure.Domain.Division TargetDivision
        { get; set; }

        [DataMember]
        public DisbursementAggregate TargetDisbursement
        { get; set; }

        [DataMember]
        public LANBEREX.Infrastructure.Domain.Payment Payment
        { get; set; }

        /// <summary>
        /// The three people roles each use the same EmployeeSimpleAggregate type but are separate
        /// members, so any of them can be null independently of the others.
        /// </summary>
        [DataMember]
        public EmployeeSimpleAggregate ResponsiblePerson
        { get; set; }
        
        [DataMember]
        public EmployeeSimpleAggregate Approver
        { get; set; }

        [DataMember]
        public EmployeeSimpleAggregate Requester
        { get; set; }

        /// <summary>
        /// The method name is sent as plain text next to the Payment entity rather than being read
        /// from it, so the two are not tied together by this type.
        /// </summary>
        [DataMember]
        public string PaymentMethodName
        { get; set; }

        [DataMember]
        public SupplierSimpleAggregate Supplier
        { get; set; }
    }
}
