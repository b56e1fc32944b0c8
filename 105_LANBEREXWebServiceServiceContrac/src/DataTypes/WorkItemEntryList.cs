/*
 * Sends a list of work item entries beside separate lists of employees, matters, task types and
 * billing stages. Nothing here links an entry to items in the other lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class WorkItemEntryList
    {
        [DataMember]
        public List<EmployeeSimpleAggregate> Employees { get; set; }

        [DataMember]
        public List<MatterSimpleAggregate> Matters { get; set; }

        [DataMember]
        public List<TaskType> TaskTypes { get; set; }

        [DataMember]
        public List<WorkItemEntry> WorkItemEntries { get; set; }

        [DataMember]
        public List<MatterBillingStage> BillingStages { get; set; }
    }
}
