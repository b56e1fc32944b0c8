/*
 * Lets the user choose workflow instances that belong to a given user and returns their Guids. The
 * request's Data carries the user ID as text. After a session ping, the user is looked up,
 * WorkflowInstanceSelectForm lists that user's instances, and the InstanceId values of the chosen
 * instances become Result.
 */
using System;
using System.Collections.Generic;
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
    public class GetWidsActivityRequestInvoker : IActivityRequestInvoker
    {
        #region Constructors

        public GetWidsActivityRequestInvoker() { }

        #endregion

        #region Methods

        #region IActivityRequestInvoker implementation

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            // Get a session for the data.
            Workflow.WorkflowFeatureSession session = BusinessAdapter.Instance.GetFeature(typeof(Workflow.WorkflowFeatureSession), "WorkflowFeatureSession") as Workflow.WorkflowFeatureSession;
            try
            {
                session.Ping();
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                return false;
            }

            // Get the selectable workflow instances.
            string userId = requestInfo.Data as string;
            if (string.IsNullOrEmpty(userId))
            {
                return false;
            }

            // Data must be the user ID as decimal text, such as "42", because Convert.ToInt32
            // throws on anything else.
            IUserInfo ui = BusinessAdapter.Instance.User.GetUserByID(Convert.ToInt32(userId));
            if (ui == null)
            {
                return false;
            }

            // Return selected items.
            WorkflowInstanceSelectForm wisf = new WorkflowInstanceSelectForm();
            wisf.StartPosition = FormStartPosition.CenterParent;
            wisf.User = ui;
            if (wisf.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            // Only the Guids are kept, so two selected instances give a two-item list; if the form
            // returns no instances, the list is empty and the request still succeeds.
            List<Guid> instances = new List<Guid>();
            foreach (Business.Workflow.WorkflowInstanceInfo wii in wisf.Wiis)
            {
                instances.Add(wii.InstanceId);
            }
            requestInfo.Result = instances;

            return true;
        }

        #endregion

        #endregion
    }
}
