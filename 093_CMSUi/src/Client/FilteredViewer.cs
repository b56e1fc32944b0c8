using System;
using System.Collections.Generic;
using CMS.Ui.Util;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Client.TreeView;
using System.Threading;
using System.Windows.Forms;

namespace CMS.Ui.Client
{
    /// <summary>Derived instance of client case viewer. This only displays the clients that match
    /// the current filter, i.e. a case with particular type and status.
    /// </summary>
    public class FilteredViewer : ClientCaseViewer
    {
        [field: NonSerialized]
        public event FilteredTreeView.FilterEventHandler NewFilter;

        /// <summary>Gets or sets the filter.
        /// </summary>
        /// <value>The filter.</value>
        public string Filter
        {
            get { return filter; }
            // The value is stored both here and on the tree view, which is what performs the
            // matching.
            set { filter = (TreeView as FilteredTreeView).Filter = value; }
        }

        /// <summary>Gets or sets the models.
        /// </summary>
        /// <value>The models.</value>
        public Dictionary<IDataDrivenModel, IDataDrivenAttributeModel> Models
        {
            get { return models; }
            set
            {
                // Like Filter, the value is kept on this viewer and on the tree view.
                models = (TreeView as FilteredTreeView).Models = value;
            }
        }

        #region fields
        private string filter = null;
        private Dictionary<IDataDrivenModel, IDataDrivenAttributeModel> models = null;
        private bool hasBeenExpanded = false;

        #endregion

        /// <summary>Constructor.
        /// </summary>
        public FilteredViewer() :
            base(DisplayType.Filtered, new FilteredTreeView())
        {
            (innerTreeView as FilteredTreeView).NewFilter += new FilteredTreeView.FilterEventHandler(OnNewFilter);
            // Any expansion is recorded so that later reloads reopen the root node.
            innerTreeView.BeforeExpand +=new TreeViewCancelEventHandler(OnBeforeExpand);
        }

        /// <summary>Event handler - called when a new filter is being processed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="filter">The new filter.</param>
        private void OnNewFilter(object sender, string filter)
        {
            NewFilter?.Invoke(sender, filter);
        }

        /// <summary>Reloads all the nodes in tree view.
        /// </summary>
        public void Reload()
        {
            try
            {
                // The tree is rebuilt from scratch with a fresh category node for the current
                // models and filter. Errors are logged and can leave the tree empty.
                innerTreeView.Nodes.Clear();
                FilteredCategoryTreeNode node = new FilteredCategoryTreeNode(models, filter);
                innerTreeView.Nodes.Add(node);
                
                node.Initialize();
                if (hasBeenExpanded)
                { //do this so the refresh takes the feeling of being there, and the user don't have to expand again
                    node.Expand();
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            hasBeenExpanded = true;
        }

        /// <summary>Initializes the data for the client viewer - this sets up the event sink that will
        /// listen for changes to the client model in addition to the inherited initializations.
        /// </summary>
        protected override void InitializeData()
        {
            innerTreeView.Viewer = this;
            eventSink = new ClientCaseViewerEventSink(innerTreeView, DisplayType.Filtered, SynchronizationContext.Current);
            eventSink.Initialize();
        }
    }
}

namespace CMS.Ui.Client
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using CMS.Business.Client;
    using CMS.Business.DataDriven;
    using CMS.Ui.Client.TreeView.TreeNodes;
    /// <summary>
    /// The root of a filtered clients page: the active clients whose filter attribute holds the page's value, as the
    /// page's FilteredTreeView matches them.
    /// </summary>
    public class FilteredCategoryTreeNode : ClientCategoryTreeNode
    {
        private readonly string filter;

        public FilteredCategoryTreeNode(Dictionary<IDataDrivenModel, IDataDrivenAttributeModel> models, string filter)
            : base(DisplayType.Filtered)
        {
            this.filter = filter;
        }

        public override void Initialize()
        {
            base.Initialize();
            Text = filter;
        }

        public override void Load()
        {
            if (loaded)
                return;
            FilteredTreeView view = TreeView as FilteredTreeView;
            List<IClientInfoDescriptor> clients = new List<IClientInfoDescriptor>();
            foreach (IClientInfoDescriptor client in ClientMgmtSessionSingleton.Session.GetActiveClientDescriptors())
            {
                if (view.MatchFilter(client))
                    clients.Add(client);
            }
            TreeView.BeginUpdate();
            Nodes.Clear();
            AddClients(clients, loader);
            TreeView.EndUpdate();
            loaded = true;
        }
    }
}
