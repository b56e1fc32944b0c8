/*
 * Builds a single MDI child window that lists the logged-on user's closed cases, grouped under
 * client nodes in a tree, with a list below it showing the selected node's properties. On
 * construction the window registers a nested event sink for case and client update notifications.
 * The sink runs each change on the tree's thread and adds, refreshes or removes case nodes, and
 * Dispose unregisters both subscriptions. Right-clicking shows the selected node's context menu.
 * The menu command classes act on the tree's selected closed-case or client node, and a registries
 * menu groups plugin commands with one that opens this viewer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Images;
using CMS.Ui.Plugin;
using CMS.Ui.Registrar.TreeNodes;
using CMS.Ui.Util;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Business.DataDriven;
using CMS.Ui.Notification;
using CMS.Ui.Client.View;
using CMS.Business.Domain;
using CMS.Ui.ClosedCase.Wizards;
using CMS.Ui.ClosedCase.Details;
using System.Threading;
using CMS.Ui.Forms;

namespace CMS.Ui.Registrar.Viewers
{
    public class ClosedCaseRegistrarViewer : Forms.CMSForm
    {
        protected System.ComponentModel.IContainer components;
        private CMS.Ui.Forms.PropertiesListView propertiesListView;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader valueColumnHeader;
        protected ClosedCaseTreeView innerTreeView;
        private static ClosedCaseRegistrarViewer instance;

        /// <summary>
        /// Builds a new viewer when none exists or the last one was disposed. Closing a modeless
        /// form disposes it, so reopening after a close runs InitializeData again and queries the
        /// closed cases afresh.
        /// </summary>
        public static ClosedCaseRegistrarViewer Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new ClosedCaseRegistrarViewer();
                }
                return instance;
            }
        }

        /// <summary>
        /// Both cookies stay -1 until InitializeData registers with the notification service, and
        /// Dispose unregisters only cookies that are not -1.
        /// </summary>
        protected int clientEventCookie = -1;
        protected int closedCaseEventCookie = -1;
        protected EventSink eventSink = null;


        /// <summary>
        /// The order matters: the designer code creates innerTreeView, CustomInitializeComponent
        /// attaches its handlers, and only then does InitializeData fill the tree.
        /// </summary>
        protected ClosedCaseRegistrarViewer()
        {
            InitializeComponent();
            CustomInitializeComponent();
            InitializeData();
        }

        /// <summary>
        /// Unregistering both cookies stops the notification service from delivering events to the
        /// sink, which holds the tree view of this disposed form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (closedCaseEventCookie != -1)
                {
                    Ui.Util.BusinessAdapter.Instance.Notification.Unregister(closedCaseEventCookie);
                }
                if (clientEventCookie != -1)
                {
                    Ui.Util.BusinessAdapter.Instance.Notification.Unregister(clientEventCookie);
                }

            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.propertiesListView = new CMS.Ui.Forms.PropertiesListView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.valueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.innerTreeView = new ClosedCaseTreeView();
            this.SuspendLayout();
            // 
            // propertiesListView
            // 
            this.propertiesListView.Columns.AddRange(new ColumnHeader[] {
            this.nameColumnHeader,
            this.valueColumnHeader});
            this.propertiesListView.FullRowSelect = true;
            this.propertiesListView.Dock = DockStyle.Bottom;
            this.propertiesListView.GridLines = true;
            this.propertiesListView.Location = new System.Drawing.Point(0, 404);
            this.propertiesListView.Name = "propertiesListView";
            this.propertiesListView.Size = new System.Drawing.Size(280, 75);
            this.propertiesListView.TabIndex = 3;
            this.propertiesListView.View = System.Windows.Forms.View.Details;
            // 
            // splitter1
            // 
            this.splitter1.Dock = DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 401);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(280, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 100;
            // 
            // valueColumnHeader
            // 
            this.valueColumnHeader.Text = "Value";
            this.valueColumnHeader.Width = -2;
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
            this.innerTreeView.TabIndex = 2;
            // 
            // ClosedCaseRegistrarViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(280, 501);
            this.Controls.Add(this.innerTreeView);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.propertiesListView);
            this.Name = "ClosedCaseRegistrarViewer";
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The title is localised text 200129 filled with the domain's singular case noun. MouseUp
        /// drives the context menu, and AfterSelect refills the properties list.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.Text = CMS.Business.Localisation.Local.Instance.GetText(200129, new string[] { DomainManager.Instance.CaseSingular });
			
            this.innerTreeView.ImageList = CMSImageList.Instance.Icons;
            this.innerTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnPopup);
            this.innerTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(OnClosedCaseSelect);
			
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CMSForm));
            this.Icon = Forms.Properties.Resources.App;
        }

        protected virtual void InitializeData()
        {
            Cursor.Current = Cursors.WaitCursor;
            this.innerTreeView.Viewer = this;

            // SynchronizationContext.Current is captured here, while the constructor runs on the
            // thread that creates the form, and the sink's base class receives it.
            eventSink = new EventSink(this.innerTreeView, SynchronizationContext.Current);
            INotificationSink sink = eventSink;
            // One sink is registered twice, once for CASE and once for CLIENT, both with UPDATE
            // only, and each registration returns its own cookie for Dispose.
            closedCaseEventCookie = BusinessAdapter.Instance.Notification.Register(sink,
                NotificationClass.CASE.ToString(), NotificationType.UPDATE);
            clientEventCookie = BusinessAdapter.Instance.Notification.Register(sink,
                NotificationClass.CLIENT.ToString(), NotificationType.UPDATE);

            // Each closed case goes under the client node that GetClientNode returns when passed
            // true. A case whose client node comes back null is skipped and never appears in the
            // tree.
            System.Collections.Generic.List<ICaseInfoDescriptor> closedCases = BusinessAdapter.Instance.Case.GetClosedCases(CMS.Ui.Util.Authentication.Instance.LoggedOnUser);
            foreach (ICaseInfoDescriptor aCase in closedCases)
            {
                Ui.Registrar.TreeNodes.ClientRegistrarTreeNode clientNode = this.innerTreeView.GetClientNode(aCase.ClientId, true);
                if (clientNode == null)
                {
                    continue;
                }
                ClosedCaseRegistrarTreeNode caseNode = new ClosedCaseRegistrarTreeNode();
                caseNode.ClosedCase = aCase;
                clientNode.Nodes.Add(caseNode);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reruns the selection handler for the current node so the properties list picks up
        /// changed descriptor data. TreeViewAction.Unknown marks the call as not user-driven.
        /// </summary>
        public void InvalidateProperties()
        {
            OnClosedCaseSelect(this, new TreeViewEventArgs(this.innerTreeView.SelectedNode, TreeViewAction.Unknown));
        }

        /// <summary>
        /// Ignores sender and e and reads SelectedNode directly, which lets InvalidateProperties
        /// reuse it. The list is cleared first, so selecting a node of another type, or having no
        /// selection, leaves the list empty.
        /// </summary>
        public void OnClosedCaseSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            this.propertiesListView.Items.Clear();

            if (this.innerTreeView.SelectedNode as ClosedCaseRegistrarTreeNode != null)
            {
                OnClosedCaseTreeNodeSelect();
            }
            else if (this.innerTreeView.SelectedNode as ClientRegistrarTreeNode != null)
            {
                OnClientTreeNodeSelect();
            }
        }

        private void OnClosedCaseTreeNodeSelect()
        {
            // The summary attributes are looked up by the case's ModelId and ID. Each dictionary
            // entry becomes one row, with the key in the Name column and the value in the Value
            // column.
            ICaseInfoDescriptor closedCase = (this.innerTreeView.SelectedNode as ClosedCaseRegistrarTreeNode).ClosedCase;
            Dictionary<string, string> properties = EntityUtil.GetSummaryAttributes(closedCase.ModelId, closedCase.ID);

            this.propertiesListView.Items.Clear();

            foreach (string attrName in properties.Keys)
            {
                string stringValue = properties[attrName];
                this.propertiesListView.Items.Add(new ListViewItem(new string[] { attrName, stringValue }));
            }
        }

        /// <summary>
        /// A client node shows a single Name row. If the node holds no client descriptor, the list
        /// stays empty.
        /// </summary>
        private void OnClientTreeNodeSelect()
        {
            IClientInfoDescriptor client = (this.innerTreeView.SelectedNode as ClientRegistrarTreeNode).Client;
            if (client != null)
            {
                this.propertiesListView.Items.Add(new ListViewItem(new string[] { "Name", client.Name }));
            }
        }

        /// <summary>
        /// Only a right button release opens a menu. The menu belongs to the currently selected
        /// node, not the node under the pointer, and nothing opens when no node is selected.
        /// </summary>
        protected void OnPopup(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            if (this.innerTreeView.SelectedNode == null)
            {
                return;
            }

            // This is a direct cast, so every node that can be selected must derive from
            // RegistrarTreeNode. The menu is placed at the mouse position converted from tree
            // coordinates to screen coordinates.
            RegistrarTreeNode node = (RegistrarTreeNode)this.innerTreeView.SelectedNode;
            Ui.MenuCommands.PopupMenu popupMenu = new Ui.MenuCommands.PopupMenu();
            popupMenu.MenuCommands.AddRange(node.ContextMenuItems);
            popupMenu.TrackPopup(this.innerTreeView, this.innerTreeView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
        }

        /// <summary>
        /// Receives notification events and applies them to the tree through Control.Invoke, which
        /// runs each update synchronously on the thread that owns the tree's handle.
        /// </summary>
        public class EventSink : UiEventSink
        {
            private ClosedCaseTreeView innerTreeView = null;

            public EventSink(ClosedCaseTreeView innerTreeView, SynchronizationContext context) : base(context)
            {
                this.innerTreeView = innerTreeView;
            }

            /// <summary>
            /// Client descriptors are tested first and handed to OnClientUiEvent, which filters to
            /// UPDATE. Case descriptors are handled only for UPDATE, and objects of any other type
            /// are ignored.
            /// </summary>
            public override void OnUiEvent(ObjectEventArgs e)
            {
                if (e.EventObject is IClientInfoDescriptor)
                {
                    OnClientUiEvent(e);
                }
                else if (e.EventObject is ICaseInfoDescriptor
                    && e.EventType == NotificationType.UPDATE)
                {
                    this.innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeUpdateClosedCase), e.EventObject);
                }
            }

            private void OnClientUiEvent(ObjectEventArgs e)
            {
                if (e.EventType != NotificationType.UPDATE) return;
                this.innerTreeView.Invoke(new ThreadSafeMethod(ThreadSafeUpdateClient), e.EventObject);
            }

            private delegate void ThreadSafeMethod(object obj);

            /// <summary>
            /// Passes false to GetClientNode, so only client nodes already in the tree get the new
            /// descriptor. A client with no closed cases gains no node.
            /// </summary>
            private void ThreadSafeUpdateClient(object clientObj)
            {
                IClientInfoDescriptor client = clientObj as IClientInfoDescriptor;
                if (client == null)
                {
                    return;
                }
                Ui.Registrar.TreeNodes.ClientRegistrarTreeNode clientNode = this.innerTreeView.GetClientNode(client.ID, false);
                if (clientNode != null)
                {
                    clientNode.Client = client;
                }
            }

            /// <summary>
            /// The descriptor's Closed flag decides the outcome. Suppose a client has two closed
            /// cases and one is reopened: that case's node is removed and the client node stays
            /// with one child. When the second is reopened, the client node is emptied and removed
            /// from the tree's root nodes. A closed case that has no node is added under its client
            /// node, and an existing node just receives the new descriptor.
            /// </summary>
            protected void ThreadSafeUpdateClosedCase(object obj)
            {
                ICaseInfoDescriptor aCase = obj as ICaseInfoDescriptor;
                if (aCase == null)
                {
                    return;
                }
                ClosedCaseRegistrarTreeNode caseNode = this.innerTreeView.GetClosedCaseNode(aCase.ID);
                if (!aCase.Closed)
                {
                    if (caseNode == null)
                    {
                        return;
                    }
                    TreeNode clientNode = caseNode.Parent;
                    clientNode.Nodes.Remove(caseNode);
                    if (clientNode.Nodes.Count == 0)
                    {
                        this.innerTreeView.Nodes.Remove(clientNode);
                    }
                }
                else
                {
                    if (caseNode == null)
                    {
                        Ui.Registrar.TreeNodes.ClientRegistrarTreeNode clientNode = this.innerTreeView.GetClientNode(aCase.ClientId, true);
                        if (clientNode == null)
                        {
                            return;
                        }
                        caseNode = new ClosedCaseRegistrarTreeNode();
                        caseNode.ClosedCase = aCase;
                        clientNode.Nodes.Add(caseNode);

                    }
                    else
                    {
                        caseNode.ClosedCase = aCase;
                    }
                }
            }
        }
    }
}
namespace CMS.Ui.Registrar.MenuCommands
{
    /// <summary>
    /// Opens the selected closed case through ClosedObjectUiUtil. Any exception is logged and
    /// reported with localised message 200121, using the domain name as the caption.
    /// </summary>
    public class OpenClosedCaseMenuCommand : CMSMenuCommand
    {
        private ClosedCaseTreeView innerTreeView = null;

        public OpenClosedCaseMenuCommand(ClosedCaseTreeView innerTreeView)
        {
            this.Text = CMS.Business.Localisation.Local.Instance.GetText(200120, new string[] { CMS.Business.Domain.DomainManager.Instance.CaseSingular });
            this.innerTreeView = innerTreeView;
            this.ImageIndex = CMSImageList.Instance.OpenCase;
        }

        protected override void OnClick(EventArgs e)
        {
            try
            {
                ClosedCaseRegistrarTreeNode caseNode = this.innerTreeView.SelectedNode as ClosedCaseRegistrarTreeNode;
                if (caseNode == null)
                {
                    return;
                }

                ClosedObjectUiUtil.OpenClosedCase(caseNode.ClosedCase);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(CMS.Business.Localisation.Local.Instance.GetText(200121, new string[] { CMS.Business.Domain.DomainManager.Instance.CaseSingular }),
                    CMS.Business.Domain.DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }

    public class ModifyClosedCaseMenuCommand : CMSMenuCommand
    {
        private ClosedCaseTreeView innerTreeView = null;

        public ModifyClosedCaseMenuCommand(ClosedCaseTreeView innerTreeView)
        {
            this.Text = CMS.Business.Localisation.Local.Instance.GetText(200122, new string[] { CMS.Business.Domain.DomainManager.Instance.CaseSingular });
            this.innerTreeView = innerTreeView;
            this.ImageIndex = CMSImageList.Instance.ModifyCase;
        }


        /// <summary>
        /// Closes the case's details window first. It then loads the full case by ID from the case
        /// session, and the as-cast yields null if that object is not an IDataDrivenCaseInfo.
        /// Finally it shows ClosedCaseWizard as an MDI child of the desktop.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            try
            {
                ClosedCaseRegistrarTreeNode caseNode =
                    this.innerTreeView.SelectedNode as ClosedCaseRegistrarTreeNode;

                if (caseNode == null)
                {
                    return;
                }

                Business.DataDriven.ICaseInfoDescriptor closedCase = caseNode.ClosedCase;
                ClosedCaseDetails.GetInstance(caseNode.ClosedCase).Close();
                Business.DataDriven.Case.IDataDrivenCaseInfo aCase = Business.Case.DDCaseMgmtSession.Session.GetCaseByCaseID(closedCase.ID) as Business.DataDriven.Case.IDataDrivenCaseInfo;

                ClosedCaseWizard wizard = new ClosedCaseWizard(aCase);
                wizard.MdiParent = Desktop.DesktopMdiParent.Instance.MdiParent;
                wizard.Show();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(CMS.Business.Localisation.Local.Instance.GetText(200123, new string[] { CMS.Business.Domain.DomainManager.Instance.CaseSingular }),
                    CMS.Business.Domain.DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }

    public class ReopenClosedCaseMenuCommand : CMSMenuCommand
    {
        private ClosedCaseTreeView innerTreeView = null;

        public ReopenClosedCaseMenuCommand(ClosedCaseTreeView innerTreeView)
        {
            this.Text = CMS.Business.Localisation.Local.Instance.GetText(200124, new string[] { CMS.Business.Domain.DomainManager.Instance.CaseSingular });
            // Enabled is decided once, when the command is built, from the "Cases- Reactivate"
            // READ permission of the logged-on user. A later permission change only shows up in a
            // newly built command.
            this.Enabled = Business.Security.Shared.RoleController.Instance.HasPermission("Cases- Reactivate", new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID);
            this.ImageIndex = CMSImageList.Instance.CreateCase;
            this.innerTreeView = innerTreeView;
        }

        /// <summary>
        /// Asks for confirmation first. A CMSException from ReopenCase and a false result both show
        /// message 200125 and stop before any notification is raised.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            ClosedCaseRegistrarTreeNode caseNode = this.innerTreeView.SelectedNode as ClosedCaseRegistrarTreeNode;
            if (caseNode == null)
            {
                return;
            }

            if (MessageBox.Show("Are you sure you want to reactivate this " + DomainManager.Instance.CaseSingular + "?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                bool success = false;

                try
                {
                    success = Ui.Util.BusinessAdapter.Instance.Case.ReopenCase(caseNode.ClosedCase, Authentication.Instance.LoggedOnUser);
                }
                catch (CMS.Business.Exceptions.CMSException)
                {
                    MessageBox.Show(CMS.Business.Localisation.Local.Instance.GetText(200125, new string[] { CMS.Business.Domain.DomainManager.Instance.CaseSingular }), CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                if (success == false)
                {
                    MessageBox.Show(CMS.Business.Localisation.Local.Instance.GetText(200125, new string[] { CMS.Business.Domain.DomainManager.Instance.CaseSingular }), CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                ClosedCaseDetails.GetInstance(caseNode.ClosedCase).Close();

                ICaseInfoDescriptor closedCase = caseNode.ClosedCase;
                // Closed is cleared on the descriptor the node holds before the update is raised,
                // because ThreadSafeUpdateClosedCase removes a case's node when the descriptor it
                // receives is not Closed.
                closedCase.Closed = false;

                // notify about the case
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                    NotificationClass.CASE, NotificationType.UPDATE, closedCase));

                // notify about the parent case if there is one
                int parentId = BusinessAdapter.Instance.Relationship.GetParentId(closedCase.ID);
                // A case with a parent raises an UPDATE for the parent case. If fetching the
                // parent fails, the error is logged and the method returns. A case with no parent
                // raises a CREATE for itself.
                if (parentId != CMS.Business.Util.InfoBase.INVALID_ID)
                {
                    try
                    {
                        ICaseInfoDescriptor parentCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(parentId);
                        
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                            NotificationClass.CASE, NotificationType.UPDATE, parentCase));
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(ex);
                        return;
                    }
                }
                else
                {
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                        NotificationClass.CASE, NotificationType.CREATE, closedCase));
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to reactivate case", ex);
            }
            finally
            {
                // Runs on every path inside the outer try, including the early returns after a
                // failed reopen, so the wait cursor is always reset.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}

namespace CMS.Ui.Registrar.MenuCommands
{
    /// <summary>
    /// Builds the "Registries" menu with one entry per plugin from a new RegistryPluginManager, in
    /// the order GetPlugins returns them, and the archived-case registry entry last.
    /// </summary>
    public class RegistrarMenuCommand : CMSMenuCommand
    {
        public RegistrarMenuCommand()
        {
            this.Text = "Registries";
            RegistryPluginManager registryPluginManager = new RegistryPluginManager();
            foreach (IRegistryPlugin plugin in registryPluginManager.GetPlugins())
            {
                this.MenuCommands.Add(plugin.RegistryMenuCommand);
            }

            this.MenuCommands.Add(new ClosedCaseRegistrarMenuCommand());
        }
    }

    public class OpenClientMenuCommand : CMSMenuCommand
    {
        private RegistrarTreeView innerTreeView = null;

        public OpenClientMenuCommand(RegistrarTreeView innerTreeView)
        {
            this.Text = "Open Client...";
            this.ImageIndex = CMSImageList.Instance.OpenClient;
            this.innerTreeView = innerTreeView;
        }

        protected override void OnClick(EventArgs e)
        {
            try
            {
                ClientRegistrarTreeNode clientNode = this.innerTreeView.SelectedNode as ClientRegistrarTreeNode;
                if (clientNode == null)
                {
                    return;
                }

                // The full client record is reloaded by ID instead of using the descriptor on the
                // node. Failures are only logged, and the user sees no message.
                Business.Client.IClientInfo client = BusinessAdapter.Instance.Client.GetClientByID(clientNode.Client.ID);
                
                ClientUiView.OpenClient(client);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }

    public class ClosedCaseRegistrarMenuCommand : CMSMenuCommand
    {
        public ClosedCaseRegistrarMenuCommand()
        {
            this.Text = "Archived " + DomainManager.Instance.CaseSingular + " Registry";
        }
		
        /// <summary>
        /// Uses the singleton, so repeated clicks reuse the open viewer. MdiParent is set each
        /// time, and BringToFront raises a viewer that is already shown.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            Viewers.ClosedCaseRegistrarViewer viewer = Viewers.ClosedCaseRegistrarViewer.Instance;
            viewer.MdiParent = Desktop.DesktopMdiParent.Instance.MdiParent;
            viewer.Show();
            viewer.BringToFront();
            Cursor.Current = Cursors.Default;
        }
    }
}
