/*
 * Gives one shared list of every plugin that implements IGenericClientProvider. The instance is
 * created on first access, and its constructor asks a PluginManager for the plugins of that
 * interface type. The list is filled once, so plugins registered after the first access are not
 * picked up.
 */
using System.Collections.Generic;

using CMS.Business.Plugin;

namespace CMS.Ui.Client.MenuItems
{
    // exposes all registered plugins which implement the IGenericClientProvider interface
    public class GenericClientProviders
    {
        /// <summary>
        /// Stays null until Instance is first read; later reads return the same object.
        /// </summary>
        private static GenericClientProviders _genericClientProviders;
        
        public List<IGenericClientProvider> Providers
        {
            get; private set;
        }

        public static GenericClientProviders Instance
        {
            get
            {
                if (_genericClientProviders == null)
                {
                    _genericClientProviders = new GenericClientProviders();
                }
                return _genericClientProviders;
            }
        }
        
        private GenericClientProviders() 
        {
            Providers = new List<IGenericClientProvider>();

            PluginManager pluginManager = new PluginManager();
            // InterfacePlugin and PluginType are set before GetPlugins so the manager searches for
            // implementations of this interface.
            pluginManager.InterfacePlugin = true;
            pluginManager.PluginType = typeof(IGenericClientProvider);
            foreach (IGenericClientProvider provider in pluginManager.GetPlugins())
            {
                Providers.Add(provider);
            }
        }
    }
}
