/*
 * Tree node for one client, whose icon reflects whether the client is closed and whose children
 * are filled on demand by an injected IClientLoader. Initialize sets the label and adds a
 * placeholder child when cases or folders could appear, so the node can be expanded; Load then
 * hands the node to the loader. The context menu is rebuilt from ClientUiController on every read,
 * optionally followed by registry plugin commands.
 */
using CMS.Ui.MenuCommands;
using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Business.User;
using System.Collections;
using CMS.Business.Client;
using CMS.Ui.Client.MenuItems;
using CMS.Business.Domain;
using CMS.Ui.Forms;
using CMS.Ui.DataDriven.Menu;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven;
using CMS.Ui.Status;
using CMS.Config;
using CMS.Ui.Images;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.DataDriven;
using CMS.Ui.Plugin;
using CMS.Ui.Registrar.MenuCommands;

namespace CMS.Ui.Client.TreeView.TreeNodes
{
    public class ClientTreeNode : InfoTreeNode
    {
        private bool _displayFolders = false;
        public bool DisplayFolders
        {
            get { return _displayFolders; }
            set { _displayFolders = value; }
        }

        private bool _enableMenuOptions = true;
        public bool EnableMenuOptions
        {
            get { return _enableMenuOptions; }
            set { _enableMenuOptions = value; }
        }

        private bool _displayClientCases = true;
        public bool DisplayClientCases
        {
            get { return _displayClientCases; }
            set { _displayClientCases = value; }
        }

        /// <summary>
        /// Must be set before Load, which calls it without a null check; both category nodes set it
        /// right after Initialize.
        /// </summary>
        private IClientLoader loader = null;
        public IClientLoader Loader
        {
            set
            {
                loader = value;
            }
        }

        private bool myClient = false;
        public bool IsMyClient
        {
            get { return myClient; }
            set { myClient = value; }
        }

        public ClientTreeNode(IClientInfoDescriptor clientDes, bool showFolders)
        {  
            _displayFolders = showFolders;
            // Closed clients get the archive icon for both the normal and the selected state.
            ImageIndex = (clientDes.Closed) ? CMSImageList.Instance.ArchiveClient : CMSImageList.Instance.Client;
            SelectedImageIndex = (clientDes.Closed) ? CMSImageList.Instance.ArchiveClient : CMSImageList.Instance.Client;
            // The descriptor is kept in the base _oid field, which InfoDescriptor exposes.
            _oid = clientDes;
            menuCommands = null;
        }

        /// <summary>
        /// Chains to the two-argument constructor for icons and descriptor, then records the
        /// my-client flag that is passed on when the menu is built.
        /// </summary>
        public ClientTreeNode(IClientInfoDescriptor clientDes, bool myClient, bool showFolders) : this(clientDes, showFolders)
        {
            _displayFolders = showFolders;
            this.myClient = myClient;
        }

        public override void Initialize()
        {
            Text = this.InfoDescriptor.Name;
            // A placeholder child is added when at least one data-driven case model exists or
            // folders are shown, so the expand box appears and Load can run; otherwise the node
            // shows as a leaf.
            if (DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Count > 0 || DisplayFolders)
            {
                Nodes.Add(new System.Windows.Forms.TreeNode("Blank Node"));
            }
        }

        public override void Load()
        {
            if (loaded)
            {
                return;
            }
            // FullClientLoader clears and refills Nodes, which replaces the placeholder;
            // DoNothingLoader leaves it as it is.
            loader.Load(this.TreeView as BaseTreeView, this);
            base.Load();
        }

        public override ArrayList MenuCommands
        {
            get 
            {
                // A fresh list is built on each read, so a change of client or IsMyClient shows
                // the next time the menu is requested.
                ArrayList menuCommands = new ArrayList();
                foreach (CMSMenuCommand menuCom in ClientUiController.GetClientMenuCommands(_oid as IClientInfoDescriptor, this.IsMyClient, string.Empty))
                {
                    menuCommands.Add(menuCom);
                }

                if (this.TreeView is ClientCaseTreeView)
                {
                    if (CMSConfigurationSettings.GetConfigBoolean ("cms.registrar.menu.enabled",false)) {
                        ArrayList plugins = (this.TreeView as ClientCaseTreeView).RegistryPlugins;
                        foreach (IRegistryPlugin plugin in plugins)
                        {
                            menuCommands.Add(plugin.FactoryMenuCommand);
                        }
                    }
                }

                return menuCommands;
            }
            // The setter discards its value, so assigning a menu list has no effect.
            set {}
        }

        public override IDDInfoDescriptor InfoDescriptor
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
                // Clears the base menu cache, as the constructor does.
                menuCommands = null;
            }
        }

        public override void OnDoubleClick()
        {
            ClientUiController.PerformClientTreeNodeDoubleClick(this);
        }
    }
}
