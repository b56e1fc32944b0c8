/*
 * Lets the user pick the users who should give feedback on a workflow activity. After a ping of
 * the workflow session, a ClientComboDialog collects the selection, which is copied into a new
 * list of IUserInfo and stored as Result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.Archive;
using CMS.Ui.Workflow.Editors.Forms;
using CMS.Business.Util;
using Taldaren = CMS.Ui; // Work around for ambiguosity with the TALDAREN.Business namespace not being imported for this document.

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class GetFeedbackUsersActivityRequestInvoker : IActivityRequestInvoker
    {
        #region Constructors

        public GetFeedbackUsersActivityRequestInvoker() { }

        #endregion

        #region Methods

        #region IActivityRequestInvoker implementation

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            // Get a session for the data.
            Workflow.WorkflowFeatureSession session = BusinessAdapter.Instance.GetFeature(typeof(Workflow.WorkflowFeatureSession), "WorkflowFeatureSession") as Workflow.WorkflowFeatureSession;
            // A ping that throws is logged and fails the request before the dialog opens.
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
            ClientComboDialog df = new ClientComboDialog();
            df.AcceptText = "&OK";
            df.Title = "Feedback Users";
            df.StartPosition = FormStartPosition.CenterParent;
            // Cancelling, or confirming with no users selected, fails the request, so a successful
            // Result always holds at least one user.
            if ((df.ShowDialog() == DialogResult.Cancel) || (df.SelectedUsers.Count == 0))
            {
                return false;
            }

            List<IUserInfo> result = new List<IUserInfo>();
            // The entries are copied into a new typed list instead of storing the dialog's
            // collection itself.
            foreach (IUserInfo ui in df.SelectedUsers)
            {
                result.Add(ui);
            }
            requestInfo.Result = result;

            return true;
        }

        #endregion

        #endregion
    }
}
