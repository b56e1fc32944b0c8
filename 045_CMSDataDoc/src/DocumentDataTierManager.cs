using System.Collections.Generic;
using CMS.Business.Plugin;
using CMS.Config;
using CMS.Business.Util;

namespace CMS.Data.Doc
{
    /// <summary>
    /// DataAccess point for Custom Integration with Document DataTier
    /// </summary>
    public class DocumentDataTierManager
    {
        /// <summary>
        /// UID to utilize for concurrency checks
        /// </summary>
        public const string DOC_UID = "doc";
        /// <summary>
        /// Used for concurrency checks on document versions, as DOC_UID is for documents.
        /// </summary>
        public const string DOC_VER_UID = "doc_ver";

        /// <summary>
        /// The singleton instance.
        /// 
        /// Allows a custom Handler instance to be loaded
        /// </summary>
        private static IDocumentDataTier instance;

        /// <summary>
        /// Chooses the data tier once, in the same way as the archive access manager.
        /// </summary>
        static DocumentDataTierManager()
        {
            instance = null;
            List<IDocumentDataTier> plugins =
                (new PluginManager<IDocumentDataTier>()).GetPlugins();

            if (plugins.Count == 0)
            {
                instance = new DocumentDataTier();
            }
            else
            {
                foreach (var p in plugins)
                {
                    // The built-in tier is skipped so only a custom plugin can match the
                    // configured source.
                    if (p is DocumentDataTier)
                        continue;
                    // Shares the source setting with the archive manager, so one setting picks
                    // both custom tiers.
                    if (string.Compare(p.SourceName, CMSConfigurationSettings.GetConfigString("cms.archive.custom.integrationsource", string.Empty), true) == 0)
                    {
                        instance = p;
                        // Only a custom plugin runs database validation, and before it is
                        // published; an exception here fails the type initializer, so every later
                        // use of this class fails too.
                        instance.DoDatabaseValidation();
                        break;
                    }
                }

                // Falls back to the built-in tier when nothing matched.
                if (instance == null)
                {
                    instance = new DocumentDataTier();
                }
            }
        }

        /// <summary>
        /// Accessor point to the server-side Data Tier.
        /// </summary>
        public static IDocumentDataTier Instance
        {
            get { return instance; }
        }
    }
}
