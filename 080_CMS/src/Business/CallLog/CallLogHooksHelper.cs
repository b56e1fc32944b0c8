using CMS.Business.User;
using CMS.Business.Util;
using System;
using System.Collections.Generic;

namespace CMS.Business.CallLog
{
    /// <summary>
    ///  Helper class for calling CallLog hooks. This class is a singleton
    ///  and automatically discovers all pluggins that implement the
    ///  ICallLogCRUDHook interface
    /// </summary>
    public class CallLogHooksHelper
    {
        /// <summary>
        /// A way of keeping track of all the plugins so we can call their hooks
        /// </summary>
        private Dictionary<string, ICallLogCRUDHook> hookCache = new Dictionary<string, ICallLogCRUDHook>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Find all the plugins that implement ICallLogCRUD interface
        /// </summary>
        private CallLogHooksHelper()
        {
            // This replaces the dictionary created by the field initializer. The new one uses the
            // default, case-sensitive comparer.
            this.hookCache = new Dictionary<string, ICallLogCRUDHook>();
            CMS.Business.Plugin.PluginManager pm = new CMS.Business.Plugin.PluginManager();
            pm.InterfacePlugin = true;
            // Only plugins implementing ICallLogCRUDHook are discovered.
            pm.PluginType = typeof(ICallLogCRUDHook);

            /// Add each plugin to the list that we have to call when the time comes
            foreach (object hook in pm.GetPlugins())
                hookCache.Add(hook.GetType().FullName, hook as ICallLogCRUDHook);
        }

        /// <summary>
        /// Created lazily on first access to Instance, so plugin discovery runs at that point.
        /// </summary>
        private static CallLogHooksHelper instance;

        /// <summary>
        /// Gets the single instance of this class
        /// </summary>
        public static CallLogHooksHelper Instance
        {
            get
            {
                if (instance == null)
                    instance = new CallLogHooksHelper();
                return instance;
            }
        }

        /// <summary>
        /// Run all plugin pre-create code
        /// </summary>
        /// <param name="callLogInfo">The new callLogInfo that is about to be created</param>
        /// <param name="userInfo">The current user info</param>
        public bool RunPreCreateHooks(CallLogInfo callLogInfo, IUserInfo userInfo)
        {
            // Hooks run in the dictionary's enumeration order. The first false return skips the
            // remaining hooks and returns false.
            foreach (ICallLogCRUDHook hook in this.hookCache.Values)
            {
                try
                {
                    bool rc = hook.PreCreateHook(callLogInfo, userInfo);
                    if (rc == false)
                        return false; // One of the pre-create plugins returned false, so abort
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    // Rethrowing with throw keeps the original stack trace. The hooks after this
                    // one do not run.
                    throw;
                }
            }
            return true;
        }

        /// <summary>
        /// Run all plugin post-create code
        /// </summary>
        /// <param name="callLogInfo">The callLogInfo that has just been created</param>
        /// <param name="userInfo">The current user info</param>
        public bool RunPostCreateHooks(CallLogInfo callLogInfo, IUserInfo userInfo)
        {
            // Same rules as the pre-create hooks: stop at the first false, log and rethrow any
            // exception.
            foreach (ICallLogCRUDHook hook in this.hookCache.Values)
            {
                try
                {
                    bool rc = hook.PostCreateHook(callLogInfo, userInfo);
                    if (rc == false)
                        return false; // One of the post-create plugins returned false, so abort
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    throw;
                }
            }
            return true;
        }

        /// <summary>
        /// Run all plugin pre-update code
        /// </summary>
        /// <param name="callLogInfo">The new callLogInfo that is about to be updated</param>
        /// <param name="userInfo">The current user info</param>
        public bool RunPreUpdateHooks(CallLogInfo callLogInfo, IUserInfo userInfo)
        {
            // Same rules: the first false stops the rest, and exceptions are logged and rethrown.
            foreach (ICallLogCRUDHook hook in this.hookCache.Values)
            {
                try
                {
                    bool rc = hook.PreUpdateHook(callLogInfo, userInfo);
                    if (rc == false)
                        return false; // One of the pre-update plugins returned false, so abort
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    throw;
                }
            }
            return true;
        }

        /// <summary>
        /// Run all plugin post-update code
        /// </summary>
        /// <param name="callLogInfo">The callLogInfo that has just been updated</param>
        /// <param name="userInfo">The current user info</param>
        public bool RunPostUpdateHooks(CallLogInfo callLogInfo, IUserInfo userInfo)
        {
            // Same rules: the first false stops the rest, and exceptions are logged and rethrown.
            foreach (ICallLogCRUDHook hook in this.hookCache.Values)
            {
                try
                {
                    bool rc = hook.PostUpdateHook(callLogInfo, userInfo);
                    if (rc == false)
                        return false; // One of the post-update plugins returned false, so abort
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    throw;
                }
            }
            return true;
        }

        /// <summary>
        /// Run all plugin pre-delete code
        /// </summary>
        /// <param name="callLogInfo">The callLogInfo that is about to be deleted</param>
        /// <param name="userInfo">The current user info</param>
        public bool RunPreDeleteHooks(CallLogInfo callLogInfo, IUserInfo userInfo)
        {
            // Same rules: the first false stops the rest, and exceptions are logged and rethrown.
            foreach (ICallLogCRUDHook hook in this.hookCache.Values)
            {
                try
                {
                    bool rc = hook.PreDeleteHook(callLogInfo, userInfo);
                    if (rc == false)
                        return false; // One of the pre-delete plugins returned false, so abort
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    throw;
                }
            }
            return true;
        }

        /// <summary>
        /// Run all plugin post-delete code
        /// </summary>
        /// <param name="callLogInfo">The callLogInfo that has just been deleted</param>
        /// <param name="userInfo">The current user info</param>
        public bool RunPostDeleteHooks(CallLogInfo callLogInfo, IUserInfo userInfo)
        {
            // Same rules: the first false stops the rest, and exceptions are logged and rethrown.
            foreach (ICallLogCRUDHook hook in this.hookCache.Values)
            {
                try
                {
                    bool rc = hook.PostDeleteHook(callLogInfo, userInfo);
                    if (rc == false)
                        return false; // One of the post-delete plugins returned false, so abort
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    throw;
                }
            }
            return true;
        }
    }
}
