/*
 * Non-generic front over PluginManager<object> that forwards the type and search settings and
 * returns the plugins as an ArrayList.
 */
using System;
using System.Collections;

namespace CMS.Business.Plugin
{
    /// <summary>
    /// Non generic wrapper around the generic plugin manager
    /// </summary>
    public class PluginManager
    {
        private PluginManager<object> inner = null;

        public PluginManager()
        {
            inner = new PluginManager<object>();
        }

        public Type PluginType
        {
            get { return inner.PluginType; }
            set { inner.PluginType = value; }
        }

        public bool InterfacePlugin
        {
            get { return inner.InterfacePlugin; }
            set { inner.InterfacePlugin = value; }
        }

        /// <summary>
        /// Fills a new ArrayList on each call, so changes to it leave the inner cache alone, though
        /// the plugin objects in it are shared.
        /// </summary>
        public virtual ArrayList GetPlugins()
        {
            ArrayList plugins = new ArrayList();
            foreach (object plugin in inner.GetPlugins())
            {
                plugins.Add(plugin);
            }
            return plugins;
        }
    }
}
