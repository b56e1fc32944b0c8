/*
 * Hosts a WinForms view of clients and their cases. A tree fills the control, a resizable
 * properties list sits below it, and a paging panel can sit to the tree's left. Construction must
 * run in order: the layout is built first, then the tree's image list, its mouse, expand and
 * select handlers and the paging control are attached, and last the event sink, the root category
 * node and the paging rules are set up. Picks on the paging control become name-prefix query
 * parameters on the root node, which loads when it expands. Selecting a node pushes it on a shared
 * stack that a worker thread drains, and the summary it builds is marshalled back to the list
 * view.
 */
#region usings
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using CMS.Business.Security;
using CMS.Business.Util;
using CMS.Config;
using CMS.DataDriven.Shared;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Client.TreeView;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using CMS.Ui.Workflow;
using log4net;
using CMS.Business.Client;
#endregion //usings

namespace CMS.Ui.Client
{
	/// <summary>
	/// UserControl that reprsents the Client Case
	/// </summary>
	public class ClientCaseViewer : UserControl, IViewer
	{
        /// <summary>
        /// Created in InitializeData with the tree, the display type and the SynchronizationContext
        /// current at that moment; Shutdown stops it.
        /// </summary>
        protected IViewerEventSink eventSink = null;

		#region member vars

		/// <summary>
		/// Either the tree passed to the constructor or, when that is null, a new one made in
		/// InitializeComponent.
		/// </summary>
		protected CMS.Ui.Client.TreeView.ClientCaseTreeView innerTreeView;
		protected System.ComponentModel.IContainer components;

		private System.Windows.Forms.ColumnHeader nameColumnHeader;
		private System.Windows.Forms.ColumnHeader valueColumnHeader;

		/// <summary>
		/// Two-column name/value summary of the selected node, filled by the ShowDisplayProperties
		/// overloads and emptied by InvalidateProperties when nothing is selected.
		/// </summary>
		private CMS.Ui.Forms.PropertiesListView propertiesListView;
		private System.Windows.Forms.Splitter splitter1;

        //paging support -start
        protected Panel pagedPanel = null;
        /// <summary>
        /// Created in CustomInitializeComponent inside pagedPanel. Its preferences are loaded in
        /// OnLoad and saved in Dispose, both under the Name set at the end of InitializeData.
        /// </summary>
        protected CMS.Ui.Forms.Entity.PagedEntityControl pagedControl = null;

        //async UI related updates -start
        private volatile Stack<TreeNode> _nodeLIFOStack = new Stack<TreeNode>();
        /// <summary>
        /// The worker that builds the summary list. A new one is started only when this is null or
        /// the previous one has finished; otherwise selections wait on _nodeLIFOStack.
        /// </summary>
        private Thread _summaryThread = null;
        //async UI related updates -end

        //paged loading -start
        private bool _selectedFromControlPage = true;
        /// <summary>
        /// Both flags start true, so the first expansion of the root can raise the load-all
        /// warning. OnPageChanged sets them, and OnBeforeExpand clears _selectedFromControlPage
        /// after a load.
        /// </summary>
        private bool _allSelected = true;
        //paged loading -end
        //ignore alert when loading all paged client -start
        protected bool _ignoreAlertOnLoadingAll = false;
        //ignore alert when loading all paged client -end
   
		#endregion //member vars

		#region accessors

		/// <summary>
		/// 
		/// </summary>
		internal PropertiesListView PropertiesListView
		{
			get { return this.propertiesListView; }
		}

		/// <summary>
		/// 
		/// </summary>
		internal ClientCaseTreeView TreeView
		{
			get { return this.innerTreeView; }
		}

        /// <summary>
        /// Defaults to All; the setter keeps the tree's checkboxes in step with it.
        /// </summary>
        private DisplayType viewerType = DisplayType.All;
		/// <summary>
		/// 
		/// </summary>
		public DisplayType Display
		{
			get { return this.viewerType; }
            set
			{
				this.viewerType = value;
				// Checkboxes appear only in ClientsOnly mode, which is what makes CheckedClients
				// meaningful.
				this.innerTreeView.CheckBoxes = (this.viewerType == DisplayType.ClientsOnly);
			}
        }

		/// <summary>
		/// 
		/// </summary>
		public List<IClientInfoDescriptor> CheckedClients
		{
			get
			{
				// Only direct children of the root node are looked at. The foreach casts each one
				// to ClientTreeNode, so the root is expected to hold only client nodes.
				List<IClientInfoDescriptor> results = new List<IClientInfoDescriptor>();

				foreach (ClientTreeNode clientTreeNode in this.innerTreeView.Nodes[ 0 ].Nodes)
				{
					if (clientTreeNode.Checked)
					{
						results.Add(clientTreeNode.InfoDescriptor as IClientInfoDescriptor);
					}
				}
				return results;
			}
			set
			{
				// An empty list leaves the tree untouched. The setter only ever checks nodes; it
				// never unchecks ones missing from the list.
				if (value.Count == 0)
				{
					//no clients to check
					return;
				}

				foreach (ClientTreeNode clientTreeNode in this.innerTreeView.Nodes[ 0 ].Nodes)
				{
					foreach (IClientInfoDescriptor client in value)
					{
						// Matching is by ID. Given clients 5 and 9 and tree nodes 5, 7 and 9,
						// nodes 5 and 9 are checked and node 7 keeps whatever state it had.
						if (client.ID == clientTreeNode.InfoDescriptor.ID)
						{
							//found a match
							clientTreeNode.Checked = true;
							// Once a node is checked, its search stops and the outer loop moves on
							// to the next tree node.
							break;
						}
					}
				}//foreach
			}
		}

		#endregion //accessors
		#region constructors

		/// <summary>
		/// 
		/// </summary>
		public ClientCaseViewer()
			: this(DisplayType.All)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="displayType"></param>
		public ClientCaseViewer(DisplayType displayType)
			: this(displayType, null)
		{
		}
		#endregion //constructors

		#region functions

		/// <summary>
		/// 
		/// </summary>
		public ClientCaseViewer(DisplayType displayType, ClientCaseTreeView treeView)
		{
			// Stored before InitializeComponent, which only creates a tree when this is still
			// null.
			this.innerTreeView = treeView;
			// The order matters: CustomInitializeComponent adds the paging control to the panel
			// built here, and InitializeData relies on that paging control and on the tree being
			// in place.
			this.InitializeComponent();
			// Re-applies the current viewerType through the setter, so CheckBoxes is set now that
			// the tree exists.
			this.Display = this.viewerType;
			this.CustomInitializeComponent();
			this.InitializeData();
		}//F:ClientCaseViewer

		/// <summary>
		/// 
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

            //save paged control preferences -start
            if (this.pagedControl != null)
            {
                // Runs whether or not disposing is true, storing the paging state under the
                // control's Name so OnLoad can read it back.
                this.pagedControl.SavePreferences(this.pagedControl.Name);
            }
            //save paged control preferences -end
            
			base.Dispose(disposing);
		}//Dispose

		/// <summary>
		/// 
		/// </summary>
		protected void InitializeComponent()
		{
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.innerTreeView = this.innerTreeView == null ? new CMS.Ui.Client.TreeView.ClientCaseTreeView() : this.innerTreeView;
			this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.valueColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.propertiesListView = new CMS.Ui.Forms.PropertiesListView();
			this.SuspendLayout();
			// 
			// splitter1
			// 
			this.splitter1.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 450);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(288, 3);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			// 
			// innerTreeView
			// 
			this.innerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.innerTreeView.ImageIndex = -1;
			this.innerTreeView.Location = new System.Drawing.Point(0, 0);
			this.innerTreeView.Name = "innerTreeView";
			this.innerTreeView.SelectedImageIndex = -1;
			this.innerTreeView.Size = new System.Drawing.Size(10, 10);
			this.innerTreeView.Sorted = true;
			this.innerTreeView.TabIndex = 0;
			this.innerTreeView.Viewer = null;

            //paging defaults -start
            this.pagedPanel = new Panel();
            this.pagedPanel.Size = new Size(CMS.Ui.Forms.Entity.PagedEntityControl.WIDTH, 40);
            this.pagedPanel.Dock = DockStyle.Left;

            Panel inner = new Panel();
            inner.Dock = DockStyle.Fill;
            inner.Padding = new Padding(3);

            inner.Controls.Add(this.innerTreeView);
            inner.Controls.Add(this.pagedPanel);
            //paging defaults -end

			// 
			// propertiesListView
			// 
			this.propertiesListView.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.propertiesListView.FullRowSelect = true;
			this.propertiesListView.GridLines = true;
			this.propertiesListView.Location = new System.Drawing.Point(0, 453);
			this.propertiesListView.Name = "propertiesListView";
			this.propertiesListView.Size = new System.Drawing.Size(288, 96);
			this.propertiesListView.TabIndex = 3;
			this.propertiesListView.View = System.Windows.Forms.View.Details;
			// 
			// ClientCaseViewer
			// 
			this.Controls.Add(inner);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.propertiesListView);
			this.Name = "ClientCaseViewer";
			this.Size = new System.Drawing.Size(288, 528);
			this.ResumeLayout(false);

		}//InitializeComponent
		
		/// <summary>
		/// 
		/// </summary>
		protected void CustomInitializeComponent()
		{
			this.propertiesListView.Initialise();

			this.innerTreeView.ImageList = CMSImageList.Instance.Icons;
			this.innerTreeView.MouseUp += new MouseEventHandler(OnPopup);
			this.innerTreeView.BeforeExpand += new TreeViewCancelEventHandler(OnBeforeExpand);
			this.innerTreeView.AfterSelect += new TreeViewEventHandler(this.OnClientCaseSelect);

            //paging setup -start
            this.pagedControl = new CMS.Ui.Forms.Entity.PagedEntityControl();
            this.pagedControl.GrowOrientation = CMS.Ui.Forms.Entity.GrowOrientation.Height;
            this.pagedControl.Dock = DockStyle.Fill;
            this.pagedControl.Location = new Point(3, 3);
            this.pagedControl.Padding = new Padding(3);

            this.pagedPanel.Controls.Add(this.pagedControl);
            this.pagedPanel.Visible = false;
            //paging setup -end
        }//CustomInitializeComponent

		/// <summary>
		/// 
		/// </summary>
		protected virtual void InitializeData()
		{
			// Set up the inner tree view
			this.innerTreeView.Viewer = this;

            //event sink
            this.eventSink = new ClientCaseViewerEventSink(this.innerTreeView, this.Display, SynchronizationContext.Current);
            // The sink is started before the root node is added to the tree.
            this.eventSink.Initialize();

            //data update
			ClientCategoryTreeNode rootNode = new ClientCategoryTreeNode(this.Display);
			// Code elsewhere reaches this root as Nodes[0]: CheckedClients, OnPageChanged,
			// OnPageClicked, OnLoad and ForceLoad, and OnBeforeExpand tests for level 0, index 0.
			this.innerTreeView.Nodes.Add(rootNode);

			rootNode.Initialize();

            //paging -start
            //get client counts
            int clientCount = ClientMgmtSessionSingleton.Session.ActiveClientCount;

            //show control when:
            //(1) paging is switched on
            //(2) client count exceeds auto showing parameter
            this.pagedPanel.Visible = CMSConfigurationSettings.GetConfigBoolean("cms.paged.active.clients", true) || clientCount >= CMSConfigurationSettings.GetConfigInt("cms.auto.enable.client.paging", 1000);

            // The panel is shown when paging is on (the default), or, with paging off, when active
            // clients reach the auto-enable count, e.g. 1200 clients against the default 1000.
            // Page events are subscribed only then, so a hidden panel never drives loading.
            // Load-all stays enabled only below the disable threshold: with the default 2500, 2499
            // clients enable it and 2500 disable it.
            if (this.pagedPanel.Visible)
            {
                //subscribe to event
                this.pagedControl.PageChanged += new CMS.Ui.Forms.Entity.PagedEntityControl.PagedEventHandler(OnPageChanged);
                // OnPageClicked acts only while the root is collapsed, while OnPageChanged always
                // resets the root's parameters and expands it.
                this.pagedControl.PageClicked += new CMS.Ui.Forms.Entity.PagedEntityControl.PagedEventHandler(OnPageClicked);

                //enable button
                this.pagedControl.EnableAll = clientCount < CMSConfigurationSettings.GetConfigInt("cms.disable.all.in.client.paging", 2500);
            }

            // This name is the preferences key shared by OnLoad and Dispose.
            this.pagedControl.Name = "ClientCasePagedControl";
        }//InitializeData

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Preferences are loaded before the parameters are built, so the restored page
            // selection decides what the root loads first.
            this.pagedControl.LoadPreferences(this.pagedControl.Name);

            // A closed-client root gets parameters built with active false (closed = true), and an
            // active-client root with active true (closed = false). The closed type is tested
            // first. With no restored pages the parameters are null.
            if (this.innerTreeView.Nodes.Count > 0 && this.innerTreeView.Nodes[0] is ClosedClientCategoryTreeNode)
            {
                (this.innerTreeView.Nodes[0] as ClosedClientCategoryTreeNode).Parameters = this.GetPageParameters(this.pagedControl.Pages, false);
            }
            else if (this.innerTreeView.Nodes.Count > 0 && this.innerTreeView.Nodes[0] is ClientCategoryTreeNode)
            {
                (this.innerTreeView.Nodes[0] as ClientCategoryTreeNode).Parameters = this.GetPageParameters(this.pagedControl.Pages, true);
            }

            //ensure that properties is not too big
            if (this.Parent != null &&
                this.propertiesListView.Height > Convert.ToInt32(this.Parent.Height * CMSConfigurationSettings.GetConfigDouble("cms.max.search.properties.percentage", 0.80)))
            {
                // A list taller than the maximum share of the parent is reset to the default
                // share. With a parent 600 pixels high and the defaults 0.80 and 0.25, a list over
                // 480 pixels becomes 150.
                this.propertiesListView.Size = new Size(this.propertiesListView.Width, Convert.ToInt32(this.Parent.Height * CMSConfigurationSettings.GetConfigDouble("cms.default.search.properties.percentage", 0.25)));
            }
        }

        #region paging

        /// <summary>
        /// load active clients using paged parameters
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="page"></param>
        private void OnPageChanged(object sender, List<string> pages)
        {
            // For any other root type the as-cast gives null and the event is ignored.
            ClientCategoryTreeNode node = this.innerTreeView.Nodes[0] as ClientCategoryTreeNode;

            //overhead to load...
            if (node == null)
            {
                return;
            }

            // An empty or null page list means all clients. Together with
            // _selectedFromControlPage, this lets OnBeforeExpand ask before a load-all.
            this._allSelected = (pages == null || pages.Count == 0);
            this._selectedFromControlPage = true;

            //set parameters
            node.Parameters = GetPageParameters(pages, true);
            // Expanding a collapsed root raises BeforeExpand, where OnBeforeExpand loads the node
            // with the new parameters.
            node.Expand();
        }

        /// <summary>
        /// load active clients using paged parameters
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="page"></param>
        private void OnPageClicked(object sender, List<string> pages)
        {
            // Nothing happens once the root is already expanded.
            ClientCategoryTreeNode node = this.innerTreeView.Nodes[0] as ClientCategoryTreeNode;

            //overhead to load...
            if (node != null && node.IsExpanded == false)
            {
                //do this ahead of time ins tead of wait for expansion -start
                if (pages == null || pages.Count == 0)
                {
                    // This notice only informs, with an OK button; any Yes/No choice comes later
                    // in OnBeforeExpand.
                    MessageBox.Show(
                        string.Format("Loading all {0}s, this action may take a while to complete."
                                    , DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT).ModelName)
                        , DomainManager.Instance.Domain
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Warning);
                }
                //-end

                node.Expand();
            }
        }

        protected List<List<DDQueryParameter>> GetPageParameters(List<string> pages, bool active)
        {
            // An empty or null page list yields null instead of a parameter set, matching the
            // all-selected case in OnPageChanged.
            if (pages == null || pages.Count == 0)
            {
                return null;
            }

            //pages should never be null
            IDataDrivenAttributeModel name = EntityUtil.GetAttribute("displayname", DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT), false);

            //name might not be set, try a name attribute
            if (name == null)
            {
                // The displayname attribute is tried first, and the attribute with the NAME role
                // is the fallback. The found attribute's Name is the column each page prefix is
                // matched against.
                name = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT), false);
            }

            // One inner list is returned: the name conditions, then a closed condition equal to
            // !active, so active true selects closed = false.
            List<List<DDQueryParameter>> selected;

            //prepare paging parameters -start
            selected = new List<List<DDQueryParameter>>();

            //we don't separate active and inactive search
            List<DDQueryParameter> searchParameters = new List<DDQueryParameter>();

            //construct paging parameters -start
            string concatMethod = (pages.Count > 1 && pages[0].StartsWith("!")) ? " AND " : " OR ";
            // Both choices come from the first page only. ["!A","!B"] makes every condition "not
            // like" joined with AND, and ["A","B"] makes them "like" joined with OR. A single
            // ["!A"] gives "not like" with OR, since there is nothing to join.
            string opMethod = pages[0].StartsWith("!") ? " not like " : " like ";

            //remove NOT keyword
            foreach (string page in pages)
            {
                //get the page value
                string wildcardPage = page;
                // A leading "!" is stripped from every page, whatever the first page looked like,
                // so "!C" becomes the prefix "C".
                if (page.StartsWith("!") == true)
                {
                    wildcardPage = page.Substring(1, page.Length - 1);
                }

                // The appended "%" makes each page a prefix match: page "Sm" gives "Sm%".
                searchParameters.Add(new DDQueryParameter(name.Name, wildcardPage + "%", concatMethod, opMethod));
            }

            //only search matching search parameters
            searchParameters.Add(new DDQueryParameter("closed", (!active), " AND ", " = "));
            //-end

            selected.Add(searchParameters);
            //prepare paging parameters -end

            return selected;
        }

        #endregion

        /// <summary>
        /// 
        /// </summary>
        public void InvalidateProperties()
		{
			// With nothing selected the list is emptied, through Invoke when called off the UI
			// thread; otherwise the selection handler is rerun to refresh the summary.
			if (this.innerTreeView.SelectedNode == null)
			{
				if (this.propertiesListView.InvokeRequired)
				{
					this.propertiesListView.Invoke(new ThreadSafeClearDisplayProperties(this.propertiesListView.Items.Clear));
				}
				else
				{
					this.propertiesListView.Items.Clear();
				}
			}
			else
            {
                // Goes through the same stack-and-worker path as a user selection.
                this.OnClientCaseSelect(this, new TreeViewEventArgs(this.innerTreeView.SelectedNode));
            }
		}//InvalidateProperties

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnClientCaseSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
            try
            {
                //Rely on application to destroy stake when no longer needed
                lock (this._nodeLIFOStack)
                {
                    // The tree's current SelectedNode is pushed, not e.Node. The lock is the one
                    // the worker takes when it pops pending nodes.
                    this._nodeLIFOStack.Push(this.innerTreeView.SelectedNode);
                }


                // A running worker is left alone: the pushed node waits on the stack, and the
                // worker takes the newest one when it finishes. Example: while A is being shown
                // the user selects B, then C; the worker pops C, discards B and shows C.
                if (this._summaryThread == null || !this._summaryThread.IsAlive)
                {
                    this._summaryThread = new Thread(ThreadSafeUpdateSummaryDisplay);
                    // Only the newest node goes to the new thread, and clearing afterwards drops
                    // older ones so stale selections are not displayed.
                    this._summaryThread.Start(this._nodeLIFOStack.Pop());
                    //must clear
                    this._nodeLIFOStack.Clear();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so they do not reach the tree's AfterSelect
                // event.
                CMSLogger.Logger.Error(ex);
            }
        }//OnClientCaseSelect

        #region ThreadSafeUpdateSummaryDisplay

        /// <summary>
        /// 
        /// </summary>
        /// <param name="treeNodeObj"></param>
        private void ThreadSafeUpdateSummaryDisplay(object treeNodeObj)
        {
            // A null or non-TreeNode argument is ignored.
            if (treeNodeObj is TreeNode == false)
            {
                //bad data obj
                return;
            }

            try
            {
                TreeNode selectedNode = treeNodeObj as TreeNode;


                // Info nodes are tested first, so a node type that is also an InfoTreeNode never
                // reaches the later branches.
                if (selectedNode is InfoTreeNode)
                {
                    OnTreeNodeSelect(selectedNode as InfoTreeNode);
                }
                else if (this.innerTreeView.SelectedNode is CMS.Ui.ClosedCase.TreeNodes.ClosedCaseTreeNode)
                {
                    OnClosedCaseTreeNodeSelect(selectedNode as CMS.Ui.ClosedCase.TreeNodes.ClosedCaseTreeNode);
                }
                else if (this.innerTreeView.SelectedNode is ContactTreeNode)
                {
                    OnContactTreeNodeSelect(selectedNode as ContactTreeNode);
                }

                //update? 
                TreeNode node = null;
                // After the display work, selections made meanwhile are collected under the same
                // lock that OnClientCaseSelect uses.
                lock (this._nodeLIFOStack)
                {
                    if (this._nodeLIFOStack.Count > 0)
                    {
                        node = this._nodeLIFOStack.Pop();
                        //must clear
                        this._nodeLIFOStack.Clear();
                    }
                }

                if (node != null)
                {
                    // Recursing on the newest pending node keeps this thread busy until the stack
                    // is empty; each batch of selections adds one call level.
                    this.ThreadSafeUpdateSummaryDisplay(node);
                }

            }
            catch (Exception ex)
            {
                // Any failure, including one in the display methods, ends this worker after
                // logging, and the next selection starts a new one.
                CMSLogger.Logger.Error(ex);
            }
        }//

        #endregion

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="treeNode"></param>
        private void OnTreeNodeSelect(InfoTreeNode treeNode)
        {
            // Cached descriptors are looked up by model and ID. Any case descriptor uses the CASE
            // model rather than the node's ModelId.
            if (treeNode == null || treeNode.InfoDescriptor == null)
            {
                return;
            }

            //New search?
            List<IDataDrivenEntityDescriptorAttribute> attributeDescriptors = EntityUtil.Instance.Session.GetDescriptors(treeNode.InfoDescriptor is ICaseInfoDescriptor ? KnownDataDrivenEntities.CASE : treeNode.InfoDescriptor.ModelId, treeNode.InfoDescriptor.ID);

            // On a cache miss, clients and cases are fetched and their descriptors cached with
            // SetDescriptors, so the next selection of the same node is served from the session.
            if (attributeDescriptors == null || attributeDescriptors.Count == 0)
            {
                //need to get from server...
                if (treeNode is ClientTreeNode || treeNode is MyClientTreeNode)
                {
                    IClientInfo client = ClientMgmtSessionSingleton.Session.GetClientByID(treeNode.InfoDescriptor.ID);

                    if (client != null)
                    {
                        attributeDescriptors = EntityUtil.GetDescriptorAttributes(client);
                        EntityUtil.Instance.Session.SetDescriptors(client, attributeDescriptors);
                    }
                }
                else if (treeNode is CaseInstanceTreeNode || treeNode is CMS.Ui.ClosedCase.TreeNodes.ClosedCaseTreeNode)
                {
                    // Open and closed case nodes both load through DDCaseMgmtSession. A result
                    // that is not an IDataDrivenCaseInfo becomes null, and nothing is cached.
                    IDataDrivenCaseInfo caseinfo = DDCaseMgmtSession.Session.GetCaseByCaseID(treeNode.InfoDescriptor.ID) as IDataDrivenCaseInfo;

                    //create a new object and find atrributes, update if needed
                    if (caseinfo != null)
                    {
                        MatterAttributeDescriptorGenerator generator = new MatterAttributeDescriptorGenerator();
                        attributeDescriptors = generator.GetMatterAttributes(caseinfo);
                        EntityUtil.Instance.Session.SetDescriptors(caseinfo, attributeDescriptors);
                    }
                }
            }

            // Only attributes marked SummaryDisplay are shown; if two share a Name, the later
            // value replaces the earlier.
            Dictionary<string, string> displayProperties = new Dictionary<string, string>();
            foreach (IDataDrivenEntityDescriptorAttribute attDesc in attributeDescriptors)
            {
                if (attDesc.SummaryDisplay)
                {
                    displayProperties[attDesc.Name] = attDesc.Value;
                }
            }

            // This runs on the worker thread, where InvokeRequired routes the items through
            // AddToPropertiesList.
            this.ShowDisplayProperties(displayProperties);
        }//OnCaseTreeNodeSelect

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="treeNode"></param>
        private void OnClosedCaseTreeNodeSelect(CMS.Ui.ClosedCase.TreeNodes.ClosedCaseTreeNode treeNode)
        {
            if (treeNode == null)
            {
                return;
            }

            //ClosedCaseTreeNode.closedCase will only hold the caseid, but no other info
            //at this point, we don't care anyway because we will query the db anyway
            //what we will do is use the case manager to get the case object
            ICaseInfoDescriptor info = treeNode.ClosedCase;
            // Only the ID is taken from the node; the full case is loaded through BusinessAdapter.
            CaseInfo ccinfo = BusinessAdapter.Instance.Case.GetCaseByCaseID(info.ID) as CaseInfo;

            // A missing case, or one that is not a CaseInfo, is logged and leaves the list
            // unchanged. Otherwise the summary attributes for its model and ID are shown.
            if (ccinfo == null)
            {
                CMSLogger.Logger.Error("ClientCaseViewer::OnCaseTreeNodeSelect-Case is null");
                return;
            }

            //now just show summary -start
            ShowDisplayProperties(EntityUtil.GetSummaryAttributes(ccinfo.ModelId, ccinfo.ID));
            //now just show summary -end
        }//OnCaseTreeNodeSelect

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="treeNode"></param>
        private void OnContactTreeNodeSelect(ContactTreeNode treeNode)
		{
			if (treeNode == null) return;

			// get the case associated with this node
			IContactInfoDescriptor contactInfoDescriptor = treeNode.InfoDescriptor as IContactInfoDescriptor;

			// Nodes whose descriptor is not an IContactInfoDescriptor are skipped.
			if (contactInfoDescriptor == null) return;

			// update the display properties
			IDataDrivenInfo contactInfo = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, contactInfoDescriptor.ID);
			// The contact is found by primary key in the CONTACT model, and its own
			// DisplayProperties are shown.
			ShowDisplayProperties(contactInfo.DisplayProperties);
		}//OnContactTreeNodeSelect

		/// <summary>
		/// Clears directly without a thread check, so it belongs on the UI thread.
		/// </summary>
		private void ClearPropertiesList()
		{
			this.propertiesListView.Items.Clear();
		}//ClearPropertiesList

		/// <summary>
		/// 
		/// </summary>
		/// <param name="itemToAdd"></param>
		/// <param name="treeView"></param>
		private void AddToPropertiesList(object data)
		{
            // Runs on the UI thread through Invoke; a disposed control is left alone.
            if (this.IsDisposed == true)
            {
                //fail check
                return;
            }

            object[] dataObj = data as object[];
            // The payload must be an object[] holding exactly one ListViewItem[], as packed by
            // ShowDisplayProperties.
            if (dataObj == null || dataObj.Length != 1)//always only one item
			{
				//fail check
				return;
			}

            ListViewItem[] items = dataObj[0] as ListViewItem[];

            //start a new set
            this.propertiesListView.Items.Clear();
			// Clearing first makes each delivery replace the list rather than add to it.
			this.propertiesListView.Items.AddRange(items);
		}//AddToPropertiesList
        
        /// <summary>
		/// 
		/// </summary>
		/// <param name="itemToAdd"></param>
		/// <param name="treeView"></param>
        private void ShowDisplayProperties(Dictionary<string, string> displayProperties)
        {
            // Each entry becomes a two-column row, key first and value second.
            List<ListViewItem> items = new List<ListViewItem>();

            foreach (string key in displayProperties.Keys)
			{
				string value = displayProperties[key];
				items.Add(new ListViewItem(new string[]{key, value}));
            }

            //ensure thread safe
            if (this.propertiesListView.InvokeRequired)
            {
                // Invoke spreads its args array over the delegate's parameters. The items array is
                // therefore wrapped once for the single data parameter and once more as the args
                // array.
                object data = new object[] { items.ToArray() };
                this.propertiesListView.Invoke(new ThreadSafeInvoke(AddToPropertiesList), new object[] { data });
            }
            else
            {
                // This path appends without clearing; only the Invoke path replaces the list.
                this.propertiesListView.Items.AddRange(items.ToArray());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="itemToAdd"></param>
        /// <param name="treeView"></param>
        private void ShowDisplayProperties(Hashtable displayProperties)
        {
            // Clears and fills directly, without a thread check. Each value is cast to string, so
            // a non-string value throws InvalidCastException.
            this.propertiesListView.Items.Clear();

            foreach (string key in displayProperties.Keys)
            {
                string value = (string)displayProperties[key];
                this.propertiesListView.Items.Add(new ListViewItem(new string[] { key, value }));
            }
        }//ShowDisplayProperties
        
        /// <summary>
		/// Forces an initial tree load.
		/// </summary>
		public void ForceLoad()
		{
            //click
            ((this.innerTreeView.Nodes[0]) as ClientCategoryTreeNode).Load();
        }//ForceLoad

		/// <summary>
		/// Called when the mouse is right-clicked, triggers the client menu to popup.
		/// </summary>
		protected void OnPopup(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only right-clicks open the menu, and it is built for SelectedNode, not from a hit
			// test at the pointer.
			if (e.Button != System.Windows.Forms.MouseButtons.Right) return;

			if (this.innerTreeView.SelectedNode == null)
			{
				//no current node selected
				return;
			}

			//is this node has a snap in were selected...
			InfoTreeNode infoTreeNode = this.innerTreeView.SelectedNode as InfoTreeNode;
			// Menu and snap-in commands live on InfoTreeNode, so other nodes get no menu.
			if (infoTreeNode == null)
			{
				//no info, just the contact - snapins will only be on InfoTreeNode
				return;
			}

			// Ticks are 100-nanosecond units; startTicks and endTime bracket the command gathering
			// for the debug timings below.
			long startTicks = System.DateTime.Now.Ticks;

			//get the menu commands
            ArrayList menuCommands = new ArrayList(infoTreeNode.MenuCommands);

			// Open clients also get find-for-client commands; closed clients get only the node's
			// own and snap-in commands.
			if (infoTreeNode is Ui.Client.TreeView.TreeNodes.ClientTreeNode)
			{
                Ui.Client.TreeView.TreeNodes.ClientTreeNode node = infoTreeNode as Ui.Client.TreeView.TreeNodes.ClientTreeNode;
                if (node.InfoDescriptor != null && node.InfoDescriptor is IClientInfoDescriptor)
                {
                    if (!(node.InfoDescriptor as IClientInfoDescriptor).Closed)
                    {
                        Ui.Client.TreeView.TreeNodes.ClientTreeNode tmpNode = infoTreeNode as Ui.Client.TreeView.TreeNodes.ClientTreeNode;
                        menuCommands.AddRange(FindForClientMenuCommandManager.Instance.GetMenuCommands(tmpNode.InfoDescriptor as IClientInfoDescriptor));
                    }
                }
			}

            //snapin commands...
			ArrayList snapInMenuCommands = SnapInManager.Instance.GetSnapInMenuCommands(infoTreeNode.SnapInObject);

			//separator
			if (snapInMenuCommands.Count != 0 && menuCommands.Count != 0)
			{
				// A separator is added only when both groups are non-empty, so the menu never
				// begins or ends with one.
				menuCommands.Add(new SeparatorMenuCommand());
			}

			menuCommands.AddRange(snapInMenuCommands);
			long endTime = System.DateTime.Now.Ticks;

			//finally
			PopupMenu popupMenu = new PopupMenu();
			popupMenu.MenuCommands.AddRange(menuCommands);
			// The menu opens at the mouse position, converted to screen coordinates.
			popupMenu.TrackPopup(this.innerTreeView, this.innerTreeView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));

            // Timings are built only when debug logging is on. The first covers everything after
            // gathering, including TrackPopup, and the second covers the whole handler.
            if (CMSLogger.Logger.IsDebugEnabled)
            {
			    CMSLogger.Logger.Debug(new TimeSpan(System.DateTime.Now.Ticks - endTime).ToString() + " to load popup menu commands");
			    CMSLogger.Logger.Debug(new TimeSpan(System.DateTime.Now.Ticks - startTicks).ToString() + " to load all client menu commands");
            }
		}//OnPopup

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // The load-all check applies only to the root (level 0, index 0), right after a
                // page change with no pages chosen, and only when _ignoreAlertOnLoadingAll is off.
                if (e.Node.Level == 0 && e.Node.Index == 0 && //controller
                    this._selectedFromControlPage &&  //page change event happened, page expanded is the same as page clicked.  Clicked events are always cached by server
                    this._allSelected &&
                    !this._ignoreAlertOnLoadingAll)//max?
                {
                    //get count of total number of active clients
                    int clientCount = ClientMgmtSessionSingleton.Session.ActiveClientCount;

                    // The test is strictly greater: with the default 2500, 2501 active clients
                    // prompt and 2500 do not.
                    bool showAlert = clientCount > CMSConfigurationSettings.GetConfigInt("cms.warnon.all.in.client.paging", 2500);

                    if (showAlert == true)
                    {
                        DialogResult result = MessageBox.Show(
                                        string.Format("Are you sure you would like to load all {0}s? This may take a while to complete."
                                                    , DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT).ModelName)
                                        , DomainManager.Instance.Domain
                                        , MessageBoxButtons.YesNo
                                        , MessageBoxIcon.Warning);

                        if (result == DialogResult.No)
                        {
                            // Answering No cancels the expansion, so Load is not called and
                            // _selectedFromControlPage stays set; the next expansion asks again.
                            e.Cancel = true;
                            return;
                        }
                    }
                }

                (e.Node as IInfoTreeNode).Load();
                // Cleared after each load, so plain re-expansions of the root do not warn until
                // the next page change.
                this._selectedFromControlPage = false;
            }
            catch (Exception ex)
            {
                // Failures are logged and e.Cancel is not set here, so the expansion itself is not
                // stopped.
                CMSLogger.Logger.Error(ex);
            }
        }//OnBeforeExpand

        #endregion //functions

        #region IViewer Members

        /// <summary>
        /// 
        /// </summary>
        public void Shutdown()
        {
            // Stops the sink started in InitializeData.
            this.eventSink.Stop();
        }//Shutdown

        #endregion

        #region thread safe stuff

        /// <summary>
        /// 
        /// </summary>
        private delegate void ThreadSafeInvoke(object data);

        /// <summary>
        /// 
        /// </summary>
        private delegate void ThreadSafeMethod();

        /// <summary>
        /// 
        /// </summary>
        private delegate void ThreadSafeClearDisplayProperties();

        #endregion
    }//ClientCaseViewer
}//CMS.Ui.Client
