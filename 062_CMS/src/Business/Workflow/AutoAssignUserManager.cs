/*
 * Holds one process-wide auto-assign session and forwards every user lookup to it under a lock.
 * The session is picked once, when the static instance is built. Plugins implementing
 * IAutoAssignUserSession are loaded, and the first one found that is not
 * DefaultAutoAssignUserSession replaces the default, but only when more than one plugin is found.
 */
using CMS.Business.Workflow.Activities;
using CMS.Business.Plugin;
using CMS.Business.User;
using System;
using System.Collections;

namespace CMS.Business.Workflow
{
    /// <summary>
    /// AutoAssign User Manager
    /// </summary>
    public class AutoAssignUserManager
    {
        /// <summary>
        /// Built eagerly with the type, so the plugin scan in the constructor has run before
        /// Instance is first returned.
        /// </summary>
        private static AutoAssignUserManager instance = new AutoAssignUserManager();

        /// <summary>
        /// Singleton
        /// </summary>
        public static AutoAssignUserManager Instance
        {
            get
            {
                return instance;
            }
        }

        private IAutoAssignUserSession session = null;

        /// <summary>
        /// Private Constructor
        /// </summary>
        private AutoAssignUserManager()
        {
            PluginManager pm = new PluginManager();
            pm.PluginType = typeof(IAutoAssignUserSession);
            pm.InterfacePlugin = true;

            ArrayList plugins = pm.GetPlugins();

            session = new DefaultAutoAssignUserSession();

            // With zero or one plugin found, the default session stays in place. Otherwise the
            // first non-default plugin in list order wins and the loop stops.
            if (plugins.Count > 1)
            {
                foreach (IAutoAssignUserSession iface in plugins)
                {
                    if (!(iface is DefaultAutoAssignUserSession))
                    {
                        session = iface;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Find the user that maps to this instance
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="user"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public IUserInfo Get(Guid instance, string user, string userId)
        {
            // Locking on the manager means the chosen session is called by one thread at a time,
            // whatever its own locking.
            lock (this)
            {
                return session.Get(instance, user, userId);
            }
        }
    }
}
