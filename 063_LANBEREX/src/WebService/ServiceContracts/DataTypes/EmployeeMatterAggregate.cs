/*
 * Pairs an EmployeeMatter record with an EmployeeSimpleAggregate, mirroring
 * EmployeeClientAggregate for matters rather than clients.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class EmployeeMatterAggregate
    {
        [DataMember]
        public EmployeeMatter EmployeeMatter { get; set; }
        [DataMember]
        public EmployeeSimpleAggregate Employee { get; set; }
    }
}
