/*
 * Pairs an optional courts state ID with its name; the text form is the name alone, or null if it
 * is unset.
 */
using System;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class CourtsStateAggregate
    {
        public long? CourtsStateID { get; set; }
        public string CourtsStateName { get; set; }

        public override string ToString()
        {
            return CourtsStateName;
        }
    }

}
