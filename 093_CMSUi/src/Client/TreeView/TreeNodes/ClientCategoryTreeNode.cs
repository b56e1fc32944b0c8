/*
 * Represents a category node in the client tree that, depending on its DisplayType, either only
 * shows a titled label (Search, Clients, Cases, Documents) or acts as the all-clients root that
 * fetches client descriptors and adds one ClientTreeNode per permitted client. Initialize picks
 * the label, or builds the context menu and then either loads at once or inserts a placeholder
 * child and leaves loading to a later Load call. Load gets every active client, or, once
 * Parameters is set, the results of one data-driven query per parameter list. It hands them to
 * AddClients, which filters by the logged-on user's permissions. The loader field is given to
 * every client node created here.
 */
using System;
using CMS.Business.Util;
using System.Collections;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Business.User;
using CMS.Ui.MenuCommands;
using CMS.Ui.Client.MenuItems;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Localisation;
using CMS.Ui.Forms;
using CMS.Business.Client;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Ui.DataDriven.Menu;
using CMS.Ui.DataDriven;
using CMS.Ui.Status;
using CMS.Business.Case;
using CMS.Ui.ClosedCase.TreeNodes;
using CMS.Business.Exceptions;
using CMS.Ui.Scanning.Wizard.TreeView;
using CMS.Ui.Case.TreeNodes;

namespace CMS.Ui.Client.TreeView.TreeNodes
{
    public class ClientCategoryTreeNode : InfoTreeNode
    {
        public const string CMS_CLIENT_TREE_EXPAND = "cms.client.tree.expand";
        public const bool CMS_CLIENT_TREE_EXPAND_DEFAULT = false;
        /// <summary>
        /// Chooses the icon in the constructor and the label, menu and loading behaviour in
        /// Initialize and Load; only the constructor assigns it.
        /// </summary>
        DisplayType displayType = DisplayType.All;
        protected ArrayList clientMenuCommands = new ArrayList();
        protected IClientLoader loader = null;
        /// <summary>
        /// Null means Load asks for all active clients; otherwise each inner list is one query, and
        /// the results are appended in list order.
        /// </summary>
        private List<List<DDQueryParameter>> parameters = null;
        private string labelExtensionText = "";
        /// <summary>
        /// Built once when the type is initialised, so every node shares the same localised title
        /// text.
        /// </summary>
        public static string TITLE = String.Format("All {0}", Local.Instance.GetText(200215));

        public List<List<DDQueryParameter>> Parameters
        {
            set
            {
                parameters = value;
                // Re-running Initialize applies the new queries. For the default display types it
                // resets loaded and either reloads at once or reinserts the placeholder; for the
                // label-only types it only refreshes Text.
                Initialize();
            }
        }

        public ClientCategoryTreeNode(DisplayType displayType)
        {      
            this.displayType = displayType;
            Text = TITLE;
            // Search, All and any other value fall to the default Clients icon.
            switch (displayType)
            {
                case DisplayType.Clients:
                    ImageIndex = CMSImageList.Instance.Client;
                    break;
                case DisplayType.Cases:
                    ImageIndex = CMSImageList.Instance.Case;
                    break;
                case DisplayType.Documents:
                    ImageIndex = CMSImageList.Instance.PDFDocument;
                    break;
                default:
                    ImageIndex = CMSImageList.Instance.Clients;
                    break;
            }
            // The selected image is the Clients icon whatever the display type.
            SelectedImageIndex = CMSImageList.Instance.Clients;
            loader = FullClientLoader.Instance;
        }

        /// <summary>
        /// Only stores the suffix; Text changes when Initialize next runs for Clients, Documents or
        /// Cases. Item1 is the result count and Item2 the page count, e.g. (1, 1) gives "(1
        /// result)" and (25, 3) gives "(25 results on 3 pages)".
        /// </summary>
        public void ExtendLabelText(Tuple<int, int> resultsAndPages)
        {
            string pages = $"{resultsAndPages.Item1} result{(resultsAndPages.Item1 != 1 ? "s" : "")}";
            string results = resultsAndPages.Item2 > 1 ? $" on {resultsAndPages.Item2} pages" : "";
            labelExtensionText = "(" + pages + results + ")";
        }

        public override void Initialize()
        {
            try
            {
                switch (displayType)
                {
                    case DisplayType.Search:
                        {
                            Text = "Search Results";
                            break;
                        }

                    case DisplayType.Clients:
                    case DisplayType.Documents:
                        {
                            // Uses the enum name itself, e.g. "Clients (25 results on 3 pages)";
                            // with no extension text a trailing space remains.
                            Text = displayType.ToString() + " " + labelExtensionText;
                            break;
                        }

                    case DisplayType.Cases:
                        {
                            Text = DomainCache.Domain.CasePlural + " " + labelExtensionText; 
                            break;
                        }
                    // Every other display type, including All, becomes the loading root with a
                    // client context menu.
                    default:
                        {
                            Type = typeof(IClientInfo);
                            ArrayList menuItems = new ArrayList();
                            menuItems.Add(new CreateClientMenuItem());

                            if (DDFirmHelper.Instance.Supported)
                            {
                                menuItems.Add(new OpenFirmMenuCommand());
                            }
                            menuItems.Add(new SeparatorMenuCommand());
                            // TreeView is null until the node is attached to a tree, in which case
                            // these items receive null.
                            menuItems.Add(new AddClientsToMyClientsMenuItem(TreeView as ClientCaseTreeView));
                            menuItems.Add(new BulkCaseArchiveMenuItem(TreeView as BaseTreeView));
                            MenuCommands = menuItems;
                            // When the config flag is on, clients are fetched immediately; loaded
                            // is cleared first so Load does not skip.
                            if (CMSConfigurationSettings.GetConfigBoolean("cms.client.tree.load", false))
                            {
                                loaded = false;
                                Load();
                            }
                            else
                            {
                                // Otherwise a single placeholder child keeps the expand box
                                // visible, and loaded stays false, so a later Load call replaces
                                // the placeholder with real client nodes.
                                Nodes.Clear();
                                Nodes.Add(new TreeNode("Blank Node"));
                                loader = FullClientLoader.Instance;
                                loaded = false;
                                Collapse();
                            }
                            break;
                        }
                }

            }
            catch (Exception e)
            {
                // Any failure, including one thrown by Load, is logged and not rethrown.
                CMSLogger.Logger.Error(e);
            }
        }

        public override void Load()
        {
            // Label-only display types never load, and a loaded node is not reloaded until
            // Initialize clears loaded.
            if (loaded || new List<DisplayType> { DisplayType.Search, DisplayType.Clients, DisplayType.Cases, DisplayType.Documents }.Contains(displayType))
            {
            }
            else
            {
                try
                {
                    CMSStatus.Instance.Text = string.Format("Loading All {0}s, this may take several seconds...", Local.Instance.GetText(200074));
                    Cursor.Current = Cursors.WaitCursor;
                    long aStart = DateTime.Now.Ticks;
                    List<IClientInfoDescriptor> clientSubset = null;
                    if (parameters == null)
                    {
                        clientSubset = ClientMgmtSessionSingleton.Session.GetActiveClientDescriptors();
                    }
                    else
                    {
                        clientSubset = new List<IClientInfoDescriptor>();
                        foreach (List<DDQueryParameter> parameterList in parameters)
                        {
                            // The cast assumes the session implements
                            // IDataDrivenClientMgmtSessionExt; results of each parameter list are
                            // appended without removing repeats.
                            clientSubset.AddRange((ClientMgmtSessionSingleton.Session as IDataDrivenClientMgmtSessionExt).QueryClientDescriptors(parameterList));
                        }
                    }
                    long finish = DateTime.Now.Ticks;
                    TimeSpan ts = new TimeSpan(finish - aStart);
                    CMSLogger.Logger.Debug(ts.ToString() + " to retrieve All Clients");
                    try
                    {
                        // Repainting is suspended while children are replaced, and the finally
                        // always resumes it; the node must already belong to a TreeView here.
                        TreeView.BeginUpdate();
                        Nodes.Clear();
                        AddClients(clientSubset, loader);
                    }
                    finally
                    {
                        TreeView.EndUpdate();
                    }
                    if (CMSConfigurationSettings.GetConfigBoolean(CMS_CLIENT_TREE_EXPAND, CMS_CLIENT_TREE_EXPAND_DEFAULT))
                    {
                        Expand();
                    }

                    ts = new TimeSpan(DateTime.Now.Ticks - finish);
                    CMSLogger.Logger.Debug(ts.ToString() + " to Load All Clients");
                }
                finally
                {
                    // Set even when retrieval throws, so a failed load is not retried
                    // automatically; the exception still reaches the caller.
                    loaded = true;
                    Cursor.Current = Cursors.Default;
                    CMSStatus.Instance.Text = "Ready.";
                }
            }
        }

        /// <summary>
        /// Linear scan by ID over direct children only; the placeholder and nodes without a
        /// descriptor are skipped.
        /// </summary>
        public bool Contains(IClientInfoDescriptor clientDes)
        {
            foreach (TreeNode node in Nodes)
            {
                if (node is ClientTreeNode == false)
                    continue;
                var clientNode = node as ClientTreeNode;
                if (clientNode.InfoDescriptor == null)
                {
                    continue;
                }
                if (clientNode.InfoDescriptor.ID == clientDes.ID)
                {
                    return true;
                }
            }
            return false;
        }

        public  TreeNode AddClient(IClientInfoDescriptor clientDes)
        {
            return AddClient(clientDes, loader);
        }

        public TreeNode AddClient(IClientInfoDescriptor clientDes,IClientLoader loader)
        {
            var result = AddClients(new List<IClientInfoDescriptor> { clientDes }, loader);
            // Returns null when the permission check in AddClients dropped the client.
            return (result.ContainsKey(clientDes)) ? result[clientDes] : null;
        }

        public Dictionary<IClientInfoDescriptor, TreeNode> AddClients(List<IClientInfoDescriptor> clients, IClientLoader loader)
        {
            var result = new Dictionary<IClientInfoDescriptor, TreeNode>();
            foreach (var client in clients)
            {
                // Clients the logged-on user may not access get no node and no entry in the
                // result.
                if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID,client))
                {
                    continue;
                }
                // The second argument marks the node as a my-client only for
                // DisplayType.ClientsOnly; nodes made here never show folders.
                var clientNode = new ClientTreeNode(client, displayType == DisplayType.ClientsOnly, false);
                clientNode.Initialize();
                clientNode.Loader = loader;
                // Keyed by descriptor, so a descriptor equal to an earlier one replaces its node
                // and is added once.
                result[client] = clientNode;
            }

            // With zero permitted clients AddRange receives an empty array and Nodes is unchanged.
            if (result.Count == 1) //eliminate redundant array add
            {
                Nodes.Add(new List<TreeNode>(result.Values)[0]);
            }
            else
            {
                Nodes.AddRange(new List<TreeNode>(result.Values).ToArray());
            }

            return result;
        }
    }
}
