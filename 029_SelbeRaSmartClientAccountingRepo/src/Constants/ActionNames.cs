using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace SelbeRa.SmartClient.Accounting.Report.Constants
{
    /// <summary>
    /// String constant names for all the ApplicationActions in this environment.
    /// </summary>
    public class ActionNames : LANBEREX.SmartClient.Accounting.Constants.ActionNames
    {
        /// <summary>
        /// The test view action.
        /// </summary>
        public const string TestView = "O:TestView";

    }
}
