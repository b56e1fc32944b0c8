using System;

using CMS.Business.Plugin;
using CMS.Business.Util;


namespace CMS.Ui.Case.Profile
{
    /// <summary>
    /// Case Profile Plugin Manager.
    /// </summary>
    public class CaseProfilePluginManager : ACaseProfilePluginManager
    {
        public static CaseProfilePluginManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Returns a list of profile plugins supported by this manager.
        /// </summary>
        /// <returns>a list of supported profile plugin types.</returns>
        public override ICaseProfilePlugin[] GetCaseProfilePlugins()
        {
            // The profile plugins are copied into a new array, so callers can change the result
            // without touching the manager's collection.
            ICaseProfilePlugin[] results = new ICaseProfilePlugin[this.profilePlugins.Values.Count];
            this.profilePlugins.Values.CopyTo(results, 0);
            
            return results;
        }
        
        /// <summary>
        /// A single shared instance is created when the type is initialised and is reached through
        /// Instance.
        /// </summary>
        private static CaseProfilePluginManager instance = new CaseProfilePluginManager();
    }
}
