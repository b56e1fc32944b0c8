/*
 * Holds an activity's name together with its System.Type, as plain settable properties.
 */
using System;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityDetails
    {
        public string ActivityName { get; set; }
        public Type ActivityType { get; set; }
    }
}
