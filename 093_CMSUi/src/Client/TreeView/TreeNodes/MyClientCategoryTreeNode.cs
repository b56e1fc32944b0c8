/*
 * Singleton category node listing the clients assigned to a user, by default the logged-on user.
 * Initialize builds the context menu and a possessive label from the user's name, then either
 * loads at once or inserts a placeholder child for a later Load. Load fetches the user's client
 * descriptors and adds a MyClientTreeNode for each, all sharing FullClientLoader. AddMyClient,
 * RemoveMyClient and Contains then maintain and query that child list. A change of User is passed
 * on to the event sink, if one is set.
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
using CMS.Ui.Registrar.MenuCommands;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Menu;
using CMS.Ui.Status;
using System.Text;
using CMS.Ui.Case.TreeNodes;

namespace CMS.Ui.Client.TreeView.TreeNodes
{
    public class MyClientCategoryTreeNode : InfoTreeNode
    {
        public const string CMS_MYCLIENT_TREE_EXPAND = "cms.myclient.tree.expand";

        public const bool CMS_MYCLIENT_TREE_EXPAND_DEFAULT = false;

        /// <summary>
        /// Created on first use of Instance; the constructor is protected, so other code goes
        /// through Instance.
        /// </summary>
        protected static MyClientCategoryTreeNode instance;
        public static MyClientCategoryTreeNode Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MyClientCategoryTreeNode();
                }
                return instance;
            }
        }

        protected ArrayList clientMenuCommands = null;
        protected IClientLoader loader = null;

        /// <summary>
        /// Read when the instance is constructed; after that it changes only through the User
        /// setter.
        /// </summary>
        protected IUserInfo userInfo = Authentication.Instance.LoggedOnUser;
        public IUserInfo User
        {
            get { return userInfo; }
            set 
            { 
                userInfo = value;
                // Keeps the event sink in step with the shown user; the node itself does not
                // reload here.
                if (eventSink != null)
                {
                    eventSink.User = value;
                }
            }
        }

        protected ClientCaseViewerEventSink eventSink = null;
        public ClientCaseViewerEventSink EventSink
        {
            get
            {
                return eventSink;
            }
            set
            {
                eventSink = value;
            }
        }

        protected MyClientCategoryTreeNode()
        {
            ImageIndex = CMSImageList.Instance.Clients;
            SelectedImageIndex = CMSImageList.Instance.Clients;
            loader = FullClientLoader.Instance;
        }

        public override void Initialize()
        {
            Type = typeof(IClientInfo);
            ArrayList menuItems = new ArrayList();
            CreateClientMenuItem createClient = new CreateClientMenuItem();
            // Unlike on the all-clients node, the create command here has AddToMyClients set.
            createClient.AddToMyClients = true;
            menuItems.Add(createClient);

            if (DDFirmHelper.Instance.Supported)
            {
                menuItems.Add(new OpenFirmMenuCommand());
            }
            menuItems.Add(new SeparatorMenuCommand());
            menuItems.Add(new RemoveClientsFromMyClientsMenuItem(this.TreeView as BaseTreeView));
            menuItems.Add(new ChangeMyClientsUserMenuItem(this.TreeView as BaseTreeView));
            menuItems.Add(new BulkCaseArchiveMenuItem(this.TreeView as BaseTreeView));

            // The registrar command is added only when the registrar menu setting is on.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.registrar.menu.enabled", false))
            {
                menuItems.Add(new RegistrarMenuCommand());
            }

            MenuCommands = menuItems;

            // Cleared so that the Load below, or a later one, is not skipped.
            loaded = false;

            StringBuilder nameHolder = new StringBuilder();
            nameHolder.Append(User.FriendlyName);
            // A name ending in lowercase s gets only an apostrophe: "Jess" gives "Jess' " plus the
            // text, while "Sam" gives "Sam's " plus the text.
            if (nameHolder.ToString().EndsWith("s"))
            {
                nameHolder.Append(string.Format("' {0}", Local.Instance.GetText(200215)));
            }
            else
            {
                nameHolder.Append(string.Format("'s {0}", Local.Instance.GetText(200215)));
            }
            Text = nameHolder.ToString();

            // Loads at once if already expanded or the load-on-start setting is on; otherwise a
            // placeholder child keeps the expand box visible.
            if (IsExpanded || CMSConfigurationSettings.GetConfigBoolean("cms.client.tree.load", false))
            {
                Load();
            }
            else
            {
                Nodes.Add(new TreeNode("Blank Node"));
            }
        }

        public override void Load()
        {
            // A loaded node is not refreshed until Initialize clears loaded.
            if (loaded)
                return;
            CMSStatus.Instance.Text = string.Format("Loading My {0}s, this may take several seconds...", Local.Instance.GetText(200074));
            long start = DateTime.Now.Ticks;
            List<IClientInfoDescriptor> clients = new List<IClientInfoDescriptor>();
            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                try
                {
                    // A NotAuthorizedException leaves the list empty, so the node ends with no
                    // children and still counts as loaded.
                    clients = BusinessAdapter.Instance.UserClient.GetClientDescriptorsForUser(User.ID);
                }
                catch (CMS.Business.Exceptions.NotAuthorizedException) { }

                long finish = DateTime.Now.Ticks;
                TimeSpan ts = new TimeSpan(finish - start);
                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug(ts.ToString() + " to retrieve All My Clients");
                }
                // The node must be in a TreeView here.
                this.TreeView.BeginUpdate();
                // Clears the placeholder or the previous list before the fresh children are added.
                Nodes.Clear();
                foreach (IClientInfoDescriptor client in clients)
                {
                    AddMyClient(client);
                }
                this.TreeView.EndUpdate();
                ts = new TimeSpan(DateTime.Now.Ticks - finish);
                CMSLogger.Logger.Debug(ts.ToString() + " to Load All My Clients");
                if (CMSConfigurationSettings.GetConfigBoolean(CMS_MYCLIENT_TREE_EXPAND, CMS_MYCLIENT_TREE_EXPAND_DEFAULT))
                {
                    Expand();
                }
            }
            finally
            {
                // Set even on failure, so a failed load is not retried until Initialize runs
                // again.
                loaded = true;
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                CMSStatus.Instance.Text = "Ready.";
            }
        }

        public MyClientTreeNode AddMyClient(IClientInfoDescriptor clientDes)
        {
            // No permission check is made here, unlike ClientCategoryTreeNode.AddClients; every
            // descriptor gets a node.
            MyClientTreeNode node = new MyClientTreeNode(clientDes, false);
            node.Initialize();
            node.MenuCommands = clientMenuCommands;
            // All children share this node's loader, FullClientLoader.
            node.Loader = loader;
            Nodes.Add(node);
            return node;
        }

        /// <summary>
        /// Children that are not a MyClientTreeNode, such as the placeholder, are skipped.
        /// Only the first matching ID is removed.
        /// </summary>
        public void RemoveMyClient(IClientInfo clientInfo)
        {
            foreach (TreeNode node in Nodes)
            {
                MyClientTreeNode clientNode = node as MyClientTreeNode;
                if (clientNode != null && clientNode.InfoDescriptor.ID == clientInfo.ID)
                {
                    Nodes.Remove(clientNode);
                    break;
                }
            }
        }

        public bool Contains(int clientId)
        {
            try
            {
                // Every child is cast to MyClientTreeNode; any other child, such as the
                // placeholder, throws InvalidCastException, which the catch logs and reports as
                // false.
                foreach (MyClientTreeNode clientNode in Nodes)
                {
                    if (clientNode.InfoDescriptor == null)
                    {
                        continue;
                    }
                    if (clientNode.InfoDescriptor.ID == clientId)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }
    }

    /// <summary>
    /// ClientTreeNode that always passes true for the my-client flag and forwards showFolders
    /// unchanged.
    /// </summary>
    public class MyClientTreeNode : ClientTreeNode
    {
        public MyClientTreeNode(IClientInfoDescriptor clientDes,bool showFolders) : base(clientDes, true, showFolders) { }
    }
}
