/*
 * Provides the my-clients tab page and its viewer. The page is a shared static instance:
 * GetInstance creates it on first use, while CreateInstance always replaces it with a new one. The
 * page loads and saves its viewer's column preferences under one key. MyClientCaseViewer fills its
 * tree from the singleton my-clients root node and keeps it current through an event sink flagged
 * for my-client events.
 */
using System.Windows.Forms;

using CMS.Ui.Client;
using CMS.Ui.Preference;
using CMS.Business.Localisation;
using CMS.Business.DataDriven;

namespace CMS.Ui.Navigator.Client
{
	/// <summary>
	/// Summary description for AssignedClients.
	/// </summary>
	public class MyClientCaseNavigator : DevExpress.XtraTab.XtraTabPage
	{
		#region Constructors	
		protected MyClientCaseNavigator()
		{
			InitializeComponents();

			myClientCaseTreeViewer.PropertiesListView.LoadPreferences(P_MYCLIENTS_PROPERTIES_LIST);
		}
		public void LoadSummaryDisplayPreferences()
		{
			myClientCaseTreeViewer.PropertiesListView.LoadPreferences(P_MYCLIENTS_PROPERTIES_LIST);
		}


		public bool SelectCase(ICaseInfoDescriptor caseDes)
		{
			// Returns the tree view's result for selecting the given case node.
			return myClientCaseTreeViewer.TreeView.SelectCaseNode(caseDes);
		}

		public static MyClientCaseNavigator CreateInstance()
		{
			// Overwrites the stored instance every time, so a later GetInstance returns this new
			// page rather than any earlier one.
			instance = new MyClientCaseNavigator();
			return instance;
		}

		public static MyClientCaseNavigator GetInstance()
		{
			if(instance==null)
			{
 				instance = new MyClientCaseNavigator();	
			}
			return instance;
		}
		#endregion

		#region Private/Protected Functions		

		protected void InitializeComponents()
		{

			myClientCaseTreeViewer = new MyClientCaseViewer();
			Controls.Add(myClientCaseTreeViewer);
			myClientCaseTreeViewer.Dock = DockStyle.Fill;

			Text = Local.Instance.GetText(200100);
		}

		protected override void Dispose(bool disposing)
		{
			myClientCaseTreeViewer.PropertiesListView.SavePreferences(P_MYCLIENTS_PROPERTIES_LIST);

			base.Dispose (disposing);
		}


		#endregion

		#region Private/Protected Properties etc
		private const string P_MYCLIENTS_PROPERTIES_LIST = "myClientsPropertiesList";

		#endregion

		#region Private/Protected Data

		/// <summary>
		/// singleton instance
		/// </summary>
		protected static MyClientCaseNavigator instance;

		protected MyClientCaseViewer myClientCaseTreeViewer = null;

		#endregion

	}
}

namespace CMS.Ui.Client
{
    using CMS.Config;
    using CMS.Ui.Client.TreeView.TreeNodes;
    /// <summary>
    /// The client viewer of the my-clients page: the clients related to the user (MyClientCategoryTreeNode), kept
    /// current by an event sink that also hears the user-client relations.
    /// </summary>
    public class MyClientCaseViewer : ClientCaseViewer
    {
        /// <summary>Initializes the data when called from the constructor.
        /// </summary>
        protected override void InitializeData()
        {
            // The tree is pointed back at this viewer before the sink is created, because the sink
            // is given the tree.
            this.innerTreeView.Viewer = this;
            // The sink captures the calling thread's synchronization context, and
            // MyClientEventSink is set before Initialize runs.
            ClientCaseViewerEventSink sink = new ClientCaseViewerEventSink(innerTreeView, Display, System.Threading.SynchronizationContext.Current);
            sink.MyClientEventSink = true;
            this.eventSink = sink;
            eventSink.Initialize();

            MyClientCategoryTreeNode root = MyClientCategoryTreeNode.Instance;
            // The root is a shared singleton. It gets the sink before it is added to the tree and
            // initialised, and it expands only when the configured expand setting allows.
            root.EventSink = sink;
            this.innerTreeView.Nodes.Add(root);
            root.Initialize();
            if (CMSConfigurationSettings.GetConfigBoolean(MyClientCategoryTreeNode.CMS_MYCLIENT_TREE_EXPAND, MyClientCategoryTreeNode.CMS_MYCLIENT_TREE_EXPAND_DEFAULT))
            {
                root.Expand();
            }
            this.pagedPanel.Visible = false;
        }
    }
}
