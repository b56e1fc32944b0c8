/*
 * Wraps a newly created WorkItemEntry in the WorkItemEntryDecorator base, so an instance can be
 * made with no arguments for data-contract use without the caller supplying an inner entry.
 */
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.BusinessCore;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    [DataContract]
    public class FileNoteWorkItemEntry : WorkItemEntryDecorator
    {
        public FileNoteWorkItemEntry()
            : base(new WorkItemEntry())
        {}
    }
}
