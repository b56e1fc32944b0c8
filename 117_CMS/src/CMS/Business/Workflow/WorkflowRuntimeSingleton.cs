using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Workflow.Runtime;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Config;

namespace CMS.Business.Workflow
{
	/// <summary>
	/// Simple singleton class to allow access to the runtime.
	/// </summary>
	public class WorkflowRuntimeSingleton
	{
        /// <summary>
        /// Static holder for the one WorkflowRuntime shared in this AppDomain. Runtime is null
        /// until something sets it, and set replaces it with no synchronization.
        /// </summary>
        public WorkflowRuntimeSingleton()
		{
		}

		private static WorkflowRuntime runtime;

		/// <summary>
		/// The WorkflowRuntime object.
		/// </summary>
		public static WorkflowRuntime Runtime
		{
			get { return runtime; }
			set { runtime = value; }
		}
	}
}
