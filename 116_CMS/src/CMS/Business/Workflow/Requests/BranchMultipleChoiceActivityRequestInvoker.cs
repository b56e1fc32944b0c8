/*
 * Answers a workflow branch request that offers several choices by showing a modal choice form.
 * The user's selection is written to the request's Result and true is returned. If the workflow
 * service fails to answer, the instance is unknown or the form is cancelled, false is returned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Editors.Forms;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class BranchMultipleChoiceActivityRequestInvoker : IActivityRequestInvoker
    {
        public BranchMultipleChoiceActivityRequestInvoker()
        {
        }

        #region IActivityRequestInvoker Members

        /// <summary>
        /// requestInfo is passed by ref, so the caller reads Result from the same request. Result
        /// is set only on the success path.
        /// </summary>
        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            WorkflowFeatureSession workflow = BusinessAdapter.Instance.GetFeature(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;

            try
            {
                // Ping checks that the workflow service answers before the instance lookup. Any
                // exception is logged and ends the request with false.
                workflow.Ping();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }

            WorkflowInstanceInfo instance = workflow.GetInstance(requestInfo.WorkflowInstanceId);

            if (instance == null)
                return false;

            // retrieve the activity transition choices
            Dictionary<int, string> choices = requestInfo.Data as Dictionary<int, string>;

            BranchMultipleChoiceForm form = new BranchMultipleChoiceForm();

            form.StartPosition = FormStartPosition.CenterParent;
            // The as-cast gives null when the request is not a
            // BranchMultipleChoiceActivityRequestInfo, and the form then gets no request.
            form.Request = requestInfo as BranchMultipleChoiceActivityRequestInfo;

            // Only Cancel returns false. Any other dialog result counts as a choice made.
            if (form.ShowDialog() == DialogResult.Cancel)
                return false;

            requestInfo.Result = form.Choices; // send the chosen choice back
            return true;
        }

        #endregion
    }
}
