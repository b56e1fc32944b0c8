/*
 * Asks the user to acknowledge a workflow activity in a Yes/No box. Invoke pings the workflow
 * session, requires the workflow instance to exist, builds a localized message and caption, and
 * returns the answer, which it also stores as Result.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.Workflow;
using CMS.Business.Util;
using Taldaren = CMS.Ui; // Work around for ambiguosity with the TALDAREN.Business namespace not being imported for this document.
using CMS.Business.Localisation;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class RequestAcknowledgementActivityRequestInvoker : IActivityRequestInvoker
    {
        #region Constructors

        public RequestAcknowledgementActivityRequestInvoker() { }

        #endregion

        #region IActivityRequestInvoker Members

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            // Get a session for the data.
            Workflow.WorkflowFeatureSession session = Taldaren.Util.BusinessAdapter.Instance.GetFeature(typeof(Workflow.WorkflowFeatureSession), "WorkflowFeatureSession") as Workflow.WorkflowFeatureSession;
            try
            {
                // A ping that throws is logged and fails the request.
                session.Ping();
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                return false;
            }

            // A request whose workflow instance cannot be found fails without asking the user.
            WorkflowInstanceInfo wii = session.GetInstance(requestInfo.WorkflowInstanceId);
            if (wii == null)
            {
                return false;
            }

            // Build request message.
            string message = Local.Instance.GetText(1110002);
            message = string.IsNullOrEmpty(message) ? requestInfo.Name : string.Format(message, requestInfo.Name);
            // The localized caption text is formatted with the domain and the source object's name
            // as its two arguments.
            string caption = string.Format(Local.Instance.GetText(1110003), DomainManager.Instance.Domain, requestInfo.SourceObject.Name);
            DialogResult dr = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            requestInfo.Result = (dr == DialogResult.Yes);
            return (bool) requestInfo.Result;
        }

        #endregion
    }
}
