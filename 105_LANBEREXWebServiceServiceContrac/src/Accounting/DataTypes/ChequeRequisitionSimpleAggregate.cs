/*
 * Carries a reduced view of a cheque requisition. It has the same-named members as
 * ChequeRequisitionAggregate, minus division, employees and supplier, so it can be used where
 * those related records are not needed.
 */
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
    [DataContract]
    public class ChequeRequisitionSimpleAggregate
    {
        [DataMember]
        public LANBEREX.Infrastructure.Domain.ChequeRequisition ChequeRequisition
        { get; set;}

        [DataMember]
        public AccountingMatterAggregate AccountingMatter
        { get; set; }

        [DataMember]
        public DisbursementAggregate TargetDisbursement
        { get; set; }

        [DataMember]
        public LANBEREX.Infrastructure.Domain.Payment Payment
        { get; set; }

        [DataMember]
        public string PaymentMethodName
        { get; set; }
    }
}
