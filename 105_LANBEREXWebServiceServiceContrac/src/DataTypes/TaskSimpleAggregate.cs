/*
 * Sends a task together with simple aggregates of a matter and an employee.
 */
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class TaskSimpleAggregate
    {

        [DataMember]
        public Task Task { get; set; }

        [DataMember]
        public MatterSimpleAggregate Matter { get; set; }

        [DataMember]
        public EmployeeSimpleAggregate Employee { get; set; }
    }
}
