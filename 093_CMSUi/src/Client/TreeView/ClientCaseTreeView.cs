/*
 * Shows clients, their case categories, open and closed cases and documents as a sorted WinForms
 * tree, and keeps that tree in step as cases are added, updated or removed. Client lookups read
 * the children of Nodes[0], and their children for grouped clients, so that first root node must
 * exist before any case method runs. AddCaseInstanceTreeNodeRange puts each open case under a
 * category node from GetCaseCategoryTreeNode, nests child cases under their parent case node, and
 * files closed cases under a per-client closed-case category. UpdateCaseInstanceTreeNode and the
 * remove methods use the same lookups, so a change to how nodes are found affects all three paths.
 * Keyboard, double-click and drag-and-drop handlers pass actions to the selected node or to
 * document action helpers, and dragging selects, and after a pause expands, the node under the
 * cursor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using CMS.Business.Plugin;

using CMS.Ui.Client.TreeView.TreeNodes;
using ClientTreeNode = CMS.Ui.Client.TreeView.TreeNodes.ClientTreeNode;
using CMS.Ui.Case;
using CMS.Ui.Forms;
using CMS.Ui.Plugin;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Ui.Util;
using CMS.Ui.Case.TreeNodes;
using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Beta;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.TreeNodes;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Scanning.Wizard.TreeView;
using CMS.Ui.ClosedCase.TreeNodes;

namespace CMS.Ui.Client.TreeView
{
    public class ClientCaseTreeView : BaseTreeView
    {
        #region Private vars...

        /// <summary>
        /// Together with hoverNode, this drives auto-expansion in OnDragOver: the time restarts
        /// whenever the cursor moves onto a different node.
        /// </summary>
        private DateTime hoverTime = DateTime.Now;
        private System.Windows.Forms.TreeNode hoverNode = null;
        /// <summary>
        /// Set in OnDragOver to the selection that was current just before the cursor's node was
        /// selected.
        /// </summary>
        private System.Windows.Forms.TreeNode previousSelectedNode = null;
        /// <summary>
        /// Builds category nodes for GetCaseCategoryTreeNode; the case instance factory beside it
        /// is the shared static Instance, not a per-view object.
        /// </summary>
        private CaseCategoryTreeNodeFactory caseCategoryTreeNodeFactory = null;
        private CaseInstanceTreeNodeFactory caseInstanceTreeNodeFactory = null;

        private bool _displayClientFolders = false;
        /// <summary>
        /// When true, AddCaseInstanceTreeNodeRange gives each new open case node a "Loading..."
        /// placeholder child.
        /// </summary>
        private bool displayArchiveFolders = false;
        private bool _enableMenuOptions = true;

        /// <summary>
        /// Display the client cases.
        /// </summary>
        private bool _displayClientCases = true;
        /// <summary>
        /// Backing value for HideCurrentClient; it starts as InfoBase.INVALID_ID.
        /// </summary>
        private int _displayCurrentClient = InfoBase.INVALID_ID;

        /// <summary>
        /// Stays null until Extenders is first read.
        /// </summary>
        private List<IClientExtenderPlugin> extenders = null;

        /// <summary>
        /// Gets or sets this explorers viewer. This is mainly used when caching a newly added folder for the first time.
        /// </summary>
        private IViewer viewer = null;

        /// <summary>
        /// Returns if multiple instances of a given case can be displayed in the current view.
        /// </summary>
        private bool allowMultipleCaseOccurrences = false;

        #region Registry plugins...

        /// <summary>
        /// Filled only by RegistryPlugins, and only while the registrar menu setting is on.
        /// </summary>
        private ArrayList registryPlugins = null;

        #endregion Registry plugins...
        
        #endregion Private vars...

        #region Constructor...

        public ClientCaseTreeView()
            : base()
        {
            // New child nodes are ordered by TreeNodeNaturalComparer from the start, not by plain
            // text order.
            this.Sorted = true;
            this.TreeViewNodeSorter = new TreeNodeNaturalComparer();
            this.caseCategoryTreeNodeFactory = new CaseCategoryTreeNodeFactory();
            this.caseInstanceTreeNodeFactory = CaseInstanceTreeNodeFactory.Instance;
        }

        #endregion Constructor...

        #region Public Properties...

        public bool IsSorted
        {
            get { return base.Sorted; }
            set
            {
                base.Sorted = value;

                // Turning sorting off also drops the comparer. Turning it back on through IsSorted
                // does not restore TreeNodeNaturalComparer, so WinForms then uses its default text
                // ordering.
                if (!value)
                    base.TreeViewNodeSorter = null;
            }
        }

        /// <summary>
        /// Returns if multiple instances of a given case can be displayed in the current view.
        /// </summary>
        public bool AllowMultipleCaseOccurrences
        {
            // When false, AddCaseInstanceTreeNodeRange skips any case whose ID already appears
            // anywhere in the tree.
            get { return allowMultipleCaseOccurrences; }
            set { allowMultipleCaseOccurrences = value; }
        }
        
        /// <summary>
        /// Display the archive folders
        /// </summary>
        public bool DisplayArchiveFolders
        {
            get { return displayArchiveFolders; }
            set { displayArchiveFolders = value; }
        }

        public bool DisplayClientFolders
        {
            get { return _displayClientFolders; }
            set { _displayClientFolders = value; }
        }

        public bool EnableMenuOptions
        {
            get { return _enableMenuOptions; }
            set { _enableMenuOptions = value; }
        }

        /// <summary>
        /// Display the client cases.
        /// </summary>
        public bool DisplayClientCases
        {
            get { return _displayClientCases; }
            set { _displayClientCases = value; }
        }

        public int HideCurrentClient
        {
            get { return _displayCurrentClient; }
            set { _displayCurrentClient = value; }
        }

        /// <summary>
        /// Gets or sets this explorers viewer. This is mainly used when caching a newly added folder for the first time.
        /// </summary>
        public IViewer Viewer
        {
            get { return viewer; }
            set { viewer = value; }
        }

        public List<IClientExtenderPlugin> Extenders
        {
            get
            {
                // Plugins are loaded on the first read and cached; later reads return the same
                // list instance.
                if (extenders == null)
                    lock (this)
                    {
                        extenders = new PluginManager<IClientExtenderPlugin>().GetPlugins();
                    }
                return extenders;
            }
        }

        #region Registry plugins...

        public ArrayList RegistryPlugins
        {
            get
            {
                // With the setting off or absent, each read returns a new empty list and caches
                // nothing, so turning the setting on takes effect on the next read.
                if (!CMSConfigurationSettings.GetConfigBoolean("cms.registrar.menu.enabled", false))
                    return new ArrayList(0);

                if (registryPlugins == null)
                    lock (this)
                    {
                        registryPlugins = new RegistryPluginManager().GetPlugins();
                        // Each loaded plugin gets this view as its Explorer before the list is
                        // cached and returned.
                        foreach (IRegistryPlugin pluginForSimpleCase in registryPlugins)
                            pluginForSimpleCase.Explorer = this;
                    }

                return registryPlugins;
            }
        }

        #endregion Registry plugins...

        #endregion Public Properties...

        #region Public Methods...

        /// <summary>
        /// Does nothing when no Viewer is assigned. UpdateCaseInstanceTreeNode calls it after a
        /// successful update.
        /// </summary>
        public override void InvalidateProperties()
        {
            if (Viewer != null)
                Viewer.InvalidateProperties();
        }

        /// <summary>
        /// Builds a new list on every read by walking the whole tree depth-first, each node before
        /// its descendants, so the cost grows with the node count.
        /// </summary>
        public ArrayList InfoNodes
        {
            get
            {
                ArrayList infoNodes = new ArrayList();
                AddInfoNodes(infoNodes, Nodes);
                return infoNodes;
            }
        }

        /// <summary>
        /// Same whole-tree walk as InfoNodes, collecting only FolderTreeNode instances into a new
        /// list on each read.
        /// </summary>
        public List<FolderTreeNode> FolderNodes
        {
            get
            {
                List<FolderTreeNode> folderNodes = new List<FolderTreeNode>();
                AddFolderNodes(folderNodes, Nodes);
                return folderNodes;
            }
        }

        private void AddFolderNodes(List<FolderTreeNode> folderNodes, TreeNodeCollection nodes)
        {
            // Recurses into every child whatever its type, so folders nested under non-folder
            // nodes are still found.
            foreach (TreeNode treeNode in nodes)
            {
                if (treeNode is FolderTreeNode)
                    folderNodes.Add(treeNode as FolderTreeNode);

                AddFolderNodes(folderNodes, treeNode.Nodes);
            }
        }

        private void AddInfoNodes(ArrayList infoNodes, TreeNodeCollection nodes)
        {
            foreach (TreeNode treeNode in nodes)
            {
                if (treeNode is InfoTreeNode)
                    infoNodes.Add(treeNode);

                AddInfoNodes(infoNodes, treeNode.Nodes);
            }
        }
        
        #region Case...

        /// <summary>
        /// Adds a range of case instance tree nodes.
        /// </summary>
        public void AddCaseInstanceTreeNodeRange(List<ICaseInfoDescriptor> cases, bool highlight)
        {
            // Drawing is suspended for the whole batch. Each case has its own try, so one failing
            // case is logged and the loop moves on to the next.
            try
            {
                BeginUpdate();
                for (int i = 0; i < cases.Count; i++)
                {
                    try
                    {
                        ICaseInfoDescriptor caseDes = cases[i];

                        if (caseDes == null)
                            continue;

                        // The search starts at the root, so a case already shown under any client
                        // or category counts as present.
                        TreeNode instanceTreeNode = GetCaseInstanceTreeNode(Nodes, caseDes);
                        if (instanceTreeNode != null && !allowMultipleCaseOccurrences)
                            continue;

                        // Cases the logged-on user has no permission for are skipped without a log
                        // entry.
                        if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID,caseDes))
                            continue;

                        IDataDrivenCaseModel caseModel = DDMdlCache.Instance.GetModel(caseDes.ModelId) as IDataDrivenCaseModel;

                        // Without a data-driven model the category cannot be resolved, so the case
                        // is logged and skipped.
                        if (caseModel == null)
                        {
                            CMSLogger.Logger.Error(@"Failed to lookup model for caseid-" + caseDes.ID);
                            continue;
                        }

                        // Closed cases never go into a case category. They go under the client's
                        // closed-case category instead.
                        if (caseDes.Closed)
                        {
                            TreeNode client = GetClientTreeNode(caseDes.ClientId);
                            if (client == null)
                            {
                                CMSLogger.Logger.Warn("ClientCaseTreeView::AddCaseInstanceTreeNodeRange - failed to lookup client node-" + caseDes.ClientId);
                                continue;
                            }

                            // create is true, so the first closed case for a client appends that
                            // client's closed-case category node.
                            TreeNode closed = GetClosedCaseCategoryTreeNode(client, true);
                            if (closed == null)
                            {
                                CMSLogger.Logger.Warn("ClientCaseTreeView::AddCaseInstanceTreeNodeRange - failed to lookup closed node");
                                continue;
                            }

                            // Closed cases are de-duplicated by ID within this category even when
                            // allowMultipleCaseOccurrences is true.
                            bool alreadyThere = false;
                            foreach (TreeNode tn in closed.Nodes)
                            {
                                ClosedCaseTreeNode node = tn as ClosedCaseTreeNode;
                                if (node == null)
                                    continue;

                                if (node.InfoDescriptor == null)
                                    continue;

                                if (node.InfoDescriptor.ID == caseDes.ID)
                                {
                                    alreadyThere = true;
                                    break;
                                }
                            }

                            if (alreadyThere)
                                continue;

                            // The node is initialized before it is attached to the closed
                            // category.
                            ClosedCaseTreeNode closedTreeNode = new ClosedCaseTreeNode(caseDes);
                            closedTreeNode.Initialize();

                            closed.Nodes.Add(closedTreeNode);

                            continue;
                        }

                        // create is true, so a missing category is built. Null means the category
                        // factory could not build one, and the case is skipped.
                        TreeNode caseCategoryTreeNode = GetCaseCategoryTreeNode(caseDes.ClientId, caseModel, true);
                        if (caseCategoryTreeNode == null)
                            continue;

                        // Find out if thsi is a child case node
                        int parentCaseId = BusinessAdapter.Instance.Relationship.GetParentId(caseDes);

                        // 4.2 Hack
                        if (parentCaseId != CaseInfo.INVALID_CASE_ID)
                        {
                            // Example: case 42 with parent 17 is placed only if a node for case 17
                            // is already somewhere under this category. If 17 is later in the list
                            // or not yet shown, 42 is skipped, so parents must come before their
                            // children.
                            TreeNode parentCaseNode = FindParentNode(caseCategoryTreeNode, caseDes, parentCaseId);
                            if (parentCaseNode == null)
                                continue;

                            // Reset the base case category tree node
                            // This will allow child nodes to appear under its corresponding parent node
                            caseCategoryTreeNode = parentCaseNode;
                        }

                        // The factory is given the parent chosen above, which may be the parent
                        // case node rather than the category.
                        TreeNode newCaseInstanceTreeNode = caseInstanceTreeNodeFactory.Create(caseCategoryTreeNode, caseDes);

                        // The placeholder makes the node expandable before any archive children
                        // exist.
                        if (DisplayArchiveFolders)
                            newCaseInstanceTreeNode.Nodes.Add(new System.Windows.Forms.TreeNode("Loading...")); // this will be removed when the archive nodes aredynamically built

                        // Make sure this is the current explorer and is visible for the current user before highlighting.
                        if (highlight && (Nodes[0] is InfoTreeNode) && (Nodes[0] as InfoTreeNode).Loaded)
                        {
                            // EnsureVisible expands the ancestors of the new node and scrolls it
                            // into view.
                            newCaseInstanceTreeNode.EnsureVisible();

                            // Selection and focus go through the node's own TreeView and are
                            // skipped when the node is not attached to one.
                            if (caseCategoryTreeNode.TreeView != null)
                            {
                                caseCategoryTreeNode.TreeView.SelectedNode = newCaseInstanceTreeNode;
                                caseCategoryTreeNode.TreeView.Focus();
                            }
                        }

                    }
                    catch (Exception exp)
                    {
                        CMSLogger.Logger.Error("Failed to add instance tree node", exp);
                    }
                }
            }
            catch (Exception exp)
            {
                // Catches failures outside the per-case try, such as an error from BeginUpdate.
                CMSLogger.Logger.Error("Failed to add case instance tree node range.", exp);
            }
            finally
            {
                // Always paired with the BeginUpdate above, so drawing resumes even after an
                // exception.
                EndUpdate();
            }
        }

        /// <summary>
        /// Depth-first search for the node of case parentId. A case node's descendants are searched
        /// before the node itself is compared. Non-case nodes are skipped along with their whole
        /// subtrees. Matching uses parentId only; childCaseInfo is just passed down the recursion.
        /// </summary>
        private TreeNode FindParentNode(TreeNode parentTreeNode,CaseInfo childCaseInfo, int parentId)
        {
            foreach (TreeNode treeNode in parentTreeNode.Nodes)
            {
                CaseInstanceTreeNode aCaseInstanceTreeNode = treeNode as CaseInstanceTreeNode;
                if (aCaseInstanceTreeNode == null)
                    continue;

                if (aCaseInstanceTreeNode.Nodes != null &&
                    aCaseInstanceTreeNode.Nodes.Count > 0)
                {
                    TreeNode childTreeNode = FindParentNode(aCaseInstanceTreeNode, childCaseInfo, parentId);
                    if (childTreeNode != null)
                        return childTreeNode;
                }

                if (parentId == aCaseInstanceTreeNode.InfoDescriptor.ID)
                    return treeNode;
            }

            return null;
        }


        /// <summary>
        /// Same search as the CaseInfo overload, taking a descriptor. This is the overload
        /// AddCaseInstanceTreeNodeRange calls.
        /// </summary>
        private TreeNode FindParentNode(TreeNode parentTreeNode, ICaseInfoDescriptor childCaseDes, int parentId)
        {
            foreach (TreeNode treeNode in parentTreeNode.Nodes)
            {
                CaseInstanceTreeNode aCaseInstanceTreeNode = treeNode as CaseInstanceTreeNode;
                if (aCaseInstanceTreeNode == null)
                    continue;

                if (aCaseInstanceTreeNode.Nodes != null &&
                    aCaseInstanceTreeNode.Nodes.Count > 0)
                {
                    TreeNode childTreeNode = FindParentNode(aCaseInstanceTreeNode, childCaseDes, parentId);
                    if (childTreeNode != null)
                        return childTreeNode;
                }

                if (parentId == aCaseInstanceTreeNode.InfoDescriptor.ID)
                    return treeNode;
            }

            return null;
        }

        /// <summary>
        /// Adds a single case instance tree node.
        /// </summary>
        public void AddCaseInstanceTreeNode(ICaseInfoDescriptor caseDes, bool highlight)
        {
            // Goes through the range method, so the same checks apply: duplicates, permission,
            // model lookup and parent placement.
            List<ICaseInfoDescriptor> cases = new List<ICaseInfoDescriptor>(1);
            cases.Add(caseDes);
            AddCaseInstanceTreeNodeRange(cases, highlight);
        }

        /// <summary>
        /// Removes a range of case instance tree nodes.
        /// </summary>
        public void RemoveCaseInstanceTreeNodeRange(List<ICaseInfoDescriptor> cases)
        {
            // One try covers the whole loop. An exception for one case ends removal of the cases
            // after it, and EndUpdate still runs.
            try
            {
                BeginUpdate();
                foreach (ICaseInfoDescriptor caseDes in cases)
                {
                    if (caseDes == null)
                        continue;

                    // Closes any instances attached to this node
                    DocumentExplorerForm.CloseInstance(caseDes.ID);

                    // Closes any instances attached to this node
                    DataDrivenCaseForm.CloseInstance(caseDes.ID);

                    TreeNode clientTreeNode = GetClientTreeNode(caseDes.ClientId);
                    // A missing client or node skips only this case, so later cases in the list
                    // are still removed.
                    if (clientTreeNode == null)
                        continue;

                    // Matches any InfoTreeNode with this ID under the client, not only case nodes,
                    // and returns the first one found depth-first.
                    TreeNode caseInstanceTreeNode = RecursiveGetChildTreeNode(clientTreeNode, caseDes.ID);
                    if (caseInstanceTreeNode == null)
                        continue;

                    // If this was the last node in its category, RemoveCaseNode removes the
                    // category too.
                    RemoveCaseNode(caseInstanceTreeNode);
                }
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Removes a single case instance tree node
        /// </summary>
        public void RemoveCaseInstanceTreeNode(ICaseInfoDescriptor caseDes)
        {
            // Wraps the case in a one-item list for the range method.
            RemoveCaseInstanceTreeNodeRange(new List<ICaseInfoDescriptor>() { caseDes });
        }

	    public void UpdateCaseInstanceTreeNode(ICaseInfoDescriptor caseDes)
	    {
            // Looks the parent up by case ID. The range method uses the descriptor overload
            // instead.
            int parentId = BusinessAdapter.Instance.Relationship.GetParentId(caseDes.ID);

            if (parentId != InfoBase.INVALID_ID)
            {
                try
                {
                    // If the parent's descriptor cannot be loaded, the method returns and the tree
                    // is left unchanged. If the lookup throws, the error is logged and the update
                    // goes on as if the parent exists.
                    ICaseInfoDescriptor parentCaseDes = BusinessAdapter.Instance.Case.GetCaseDescriptorById(parentId);
                    if (parentCaseDes == null)
                        return;

                }
                catch (Exception exp)
                {
                    CMSLogger.Logger.Error("Error with case- " + caseDes.ID + " and parentid-" + parentId, exp);
                }
            }

	        // Searches the whole tree, so the existing node is found under whichever client,
	        // category or parent case it sits.
	        CaseInstanceTreeNode caseInstanceTreeNode = GetCaseInstanceTreeNode(Nodes, caseDes);

	        if (caseInstanceTreeNode != null)
	        {
                // A child case is always removed and added again, so it ends up under its current
                // parent node.
                if (parentId != InfoBase.INVALID_ID)
                {
                    RemoveCaseInstanceTreeNode(caseInstanceTreeNode.InfoDescriptor as ICaseInfoDescriptor);
                    // This re-adds the node from caseDes, and it passes highlight
                    // false so the selection is left unchanged.
                    AddCaseInstanceTreeNode(caseDes, false);

                    // This early return also skips InvalidateProperties at the end of the method.
                    return;
                }
                else
                {
                    // Remove the node when the case model or client has changed
                    ICaseInfoDescriptor nodeCase = caseInstanceTreeNode.InfoDescriptor as ICaseInfoDescriptor;
                    // The model IDs are compared case-insensitively, so "Claim" and "claim" count
                    // as the same model. Only a different model or client removes the node here.
                    if (string.Compare(nodeCase.ModelId, caseDes.ModelId, true) != 0
                        || nodeCase.ClientId != caseDes.ClientId)
                    {
                        RemoveCaseInstanceTreeNode(caseInstanceTreeNode.InfoDescriptor as ICaseInfoDescriptor);
                    }
                }
	        }

	        // Without a client node there is nowhere to place the case, so the method returns.
	        TreeNode client = GetClientTreeNode(caseDes.ClientId);
            if (client == null)
                return;

	        // Permission and model are looked up once and shared by the open and closed branches
	        // below.
	        bool hasAccess = BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseDes);

		    IDataDrivenCaseModel caseModel = DDMdlCache.Instance.GetModel(caseDes.ModelId) as IDataDrivenCaseModel;

	        // An open case may have been reopened, so any entry it still has in the closed-case
	        // category is removed first.
	        if (!caseDes.Closed)
	        {
		        TreeNode closedCasesTreeNode = GetClosedCaseCategoryTreeNode(client);
		        if (closedCasesTreeNode != null)
		        {
			        foreach (TreeNode treeNode in closedCasesTreeNode.Nodes)
			        {
				        ClosedCaseTreeNode closedCaseTreeNode = treeNode as ClosedCaseTreeNode;
				        if (closedCaseTreeNode == null || closedCaseTreeNode.InfoDescriptor == null)
					        continue;

				        if (closedCaseTreeNode.InfoDescriptor.ID == caseDes.ID)
				        {
					        // RemoveCaseNode also removes the closed-case category if this was its
					        // only child.
					        RemoveCaseNode(closedCaseTreeNode);
					        break;
				        }
			        }
		        }

		        // create is true, so an open case whose category is not shown yet gets one.
		        TreeNode caseCategoryTreeNode = GetCaseCategoryTreeNode(client, caseModel, true);
		        if (caseCategoryTreeNode == null)
			        return;

		        // The create path adds a node only when the user has permission and the case is
		        // open. So a node found here without access must already have existed before the
		        // update.
		        CaseInstanceTreeNode caseTreeNode = GetCaseInstanceTreeNode(caseCategoryTreeNode, caseDes, true) as CaseInstanceTreeNode;
		        if (caseTreeNode == null)
			        return;

                if (caseTreeNode is DataDrivenInstanceTreeNode)
                    (caseTreeNode as DataDrivenInstanceTreeNode).MenusInitialised = false;

		        // The descriptor is replaced in place, so the node keeps its position in the tree.
		        caseTreeNode.InfoDescriptor = caseDes;

		        // Access revoked on an existing node removes it after the update.
		        if (!hasAccess)
			        RemoveCaseInstanceTreeNode(caseDes);
	        }
	        else
	        {
		        // create is true, so the closed-case category and node are built when missing, and
		        // the result is not null here.
		        ClosedCaseTreeNode closedCaseTreeNode = GetClosedCaseTreeNode(client, caseDes, true);
		        closedCaseTreeNode.InfoDescriptor = caseDes;

		        // Uses Remove directly rather than RemoveCaseNode, so the closed-case category
		        // stays even when it is left empty.
		        if (!hasAccess)
			        closedCaseTreeNode.Remove();

		        // create is false, so closing a case never builds a case category just to look
		        // inside it.
		        TreeNode caseCategoryTreeNode = GetCaseCategoryTreeNode(client, caseModel, false);
		        if (caseCategoryTreeNode == null)
			        return;

		        // A closing case leaves its open-case position: its old instance node, if any, is
		        // removed.
		        CaseInstanceTreeNode caseTreeNode = GetCaseInstanceTreeNode(caseCategoryTreeNode, caseDes, false) as CaseInstanceTreeNode;
		        if (caseTreeNode != null)
			        RemoveCaseNode(caseTreeNode);
	        }

            InvalidateProperties();
	    }

        /// <summary>
        /// Removes a case node. The parent category goes with it when the category would otherwise
        /// be empty.
        /// </summary>
        private void RemoveCaseNode(TreeNode treeNode)
        {
            if (treeNode == null)
                return;

            // Example: a category holding only this case is removed as a whole. Under a parent
            // case node only the child is removed, so the parent case stays.
            if (treeNode.Parent.Nodes.Count == 1 && !(treeNode.Parent is CaseInstanceTreeNode))
                treeNode.Parent.Remove();
            else
                treeNode.Remove();
        }

        /// <summary>
        /// Lookup only; this overload never creates a node.
        /// </summary>
        public TreeNode GetCaseInstanceTreeNode(TreeNode categoryTreeNode, ICaseInfoDescriptor caseDes)
        {
            return RecursiveGetInstanceTreeNode(categoryTreeNode, caseDes);
        }

        public TreeNode GetCaseInstanceTreeNode(TreeNode categoryTreeNode, ICaseInfoDescriptor caseDes, bool create)
        {
            // Builds the node only when it is missing, create is set, the user has permission and
            // the case is open. Otherwise it may return null.
            TreeNode node = RecursiveGetInstanceTreeNode(categoryTreeNode, caseDes);

            if (node == null && create)
            {
                // 4.6.1 Case without read/view permission is still visible to logged on user - Feb 6, 2007
                if (BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseDes) && !caseDes.Closed)
                    node = caseInstanceTreeNodeFactory.Create(categoryTreeNode, caseDes);
            }

            return node;
        }

        /// <summary>
        /// Searches the specified tree node collection recursively for a specified case tree node.
        /// </summary>
        /// <param name="collection">The collection to search.</param>
        /// <param name="caseDes">The case to search for.</param>
        /// <returns>Returns null or the specified case tree node.</returns>
        public CaseInstanceTreeNode GetCaseInstanceTreeNode(TreeNodeCollection collection, ICaseInfoDescriptor caseDes)
        {
            // Each node is compared before its children, unlike RecursiveGetInstanceTreeNode,
            // which searches the children first.
            foreach (TreeNode node in collection)
            {
                if (node is CaseInstanceTreeNode && (node as CaseInstanceTreeNode).InfoDescriptor.ID == caseDes.ID)
                    return node as CaseInstanceTreeNode;

                if (node.Nodes.Count > 0)
                {
                    CaseInstanceTreeNode caseInstanceTreeNode = GetCaseInstanceTreeNode(node.Nodes, caseDes);
                    if (caseInstanceTreeNode != null)
                        return caseInstanceTreeNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null for a null category or descriptor. Each child's subtree is searched before
        /// the child itself is compared, so nested cases at any depth are found.
        /// </summary>
        public TreeNode RecursiveGetInstanceTreeNode(TreeNode categoryTreeNode, ICaseInfoDescriptor caseDes)
        {
            if (categoryTreeNode == null || caseDes == null)
                return null;

            foreach (TreeNode treeNode in categoryTreeNode.Nodes)
            {
                if (treeNode.Nodes != null &&
                    treeNode.Nodes.Count > 0)
                {
                    TreeNode childTreeNode = RecursiveGetInstanceTreeNode(treeNode, caseDes);
                    if (childTreeNode != null)
                        return childTreeNode;
                }

                CaseInstanceTreeNode aCaseInstanceTreeNode = treeNode as CaseInstanceTreeNode;
                // Non-case nodes and case nodes without a descriptor are passed over, but their
                // children were already searched above.
                if (aCaseInstanceTreeNode == null || aCaseInstanceTreeNode.InfoDescriptor == null)
                    continue;

                if (aCaseInstanceTreeNode.InfoDescriptor.ID == caseDes.ID)
                    return aCaseInstanceTreeNode; 
            }

            return null;
        }

        #endregion Case...
        
        #region Generic Tree Node...

        // 4.3.1 Added to improve speed
        public TreeNode RecursiveGetChildTreeNode(TreeNode baseTreeNode, int nodeId)
        {
            // Matches any InfoTreeNode by ID, whatever kind of node it is. Each child's subtree is
            // searched before the child itself.
            if (baseTreeNode == null)
                return null;

            foreach (TreeNode treeNode in baseTreeNode.Nodes)
            {
                if (treeNode.Nodes != null &&
                    treeNode.Nodes.Count > 0)
                {
                    TreeNode childTreeNode = RecursiveGetChildTreeNode(treeNode, nodeId);
                    if (childTreeNode != null)
                        return childTreeNode;
                }

                InfoTreeNode aInfoTreeNode = treeNode as InfoTreeNode;
                if (aInfoTreeNode == null || aInfoTreeNode.InfoDescriptor == null)
                    continue;

				if (aInfoTreeNode.InfoDescriptor.ID == nodeId)
                    return aInfoTreeNode;
            }

            return null;
        }

        #endregion Generic Tree Node...

        #region Case Category...
        
        public TreeNode GetCaseCategoryTreeNode(int clientID, IDataDrivenCaseModel model)
        {
            // Lookup only; no category is created.
            return GetCaseCategoryTreeNode(clientID, model, false);
        }

        public TreeNode GetCaseCategoryTreeNode(int clientId, IDataDrivenCaseModel model, bool create)
        {
            // Returns null when the client is not shown in this view.
            TreeNode clientTreeNode = GetClientTreeNode(clientId);
            if (clientTreeNode == null)
                return null;
            return GetCaseCategoryTreeNode(clientTreeNode, model, create);
        }

        public TreeNode GetCaseCategoryTreeNode(TreeNode clientTreeNode, IDataDrivenCaseModel model, bool create)
        {
            if (clientTreeNode == null)
                return null;

            // 4.3.1 Bugfix 24/10/2005
            // switch of client/case category hierarchy
            if (!CMSConfigurationSettings.GetConfigBoolean("cms.use.case.category.hierarchy", true))
                return clientTreeNode;

            // Example: an attribute of "false" puts the case directly under the client node. A
            // value of "TRUE", or no value at all, uses a category node.
            string sCategoryHierarchy = model.Attributes["category.hierarchy"];
            if (!string.IsNullOrEmpty(sCategoryHierarchy) && string.Compare(sCategoryHierarchy, bool.TrueString, true) != 0)
                return clientTreeNode;

            // GetCaseTreeNode returns null for nodes that are not ClientTreeNode.
            TreeNode caseRootTreeNode = GetCaseTreeNode(clientTreeNode);

            TreeNode categoryTreeNode = null;
            foreach (TreeNode treeNode in caseRootTreeNode.Nodes)
            {
                // Categories are matched to model.Category by node text, ignoring case.
                if ((CaseInsensitiveComparer.Default.Compare(treeNode.Text, model.Category) == 0))
                {
                    categoryTreeNode = treeNode;
                    break;
                }
            }

            if (categoryTreeNode == null && create)
            {
                // The factory is given the case root node as the parent for the new category.
                categoryTreeNode = caseCategoryTreeNodeFactory.Create(caseRootTreeNode, model.Category);

                // A null from the factory is logged as a missing plugin, and callers get null.
                if (categoryTreeNode == null)
                {
                    CMSLogger.Logger.Warn(model.Category + " Plugin not installed.");
                    return null;
                }
            }

            return categoryTreeNode;
        }

        public void RemoveCaseCategoryTreeNode(TreeNode categoryTreeNode)
        {
            // Removes the category from its direct parent, so the category must be attached to the
            // tree.
            TreeNode clientTreeNode = categoryTreeNode.Parent;
            clientTreeNode.Nodes.Remove(categoryTreeNode);
        }
        #endregion Case Category...

        #region Client...

        /// <summary>
        /// Forwards the client descriptor's ID to the int overload.
        /// </summary>
        public virtual TreeNode GetClientTreeNode(IClientInfoDescriptor clientDes)
        {
            // 4.9
            // Changed to an Int instead of ID because the id.Equals will not find the match
            // 07-11-2008
            return GetClientTreeNode(clientDes.ID);
        }

        /// <summary>
        /// Searches only two levels under Nodes[0]: clients at the top level and clients nested one
        /// level under a group. A client placed deeper is not found.
        /// </summary>
        public virtual TreeNode GetClientTreeNode(int id)
        {
            // 4.9.1 Changed back into a direct search.
            // Some clients are displayed under group
            // 06-06-2007

            foreach (TreeNode clientTreeNode in Nodes[0].Nodes)
            {
                IInfoTreeNode testClientTreeNode = clientTreeNode as IInfoTreeNode;
                if (testClientTreeNode != null &&
                    testClientTreeNode.InfoDescriptor != null &&
                    testClientTreeNode.InfoDescriptor.ID == id)
                    return clientTreeNode;

                // Second level: checks the children of each top-level node, which covers clients
                // shown under a group.
                foreach (TreeNode subClientTreeNode in clientTreeNode.Nodes)
                {
                    testClientTreeNode = subClientTreeNode as IInfoTreeNode;
                    if (testClientTreeNode != null &&
                        testClientTreeNode.InfoDescriptor != null &&
                        testClientTreeNode.InfoDescriptor.ID == id)
                        return subClientTreeNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns all client tree nodes.
        /// </summary>
        /// <returns></returns>
        public virtual List<ClientTreeNode> GetClientTreeNodes()
        {
            // Only top-level ClientTreeNode instances with a client descriptor are returned.
            // Clients nested under a group are left out.
            List<ClientTreeNode> clientTreeNodes = new List<ClientTreeNode>();
            foreach (TreeNode clientTreeNode in Nodes[0].Nodes)
            {
                ClientTreeNode testClientTreeNode = clientTreeNode as ClientTreeNode;
                if (testClientTreeNode != null &&
                    testClientTreeNode.InfoDescriptor is IClientInfoDescriptor)
                    clientTreeNodes.Add(testClientTreeNode);

            }

            return clientTreeNodes;
        }

        #endregion Client...

        #region Case Tree Node...
        
        /// <summary>
        /// The case root is found by searching again for the client's ID, so the result is the
        /// matching client node itself. Any other node type gives null.
        /// </summary>
        public TreeNode GetCaseTreeNode(TreeNode clientTreeNode)
        {
            ClientTreeNode ctn = clientTreeNode as ClientTreeNode;
            if (ctn == null)
                return null;

            return GetClientTreeNode(ctn.InfoDescriptor.ID);
        }
        
        public void RemoveCaseTreeNode(TreeNode caseTreeNode)
        {
            // The node must have a parent; it is removed from its parent's collection.
            caseTreeNode.Parent.Nodes.Remove(caseTreeNode);
        }

        public TreeNode GetRegistryTreeNode(string category, TreeNode clientNode)
        {
            TreeNode registryTreeNode = null;
            foreach (TreeNode node in clientNode.Nodes)
            {
                // Exact, case-sensitive text match among the client node's direct children only.
                if (node.Text == category)
                {
                    registryTreeNode = node;
                    break;
                }
            }

            return registryTreeNode;
        }

        #endregion Case Tree Node...

        #region Closed Cases...

        public TreeNode GetClosedCaseCategoryTreeNode(TreeNode clientNode)
        {
            // Lookup only; no closed-case category is created.
            return GetClosedCaseCategoryTreeNode(clientNode, false);
        }

        public TreeNode GetClosedCaseCategoryTreeNode(TreeNode clientNode, bool create)
        {
            TreeNode caseCategoryTreeNode = null;
            foreach (TreeNode node in clientNode.Nodes)
            {
                // The closed-case category is recognised by its text matching
                // ClosedCaseCategoryTreeNode.TITLE.
                if (node.Text == ClosedCaseCategoryTreeNode.TITLE)
                {
                    caseCategoryTreeNode = node;
                    break;
                }
            }

            if (caseCategoryTreeNode == null && create)
            {
                // Appended to the client node when create is set and no category exists yet.
                caseCategoryTreeNode = new ClosedCaseCategoryTreeNode();
                clientNode.Nodes.Add(caseCategoryTreeNode);
            }

            return caseCategoryTreeNode;
        }

        public ClosedCaseTreeNode GetClosedCaseTreeNode(TreeNode clientNode, ICaseInfoDescriptor caseDes, bool create)
        {
            // create is passed on, so with create false a client with no closed-case category
            // gives null.
            TreeNode caseCategoryTreeNode = GetClosedCaseCategoryTreeNode(clientNode, create);

            if (caseCategoryTreeNode == null)
                return null;

            foreach (ClosedCaseTreeNode child in caseCategoryTreeNode.Nodes)
            {
                if (child.InfoDescriptor != null && child.InfoDescriptor.ID == caseDes.ID)
                    return child;
            }

            // A missing node is built, initialized and added only when create is set.
            if (create)
            {
                ClosedCaseTreeNode closedCaseTreeNode = new ClosedCaseTreeNode(caseDes);
                closedCaseTreeNode.Initialize();

                caseCategoryTreeNode.Nodes.Add(closedCaseTreeNode);
                return closedCaseTreeNode;
            }

            return null;
        }

        /// <summary>
        /// Adds a new node without searching for one with the same case ID, building the
        /// closed-case category if needed.
        /// </summary>
        public ClosedCaseTreeNode CreateClosedCaseTreeNode(TreeNode clientNode, ICaseInfoDescriptor caseDes)
        {
            TreeNode caseCategoryTreeNode = GetClosedCaseCategoryTreeNode(clientNode, true);

            if (caseCategoryTreeNode == null)
                return null;

            ClosedCaseTreeNode closedCaseTreeNode = new ClosedCaseTreeNode(caseDes);
            closedCaseTreeNode.Initialize();

            caseCategoryTreeNode.Nodes.Add(closedCaseTreeNode);
            return closedCaseTreeNode;
        }

        #endregion Closed Cases...

        #region Selections...

        public bool SelectCaseNode(ICaseInfoDescriptor caseDes)
        {
            if (caseDes == null)
                return false;

            try
            {
                // The category name comes from the model cache through the case's model ID.
                string category = DDMdlCache.Instance.GetCaseCategoryByModelID(caseDes.ModelId);
                TreeNode caseTreeNode = FindAndExpandToCategoryNode(caseDes.ClientId, category);

                if (caseTreeNode == null)
                    return false;

                // The search is limited to the category subtree.
                TreeNode selectedCase = GetCaseInstanceTreeNode(caseTreeNode, caseDes);
                if (selectedCase == null)
                    return false;

                // The node is selected, scrolled into view, and the tree takes focus. True is
                // returned only when all of this is reached.
                base.SelectedNode = selectedCase;
                selectedCase.EnsureVisible();
                base.Focus();

                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and false is returned.
                CMSLogger.Logger.Error(string.Format("Failed to select case node for case {0}",caseDes.ID), ex);
            }

            return false;
        }

        /// <summary>
        /// Expands the root, the client and the case root in order so the path to the category is
        /// open. The category node itself is not expanded.
        /// </summary>
        private TreeNode FindAndExpandToCategoryNode(int clientID, string category)
        {
            if (!Nodes[0].IsExpanded)
                Nodes[0].Expand();

            TreeNode clientTreeNode = GetClientTreeNode(clientID);
            if (clientTreeNode == null)
                return null;

            if (!clientTreeNode.IsExpanded)
                clientTreeNode.Expand();

            TreeNode caseRootTreeNode = GetCaseTreeNode(clientTreeNode);
            if (!caseRootTreeNode.IsExpanded)
                caseRootTreeNode.Expand();

            TreeNode categoryTreeNode = null;
            foreach (TreeNode treeNode in caseRootTreeNode.Nodes)
            {
                // Categories are matched by text, ignoring case, the same way
                // GetCaseCategoryTreeNode does.
                if ((CaseInsensitiveComparer.Default.Compare(treeNode.Text, category) == 0))
                {
                    categoryTreeNode = treeNode;
                    break;
                }
            }
            return categoryTreeNode;
        }

        #endregion Selections...

        #endregion Public Methods...

        #region Treeview Events...

        protected override void OnDoubleClick(EventArgs e)
        {
            try
            {
                // Only InfoTreeNode selections have a double-click action.
                if (SelectedNode is InfoTreeNode)
                    ((InfoTreeNode)SelectedNode).OnDoubleClick();
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error("Failed to perform double click action", exp);
                // The error box uses the current domain name as its caption.
                MessageBox.Show("An unexpected error occurred while trying to preform this action", Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                // The base handler runs first, so KeyDown subscribers see the key before these
                // shortcuts act.
                base.OnKeyDown(e);

                // Enter shortcut and F5 shortcuts
                if (e.KeyCode == Keys.Return)
                {
                    // Enter runs the same action as a double-click and ends the handling.
                    OnDoubleClick(new EventArgs());
                    return;
                }
                else if (e.KeyCode == Keys.F5)
                {
                    // F5 refreshes only when the notification session is a
                    // NotificationSessionProxy. It does not return, so document key handling below
                    // still runs.
                    NotificationSessionProxy session = BusinessAdapter.Instance.Notification as NotificationSessionProxy;
                    if (session != null)
                        session.Refresh();
                }

                if (SelectedNode == null)
                    return;

                InfoTreeNode selectedInfoTreeNode = SelectedNode as InfoTreeNode;

                // Key handling goes on only for a selected node that holds a document descriptor.
                if (selectedInfoTreeNode == null || !(selectedInfoTreeNode.InfoDescriptor is IDocumentInfoDescriptor))
                    return;

                List<IDocumentInfo> documentInfos = new List<IDocumentInfo>();
                // The document is loaded again by ID; if it is not found, the key is ignored.
                IDocumentInfo documentInfo = BusinessAdapter.Instance.Document.GetDocument(selectedInfoTreeNode.InfoDescriptor.ID);
                if (documentInfo == null)
                    return;
                documentInfos.Add(documentInfo);

                // Passes the one document with an empty internal email list, in the tree navigator
                // context.
                ExplorerDocumentAction.Instance.DoDocumentKeyDown(e, documentInfos, new List<Business.InternalEmail.InternalEmailInfo>(), DocumentMenuCommandsContext.TREE_NAVIGATOR);
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
            }
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            // The drop target is the selected node, which OnDragOver has moved to the node under
            // the cursor.
            DroppableTreeNode dropTarget = SelectedNode as DroppableTreeNode;
            if (dropTarget == null)
                return;

            // The data is read as a ListView selection; other data comes through as null.
            System.Windows.Forms.ListView.SelectedListViewItemCollection selection = e.Data.GetData(typeof(System.Windows.Forms.ListView.SelectedListViewItemCollection)) as ListView.SelectedListViewItemCollection;
            
            dropTarget.DoDrop(selection);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            try
            {
                Focus();

                // Only dragged ListView selections are accepted; anything else shows no drop
                // effect.
                if (!e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }

                Point screenPoint = new Point(e.X, e.Y);
                // DragEventArgs gives screen coordinates, so they are converted before
                // hit-testing.
                Point clientPoint = PointToClient(screenPoint);
                TreeNode targetNode = GetNodeAt(clientPoint);

                // Runs before the null check, but ScrollUpIfNeeded itself ignores a null node.
                ScrollUpIfNeeded(targetNode); // scroll up when out of freeform node area

                if (targetNode == null)
                    return;

                targetNode.EnsureVisible();

                previousSelectedNode = SelectedNode;
                // The selection follows the cursor during the drag, which is what OnDragDrop later
                // reads as the target.
                SelectedNode = targetNode;

                DroppableTreeNode dropTarget = targetNode as DroppableTreeNode;
                // Move is shown only over a DroppableTreeNode.
                if (dropTarget == null)
                    e.Effect = DragDropEffects.None;
                else
                    e.Effect = DragDropEffects.Move;

                // A new node under the cursor restarts the hover timer.
                if (hoverNode != targetNode)
                {
                    hoverTime = DateTime.Now;
                    hoverNode = targetNode;
                }
                else if (hoverNode != null)
                {
                    // The wait is measured in DateTime ticks. After an expansion the timer
                    // restarts, so the check repeats at the same interval while the cursor stays
                    // on the node.
                    long timeDiff = DateTime.Now.Ticks - hoverTime.Ticks;

                    // about two and a half seconds
                    if (timeDiff > 0x17d7840)
                    {
                        if (!hoverNode.IsExpanded)
                            hoverNode.Expand();

                        hoverTime = DateTime.Now;
                    }
                }
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
            }
        }

        /// <summary>
        /// While dragging, makes the sibling just above the hovered node visible so the tree
        /// scrolls up.
        /// </summary>
        private void ScrollUpIfNeeded(TreeNode currentTreeNode)
        {
            if (currentTreeNode == null)
                return;

            int index = currentTreeNode.Index;
            
            // The first child has no sibling above it, so nothing is scrolled.
            if (currentTreeNode.Index == 0)
                return;

            TreeNode previousTreeNode = currentTreeNode.Parent.Nodes[index - 1];
            previousTreeNode.EnsureVisible();
        }

        #endregion Treeview Events...
    }
}
