/*
 * Three workflow request invokers, each taking an IActivityRequestInfo by ref and returning true
 * to let the workflow continue or false to cancel the request. One starts an external program from
 * a three-entry string list and can wait for it with a configurable timeout. The other two show a
 * Yes/No/Cancel message box titled with the current domain and store Yes as true or No as false in
 * requestInfo.Result. The stop confirmation first pings the resolved WorkflowFeatureSession and
 * cancels without asking when that ping reports false.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;

using CMS.Config;

namespace CMS.Business.Workflow.Requests
{
  [Serializable]
  public class StartProgramActivityRequestInvoker : IActivityRequestInvoker
  {
    public bool Invoke(ref IActivityRequestInfo requestInfo)
    {
      StringListActivityRequestData stringList = requestInfo.Data as StringListActivityRequestData;
      // The list must hold exactly three entries: a wait flag parsed by Convert.ToBoolean (for
      // example "true" or "False"), the executable path and its argument string; any other shape
      // is skipped and still reported as success.
      if ((stringList == null) || (stringList.List.Count != 3))
        return true; // nothing to do

      // Parse out file name and arguments to start program with
      bool waitForProcessComplete = Convert.ToBoolean(stringList.List[0]);
      string fileName = stringList.List[1];
      string fileArguments = stringList.List[2];

      // Spawn the executable;
      try
      {
        // Start process and wait for it to complete
        System.Diagnostics.Process process = new System.Diagnostics.Process();
        process.StartInfo.FileName = fileName;
        process.StartInfo.Arguments = fileArguments;
        process.Start();
        if (waitForProcessComplete)
        {
          // The timeout is read in milliseconds from the cms.workflow.waitforexit.timeout setting
          // and defaults to 360000; when it elapses the process keeps running and only a warning
          // is logged.
          if (!process.WaitForExit(CMSConfigurationSettings.RemoteAppSettings.GetConfigInt("cms.workflow.waitforexit.timeout", 6 * 60 * 1000))) // default to six minutes
          {
            CMSLogger.Logger.WarnFormat("{0} did not completed within the wait period", requestInfo.Name); // log not completing
          }
        }
      }
      catch (Exception ex)
      {
        // Start and wait failures are logged, not rethrown, so the invoker returns true whether or
        // not the program ran.
        CMSLogger.Logger.Warn(ex);
      }

      return true;
    }
  }

  [Serializable]
  public class StopActivityRequestInvoker: IActivityRequestInvoker
  {
    public bool Invoke(ref IActivityRequestInfo requestInfo)
    {
      // First, gather any pending remote interaction
      CMS.Business.Workflow.WorkflowFeatureSession wfSession;
      wfSession = SessionResolver.Resolve(typeof(CMS.Business.Workflow.WorkflowFeatureSession), "WorkflowFeatureSession") as CMS.Business.Workflow.WorkflowFeatureSession;
      try
      {
        // A null session skips this check, and a Ping that throws is ignored so the confirmation
        // is still shown.
        if ((wfSession != null) && (wfSession.Ping() == false))
          return false;
      }
      catch (Exception)
      {
      }

      // Pop a warning to the user to confirm
      string message = string.Format ("The following confirmation of a workflow Stop has been requested:\n\n{0}\n\nDo you confirm that the workflow should be stopped at this time?", requestInfo.Name);
      DialogResult result = MessageBox.Show(message, string.Format("{0} - Stop Workflow Confirmation", CMS.Business.Domain.DomainManager.Instance.Domain), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
      if (DialogResult.Cancel == result)
      {
        // Cancel this request and do not continue responding
        // to any upcoming events.
        return false;
      }

      // Store result into activity request info
      requestInfo.Result = (result == DialogResult.Yes);
      return true;
    }
  }

  [Serializable]
  public class YesNoCancelMessageBoxActivityRequestInvoker: IActivityRequestInvoker
  {
    public bool Invoke(ref IActivityRequestInfo requestInfo)
    {
      // Verify data object was set in the request itself
      string message = requestInfo.Data as string;
      // Any payload that is not a string, including null, cancels the request without showing a
      // box.
      if (message == null)
        return false;

      // Pop the message box with provided message
      DialogResult result = MessageBox.Show(message, string.Format("{0} - {1}", CMS.Business.Domain.DomainManager.Instance.Domain, requestInfo.Name), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
      if (DialogResult.Cancel == result)
      {
        // Cancel this request and do not continue responding
        // to any upcoming events.
        return false;
      }

      // Store result into activity request info
      requestInfo.Result = (result == DialogResult.Yes);
      return true;

    }
  }
}
