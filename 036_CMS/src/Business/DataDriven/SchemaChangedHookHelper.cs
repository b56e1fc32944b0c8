/*
 * Loads every plugin implementing ISchemaChangedHook once, in the static constructor, and hands
 * each schema change, a model id and user id, to all of them in load order.
 */
using System.Collections.Generic;
using CMS.Business.Plugin;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Set of helper methods for the Schema Changed Hook Plugin
    /// </summary>
    public static class SchemaChangedHookHelper
    {
        private static List<ISchemaChangedHook> hooks;

        /// <summary>
        /// Runs once, before the first call to RunSchemaChangedHook; hooks installed after that are
        /// not picked up.
        /// </summary>
        static SchemaChangedHookHelper()
        {
            hooks = new List<ISchemaChangedHook>();
            PluginManager pluginManager = new PluginManager();
            pluginManager.InterfacePlugin = true;
            pluginManager.PluginType = typeof(ISchemaChangedHook);
            System.Collections.ArrayList plugins = pluginManager.GetPlugins();

            foreach (ISchemaChangedHook plugin in plugins)
            {
                hooks.Add(plugin);
            }
        }

        public static void RunSchemaChangedHook(string modelId, int userId)
        {
            foreach (ISchemaChangedHook hook in hooks)
            {
                // Null entries from the plugin list are skipped. An exception from a hook is not
                // caught here, so it stops the loop and reaches the caller.
                if (hook == null)
                {
                    continue;
                }
                hook.NotifySchemaChanged(modelId, userId);
            }
        }

    }
}
