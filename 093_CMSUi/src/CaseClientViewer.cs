/*
 * A user control with a case tree on top and a two-column name/value list at the bottom, separated
 * by a draggable splitter. The constructor builds the controls and wires the tree's mouse, expand
 * and select events. It then fills the tree with one category node per distinct case-model
 * category. When the tree's handle is created, a CaseClientViewerEventSink is made to apply live
 * notifications to the tree, and Shutdown later releases it. Selecting a node fills the list with
 * summary properties, which are read from the session's descriptor cache or built and cached on a
 * miss. Right-clicking the tree opens a menu made from the selected node's own commands, client
 * find commands and snap-in commands.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Logger = log4net.ILog;
using LogFactory = log4net.LogManager;
using CMS.Ui.Case.TreeView;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Util;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Client;
using CMS.Config;
using CMS.Ui.Client.Util;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Ui.Desktop;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.SnapIn;
using CMS.DataDriven.Shared;

namespace CMS.Ui
{
    namespace Case
    {
        public class CaseClientViewer : System.Windows.Forms.UserControl, IViewer
        {

            /// <summary>
            /// Shared with the event sink, which adds, updates and removes case and client nodes in
            /// this tree.
            /// </summary>
            protected CaseClientTreeView innerTreeView;
            /// <summary> 
            /// Required designer variable.
            /// </summary>
            protected System.ComponentModel.IContainer components = null;
            private System.Windows.Forms.ColumnHeader nameColumnHeader;
            private System.Windows.Forms.ColumnHeader valueColumnHeader;
            private CMS.Ui.Forms.PropertiesListView propertiesListView;
            /// <summary>
            /// Lets the user drag the boundary between the tree and the properties list.
            /// </summary>
            private Splitter splitter1;

            /// <summary>
            /// Stays null until the tree's handle is first created, so Shutdown has to check for
            /// null.
            /// </summary>
            protected CaseClientViewerEventSink eventSink = null;

            /// <summary>
            /// InitializeComponent must run first because the next two calls use innerTreeView.
            /// Because InitializeData is virtual, a subclass override runs here, before that
            /// subclass's own constructor body.
            /// </summary>
            public CaseClientViewer()
            {
                // This call is required by the Windows.Forms Designer.
                InitializeComponent();
                CustomInitializeComponent();
                InitializeData();
            }

            /// <summary>
            /// Returns null when the tree view does not implement IClientFind, because this is an
            /// "as" cast.
            /// </summary>
            public IClientFind FindSource
            {
                get { return innerTreeView as IClientFind; }
            }

            internal PropertiesListView PropertiesListView
            {
                get { return propertiesListView; }
            }

            /// <summary> 
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }

            #region component designer

            /// <summary>
            /// The controls are added as tree, splitter, list. The list therefore docks to the
            /// bottom edge first, the splitter sits above it, and the tree fills the rest.
            /// </summary>
            private void InitializeComponent()
            {
                this.splitter1 = new Splitter();
                this.innerTreeView = new CaseClientTreeView();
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
                // 
                // nameColumnHeader
                // 
                this.nameColumnHeader.Text = "Name";
                this.nameColumnHeader.Width = 80;
                this.nameColumnHeader.Name = "name";
                // 
                // valueColumnHeader
                // 
                this.valueColumnHeader.Text = "Value";
                this.valueColumnHeader.Width = 208;
                this.valueColumnHeader.Name = "value";
                // 
                // propertiesListView
                // 
                this.propertiesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                    this.nameColumnHeader,
                                                                                                    this.valueColumnHeader});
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
                this.Controls.Add(this.innerTreeView);
                this.Controls.Add(this.splitter1);
                this.Controls.Add(this.propertiesListView);
                this.Name = "ClientCaseViewer";
                this.Size = new System.Drawing.Size(288, 528);
                this.ResumeLayout(false);

            }
            #endregion

            /// <summary>
            /// Both AfterSelect handlers run in subscription order: the properties list is
            /// refreshed first, then the desktop options. The sink is created on HandleCreated so
            /// that SynchronizationContext.Current is the UI thread's context. The null check keeps
            /// a recreated handle from registering a second sink. With MyClientEventSink false, new
            /// cases are not filtered to the logged-on user's clients.
            /// </summary>
            private void CustomInitializeComponent()
            {
                this.innerTreeView.ImageList = CMSImageList.Instance.Icons;
                innerTreeView.MouseUp += new MouseEventHandler(OnPopup);
                innerTreeView.BeforeExpand += new TreeViewCancelEventHandler(OnExpanded);
                innerTreeView.AfterSelect += new TreeViewEventHandler(OnCaseClientSelect);
                innerTreeView.AfterSelect += new TreeViewEventHandler(OnAfterClientSelect);
                innerTreeView.HandleCreated += new EventHandler((sender, args) =>
                {
                    if (eventSink == null)
                    {
                        eventSink = new CaseClientViewerEventSink(innerTreeView,
                            SynchronizationContext.Current);
                        eventSink.MyClientEventSink = false;
                        eventSink.Initialize();
                    }
                });
            }
            protected virtual void InitializeData()
            {
                // Set before any nodes are added, so nodes can reach back to this viewer.
                innerTreeView.Viewer = this;
                //
                // populate the tree w/ all case categories
                Dictionary<string, CategoryTreeNode> caseCategories = new Dictionary<string, CategoryTreeNode>(StringComparer.OrdinalIgnoreCase);
                // The dictionary ignores case, so models with categories "Tax" and "tax" share one
                // node.
                foreach (IDataDrivenCaseModel mdl in DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values)
                {
                    if (!caseCategories.ContainsKey(mdl.Category))
                    {
                        caseCategories[mdl.Category] = new CategoryTreeNode(mdl.Category, true);
                        innerTreeView.Nodes.Add(caseCategories[mdl.Category]);
                    }
                }
                // At this point the tree holds only the category nodes just added. Each one is
                // initialized after all of them exist.
                foreach (CategoryTreeNode caseCategory in innerTreeView.Nodes)
                {
                    caseCategory.Initialize();
                }
            }

            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                // This shrinks an oversized list. With a parent 600 high and the default limit of
                // 0.8, the limit is 480. A list 500 high exceeds it and is reset to 0.25 × 600 =
                // 150.
                if (this.Parent != null &&
                    propertiesListView.Height > Convert.ToInt32(this.Parent.Height * CMSConfigurationSettings.GetConfigDouble("cms.max.search.properties.percentage", .8)))
                {
                    this.propertiesListView.Size = new Size(this.propertiesListView.Width,
                        Convert.ToInt32(this.Parent.Height * CMSConfigurationSettings.GetConfigDouble("cms.default.search.properties.percentage", .25)));
                }
            }

            /// <summary>
            /// Refreshes the list by re-running the selection logic for the current node. It does
            /// nothing when no node is selected.
            /// </summary>
            public void InvalidateProperties()
            {
                if (innerTreeView.SelectedNode == null)
                {
                    return;
                }
                OnCaseClientSelect(this, new TreeViewEventArgs(innerTreeView.SelectedNode, TreeViewAction.Unknown));
            }

            /// <summary>
            /// Only InfoTreeNode selections change the list; any other node leaves it as it was.
            /// </summary>
            public void OnCaseClientSelect(object sender, TreeViewEventArgs e)
            {
                if (innerTreeView.SelectedNode is InfoTreeNode)
                {
                    OnTreeNodeSelect(innerTreeView.SelectedNode as InfoTreeNode);
                }
            }
            private void OnTreeNodeSelect(InfoTreeNode treeNode)
            {
                if (treeNode == null)
                {
                    return;
                }
                // Descriptors for case nodes are keyed by the CASE entity, while every other node
                // is keyed by its own model id.
                List<IDataDrivenEntityDescriptorAttribute> descriptorAttributes =
                    EntityUtil.Instance.Session.GetDescriptors((treeNode.InfoDescriptor is ICaseInfoDescriptor
                    ? KnownDataDrivenEntities.CASE
                    : treeNode.InfoDescriptor.ModelId), treeNode.InfoDescriptor.ID);
                // On a cache miss, attributes are built from the fetched client or case and stored
                // in the session, so the next selection of the same entity hits the cache.
                if (descriptorAttributes == null
                    || descriptorAttributes.Count == 0)
                {
                    // fetch the client and get its summary properties
                    if ((treeNode is ClientTreeNode)
                        || (treeNode is MyClientTreeNode))
                    {
                        IClientInfo client = ClientMgmtSessionSingleton.Session.GetClientByID(treeNode.InfoDescriptor.ID);
                        if (client != null)
                        {
                            descriptorAttributes = EntityUtil.GetDescriptorAttributes(client);
                            EntityUtil.Instance.Session.SetDescriptors(client, descriptorAttributes);
                        }
                    }
                    else if (treeNode is CaseInstanceTreeNode
                        || (treeNode is CMS.Ui.ClosedCase.TreeNodes.ClosedCaseTreeNode))
                    {
                        IDataDrivenCaseInfo caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(treeNode.InfoDescriptor.ID) as IDataDrivenCaseInfo;
                        if (caseInfo != null)
                        {
                            descriptorAttributes = new MatterAttributeDescriptorGenerator().GetMatterAttributes(caseInfo);
                            EntityUtil.Instance.Session.SetDescriptors(caseInfo, descriptorAttributes);
                        }
                    }
                }
                Dictionary<string, string> displayProperties = new Dictionary<string, string>();
                // Only attributes flagged SummaryDisplay are shown. If two share a name, the later
                // value overwrites the earlier.
                foreach (IDataDrivenEntityDescriptorAttribute a in descriptorAttributes)
                {
                    if (a.SummaryDisplay)
                    {
                        displayProperties[a.Name] = a.Value;
                    }
                }
                ShowDisplayProperties(displayProperties);
            }

            /// <summary>
            /// The height is a fixed 21 plus 15 per row, with room for one spare row. With 4 items
            /// that is 21 + 5 × 15 = 96.
            /// </summary>
            private void ShowDisplayProperties(Hashtable displayProperties)
            {
                this.propertiesListView.Items.Clear();
                foreach (string key in displayProperties.Keys)
                {
                    string value = (string)displayProperties[key];
                    this.propertiesListView.Items.Add(new ListViewItem(new string[] { key, value }));
                }
                this.propertiesListView.Size = new Size(this.propertiesListView.Width,
                    21 + ((this.propertiesListView.Items.Count + 1) * 15));
            }
            /// <summary>
            /// Same as the Hashtable overload, sized by the same formula; this is the one used
            /// after a selection.
            /// </summary>
            private void ShowDisplayProperties(Dictionary<string, string> displayProperties)
            {
                this.propertiesListView.Items.Clear();
                foreach (string key in displayProperties.Keys)
                {
                    string value = displayProperties[key];
                    this.propertiesListView.Items.Add(new ListViewItem(new string[] { key, value }));
                }
                this.propertiesListView.Size = new Size(this.propertiesListView.Width,
                    21 + ((this.propertiesListView.Items.Count + 1) * 15));
            }

            /// <summary>
            /// Acts only on a right click with a node selected. It uses the selected node, not the
            /// node under the cursor, and that node must be an InfoTreeNode for the cast to
            /// succeed.
            /// </summary>
            protected void OnPopup(object sender, MouseEventArgs e)
            {
                if (e.Button != MouseButtons.Right)
                {
                    return;
                }
                if (innerTreeView.SelectedNode == null)
                {
                    return;
                }
                InfoTreeNode treeNode = (InfoTreeNode)innerTreeView.SelectedNode;
                ArrayList menuCommands = new ArrayList();
                foreach (CMSMenuCommand cmd in treeNode.MenuCommands)
                {
                    menuCommands.Add(cmd);
                }
                // Client nodes also get the client find commands for their descriptor.
                if (treeNode is ClientTreeNode)
                {
                    ClientTreeNode clientTreeNode = treeNode as ClientTreeNode;
                    menuCommands.AddRange(FindForClientMenuCommandManager.Instance.GetMenuCommands(clientTreeNode.InfoDescriptor as IClientInfoDescriptor));
                }
                ArrayList snapInCommand = SnapInManager.Instance.GetSnapInMenuCommands(treeNode.SnapInObject);
                // The separator is added only when both the node commands and the snap-in commands
                // are non-empty.
                if (snapInCommand.Count > 0 && menuCommands.Count > 0)
                {
                    menuCommands.Add(new SeparatorMenuCommand());
                }
                menuCommands.AddRange(snapInCommand);
                PopupMenu popupMenu = new Ui.MenuCommands.PopupMenu();
                popupMenu.MenuCommands.AddRange(menuCommands);
                // Mouse coordinates are relative to the tree, so they are converted to screen
                // coordinates for the popup.
                popupMenu.TrackPopup(innerTreeView, innerTreeView.PointToScreen(new Point(e.X, e.Y)));

            }

            /// <summary>
            /// Used by the treeview to let the user know that a node has been expanded.
            /// </summary>
            /// <param name="sender">The sender of this event.</param>
            /// <param name="e">The TreeViewCancelEventArgs.</param>
            public void OnExpanded(object sender, TreeViewCancelEventArgs e)
            {
                ((InfoTreeNode)e.Node).Load();
            }

            /// <summary>
            /// Passes the selected node's type name and commands to the desktop. It is skipped when
            /// no desktop parent exists or when the node is not an InfoTreeNode.
            /// </summary>
            public void OnAfterClientSelect(object sender, TreeViewEventArgs e)
            {
                if (Ui.Desktop.DesktopMdiParent.Instance == null)
                {
                    return;
                }

                InfoTreeNode treeNode = e.Node as InfoTreeNode;
                if (treeNode == null)
                {
                    return;
                }
                Ui.Desktop.DesktopMdiParent.Instance.SetOptions(treeNode.GetType().ToString(), treeNode.MenuCommands);
            }

            /// <summary>
            /// Unregisters the sink's notifications. If the handle was never created, the sink is
            /// null and there is nothing to release.
            /// </summary>
            public void Shutdown()
            {
                if (eventSink != null)
                {
                    eventSink.Shutdown();
                }
            }
        }
    }
}
