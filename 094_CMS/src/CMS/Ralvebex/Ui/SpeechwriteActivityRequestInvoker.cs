/*
 * Runs a workflow activity that starts a dictation for the workflow's source case. It returns
 * false when the workflow session does not answer a ping or the instance cannot be found, and true
 * once the dictation has been started.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Config;
using CMS.Ui.Util;
using CMS.Business.Util;
using System.Web;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;

namespace CMS.Ralvebex.Ui
{
    [Serializable]
    public class SpeechwriteActivityRequestInvoker : IActivityRequestInvoker
    {
        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            WorkflowFeatureSession session = BusinessAdapter.Instance.GetFeature(typeof(WorkflowFeatureSession),
                "WorkflowFeatureSession") as WorkflowFeatureSession;

            // Ping failures are logged and turn into false instead of throwing.
            try { session.Ping(); } catch (Exception e) { CMSLogger.Logger.Error(e); return false; }

            WorkflowInstanceInfo instance = session.GetInstance(requestInfo.WorkflowInstanceId);
            if (instance == null)
                return false;

            // A source object that is not a case descriptor becomes null, so the dictation is sent
            // with empty subject fields.
            new SpeechwriteUtil().NewDictation(instance.SourceObject as CMS.Business.DataDriven.ICaseInfoDescriptor, Guid.Empty);

            return true;
        }
    }
}
