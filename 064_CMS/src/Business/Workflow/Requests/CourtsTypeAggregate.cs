/*
 * Pairs an optional courts type ID with its name, and ToString returns only that name, which may
 * be null.
 */
using System;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class CourtsTypeAggregate
    {
        public long? CourtsTypeID { get; set; }
        public string CourtsTypeName { get; set; }

        public override string ToString()
        {
            return CourtsTypeName;
        }
    }

}
