/*
 * Shows the sections and documents of a booklet as a tree, with one row per content item and
 * columns for its name, document name and dates. BundleTreeList keeps a map from each
 * IBookletContent to its node and an optional heading number per section, and SetNode turns both
 * into the visible row. Drag-and-drop is checked in OnDragOver and, once a drop lands, every
 * item's Order and Level are rewritten from the new tree shape before ContentsChanged is raised.
 * Column layout is saved to and restored from a per-instance XML file under the preference folder.
 * The list-view classes wrap an IBookletContent in an item whose Tag holds the content.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CMS.Business.Booklet;
using CMS.Config;
using CMS.Ui.Forms;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using System.Windows.Forms;
using System.Linq;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Images;
using CMS.Ui.Doc.Images;
using CMS.Ui.Preference;
namespace CMS.Ui.Forms.Doc.Booklet {
    /// <summary>
    /// List-view form of the booklet tree with six fixed column headers, added in display order.
    /// </summary>
    public class BookletTreeListView : TreeListView1 {
 
	    public BookletTreeListView() {
            TreeListViewColumnHeader h = new TreeListViewColumnHeader();
		    h.Text = "Table of Contents";
		    h.Width = 250;
            h.Hovered = false;
            h.Image = null;
            h.Pressed = false;
            h.Visible = true;

		    this.Columns.Add(h);


		    TreeListViewColumnHeader h1 = new TreeListViewColumnHeader();
		    h1.Text = "Document Name";
		    h1.Width = 100;
            h1.Hovered = false;
            h1.Image = null;
            h1.Pressed = false;
            h1.Visible = true;

		    this.Columns.Add(h1);

		    TreeListViewColumnHeader h2 = new TreeListViewColumnHeader();
		    h2.Text = "Creation Date";
		    h2.Width = 90;
            h2.Hovered = false;
            h2.Image = null;
            h2.Pressed = false;
            h2.Visible = true;

		    this.Columns.Add(h2);

		    TreeListViewColumnHeader h3 = new TreeListViewColumnHeader();
		    h3.Text = "Modified Date";
		    h3.Width = 90;
            h3.Hovered = false;
            h3.Image = null;
            h3.Pressed = false;
            h3.Visible = true;

		    this.Columns.Add(h3);

		    TreeListViewColumnHeader h4 = new TreeListViewColumnHeader();
		    h4.Text = "Document Date";
		    h4.Width = 90;
            h4.Hovered = false;
            h4.Image = null;
            h4.Pressed = false;
            h4.Visible = true;

		    this.Columns.Add(h4);

		    TreeListViewColumnHeader h5 = new TreeListViewColumnHeader();
		    h5.Text = "Header Document";
		    h5.Width = 100;
            h5.Hovered = false;
            h5.Image = null;
            h5.Pressed = false;
            h5.Visible = true;

            this.Columns.Add(h5);
        }

        /// <summary>
        /// An ArgumentException thrown by the base mouse handling is logged and swallowed, so a bad
        /// click does not end the UI event.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try { base.OnMouseDown(e); }
            catch (ArgumentException ex) { CMSLogger.Logger.Error(ex); }
        }
    }

    /// <summary>
    /// Item text starts as the content's Name, and the content itself rides in Tag, which Content
    /// reads back.
    /// </summary>
    public class ABookletListViewItem : TreeListViewItem {


		public ABookletListViewItem(IBookletContent content) : base(content.Name) {
			this.Tag = content;
		}

		public IBookletContent Content {
			get { return this.Tag as IBookletContent; }
		}

		public override String ToString() {
			return this.Text;
		}
		
	}
	
	public class SectionListViewItem : ABookletListViewItem {

		public SectionListViewItem(IBookletContent section) : base(section) { }
		
		/// <summary>
		/// Only the label changes, never the content's Name: a heading of "2.1" on a section named
		/// "Intro" shows "2.1 Intro", while a null or empty heading shows just "Intro".
		/// </summary>
		public String Heading {
			set {
				if (string.IsNullOrEmpty(value)) {
					this.Text = Content.Name;
				}
				else {
					this.Text = value +" "+ Content.Name;
							}
			}
		}
	}
	
	public class SectionDocumentListViewItem : ABookletListViewItem {

		public SectionDocumentListViewItem(IBookletContent sContent) : base(sContent) {}
	}

    /// <summary>
    /// Tree of booklet content in which each node's Tag is its IBookletContent; AddNode must be
    /// used to create nodes so that the content-to-node map stays in step with the tree.
    /// </summary>
    public class BundleTreeList : TreeList
    {
        /// <summary>
        /// Controls whether SavePreferences rewrites an existing layout file; LoadPreferences
        /// resets it to false.
        /// </summary>
        private bool columnsChanged = false;
        private static string TOC = "Table of Contents";
        private static string DOCUMENT_NAME = "Document Name";
        private static string DATE_CREATED = "Date Created";
        private static string DATE_MODIFIED = "Date Modified";
        private static string DOCUMENT_DATE = "Document Date";
        private static string HEADER_DOCUMENT = "Header Document";

        public event EventHandler ContentsChanged;
        /// <summary>
        /// Read from configuration on each access, defaulting to false; the constructor reads it
        /// once to decide on the sixth column.
        /// </summary>
        public static bool HeadingTemplateEnabled
        {
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.customisations.bundle.headertemplate", false); }
        }
        /// <summary>
        /// Filled only by AddNode; GetNode uses the indexer, so asking for content that was never
        /// added throws KeyNotFoundException.
        /// </summary>
        private Dictionary<IBookletContent, TreeListNode> mapping = new Dictionary<IBookletContent, TreeListNode>();
        /// <summary>
        /// Heading number per section, used by SetNode to prefix the TOC label.
        /// </summary>
        private Dictionary<IBookletContent, string> headerNumbering = new Dictionary<IBookletContent, string>();

        /// <summary>
        /// Every item in pre-order: each node comes before its children, and siblings keep tree
        /// order.
        /// </summary>
        public List<IBookletContent> Contents
        {
            get
            {
                List<IBookletContent> contents = new List<IBookletContent>();

                AddNodes(contents, this.Nodes);

                return contents;
            }
        }

        public BundleTreeList()
        {
            // Each entry is caption, width and unbound type; the caption is also the column's
            // field name and name, which SetNode uses to address cell values.
            List<object[]> cols = new List<object[]> {
                new object[] {TOC, 250, typeof(String)},
                new object[] {DOCUMENT_NAME, 100, typeof(String) },
                new object[] {DATE_CREATED, 90, typeof(DateTime) },
                new object[] {DATE_MODIFIED, 90, typeof(DateTime) },
                new object[] {DOCUMENT_DATE, 90, typeof(DateTime) },
            };
            if (HeadingTemplateEnabled)
                cols.Add(new object[] {HEADER_DOCUMENT, 100, typeof(String) });

            foreach (var col in cols) {
                var column = this.Columns.Add();
                column.Caption = column.FieldName = column.Name = (String)col[0];
                column.SortMode = ColumnSortMode.Custom;
                column.Width = (int)col[1];
                column.UnboundDataType = (Type)col[2];
                column.SortMode = ColumnSortMode.Custom;

                column.Visible = true;
            }

            // Copies the application-wide skin settings so the tree matches the other forms.
            LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;

            // Several nodes can be dragged at once, drops can go before, after or into a node, and
            // a hovered node expands after 1000 ms; nodes from other controls are refused.
            this.OptionsDragAndDrop.DragNodesMode = DragNodesMode.Multiple;
            this.OptionsDragAndDrop.DropNodesMode = DropNodesMode.Advanced;
            this.DragOver += this.OnDragOver;
            this.AfterDropNode += this.OnAfterDropNode;
            this.OptionsDragAndDrop.InsertNodesInSelectionOrder = true;
            this.OptionsDragAndDrop.AcceptOuterNodes = false;
            this.OptionsDragAndDrop.ExpandNodeOnDrag = true;
            this.OptionsDragAndDrop.DragNodesExpandDelay = 1000;

            SelectImageList = CMSImageList.Instance.Icons;
        }
		
		/// <summary>
		/// After any drop, the whole tree is renumbered, so listeners of ContentsChanged see
		/// consistent Order and Level values.
		/// </summary>
		private void OnAfterDropNode(object sender, AfterDropNodeEventArgs e) {
            int order = 1;
            int level = 1;
            this.CorrectContent(this.Nodes, ref order, level);
			if (ContentsChanged != null) ContentsChanged(this, e);
        }

        /// <summary>
        /// Depth-first numbering shared through the ref counter: roots A and C with child B under A
        /// give A order 1 level 1, B order 2 level 2, C order 3 level 1.
        /// </summary>
        private void CorrectContent(TreeListNodes nodes, ref int order, int level)
        {
            foreach (TreeListNode node in nodes){
                IBookletContent content = GetContent(node);
                content.Order = order++;
                content.Level = level;
                this.CorrectContent(node.Nodes, ref order, level+1);
            }
        }

        /// <summary>
        /// Drop rules work only by setting Effect to None. Dragging onto a document refuses After,
        /// and for a dragged section also refuses Before, and As Child when an earlier sibling of
        /// the target is a document.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e) {
			DXDragEventArgs de = this.GetDXDragEventArgs(e);

            if (this.GetContent(de.TargetNode)?.Type == BookletContentType.Document)
            {
                if (de.DragInsertPosition == DragInsertPosition.After) { e.Effect = DragDropEffects.None; }

                if (this.GetContent(de.Node).Type == BookletContentType.Section)
                {
                    if (de.DragInsertPosition == DragInsertPosition.Before){ e.Effect = DragDropEffects.None;}
                    else if (de.DragInsertPosition == DragInsertPosition.AsChild)
                    {
                        if (de.TargetNode.ParentNode.Nodes.Count != 1)
                        {
                            foreach (TreeListNode childNode in de.TargetNode.ParentNode.Nodes)
                            {
                                if (childNode == de.TargetNode) break;
                                if (this.GetContent(childNode).Type == BookletContentType.Document)
                                {
                                    e.Effect = DragDropEffects.None;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Judged by de.Node alone. A document may go onto a root node only After it, and never
            // As Child of a section; a dragged node that is not a document is refused here
            // whatever the earlier checks decided.
            if (this.GetContent(de.Node).Type == BookletContentType.Document)
            {
                if (this.Nodes.Contains(de.TargetNode) && de.DragInsertPosition != DragInsertPosition.After)
                {
                    e.Effect = DragDropEffects.None;
                }
                else if (GetContent(de.TargetNode)?.Type == BookletContentType.Section && de.DragInsertPosition == DragInsertPosition.AsChild)
                    {
                        e.Effect = DragDropEffects.None;
                    }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// The first selected content, or null when nothing with content is selected.
        /// </summary>
        public IBookletContent SelectedContent
		{
			get {
				List<IBookletContent> selContent = SelectedContents;
				return selContent.Count==0?null:selContent[0];
			}
		}

		public List<IBookletContent> SelectedContents
		{
			get
            {
                List<IBookletContent> contents = new List<IBookletContent>();

                // Nodes whose Tag holds no IBookletContent are skipped.
                foreach (TreeListNode selNode in this.Selection)
                {
                    IBookletContent content = GetContent(selNode);
                    if (content != null) contents.Add(GetContent(selNode));
                }

                return contents;
            }
		}

        public List<IBookletContent> ExpandedContents
        {
            get
            {
                List<IBookletContent> contents = new List<IBookletContent>();

                AddNodes(contents, this.Nodes, true);

                return contents;
            }
        }

        /// <summary>
        /// With exclusive set, earlier selection is cleared first; each node is scrolled into view
        /// before it is selected.
        /// </summary>
        public void Select(List<IBookletContent> contents, bool exclusive=true) {
            if (exclusive)
                ClearSelection();

            foreach (IBookletContent content in contents) {
                TreeListNode node = GetNode(content);
                // Returns at the first content without a node, leaving later items unselected.
                if (node == null) return;
                MakeNodeVisible(node);
                SelectNode(node);
            }
        }
		
		/// <summary>
		/// Pre-order walk; with expanded set, a collapsed node is left out along with its whole
		/// subtree, even at root level.
		/// </summary>
		private void AddNodes(List<IBookletContent> contents, TreeListNodes nodes, bool expanded=false) {
			foreach (TreeListNode node in nodes) {

                if (expanded && !node.Expanded) continue;   // exclude non-expanded nodes and their descendents

                contents.Add(GetContent(node));
                AddNodes(contents, node.Nodes, expanded);
            }
		}

		/// <summary>
		/// A null parent adds a root node.
		/// </summary>
		public TreeListNode AddNode(TreeListNode parent, IBookletContent content) {
            TreeListNodes nodes = parent == null ? this.Nodes : parent.Nodes;
            TreeListNode newNode = nodes.Add();

            // The map entry must exist before SetNode, because SetNode finds the node through
            // GetNode; adding the same content again points the map at the newest node.
            mapping[content] = newNode;
            SetNode(content);

            return newNode;
        }

        /// <summary>
        /// Writes the content's current values into its node. A section with a stored heading
        /// number "3" named "Costs" shows "3. Costs"; other content shows its Name unchanged.
        /// </summary>
        public void SetNode (IBookletContent content)
        {
            TreeListNode node = GetNode(content);
            if (node == null) return;
            if (content.Type == BookletContentType.Section && headerNumbering.ContainsKey(content))
                node.SetValue(TOC, string.Format("{0}. {1}", headerNumbering[content], content.Name));
            else
                node.SetValue(TOC, content.Name);

            // Only documents fill the name and date columns; section rows leave them as they are.
            if (content.Type == BookletContentType.Document)
            {
                node.SetValue(DOCUMENT_NAME, content.DocumentName);
                node.SetValue(DATE_CREATED, content.DocumentCreated.ToLocalDt());
                node.SetValue(DATE_MODIFIED, content.DocumentModified.ToLocalDt());
                node.SetValue(DOCUMENT_DATE, content.DocumentDate.ForceToLocalDate());
            }

            // Documents get an icon chosen from their file name, and sections get the folder icon,
            // in both normal and selected state.
            node.ImageIndex = node.SelectImageIndex = 
                content.Type == BookletContentType.Document ? 
                    DocumentImageUtil.GetImageIndex(content.DocumentName) : CMSImageList.Instance.Folder;
            // Tag is what GetContent reads back, so every node built here can be mapped to its
            // content again.
            node.Tag = content;
        }
        /// <summary>
        /// The number is kept for later SetNode calls, not only applied now.
        /// </summary>
        public void SetHeadingNumber(IBookletContent content, string number)
        {
            headerNumbering[content] = number;
            SetNode(content);
        }

        /// <summary>
        /// Null for a null node or a node whose Tag is not content.
        /// </summary>
        public IBookletContent GetContent(TreeListNode node) { return node==null?null:node.Tag as IBookletContent; }
		public TreeListNode GetNode(IBookletContent content) {return mapping[content]; }

        /// <summary>
        /// Layout goes to "{instance}a.xml" in the client preference folder, which is created if
        /// absent. An existing file is rewritten only when columnsChanged is set. Always returns
        /// true.
        /// </summary>
        public bool SavePreferences(string instance)
        {
            string pathString = string.Format("{0}\\{1}", PreferenceController.ConfigRoot, PreferenceController.ClientPath);
            FileSystemLayer.GetOrCreateDirectory(pathString);

            {
                string fileName = string.Format("{0}\\{1}a.xml", pathString, instance);
                if (!FileSystemLayer.FileExists(fileName) || this.columnsChanged)
                {
                    // Any old file is removed before the new layout is written.
                    FileSystemLayer.TryDeleteIfExists(fileName);
                    this.SaveLayoutToXml(fileName);
                }
            }
            return true;

        }
        /// <summary>
        /// Reads the same per-instance file that SavePreferences writes, then applies fixed view
        /// and behaviour options.
        /// </summary>
        public bool LoadPreferences(string instance)
        {
            string fileName = string.Format("{0}\\{1}\\{2}a.xml", PreferenceController.ConfigRoot, PreferenceController.ClientPath, instance);
            try
            {
                //Get the existance of the file
                if (FileSystemLayer.FileExists(fileName))
                {
                    this.RestoreLayoutFromXml(fileName);
                }
                // A saved layout that hides every column would leave an empty tree, so all columns
                // are shown again.
                int visibleCount = this.Columns.Where(c => c.Visible).Count();
                if (visibleCount == 0)
                {
                    foreach (TreeListColumn column in this.Columns)
                    {
                        column.Visible = true;
                    }
                }
                // These options are set after the restore, so they win over any values the layout
                // file held; UseDefaultLookAndFeel also ends up false whatever the constructor
                // copied.
                this.OptionsView.ShowIndentAsRowStyle = true;
                this.OptionsBehavior.KeepSelectedOnClick = true;
                this.OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
                this.OptionsSelection.EnableAppearanceFocusedCell = false;
                this.OptionsBehavior.AutoChangeParent = false;
                this.OptionsBehavior.AutoNodeHeight = false;
                this.OptionsBehavior.CloseEditorOnLostFocus = false;
                this.OptionsView.AutoWidth = false;
                this.OptionsBehavior.Editable = false;
                this.OptionsBehavior.KeepSelectedOnClick = true;
                this.OptionsBehavior.ShowToolTips = false;
                this.OptionsBehavior.SmartMouseHover = true;
                this.OptionsSelection.MultiSelect = true;
                this.OptionsView.ShowVertLines = false;
                this.OptionsView.ShowHorzLines = true;
                this.OptionsView.ShowIndicator = false;
                this.OptionsMenu.EnableNodeMenu = false;
                this.LookAndFeel.UseDefaultLookAndFeel = false;
                // The last visible column stretches to fill spare width; if none are visible, the
                // last column of all is used.
                IEnumerable<TreeListColumn> visibleColumns = this.VisibleColumns.Count == 0 ? this.Columns : this.VisibleColumns;
                this.AutoFillColumn = visibleColumns.ToList()[visibleColumns.Count() - 1];

                this.columnsChanged = false; // silently discard changes on closure
            }
            catch (Exception ex)
            {
                // A layout that fails to load is logged and its file deleted, so the next load
                // starts from the default columns.
                CMSLogger.Logger.Error(ex);
                FileSystemLayer.TryDeleteIfExists(fileName);
            }
            // Returns true whether or not loading succeeded.
            bool recordsAreGrouped = true;

            return recordsAreGrouped;

        }
    }
}
