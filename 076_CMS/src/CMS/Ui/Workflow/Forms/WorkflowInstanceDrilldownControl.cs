/*
 * A WinForms user control that shows workflow instances in a DevExpress tree list, with child
 * instances nested under their parent instance and rows filtered by four show flags. It keeps a
 * flat list of every instance it has been given, while the tree holds only those that pass
 * IsShowing. Add, Remove and Update keep the list and the tree in step, and changing a flag
 * rebuilds the tree from the list through Reload. A parent missing from the tree is fetched from
 * the workflow session and added before its child. Selection changes raise
 * SelectedInstanceChanged, a right click builds a context menu from a freshly fetched copy of the
 * selected instance, and the column layout is saved to and restored from an XML file under the
 * preference folders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Workflow;

using CMS.Ui.Preference;
using CMS.Ui.Doc.Images;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Workflow.MenuCommands;

namespace CMS.Ui.Workflow.Forms
{
	/// <summary>WorkflowInstanceDrilldownControl</summary>
	public class WorkflowInstanceDrilldownControl : UserControl
	{
	#region Static final strings
		// The Columns - used in custom initialization and maintained here in one place for easy renaming without searching all over the file
		private static string NAME		= "Name";
		/// <summary>
		/// Each of these strings is used as a column's Name, FieldName and Caption, and also as the
		/// key in SetValue calls, so changing one value renames all of them together.
		/// </summary>
		private static string WORKFLOW_TEMPLATE	= "Workflow";
		private static string USER		= "User";
		private static string STATUS		= "Status";
		private static string DATE		= "Date";
	#endregion
	#region Public Tree List Accessors
		/// <summary>InnerTreeListView</summary>
		public TreeList InnerTreeListView { get { return treeListView; } }
	#endregion
	#region WorkflowInstance Actions
		/// <summary>WorkflowInstanceEvent</summary>
		public delegate void WorkflowInstanceEvent(object sender, WorkflowInstanceInfo wiInfo);
		/// <summary>SelectedInstanceChanged</summary>
		[field: NonSerialized]
		public event WorkflowInstanceEvent SelectedInstanceChanged;
		/// <summary>RefreshInvoked</summary>
		[field: NonSerialized]
		public event EventHandler RefreshInvoked;
	#endregion
	#region Public properties
		/// <summary>ShowDocuments</summary>
		public bool ShowDocuments
		{
		    get { return showDocuments; }
		    
            set 
			{
                showDocuments = value;
				// Rebuilds the tree from the flat list so that instances hidden or revealed by the
				// new flag value appear or disappear; if nothing has been added yet, Reload
				// returns at once.
				Reload();
			}
		}
		/// <summary>ShowClients</summary>
		public bool ShowClients
		{
		    get { return showClients; }
		    
            set 
			{
                showClients = value;
				// Same rebuild as ShowDocuments, applied to instances whose source object is a
				// client descriptor.
				Reload();
			}
		}
		/// <summary>ShowCases</summary>
		public bool ShowCases
		{
		    get { return showCases; }
		    
            set 
			{
                showCases = value;
				// Same rebuild as ShowDocuments, applied to instances whose source object is a
				// case descriptor.
				Reload();
			}
		}
		/// <summary>ShowClosed</summary>
		public bool ShowClosed
		{
		    get { return showClosed; }
		    
            set 
			{
                showClosed = value;
				// Same rebuild as ShowDocuments, applied to instances in the Closed state.
				Reload();
			}
		}
	#endregion
	#region Current Selection & List Accessor
		/// <summary>SelectedInstance</summary>
		public WorkflowInstanceInfo SelectedInstance
		{
			get 
			{ 
				// Multi-select is enabled in LoadPreferences, but only the first selected node
				// counts here; with nothing selected the result is null.
				if (this.treeListView.Selection.Count == 0)
				{
                    return null;
				}
				return (this.treeListView.Selection[0].Tag as WorkflowInstanceInfo);
			}

			set
			{
				// The flag stops a nested call, made while this setter is still running, from
				// searching and selecting again.
				if (selecting)
				{
					return;
				}

				selecting = true;
				// The lookup is by InstanceId, so a different object with the same id selects the
				// existing node; an instance with no node, because it is filtered out or was never
				// added, leaves the selection unchanged.
				TreeListNode foundNode = Get(value.InstanceId);

				if (foundNode == null)
				{
					// The flag is cleared before returning, otherwise every later set would be
					// ignored.
					selecting = false;
					return;
				}

				foundNode.Selected = true;
				selecting = false;
			}

		}

		// This list is flat for easier searching.
		List<WorkflowInstanceInfo> instances = new List<WorkflowInstanceInfo>();

        // Services
		WorkflowFeatureSession workflow = null;

		// Internal flags
        bool showDocuments = false;
        bool showClients   = false;
        bool showCases     = false;
        bool showClosed    = false;
            
        	/// <summary>
        	/// Guards the SelectedInstance setter against re-entry; set only for the duration of
        	/// that setter.
        	/// </summary>
        	bool selecting = false;
	#endregion

		private TreeList treeListView;
		/// <summary>
		/// Only ever disposed here; the designer code adds nothing to it.
		/// </summary>
		private IContainer components = null;

        /// <summary>WorkflowInstanceDrilldownControl</summary>
		public WorkflowInstanceDrilldownControl()
		{
			// InitializeComponent creates treeListView, so CustomInitializeComponent must run
			// after it to add columns and handlers.
			InitializeComponent();
			CustomInitializeComponent();
		}

		/// <summary>
		/// Resolves the workflow session, which is later used to fetch missing parents and to
		/// re-read instances for the popup menu. It then adds five unbound columns from name, width
		/// and type triples and wires the selection and right-click handlers.
		/// </summary>
		private void CustomInitializeComponent()
		{
			// Get the services
			this.workflow = SessionResolver.Resolve(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;

			// Add columns
			List<object[]> columns = new List<object[]>
			{
				new object [] { NAME, 250, typeof(string) },
				new object [] { WORKFLOW_TEMPLATE, 200, typeof(string) },
				new object [] { USER, 90, typeof(string) },
				new object [] { STATUS, 100, typeof(string) },
				new object [] { DATE, 90, typeof(DateTime) }
			};
			
            foreach (object[] c in columns)
			{
				TreeListColumn newCol = this.treeListView.Columns.Add();
                newCol.Name = newCol.FieldName = (string) c[0];
                newCol.Caption = (string) c[0];
                newCol.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom; //	custom
                newCol.Width = (int) c[1];
                newCol.UnboundDataType = (Type) c[2];
                newCol.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom; //  (custom)
                newCol.Visible = true;
			}

            this.treeListView.SelectionChanged += OnSelectedInstanceChanged;
            this.treeListView.MouseUp += OnSelectedInstancePopup;
            this.treeListView.SelectImageList = CMSImageList.Instance.Icons;
        }
	#region Class Management
		/// <summary>Add</summary>
		public void Add(WorkflowInstanceInfo wiInfo)
		{
			// Duplicates are detected with the list's own equality test, whereas Remove and Update
			// match entries by InstanceId.
			if (instances.Contains(wiInfo))
            {
                return;
            }

			// The instance is stored even when it is hidden, so a later flag change can show it
			// through Reload.
			instances.Add(wiInfo);

            if (!IsShowing(wiInfo))
            {
                return;
            }

			TreeListNode newNode = null;
			
            // New instances are added to the child instance list, but are not refreshed. We need to load
			// children and create an entry for the parent node if this is a parent.
			if (wiInfo.ParentInstanceId != Guid.Empty)
			{
				// The parent is looked up among the nodes, not in the flat list, so a parent that
				// is stored but hidden counts as missing.
				TreeListNode parentNode = Get(wiInfo.ParentInstanceId);
                bool newParent = (parentNode == null);

				if (parentNode == null)
				{
					// If the parent does not pass IsShowing, the recursive Add creates no node for
					// it, the second lookup fails, and the child stays only in the flat list.
					WorkflowInstanceInfo parentInfo = this.workflow.GetInstance(wiInfo.ParentInstanceId);
					
                    if (parentInfo == null)
					{
                        return;
					}

                    // Recursion fetches and adds grandparents the same way, so a deep chain is
                    // built top-down.
                    Add(parentInfo);
					parentNode = Get(wiInfo.ParentInstanceId);

					if (parentNode == null)
					{
						return;
					}
				}
				
                newNode = AddNode(parentNode.Nodes, wiInfo);
				
                // A parent created just now is expanded so the child that caused it is visible
                // immediately.
                if (newParent)
                {
                    parentNode.Expand();
                    newNode.Visible = true;
                }
			}
			else
			{
                // Instances without a parent become root nodes.
                newNode = AddNode(this.treeListView.Nodes, wiInfo);
			}            
		}

		/// <summary>Remove</summary>
		public void Remove(WorkflowInstanceInfo wiInfo)
		{
			// Matching is by InstanceId, so a different object for the same instance still removes
			// the stored entry; only the first match is removed.
			WorkflowInstanceInfo toRemove = null;
			
            foreach (WorkflowInstanceInfo wi in instances)
			{
				if (wi.InstanceId == wiInfo.InstanceId)
				{
					toRemove = wi;
					break;
				}
			}

            if (toRemove != null)
            {
                instances.Remove(toRemove);
            }

            // The node is removed from the tree even when no list entry matched; its whole subtree
            // goes with it, but the children's instances stay in the flat list.
            TreeListNode toRemoveNode = Get(wiInfo.InstanceId);

            if (toRemoveNode == null)
            {
                return;
            }

            toRemoveNode.Remove();
		}


		/// <summary>Update</summary>
		public bool Update(WorkflowInstanceInfo wiInfo)
		{
			// Refreshes the row and keeps any child nodes.
			return Update(wiInfo, false);
		}
		/// <summary>Update</summary>
		public bool Update(WorkflowInstanceInfo wiInfo, bool removeChildren)
		{
            if (wiInfo == null)
            {
                return false;
            }

			// Replaces the stored object for the same InstanceId so that later reloads use the new
			// data; an id that is not stored is not added.
			for (int i = 0, count = instances.Count; i < count; ++i)
			{
				if (instances[i].InstanceId == wiInfo.InstanceId)
				{
				    instances[i] = wiInfo;
					break;
				}
			}

			TreeListNode node = Get(wiInfo.InstanceId);

			// Returns false when there is no node, including when the instance was hidden before.
			// An instance that now passes the filters is not shown here; it appears after the next
			// Reload.
			if (node == null)
			{
				return false;
			}

            // An instance that no longer passes the filters loses its node and subtree, yet stays
            // in the flat list, and the call still reports true.
            if (!IsShowing(wiInfo))
            {
                node.Remove();
                return true;
            }
			// The same cell values as AddNode are written, but the image index is not recomputed.
			node.SetValue(NAME, wiInfo.SourceObject.Name);
			node.SetValue(WORKFLOW_TEMPLATE, wiInfo.Name);
			node.SetValue(USER, wiInfo.InstanceOwner.FriendlyName);
			node.SetValue(STATUS, wiInfo.State.ToString());
			node.SetValue(DATE, DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(wiInfo.Date), false));
			// The Tag is replaced so that SelectedInstance, the comparers and the popup see the
			// new object.
			node.Tag = wiInfo;

            if (removeChildren && node.Nodes.Count != 0)
            {
                // If clearing the children takes the selection away from this node, the node is
                // selected again.
                bool selected = node.Selected;
                RemoveChildren(node.Nodes);

                if (selected && !node.Selected)
                {
                    node.Selected = true;
                }
            }
            return true;
		}
	#endregion
	#region Utility Methods
		/// <summary>Get</summary>
		public TreeListNode Get(Guid parentInstanceId)
		{
			// Depth-first search over the whole tree for any instance id, not only parents.
			return SearchNodes(parentInstanceId, this.treeListView.Nodes);
		}
        /// <summary>Current</summary>
        public List<WorkflowInstanceInfo> Current
        {
            get
            {
                // Collects every node's instance in depth-first order, including collapsed
                // children; instances hidden by the filters are not included because they have no
                // nodes.
                List<WorkflowInstanceInfo> wids = new List<WorkflowInstanceInfo>();
                AddVisibleNodes(ref wids, this.treeListView.Nodes);
                return wids;
            }
        }

        void AddVisibleNodes(ref List<WorkflowInstanceInfo> wids, TreeListNodes nodes)
        {
            foreach (TreeListNode tn in nodes)
            {
                wids.Add(tn.Tag as WorkflowInstanceInfo);
                AddVisibleNodes(ref wids, tn.Nodes);
            }
        }
		/// <summary>OnRefreshInvoked</summary>
		public void OnRefreshInvoked()
		{
			if (this.RefreshInvoked != null)
			{
				this.RefreshInvoked(this, new EventArgs());
			}
		}

		/// <summary>SelectFirstNode</summary>
		public void SelectFirstNode()
		{
			// Clears the selection, then focuses and selects the node in the first visible row.
			if (this.treeListView.Nodes.Count > 0)
			{
				treeListView.ClearSelection();
				treeListView.FocusedNode = this.treeListView.GetNodeByVisibleIndex(0);
				treeListView.SelectNode(treeListView.FocusedNode);
			}
		}
		/// <summary>WorkflowInstanceComparer</summary>
		public class WorkflowInstanceComparer : IComparer
		{
			/// <summary>
			/// Defaults to Descending with column 0 until the constructor or the setters change
			/// them.
			/// </summary>
			System.Windows.Forms.SortOrder sorting = System.Windows.Forms.SortOrder.Descending;

			int column = 0;

			/// <summary>WorkflowInstanceComparer</summary>
			public WorkflowInstanceComparer(System.Windows.Forms.SortOrder sortOrder, int column)
			{
				this.sorting = sortOrder;
				this.column = column; 
			} 
			/// <summary>Sorting</summary>
			public System.Windows.Forms.SortOrder Sorting
			{
				get { return this.sorting; }
				set { this.sorting = value; }
			}
			/// <summary>Column</summary>
			public int Column
			{
				get { return this.column; }
				set { this.column = value; }
			}
			/// <summary>Compare</summary>
			public int Compare(object x, object y)
			{
				TreeListNode a = x as TreeListNode;
				TreeListNode b = y as TreeListNode;

				// Null nodes sort before non-null ones, and two nulls compare as equal.
				int returnValue = 0;
				
				if (a == null && b != null)
				{
					return -1;
				}
				else if (a != null && b == null)
				{
					return 1;
				}
				if (a == null && b == null)
				{
					return 0;
				}

				WorkflowInstanceInfo itemX = a.Tag as WorkflowInstanceInfo;
				WorkflowInstanceInfo itemY = b.Tag as WorkflowInstanceInfo;

				// Column indexes 0 to 4 follow the order in which the columns were added, and any
				// other index yields 0. The comparison uses ids and raw values, not the displayed
				// text.
				switch (column)
				{
                    case 0:  // Name
						returnValue = itemX.SourceObject.ID.CompareTo(itemY.SourceObject.ID);
                        break;

					case 1:	// Workflow
						returnValue = itemX.XomlId.CompareTo(itemY.XomlId);
						break;

					case 2:	// User
						returnValue = itemX.InstanceOwner.ID.CompareTo(itemY.InstanceOwner.ID);
						break;

					case 3:	// Status
						returnValue = itemX.State.CompareTo(itemY.State);
						break;

					case 4:	// Date
						returnValue = itemX.Date.CompareTo(itemY.Date);
						break;
				}
				
				// The raw comparison is negated when Sorting is Ascending and kept as it is for
				// any other value.
				return (this.Sorting == System.Windows.Forms.SortOrder.Ascending) ? returnValue * -1 : returnValue;
			}
		}

		/// <summary>ParentsFirstComparer</summary>
		public class ParentsFirstComparer : IComparer<WorkflowInstanceInfo>
		{  
			/// <summary>Compare</summary>
			public int Compare(WorkflowInstanceInfo x, WorkflowInstanceInfo y)
			{ 
				// Root instances are ordered by Name and come before any child, while two children
				// compare as equal. For example, roots B and A and a child c sort as A, B, c.
				if (x.ParentInstanceId == Guid.Empty && y.ParentInstanceId == Guid.Empty)
				{
					return x.Name.CompareTo(y.Name);
				}
				else if (x.ParentInstanceId == Guid.Empty && y.ParentInstanceId != Guid.Empty)
				{
					return -1;
				}

				if (y.ParentInstanceId == Guid.Empty)
				{
					return +1;
				}

				// Children are not ordered among themselves, so a grandchild can come before its
				// parent; Add copes with that by fetching the missing parent.
				return 0;
			}

		} // ParentsFirstComparer

	#endregion
	#region Popups
		// Command Menu
		private void OnSelectedInstancePopup(object sender, MouseEventArgs e)
		{
			// Only a right click opens the menu.
			if (e.Button != MouseButtons.Right)
			{
				return;
			}

			// The menu appears only when the click lands on a cell or on a node image.
			TreeListHitTest th = treeListView.ViewInfo.GetHitTest(new Point(e.X, e.Y));

			if ((th.HitInfoType != HitInfoType.Cell &&
				 th.HitInfoType != HitInfoType.SelectImage &&
				 th.HitInfoType != HitInfoType.StateImage) ||
				th.HitInfoType == HitInfoType.Empty)
			{
				return;
			}

			// The menu acts on the first selected node, which need not be the node under the
			// click.
			if (this.treeListView.Selection.Count == 0)
			{
				return;
			}

			List<CMSMenuCommand> commands = new List<CMSMenuCommand>();

			// Find the item
			WorkflowInstanceInfo wiInfo = treeListView.Selection[0].Tag as WorkflowInstanceInfo;

			if (wiInfo == null)
			{
				return;
			}

			// Just in case, always reload to recheck state
			wiInfo = this.workflow.GetInstance(wiInfo.InstanceId);

			// If the session no longer returns the instance, no menu is shown. The refreshed copy
			// is used only for the menu and is not written back to the tree.
			if (wiInfo == null)
			{
				return;
			}

			// Team and terminate commands, followed by a separator, are offered only for instances
			// that are not closed.
			if (wiInfo.State != WorkflowInstanceState.Closed)
			{
				commands.Add(new CMS.Ui.Workflow.MenuCommands.WorkflowInstanceTeamMenuCommand(wiInfo));				
				commands.Add(new CMS.Ui.Workflow.MenuCommands.TerminateWorkflowInstanceMenuCommand(wiInfo));	
				commands.Add(new CMSMenuCommand("-"));				
			}


			commands.Add(new CMS.Ui.Workflow.MenuCommands.WorkflowInstanceHistoryMenuCommand(wiInfo));
            // The print preview receives every instance currently in the tree, taken from Current
            // at the moment the menu is built.
            commands.Add(new CMS.Ui.Workflow.MenuCommands.WorkflowInstancePrintPreviewMenuCommand(this.Name, Current));

            commands.Add(new CMSMenuCommand("-"));				
			commands.Add(new CMS.Ui.Workflow.MenuCommands.WorkflowRefreshMenuCommand(this));

			PopupMenu popup = new PopupMenu();
			popup.MenuCommands.AddRange(commands);
			// The click point is converted to screen coordinates so the menu opens under the
			// mouse.
			popup.TrackPopup(treeListView, treeListView.PointToScreen(new Point(e.X, e.Y)));
		}
	#endregion

	#region SelectedInstanceChanged
		/// <summary>OnSelectedInstanceChanged</summary>
		private void OnSelectedInstanceChanged(object sender, EventArgs e)
		{
			try
			{
				// The event is raised only when exactly one node is selected and it carries an
				// instance; selecting several nodes raises nothing.
				if (this.treeListView.Selection.Count != 1 ||
					this.treeListView.Selection[0].Tag as WorkflowInstanceInfo == null ||
					SelectedInstanceChanged == null)
				{
					return;
				}

				SelectedInstanceChanged(this, this.treeListView.Selection[0].Tag as WorkflowInstanceInfo);
			}
			catch (Exception ex)
			{
				// Exceptions thrown by subscribers are logged and do not propagate into the tree
				// list's own event handling.
				CMSLogger.Logger.Error(ex);
			}
		}

        /// <summary>RemoveChildren</summary>
        private void RemoveChildren(TreeListNodes nodes)
        {
            // Drops each descendant's instance from the flat list by equality, going down the
            // whole subtree recursively.
            foreach (TreeListNode tn in nodes)
            {
                WorkflowInstanceInfo childInstance = tn.Tag as WorkflowInstanceInfo;

                if (childInstance != null)
                {
                    instances.Remove(childInstance);
                }

                this.RemoveChildren(tn.Nodes);
            }

            // The collection is cleared after the loop, so it is never changed while it is being
            // enumerated.
            nodes.Clear();
        }
	#endregion

        #region Reload
        /// <summary>Reload</summary>
        private void Reload()
        {
            // With an empty flat list the tree is left as it is.
            if (instances.Count == 0)
            {
                return;
            }

            // The selection is captured before the nodes are cleared, because clearing them loses
            // it.
            WorkflowInstanceInfo selected = this.SelectedInstance;

            // Roots sort first so that they get nodes before their children are added.
            instances.Sort(new ParentsFirstComparer());
            this.treeListView.Nodes.Clear();

            List<WorkflowInstanceInfo> newInstances = new List<WorkflowInstanceInfo>();

            newInstances.AddRange(this.instances);
            // The list is replaced with an empty one so that Add's duplicate check does not skip
            // every entry; Add then fills the new list again.
            this.instances = new List<WorkflowInstanceInfo>();

            foreach (WorkflowInstanceInfo wiInfo in newInstances)
            {
                Add(wiInfo);
            }

            if (selected != null)
            {
                // The selection is restored by InstanceId; if the instance is now filtered out,
                // nothing is selected.
                this.SelectedInstance = selected;
            }
        }

        /// <summary>IsShowing</summary>
        private bool IsShowing(WorkflowInstanceInfo wiInfo)
        {
            if (wiInfo == null)
            {
                return false;
            }

            // Closed instances are hidden unless ShowClosed is set.
            if (!this.ShowClosed &&
                 wiInfo.State == WorkflowInstanceState.Closed)
            {
                return false;
            }

            // Source objects that are case, client or document descriptors are hidden unless their
            // flag is set, and any other kind is always shown. With the default flags, an open
            // instance on a client is hidden, while one on any other descriptor kind is shown.
            if ((wiInfo.SourceObject as ICaseInfoDescriptor) != null && 
                (this.ShowCases == false))
            {
                return false;
            }

            if ((wiInfo.SourceObject as IClientInfoDescriptor) != null &&
               (this.ShowClients == false))
            {
                return false;
            }

            if ((wiInfo.SourceObject as DocumentInfoDescriptor) != null &&
                (this.ShowDocuments == false))
            {
                return false;
            }
            return true;
        }

        
        /// <summary>SearchNodes</summary>
        private TreeListNode SearchNodes(Guid instanceId, TreeListNodes nodes)
        {
            foreach (TreeListNode tn in nodes)
            {
                WorkflowInstanceInfo wInstance = tn.Tag as WorkflowInstanceInfo;

                // AddNode sets a Tag on every node, so each node carries an instance.
                if (wInstance.InstanceId == instanceId)
                {
                    return tn;
                }
                
                // Returns the first match found depth-first and stops searching there.
                TreeListNode result = SearchNodes(instanceId, tn.Nodes);

                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>AddNode</summary>
        private TreeListNode AddNode(TreeListNodes nodes, WorkflowInstanceInfo wiInfo)
        {
            TreeListNode wiNode = nodes.Add();
            // The same index is used for both the normal and the selected image.
            wiNode.ImageIndex = wiNode.SelectImageIndex = this.SourceObjectImageIndex(wiInfo.SourceObject);
            wiNode.SetValue(NAME, wiInfo.SourceObject.Name);
            wiNode.SetValue(WORKFLOW_TEMPLATE, wiInfo.Name);
            wiNode.SetValue(USER, wiInfo.InstanceOwner.FriendlyName);
            wiNode.SetValue(STATUS, wiInfo.State.ToString());
            // The date is converted to local time and stored as formatted text.
            wiNode.SetValue(DATE, DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(wiInfo.Date), false));
            wiNode.Tag = wiInfo;

            return wiNode;
        }

        /// <summary>SourceObjectImageIndex</summary>
        private int SourceObjectImageIndex(IDDInfoDescriptor info)
        {
            // The checks run in order: client, then case, then document, with a fixed fallback
            // icon for any other kind.
            if (info as IClientInfoDescriptor != null)
            {
                return CMSImageList.Instance.Client;
            }

            if (info as ICaseInfoDescriptor != null)
            {
                return CMSImageList.Instance.Case;
            }

            if (info as IDocumentInfoDescriptor != null)
            {
                return DocumentImageUtil.GetImageIndex(info as IDocumentInfoDescriptor);
            }

            return CMSImageList.Instance.ImportPrecedent;
        }
        #endregion

	#region Preferences
		/// <summary>SavePreferences</summary>
		public bool SavePreferences(string instance)
		{
            // The layout is written to a fixed workflowinstance.xml in the client preference
            // folder, creating the folder first. The instance argument is not used, and the result
            // is always true.
            string dir = string.Format("{0}\\{1}", PreferenceController.ConfigRoot, PreferenceController.ClientPath);
            FileSystemLayer.GetOrCreateDirectory(dir);

            string pref = string.Format("{0}\\workflowinstance.xml", dir);

            if (!FileSystemLayer.FileExists(pref))
            {
                FileSystemLayer.TryDeleteIfExists(pref);
            }

            this.treeListView.SaveLayoutToXml(pref);

			return true;
		}

		/// <summary>LoadPreferences</summary>
		public bool LoadPreferences(string instance)
		{
            // This is the same path that SavePreferences writes to.
            string pref = string.Format("{0}\\{1}\\workflowinstance.xml", PreferenceController.ConfigRoot, PreferenceController.ClientPath);

			try
			{
                if (FileSystemLayer.FileExists(pref))
				{
					this.treeListView.RestoreLayoutFromXml(pref);
				}
				// A restored layout that leaves no visible column would show an empty grid, so
				// every column is made visible.
				Int32 numVisible = this.treeListView.Columns.Where(c => c.Visible).Count();

				// Check for a valid layout:
				//	No valid layout => Make all columns visible
				if (numVisible == 0)
				{
                    // Force View
					foreach (TreeListColumn col in this.treeListView.Columns)
					{
						col.Visible = true;
					}
				}

				// These options are set after the restore, so they keep these values whatever the
				// saved layout contained.
				this.treeListView.OptionsView.ShowIndentAsRowStyle = true;
				this.treeListView.OptionsBehavior.KeepSelectedOnClick = true;
				this.treeListView.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
				this.treeListView.OptionsSelection.EnableAppearanceFocusedCell = false;
				this.treeListView.OptionsBehavior.AutoChangeParent = false;
				this.treeListView.OptionsBehavior.AutoNodeHeight = false;
				this.treeListView.OptionsBehavior.CloseEditorOnLostFocus = false;
				this.treeListView.OptionsView.AutoWidth = false;
				this.treeListView.OptionsBehavior.Editable = false;
				this.treeListView.OptionsBehavior.KeepSelectedOnClick = true;
				this.treeListView.OptionsBehavior.ShowToolTips = false;
				this.treeListView.OptionsBehavior.SmartMouseHover = true;
				// Multi-select is allowed, but SelectedInstance and the popup act only on the
				// first selected node.
				this.treeListView.OptionsSelection.MultiSelect = true;
				this.treeListView.OptionsView.ShowVertLines = true;
				this.treeListView.OptionsView.ShowHorzLines = true;
				this.treeListView.OptionsView.ShowIndicator = false;
				this.treeListView.OptionsMenu.EnableNodeMenu = false;

                // The last visible column fills the remaining width; when no column is visible,
                // the last column of all is used instead.
                IEnumerable<TreeListColumn> colList = (this.treeListView.VisibleColumns.Count > 0) ? this.treeListView.VisibleColumns : this.treeListView.Columns;
                this.treeListView.AutoFillColumn = colList.ToList()[colList.Count() - 1];
			}
			catch (Exception ex)
			{
				// On any failure the error is logged and the layout file is deleted, so the next
				// load starts from the default layout; the method still returns true.
				CMSLogger.Logger.Error(ex);
                FileSystemLayer.TryDeleteIfExists(pref);
			}
            return true;
		}
	#endregion

	#region Component Designer generated code
		/// <summary>Dispose</summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only on an explicit dispose, then lets the base
			// class release the control.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the tree list docked to fill the control; CustomInitializeComponent relies on
		/// this running first.
		/// </summary>
		private void InitializeComponent()
		{
			this.treeListView = new TreeList();
			this.SuspendLayout();
			// 
			// treeListView
			// 
			this.treeListView.Dock = DockStyle.Fill;
			this.treeListView.Location = new Point(0, 0);
			this.treeListView.Name = "treeListView";
			this.treeListView.Size = new Size(628, 365);
			this.treeListView.SelectImageList = CMSImageList.Instance.Icons;
			this.treeListView.TabIndex = 0;
			// 
			// WorkflowInstanceDrilldownControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.treeListView);
			this.Name = "WorkflowInstanceDrilldownControl";
			this.Size = new Size(628, 365);
			this.ResumeLayout(false);
		}
	#endregion
	}
}
