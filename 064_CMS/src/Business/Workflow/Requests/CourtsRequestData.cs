/*
 * Request payload of optional billing user and case IDs, plus a Duration that starts at zero.
 */
using System;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class CourtsRequestData
    {
        public int? BillingUserID { get; set; }
        public int? CaseID { get; set; }
        public TimeSpan Duration = TimeSpan.Zero;
    }
}
