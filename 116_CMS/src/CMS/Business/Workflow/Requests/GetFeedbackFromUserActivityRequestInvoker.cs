/*
 * Collects free-form feedback from the user for a workflow activity. After checking the workflow
 * session with a ping, it shows GetUserFeedbackForm titled with the request name and stores the
 * entered feedback as Result.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Ui.Workflow.Editors.Forms;
using CMS.Business.Util;
using Taldaren = CMS.Ui; // Work around for ambiguosity with the TALDAREN.Business namespace not being imported for this document.

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class GetFeedbackFromUserActivityRequestInvoker : IActivityRequestInvoker
    {
        #region Constructors

        public GetFeedbackFromUserActivityRequestInvoker() { }

        #endregion

        #region Methods

        #region IActivityRequestInvoker implementation

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            // Get a session for the data.
            Workflow.WorkflowFeatureSession session = BusinessAdapter.Instance.GetFeature(typeof(Workflow.WorkflowFeatureSession), "WorkflowFeatureSession") as Workflow.WorkflowFeatureSession;
            // If the ping throws, the error is logged and the request fails without showing the
            // form.
            try
            {
                session.Ping();
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                return false;
            }

            // Return selected items.
            GetUserFeedbackForm df = new GetUserFeedbackForm();
            df.StartPosition = FormStartPosition.CenterParent;
            df.Title = requestInfo.Name;
            // Only Cancel aborts; any other dialog result counts as confirmation, and the feedback
            // is taken.
            if (df.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            requestInfo.Result = df.Feedback;

            return true;
        }

        #endregion

        #endregion
    }
}
