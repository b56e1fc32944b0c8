using System;
using System.Windows.Forms;

using CMS.Ui.CallLog.Wizards;
using CMS.Ui.Diary.Beta.Features.MenuCommands;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// Opens the call log wizard for the request's source object, with the request's subject and
    /// message filled in, so that the user writes the call note the workflow asks for.
    /// </summary>
    [Serializable]
    public class CreateCallLogActivityRequestInvoker : IActivityRequestInvoker
    {
        public CreateCallLogActivityRequestInvoker()
        {
        }

        #region IActivityRequestInvoker Members

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            CallLogWizard callLogWiz = new CallLogWizard();
            // The request's subject is set first: the wizard fills in its own only while it is empty.
            callLogWiz.Subject = requestInfo.Name;
            callLogWiz.InfoDescriptor = requestInfo.SourceObject;
            callLogWiz.When = DateTime.Now;
            callLogWiz.To = CallLogCreateHelper.GetDefaultUsers();
            callLogWiz.MessageBody = requestInfo.Data as string ?? string.Empty;
            callLogWiz.StartPosition = FormStartPosition.CenterParent;
            requestInfo.Result = (callLogWiz.ShowDialog() == DialogResult.OK);

            return (bool)requestInfo.Result;
        }

        #endregion
    }
}
