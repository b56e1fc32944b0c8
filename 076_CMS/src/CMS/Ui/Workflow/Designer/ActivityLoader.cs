/*
 * Keeps one shared ActivityLoader that gathers the workflow activity plugins available to the
 * designer. The constructor runs once, when the static instance is created. It builds the list of
 * plugin interface types: IActivityInfoV2 plus any type names listed in the cms.workflow.versions
 * setting, separated by ';'. The Activities getter queries the plugin manager for each of those
 * types on first use, under a lock, and caches the combined list for every later call.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Workflow.Activities;
using CMS.Business.Plugin;
using CMS.Ui.Shared;
using CMS.Config;

namespace CMS.Ui.Workflow.Designer
{
    /// <summary>
    /// load activities
    /// </summary>
    public class ActivityLoader
    {
        /// <summary>
        /// the instance.
        /// </summary>
        private static ActivityLoader instance = new ActivityLoader();

        /// <summary>
        /// return the instance.
        /// </summary>
        public static ActivityLoader Instance
        {
            get
            {
                // The instance is created eagerly by the static field initializer, so the config
                // read in the constructor happens once, not per access.
                return instance;
            }
        }

        /// <summary>
        /// the versions.
        /// </summary>
        private List<Type> versions = new List<Type>() { typeof(IActivityInfoV2) };

        /// <summary>
        /// the loaded workflow list.
        /// </summary>
        private List<IActivityInfo> activities = null;

        /// <summary>
        /// private constructor.
        /// </summary>
        private ActivityLoader()
        {
            string configString = CMSConfigurationSettings.GetConfigString("cms.workflow.versions", string.Empty);
            if (string.IsNullOrEmpty(configString) == false)
            {
                // A setting such as "A;B" yields two names, each resolved on its own. Type.GetType
                // with throwOnError true throws for a name it cannot resolve, and the empty catch
                // skips only that entry.
                string[] versions = configString.Split(';');
                foreach (string version in versions)
                {
                    try
                    {
                        Type type = Type.GetType(version, true);
                        // The duplicate check stops IActivityInfoV2, or a name repeated in the
                        // setting, from having its plugins loaded twice.
                        if (this.versions.Contains(type) == false)
                        {
                            this.versions.Add(type);
                        }
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// the available activities.
        /// </summary>
        public List<IActivityInfo> Activities
        {
            get
            {
                lock (this)
                {
                    // The list is built once and then reused, even if it came out empty.
                    if (this.activities != null)
                        return this.activities;

                    this.activities = new List<IActivityInfo>();

                    PluginManager manager = null;
                    foreach (Type type in this.versions)
                    {
                        // Each interface type gets its own PluginManager, set up to look for
                        // plugins of that interface type.
                        manager = new PluginManager();
                        manager.PluginType = type;
                        manager.InterfacePlugin = true;

                        System.Collections.ArrayList plugins = manager.GetPlugins();

                        // The foreach casts every ArrayList entry to IActivityInfo, so an entry of
                        // any other type throws InvalidCastException.
                        foreach (Business.Workflow.Activities.IActivityInfo info in plugins)
                        {
                            this.activities.Add(info);
                        }
                    }
                }
                return this.activities;
            }
        }
    }
}
