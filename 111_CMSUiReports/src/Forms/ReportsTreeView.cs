/*
 * Shows saved reports, and optionally report snap-ins, in a tree grouped by backslash-separated
 * category paths, with category folders sorted ahead of reports. The constructors fill the tree
 * through Add and plugin discovery, and Add, Remove and Get keep one node per report ID, creating
 * category nodes on demand. Unless the tree is read-only, double-click, Enter or Ctrl+R raise
 * OnCustomReportInvoked or OnReportInvoked for the selected node. Right-click shows a popup built
 * from the node's MenuCommands or, with nothing selected, from snap-in commands gated by the
 * Reports CREATE permission. RemoveEventHandlers detaches that input handling and can attach a
 * popup limited to run-style commands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using CMS.Ui;
using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Business;
using CMS.Business.Reports;
using CMS.Business.Security.Shared;
using CMS.Ui.MenuCommands;
using CMS.Ui.Reports.MenuCommands;
using CMS.Ui.SnapIn;
using CMS.Business.Plugin;
using CMS.Ui.Images;

namespace CMS.Ui.Reports.Forms
{
	public class ReportsTreeView: BaseTreeView
	{
        #region private variables
        /// <summary>
        /// Handed to every RunReportMenuCommand built by ReportTreeNode.MenuCommands; it stays null
        /// until a caller sets Preview.
        /// </summary>
        private ReportPreviewControl preview = null;
        #endregion

        #region Events
        /// <summary>
        /// The attribute targets the compiler-generated backing field, so subscribers are excluded
        /// if the control is serialized.
        /// </summary>
        [field: NonSerialized]
		public event ReportInvokedHandler OnReportInvoked;
		public delegate void ReportInvokedHandler(IReportInfo reportInfo);

		[field: NonSerialized]
		public event CustomReportInvokedHandler OnCustomReportInvoked;
		public delegate void CustomReportInvokedHandler(IReportSnapIn reportSnapIn);
		#endregion

		#region Properties

        public ReportPreviewControl Preview
        {
            get { return preview; }
            set { preview = value; }
        }
		/// <summary>
		/// Returns the selected report
		/// </summary>
		public IReportInfo Report
		{
            // Null when nothing is selected or a category is selected; snap-in nodes also give
            // null because their reportInfo is never set.
            get { return (SelectedNode is ReportTreeNode) ? ((ReportTreeNode)SelectedNode).Report : null; }
		}
		#endregion
		
		#region Constructors
		/// <summary>
		/// Create a new tree view populated with the known reports
		/// </summary>
        public ReportsTreeView(bool readOnly=false): this(ReportsUtil.Instance.Session.GetAll(), readOnly, true)
		{
		}

		/// <summary>
		/// Create a new tree view populated with all the reports that you can pass
		/// </summary>
        /// <param name="showSnapins">Determines whether to show snapins or not</param>
        /// <param name="readOnly">Determines whether this is readonly form</param>
        public ReportsTreeView(bool showSnapins, bool readOnly = false): this(ReportsUtil.Instance.Session.GetAll(), readOnly, showSnapins)
        {
        }

        /// <summary>
        /// Create a view populated with the statics
        /// </summary>
        /// <param name="reports">All the reports that should be displayed</param>
        public ReportsTreeView(List<IReportInfo> reports) : this(reports, reports != null, reports == null)
        {
        }

        /// <summary>
        /// A read-only tree gets no input handlers, so its nodes can be selected but never invoked
        /// and no popup appears.
        /// </summary>
        public ReportsTreeView(List<IReportInfo> reports, bool readOnly, bool showSnapins = true) 
		{
			MultiSelect = false;
			// The sorter is set before any node is added, so each insert lands in comparer order:
			// categories first, then reports.
			TreeViewNodeSorter = new ReportTreeNodeComparer();

			if (!readOnly)
			{
				DoubleClick += new EventHandler(OnNodeDoubleClicked);
				KeyDown += new KeyEventHandler(OnNodeKeyDown);
				MouseUp += new MouseEventHandler(OnPopup);
			}

			if (reports != null)
			{
				// Each report goes through Add, so two entries with the same ID leave one node
				// holding the later entry.
				foreach(IReportInfo reportInfo in reports)
				{
					Add(reportInfo);
				}
			}			

			if (showSnapins)
			{
				PluginManager pluginManager = new PluginManager();
				pluginManager.InterfacePlugin = true;
				pluginManager.PluginType = typeof(IReportSnapIn);
				// Discovery returns objects implementing IReportSnAppIn; only those supporting the
				// logged-on user are added, under their own category path.
				foreach(IReportSnapIn reportSnapin in pluginManager.GetPlugins())
				{
					if (reportSnapin.IsSupported(Authentication.Instance.LoggedOnUser))
					{
						GetCategoryTreeNodeCollection(reportSnapin.Category).Add(new ReportTreeNode(reportSnapin));
					}
				}
			}
		}
        #endregion

        /// <summary>
        /// Detaches the three handlers attached by the constructor; with allowToRunReport,
        /// right-click then shows the filtered menu from OnPopupRunReport instead.
        /// </summary>
        public void RemoveEventHandlers(bool allowToRunReport = false)
        {
            this.DoubleClick -= OnNodeDoubleClicked;
            this.KeyDown -= OnNodeKeyDown;
            this.MouseUp -= OnPopup;

            if (allowToRunReport)
            {
                this.MouseUp += OnPopupRunReport;
            }
        }

        private void OnPopupRunReport(object sender, MouseEventArgs e)
        {
            List<CMSMenuCommand> menuCommands;
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            menuCommands = new List<CMSMenuCommand>();

            AReportTreeNode node = SelectedNode as AReportTreeNode;
            // With no node selected, the menu offers the tree-level snap-in commands, but only to
            // users holding Reports CREATE.
            if (node == null && RoleController.Instance.HasPermission("Reports", new List<string>() { "CREATE" }, Authentication.Instance.LoggedOnUser.ID))
            {
                var permissionsCommands = SnapInManager.Instance.GetSnapInMenuCommands(typeof(ReportsTreeView)).Cast<CMSMenuCommand>().ToList();
                menuCommands.AddRange(permissionsCommands);
            }
            else if (node != null)
            {
                // Each read of MenuCommands builds a fresh list, so filtering it below does not
                // affect later popups.
                menuCommands = node.MenuCommands;
            }

            if (menuCommands == null || menuCommands.Count == 0)
            {
                return;
            }

            // For a report node with CREATE and UPDATE, Run, separator, Open, Graph, Copy,
            // separator, Delete reduces to Run alone; for a category node, New and New Multi drop
            // out and only snap-in commands remain.
            var menuCommandsToExclude = menuCommands.Where(
                m => (
                    m is NewReportMenuCommand ||
                    m is NewMultiReportMenuCommand ||
                    m is OpenReportMenuCommand ||
                    m is OpenReportGraphMenuCommand ||
                    m is CopyReportMenuCommand ||
                    m is DeleteReportMenuCommand)
                    || m is SeparatorMenuCommand).ToList();

            menuCommands = menuCommands.Where(m => menuCommandsToExclude.Contains(m) == false).ToList();

            PopupMenu popup = new PopupMenu();
            popup.MenuCommands.AddRange(menuCommands);
            // The mouse position is in client coordinates and must be converted to screen
            // coordinates for the popup.
            popup.TrackPopup(this, this.PointToScreen(new Point(e.X, e.Y)));

        }


        private void OnPopup(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            List<CMSMenuCommand> menuCommands = new List<CMSMenuCommand>();

            AReportTreeNode node = SelectedNode as AReportTreeNode;
            if (node == null && RoleController.Instance.HasPermission("Reports", new List<string>() { "CREATE" }, Authentication.Instance.LoggedOnUser.ID))
            {
                var permissionsCommands = SnapInManager.Instance.GetSnapInMenuCommands(typeof(ReportsTreeView)).Cast<CMSMenuCommand>().ToList();
                menuCommands.AddRange(permissionsCommands);
            }
            else if (node != null)
            {
                menuCommands = node.MenuCommands;
            }

            if (menuCommands == null || menuCommands.Count == 0)
            {
                return;
            }

            PopupMenu popup = new PopupMenu();
            popup.MenuCommands.AddRange(menuCommands);
            popup.TrackPopup(this, this.PointToScreen(new Point(e.X, e.Y)));
        }
        #region Event handlers
        /// <summary>
        /// When the enter button is pressed on a selected node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNodeKeyDown(object sender, KeyEventArgs e)
		{
			// Enter, or Ctrl+R, invokes the selected node the same way a double-click does.
			if (e.KeyCode == Keys.Enter || (e.KeyCode == Keys.R && e.Control))
			{
				ReportTreeNode node = SelectedNode as ReportTreeNode;
				// A snap-in node is checked first; a report node has no CustomReport and falls to
				// the second branch. Nothing happens when no handler is subscribed.
				if (node != null && node.CustomReport != null && OnCustomReportInvoked != null)
				{
					OnCustomReportInvoked(node.CustomReport);
				}
				else if (node != null && node.Report != null && OnReportInvoked != null)
				{
					OnReportInvoked(node.Report);
				}
			}
		}

		/// <summary>
		/// Trigger the event for the report or report snapin
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnNodeDoubleClicked(object sender, EventArgs e)
		{
			ReportTreeNode node = SelectedNode as ReportTreeNode;
			if (node != null && node.CustomReport != null && OnCustomReportInvoked != null)
			{
				OnCustomReportInvoked(node.CustomReport);
			}
			else if (node != null && node.Report != null && OnReportInvoked != null)
			{
				OnReportInvoked(node.Report);
			}
		}
		#endregion	
	
		#region Add remove retrieve
		/// <summary>
		/// Adds the reportInfo to the tree. Replacing it if already exists
		/// </summary>
		public void Add(IReportInfo reportInfo)
		{
			// Lookup is by report ID, so a reloaded object for an existing report replaces the
			// node's data instead of adding a duplicate.
			ReportTreeNode node = Get(reportInfo);
			if (node == null)
			{
				GetCategoryTreeNodeCollection(reportInfo.Category).Add(new ReportTreeNode(reportInfo));
			}
			else
			{
                // This lookup also creates any missing category nodes for the new path.
                CategoryTreeNode parentNode = GetCategoryTreeNode(reportInfo.Category);
                string parentText = parentNode == null ? null : parentNode.Text;
                string currentParentText = node.Parent == null ? null : node.Parent.Text;
                // A changed category moves the node: a report moving from Finance to
                // Finance\Monthly compares Monthly with Finance, so it is removed and re-added
                // under the new path. Only the immediate parent's text is compared.
                if (!string.Equals(parentText, currentParentText))
                {
                    Remove(reportInfo);
                    Add(reportInfo);
                }
                else
                {
                    // The setter also refreshes the node text, so a rename shows at once.
                    node.Report = reportInfo;
                }
			}
		}

		/// <summary>
		/// Removes the reportInfo from the tree. Quietly succeeds if the reportInfo is not present
		/// </summary>
		public void Remove(IReportInfo reportInfo)
		{
			ReportTreeNode node = Get(reportInfo);
			if (node != null)
			{
				TreeNode parent = node.Parent;
				node.Remove();
				// Only the direct parent is removed when it empties; higher categories stay even
				// if they have no reports left.
				if (parent != null && parent.Nodes.Count == 0)
				{
					parent.Remove();
				}
			}
		}

		/// <summary>
		/// Gets the reportInfo node. Returns null if the reportInfo is not in this tree
		/// </summary>
		public ReportTreeNode Get(IReportInfo reportInfo)
		{
            return _Get(reportInfo, Nodes);
		}

        private ReportTreeNode _Get(IReportInfo reportInfo, TreeNodeCollection collection)
        {
            // The loop casts every node to AReportTreeNode; every node this class adds derives
            // from it.
            foreach (AReportTreeNode node in collection)
            {
                // Snap-in nodes have a null Report and are skipped; the search is depth-first and
                // returns the first ID match.
                if (node is ReportTreeNode && (node as ReportTreeNode).Report != null && (node as ReportTreeNode).Report.ID == reportInfo.ID)
                {
                    return node as ReportTreeNode;
                }
                if (node is CategoryTreeNode)
                {
                    ReportTreeNode r = _Get(reportInfo, node.Nodes);
                    if (r != null)
                    {
                        return r;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Get the category node. Create any category nodes that don't exist
        /// </summary>
        private CategoryTreeNode GetCategoryTreeNode(string category)
        {
            // A null or empty category means the item sits at the root.
            if (string.IsNullOrEmpty(category))
            {
                return null;
            }

            // A category of Finance\Monthly yields Finance then Monthly, each looked up one level
            // deeper than the last.
            List<string> categories = new List<string>(category.Split('\\'));

            TreeNodeCollection nodes = Nodes;
            CategoryTreeNode parentNode = null;
            foreach (string subCategory in categories)
            {
                CategoryTreeNode node = null;
                foreach (TreeNode possibleNode in nodes)
                {
                    // Names match case-insensitively, so finance reuses an existing Finance node
                    // instead of creating a sibling.
                    if (possibleNode is CategoryTreeNode
                        && string.Compare(possibleNode.Text, subCategory, true) == 0)
                    {
                        node = possibleNode as CategoryTreeNode;
                        break;
                    }
                }
                if (node == null)
                {
                    node = new CategoryTreeNode(subCategory);
                    nodes.Add(node);
                }

                nodes = node.Nodes;
                parentNode = node;
            }

            // Returns the deepest node of the path, the one that holds the items.
            return parentNode;
        }

		/// <summary>
		/// Get the category node. Create any category nodes that don't exist
		/// </summary>
		public TreeNodeCollection GetCategoryTreeNodeCollection(string category)
        {
            //Adding category handling for Reports snapin
            TreeNode node = GetCategoryTreeNode(category);
            // Items without a category go straight into the root collection.
            return (node == null) ? Nodes : (node.Nodes);
        }
		#endregion
		#region ReportTreeNodeComparer class
		/// <summary>
		/// Represents the comparer for the ReportTreeNode
		/// </summary>
		public class ReportTreeNodeComparer : IComparer
		{
			/// <summary>
			/// Implement the interface so that we can compare tree nodes
			/// </summary>
			public int Compare(object x, object y)
			{
				if (x is CategoryTreeNode && y is CategoryTreeNode)
				{
					// Categories order among themselves by culture-sensitive comparison of their
					// text.
					return (x as CategoryTreeNode).Text.CompareTo((y as CategoryTreeNode).Text);
				}
				else if (x is CategoryTreeNode && y is ReportTreeNode)
				{
					return -1;
				}
				else if (x is ReportTreeNode && y is CategoryTreeNode)
				{
					return 1;
				}
				else if (x is ReportTreeNode && y is ReportTreeNode)
				{
					return (x as ReportTreeNode).Text.CompareTo((y as ReportTreeNode).Text);
				}
				// Any pair of nodes not covered above counts as equal.
				return 0;
			}
		}
		#endregion

		#region node classes
		/// <summary>
		/// Represents a node in the reports tree
		/// </summary>
		public abstract class AReportTreeNode: TreeNode
		{
            public abstract List<CMSMenuCommand> MenuCommands { get; }
            public AReportTreeNode(string title): base(title)
			{
			}
		}

		/// <summary>
		/// Represents a node in the reports tree as a category
		/// </summary>
		public class CategoryTreeNode: AReportTreeNode
		{

			public CategoryTreeNode(string category): base(category)
			{
				ImageIndex = SelectedImageIndex = CMSImageList.Instance.Folder;
			}

            public override List<CMSMenuCommand> MenuCommands
            {
                get
                {
                    List<CMSMenuCommand> menus = new List<CMSMenuCommand>();
                    // Permission is checked on every read, so the menu follows the user's current
                    // rights; without CREATE a category offers no commands.
                    if(!RoleController.Instance.HasPermission("Reports", new List<string>(){"CREATE"}, Authentication.Instance.LoggedOnUser.ID))
                    {
                        return menus;
                    }
                    menus.Add(new NewReportMenuCommand(this.Text));
                    menus.Add(new NewMultiReportMenuCommand(this.Text));
                    var permissionsCommands = SnapInManager.Instance.GetSnapInMenuCommands(this).Cast<CMSMenuCommand>().ToList();
                    menus.AddRange(permissionsCommands);

                    return menus;
                }
            }
		}

		/// <summary>
		/// Represents a node in the reports tree as a report
		/// </summary>
		public class ReportTreeNode: AReportTreeNode
		{
            private IReportSnapIn reportSnapIn = null;
            private IReportInfo reportInfo = null;
            public override List<CMSMenuCommand> MenuCommands
            {
                get
                {
                    List<CMSMenuCommand> menus = new List<CMSMenuCommand>();
                    // Run is always the first entry, built for the report or, for snap-in nodes,
                    // for the snap-in, and given the owning tree's Preview.
                    menus.Add(reportInfo != null?new RunReportMenuCommand(reportInfo, (TreeView as ReportsTreeView).Preview)
                        : new RunReportMenuCommand(reportSnapIn, (TreeView as ReportsTreeView).Preview));

                    // Snap-in nodes, and users lacking CREATE or UPDATE, get only the Run command.
                    if (reportInfo == null || !RoleController.Instance.HasPermission("Reports", new List<string>() { "CREATE", "UPDATE" }, Authentication.Instance.LoggedOnUser.ID))
                    {
                        return menus;
                    }
                    menus.Add(new SeparatorMenuCommand());
                    menus.Add(new OpenReportMenuCommand(this.reportInfo));
                    menus.Add(new OpenReportGraphMenuCommand(this.reportInfo));
                    menus.Add(new CopyReportMenuCommand(this.reportInfo));
                    menus.Add(new SeparatorMenuCommand());
                    menus.Add(new DeleteReportMenuCommand(this.reportInfo));
                    return menus;
                }
            }
			#region Properties

            public IReportSnapIn CustomReport
            {
                get { return reportSnapIn; }
            }	
			
			public IReportInfo Report
			{
				get { return reportInfo; }
				set 
				{
					reportInfo = value;
					// The node text is kept equal to the report name; a null value would throw
					// here.
					this.Text = reportInfo.Name;
				}
			}
			#endregion
            public ReportTreeNode(IReportInfo reportInfo) : base(reportInfo.Name)
            {
                // The base constructor already set the text; going through the setter stores the
                // report.
                this.Report = reportInfo;
                ImageIndex = SelectedImageIndex = CMSImageList.Instance.BriefEditor;
            }

			/// <summary>
			/// Adds the node
			/// </summary>
			/// <param name="reportSnapIn"></param>
			public ReportTreeNode(IReportSnapIn reportSnapIn): base(reportSnapIn.Title)
			{
				// Snap-in nodes keep reportInfo null, which is how MenuCommands and the invoke
				// handlers tell them apart.
				this.reportSnapIn = reportSnapIn;
				ImageIndex = SelectedImageIndex = CMSImageList.Instance.BriefEditor;
			}
			
		}
		#endregion
	}
}
