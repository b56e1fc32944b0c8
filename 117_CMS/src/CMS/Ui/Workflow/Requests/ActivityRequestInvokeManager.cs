/*
 * Singleton created eagerly that runs an activity request. It loads the invoker class named on the
 * request by reflection, creates it with its parameterless constructor and passes the request on.
 * The request is passed by ref, so the invoker may replace it. Any failure is logged and returns
 * false instead of throwing.
 */
using System;
using CMS.Business.Util;
using CMS.Business.Workflow.Requests;

namespace CMS.Ui.Workflow.Requests
{
  public class ActivityRequestInvokeManager
  {

    public static ActivityRequestInvokeManager Instance
    {
      get { return instance; }
    }
    private static ActivityRequestInvokeManager instance = new ActivityRequestInvokeManager();

    private ActivityRequestInvokeManager()
    {
    }

    public bool Invoke(ref IActivityRequestInfo requestInfo)
    {
      try
      {
        CMSLogger.Logger.DebugFormat("Invoking {0}:{1}", requestInfo.ID, requestInfo.Name);
        // If the class name does not resolve, type is null and CreateInstance throws
        // ArgumentNullException, which the catch below turns into false.
        Type type = Type.GetType(requestInfo.ActivityRequestInvokerClassname);
        IActivityRequestInvoker invoker = Activator.CreateInstance(type) as IActivityRequestInvoker;

        // This is reached when the class exists but does not implement IActivityRequestInvoker.
        if (null == invoker)
        {
          CMSLogger.Logger.Error(string.Format("It was not possible to load the Invoker for class {0}", requestInfo.ActivityRequestInvokerClassname));
          return false;
        }
        return invoker.Invoke(ref requestInfo);
      }
      catch (Exception x)
      {
        CMSLogger.Logger.Error(x);
        return false;
      }
    }


  }
}
