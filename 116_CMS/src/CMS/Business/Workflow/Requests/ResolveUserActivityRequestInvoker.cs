/*
 * Finds the user who fills a role in a workflow activity, asking the user only when needed. Data
 * holds "role" or "role:userId". The workflow session is asked first for the instance's user in
 * that role, and only when it returns none is UserSelectionForm shown, with the form's Value
 * becoming Result.
 */
using System;
using System.Windows.Forms;

using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Business.User;
using Taldaren = CMS.Ui; // Work around for ambiguosity with the TALDAREN.Business namespace not being imported for this document.

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ResolveUserActivityRequestInvoker : IActivityRequestInvoker
    {
        #region Constructors

        public ResolveUserActivityRequestInvoker() { }

        #endregion

        #region IActivityRequestInvoker Members

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            Workflow.WorkflowFeatureSession session = SessionResolver.Resolve(typeof(Workflow.WorkflowFeatureSession), "WorkflowFeatureSession") as Workflow.WorkflowFeatureSession;
            try
            {
                // A missing session or a ping that returns false fails the request; an exception
                // from the ping is swallowed and processing continues.
                if ((session == null) || !session.Ping())
                {
                    return false;
                }
            }
            catch (Exception)
            {
            }

            if ((requestInfo.Data == null) || !(requestInfo.Data is string))
            {
                return false;
            }

            string[] details = (requestInfo.Data as string).Split(':');
            if (details.Length == 0)
            {
                return false;
            }

            string role = details[0];
            string userId = string.Empty;
            // Only exactly two parts supply a user ID; otherwise it stays empty.
            if (details.Length == 2)
            {
                userId = details[1];
            }

            // A user resolved by the session is returned at once, and no dialog appears.
            IUserInfo ui = session.GetInstanceUser(requestInfo.WorkflowInstanceId, role, userId);
            if (ui != null)
            {
                requestInfo.Result = ui;
                return true;
            }

            UserSelectionForm usf = new UserSelectionForm();
            usf.Role = role;
            usf.UserId = userId;
            usf.StartPosition = FormStartPosition.CenterParent;
            // Cancelling the fallback form fails the request.
            if (usf.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            requestInfo.Result = usf.Value;
            return true;
        }

        #endregion
    }
}
