using System;

using CMS.Business.Doc;
using CMS.Business.Workflow.Requests;
using CMS.Data.Workflow;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;

using CMS.Business.Workflow;

namespace CMS.Business.Workflow.Requests.HotDocs
{
	[Serializable]
	public class CreateHotDocsPrecedentActivityRequestInfo : AActivityRequestInfo
	{
		public CreateHotDocsPrecedentActivityRequestInfo ()
		{
			this.DataFactory = ActivityRequestDataHotDocsPrecedentFactory.Instance;
			// The invoker is resolved by this assembly-qualified name, so renaming the class or
			// assembly breaks request execution.
			this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.HotDocs.CreateHotDocsPrecedentActivityRequestInvoker, HotDocsUiLibrary";
		}

		public CreateHotDocsPrecedentActivityRequestInfo (int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo,
			string template, string folder) : base (requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, 
			ActivityRequestDataHotDocsPrecedentFactory.Instance)
		{
			this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.HotDocs.CreateHotDocsPrecedentActivityRequestInvoker, HotDocsUiLibrary";
			Data = new HotDocsPrecedentActivityRequestData (template, folder);
		}

		/// <summary>
		/// This is used to get the class name used in the ModelManagement.PackageManifest
		/// Also used to get the classname used in the ActivityManager.Instance.GetActivityRequestFactory( context.Classname = 
		/// <see cref="CMS.Business.Workflow.Requests.ActivityRequestInfoFactory.GetActivityRequestFactory" />
		/// 
		/// the HotDocsWorkflowDesignInfra.xml sets a standard for this.
		/// </summary>
		public override string ModelId
		{
			get
			{
				// This id must match the one registered for the request factory and package
				// manifest. Changing it orphans stored requests.
				return "oe.hotdocsprecedentrequest";
			}
		}
	}
}
