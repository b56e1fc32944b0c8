/*
 * Loads the authentication hook plugins once, when the class is first used, and fans user, role,
 * logon and user group lifecycle events out to them. The static constructor asks PluginManager for
 * plugins with IAuthenticateHook as the plugin type and keeps them in one shared list. Each Run
 * method walks that list in load order and calls the matching hook method with the object it was
 * given. Nothing is added to or removed from the list after loading. Pre and post calls are not
 * paired here, because callers invoke each Run method on its own.
 */
using CMS.Business.Exceptions;
using CMS.Business.Plugin;
using CMS.Business.Util;
using System.Collections.Generic;

namespace CMS.Business.User
{
    /// <summary>
    /// Helper class to implement the authentication hooks.
    /// </summary>
    public static class AuthenticationHookHelper
    {
        /// <summary>
        /// Filled only by the static constructor and read by every Run method. Its order is the
        /// order GetPlugins returned the plugins, which is also the order in which hooks are
        /// called.
        /// </summary>
        private static List<IAuthenticateHook> aHooks;

        /// <summary>
        /// Static constructor.
        /// </summary>
        static AuthenticationHookHelper()
        {
            // The static constructor runs once, before the first use of the class. If anything in
            // it throws, the type cannot be initialized and every later call throws
            // TypeInitializationException.
            aHooks = new List<IAuthenticateHook>();

            //Load the Plugins that implemente this interface.
            PluginManager pluginManager = new PluginManager();
            // Both properties are set before GetPlugins is called, so the query runs with
            // InterfacePlugin and the IAuthenticateHook type in place.
            pluginManager.InterfacePlugin   = true;            
            pluginManager.PluginType = typeof(IAuthenticateHook);
            
            // foreach casts each returned element to IAuthenticateHook unless the sequence is
            // already typed that way. An element of another type would then throw
            // InvalidCastException here and fail type initialization.
            foreach (IAuthenticateHook plugin in pluginManager.GetPlugins())
            {
                // Duplicates are not filtered, so a plugin returned twice receives every event
                // twice.
                aHooks.Add(plugin);
            }
        }


        #region Hooks
        /// <summary>
        /// PreCreateUserHook
        /// </summary>
        /// <param name="userInfo"></param>
        public static void RunPreCreateUserHook(IUserInfo userInfo)
        {
            // With no plugins loaded the list is empty, and each Run method returns without doing
            // anything.
            foreach (IAuthenticateHook hook in aHooks)
            {
                // Null entries are not filtered out at load time, so this check passes over them
                // and one empty slot does not stop the remaining hooks.
                if (hook == null)
                    continue;
                // Hooks run one after another on the calling thread. An exception from a hook
                // propagates to the caller, and the hooks after it are not called for this event.
                hook.PreCreateUserHook(userInfo);
            }
        }

        /// <summary>
        /// PostCreateUserHook
        /// </summary>
        /// <param name="userInfo"></param>
        public static void RunPostCreateUserHook(IUserInfo userInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                // The same userInfo reference goes to every hook. A change one hook makes through
                // its members is visible to the hooks after it and to the caller.
                hook.PostCreateUserHook(userInfo);
            }
        }

        /// <summary>
        /// PreUpdateUserHook
        /// </summary>
        /// <param name="userInfo"></param>
        public static void RunPreUpdateUserHook(IUserInfo userInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                // Each Run method repeats the same loop with a different hook method. A new event
                // therefore needs both a member on IAuthenticateHook and a matching Run method
                // here.
                hook.PreUpdateUserHook(userInfo);
            }
        }

        /// <summary>
        /// PostUpdateUserHook
        /// </summary>
        /// <param name="userInfo"></param>
        public static void RunPostUpdateUserHook(IUserInfo userInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                hook.PostUpdateUserHook(userInfo);
            }
        }

        /// <summary>
        /// PreDeleteUserHook
        /// </summary>
        /// <param name="userInfo"></param>
        public static void RunPreDeleteUserHook(IUserInfo userInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                hook.PreDeleteUserHook(userInfo);
            }
        }

        /// <summary>
        /// PostDeleteUserHook
        /// </summary>
        /// <param name="userInfo"></param>
        public static void RunPostDeleteUserHook(IUserInfo userInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                hook.PostDeleteUserHook(userInfo);
            }
        }

        /// <summary>
        /// PreCreateRoleHook
        /// </summary>
        /// <param name="roleInfo"></param>
        public static void RunPreCreateRoleHook(IUserRoleInfo roleInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                // Role events take an IUserRoleInfo but follow the same order, null skipping and
                // exception behaviour as the user events.
                hook.PreCreateRoleHook(roleInfo);
            }
        }

        /// <summary>
        /// PostCreateRoleHook
        /// </summary>
        /// <param name="roleInfo"></param>
        public static void RunPostCreateRoleHook(IUserRoleInfo roleInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                hook.PostCreateRoleHook(roleInfo);
            }
        }

        /// <summary>
        /// PreUpdateRoleHook
        /// </summary>
        /// <param name="roleInfo"></param>
        public static void RunPreUpdateRoleHook(IUserRoleInfo roleInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                hook.PreUpdateRoleHook(roleInfo);
            }
        }

        /// <summary>
        /// PostUpdateRoleHook
        /// </summary>
        /// <param name="roleInfo"></param>
        public static void RunPostUpdateRoleHook(IUserRoleInfo roleInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                hook.PostUpdateRoleHook(roleInfo);
            }
        }

        /// <summary>
        /// PreDeleteRoleHook
        /// </summary>
        /// <param name="roleInfo"></param>
        public static void RunPreDeleteRoleHook(IUserRoleInfo roleInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                // Nothing here records whether the Pre call ran. Calling Post without Pre, or Pre
                // without a following Post after a failure, is left to the caller.
                hook.PreDeleteRoleHook(roleInfo);
            }
        }

        /// <summary>
        /// PostDeleteRoleHook
        /// </summary>
        /// <param name="roleInfo"></param>
        public static void RunPostDeleteRoleHook(IUserRoleInfo roleInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                hook.PostDeleteRoleHook(roleInfo);
            }
        }

        /// <summary>
        /// RunPreLogonHook
        /// </summary>
        /// <param name="userInfo"></param>
        public static void RunPreLogonHook(IUserInfo userInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                // Logon and logoff hooks receive the IUserInfo passed in and run in the same list
                // order as every other event.
                hook.PreLogonHook(userInfo);
            }
        }

        /// <summary>
        /// RunPostLogonHook
        /// </summary>
        /// <param name="userInfo"></param>
        public static void RunPostLogonHook(IUserInfo userInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                hook.PostLogonHook(userInfo);
            }
        }

        /// <summary>
        /// RunPreLogoffHook
        /// </summary>
        /// <param name="userInfo"></param>
        public static void RunPreLogoffHook(IUserInfo userInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                hook.PreLogoffHook(userInfo);
            }
        }

        /// <summary>
        /// RunPostLogoffHook
        /// </summary>
        /// <param name="userInfo"></param>
        public static void RunPostLogoffHook(IUserInfo userInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                hook.PostLogoffHook(userInfo);
            }
        }

        #region User Group methods
        /// <summary>
        /// RunPreCreateUserGroupHook
        /// </summary>
        /// <param name="userGroupInfo"></param>
        public static void RunPreCreateUserGroupHook(IUserGroupInfo userGroupInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                // User group events take an IUserGroupInfo and use the same loop as the user and
                // role events.
                hook.PreCreateUserGroupHook(userGroupInfo);
            }
        }

        /// <summary>
        /// RunPostCreateUserGroupHook
        /// </summary>
        /// <param name="userGroupInfo"></param>
        public static void RunPostCreateUserGroupHook(IUserGroupInfo userGroupInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                hook.PostCreateUserGroupHook(userGroupInfo);
            }
        }

        /// <summary>
        /// RunPreUpdateUserGroupHook
        /// </summary>
        /// <param name="userGroupInfo"></param>
        public static void RunPreUpdateUserGroupHook(IUserGroupInfo userGroupInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                hook.PreUpdateUserGroupHook(userGroupInfo);
            }
        }

        /// <summary>
        /// RunPostUpdateUserGroupHook
        /// </summary>
        /// <param name="userGroupInfo"></param>
        public static void RunPostUpdateUserGroupHook(IUserGroupInfo userGroupInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                hook.PostUpdateUserGroupHook(userGroupInfo);
            }
        }

        /// <summary>
        /// RunPreDeleteUserGroupHook
        /// </summary>
        /// <param name="userGroupInfo"></param>
        public static void RunPreDeleteUserGroupHook(IUserGroupInfo userGroupInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                hook.PreDeleteUserGroupHook(userGroupInfo);
            }
        }

        /// <summary>
        /// RunPostDeleteUserGroupHook
        /// </summary>
        /// <param name="userGroupInfo"></param>
        public static void RunPostDeleteUserGroupHook(IUserGroupInfo userGroupInfo)
        {
            foreach (IAuthenticateHook hook in aHooks)
            {
                if (hook == null)
                    continue;
                // Like every hook call here it returns nothing. A hook can act only on the group
                // object or through side effects, not by changing a result.
                hook.PostDeleteUserGroupHook(userGroupInfo);
            }
        }
        #endregion

        #endregion
    }
}
