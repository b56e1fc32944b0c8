using System;
using System.ServiceModel;
using System.Windows.Forms;

using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Plugin;
using CMS.Business.Notification;
using CMS.Business.DataDriven;
using CMS.Ui.Client.TreeView;
using CMS.Ui.MenuCommands;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.Case.TreeNodes;

namespace CMS.Ui.Plugin
{
	#region Plugin Client

    /// <summary>
    /// A client plugin adds context menu commands and may supply a form for a client.
    /// </summary>
    public interface IClientUiPlugin : IPlugin
    {
        CMSMenuCommand[] GetContextMenuCommands (IClientInfo clientInfo);
        CMSMenuCommand[] GetContextMenuCommands(String category, bool addToMyClients);
        Form GetClientForm(IClientInfo clientInfo);
    }

    public interface IExternalClientUiPlugin : IPlugin
    {
        CMSMenuCommand[] GetContextMenuCommands(IClientInfoDescriptor clientInfoDes);
        CMSMenuCommand[] GetContextMenuCommands(IClientInfoDescriptor clientInfoDes, String category, bool addToMyClients);
    }

    /// <summary>
    /// Plugs into the client case registry; call Register with a sink before events reach OnEvent,
    /// and Unregister when done.
    /// </summary>
    public interface IRegistryPlugin
    {
        string Category { get; }

        CMSMenuCommand ExplorerMenuCommand { get; }

        CMSMenuCommand FactoryMenuCommand { get; }

        CMSMenuCommand RegistryMenuCommand { get; }

        ClientCaseTreeView Explorer { get; set; }

        void Load(TreeNode parentNode, IClientInfoDescriptor clientDes);

        void Register(INotificationSink eventSink);

        void Unregister();

        bool OnEvent(ObjectEventArgs e);
    }

	#endregion

	#region Plugin Case

	// Although this involves a case it allows a user to
	// override components like the ExplorerTreeView Root node
	// and or the Client Case Tab

	// Eg. Worker Compensation (the core assembly) has a CaseInstance
	// Worker Compensation Claim.  This means that a claim is a worker compensation
	// claim.

	// This CaseInstance is presented as the root node of the explorer view - ie the namespace
	// for the viewing and opening of cases.  A plugin such as the below could be written with the dependency
	// on the core assembly that provides for the instance but also on a schema assembly that
	// pertains to workers compensation cases.  - The instance is a managed root node and manages any sibling nodes.

    public interface ICaseCategoryMenuCommandPlugin : IPlugin
    {
        /// <summary>
        /// Each case plugin is matched on Category; instance plugins also match on Instance.
        /// </summary>
        string Category { get; }
    }

    public interface ICaseCategoryTreeNodePlugin : IPlugin
    {
        string Category { get; }
    }

    public interface ICaseInstanceMenuCommandPlugin : IPlugin
    {
        string Category { get; }
    }

    public interface ICaseInstanceTreeNodePlugin : IPlugin
    {
        string Category { get; }

        string Instance { get; }
    }

    public interface IDataDrivenCaseInstance
    {
        string Category { get; set; }

        string Instance { get; set; }
    }

    public interface IDataDrivenCaseCategoryLoader
    {
        CaseCategoryMenuCommand[] CategoryMenuCommands { get; }
    }

	public interface IDataDrivenCaseCategoryTreeNodeLoader
	{
		/// <summary>
		/// Categories lists the names that CategoryTreeNode can build nodes for.
		/// </summary>
		string[] Categories { get; }

		CaseCategoryTreeNode CategoryTreeNode(string category, IClientInfoDescriptor clientDes);
	}

	// Since the client has a case registry this lends towards being a convenient place
	// to load these menu commands.  They are loaded once per client with the only distinction being the fsId, infoId
	public interface IDataDrivenCaseInstanceLoader
	{
		CaseInstanceMenuCommand[] GetInstanceMenuCommands(IClientInfoDescriptor clientDes);
	}
	
	// takes the fsId, infoId and parent node and creates a new node...
	public interface IDataDrivenCaseInstanceTreeNodeLoader
	{
		string[] Categories { get; }

	    /// <summary>
	    /// Returns the instances within one category for the tree node loader.
	    /// </summary>
	    string[] CategoryInstances(string category);

	    CaseInstanceTreeNode InstanceTreeNode(System.Windows.Forms.TreeView treeView, ICaseInfoDescriptor caseDes);

	    /// <summary>
	    /// True when this instance is the managed root node for its category.
	    /// </summary>
	    bool IsRootInstance(string category, string instance);
	}

	#endregion

	#region Plugin Generic

    /// <summary>
    /// The Find Plugin encapsulates a search external to the main CMS Find Window.  Only One of these
    /// plugins is allowed per System.
    /// </summary>
	public interface IFindPlugin : IPlugin
	{
		/// <summary>
		/// Setting Client or Case directs the search; set Case only when SupportsCase is true.
		/// </summary>
		string DisplayName { get;}

		IClientInfoDescriptor Client { set;}

		CMSMenuCommand Menu { get; }

		ToolStripItemCollection SubMenus { get; }

		ICaseInfoDescriptor Case { set; }

		bool SupportsCase { get; }
	}

    public interface IReportPlugin : IPlugin
    {
        CMS.Ui.MenuCommands.CMSMenuCommand Menu { get; }
    }

    /// <summary>
    /// Called to close the given case.
    /// </summary>
    public interface ICloseCasePlugin : IPlugin
    {
        void Close(ICaseInfoDescriptor caseDes);
    }

	#endregion

	/// <summary>
	/// args are packed into an object array so the call can go through Control.Invoke.
	/// </summary>
	public delegate void ThreadSafeTreeNodeMethod(object[] args);
}
