using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace SelbeRa.SmartClient.Accounting.Report.Constants
{
    /// <summary>
    /// String constant names for all the configuration settings in this environment.
    /// </summary>
    public class ConfigurationNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.ConfigurationNames
    {

    }
}
