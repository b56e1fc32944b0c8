/*
 * Loads every IDDWorkflowModelPlugin that PluginManager finds, once, on the first read of
 * Instance. It keeps them in a single list shared by all callers, which is not reloaded
 * afterwards.
 */
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Plugin;
using System.Collections;

namespace CMS.Business.Workflow
{
    /// <summary>
    /// Caches a list of instantiated IDDWorkflowModelPlugins
    /// for ease of access.
    /// </summary>
    public class WorkflowModelPluginsCache
    {
        private static WorkflowModelPluginsCache _instance;

        /// <summary>
        /// Returns instance of class
        /// </summary>
        public static WorkflowModelPluginsCache Instance
        {
            get
            {
                // Created lazily on the first read and reused from then on.
                if (_instance == null)
                {
                    _instance = new WorkflowModelPluginsCache();
                }

                return _instance;
            }
        }

        /// <summary>
        /// The constructor replaces this initial list, so the field is never null.
        /// </summary>
        private List<IDDWorkflowModelPlugin> _workflowModelPlugins = new List<IDDWorkflowModelPlugin>();
        /// <summary>
        /// Returns list of DD Workflow Model plugins
        /// </summary>
        public List<IDDWorkflowModelPlugin> Plugins
        {
            get
            {
                // Returns the live list rather than a copy, so a caller that changes it changes
                // what every later caller sees.
                return this._workflowModelPlugins;
            }
        }

        /// <summary>
        /// Initialises the cache.
        /// </summary>
        private WorkflowModelPluginsCache()
        {
            this._workflowModelPlugins = new List<IDDWorkflowModelPlugin>();

            PluginManager pm = new PluginManager();
            pm.InterfacePlugin = true;
            pm.PluginType = typeof(IDDWorkflowModelPlugin);

            ArrayList actualList = pm.GetPlugins();

            foreach(IDDWorkflowModelPlugin pl in actualList)
            {
                // Null entries from the plugin scan are dropped.
                if (pl != null)
                {
                    this._workflowModelPlugins.Add(pl);
                }
            }
        }
    }
}
