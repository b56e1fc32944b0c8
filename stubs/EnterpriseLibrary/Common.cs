// Stand-in for Enterprise Library's Common block (Microsoft.Practices.EnterpriseLibrary.Common):
// the program's configuration as the source of the caching and exception handling settings.
using System.Configuration;
using System.Xml;

namespace Microsoft.Practices.EnterpriseLibrary.Common
{
    /// <summary>
    /// Reads a section of the configuration ("cachingConfiguration", "exceptionHandling") as its XML;
    /// the App.config declares those sections with this type.
    /// </summary>
    public class XmlSectionHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            return section;
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    public interface IConfigurationSource
    {
        /// <summary>The named section as read by its handler, or null when the configuration has none.</summary>
        object GetSection(string sectionName);
    }

    public static class ConfigurationSourceFactory
    {
        /// <summary>The program's own configuration file.</summary>
        public static IConfigurationSource Create()
        {
            return new SystemConfigurationSource();
        }
    }

    internal class SystemConfigurationSource : IConfigurationSource
    {
        public object GetSection(string sectionName)
        {
            return ConfigurationManager.GetSection(sectionName);
        }
    }
}
