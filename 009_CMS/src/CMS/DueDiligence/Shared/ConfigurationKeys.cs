/*
 * Holds the configuration key string for the due diligence enabled setting.
 */
namespace CMS.DueDiligence.Shared
{
    public class ConfigurationKeys
    {
        public static string DUEDILIGENCEENABLED = "cms.duediligence.enabled";
    }
}
