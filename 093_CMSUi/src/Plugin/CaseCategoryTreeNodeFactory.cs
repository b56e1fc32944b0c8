/*
 * Creates case-category tree nodes from tree-node plugins, choosing the plugin by category name.
 * The constructor maps categories to plugins. It also subscribes to DDMdlCache, so categories of
 * case models that arrive later map to the remembered data-driven plugin. Create instantiates the
 * mapped plugin, builds the node, adds it under the parent on the tree view's thread and then
 * initializes it.
 */
using System.Collections;
using System.Windows.Forms;

using CMS.Business.Plugin;
using CMS.Ui.Case.TreeNodes;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;

namespace CMS.Ui.Plugin
{
	public class CaseCategoryTreeNodeFactory
	{
        private Hashtable categoryTreeNodePlugins = null;

        /// <summary>
        /// The data-driven plugin that new models map to; when several loaders exist, the last one
        /// in plugin order wins.
        /// </summary>
        ICaseCategoryTreeNodePlugin plugin = null;
        public CaseCategoryTreeNodeFactory()
		{
			this.categoryTreeNodePlugins = new Hashtable();
			CaseCategoryTreeNodePluginManager manager = 
                CaseCategoryTreeNodePluginManager.Instance;

			ArrayList categoryTreeNodePlugins = manager.GetPlugins();

			foreach(ICaseCategoryTreeNodePlugin
				plugin in categoryTreeNodePlugins)
			{	
                object node = System.Activator.CreateInstance(plugin.PluginInstance);

                if (node is IDataDrivenCaseCategoryTreeNodeLoader)
                {
                    IDataDrivenCaseCategoryTreeNodeLoader loader =
                        node as IDataDrivenCaseCategoryTreeNodeLoader;

                    this.plugin = plugin;
                    foreach (string category in
                        loader.Categories)
                    {
                        // Loaders never replace an existing mapping, while ordinary plugins below
                        // overwrite whatever a category already maps to.
                        if (!this.categoryTreeNodePlugins.ContainsKey(category))
                            this.categoryTreeNodePlugins[category] = plugin;
                    }
                }
                else
				    this.categoryTreeNodePlugins[plugin.Category] = plugin;
			}

            // -------
            // -- Listen in for changes to our DDModel cache
            // -------
            DDMdlCache.Instance.ModelCacheChanged += new DDMdlCache.NewModelHandler(OnNewModel);
		}

        private void OnNewModel(IDataDrivenModel model)
        {
            IDataDrivenCaseModel ddc =
                model as IDataDrivenCaseModel;
            // Ignores models that are not case models, and ignores all models when no data-driven
            // plugin was found.
            if (ddc == null ||
                plugin == null)
                return;

            // -------
            // -- If a new model arrives and if this model matches our datadriven model plugin
            // ---  then just automatically add it to our cache
            // -------
            categoryTreeNodePlugins[ddc.Category] = plugin;
        }

        public CaseCategoryTreeNode Create(TreeNode parent, string category)
        {
            // Unknown categories yield null, with no node added.
            if (!categoryTreeNodePlugins.ContainsKey(category))
                return null;

            object plugin = System.Activator.CreateInstance(
                ((IPlugin)categoryTreeNodePlugins[category]).PluginInstance);

            CaseCategoryTreeNode node = null;
            if (plugin is IDataDrivenCaseCategoryTreeNodeLoader)
            {
                // The data-driven path needs parent to be an InfoTreeNode; its descriptor is
                // passed as null if it is not an IClientInfoDescriptor.
                IClientInfoDescriptor clientDes = (parent as InfoTreeNode).InfoDescriptor as IClientInfoDescriptor;
                node = (plugin as IDataDrivenCaseCategoryTreeNodeLoader).CategoryTreeNode(category, clientDes);
            }
            else
                node = plugin as CaseCategoryTreeNode;

            // The arguments are wrapped in an outer array because Invoke takes a params object[].
            // The outer element becomes the single object[] parameter of ThreadSafeAddNode.
            parent.TreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode), 
                new object[] { new object[]{ parent, node } });
            // Invoke waits for the add to finish, so Initialize runs on a node already in the
            // tree.
            node.Initialize();
            return node;        
        }

        private void ThreadSafeAddNode(object[] args)
        {
            if (args.Length != 2)
                return;
            TreeNode parent = args[0] as TreeNode;
            TreeNode child = args[1] as TreeNode;

            if (parent == null ||
                child == null)
                return;

            parent.Nodes.Add(child);
        }
    }
}
