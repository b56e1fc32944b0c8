/*
 * Builds the case browser's tree nodes: two root nodes that list all cases or the logged-on user's
 * cases, a category node that lists the clients for one case category, and the loader those client
 * nodes share to fill themselves with that category's open cases. InfoTreeNode is the common base.
 * It holds the loaded flag the Load overrides check so a node loads once, the descriptor that
 * gives a node its text and identity, and the menu commands. A node must be added to a tree view
 * before Initialize, since Initialize reads TreeView and adds a placeholder child so the node
 * shows an expander. Load then clears the placeholder and adds the real children between
 * BeginUpdate and EndUpdate; the two root nodes hand their cases to the owning tree view rather
 * than adding nodes themselves.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Relations;
using CMS.Business.Util;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.Forms;
using CMS.Business.Localisation;
using System.Collections.Generic;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Status;
using CMS.Ui.DataDriven;
using CMS.Ui.Client.TreeView.TreeNodes;

namespace CMS.Ui.Case.TreeNodes
{
    public class AllCaseCategoryTreeNode : InfoTreeNode
    {
        /// <summary>
        /// Built once, when the type is first used, from the domain's plural case name, so later
        /// changes to that name do not alter the title.
        /// </summary>
        public static string TITLE = "All " + DomainManager.Instance.CasePlural;

        protected ArrayList clientMenuCommands = null;

        //Tree View
        private CMS.Ui.Case.TreeView.CaseTreeView innerTreeView = null;

        public AllCaseCategoryTreeNode()
        {
            // Adds the expander placeholder at construction; Initialize adds another, and the
            // Nodes.Clear in Load removes both.
            InitializeText();
            Text = AllCaseCategoryTreeNode.TITLE;
            ImageIndex = CMSImageList.Instance.Case;
            SelectedImageIndex = CMSImageList.Instance.Case;
        }

        /// <summary>
        /// This is just to set up the category and its children
        /// </summary>
        public override void Initialize()
        {
            //Add blank node so that this node is expandable
            Nodes.Add(new TreeNode("Blank Node"));

            // Null if the node is not yet in a tree or the tree is not a CaseTreeView; Load calls
            // through this field, so Initialize must run after the node has been added to a
            // CaseTreeView.
            innerTreeView = TreeView as CMS.Ui.Case.TreeView.CaseTreeView;

            // Replaces the empty list the base constructor created, so the only command this node
            // offers is creating a case.
            MenuCommands = new ArrayList();
            MenuCommands.Add(new CreateCaseMenuCommand());
        }

        /// <summary>
        /// Fetches every case descriptor, times the fetch and the tree update separately for the
        /// debug log, and passes the descriptors to the owning tree view.
        /// </summary>
        public override void Load()
        {
            // Check it has been expanded already
            if (loaded)
                return;

            // The status and cursor are reset at the end, and loaded is set just before that, so a
            // fetch that throws leaves the node unloaded and the next Load tries again.
            CMSStatus.Instance.Text = Local.Instance.GetText(200000, DomainManager.Instance.CasePlural);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // DateTime ticks are 100-nanosecond units: a difference of 25,000,000 ticks becomes a
            // TimeSpan printed as 00:00:02.5000000.
            long ticks_pre_clientCaseMgmtSession_GetCaseResults = System.DateTime.Now.Ticks;
            List<ICaseInfoDescriptor> caseInfoDescriptors = BusinessAdapter.Instance.Case.GetAllCaseDescriptors();

            long ticks_post_clientCaseMgmtSession_GetCaseResults = System.DateTime.Now.Ticks;
            TimeSpan tsTotalTicks = new TimeSpan(ticks_post_clientCaseMgmtSession_GetCaseResults - ticks_pre_clientCaseMgmtSession_GetCaseResults);

            CMSLogger.Logger.Debug(tsTotalTicks.ToString() + Local.Instance.GetText(200070, DomainManager.Instance.CasePlural));

            TreeView.BeginUpdate();
            // Removes the placeholder children before the tree view adds the case nodes.
            Nodes.Clear();
            //Add Projects
            innerTreeView.AddCaseInstanceTreeNodeRange(caseInfoDescriptors);
            TreeView.EndUpdate();

            // Measured from the end of the fetch, so this second figure covers only building the
            // tree nodes.
            tsTotalTicks = new TimeSpan(System.DateTime.Now.Ticks - ticks_post_clientCaseMgmtSession_GetCaseResults);
            CMSLogger.Logger.Debug(tsTotalTicks.ToString() + Local.Instance.GetText(200071, DomainManager.Instance.CasePlural));
            loaded = true;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            CMSStatus.Instance.Text = Local.Instance.GetText(200001);
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void InitializeText()
        {
            //Add blank node so that this node is expandable
            Nodes.Add(new TreeNode("Blank Node"));
        }
    }

    /// <summary>
    /// Fills a client node on demand with that client's open cases whose model belongs to one
    /// category. The category is fixed when the loader is built, and one instance can serve many
    /// client nodes.
    /// </summary>
    public class CaseClientLoader : IClientLoader
    {
        private string category = string.Empty;

        public CaseClientLoader(string category)
        {
            this.category = category;
        }

        public void Load(CMS.Ui.Forms.BaseTreeView treeView, ClientTreeNode clientNode)
        {
            treeView.BeginUpdate();
            try
            {
                CMSStatus.Instance.Text = "Loading " + DomainManager.Instance.CasePlural + " for " + clientNode.InfoDescriptor.Name + ", this may take several seconds...";
                Cursor.Current = Cursors.WaitCursor;

                // Drops the client node's existing children, including any placeholder, before the
                // cases are added.
                clientNode.Nodes.Clear();

                long ticks_pre_GetCaseDescriptorsByClientID = System.DateTime.Now.Ticks;
                // Fetches every case for the client and filters here. The category test ignores
                // case, so a model category of "LEASE" matches a loader built with "Lease". Closed
                // cases are dropped whatever their category. Each model comes from the model cache
                // by ModelId and is read directly after the cast, so it must be a case model.
                List<ICaseInfoDescriptor> cases = DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(clientNode.InfoDescriptor.ID);
                List<ICaseInfoDescriptor> projectCases = new List<ICaseInfoDescriptor>();
                foreach (ICaseInfoDescriptor caseDescriptor in cases)
                {
                    IDataDrivenCaseModel model = DDMdlCache.Instance.GetModel(caseDescriptor.ModelId) as IDataDrivenCaseModel;
                    if (string.Compare(model.Category, category, true) == 0 && !caseDescriptor.Closed)
                    {
                        projectCases.Add(caseDescriptor);
                    }
                }

                // This first timing covers both the fetch and the filtering loop.
                long ticks_post_clientCaseMgmtSession_GetCaseResults = System.DateTime.Now.Ticks;
                TimeSpan tsTotalTicks = new TimeSpan(ticks_post_clientCaseMgmtSession_GetCaseResults - ticks_pre_GetCaseDescriptorsByClientID);
                CMSLogger.Logger.Debug(tsTotalTicks.ToString() + " to Retrieve all cases for client " + clientNode.InfoDescriptor.Name);
                //Add all Projects for this client
                (treeView as CMS.Ui.Case.TreeView.CaseClientTreeView).AddCaseInstanceTreeNodeRange(projectCases);
                // The second timing covers only adding the filtered cases to the tree.
                tsTotalTicks = new TimeSpan(System.DateTime.Now.Ticks - ticks_post_clientCaseMgmtSession_GetCaseResults);
                CMSLogger.Logger.Debug(tsTotalTicks.ToString() + " to Load all cases for client " + clientNode.InfoDescriptor.Name);
            }
            finally
            {
                // The finally pairs EndUpdate with BeginUpdate and restores the cursor even when
                // the fetch throws. The exception still propagates, and in that case the status is
                // not set to Ready.
                Cursor.Current = Cursors.Default;
                treeView.EndUpdate();
            }

            CMSStatus.Instance.Text = "Ready.";
        }
    }

    /// <summary>
    /// Lists, under one case category, either every client in that category or only the logged-on
    /// user's clients, and gives each client node a CaseClientLoader for that category.
    /// </summary>
    public class CategoryTreeNode : InfoTreeNode
    {
        //Tree View
        private CMS.Ui.Case.TreeView.CaseClientTreeView innerTreeView = null;
        private string category = string.Empty;
        /// <summary>
        /// True lists all clients for the category; false lists only those returned for the
        /// logged-on user. Its negation is also passed to each ClientTreeNode.
        /// </summary>
        private bool loadAllCases = false;
        /// <summary>
        /// Shared by every client node this node creates; null until Initialize runs.
        /// </summary>
        private IClientLoader loader = null;

        public CategoryTreeNode(string category, bool loadAllCases)
        {
            this.category = category;
            this.loadAllCases = loadAllCases;
            this.Text = this.category;

            ImageIndex = CMSImageList.Instance.Folder;
            SelectedImageIndex = CMSImageList.Instance.Folder;
        }

        /// <summary>
        /// This is just to set up the category and its children
        /// </summary>
        public override void Initialize()
        {
            //Add blank node so that this node is expandable
            Nodes.Add(new TreeNode("Blank Node"));

            innerTreeView = TreeView as CMS.Ui.Case.TreeView.CaseClientTreeView;

            // Created here rather than in the constructor, so AddClient and AddClients must be
            // called after Initialize or the new client nodes receive a null loader.
            loader = new CaseClientLoader(category);
        }

        public override void Load()
        {
            if (loaded) return;

            try
            {
                CMSStatus.Instance.Text = "Loading All " + category + DomainManager.Instance.CasePlural + ", this may take several seconds...";
                Cursor.Current = Cursors.WaitCursor;

                // Both helpers filter by this node's category; GetMyClients also passes the
                // logged-on user's ID.
                List<IClientInfoDescriptor> clientInfoDescriptors = loadAllCases ? GetAllClients() : GetMyClients();

                try
                {
                    // BeginUpdate sits inside the inner try, so the EndUpdate in its finally
                    // always pairs with it, even when AddClients throws.
                    TreeView.BeginUpdate();
                    Nodes.Clear();

                    AddClients(clientInfoDescriptors);
                }
                finally
                {
                    TreeView.EndUpdate();
                }
                // Reached only on success. After a failure loaded stays false, so expanding the
                // node again retries the load.
                loaded = true;
                CMSStatus.Instance.Text = "Ready.";
            }
            catch(Exception ex)
            {
                // Any failure, whether fetching clients or building nodes, is logged and reported
                // on the status bar instead of propagating to the tree view.
                CMSLogger.Logger.Error(ex);
                CMSStatus.Instance.Text = "Failed for unknown reason.";
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private List<IClientInfoDescriptor> GetAllClients()
        {
            return BusinessAdapter.Instance.ClientCase.GetClientDescriptors(category);
        }

        private List<IClientInfoDescriptor> GetMyClients()
        {
            return BusinessAdapter.Instance.ClientCase.GetClientDescriptors(category, Authentication.Instance.LoggedOnUser.ID);
        }

        /// <summary>
        /// Builds a descriptor from the full client info, using the unique ID that EntityUtil
        /// parses from it, then follows the same path as a client descriptor.
        /// </summary>
        public void AddClient(IClientInfo clientInfo)
        {
            Guid uniqueId = EntityUtil.ParseClientUniqueId(clientInfo);
            AddClient(new ClientInfoDescriptor(clientInfo, uniqueId));
        }

        public void AddClient(IClientInfoDescriptor clientDes)
        {
            // Wraps the single descriptor in a list so the permission check and node setup in
            // AddClients apply to it too.
            AddClients(new System.Collections.Generic.List<IClientInfoDescriptor> { clientDes });
        }

        /// <summary>
        /// Skips clients the logged-on user may not see, initializes each new node and attaches the
        /// shared loader, then adds all the nodes together. An empty list, or one where every
        /// client is denied, adds nothing.
        /// </summary>
        public void AddClients(List<IClientInfoDescriptor> clients)
        {
            List<ClientTreeNode> children = new List<ClientTreeNode>();
            foreach (IClientInfoDescriptor clientDes in clients)
            {
                if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, clientDes))
                {
                    continue;
                }
                ClientTreeNode node = new ClientTreeNode(clientDes, !loadAllCases, false);
                node.Initialize();
                node.Loader = this.loader;

                children.Add(node);
            }

            // A single AddRange call instead of one Add per node.
            Nodes.AddRange(children.ToArray());
        }
    }

    /// <summary>
    /// Base for nodes that stand for a business entity. The descriptor gives the node its text and
    /// its identity for Equals and GetHashCode, the loaded flag lets Load overrides run once, and
    /// MenuCommands holds the node's context commands.
    /// </summary>
    public abstract class InfoTreeNode : TreeNode, IInfoTreeNode
    {
        /// <summary>
        /// Set by Load overrides once the children are in place, and checked at the start of each
        /// override to skip repeat loads.
        /// </summary>
        protected bool loaded = false;

        protected bool isValid = true;

        /// <summary>
        /// Backing field shared by InfoDescriptor and Oid, so setting either one changes both. A
        /// subclass that overrides InfoDescriptor, as CaseInstanceTreeNode does, leaves Oid reading
        /// this field.
        /// </summary>
        protected IDDInfoDescriptor _oid = null;

        public InfoTreeNode()
        {
            // Every node starts with an empty command list; subclasses may replace it through
            // MenuCommands.
            menuCommands = new ArrayList();
            
            ImageIndex = CMSImageList.Instance.Folder;
            SelectedImageIndex = CMSImageList.Instance.Folder;
        }

        public bool Loaded
        {
            get { return loaded; }
        }

        public virtual bool IsValid
        {
            get { return isValid; }
        }

        /// <summary>
        /// Walks up the ancestors, skipping any node that is not an IInfoTreeNode, and returns the
        /// nearest one whose descriptor is an instance of the given type. Returns null for a null
        /// type, or when the root is passed without a match. An ancestor with a null descriptor
        /// never matches, because IsInstanceOfType returns false for null.
        /// </summary>
        public IInfoTreeNode GetParent(Type parentInfoDescriptorType)
        {
            if (parentInfoDescriptorType == null)
                return null;

            TreeNode node = this;
            while (true)
            {
                node = node.Parent;

                if (node == null) return null;
                if (!(node is IInfoTreeNode))
                {
                    continue;
                }

                IInfoTreeNode ourNode = node as IInfoTreeNode;

                if (parentInfoDescriptorType.IsInstanceOfType(ourNode.InfoDescriptor))
                {
                    return ourNode;
                }
            }
        }

        /// <summary>
        /// Setting a non-null descriptor also sets the node text to its Name; setting null keeps
        /// the current text.
        /// </summary>
        public virtual IDDInfoDescriptor InfoDescriptor
        {
            get
            {
                return _oid;
            }
            set
            {
                _oid = value;
                if (_oid != null)
                {
                    Text = _oid.Name;
                }
            }
        }

        public virtual IDDInfoDescriptor Oid
        {
            get
            {
                return _oid;
            }
            set
            {
                _oid = value;
                if (_oid != null)
                {
                    Text = _oid.Name;
                }
            }
        }
        
        /// <summary>
        /// Type the node stands for when it has no descriptor; SnapInObject falls back to it.
        /// </summary>
        private Type type = null;

        public Type Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        /// <summary>
        /// Returns the descriptor if one is set, else Type, else the node's runtime type, so the
        /// result is never null.
        /// </summary>
        public object SnapInObject
        {
            get
            {
                object theObject = InfoDescriptor;

                if (theObject == null)
                    theObject = InfoDescriptor;

                if (theObject == null)
                    theObject = Type;

                if (theObject == null)
                    theObject = this.GetType();

                return theObject;
            }
        }

        protected ArrayList menuCommands = null;

        public virtual ArrayList MenuCommands
        {
            get
            {
                return menuCommands;
            }
            set
            {
                menuCommands = value;
            }
        }

        public virtual void Initialize()
        {
        }

        /// <summary>
        /// The default load has no children to fetch and only marks the node loaded.
        /// </summary>
        public virtual void Load()
        {
            if (loaded) return;

            loaded = true;
        }

        public virtual void OnDoubleClick()
        {
        }

        /// <summary>
        /// Performs something similar to the static Equals method: different references can be equals
        /// </summary>
        public override bool Equals(Object obj)
        {
            InfoTreeNode infoTreeNode = obj as InfoTreeNode;

            if (infoTreeNode == null) return false;
            // A node is equal to itself (Mono's tree finds a node's index by Equals); other nodes
            // without a descriptor are never equal.
            if (ReferenceEquals(this, infoTreeNode)) return true;
            if ((infoTreeNode.InfoDescriptor == null) || (this.InfoDescriptor == null)) return false;

            // Nodes compare equal when both are InfoTreeNodes whose descriptors share an ID, even
            // if they are different node subclasses.
            return (infoTreeNode.InfoDescriptor.ID == this.InfoDescriptor.ID);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"></see>.</returns>
        public override int GetHashCode()
        {
            // Uses the descriptor ID so that equal nodes hash alike. Changing the descriptor of a
            // node already stored in a hashed collection changes its hash.
            if (this.InfoDescriptor != null) return this.InfoDescriptor.ID;
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Abstract contract for a node that stands for a case category within one client: implementers
    /// expose the client descriptor and the category name.
    /// </summary>
    public abstract class CaseCategoryTreeNode : InfoTreeNode
    {
        /// <summary>
        /// Gets or sets the client descriptor.
        /// </summary>
        /// <value>The client descriptor.</value>
        public abstract IClientInfoDescriptor ClientDescriptor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the category.
        /// </summary>
        /// <value>The category.</value>
        public abstract string Category
        {
            get;
        }
    }

    /// <summary>
    /// Node for a single case; it keeps the descriptor in its own typed field and opens the case
    /// when double-clicked.
    /// </summary>
    public abstract class CaseInstanceTreeNode : InfoTreeNode
    {
        public override IDDInfoDescriptor InfoDescriptor
        {
            get
            {
                return caseDes;
            }
            set
            {
                // A value that is not an ICaseInfoDescriptor becomes null here, and the Name read
                // below then throws, so only case descriptors may be assigned. The text is
                // rewritten only when the name differs.
                caseDes = value as ICaseInfoDescriptor;
                if (!this.Text.Equals(caseDes.Name))
                {
                    this.Text = caseDes.Name;
                }
            }
        }

        /// <summary>
        /// Typed store behind the overridden InfoDescriptor.
        /// </summary>
        private ICaseInfoDescriptor caseDes = null;

        public override void OnDoubleClick()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // When the accounts explorer menu factory has a command, its click is forced for
                // this case; otherwise the case is opened through DataDrivenUiUtil with a null
                // second argument.
                if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
                {
                    AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(caseDes).OnForceClick();
                }
                else
                {
                    DataDrivenUiUtil.OpenCase(caseDes, null);
                }
            }
            finally
            {
                // Restores the cursor even when opening the case throws; the exception still
                // propagates.
                Cursor.Current = Cursors.Default;
            }
        }
    }

    /// <summary>
    /// Root node listing the cases related to the logged-on user. Its load follows the all-cases
    /// node but reads user-case relations in batches.
    /// </summary>
    public class MyCaseCategoryTreeNode : InfoTreeNode
    {
        public static string TITLE = "My " + DomainManager.Instance.CasePlural;

        protected ArrayList clientMenuCommands = null;

        //Tree View
        private CMS.Ui.Case.TreeView.MyCaseTreeView innerTreeView = null;

        public MyCaseCategoryTreeNode()
        {
            Text = MyCaseCategoryTreeNode.TITLE;
            ImageIndex = CMSImageList.Instance.Case;
            SelectedImageIndex = CMSImageList.Instance.Case;
        }

        public override void Initialize()
        {
            //Add blank node so that this node is expandable
            Nodes.Add(new TreeNode("Blank Node"));

            innerTreeView = TreeView as CMS.Ui.Case.TreeView.MyCaseTreeView;

            MenuCommands = new ArrayList();
            MenuCommands.Add(new CreateCaseMenuCommand());
        }

        public override void Load()
        {
            // Check it has been expanded already
            if (loaded)
                return;

            CMSStatus.Instance.Text = "Loading All My Projects, this may take several seconds...";
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            long ticks_pre_clientCaseMgmtSession_GetCaseResults = System.DateTime.Now.Ticks;

            // The loop ends only on an empty batch. If 250 relations come back as 100, 100 and 50,
            // a fourth call returning none stops the loop with 250 collected. The iterator is
            // released once reading finishes.
            UserCaseRelationIterator userCaseIter = BusinessAdapter.Instance.UserCase.GetAllForUser(CMS.Ui.Util.Authentication.Instance.LoggedOnUser);
            ArrayList userCases = userCaseIter.GetNext(100);
            ArrayList cases = new ArrayList();
            while (userCases.Count != 0)
            {
                cases.AddRange(userCases);
                userCases = userCaseIter.GetNext(100);
            }
            userCaseIter.Release();

            long ticks_post_clientCaseMgmtSession_GetCaseResults = System.DateTime.Now.Ticks;
            TimeSpan tsTotalTicks = new TimeSpan(ticks_post_clientCaseMgmtSession_GetCaseResults - ticks_pre_clientCaseMgmtSession_GetCaseResults);

            CMSLogger.Logger.Debug(tsTotalTicks.ToString() + " to retrieve All My Cases");

            TreeView.BeginUpdate();
            Nodes.Clear();

            //Add Projects
            List<ICaseInfoDescriptor> caseInfoDescriptors = new List<ICaseInfoDescriptor>(cases.Count);
            // Each relation contributes its Case descriptor; the list is presized to the relation
            // count.
            foreach (UserCaseRelationInfo relInfo in cases)
            {
                caseInfoDescriptors.Add(relInfo.Case);
            }
            // As in the all-cases node, the tree view adds the nodes, not this node.
            innerTreeView.AddCaseInstanceTreeNodeRange(caseInfoDescriptors);
            TreeView.EndUpdate();

            tsTotalTicks = new TimeSpan(System.DateTime.Now.Ticks - ticks_post_clientCaseMgmtSession_GetCaseResults);
            CMSLogger.Logger.Debug(tsTotalTicks.ToString() + " to Load All My Cases");
            loaded = true;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            CMSStatus.Instance.Text = "Ready.";
        }
    }
}
