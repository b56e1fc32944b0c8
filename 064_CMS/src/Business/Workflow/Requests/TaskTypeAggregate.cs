/*
 * Pairs an optional task type ID with its name, which ToString returns unchanged, null included.
 */
using System;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class TaskTypeAggregate
    {
        public long? TaskTypeID { get; set; }
        public string TaskTypeName { get; set; }

        public override string ToString()
        {
            return TaskTypeName;
        }
    }

}
