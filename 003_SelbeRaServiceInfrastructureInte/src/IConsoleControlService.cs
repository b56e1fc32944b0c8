using System.ServiceModel;

namespace SelbeRa.Service.Infrastructure.Interface
{
	/// <summary>
	/// RegisterModule carries no OperationContract, so it is only callable in process, not through
	/// the WCF contract.
	/// </summary>
	[ServiceContract]
	public interface IConsoleControlService
	{
		/// <summary>
		/// Run the console command
		/// </summary>
		/// <param name="task">Name of task eg install</param>
		/// <param name="args">Simple list of arguments, inc task name as first item</param>
		/// <param name="message">Returned message from task</param>
		/// <returns></returns>
		[OperationContract]
		int RunCommand(string task, string[] args, out string message);

		/// <summary>
		/// Register a module in the central location
		/// </summary>
		/// <param name="module">module instance to register</param>
		void RegisterModule(IConsoleModule module);
	}
}
