/*
 * Lazily creates one shared cache whose constructor asks a PluginManager for the plugins
 * implementing IUiObjectLocater and exposes the resulting list through Locaters.
 */
using System;
using CMS.Business.Plugin;
using CMS.Business.Util;
using System.Collections;

namespace CMS.Ui
{
    /// <summary>
    /// Uses Singleton pattern to load the IUiObjectLocater plugins
    /// </summary>
    public class UiObjectLocaterCache
    {
        private static UiObjectLocaterCache _instance = null;
        public static UiObjectLocaterCache Instance
        {
            get
            {
                // The instance is kept even if loading failed, so a failed load is never retried
                // for the life of the process.
                if (_instance == null)
                {
                    _instance = new UiObjectLocaterCache();
                }
                return _instance;
            }
        }

        #region Attributes
        /// <summary>
        /// Field initializers run before the constructor, so if loading throws, Locaters still
        /// returns this empty list rather than null.
        /// </summary>
        ArrayList _plugins = new ArrayList();
        #endregion

        #region Properties
        public ArrayList Locaters { get => _plugins; }
        #endregion
        #region Constructors
        private UiObjectLocaterCache()
        {
            GetPlugins();
        }
        #endregion

        #region Private
        private void GetPlugins()
        {
            try
            {
                PluginManager pm = new PluginManager();
                pm.InterfacePlugin = true;
                pm.PluginType = typeof(IUiObjectLocater);
                _plugins = pm.GetPlugins();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }
        #endregion

    }
}
