using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace SelbeRa.SmartClient.Accounting.Report.Constants
{
    /// <summary>
    /// String constant names for all the EventTopicNames for commands and tasks in this environment.
    /// </summary>
    public class EventTopicNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.EventTopicNames
    {
    }
}
