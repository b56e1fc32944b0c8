/*
 * Pairs an EmployeeClient record with an EmployeeSimpleAggregate, so the employee details travel
 * with the link.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class EmployeeClientAggregate
    {
        [DataMember]
        public EmployeeClient EmployeeClient { get; set; }
        [DataMember]
        public EmployeeSimpleAggregate Employee { get; set; }
    }
}
