/*
 * Handles the request by doing nothing and always returning true.
 */
using System;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ScottishCourtsServiceTypeRequestInvoker : IActivityRequestInvoker
    {
        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            return true;
        }
    }
}
