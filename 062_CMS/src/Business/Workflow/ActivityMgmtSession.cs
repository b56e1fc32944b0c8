using System.Collections.Generic;
using CMS.Business.Workflow.Activities;
using CMS.Business.Configuration;
using CMS.Business.Workflow;
using CMS.Business.Process;
using CMS.Business.Doc;
using CMS.Business.DataDriven;

namespace CMS.Business.Workflow
{
    /// <summary>
    /// Activity Mgmt Session
    /// </summary>
    public class ActivityMgmtSession : AMgmtSession, IComponent
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ActivityMgmtSession()
        {
        }

        /// <summary>
        /// Name of session
        /// </summary>
        public override string Name
        {
            get
            {
                return "ActivityMgmtSession";
            }
        }

        /// <summary>
        /// Is this supported; always true.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="documentInfo"></param>
        /// <param name="messages"></param>
        /// <returns></returns>
        public bool IsSupported(IDDInfoDescriptor info, IDocumentInfo documentInfo, ref List<string> messages)
        {
            // Always reports support; the messages list is not modified.
            return true;
        }
    }
}
