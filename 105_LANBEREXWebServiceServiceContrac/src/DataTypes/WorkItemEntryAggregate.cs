/*
 * Pairs a work item entry with a CommitWorkItemEntryFault, so one result can carry the entry and a
 * commit error side by side.
 */
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class WorkItemEntryAggregate
    {
        [DataMember]
        public WorkItemEntry WorkItemEntry { get; set; }

        [DataMember]
        public CommitWorkItemEntryFault Error { get; set; }
    }
}
