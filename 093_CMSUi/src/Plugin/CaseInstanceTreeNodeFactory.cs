/*
 * Factory, created once with its type, that builds case nodes for tree views from plugins. The
 * constructor discovers ICaseInstanceTreeNodePlugin types and maps each one to a key made of a
 * category followed by an instance name; OnNewModel adds keys for case models cached later. Create
 * and Get look up a case's model and find the plugin for its key. They then reuse an existing
 * child node for the same case, or instantiate the plugin to produce a new node. Create also adds
 * the node to the tree on the UI thread and may add archive folder nodes.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

#region CMSUiLibrary.CMS.Ui.Plugin

using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Scanning.Wizard.TreeView;
using CMS.Ui.Client.TreeView;
using CMS.Ui.Util;

#endregion

#region CMSBusinessLibrary.CMS.Business.Doc.Folder

using CMS.Business.Doc.Folder;

#endregion

#region CMSSharedLibrary.CMS.Business.DataDriven

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;

#endregion

#region CMSBusinessLibrary.CMS.Business.Util

using CMS.Business.Util;

#endregion

namespace CMS.Ui.Plugin
{
	/// <summary>
	/// Summary description for CaseInstanceTreeNodeFactory.
	/// </summary>
	public class CaseInstanceTreeNodeFactory
	{
		public static CaseInstanceTreeNodeFactory Instance
		{
			get{return instance;}
		}

		/// <summary>
		/// Maps the concatenated category and instance string, such as "A" plus "B" giving "AB", to
		/// the plugin that handles it; a later plugin with the same key replaces an earlier one.
		/// </summary>
		public Hashtable instanceTreeNodePlugins = null;
        /// <summary>
        /// Holds the last discovered plugin whose instance is a data-driven loader; OnNewModel maps
        /// new case models to it.
        /// </summary>
        private ICaseInstanceTreeNodePlugin plugin = null;

		private CaseInstanceTreeNodeFactory()
		{
			instanceTreeNodePlugins = new Hashtable();
			CaseInstanceTreeNodePluginManager cnMgr = new CaseInstanceTreeNodePluginManager();
			ArrayList caseTreeNodePlugins = cnMgr.GetPlugins();

			foreach(ICaseInstanceTreeNodePlugin plugin in caseTreeNodePlugins)
			{
				// This object is created only to learn whether the plugin type is a data-driven
				// loader and is not kept.
				object o = Activator.CreateInstance(plugin.PluginInstance);

				if(o is IDataDrivenCaseInstanceTreeNodeLoader)
				{
					IDataDrivenCaseInstanceTreeNodeLoader loader = o as IDataDrivenCaseInstanceTreeNodeLoader;
                    this.plugin = plugin;
					// A loader registers under every category and instance pair it reports, not
					// under its own Category and Instance.
					foreach(string cat in loader.Categories)
					{
						foreach(string instance in loader.CategoryInstances(cat))
						{
							StringBuilder key = new StringBuilder();
							key.Append(cat);
							key.Append(instance);
							instanceTreeNodePlugins[key.ToString()] = plugin;
						}
					}
				}
				else
				{
					StringBuilder key = new StringBuilder();
					key.Append(plugin.Category);
					key.Append(plugin.Instance);

					instanceTreeNodePlugins[key.ToString()] = plugin;
				}
			}
            // Subscribing here keeps the map current for case models that enter the cache after
            // construction.
            DDMdlCache.Instance.ModelCacheChanged += new DDMdlCache.NewModelHandler(OnNewModel);
		}

        private void OnNewModel(IDataDrivenModel model)
        {
            IDataDrivenCaseModel cm = model as IDataDrivenCaseModel;
            if (cm == null)
                return;

            // New models are ignored when no loader plugin was found during construction.
            if(this.plugin != null)
                this.instanceTreeNodePlugins[string.Format("{0}{1}", cm.Category, cm.Instance)] = this.plugin;
        }

		public CaseInstanceTreeNode Create(TreeNode parentTreeNode, ICaseInfoDescriptor caseDes)
		{
			IDataDrivenCaseModel cm = DDMdlCache.Instance.GetModel(caseDes.ModelId) as IDataDrivenCaseModel;
			if(cm == null)
			{
				CMSLogger.Logger.Warn("Failed to lookup case model while creating tree node for case-" + caseDes.ID.ToString());
				return null;
			}
			StringBuilder key = new StringBuilder();
			key.Append(cm.Category);
			key.Append(cm.Instance);

			string s = key.ToString();
			
			// Cases whose model has no registered plugin get no node.
			if(!instanceTreeNodePlugins.ContainsKey(key.ToString()))
			{
				return null;
			}

			// Returning an existing child with the same case ID keeps a case from appearing twice
			// under one parent.
			foreach (TreeNode tn in parentTreeNode.Nodes)
			{
				CaseInstanceTreeNode cn = tn as CaseInstanceTreeNode;
				if(cn == null)
				{
					continue;
				}
				if(cn.InfoDescriptor.ID == caseDes.ID)
				{
					return cn;
				}
			}

			// Each node comes from a new instance of the plugin type: a loader builds the node for
			// the tree view, otherwise the instance is the node itself.
			object o = Activator.CreateInstance((instanceTreeNodePlugins[s] as CMS.Business.Plugin.IPlugin).PluginInstance);
			CaseInstanceTreeNode caseInstanceTreeNode = null;

			if(o is IDataDrivenCaseInstanceTreeNodeLoader)
			{
				IDataDrivenCaseInstanceTreeNodeLoader loadTreeNode = o as IDataDrivenCaseInstanceTreeNodeLoader;
				caseInstanceTreeNode = loadTreeNode.InstanceTreeNode(parentTreeNode.TreeView, caseDes);
			}
			else
			{
				caseInstanceTreeNode = o as CaseInstanceTreeNode;
			}
			
			caseInstanceTreeNode.InfoDescriptor = caseDes;
			// The descriptor is set before Initialize is called, and nodes that report not valid
			// afterwards are dropped.
			caseInstanceTreeNode.Initialize();

			if(!caseInstanceTreeNode.IsValid)
			{
				return null;
			}

			object[] args = {parentTreeNode,caseInstanceTreeNode};
			if(!parentTreeNode.TreeView.InvokeRequired)			
				ThreadSafeAddNode(args);
			else
				parentTreeNode.TreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode),new object[] {args});

			// Root document folders are added under the case only for ClientCaseTreeView trees
			// with DisplayArchiveFolders on.
			if(caseInstanceTreeNode.TreeView is ClientCaseTreeView && ((ClientCaseTreeView)caseInstanceTreeNode.TreeView).DisplayArchiveFolders)
			{
				List<IFolderInfo> rootFolders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(caseDes.ID);
                CMS.Business.DataDriven.IClientInfoDescriptor cid = BusinessAdapter.Instance.Client.GetClientDescriptor(caseDes.ClientId);
				foreach(IFolderInfo folder in rootFolders)
				{
					FolderTreeNode folderTreeNode = new FolderTreeNode(caseDes, folder, true);
					// args2 is built already wrapped for Invoke, so the direct call unwraps
					// element 0.
					object[] args2 = {new object[] {caseInstanceTreeNode,folderTreeNode}}; 
					if(!caseInstanceTreeNode.TreeView.InvokeRequired)
						ThreadSafeAddNode(args2[0] as object[]);
					else
						caseInstanceTreeNode.TreeView.Invoke(new ThreadSafeTreeNodeMethod(ThreadSafeAddNode),args2); 
				}
			}

			return caseInstanceTreeNode;
		}

		/// <summary>
		/// Works like Create but only builds the node: it neither adds it to the tree nor checks
		/// IsValid, and any exception yields null.
		/// </summary>
		public CaseInstanceTreeNode Get(TreeNode parentTreeNode, ICaseInfoDescriptor caseDes)
		{
			try
			{
				IDataDrivenCaseModel cm = DDMdlCache.Instance.GetModel(caseDes.ModelId) as IDataDrivenCaseModel;
				if(cm == null)
				{
					CMSLogger.Logger.Warn("Failed to lookup case model while creating tree node for case-" + caseDes.ID.ToString());
					return null;
				}
				StringBuilder key = new StringBuilder();
				key.Append(cm.Category);
				key.Append(cm.Instance);

				string s = key.ToString();
			
				if(!instanceTreeNodePlugins.ContainsKey(key.ToString()))
				{
					return null;
				}

				foreach (TreeNode tn in parentTreeNode.Nodes)
				{
					CaseInstanceTreeNode cn = tn as CaseInstanceTreeNode;
					if(cn == null)
					{
						continue;
					}
					if(cn.InfoDescriptor.ID == caseDes.ID)
					{
						return cn;
					}
				}

				object o = Activator.CreateInstance((instanceTreeNodePlugins[s] as CMS.Business.Plugin.IPlugin).PluginInstance);
				CaseInstanceTreeNode caseInstanceTreeNode = null;

				if(o is IDataDrivenCaseInstanceTreeNodeLoader)
				{
					IDataDrivenCaseInstanceTreeNodeLoader loadTreeNode = o as IDataDrivenCaseInstanceTreeNodeLoader;
					caseInstanceTreeNode = loadTreeNode.InstanceTreeNode(parentTreeNode.TreeView, caseDes);
				}
				else
				{
					caseInstanceTreeNode = o as CaseInstanceTreeNode;
				}
			
				caseInstanceTreeNode.InfoDescriptor = caseDes;
				caseInstanceTreeNode.Initialize();

				return caseInstanceTreeNode;
			}
			catch(Exception)
			{
				return null;
			}
		}

		#region ThreadSafeMethods

		private void ThreadSafeAddNode(object[] args)
		{
			// Calls without exactly two TreeNode arguments are silently ignored.
			if(args.Length != 2)
				return;

			TreeNode parent = args[0] as TreeNode;
			TreeNode toAdd = args[1] as TreeNode;

			if(parent==null || toAdd == null)
				return;

			parent.Nodes.Add(toAdd);
		}

		#endregion

		/// <summary>
		/// The instance is created with the type, so plugin discovery runs before Instance first
		/// returns.
		/// </summary>
		private static CaseInstanceTreeNodeFactory instance = new CaseInstanceTreeNodeFactory();
	}
}
