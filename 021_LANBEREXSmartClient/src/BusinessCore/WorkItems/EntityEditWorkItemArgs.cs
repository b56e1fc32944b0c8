/*
 * Holds optional handlers that EntityEditWorkItem attaches to its view's EntitySelected and
 * EntityCommitted events at run start; a null handler is skipped.
 */
using System;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Interface.EventArgs;

namespace LANBEREX.SmartClient.BusinessCore.WorkItems
{
    public class EntityEditWorkItemArgs
    {
        public EventHandler<EventArgs<FormattedEntity>> EntityCommittedEventHandler { get; set; }

        public EventHandler<EventArgs<FormattedEntity>> EntitySelectedEventHandler { get; set; }
    }
}
