/*
 * Sets up the viewer for closed clients: an event sink flagged for closed clients, the single
 * closed-client category node, and optional paging. The paging handlers push the chosen pages into
 * that node and expand it.
 */
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Config;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Entity;
using CMS.Ui.Util;

namespace CMS.Ui.Client
{
    /// <summary>The closed client case viewer.
    /// </summary>
    public class ClosedClientCaseViewer : ClientCaseViewer
    {
        /// <summary>Configuration setting to determine if the tree
        /// node for closed clients should be automatically expanded.
        /// </summary>
        public const string CMS_CLOSEDCLIENT_TREE_EXPAND = "cms.closedclient.tree.expand";
        /// <summary>Default configuration setting for whether the closed client tree view
        /// node should be expanded if no config setting is used.
        /// </summary>
        public const bool CMS_CLOSEDCLIENT_TREE_EXPAND_DEFAULT = false;

        /// <summary>
        /// {0} is filled with the client model's name when the user picks all pages.
        /// </summary>
        private const string _showAllClientsWarning = 
            "Are you sure you would like to load all {0}s, this may take a while to complete";

		/// <summary>Constructor.
        /// </summary>
        public ClosedClientCaseViewer()
		{
		}

        /// <summary>Initializes the data when called from the constructor.
        /// </summary>
        protected override void InitializeData()
        {
            // The sink gets the tree, the display type and the synchronization context of the
            // thread running this method. The closed-client flag is set before Initialize is
            // called.
            this.eventSink = new ClientCaseViewerEventSink(innerTreeView, Display, System.Threading.SynchronizationContext.Current);
            (this.eventSink as ClientCaseViewerEventSink).ClosedClientEventSink = true;
            eventSink.Initialize();
            // The category node is a shared instance, and the paging handlers below reach it
            // through Instance.
            ClosedClientCategoryTreeNode node1 = ClosedClientCategoryTreeNode.Instance;
            this.innerTreeView.Nodes.Add(node1);
            node1.Initialize();
            if (CMSConfigurationSettings.GetConfigBoolean(CMS_CLOSEDCLIENT_TREE_EXPAND, CMS_CLOSEDCLIENT_TREE_EXPAND_DEFAULT))
            {
                node1.Expand();
            }
            int closedClientCount = ClientMgmtSessionSingleton.Session.InactiveClientCount;
            // Paging is shown when configuration forces it or when the inactive count reaches the
            // threshold, default 1000; for example, 1800 closed clients shows it, while 900 does
            // not unless forced.
            pagedPanel.Visible  = Config.CMSConfigurationSettings.GetConfigBoolean("cms.paged.closed.clients", false) || (closedClientCount >=
                                     Config.CMSConfigurationSettings.GetConfigInt("cms.auto.enable.client.paging", 1000));
            if (pagedPanel.Visible)
            {
                this.pagedControl.PageChanged += new PagedEntityControl.PagedEventHandler(OnPageChanged);
                this.pagedControl.PageClicked += new PagedEntityControl.PagedEventHandler(this.OnPageClicked);
                // The all-pages choice stays enabled below a second threshold, default 2500; with
                // 1800 clients it is enabled, with 3000 it is not.
                this.pagedControl.EnableAll = closedClientCount < Config.CMSConfigurationSettings.GetConfigInt("cms.disable.all.in.client.paging", 2500);
            }
            pagedControl.Name = "ClosedClientCasePagedControl";
        }

        /// <summary>
        /// Clicking a page makes sure the category node is open.
        /// </summary>
        private void OnPageClicked(object sender, System.Collections.Generic.List<string> pages)
        {
            if (!ClosedClientCategoryTreeNode.Instance.IsExpanded)
            {
                ClosedClientCategoryTreeNode.Instance.Expand();
            }
        }
        private void OnPageChanged(object sender, System.Collections.Generic.List<string> pages)
        {
            // A null or empty page list means every page, so the user is asked first; answering No
            // leaves the tree as it is.
            if ((pages == null) || (pages.Count == 0))
            {
                if (MessageBox.Show(string.Format(_showAllClientsWarning,
                        DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT).ModelName),
                        DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }
            // Page parameters built from the selection are set on the shared node before it is
            // expanded.
            ClosedClientCategoryTreeNode.Instance.Parameters = this.GetPageParameters(pages, false);
            ClosedClientCategoryTreeNode.Instance.Expand();
        }
    }
}
