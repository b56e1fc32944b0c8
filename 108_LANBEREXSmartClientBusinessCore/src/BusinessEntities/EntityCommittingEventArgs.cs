/*
 * Event data for an entity about to be committed, with a Cancel flag that latches: once any
 * handler sets it true, a later false leaves it true.
 */
using System;
namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    public class EntityCommittingEventArgs<T> : EventArgs
    {
        private bool cancelled;
        public EntityCommittingEventArgs(T entity)
        {
            Entity = entity;
        }
        public T Entity { get; private set; }

        public bool Cancel
        {
            get { return cancelled; }
            set { cancelled |= value; }
        }
    }
}
