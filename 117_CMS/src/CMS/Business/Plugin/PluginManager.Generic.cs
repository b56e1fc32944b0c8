/*
 * Wraps PluginLoader.Get for one plugin type and keeps the created instances, so later GetPlugins
 * calls return the same list. PluginType and InterfacePlugin choose the search and must be set
 * before the first GetPlugins call, because changing them later does not clear the cache.
 * ReloadPlugins forces a fresh search and new instances.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Util;

namespace CMS.Business.Plugin
{
    /// <summary>
    /// Creates and caches the plugins of a given type
    /// </summary>
    public class PluginManager<T>
    {
        public Type PluginType
        {
            get { return pluginType; }
            set { pluginType = value; }
        }

        public bool InterfacePlugin
        {
            get { return interfacePlugin; }
            set { interfacePlugin = value; }
        }

        protected Type pluginType = null;
        protected bool interfacePlugin = true;
        protected List<T> pluginCache = null;

        public PluginManager()
        {
        }

        public virtual List<T> GetPlugins()
        {
            // Falls back to T itself when no type was set, logging a warning.
            if (PluginType == null)
            {
                PluginType = typeof(T);
                CMSLogger.Logger.Warn("The plugin type " + PluginType.FullName + " was not set, so setting to default");
            }

            if (pluginCache == null)
            {
                pluginCache = PluginLoader.Get<T>(pluginType, interfacePlugin, false);
            }

            return pluginCache;
        }

        public void ReloadPlugins()
        {
            pluginCache = PluginLoader.Get<T>(pluginType, interfacePlugin, true);
        }
    }
}
