using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Workflow.Runtime;
using TALDAREN.Business.FLL;
using TALDAREN.Business.Exceptions;
using TALDAREN.Business.Schema;
using TALDAREN.Business.Util;
using TALDAREN.Business.Workflow;
using TALDAREN.Config;
using TALDAREN.Util.Logger;

namespace TALDAREN.Business.Workflow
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
