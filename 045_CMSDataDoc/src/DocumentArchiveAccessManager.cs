/*
 * Chooses the archive tier that Instance returns, once, in the static constructor: a plugin whose
 * SourceName matches the configured integration source (ignoring case), otherwise the built-in
 * DocumentArchiveTier.
 */
using System.Collections.Generic;
using CMS.Business.Plugin;
using CMS.Config;


namespace CMS.Data.Doc
{
    /// <summary>
    /// Access point for Custom Integration with Document Archive Tier
    /// </summary>
    public class DocumentArchiveAccessManager
    {
        /// <summary>
        /// The singleton instance.
        /// 
        /// Allows a custom Handler instance to be loaded
        /// </summary>
        private static IDocumentArchiveTier instance;

        public static IDocumentArchiveTier Instance
        {
            // Never null once the static constructor has run, because every branch ends with a
            // tier assigned.
            get { return instance; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        static DocumentArchiveAccessManager()
        {
            List<IDocumentArchiveTier> plugins = (new PluginManager<IDocumentArchiveTier>()).GetPlugins();

            if (plugins.Count == 0)
            {
                instance = new DocumentArchiveTier();
            }
            else
            {
                foreach (var p in plugins)
                {
                    // Built-in tiers found among the plugins are skipped, so only a custom tier
                    // can match the configured source.
                    if (p is DocumentArchiveTier)
                        continue;
                    if (string.Compare(p.SourceName, CMSConfigurationSettings.GetConfigString("cms.archive.custom.integrationsource", string.Empty), true) == 0)
                    {
                        instance = p;
                        // The first matching plugin wins, and any later plugin with the same name
                        // is ignored.
                        break;
                    }
                }

                if (instance == null)
                {
                    instance = new DocumentArchiveTier();
                }

            }
        }
    }
}
