/*
 * Declares a feature plugin whose name is Brief Templates and whose version is 1.0.
 */
using CMS.Business.Feature.Shared;

namespace CMS.Feature_Plugins
{
    public class BriefTemplatesFeaturePlugin : IFeaturePlugin
    {
        public string Name => "Brief Templates";

        public string Version => "1.0";
    }
}
