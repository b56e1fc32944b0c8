using System;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// No invoke logic exists in this type.
    /// </summary>
    [Serializable]
    public class CreateCallLogActivityRequestInvoker : IActivityRequestInvoker
    {
        public CreateCallLogActivityRequestInvoker()
        {
        }
    }
}
