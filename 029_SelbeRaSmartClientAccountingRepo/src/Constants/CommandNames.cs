using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace SelbeRa.SmartClient.Accounting.Report.Constants
{
    /// <summary>
    /// String constant names for all the ApplicationCommands in this environment.
    /// </summary>
    public class CommandNames : LANBEREX.SmartClient.Accounting.Constants.CommandNames
    {
        /// <summary>
        /// The test view command.
        /// </summary>
        public const string TestView = "O:TestView";
    }
}
