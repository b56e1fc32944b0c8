/*
 * Lazily creates a single plugin manager that, on construction, loads the plugins implementing
 * IDocumentStoragePlugin and keeps the enabled ones.
 */
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Plugin;

namespace CalnoTec
{
    public class DocumentStoragePluginManager : PluginManager
    {
        private static DocumentStoragePluginManager _instance;
        public static DocumentStoragePluginManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DocumentStoragePluginManager();
                }
                return _instance;

            }
        }

        public List<IDocumentStoragePlugin> enabledPlugins = new List<IDocumentStoragePlugin>();

        private DocumentStoragePluginManager()
        {
            this.GetPlugins();
        }

        public override ArrayList GetPlugins()
        {
            // The plugin type and interface flag are set before the base lookup runs. The returned
            // list holds all plugins, enabled or not, while only enabled ones are added to
            // enabledPlugins.
            this.PluginType = typeof(IDocumentStoragePlugin);
            this.InterfacePlugin = true;
            ArrayList plugins = base.GetPlugins();
            foreach (IDocumentStoragePlugin plugin in plugins)
            {
                if (plugin.IsEnabled)
                {
                    enabledPlugins.Add(plugin);
                }
            }
            return plugins;

        }

        public bool PluginPresent
        {

            get
            {
                // A storage plugin counts as present only when exactly one is enabled; with none
                // or several, Plugin returns null.
                return enabledPlugins.Count == 1;
            }
        }

        public IDocumentStoragePlugin Plugin
        {
            get
            {
                return (PluginPresent == false) ? null
                    : enabledPlugins[0];
            }
        }
    }
}
