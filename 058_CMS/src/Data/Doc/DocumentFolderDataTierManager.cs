/*
 * Chooses once, in the static constructor, which IRootFolderManager Instance returns. That is a
 * plugin whose name matches the cms.archive.custom.datatier setting, or
 * DocumentFolderDataTier.Instance otherwise.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using CMS.Business;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using Newtonsoft.Json;
using System.Runtime.Serialization.Json;

namespace CMS.Data.Doc
{
    public class DocumentFolderDataTierManager    { 

        private static IRootFolderManager instance;

        static DocumentFolderDataTierManager()
        {
            instance = null;
            IList<IRootFolderManager> plugins = (new CMS.Business.Plugin.PluginManager<IRootFolderManager>()).GetPlugins();
            if (plugins.Count == 0)
            {
                instance = DocumentFolderDataTier.Instance;
            }
            else
            {
                foreach (IRootFolderManager plugin in plugins)
                {
                    // A plugin that is a DocumentDataTier is skipped and can never be chosen.
                    if (plugin is DocumentDataTier) // For internal registration, ignore.
                        continue;

                    CMS.Business.Plugin.IPlugin pluginInstance = plugin as CMS.Business.Plugin.IPlugin;
                    // Names are compared case-insensitively, and the first match wins.
                    if (pluginInstance != null && (string.Compare(pluginInstance.PluginInstance.Name, CMS.Config.CMSConfigurationSettings.GetConfigString("cms.archive.custom.datatier", string.Empty), true) == 0))
                    {
                        instance = plugin;
                        break;
                    }
                }
                // With no match, including when every plugin was skipped, the built-in tier is
                // used.
                if(instance is null)
                    instance = DocumentFolderDataTier.Instance;
            }
        }

        public static IRootFolderManager Instance
        {
            get { return instance; }
        }
    }
}
