/*
 * Hosts a practice explorer panel: a tree of clients and their matters shown on the Starred and
 * All tabs, and a Search tab whose grid lists global search results. A presenter injected through
 * the Presenter setter is shared by the view and the nested ExplorerTreeList. All data arrives
 * through presenter calls that take a callback, which then rebuilds tree nodes or rebinds the
 * result grid. The tree list creates its own ClientNode and MatterNode objects through CreateNode,
 * and keeps two ID-keyed dictionaries so change notifications passed in through UpdateData can
 * find the node to edit or delete. Context menus are built on each right-click from shared
 * buttons, offered to other modules through WorkItem event topics, and shown unless cancelled;
 * opening a client or matter goes through the presenter's ActionCatalog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Properties;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using BaseView = LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView;
using Microsoft.Practices.CompositeUI;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraEditors.Repository;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    [SmartPart]
    public partial class PracticeExplorerView : BaseView, IPracticeExplorerView
    {
        /// <summary>
        /// Set once by the Presenter setter; OnLoad and nearly every handler below dereference it,
        /// so the view expects injection before it loads.
        /// </summary>
        private PracticeExplorerViewPresenter _presenter;

        /// <summary>
        /// The four search box buttons are kept in fields so searchButtonEdit_ButtonClick can tell
        /// which one was pressed by comparing references.
        /// </summary>
        private EditorButton searchTargetCombo;
        private EditorButton clearSearchButton;
        private EditorButton executeSearchButton;
        private EditorButton searchTargetGlyph;

        /// <summary>
        /// Button set used by the search grid's context menu. The tree list builds its own separate
        /// instance, so this set's ItemClick handlers act on the grid's focused row, while the
        /// tree's set acts on the tree's focused node.
        /// </summary>
        private ClientContextMenu menu;

        public PracticeExplorerView()
        {
            InitializeComponent();


            // In the EditorButton overload used here, the sixth argument is IsLeft. The target
            // combo therefore sits on the left, the execute and clear buttons stay on the right,
            // and the target glyph is moved left just below. The glyph starts with the clients
            // icon.
            searchButtonEdit.Properties.Buttons.AddRange(new[] 
            {
                executeSearchButton = new EditorButton(ButtonPredefines.Glyph, IconResources.Find_16, null), 
                clearSearchButton = new EditorButton(ButtonPredefines.Right, String.Empty, 13, true, true, false, ImageLocation.MiddleLeft, null),
                searchTargetCombo = new EditorButton(ButtonPredefines.Combo, String.Empty, 8, true, true, true, ImageLocation.MiddleCenter, null),
                searchTargetGlyph = new EditorButton(ButtonPredefines.Glyph, IconResources.Clients_16, null),
            });

            // DevExpress applies an appearance BackColor only when UseBackColor is also set, which
            // gives the target glyph its shaded background.
            searchTargetGlyph.Appearance.BackColor = Color.LightGray;
            searchTargetGlyph.Appearance.Options.UseBackColor = true;
            searchTargetGlyph.IsLeft = true;
            
            InitializeSearchGrid();
        }

        /// <summary>
        /// CAB creates a fresh presenter for this view because of [CreateNew]. The setter links
        /// presenter and view both ways, then gives the tree list the same presenter and a
        /// back-reference to the view, whose barManager it uses for popup menus. Adding the tree
        /// list to the WorkItem's Items lets the container build it and fill its
        /// [ServiceDependency] WorkItem, which its menus use to fire event topics.
        /// </summary>
        [CreateNew]
        public PracticeExplorerViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                explorerTreeList.Presenter = _presenter;
                explorerTreeList.View = this;
                _presenter.WorkItem.Items.Add(explorerTreeList);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In the designer no presenter is injected, so loading stops here.
            if (DesignMode)
                return;

            _presenter.OnViewReady();

            // ListMode already defaults to MyClients and its setter loads only on a change, so
            // this assignment loads nothing by itself; the explicit BrowseClients(false) performs
            // the first load without forcing a reload.
            explorerTreeList.ListMode = PracticeExplorerView.ExplorerTreeList.ListModes.MyClients;
            explorerTreeList.BrowseClients(false);
        }

        /// <summary>
        /// The tree list is a child of the view itself and sits over the tab control, not inside a
        /// tab page. Switching tabs therefore hides it for Search and shows it again for the two
        /// client tabs.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (e.Page == searchTabPage)
            {
                explorerTreeList.Visible = false;
                _presenter.InitSearch();
            }
            else
            {
                explorerTreeList.Visible = true;
                // BringToFront undoes the SendToBack done in PerformSearch, so the tree is drawn
                // above the tab control again.
                explorerTreeList.BringToFront();

                // For Starred, the ListMode setter may already load with reload false when coming
                // from All; LoadMyClients(true) then asks the presenter for a fresh load every
                // time this tab is chosen. For All, only the mode changes, and the setter loads
                // active clients only when the mode actually differs.
                if (e.Page == myClientsTabPage)
                {
                    explorerTreeList.ListMode = PracticeExplorerView.ExplorerTreeList.ListModes.MyClients;
                    explorerTreeList.LoadMyClients(true);
                }
                else if (e.Page == allClientsTabPage)
                    explorerTreeList.ListMode = PracticeExplorerView.ExplorerTreeList.ListModes.AllClients;
            }
        }


        /// <summary>
        /// Fires on every edit, including the clear button's reset to an empty string, so
        /// SearchPattern always mirrors the box text.
        /// </summary>
        private void searchButtonEdit_EditValueChanged(object sender, EventArgs e)
        {
            explorerTreeList.SearchPattern = searchButtonEdit.Text;
        }

        /// <summary>
        /// Builds one check item per search target in the popup menu. Every item shares GroupIndex
        /// 1 and AllowAllUp is false, so the items behave as radio items: checking one unchecks the
        /// rest, and the checked one cannot be unchecked by clicking it. Nothing here clears the
        /// menu first, so each call adds items.
        /// </summary>
        void IPracticeExplorerView.UpdateLookUp(IList<GlobalSearchTarget> searchTargets)
        {
            bool group = true;

            foreach (var item in searchTargets.Select(target => 
            {
                var button = new TargetBarButtonItem(target);
                button.Glyph = target.Glyph;
                button.Caption = target.Name;

                button.AllowAllUp = false;
                button.GroupIndex = 1;
                // Checked is set before the handler below is attached, so the default target's
                // glyph is not copied to the search box; the box keeps the clients icon until the
                // user checks a target.
                button.Checked = target.DefaultSelected;

                return button;
            }))
            {
                // Unchecking also raises CheckedChanged; only the newly checked item updates the
                // glyph beside the search text.
                item.CheckedChanged += (object s, ItemClickEventArgs e) => 
                { 
                    var targetItem = (TargetBarButtonItem)e.Item;
                    if (targetItem.Checked)
                    {
                        searchTargetGlyph.Image = targetItem.Glyph;
                    }
                };

                // BeginGroup is true only for the first item, drawing one separator above the
                // whole list.
                searchTargetsPopupMenu.AddItem(item).BeginGroup = group;
                group = false;
            }
        }

        void IPracticeExplorerView.UpdateData(ChangedEventArgs<Client> e)
        {
		    // Added clients reach the tree only while the All tab is selected; on Starred or
		    // Search the addition is dropped. Modifications and deletions always go through, and
		    // the tree list ignores clients it has no node for.
		    if (e.ChangeType == ChangedEventType.Added && tabControl.SelectedTabPage != allClientsTabPage)
		        return;

		    explorerTreeList.UpdateData(e);
        }

        void IPracticeExplorerView.UpdateData(ChangedEventArgs<Matter> e)
        {
            // Matter changes are always forwarded; the tree list ignores matters whose client or
            // node it has not loaded.
            explorerTreeList.UpdateData(e);
        }

        void IPracticeExplorerView.UpdateStarredClients()
        {
            // reload the My Clients list
            explorerTreeList.LoadMyClients(true);
        }

        private void explorerTreeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
        }

        private void searchButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Clicking either the target glyph or its combo arrow opens the target menu at the
            // cursor position.
            if (e.Button == searchTargetGlyph || e.Button == searchTargetCombo)
            {
                searchTargetsPopupMenu.ShowPopup(Control.MousePosition);
            }
            else if (e.Button == clearSearchButton)
            {
                searchButtonEdit.Text = "";
                // Clearing does not leave the current tab; the forced reload rebuilds the tree
                // list for its current mode, even while it is hidden behind the Search tab.
                explorerTreeList.BrowseClients(true);
            }
            else if(e.Button == executeSearchButton)
            {
                PerformSearch();
            }
        }

        private void searchButtonEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                PerformSearch();
            }
        }

        /// <summary>
        /// Switches to the Search tab before collecting targets, so results always appear on that
        /// page. Return in the box and the execute button both end up here.
        /// </summary>
        private void PerformSearch()
        {
            // BEGIN Switch to search tab page
            tabControl.SelectedTabPage = searchTabPage;

            // NOTE: This next bit of code is to ensure that the focus is on the search tab page
            // before the search tree is sent to the back! We do it this way because of an oddity/bug
            // with the device express layout manager
            explorerTreeList.SendToBack();
            // END Switch to search tab page

            var selected = (from BarItemLink link in searchTargetsPopupMenu.ItemLinks select link.Item)
                    .OfType<TargetBarButtonItem>()
                    .Where<TargetBarButtonItem>(button => button.Down).Select(button => button.Target).ToArray();

            // The query above walks the popup menu's links, keeps only TargetBarButtonItem entries
            // that are down and takes their Target; with nothing checked, an empty array is sent.
            // The callback replaces the binding source's DataSource with the returned page, which
            // rebinds the result grid.
            _presenter.Search(selected, searchButtonEdit.Text, (PagedList<GlobalSearchResult> results) =>
            {
                resultBindingSource.DataSource = results;
            });
        }

        /// <summary>
        /// Only hooks handlers; the buttons themselves are placed by resultsGridView_ShowGridMenu,
        /// which adds them to a new popup menu each time. The refresh button of this set is not
        /// wired.
        /// </summary>
        private void InitializeSearchGrid()
        {
            menu = new ClientContextMenu();

            menu.openMatterBarButton.ItemClick += openMatterBarButton_ItemClick;
            menu.openClientBarButton.ItemClick += openClientBarButton_ItemClick;
            menu.addStarBarButton.ItemClick += addStarBarButton_ItemClick;
            menu.removeStarBarButton.ItemClick += removeStarBarButton_ItemClick;
            menu.newMatterBarButton.ItemClick += newMatterBarButton_ItemClick;
            menu.newClientBarButton.ItemClick += newClientBarButton_ItemClick;
        }

        private void newClientBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.CreateClient();
        }

        private void newMatterBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Acts on the grid's focused row; rows whose Target is not a FormattedClient, such as
        /// matters, are ignored. Unlike the tree list's handler, no list is reloaded here.
        /// </summary>
        private void removeStarBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            var currentRow = (GlobalSearchResult)resultsGridView.GetRow(resultsGridView.FocusedRowHandle);
            if (!(currentRow.Target is FormattedClient))
                return;

            _presenter.ClientRemoveStar((FormattedClient)currentRow.Target);
        }

        /// <summary>
        /// Same row and type check as removing a star; the presenter does the starring and the grid
        /// is not refreshed here.
        /// </summary>
        private void addStarBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            var currentRow = (GlobalSearchResult)resultsGridView.GetRow(resultsGridView.FocusedRowHandle);
            if (!(currentRow.Target is FormattedClient))
                return;

            _presenter.ClientAddStar((FormattedClient)currentRow.Target);
        }

        /// <summary>
        /// Both open buttons share OpenNodeItem, which decides by the focused row's Target type
        /// rather than by which button was clicked.
        /// </summary>
        private void openClientBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenNodeItem();
        }

        private void openMatterBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenNodeItem();
        }

        /// <summary>
        /// Check item that carries its GlobalSearchTarget, so PerformSearch can recover the chosen
        /// targets from the popup menu's links.
        /// </summary>
        private class TargetBarButtonItem : BarCheckItem
        {
            public TargetBarButtonItem(GlobalSearchTarget searchTarget)
            {
                Target = searchTarget;
            }

            public GlobalSearchTarget Target { get; set; }
        }

        /// <summary>
        /// Opens the focused result through the presenter's ActionCatalog, passing the parent
        /// WorkItem and the entity ID: matters by MatterID, clients by ClientID. Any other target
        /// type does nothing.
        /// </summary>
        private void OpenNodeItem()
        {
            var currentRow = (GlobalSearchResult)resultsGridView.GetRow(resultsGridView.FocusedRowHandle);

            if (currentRow.Target is FormattedMatter)
            {
                var matter = (FormattedMatter)currentRow.Target;
                _presenter.ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem.Parent, this, matter.MatterID);
            }
            else if (currentRow.Target is FormattedClient)
            {
                var client = (FormattedClient)currentRow.Target;
                _presenter.ActionCatalog.Execute("O:BusinessCore.EditClient", WorkItem.Parent, this, client.ClientID);
            }
        }

        /// <summary>
        /// Runs when the grid asks for a menu; anything but a right-click in a row cell is ignored.
        /// A new PopupMenu bound to barManager is built each time from the shared buttons, then the
        /// matching event topic is fired so subscribers can add items or set Cancel. The menu is
        /// shown at the cursor only if args was built and not cancelled.
        /// </summary>
        private void resultsGridView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            var gridMenuArgs = e;
            if (!gridMenuArgs.HitInfo.InRowCell) return;
            var view = resultsGridView;
            var currentRow = view.GetFocusedRow() as GlobalSearchResult;

		    // GetSelectedRows returns row handles, each mapped back to its GlobalSearchResult;
		    // anything that is not a result becomes null through the as cast.
		    var selectedRows = view.GetSelectedRows().Select(row => view.GetRow(row) as GlobalSearchResult).ToList();

            if (selectedRows == null || selectedRows.Count == 0) return;

		    // This local menu shadows the menu field, which is why the shared buttons are reached
		    // through this.menu below.
		    var menu = new PopupMenu();
		    menu.Manager = barManager;
		    menu.ClearLinks();

            ContextMenuEventArgs args = null;
            // a single Client or Matter object
            if (currentRow.Target is FormattedClient)
            {
                menu.AddItems(new BarItem[] { this.menu.openClientBarButton });
                var client = (FormattedClient) currentRow.Target;
                // The star item offered follows the presenter's current starred state: Remove Star
                // for a starred client, Add Star otherwise, separated from Open Client by a group
                // line.
                if (_presenter.ClientIsStarred(client))
                {
                    menu.AddItem(this.menu.removeStarBarButton).BeginGroup = true;
                }
                else
                {
                    menu.AddItem(this.menu.addStarBarButton).BeginGroup = true;
                }
		        args = new ContextMenuEventArgs(menu, (FormattedClient) currentRow.Target);
                WorkItem.EventTopics["BusinessCore.ClientContextMenuRequested"].Fire(this, args);
            }
            else if (currentRow.Target is FormattedMatter)
            {
                menu.AddItems(new BarItem[] { this.menu.openMatterBarButton });
                args = new ContextMenuEventArgs(menu, (FormattedMatter) currentRow.Target);
                WorkItem.EventTopics["BusinessCore.MatterContextMenuRequested"].Fire(this, args);
            }
            else
            {
                // Targets that are neither client nor matter get no built-in items; the selected
                // results go out through GlobalSearchResultContextMenuRequested, and subscribers
                // decide what the menu holds.
                if (selectedRows.Count > 0)
                {
                    args = new ContextMenuEventArgs(menu, selectedRows.ToArray());
                } 
                else
                {
                    args = new ContextMenuEventArgs(menu, currentRow);
                }

                WorkItem.EventTopics["GlobalSearchResultContextMenuRequested"].Fire(this, args);
            }

		    if (args != null && !args.Cancel)
            {
                menu.ShowPopup(Control.MousePosition);
            }
        }

	    private void resultsGridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
	    {
	    }
    	
        private void resultsGridView_DoubleClick(object sender, EventArgs e)
        {
            // Same dispatch as OpenNodeItem, but returns early when no row is focused and GetRow
            // yields null.
            GlobalSearchResult currentRow = (GlobalSearchResult)resultsGridView.GetRow(resultsGridView.FocusedRowHandle);
            if (currentRow == null) return;

            if (currentRow.Target is FormattedClient)
            {
                var client = (FormattedClient) currentRow.Target;
                _presenter.ActionCatalog.Execute("O:BusinessCore.EditClient", WorkItem.Parent, this, client.ClientID);
            }
            else if (currentRow.Target is FormattedMatter)
            {
                var matter = (FormattedMatter)currentRow.Target;
                _presenter.ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem.Parent, this, matter.MatterID);
            }
        }

        #region ExplorerTreeList
        /// <summary>
        /// Unbound TreeList holding clients at the root and their matters one level below. It
        /// caches nodes by ClientID and MatterID so change events can reach them. Every menu
        /// handler reads FocusedNode, which is why a right-click first moves focus to the clicked
        /// node.
        /// </summary>
        class ExplorerTreeList : TreeList
        {
            public enum ListModes { MyClients, AllClients }
            /// <summary>
            /// Starts as MyClients, matching the setting in InitializeComponent, so that assignment
            /// and the one in OnLoad change nothing and trigger no load.
            /// </summary>
            private ListModes listMode = ListModes.MyClients;

            private PracticeExplorerViewPresenter _presenter;

            /// <summary>
            /// Indexes 0, 1 and 2 hold the matter, client and starred-client icons; MatterNode and
            /// ClientNode return these indexes from their ImageIndex overrides.
            /// </summary>
            ImageList imageList;
            /// <summary>
            /// Maps MatterID to its node; internal because ClientNode.AppendMatter registers each
            /// new matter node here.
            /// </summary>
            internal IDictionary<long, MatterNode> matterNodes;
            /// <summary>
            /// Maps ClientID to its root node; filled by AppendClient and emptied whenever a client
            /// list is rebuilt.
            /// </summary>
            IDictionary<long, ClientNode> clientNodes;
            private ClientContextMenu menu;

            private TreeListNode savedFocusedNode;

            /// <summary>
            /// The menu and dictionaries are created before InitializeComponents, which wires that
            /// menu's buttons.
            /// </summary>
            public ExplorerTreeList()
            {
                menu = new ClientContextMenu();
                matterNodes = new Dictionary<long, MatterNode>();
                clientNodes = new Dictionary<long, ClientNode>();
                InitializeComponents();
            }

            private void InitializeComponents()
            {
                imageList = new ImageList();
                imageList.ColorDepth = ColorDepth.Depth32Bit;
                imageList.TransparentColor = Color.Transparent;
                imageList.Images.Add(IconResources.Matters_16);
                imageList.Images.Add(IconResources.Clients_16);
                imageList.Images.Add(IconResources.Client_Starred_16);
                // SelectImageList is the list that the nodes' ImageIndex and SelectImageIndex
                // values refer to.
                SelectImageList = imageList;


                menu.openMatterBarButton.ItemClick += openMatterBarButton_ItemClick;
                menu.openClientBarButton.ItemClick += openClientBarButton_ItemClick;
                menu.addStarBarButton.ItemClick += addStarBarButton_ItemClick;
                menu.removeStarBarButton.ItemClick += removeStarBarButton_ItemClick;
                menu.newMatterBarButton.ItemClick += newMatterBarButton_ItemClick;
                menu.newClientBarButton.ItemClick += newClientBarButton_ItemClick;
                menu.refreshBarButton.ItemClick += refreshBarButton_ItemClick;
            }

            private void refreshBarButton_ItemClick(object sender, ItemClickEventArgs e)
            {
                // Reloads the current mode's list with a forced reload, which rebuilds every root
                // node and drops any matters already loaded under them.
                BrowseClients(true);
            }

            /// <summary>
            /// Offers the new matter to the focused client, or to the client of the focused matter;
            /// with nothing focused the presenter is given null.
            /// </summary>
            private void newMatterBarButton_ItemClick(object sender, ItemClickEventArgs e)
            {
                if (FocusedNode is ClientNode)
                {
                    _presenter.CreateMatter(((ClientNode) FocusedNode).Client);
                }
                else if (FocusedNode is MatterNode)
                {
                    _presenter.CreateMatter(((MatterNode) FocusedNode).Matter.Client);
                }
                else
                {
                    _presenter.CreateMatter(null);
                }
            }

            private void newClientBarButton_ItemClick(object sender, ItemClickEventArgs e)
            {
                _presenter.CreateClient();
            }

            /// <summary>
            /// Filled by the container when the view adds this list to its WorkItem's Items. It is
            /// used for event topics and as the source of WorkItem.Parent when opening items.
            /// </summary>
            [ServiceDependency]
            public WorkItem WorkItem { get; set; }

            public PracticeExplorerViewPresenter Presenter
            {
                get { return _presenter; }
                set { _presenter = value; }
            }
            
            public PracticeExplorerView View { get; set; }

            /// <summary>
            /// Only a plain right-click in Normal state counts: no modifier keys, and the tree not
            /// busy with a drag or edit. A hit on a cell first moves focus to that node, because
            /// the menu handlers act on FocusedNode. The menu is then filled, offered to other
            /// modules through the client or matter event topic, and shown unless a subscriber sets
            /// Cancel.
            /// </summary>
            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);

		        // View must already be set, which the view's Presenter setter does, because this
		        // menu is bound to the view's barManager. It is created on every mouse-up, before
		        // the button is checked.
		        PopupMenu contextMenu = new PopupMenu(View.barManager);

                TreeList treeList = this;

                if (e.Button == MouseButtons.Right && ModifierKeys == 0 && treeList.State == TreeListState.Normal)
                {
                    Point pt = treeList.PointToClient(MousePosition);

                    TreeListHitInfo hitInfo = treeList.CalcHitInfo(pt);
                    if (hitInfo.HitInfoType == HitInfoType.Cell)
                    {
                        savedFocusedNode = treeList.FocusedNode;
                        treeList.FocusedNode = hitInfo.Node;

                        ExplorerNode node = (ExplorerNode)treeList.FocusedNode;

				        contextMenu.ClearLinks();

                        ContextMenuEventArgs args = null;
                        if (node is ClientNode)
                        {
                            contextMenu.AddItems(new BarItem[] {menu.openClientBarButton});
                            FormattedClient client = ((ClientNode) node).Client;
                            if (_presenter.ClientIsStarred(client))
                            {
                                contextMenu.AddItem(menu.removeStarBarButton).BeginGroup = true;
                            } else
                            {
                                contextMenu.AddItem(menu.addStarBarButton).BeginGroup = true;
                            }
				            args = new ContextMenuEventArgs(contextMenu, client);
                            WorkItem.EventTopics["BusinessCore.ClientContextMenuRequested"].Fire(this, args);
                            // Items added after firing the topic appear below anything subscribers
                            // added, with New Client starting a new group.
                            contextMenu.AddItem(menu.refreshBarButton);
                            contextMenu.AddItem(menu.newClientBarButton).BeginGroup = true;
                            contextMenu.AddItem(menu.newMatterBarButton);
                        } else if (node is MatterNode)
                        {
                            contextMenu.AddItems(new BarItem[] {menu.openMatterBarButton});
				            args = new ContextMenuEventArgs(contextMenu, ((MatterNode)node).Matter);
                            WorkItem.EventTopics["BusinessCore.MatterContextMenuRequested"].Fire(this, args);
                            contextMenu.AddItem(menu.newMatterBarButton);
                        }

				        if (! args.Cancel)
                        {
                            contextMenu.ShowPopup(MousePosition);
                        }
                    }
                }
            }

            /// <summary>
            /// Does not call the base handler; a double-click only opens the focused client or
            /// matter.
            /// </summary>
            protected override void OnDoubleClick(EventArgs e)
            {
                OpenNodeItem();
            }

            /// <summary>
            /// Right expands the focused node. Left collapses it or, when it is already collapsed
            /// and has a parent, moves to the parent and collapses that, so Left on a matter folds
            /// its client. Enter opens the item. Only other keys reach the base TreeList, which
            /// never sees these three.
            /// </summary>
            protected override void OnKeyDown(KeyEventArgs e)
            {
                if (FocusedNode == null) return;
                if (e.KeyCode == Keys.Right)
                {
                    FocusedNode.Expanded = true;
                }
                else if (e.KeyCode == Keys.Left)
                {
                    if (!FocusedNode.Expanded && FocusedNode.ParentNode != null)
                    {
                        FocusedNode = FocusedNode.ParentNode;
                    }
                    FocusedNode.Expanded = false;
                }
                else if (e.KeyCode == Keys.Enter)
                {
                    OpenNodeItem();
                }
                else
                {
                    base.OnKeyDown(e);
                }
            }

            private void openClientBarButton_ItemClick(object sender, ItemClickEventArgs e)
            {
                OpenNodeItem();
            }

            private void openMatterBarButton_ItemClick(object sender, ItemClickEventArgs e)
            {
                OpenNodeItem();
            }

            /// <summary>
            /// Same dispatch as the view's OpenNodeItem, but by the focused node's type; with no
            /// node focused neither branch runs.
            /// </summary>
            private void OpenNodeItem()
            {
                if (FocusedNode is MatterNode)
                {
                    _presenter.ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem.Parent, this, ((MatterNode)FocusedNode).Matter.MatterID);
                }
                else if (FocusedNode is ClientNode)
                {
                    _presenter.ActionCatalog.Execute("O:BusinessCore.EditClient", WorkItem.Parent, this, ((ClientNode)FocusedNode).Client.ClientID);
                }
            }

            /// <summary>
            /// Called by AppendNode to create each node. Root nodes become ClientNode in either
            /// list mode, and children of a ClientNode become MatterNode; the casts in AppendClient
            /// and AppendMatter rely on this.
            /// </summary>
            protected override TreeListNode CreateNode(int nodeID, TreeListNodes owner, object tag)
            {
                if (owner.ParentNode == null)
                {
                    if (listMode == ListModes.AllClients || listMode == ListModes.MyClients)
                        return new ClientNode(nodeID, owner);
                    else
                        return base.CreateNode(nodeID, owner, tag);
                }
                if (owner.ParentNode != null && owner.ParentNode is ClientNode)
                    return new MatterNode(nodeID, owner);

                return base.CreateNode(nodeID, owner, tag);
            }
	
            private void removeStarBarButton_ItemClick(object sender, ItemClickEventArgs e)
            {
                // Skips matter nodes, and clients whose ClientID is 0.
                if (!(FocusedNode is ClientNode))
                    return;

                var clientNode = (ClientNode) FocusedNode;

                if (clientNode.Client.ClientID == 0)
                    return;

                _presenter.ClientRemoveStar(clientNode.Client);
                // Removing a star reloads the current list, so the client leaves the Starred list.
                BrowseClients(true);
            }

            private void addStarBarButton_ItemClick(object sender, ItemClickEventArgs e)
            {
                // Same guards as removing a star. Instead of reloading, Refresh repaints, so
                // ClientNode's ImageIndex is read from the presenter again and switches to the
                // starred icon.
                if (!(FocusedNode is ClientNode))
                    return;

                var clientNode = (ClientNode)FocusedNode;

                if (clientNode.Client.ClientID == 0)
                    return;

                _presenter.ClientAddStar(clientNode.Client);
                Refresh();
            }

            /// <summary>
            /// Changing the mode loads the matching list with reload false, but only once a
            /// presenter is set; InitializeComponent assigns this while _presenter is still null.
            /// </summary>
            public ListModes ListMode
            {
                get { return listMode; }
                set
                {
                    if (listMode != value)
                    {
                        listMode = value;
                        if (_presenter != null)
                            BrowseClients(false);
                    }
                }
            }

            public string SearchPattern { get; set; }
            // MyClients or AllClients
            public void BrowseClients(bool reload)
            {
                // All maps to LoadActiveClients and Starred (MyClients) to LoadMyClients; reload
                // is passed through to the presenter unchanged.
                if (listMode == ListModes.AllClients)
                {
                    LoadActiveClients(reload);
                }
                else if (listMode == ListModes.MyClients)
                {
                    LoadMyClients(reload);
                }
            }

            public void LoadMyClients(bool reload)
            {
                // The presenter delivers the starred clients to this callback, which rebuilds
                // every root node. BeginUnboundLoad batches the changes, and the finally block
                // ends the batch even if appending throws, so the tree is never left in load mode.
                _presenter.LoadMyClients(null, reload, (PagedList<FormattedClient> clients) =>
                {
                    try
                    {
                        BeginUnboundLoad();

                        // This removes all nodes, and clientNodes is emptied along with them.
                        ClearNodes();
                        clientNodes.Clear();
                        foreach (FormattedClient client in clients)
                        {
                            AppendClient(client);
                        }
                        Refresh();
                    }
                    finally
                    {
                        EndUnboundLoad();
                    }
                });
            }

            public void LoadActiveClients(bool reload)
            {
                // Same rebuild as LoadMyClients for the active client list, except that Refresh
                // runs after EndUnboundLoad rather than inside the batch.
                _presenter.LoadActiveClients(null, reload, (PagedList<FormattedClient> clients) =>
                {
                    try
                    {
                        BeginUnboundLoad();

                        ClearNodes();
                        clientNodes.Clear();
                        foreach (FormattedClient client in clients)
                        {
                            AppendClient(client);
                        }
                    }
                    finally
                    {
                        EndUnboundLoad();
                    }
                    Refresh();
                });
            }

            /// <summary>
            /// AppendNode with a null parent goes through CreateNode, which returns a ClientNode at
            /// the root. The node is cached under its ClientID, where a second client with the same
            /// ID replaces the entry. It is marked as having children so an expand button shows
            /// before any matters load.
            /// </summary>
            private void AppendClient(FormattedClient client)
            {
                ClientNode clientNode = (ClientNode)AppendNode(client, null);
                clientNodes[client.ClientID] = clientNode;
                clientNode.Client = client;
                clientNode.HasChildren = true;
            }

            /// <summary>
            /// Added matters go under their client's node only if that client is loaded. Modified
            /// matters leave the tree once their status is no longer InProgress, while the cached
            /// node still receives the new data. Deleted matters are removed if cached.
            /// </summary>
            public void UpdateData(ChangedEventArgs<Matter> matterChange)
            {
                if (matterChange.ChangeType == ChangedEventType.Added)
                {
                    // do we have this client cached?
                    if (!clientNodes.ContainsKey(matterChange.Entity.ClientID)) return;

                    ClientNode clientNode = clientNodes[matterChange.Entity.ClientID];

                    clientNode.AppendMatter(new FormattedMatter(matterChange.Entity));
                }
                else if (matterChange.ChangeType == ChangedEventType.Modified)
                {
                    if (!matterNodes.ContainsKey(matterChange.Entity.MatterID)) return;
                    // A loaded matter whose status moves from InProgress to any other value is
                    // removed from the tree; a change that keeps it InProgress only replaces its
                    // data and text.
                    if (matterChange.Entity.Status != (short)LANBEREX.BusinessCore.Interface.Constants.MatterStatusType.InProgress)
                    {
                        DeleteNode(matterNodes[matterChange.Entity.MatterID]);
                    }
                    matterNodes[matterChange.Entity.MatterID].Matter = new FormattedMatter(matterChange.Entity);
                }
                else if (matterChange.ChangeType == ChangedEventType.Deleted)
                {
                    if (!matterNodes.ContainsKey(matterChange.Entity.MatterID)) return;
                    DeleteNode(matterNodes[matterChange.Entity.MatterID]);
                }
            }

            /// <summary>
            /// Added clients are always appended here; the view decides whether to call this.
            /// Modified clients get a new FormattedClient, whose setter rewrites the node text.
            /// Deleted clients lose their node and, with it, their matter nodes.
            /// </summary>
            public void UpdateData(ChangedEventArgs<Client> clientChange)
            {
                if (clientChange.ChangeType == ChangedEventType.Added)
                {
                    AppendClient(new FormattedClient(clientChange.Entity));
                }
                else if (clientChange.ChangeType == ChangedEventType.Modified)
                {
                    if (!clientNodes.ContainsKey(clientChange.Entity.ClientID)) return;
                    clientNodes[clientChange.Entity.ClientID].Client = new FormattedClient(clientChange.Entity);
                }
                else if (clientChange.ChangeType == ChangedEventType.Deleted)
                {
                    if (!clientNodes.ContainsKey(clientChange.Entity.ClientID)) return;
                    DeleteNode(clientNodes[clientChange.Entity.ClientID]);
                }
            }
        }


        /// <summary>
        /// Base for tree nodes. The indexer returns NodeText for every column, which is how the
        /// caption column bound to NodeText shows client names and matter labels without a data
        /// source. Writes still go to the base storage.
        /// </summary>
        private abstract class ExplorerNode : TreeListNode
        {
            public const string ColumnID_Name = "NodeText";

            public ExplorerNode(int id, TreeListNodes owner)
                : base(id, owner)
            {
            }

            protected abstract string NodeText { get; }

            /// <summary>
            /// No-op hook; ClientNode overrides it to load its matters on the first call.
            /// </summary>
            public virtual void Expand()
            {
            }

            public override object this[object columnID]
            {
                get
                {
                    return NodeText;
                }
                set { base[columnID] = value; }
            }
        }


        /// <summary>
        /// Root node for one client; HasChildren is set at construction so it always shows an
        /// expand button.
        /// </summary>
        private class ClientNode : ExplorerNode
        {
            public ClientNode(int id, TreeListNodes owner)
                : base(id, owner)
            {
                HasChildren = true;
            }
            
            protected override string NodeText
            {
                get { return Client != null ? Client.FullName : null; }
            }

            /// <summary>
            /// Guards Expand so matters are requested at most once per node.
            /// </summary>
            bool hasExpanded = false;

            FormattedClient client;

            /// <summary>
            /// Replacing the client rewrites the stored NodeText value; assigning the same
            /// reference again changes nothing.
            /// </summary>
            public virtual FormattedClient Client
            {
                get { return client; }
                set
                {
                    if (client != value)
                    {
                        client = value;
                        SetValue(ExplorerNode.ColumnID_Name, NodeText);
                    }
                }
            }

            /// <summary>
            /// Recomputed on every read from the presenter's starred state, so any stored value is
            /// ignored: index 2, the starred icon, for a starred client, otherwise 1. A node
            /// without a client shows 1.
            /// </summary>
            public override int ImageIndex { 
                get { 
                    return (Client != null && ((ExplorerTreeList)TreeList).Presenter.ClientIsStarred(Client)) 
                               ? 2 : 1; 
                }
                set { base.ImageIndex = value; }
            }

            /// <summary>
            /// Same rule as ImageIndex, so a selected client keeps its starred or plain icon.
            /// </summary>
            public override int SelectImageIndex
            {
                get
                {
                    return (Client != null && ((ExplorerTreeList)TreeList).Presenter.ClientIsStarred(Client)) 
                               ? 2 : 1;
                }
                set
                {
                    base.SelectImageIndex = value;
                }
            }

            /// <summary>
            /// Requests the client's matters and marks the node expanded right away, before the
            /// callback runs, so a second call while the load is pending starts no further request.
            /// The callback clears any child nodes, appends each matter, repaints and refocuses
            /// this client.
            /// </summary>
            public override void Expand()
            {
                if (hasExpanded) return;

                ((ExplorerTreeList) TreeList).Presenter.LoadMatters(Client, (PagedList<FormattedMatter> matters) =>
                                                       {
                                                           Nodes.Clear();
                                                           foreach (FormattedMatter matter in matters)
                                                           {
                                                               AppendMatter(matter);
                                                           }
                                                           TreeList.Refresh();
                                                           TreeList.FocusedNode = this;
                                                       });
                hasExpanded = true;
            }

            /// <summary>
            /// Keeps the node's expanded state across AppendNode, links the matter back to this
            /// node's client, and registers the node in the tree's matterNodes so matter change
            /// events can find it. The cast holds because CreateNode makes children of a ClientNode
            /// into MatterNode.
            /// </summary>
            public void AppendMatter(FormattedMatter matter)
            {
                bool newExpanded = Expanded;
                MatterNode matterNode = (MatterNode) TreeList.AppendNode(matter, this);
                matterNode.Matter = matter;
                matter.Client = Client;

                ((ExplorerTreeList) TreeList).matterNodes[matter.MatterID] = matterNode;

                Expanded = newExpanded;
            }
        }

        /// <summary>
        /// Leaf node for one matter; it never shows an expand button and always uses icon 0.
        /// </summary>
        private class MatterNode : ExplorerNode
        {
            public MatterNode(int id, TreeListNodes owner)
                : base(id, owner)
            {
            }

            protected override string NodeText
            {
                // For example, MatterNumber 1042 and Details "Lease" give "1042: Lease"; with no
                // matter the text is null.
                get { return Matter != null ? string.Format("{0}: {1}", Matter.MatterNumber, Matter.Details) : null; }
            }

            FormattedMatter formattedMatter;

            /// <summary>
            /// On a new matter the node subscribes to its PropertyChanged. The handler returns if
            /// the node is no longer in a tree. Otherwise it marshals to the UI thread with Invoke,
            /// repaints while keeping the focused node, and rewrites the node text from the changed
            /// matter.
            /// </summary>
            public FormattedMatter Matter
            {
                get { return formattedMatter; }
                set
                {
                    if (formattedMatter != value)
                    {
                        formattedMatter = value;
                        formattedMatter.PropertyChanged += delegate(object s1, PropertyChangedEventArgs e1)
                                                               {
                                                                   var treeList = TreeList;
                                                                   if (treeList == null) return;
                                                                   treeList.Invoke(new System.Action(() =>
                                                                   {
                                                                       // TreeList is checked again inside Invoke because
                                                                       // the node may have left the tree between the event
                                                                       // and the marshalled call.
                                                                       if (TreeList != null)
                                                                       {
                                                                           TreeListNode focusedNode = TreeList.FocusedNode;
                                                                           TreeList.Refresh();
                                                                           TreeList.FocusedNode = focusedNode;
                                                                       }
                                                                       SetValue(ExplorerNode.ColumnID_Name, NodeText);
                                                                   }));
                                                               };
                    }
                }
            }

            /// <summary>
            /// Always false regardless of what is set, so matters never show an expand button.
            /// </summary>
            public override bool HasChildren
            {
                get { return false; }
                set { base.HasChildren = value; }
            }

            public override int ImageIndex
            {
                get { return 0; }
                set { base.ImageIndex = value; }
            }

            public override int SelectImageIndex
            {
                get { return 0; }
                set { base.SelectImageIndex = value; }
            }
        }
        #endregion




        /// <summary>
        /// Plain holder for seven bar buttons built in code. Each instance makes its own buttons,
        /// so the view and the tree list never share one, and each wires its own click handlers.
        /// </summary>
        private class ClientContextMenu
        {
            public BarButtonItem openMatterBarButton = new BarButtonItem();
            public BarButtonItem openClientBarButton = new BarButtonItem();
            public BarButtonItem newClientBarButton = new BarButtonItem();
            public BarButtonItem addStarBarButton = new BarButtonItem();
            public BarButtonItem removeStarBarButton = new BarButtonItem();
            public BarButtonItem newMatterBarButton = new BarButtonItem();
            public BarButtonItem refreshBarButton = new BarButtonItem();

            public ClientContextMenu()
            {
                openMatterBarButton.Caption = "Open Matter";
                openMatterBarButton.Glyph = IconResources.Matter_Select_16;
                openMatterBarButton.Id = 4;
                openMatterBarButton.Name = "openMatterBarButton";

                openClientBarButton.Caption = "Open Client";
                openClientBarButton.Glyph = IconResources.Client_Open_16;
                openClientBarButton.Id = 5;
                openClientBarButton.Name = "openClientBarButton";

                addStarBarButton.AllowAllUp = true;
                addStarBarButton.Caption = "Add Star";
                addStarBarButton.Id = 8;
                addStarBarButton.Name = "addStarBarButton";

                removeStarBarButton.AllowAllUp = true;
                removeStarBarButton.Caption = "Remove Star";
                removeStarBarButton.Id = 9;
                removeStarBarButton.Name = "removeStarBarButton";

                newClientBarButton.AllowAllUp = true;
                newClientBarButton.Caption = "Add New Client...";
                newClientBarButton.Id = 10;
                newClientBarButton.Glyph = IconResources.Client_New_16;
                newClientBarButton.Name = "newClientBarButton";

                newMatterBarButton.AllowAllUp = true;
                newMatterBarButton.Caption = "Add New Matter...";
                newMatterBarButton.Id = 11;
                newMatterBarButton.Glyph = IconResources.Matter_New_16;
                newMatterBarButton.Name = "newMatterBarButton";

                refreshBarButton.AllowAllUp = true;
                refreshBarButton.Caption = "Refresh";
                refreshBarButton.Id = 12;
                refreshBarButton.Glyph = IconResources.Refresh_16;
                refreshBarButton.Name = "refreshBarButton";
            }
        }
    }
}
