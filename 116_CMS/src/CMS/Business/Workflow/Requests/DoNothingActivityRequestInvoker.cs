/*
 * Asks the user to confirm handling a workflow task with a Yes/No message box, and reports the
 * answer both through the request's Result and through the return value.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Business.DataDriven;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class DoNothingActivityRequestInvoker : IActivityRequestInvoker
    {
        #region Constructors

        public DoNothingActivityRequestInvoker() { }

        #endregion

        #region Methods

        #region IActivityRequestInvoker Members

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            // Only Yes counts as consent; choosing No stores false and returns false.
            bool result = MessageBox.Show("Are you sure you want to handle this Task?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            requestInfo.Result = result;
            return result;
        }

        #endregion

        #endregion
    }
}
