namespace SelbeRa.Service.Infrastructure.Interface
{
	/// <summary>
	/// Implement this interface for any task to be available via the console commandline
	/// </summary>
	public interface IConsoleModule
	{
		/// <summary>
		/// name of the task eg install, upgradedb, cleardb etc
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Description of the task
		/// </summary>
		string Description { get; }

		/// <summary>
		/// 	Run the task
		/// </summary>
		/// <param name="args"></param>
		/// <param name="message">Human readable message about results</param>
		/// <returns>Exit code - 0 for success, anything else is an error</returns>
		int Process(string[] args, out string message);


		/// <param name="args">Simple provided in command-line</param>
		/// <param name="errorMessage">optional error message explaining the problem/param that is invalid. Will be displayed next to the command-line exception dialog box if validation false</param>
		/// <returns></returns>
		bool AreArgsValid(string[] args, out string errorMessage);

	}
}
