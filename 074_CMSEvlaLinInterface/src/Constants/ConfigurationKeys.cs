/*
 * Defines the configuration key names for the Open XML document engine switches (enabled flag,
 * debug mode and extension type name) and for the integration dashboard flag. All four share one
 * dotted prefix, and because they are consts their text is compiled into each caller.
 */
namespace CMS.EvlaLin.Interface.Constants
{
    public class ConfigurationKeys
    {
        /// <summary>
        /// This configuration key determines if the open xml engine is enabled.
        /// </summary>
        public const string OpenXmlEngineEnabled = "ixmevex.documents.openxml.enabled";

        /// <summary>
        /// This configuration key determines the enable debug mode for the open xml engine.
        /// </summary>
        public const string OpenXmlEngineDebug = "ixmevex.documents.openxml.debug";

        /// <summary>
        /// This configuration key determines the type name of the open xml engine extension.
        /// </summary>
        public const string OpenXmlEngineExtension = "ixmevex.documents.openxml.extensiontypename";

        /// <summary>
        /// This configuration key determines if CMS Integration Dashboard feature is enabled.
        /// </summary>
        public const string DashboardEnabledKey = "ixmevex.integration.dashboard.enabled";
    }
}
