/*
 * Names a security entity with an optional GUID; ToString returns the name, or null if it is
 * unset.
 */
using System;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class SecurityEntityWorkflowAggregate
    {
        public string Name { get; set; }
        public Guid? SecurityGuid { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
