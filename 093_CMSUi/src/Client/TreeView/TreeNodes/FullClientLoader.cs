/*
 * Shared loader that fills a ClientTreeNode when it is loaded. It clears the node's children and
 * optionally adds the client's folder tree. In a ClientCaseTreeView with client cases enabled, it
 * adds the client's cases and lets each extender and registry plugin add its own nodes. Repainting
 * is suspended and a wait cursor is shown for the duration. A separate routine can place the
 * client's closed cases under a closed-case category node, filtered by the user's permissions.
 */
using System;
using CMS.Ui.Forms;
using CMS.Ui.Plugin;
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Ui.Status;
using CMS.Ui.Util;
using System.Collections.Generic;
using CMS.Ui.Scanning.Wizard.TreeView;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc;
using CMS.Ui.Images;
using CMS.Business.Case;
using CMS.Ui.ClosedCase.TreeNodes;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Config;
using CMS.Business.Domain;

namespace CMS.Ui.Client.TreeView.TreeNodes
{
    public class FullClientLoader : IClientLoader
    {
        private static FullClientLoader instance = new FullClientLoader();
        public static FullClientLoader Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Private, so Instance is the only instance.
        /// </summary>
        private FullClientLoader()
        {
        }

        #region IClientLoader Members

        public void Load(BaseTreeView treeView, ClientTreeNode clientNode)
        {
            // Wrapped in try/finally, so the tree always leaves update mode and the wait cursor
            // is reset.
            treeView.BeginUpdate();
            try
            {
                CMSStatus.Instance.Text = string.Format("Loading {0} for {1}, this may take a moment...", 
                    DomainManager.Instance.CasePlural, 
                    clientNode.InfoDescriptor.Name);
                Cursor.Current = Cursors.WaitCursor;

                // Removes the placeholder and any earlier children, so reloading does not
                // duplicate nodes.
                clientNode.Nodes.Clear();
                if (clientNode.DisplayFolders)
                {
                    LoadFolders(clientNode);
                }
                // In any other kind of tree view only folders can be added.
                var clientView = treeView as ClientCaseTreeView;
                if (clientView != null)
                {
                    if (clientNode.DisplayClientCases)
                    {
                        // Order is cases first, then each extender, then each registry plugin.
                        LoadCases(clientView, clientNode.InfoDescriptor);
                        foreach (var extender in clientView.Extenders)
                        {
                            extender.Load(treeView, clientNode);
                        }
                        foreach (IRegistryPlugin plugin in clientView.RegistryPlugins)
                        {
                            // The descriptor is cast with as, so a descriptor of another type
                            // reaches the plugin as null.
                            plugin.Load(clientNode, (object)clientNode.InfoDescriptor as IClientInfoDescriptor);
                        }
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                treeView.EndUpdate();
            }

            // Outside the finally, so the status returns to Ready only when loading succeeded;
            // after an exception the loading message remains.
            CMSStatus.Instance.Text = "Ready.";
        }
        #endregion

        protected void LoadFolders(ClientTreeNode clientNode)
        {
            try
            {
                // Any failure in the folder tree is logged and stops further folders, but nodes
                // already added stay in place.
                List<IFolderInfo> folders = BusinessAdapter.Instance.DocumentFolder.GetRootFolders(clientNode.InfoDescriptor.ID);
                foreach (IFolderInfo folder in folders)
                {
                    FolderTreeNode treeFolder = new FolderTreeNode(clientNode.InfoDescriptor, folder, true);
                    clientNode.Nodes.Add(treeFolder);
                    //load all sub folders recursively
                    RecursiveLoadSubFolders(treeFolder, clientNode.InfoDescriptor);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to load client folders", e);
            }
        }

        /// <summary>
        /// Builds depth-first with one GetSubFolders call per folder; each folder node is attached
        /// before its own subfolders are fetched, and recursion depth equals the nesting depth.
        /// </summary>
        private void RecursiveLoadSubFolders(FolderTreeNode parentTreeNode, IDDInfoDescriptor infoDes)
        {
            List<IFolderInfo> folders = BusinessAdapter.Instance.DocumentFolder.GetSubFolders(parentTreeNode.Folder.ID);
            foreach (IFolderInfo folder in folders)
            {
                FolderTreeNode treeFolder = new FolderTreeNode(infoDes, folder, true);
                parentTreeNode.Nodes.Add(treeFolder);
                RecursiveLoadSubFolders(treeFolder, infoDes);
            }
        }

        protected void LoadCases(ClientCaseTreeView treeView, IDDInfoDescriptor clientDes)
        {
            long start = DateTime.Now.Ticks;
            
            // The client node itself is not passed; AddCaseInstanceTreeNodeRange on the tree view
            // places the case nodes.
            List<ICaseInfoDescriptor> clientCaseDescrptr = DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(clientDes.ID);
            long finish = DateTime.Now.Ticks;
            
            // The timing text is only built when debug logging is on.
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                TimeSpan ts = new TimeSpan(finish - start);
                CMSLogger.Logger.Debug(ts.ToString() + " to Retrieve all cases for client " + clientDes.Name);
            }
            treeView.AddCaseInstanceTreeNodeRange(clientCaseDescrptr, false);

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - finish);
                CMSLogger.Logger.Debug(ts.ToString() + " to Load all cases for client " + clientDes.Name);
            }
        }

        protected void LoadClosedCases(ClientCaseTreeView treeView, ClientTreeNode clientTreeNode, IDDInfoDescriptor clientDes)
        {
            long start = DateTime.Now.Ticks;
            List<ICaseInfoDescriptor> clientCases = DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(clientDes.ID);
            List<ICaseInfoDescriptor> closedCases = new List<ICaseInfoDescriptor>();
            //close cases list from client case list
            foreach (ICaseInfoDescriptor caseDescriptor in clientCases)
            {
                // Null entries are skipped, and only closed cases are kept.
                if (caseDescriptor != null && caseDescriptor.Closed)
                {
                    closedCases.Add(caseDescriptor);
                }
            }
            long finish = DateTime.Now.Ticks;
            CMSLogger.Logger.Debug(new TimeSpan(finish - start).ToString() + " to Retrieve all closed cases for client " + clientDes.Name);

            // Returns before asking for the category node, so a client with no closed cases gets
            // none created here.
            if (closedCases.Count == 0)
            {
                CMSLogger.Logger.Debug("No Closed Case present for client " + clientDes.Name);
                return;
            }

            TreeNode closedCaseCatagoryNode = treeView.GetClosedCaseCategoryTreeNode(clientTreeNode, true);
            treeView.BeginUpdate();
            foreach (ICaseInfoDescriptor caseDes in closedCases)
            {
                // Cases the logged-on user may not access are skipped, so the category node can
                // remain empty.
                if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseDes))
                    continue;

                ClosedCaseTreeNode closedCaseTreeNode = new ClosedCaseTreeNode(caseDes);
                closedCaseTreeNode.Initialize();
                closedCaseCatagoryNode.Nodes.Add(closedCaseTreeNode);
            }
            treeView.EndUpdate();
            CMSLogger.Logger.Debug(new TimeSpan(DateTime.Now.Ticks - finish).ToString() + " to Load all closed cases for client " + clientDes.Name);
        }
    }
}
