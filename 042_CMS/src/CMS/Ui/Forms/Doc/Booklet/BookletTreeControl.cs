/*
 * A Windows Forms control that shows a booklet (a compound document) as a tree of headers and
 * documents, with a toolstrip and a right-click popup menu whose commands pass the user's edits to
 * an IBookletController. The host sets Controller first, which subscribes to its dirty
 * notifications. It then assigns SectionList, which rebuilds the tree from the wrapper's flat,
 * level-numbered content list and restores the expanded headers and scroll position. Selection
 * changes recompute which toolstrip buttons are enabled from the controller's State and the mix of
 * selected headers and documents, and the popup menu copies those enabled flags each time it
 * opens. Drag and drop either adds documents from elsewhere or moves items already in the tree.
 * The menu command objects are only created in OnLoad, and DisableAllMenuOptions touches the sort
 * commands, so a refresh needs the control to have loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Doc.Booklet;
using CMS.Business.Exceptions;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Config;
using CMS.Events;
using CMS.Ui.Doc.Booklet;
using CMS.Ui.Doc.Images;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Forms.Util;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using CMS.Util;
using DotNetLib.Windows.Forms;

namespace CMS.Ui.Forms.Doc.Booklet
{
	/// <summary>
	/// Implements IBookletView. It holds no booklet data of its own: the tree is rebuilt from the
	/// content wrapper on every refresh, and every edit is delegated to the controller, which is
	/// expected to push a new SectionList back so the tree redraws.
	/// </summary>
	public class BookletTreeControl : UserControl, IBookletView
	{
		/// <summary>
		/// Preference key for the tree list view's saved layout. It is read by LoadPreferences in
		/// OnLoad and written by SavePreferences in Dispose.
		/// </summary>
		public static string P_BOOKLET_TREE_CONTROL = "bookletTreeControl";

		private ToolStrip _mainToolStrip;
		private BookletTreeListView _bookletTreeListView;
		/// <summary>
		/// Type name that the create, copy and sub-booklet actions resolve with Type.GetType and
		/// instantiate as an IAction. It must name a loadable type that implements IAction, or
		/// those actions log an error and show a failure box.
		/// </summary>
		private string _launchBookletAction = String.Empty;
		private ToolStripButton _createBriefTsButton;
		private ToolStripButton _copyBriefTsButton;
		private ToolStripButton _createSubBookletTsButton;
		private ToolStripButton _createSectionTsButton;
		private ToolStripButton _renameSectionTsButton;
		private ToolStripButton _deleteSectionTsButton;
		private ToolStripButton _removeDocTsButton;
		private ToolStripButton _renameDocTsButton;
		private ToolStripButton _leftTsButton;
		private ToolStripButton _indentRightTsButton;
		private ToolStripButton _moveUpTsButton;
		private ToolStripButton _moveDownTsButton;
		/// <summary>
		/// Receives every edit and supplies State, Dirty, the Booklet and document lookups. It is
		/// assigned through Controller and used without null checks, so it must be set before any
		/// refresh or action.
		/// </summary>
		private IBookletController _controller = null;
		private ToolStripButton _renameBookletTsButton;
		private ToolStripButton _saveTsButton;
		private ToolStripButton _bookletSplittertsButton;
		private ToolStripButton _deleteBookletTsButton;
		/// <summary>
		/// Source of the flat content sequence enumerated by RefreshContent. Its Content is also
		/// handed to the create and copy actions.
		/// </summary>
		private BookletContentWrapper _contentWrapper = null;

		/// <summary>
		/// Popup-menu commands, built in OnLoad. Each right-click copies its Enabled flag from the
		/// matching toolstrip button, so the toolstrip is the single place where availability is
		/// decided.
		/// </summary>
		private BookletMenuCmd _createBookletMenuCmd = null;
		private BookletMenuCmd _copyBookletMenuCmd = null;
		private BookletMenuCmd _createSubBookletMenuCmd = null;
		private BookletMenuCmd _saveBookletMenuCmd = null;
		private BookletMenuCmd _renameBookletMenuCmd = null;
		private BookletMenuCmd _reapplyTemplateMenuCommand = null;
		private BookletMenuCmd _deleteBookletMenuCmd = null;
		private ToolStripButton _reapplyTemplateTsButton;
		/// <summary>
		/// Only stored and returned by BookletWizardParent; nothing in this control reads it.
		/// </summary>
		private Form _bookletWizardParent = null;
		private BookletMenuCmd _createSectionMenuCmd = null;
		private BookletMenuCmd _renameSectionMenuCmd = null;
		private BookletMenuCmd _deleteSectionMenuCmd = null;
		private BookletMenuCmd _sectDividDocMenuCmd = null;
		private BookletMenuCmd _removeSectDividDocMenuCmd = null;
		private BookletMenuCmd _removeDocMenuCmd = null;
		private BookletMenuCmd _renameDocMenuCmd = null;
		private BookletMenuCmd _leftMenuCmd = null;
		private BookletMenuCmd _indentRightMenuCmd = null;
		private BookletMenuCmd _moveUpMenuCmd = null;
		private BookletMenuCmd _moveDownMenuCmd = null;
		/// <summary>
		/// The ascending and descending "Sort by..." parents have no action of their own and only
		/// hold four child commands. Unlike the other popup commands, their Enabled is set directly
		/// by DisableAllMenuOptions and RefreshMenuCommands rather than copied on right-click.
		/// </summary>
		private BookletMenuCmd _reorderAscendingMenuCmd = null;
		private ToolStripSplitButton _sortAscendingTsSplitButton;
		private ToolStripSplitButton _sortDescendingTsSplitButton;
		private BookletMenuCmd _reorderByDateCreatedAscendingMenuCmd = null;
		private BookletMenuCmd _reorderByDateModifiedAscendingMenuCmd = null;
		private BookletMenuCmd _reorderByDocumentDateAscendingMenuCmd = null;
		private BookletMenuCmd _reorderByNameAscendingMenuCmd = null;
		/// <summary>
		/// Toolstrip drop-down entries created in InitializeComponent. They all share one click
		/// handler that sorts every top-level header, whereas the popup sort commands sort only the
		/// selected headers.
		/// </summary>
		private ToolStripMenuItem _sortByDateCreatedAscendingTsMenuItem;
		private ToolStripMenuItem _sortByDateModifiedAscendingTsMenuItem;
		private ToolStripMenuItem _sortByDocumentDateAscendingTsMenuItem;
		private ToolStripMenuItem _sortByNameAscendingTsMenuItem;
		private BookletMenuCmd _reorderDescendingMenuCmd = null;
		private BookletMenuCmd _reorderByDateCreatedDescendingMenuCmd = null;
		private BookletMenuCmd _reorderByDateModifiedDescendingMenuCmd = null;
		private BookletMenuCmd _reorderByDocumentDateDescendingMenuCmd = null;
		private BookletMenuCmd _reorderByNameDescendingMenuCmd = null;
        private ToolStripMenuItem _sortByDateCreatedDescendingTsMenuItem;
        private ToolStripMenuItem _sortByDateModifiedDescendingTsMenuItem;
        private ToolStripMenuItem _sortByDocumentDateDescendingTsMenuItem;
        private ToolStripMenuItem _sortByNameDescendingTsMenuItem;

		/// <summary>
		/// Builds the designer layout only. Event wiring and menu commands are set up in OnLoad.
		/// </summary>
		public BookletTreeControl() 
		{	
			InitializeComponent();
		}

		/// <summary>
		/// Wires the list view events and builds every popup command. Menu state stays fully
		/// disabled until the first refresh or selection change calls RefreshMenuCommands.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_bookletTreeListView.AllowDrop = true;
			// Overrides the true value set in InitializeComponent, so user-preference sorting is
			// off once the control has loaded.
			_bookletTreeListView.EnableUserPreferenceSorting = false;
			_bookletTreeListView.DragOver += new DragEventHandler(OnBookletListDragOver);
			_bookletTreeListView.DragDrop += new DragEventHandler(OnBookletListDragDrop);
			_bookletTreeListView.ItemDrag += new ItemDragEventHandler(OnBookletItemDrag);
			_bookletTreeListView.MouseDoubleClick += new MouseEventHandler(_bookletTreeListView_DoubleClick);
			_bookletTreeListView.SelectedItemsChanged += new EventHandler(_bookletTreeListView_SelectedItemsChanged);
			_bookletTreeListView.KeyDown += new KeyEventHandler(OnBookletKeyDown);
			_bookletTreeListView.MouseUp += new MouseEventHandler(_bookletTreeListView_MouseUp);

			// Replaces the designer's fixed "Booklet" captions with the domain's own name for a
			// compound document.
			_createBriefTsButton.Text = "Create " + DomainManager.Instance.CompoundDocument;
			_bookletSplittertsButton.Text = "Add " + DomainManager.Instance.CompoundDocument + " Header Document";
			_createSubBookletTsButton.Text = "Create Sub " + DomainManager.Instance.CompoundDocument;
			// Restores the saved layout under P_BOOKLET_TREE_CONTROL; Dispose saves it under the
			// same key.
			_bookletTreeListView.LoadPreferences(P_BOOKLET_TREE_CONTROL);

			// Each BookletMenuCmd takes a caption, an image list index and the action delegate it
			// runs. The button images are looked up from the same shared image list by index.
			_createBookletMenuCmd = new BookletMenuCmd("Create " + DomainManager.Instance.CompoundDocument, CMSImageList.Instance.CreateBrief, this.CreateBookletAction);
			_createBriefTsButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.CreateBrief];

			// The copy popup command uses the CreateBrief image index, while its toolstrip button
			// is given the Copy image.
			_copyBookletMenuCmd = new BookletMenuCmd("Copy " + DomainManager.Instance.CompoundDocument, CMSImageList.Instance.CreateBrief, this.CopyBookletAction);
			_copyBriefTsButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.Copy];

			_createSubBookletMenuCmd = new BookletMenuCmd("Create Sub " + DomainManager.Instance.CompoundDocument, CMSImageList.Instance.CreateBrief, this.CreateSubBookletAction);
			_createSubBookletTsButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.CreateBrief];

			_saveBookletMenuCmd = new BookletMenuCmd("Save " + DomainManager.Instance.CompoundDocument, CMSImageList.Instance.CreateBrief, this.SaveBookletAction);
			_saveTsButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.Save];

			_renameBookletMenuCmd = new BookletMenuCmd("Rename " + DomainManager.Instance.CompoundDocument, CMSImageList.Instance.CreateBrief, this.RenameBookletAction);
			_renameBookletTsButton.Text = "Rename " + DomainManager.Instance.CompoundDocument;
			_renameBookletTsButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.RenameFolder];

			_reapplyTemplateMenuCommand = new BookletMenuCmd("Reapply Template", CMSImageList.Instance.ShowHistory, this.ReapplyTemplateAction);

			_createSectionMenuCmd = new BookletMenuCmd("Create Header", CMSImageList.Instance.CreateBrief, this.CreateSectionAction);
			_createSectionTsButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.CreateBrief];
			_renameSectionMenuCmd = new BookletMenuCmd("Rename Header", CMSImageList.Instance.RenameFolder, this.RenameSectionAction);
			_renameSectionTsButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.RenameFolder];
			_deleteSectionMenuCmd = new BookletMenuCmd("Delete Header", CMSImageList.Instance.DeleteFolder, this.DeleteSectionAction);
			_deleteSectionTsButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.DeleteFolder];

			_sectDividDocMenuCmd = new BookletMenuCmd("Apply Header Document", CMSImageList.Instance.CreateBrief, this.AddBookletSplitterAction);
			// Passes -1 in place of an image list index, as the indent and move commands below
			// also do.
			_removeSectDividDocMenuCmd = new BookletMenuCmd("Remove Header Document", -1, this.RemoveBookletSplitterAction);

			_removeDocMenuCmd = new BookletMenuCmd("Remove Document", CMSImageList.Instance.Delete, this.RemoveDocumentAction);
			_removeDocTsButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.Delete];
			_renameDocMenuCmd = new BookletMenuCmd("Rename Document", CMSImageList.Instance.RenameDocument, this.RenameDocumentAction);
			_renameDocTsButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.RenameDocument];

			_leftMenuCmd = new BookletMenuCmd("Indent Left", -1, this.IndentLeftAction);
			_indentRightMenuCmd = new BookletMenuCmd("Indent Right", -1, this.IndentRightAction);

			_moveUpMenuCmd = new BookletMenuCmd("Move Up", -1, this.MoveUpAction);
			_moveDownMenuCmd = new BookletMenuCmd("Move Down", -1, this.MoveDownAction);

			_deleteBookletMenuCmd = new BookletMenuCmd("Delete " + DomainManager.Instance.CompoundDocument, CMSImageList.Instance.Delete, this.DeleteBookletAction);
			_deleteBookletTsButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.Delete];
			_deleteBookletTsButton.Text = "Delete " + DomainManager.Instance.CompoundDocument;

			//sort
			_reorderAscendingMenuCmd = new BookletMenuCmd("Sort Ascending by...", CMSImageList.Instance.SortAscending, null);
			_reorderDescendingMenuCmd = new BookletMenuCmd("Sort Descending by...", CMSImageList.Instance.SortDescending, null);

			_sortAscendingTsSplitButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortAscending];
			_sortDescendingTsSplitButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortDescending];
			
			_reorderByDateCreatedAscendingMenuCmd = new BookletMenuCmd("Date Created", CMSImageList.Instance.SortByDateCreated, this.ReorderByDateCreatedAscendingBookletAction);
			_reorderByDateModifiedAscendingMenuCmd = new BookletMenuCmd("Date Modified", CMSImageList.Instance.SortByDateModified, this.ReorderByDateModifiedAscendingBookletAction);
			_reorderByDocumentDateAscendingMenuCmd = new BookletMenuCmd("Document Date", CMSImageList.Instance.SortByDocumentDate, this.ReorderByDocumentDateAscendingBookletAction);
			_reorderByNameAscendingMenuCmd = new BookletMenuCmd("Name", CMSImageList.Instance.SortByName, this.ReorderByNameAscendingBookletAction);

			_reorderAscendingMenuCmd.MenuCommands.Add(_reorderByDateCreatedAscendingMenuCmd);
			_reorderAscendingMenuCmd.MenuCommands.Add(_reorderByDateModifiedAscendingMenuCmd);
			_reorderAscendingMenuCmd.MenuCommands.Add(_reorderByDocumentDateAscendingMenuCmd);
			_reorderAscendingMenuCmd.MenuCommands.Add(_reorderByNameAscendingMenuCmd);

			_reorderByDateCreatedDescendingMenuCmd = new BookletMenuCmd("Date Created", CMSImageList.Instance.SortByDateCreated, this.ReorderByDateCreatedDescendingBookletAction);
			_reorderByDateModifiedDescendingMenuCmd = new BookletMenuCmd("Date Modified", CMSImageList.Instance.SortByDateModified, this.ReorderByDateModifiedDescendingBookletAction);
			_reorderByDocumentDateDescendingMenuCmd = new BookletMenuCmd("Document Date", CMSImageList.Instance.SortByDocumentDate, this.ReorderByDocumentDateDescendingBookletAction);
			_reorderByNameDescendingMenuCmd = new BookletMenuCmd("Name", CMSImageList.Instance.SortByName, this.ReorderByNameDescendingBookletAction);

			_reorderDescendingMenuCmd.MenuCommands.Add(_reorderByDateCreatedDescendingMenuCmd);
			_reorderDescendingMenuCmd.MenuCommands.Add(_reorderByDateModifiedDescendingMenuCmd);
			_reorderDescendingMenuCmd.MenuCommands.Add(_reorderByDocumentDateDescendingMenuCmd);
			_reorderDescendingMenuCmd.MenuCommands.Add(_reorderByNameDescendingMenuCmd);

			// Must run after the sort commands above are created, because it sets their Enabled.
			DisableAllMenuOptions();
		}

		/// <summary>
		/// F2 renames only when exactly one selected row has content. RenameDocumentAction goes
		/// through Rename, which picks the header or document dialog by the item's type, so it
		/// works for both.
		/// </summary>
		private void OnBookletKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F2)
			{
				if (SelectedContent.Count == 1)
				{
					RenameDocumentAction();
				}
			}
		}

		/// <summary>
		/// Snapshot of the current selection's content. Rows that are null or have null Content are
		/// skipped, and the result wraps a new list, so later selection changes do not alter it.
		/// </summary>
		public ReadOnlyCollection<IBookletContent> SelectedContent
		{
			get
			{
				List<IBookletContent> selectedContent = new List<IBookletContent>();
				foreach (ABookletListViewItem lvi in _bookletTreeListView.SelectedItems)
				{
					if(lvi!=null && lvi.Content!=null)
					{
						selectedContent.Add(lvi.Content);
					}
				}
				return selectedContent.AsReadOnly();
			}
		}

		public Form BookletWizardParent
		{
			get
			{
				return _bookletWizardParent;
			}
			set
			{
				_bookletWizardParent = value;
			}
		}

		public string LaunchBookletAction
		{
			set
			{
				_launchBookletAction = value;
			}
			get
			{
				return _launchBookletAction;
			}
		}

		/// <summary>
		/// Each assignment adds another DirtyEvent handler and nothing here removes one. The value
		/// must not be null because it is dereferenced at once.
		/// </summary>
		public IBookletController Controller
		{
			set
			{
				_controller = value;
				_controller.DirtyEvent += new DirtyEventHandler(_controller_DirtyEvent);
			}
			get
			{
				return _controller;
			}
		}

		/// <summary>
		/// Exposes the inner tree list view to callers.
		/// </summary>
		public BookletTreeListView TreeListView
		{
			get
			{
				return _bookletTreeListView;
			}
		}

		/// <summary>
		/// Assigning the wrapper rebuilds the tree at once. When set from a non-UI thread it
		/// marshals RefreshContent through Control.Invoke, which blocks the caller until the
		/// rebuild finishes.
		/// </summary>
		public BookletContentWrapper SectionList
		{
			set
			{
				_contentWrapper = value;
				if (_bookletTreeListView.InvokeRequired)
				{
					Invoke( new ThreadSafeDelegate(RefreshContent));
				}
				else
				{
					RefreshContent();
				}
			}
		}

		/// <summary>
		/// Collects the IDs of expanded headers, descending only into headers that are themselves
		/// expanded. For example, if header 5 is expanded and contains expanded header 9, the
		/// result is [5, 9]. If header 5 is collapsed, 9 is not recorded even if it is expanded.
		/// Document rows never contribute IDs.
		/// </summary>
		private List<int> GetListOfExpandedNodes(ContainerListViewItemCollection listViewItemCollection)
		{
			List<int> list = new List<int>();
			
			foreach (ContainerListViewItem lvi in listViewItemCollection)
			{
				if (lvi is ABookletListViewItem)
				{
					IBookletContent content = (lvi as ABookletListViewItem).Content;

					if (lvi.Expanded && content.Type == BookletContentType.Section)
					{
						list.Add(content.ID);
						
						if (lvi.HasChildren)
						{
							list.AddRange(GetListOfExpandedNodes(lvi.Items));
						}
						
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Rebuilds the whole tree from the wrapper's flat sequence, using each item's Level to
		/// decide nesting. For example, with A(L1), d(L2), B(L2), e(L3), C(L1): A goes to the root;
		/// d and B go under A; e goes under B; C climbs back through GetParentCollection to the
		/// root. The scroll position and expanded header IDs are captured before Clear, because
		/// Clear discards the nodes that hold them.
		/// </summary>
		public void RefreshContent()
		{
			int vscroll = _bookletTreeListView.VerScrollBar.Value;
			List<int> listIDs = GetListOfExpandedNodes(_bookletTreeListView.Items);

			_bookletTreeListView.Items.Clear();

			IEnumerator<IBookletContent> enumerator = _contentWrapper.Enumerator;
			// Most recently placed node; it is reassigned on every iteration before use.
			ABookletListViewItem node = null;

			// Most recent header node. Only headers update it, so documents that follow a header
			// nest under it until a header at the same or a shallower level appears.
			SectionListViewItem sectionItem = null;

			// Heading numbers are optional through this configuration key, which defaults to true.
			// When it is off, the map stays empty and no heading text is set.
			bool showHeadingNumbers = CMSConfigurationSettings.GetConfigBoolean("cms.booklet.heading.numbering", true);

			Dictionary<IBookletContent, string> heading_numbers = new Dictionary<IBookletContent, string>();
			if (showHeadingNumbers)
			{
				heading_numbers = _controller.GenerateHeaderNumbering();
			}

			while (enumerator.MoveNext())
			{
				IBookletContent newBookletContent = enumerator.Current;
				if (newBookletContent.Type == BookletContentType.Section)
				{
					node = CreateSectionNode(newBookletContent);
					// A header whose document is missing or fails to build is left out. Its
					// content that follows is still placed relative to the previous header, or the
					// root if there is none.
					if (node == null)
					{ 
						continue;
					}

					// Direct child case: the item is deeper than the current header, so no
					// climbing is needed.
					if (sectionItem != null &&
						newBookletContent.Level > sectionItem.Content.Level)
					{
						sectionItem.Items.Add(node);
					}
					else
					{
						// Same level or shallower: climb from the current header to the nearest
						// ancestor with a smaller level, or fall back to the root.
						ContainerListViewItemCollection parentCollection = GetParentCollection(newBookletContent, sectionItem);
						parentCollection.Add(node);
					}

					// The cast cannot fail, because CreateSectionNode only returns
					// SectionListViewItem or null, and null was skipped above.
					sectionItem = node as SectionListViewItem;

					if (heading_numbers.ContainsKey(newBookletContent))
					{
						sectionItem.Heading = heading_numbers[newBookletContent];
					}
				}
				else // is of type document
				{
					// Documents whose document record cannot be loaded are skipped without
					// interrupting the rebuild.
					node = CreateDocumentNode(newBookletContent);
					if (node==null)
					{ 
						continue;
					}

					if (sectionItem != null &&
						newBookletContent.Level > sectionItem.Content.Level)
					{
						sectionItem.Items.Add(node);
					}
					else
					{
						ContainerListViewItemCollection parentCollection = GetParentCollection(newBookletContent, sectionItem);
						parentCollection.Add(node);
					}
				}
			}

			// The selection was cleared with the old nodes, so the buttons are recomputed against
			// the new tree.
			RefreshMenuCommands();

			// Re-expands each remembered header by ID. ExpandNode also expands its ancestors, so
			// the restored state does not depend on the order of the list.
			foreach (int id in listIDs)
			{
				ExpandNode(id, _bookletTreeListView.Items);
			}

			// Clamps the old scroll value, because the rebuilt tree may be shorter than before.
			_bookletTreeListView.VerScrollBar.Value = Math.Min(vscroll, _bookletTreeListView.VerScrollBar.Maximum);
		}

		/// <summary>
		/// Decides which toolstrip buttons and sort commands are enabled. It starts from everything
		/// off. TemplateLocked leaves everything off, including save. Normal enables the
		/// booklet-wide buttons and the group actions for a uniform selection. CustomBooklet only
		/// allows creating headers. Per-item actions such as indent, move and rename are then
		/// enabled only for exactly one selected row.
		/// </summary>
		private void RefreshMenuCommands()
		{
			bool is_mutiple = false;
			bool has_document = false;
			bool has_section = false;

			ContainerListViewSelectedItemCollection selectItems = this._bookletTreeListView.SelectedItems;

			
			if (selectItems.Count > 1)
			{
				is_mutiple = true;
			}

			ABookletListViewItem abItem;
			// Each selected row is cast to ABookletListViewItem and its Content is read, so every
			// selected row must carry content.
			foreach (ABookletListViewItem item in selectItems)
			{
				if (item.Content.Type == BookletContentType.Section)
				{
					has_section = true;
				}
				else if (item.Content.Type == BookletContentType.Document)
				{
					has_document = true;
				}
			}
			
			DisableAllMenuOptions();

			if (this._controller.State == BookletControlState.TemplateLocked)
			{
				return;
			}

			// Save follows the controller's Dirty flag whenever the booklet is not
			// template-locked, whatever the selection.
			_saveTsButton.Enabled = this._controller.Dirty;

			if (this._controller.State == BookletControlState.Normal)
			{
				_createBriefTsButton.Enabled = true;
				_createSubBookletTsButton.Enabled = true;
				_renameBookletTsButton.Enabled = true;
				_deleteBookletTsButton.Enabled = true;
				_createSectionTsButton.Enabled = true;
				_reapplyTemplateTsButton.Enabled = true;
				_bookletSplittertsButton.Enabled = true;

				// For a selection of one type, even several rows: all documents allows removal;
				// all headers allows deleting and sorting them. A mixed selection gets neither.
				if (has_document == true && has_section == false)
				{
					_removeDocTsButton.Enabled = true;
				}
				else if (has_document == false && has_section == true)
				{
					_deleteSectionTsButton.Enabled = true;
					_reorderAscendingMenuCmd.Enabled = true;
					_reorderDescendingMenuCmd.Enabled = true;
				}
			}

			//a custom booklet allows adding multiple Sections
			if (this._controller.State == BookletControlState.CustomBooklet)
			{
				_createSectionTsButton.Enabled = true;
			}
			
			// The following checks narrow to exactly one selected row of a single type before the
			// per-item buttons are considered.
			if (selectItems.Count == 0)
			{
				return;
			}

			//disable delete offerings for types of that are mixed, if it's the same type then another portion of this method will handle the others
			if (has_document == true && has_section == true)
			{
				return;
			}

			if (is_mutiple == true)
			{
				return;
			}

			abItem = selectItems[0] as ABookletListViewItem;

			// In Template state, only a document whose content state is Checkin_auto_update can be
			// moved, indented, removed or renamed. Headers stay fixed.
			if (this._controller.State == BookletControlState.Template)
			{
				if (_controller.GetContentState(abItem.Content) == ContentStatus.Checkin_auto_update)
				{
					if (has_document == true)
					{
						_indentRightTsButton.Enabled = true;
						_leftTsButton.Enabled = true;
						_moveDownTsButton.Enabled = true;
						_moveUpTsButton.Enabled = true;
						_removeDocTsButton.Enabled = true;
						_renameDocTsButton.Enabled = true;
					}
				}
			}
			else if (this._controller.State == BookletControlState.Normal)
			{
				if (has_document == true)
				{
					_indentRightTsButton.Enabled = true;
					_leftTsButton.Enabled = true;
					_moveDownTsButton.Enabled = true;
					_moveUpTsButton.Enabled = true;
					_removeDocTsButton.Enabled = true;
					_renameDocTsButton.Enabled = true;
				}
				else if (has_section == true)
				{
					_deleteSectionTsButton.Enabled = true;
					_indentRightTsButton.Enabled = true;
					_leftTsButton.Enabled = true;
					_moveDownTsButton.Enabled = true;
					_moveUpTsButton.Enabled = true;
					_renameSectionTsButton.Enabled = true;
					_reorderAscendingMenuCmd.Enabled = true;
					_reorderDescendingMenuCmd.Enabled = true;
				}
			}
			else if (this._controller.State == BookletControlState.CustomBooklet && has_section == true)
			{
				_deleteSectionTsButton.Enabled = true;
				_indentRightTsButton.Enabled = true;
				_leftTsButton.Enabled = true;
				_moveDownTsButton.Enabled = true;
				_moveUpTsButton.Enabled = true;
				_renameSectionTsButton.Enabled = true;
				_reorderAscendingMenuCmd.Enabled = true;
				_reorderDescendingMenuCmd.Enabled = true;
			}

		}

		/// <summary>
		/// Depth-first search of the whole tree, including collapsed branches, for header rows with
		/// the given ID. Each match is expanded together with all its ancestors. Document rows
		/// never match, even with an equal ID.
		/// </summary>
		private void ExpandNode(int id, ContainerListViewItemCollection listViewItemCollection)
		{
			foreach (ContainerListViewItem lvi in listViewItemCollection)
			{
				if (lvi is ABookletListViewItem)
				{
					IBookletContent content = (lvi as ABookletListViewItem).Content;
					if (id == content.ID && content.Type == BookletContentType.Section)
					{
						this.ExpandParentNodes(lvi.ParentItem);
						lvi.Expand();
					}	
				}
				if (lvi.HasChildren)
				{
					ExpandNode(id, lvi.Items);
				}
			}
		}

		/// <summary>
		/// Recurses to the root first and expands on the way back, so outer nodes open before inner
		/// ones.
		/// </summary>
		private void ExpandParentNodes(ContainerListViewItem node)
		{
			if (node == null)
			{
				return;
			}
			ExpandParentNodes(node.ParentItem);
			node.Expand();
		}

		private void ExpandAllNodes()
		{
			ExpandSubNodes(_bookletTreeListView.Items);
		}

		/// <summary>
		/// Expands children before their parent. Each item is cast to ABookletListViewItem, so the
		/// collection must hold only booklet rows.
		/// </summary>
		private void ExpandSubNodes(ContainerListViewItemCollection lviCollection)
		{
			if (lviCollection == null)
			{
				return;
			}

			foreach (ABookletListViewItem lvi in lviCollection)
			{
				ExpandSubNodes(lvi.Items);
				lvi.Expand();
			}
		}

		/// <summary>
		/// Finds the collection a new item belongs in by climbing from the given header until it
		/// reaches one with a strictly smaller Level. For example, from header B at level 2 under A
		/// at level 1, an item at level 2 climbs past B (2 &gt;= 2) and stops at A (1 &lt; 2), so
		/// it goes into A.Items. An item at level 1 climbs past both and lands in the root.
		/// </summary>
		private ContainerListViewItemCollection GetParentCollection(IBookletContent booklet, SectionListViewItem parentItem)
		{
			if (parentItem == null)
			{
				return  _bookletTreeListView.Items;
			}

			SectionListViewItem parent = parentItem;
			while (parent.Content.Level >= booklet.Level)
			{
				parent = parent.ParentItem as SectionListViewItem;
				if(parent == null)
				{
					return _bookletTreeListView.Items;
				}
			}
			return parent.Items;
		}


		/// <summary>
		/// Builds a header row. When DocId is neither -2 nor -1, the header's own document is
		/// loaded. Otherwise, when DocId is -1 and the booklet's SeperatorSheetId is not -1, the
		/// booklet-wide sheet is loaded. The loaded document's name goes into sub-item 5. If the
		/// needed document cannot be found, or anything throws, the result is null and the header
		/// is left out of the tree.
		/// </summary>
		private SectionListViewItem CreateSectionNode(IBookletContent section)
		{
			try{
				SectionListViewItem result = new SectionListViewItem(section);
				result.ImageIndex = CMSImageList.Instance.Folder;
				if(section.DocId != -2 && section.DocId != -1)
				{
					IDocumentInfo doc = this._controller.GetDocument(section.DocId);
					if(doc==null)
					{
						CMSLogger.Logger.Warn("CreateDocumentNode() Header Document missing with id="+section.DocId);
						return null;
					}
					// Six sub-items are added so that index 5 exists. Only that last column is
					// filled for header rows.
					result.SubItems.Add(new TreeListViewSubItem(0));
					result.SubItems.Add(new TreeListViewSubItem(1));
					result.SubItems.Add(new TreeListViewSubItem(2));
					result.SubItems.Add(new TreeListViewSubItem(3));
					result.SubItems.Add(new TreeListViewSubItem(4));
					result.SubItems.Add(new TreeListViewSubItem(5));
					result.SubItems[5].Text = doc.Name;
				}
				else if(this._controller.Booklet.SeperatorSheetId != -1 && section.DocId != -2)
				{
					IDocumentInfo doc = this._controller.GetDocument(this._controller.Booklet.SeperatorSheetId);
					if(doc==null)
					{
						CMSLogger.Logger.Warn("CreateDocumentNode() Header Document missing with id="+this._controller.Booklet.SeperatorSheetId);
						return null;
					}
					result.SubItems.Add(new TreeListViewSubItem(0));
					result.SubItems.Add(new TreeListViewSubItem(1));
					result.SubItems.Add(new TreeListViewSubItem(2));
					result.SubItems.Add(new TreeListViewSubItem(3));
					result.SubItems.Add(new TreeListViewSubItem(4));
					result.SubItems.Add(new TreeListViewSubItem(5));
					result.SubItems[5].Text = doc.Name;
				}

				return result;
			}
			catch(Exception exc)
			{
				CMSLogger.Logger.Error("Failed to create booklet Header node", exc);
			}

			return null;
		}

		/// <summary>
		/// Builds a document row with the columns content name, document name, created, modified
		/// and document date. Created and modified are converted to local time in the client short
		/// pattern. A missing document or any exception logs and returns null, so the row is
		/// skipped.
		/// </summary>
		private SectionDocumentListViewItem CreateDocumentNode(IBookletContent sectionContent)
		{
			try
			{
				IDocumentInfo document = this._controller.GetDocument(sectionContent.DocId);
				if(document==null)
				{
					CMSLogger.Logger.Warn("CreateDocumentNode() Document missing with id="+sectionContent.DocId);
					return null;
				}
				SectionDocumentListViewItem result = new SectionDocumentListViewItem(sectionContent);

				// Files whose type is not recognised from their name get the Delete icon instead
				// of a type icon.
				result.ImageIndex =DocumentHelper.GetDocumentType(document.Name)==DocumentType.Unknown?
					CMSImageList.Instance.Delete:
					DocumentImageUtil.GetImageIndex(document.Name);

				result.SubItems.Add(new TreeListViewSubItem(0));
				result.SubItems.Add(new TreeListViewSubItem(1));
				result.SubItems.Add(new TreeListViewSubItem(2));
				result.SubItems.Add(new TreeListViewSubItem(3));
				result.SubItems.Add(new TreeListViewSubItem(4));
				result.SubItems[0].Text = sectionContent.Name;
				result.SubItems[1].Text = document.Name;
				result.SubItems[2].Text = DateTimeUtil.ToLocalDt(document.Created).ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ClientShortDatetimePattern));
				result.SubItems[3].Text = DateTimeUtil.ToLocalDt(document.Modified).ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ClientShortDatetimePattern));
				result.SubItems[4].Text = DateTimeUtil.ToDisplayString(DateTimeUtil.ForceToLocalDate(document.DocumentDate));

                // Content flagged Unsorted is drawn in blue across all five columns.
                if (sectionContent.Unsorted)
                {
                    result.SubItems[0].ForeColor = Color.Blue;
                    result.SubItems[1].ForeColor = Color.Blue;
                    result.SubItems[2].ForeColor = Color.Blue;
                    result.SubItems[3].ForeColor = Color.Blue;
                    result.SubItems[4].ForeColor = Color.Blue;
                }
                
                return result;
			}
			catch(Exception exc)
			{
				CMSLogger.Logger.Error("Failed to create booklet document node", exc);
			}
			return null;
		}

		/// <summary>
		/// Resets the listed buttons and both sort parents to disabled. RefreshMenuCommands calls
		/// this first and then re-enables only what the current state and selection allow.
		/// </summary>
		private void DisableAllMenuOptions()
		{
			_reapplyTemplateTsButton.Enabled = false;
			
			_createBriefTsButton.Enabled = false;
			_renameBookletTsButton.Enabled = false;
			_createSubBookletTsButton.Enabled = false;
			_deleteBookletTsButton.Enabled = false;
			_saveTsButton.Enabled = false;

			_createSectionTsButton.Enabled = false;
			_deleteSectionTsButton.Enabled = false;

			_indentRightTsButton.Enabled = false;
			_leftTsButton.Enabled = false;
			_moveDownTsButton.Enabled = false;
			_moveUpTsButton.Enabled = false;
			_removeDocTsButton.Enabled = false;
			_renameDocTsButton.Enabled = false;
			_renameSectionTsButton.Enabled = false;
			_reorderAscendingMenuCmd.Enabled = false;
			_reorderDescendingMenuCmd.Enabled = false;
		}

		/// <summary>
		/// Shared rename path for headers and documents. It picks the dialog captions by content
		/// type, limits input to 200 characters and returns on Cancel. A value that is blank after
		/// trimming is rejected with a warning. Otherwise the trimmed name is passed to the
		/// controller. A null item does nothing, and any failure is logged.
		/// </summary>
		private void Rename(ABookletListViewItem item)
		{
			try
			{
				if (item == null)
				{
					return;
				}


				SingleInputForm nameFormDlg = new SingleInputForm();
				if (item.Content.Type == BookletContentType.Document)
				{
					nameFormDlg.Text = "Rename Document";
					nameFormDlg.Title = "Document name";
					nameFormDlg.Description = "Enter or modfiy the Document name.";
				}
				else if (item.Content.Type == BookletContentType.Section)
				{
					nameFormDlg.Text = "Rename Header";
					nameFormDlg.Title = "Header name";
					nameFormDlg.Description = "Enter or modfiy the Header name.";
				}
				nameFormDlg.Value = item.Content.Name;
				nameFormDlg.MaxLength = 200;
				if (nameFormDlg.ShowDialog(this) == DialogResult.Cancel)
				{
					return;
				}

				if (string.IsNullOrEmpty(nameFormDlg.Value.Trim()))
				{
					MessageBox.Show(this, "Cannot rename to an empty string. Please try again with a valid name.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;			
				}
				
				this._controller.Rename(item.Content, nameFormDlg.Value.Trim());
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Shows the popup menu on right mouse-up. It first copies each command's Enabled flag from
		/// its toolstrip button, so the menu matches whatever RefreshMenuCommands last decided. The
		/// menu is rebuilt on every click, but it reuses the same command objects and appends any
		/// snap-in commands registered for this control.
		/// </summary>
		private void _bookletTreeListView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{

				// Raises this control's own MouseUp with the list view's event data before any
				// filtering.
				base.OnMouseUp(e);

				if (e.Button != MouseButtons.Right)
				{
					return;
				}

				//examine application state. Bail out if app is in a state that does not allow menu commands 
				if (this._controller.State == BookletControlState.TemplateLocked)
				{
					return;
				}

				
				_saveBookletMenuCmd.Enabled = this._controller.Dirty;
				_createBookletMenuCmd.Enabled = this._createBriefTsButton.Enabled;
				// The copy command follows its button, which neither DisableAllMenuOptions nor
				// RefreshMenuCommands changes.
				_copyBookletMenuCmd.Enabled = this._copyBriefTsButton.Enabled;
				_createSubBookletMenuCmd.Enabled = _createSubBookletTsButton.Enabled;
				_renameBookletMenuCmd.Enabled = this._renameBookletTsButton.Enabled;
				_deleteBookletMenuCmd.Enabled = this._deleteBookletTsButton.Enabled;

				_createSectionMenuCmd.Enabled = this._createSectionTsButton.Enabled;
				_renameSectionMenuCmd.Enabled = this._renameSectionTsButton.Enabled;
				// Both apply and remove header document follow the one splitter button.
				_sectDividDocMenuCmd.Enabled = this._bookletSplittertsButton.Enabled;
				_removeSectDividDocMenuCmd.Enabled = this._bookletSplittertsButton.Enabled;

				_deleteSectionMenuCmd.Enabled = this._deleteSectionTsButton.Enabled;

				_removeDocMenuCmd.Enabled = this._removeDocTsButton.Enabled;
				_renameDocMenuCmd.Enabled = this._renameDocTsButton.Enabled;

				_leftMenuCmd.Enabled = this._leftTsButton.Enabled;
				_indentRightMenuCmd.Enabled = this._indentRightTsButton.Enabled;


				_moveUpMenuCmd.Enabled = this._moveUpTsButton.Enabled;
				_moveDownMenuCmd.Enabled = this._moveDownTsButton.Enabled;

				_reapplyTemplateMenuCommand.Enabled = _reapplyTemplateTsButton.Enabled;

				// Menu display is skipped when the cursor maps exactly to this control's origin.
				Point screenPoint = this.PointToClient(Cursor.Position);
				if (screenPoint == Point.Empty)
				{
					return;
				}

				PopupMenu menu = new PopupMenu();

				menu.MenuCommands.Add(_createBookletMenuCmd);
				menu.MenuCommands.Add(_copyBookletMenuCmd); 
				menu.MenuCommands.Add(_createSubBookletMenuCmd);
				menu.MenuCommands.Add(_saveBookletMenuCmd);
				menu.MenuCommands.Add(_renameBookletMenuCmd);
				menu.MenuCommands.Add(_reapplyTemplateMenuCommand); 
				menu.MenuCommands.Add(new SeparatorMenuCommand());
				menu.MenuCommands.Add(_createSectionMenuCmd); 
				menu.MenuCommands.Add(_renameSectionMenuCmd); 
				menu.MenuCommands.Add(_deleteSectionMenuCmd);
				menu.MenuCommands.Add(_sectDividDocMenuCmd);
				menu.MenuCommands.Add(_removeSectDividDocMenuCmd);
				menu.MenuCommands.Add(new SeparatorMenuCommand());
				menu.MenuCommands.Add(_removeDocMenuCmd); 
				menu.MenuCommands.Add(_renameDocMenuCmd);
				menu.MenuCommands.Add(new SeparatorMenuCommand());
				menu.MenuCommands.Add(_leftMenuCmd); 
				menu.MenuCommands.Add(_indentRightMenuCmd);
				menu.MenuCommands.Add(_moveUpMenuCmd); 
				menu.MenuCommands.Add(_moveDownMenuCmd);
				menu.MenuCommands.Add(new SeparatorMenuCommand()); menu.MenuCommands.Add(_reorderAscendingMenuCmd);
				menu.MenuCommands.Add(_reorderDescendingMenuCmd);
				menu.MenuCommands.Add(new SeparatorMenuCommand());

				menu.MenuCommands.Add(_deleteBookletMenuCmd);

				ArrayList snapInMenuCmdList = SnapInManager.Instance.GetSnapInMenuCommands(this);
				foreach (CMSMenuCommand cmsMenuCommand in snapInMenuCmdList)
				{
					menu.MenuCommands.Add(cmsMenuCommand);
				}
				
				// Shown at the click position converted from list view coordinates to screen
				// coordinates.
				menu.TrackPopup(_bookletTreeListView, _bookletTreeListView.PointToScreen(new Point(e.X, e.Y)));
				
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
		}

		/// <summary>
		/// Handles the two drag payload types produced by OnBookletItemDrag and by external
		/// document sources. Dropping outside any row does nothing.
		/// </summary>
		private void OnBookletListDragDrop(object sender, DragEventArgs e)
		{

			ABookletListViewItem dropTargetItem = _bookletTreeListView.GetListItem(e.X, e.Y) as ABookletListViewItem;

			if (dropTargetItem == null)
			{
				return;
			}

			//new documents are being dropped into the list. dropTargetItem is used to find its parent or be the parent
			if (e.Data.GetDataPresent(typeof(List<IDragDropItem<IDocumentInfo>>)))
			{
				// External documents: the controller reports which are already in the booklet, and
				// the user may cancel. The documents are then added relative to the target row,
				// which is expanded if it is a header. Finally each drag item is asked to remove
				// itself from its source.
				List<IDragDropItem<IDocumentInfo>> dropItems = (List<IDragDropItem<IDocumentInfo>>) e.Data.GetData(typeof(List<IDragDropItem<IDocumentInfo>>));
				if (dropItems == null)
				{
					return;
				}

				List<IDocumentInfo> documents = new List<IDocumentInfo>();
				foreach (IDragDropItem<IDocumentInfo> dragDropItem in dropItems)
				{
					documents.Add(dragDropItem.Item);
				}

                List<IDocumentInfo> result = this._controller.ContainsDocument(documents);

                if (result != null && result.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("The following documents are already contained in the ");
                    sb.Append(DomainManager.Instance.CompoundDocument);
                    sb.AppendLine(". Do you want to continue?");
                    foreach (IDocumentInfo doc in result)
                    {
                        sb.AppendLine(doc.Name);

                    }
                    DialogResult dresult = MessageBox.Show(this, sb.ToString(), DomainManager.Instance.Domain, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                    if (dresult == DialogResult.Cancel)
                    {

                        return;
                    }
                }


				this._controller.AddDocuments(dropTargetItem.Content, documents);

				ExpandNode(dropTargetItem.Content.ID, _bookletTreeListView.Items);

				foreach (IDragDropItem<IDocumentInfo> dragDropItem in dropItems)
				{
					dragDropItem.RemoveFromSource();
				}
				
				return;
			}

			//documents are being moved from one location in the list to another
			if (e.Data.GetDataPresent(typeof(List<ABookletListViewItem>)))
			{
				// Internal move: dragged items are processed in list order. A null item or the
				// target itself stops the loop, and items already moved stay moved. A header
				// dropped on a row at the same level moves with its contents. Anything else goes
				// through MoveContent, with the target passed first.
				List<ABookletListViewItem> dropItems = (List<ABookletListViewItem>) e.Data.GetData(typeof(List<ABookletListViewItem>));
				foreach (ABookletListViewItem draggedItem in dropItems)
				{
					if (draggedItem == null)
					{
						return;
					}

					if (draggedItem == dropTargetItem)
					{
						return;
					}

					if (draggedItem.Content.Type == BookletContentType.Section && (draggedItem.Content.Level == dropTargetItem.Content.Level ))
					{
						_controller.MoveSectionAndContents(draggedItem.Content, dropTargetItem.Content);						
					}
					else
					{
						_controller.MoveContent(dropTargetItem.Content, draggedItem.Content);
					}
				}			
			}				
		}

		/// <summary>
		/// Chooses the drop effect and auto-scrolls during a drag. When the cursor is within 20
		/// pixels of the bottom, the view scrolls down by 3 if that stays below Maximum. Near the
		/// top, the band is 20 pixels plus the column header height, and the view scrolls up by 3
		/// if that stays above Minimum.
		/// </summary>
		private void OnBookletListDragOver(object sender, DragEventArgs e)
		{
			//check the screen cords of the mouse relative to the parent listview.
			//if the mouse is within 20px of the top or bottom and there is more scoll available in that direction then scroll.
			Point pt = PointToClient(Cursor.Position);
			if (pt.Y + 20 > this.Height)
			{
				if (_bookletTreeListView.VerScrollBar.Value + 3 < _bookletTreeListView.VerScrollBar.Maximum)
				{
					_bookletTreeListView.VerScrollBar.Value += 3;
				}
			}
			else if (pt.Y < Top + 20 + _bookletTreeListView.HeaderHeight)
			{
				if (_bookletTreeListView.VerScrollBar.Value - 3 > _bookletTreeListView.VerScrollBar.Minimum)
				{
					_bookletTreeListView.VerScrollBar.Value -= 3;
				}
			}

			// No row under the cursor means no drop. An empty document list also refuses the drop.
			// Both payload types use Copy as the accepted effect.
			ABookletListViewItem item = _bookletTreeListView.GetListItem(e.X, e.Y) as ABookletListViewItem;
			if (item == null)
			{
				e.Effect = DragDropEffects.None;
			}				
			//check if Documents are being dropped in, if so allow the drop
			else if (e.Data.GetDataPresent(typeof(List<IDragDropItem<IDocumentInfo>>)))
			{
				List<IDragDropItem<IDocumentInfo>> items = (List<IDragDropItem<IDocumentInfo>>) e.Data.GetData(typeof(List<IDragDropItem<IDocumentInfo>>));				

				e.Effect = items.Count == 0 ? DragDropEffects.None : DragDropEffects.Copy;
			}
			//check if any normal booklist items are being drag around, allow the drags
			else if (e.Data.GetDataPresent(typeof(List<ABookletListViewItem>)))
			{
				List<ABookletListViewItem> dropItems = (List<ABookletListViewItem>) e.Data.GetData(typeof(List<ABookletListViewItem>));
				if (dropItems != null && dropItems.Count > 0)
				{
					e.Effect = DragDropEffects.Copy;
				}
				else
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
		/// Starts an internal drag with the selected rows as a List of ABookletListViewItem, which
		/// is the type DragOver and DragDrop look for. A selection mixing documents and headers
		/// starts no drag, so headers and documents are never moved together.
		/// </summary>
		private void OnBookletItemDrag(object sender, ItemDragEventArgs e)
		{
			if (_bookletTreeListView.SelectedItems.Count == 0)
			{
				return;
			}

			int countSection = 0;
			int countDoc = 0;

			List<ABookletListViewItem> dragItems = new List<ABookletListViewItem>();
			foreach (ABookletListViewItem lvi in _bookletTreeListView.SelectedItems)
			{
				if (lvi == null)
				{
					continue;
				}
				else
				{
					if (lvi is SectionDocumentListViewItem)
					{
						countDoc++;
					}
					else if (lvi is SectionListViewItem)
					{
						countSection++;
					}
				}

				dragItems.Add(lvi);				
			}

			if (countDoc > 0 && countSection > 0)
			{
				return;
			}

			DoDragDrop(dragItems, DragDropEffects.Copy);
		}


		/// <summary>
		/// A left double-click on an unlocked booklet renames a header or opens a document, using
		/// the first selected row. With nothing selected, the index throws and the error is only
		/// logged.
		/// </summary>
		private void _bookletTreeListView_DoubleClick(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button != MouseButtons.Left || this._controller.State == BookletControlState.TemplateLocked)
				{
					return;
				}

				ABookletListViewItem item = this._bookletTreeListView.SelectedItems[0] as ABookletListViewItem;

				if (item.Content.Type == BookletContentType.Section)
				{
					this.Rename(item);
				}
				else if (item.Content.Type == BookletContentType.Document)
				{
					// The document is fetched from the master session rather than from the
					// controller.
					IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(item.Content.DocId);
					DocumentOpenHelper.OpenDocument(doc, null, false);
				}
			}
			catch(Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
		}

		/// <summary>
		/// Updates only the save button, without going through RefreshMenuCommands, so it reflects
		/// Dirty even in TemplateLocked state.
		/// </summary>
		private void _controller_DirtyEvent(object sender, DirtyEventArgs e)
		{
			_saveTsButton.Enabled = e.Dirty;
		}

		private void _bookletTreeListView_SelectedItemsChanged(object sender, EventArgs e)
		{
			this.RefreshMenuCommands();
		}

		/// <summary>
		/// Creates a new booklet by instantiating the configured IAction type and executing it. The
		/// argument array order (domain name, InfoDes, Booklet, content, CreateInInfo,
		/// CreateInFolder) is what the action receives positionally. Any failure is logged and
		/// reported in a message box.
		/// </summary>
		public void CreateBookletAction()
		{
			try
			{
				string sActionClass = _launchBookletAction;

				System.Type actionType = System.Type.GetType(sActionClass);
				if (actionType == null)
				{
					throw new CMSException("Cannot find " + sActionClass);
				}

				IAction action = Activator.CreateInstance(actionType) as IAction;
				if (action == null)
				{
					throw new CMSException("Failed to create " + sActionClass);
				}

				action.Execute(new object[]
				               	{DomainManager.Instance.CompoundDocument,
				               		_controller.InfoDes,
				               		_controller.Booklet,
				               		_contentWrapper.Content,
				               		_controller.CreateInInfo,
									_controller.CreateInFolder
				               	});
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				MessageBox.Show(this, "Failed to create " + DomainManager.Instance.CompoundDocument + ".", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
        /// <summary>
        /// Copies the current booklet. After a dialog returns OK with a non-empty name, the
        /// controller's Booklet object itself is renamed, stored as a new booklet with the current
        /// content and the logged-on user's ID, and given the returned ID. A BookletUpdate CREATE
        /// notification is then raised. OK with an empty name does nothing. Failures are logged and
        /// reported in a message box.
        /// </summary>
        public void CopyBookletAction()
        {
            try
            {
                string sActionClass = _launchBookletAction;

                System.Type actionType = System.Type.GetType(sActionClass);
                if (actionType == null)
                {
                    throw new CMSException("Cannot find " + sActionClass);
                }

                IAction action = Activator.CreateInstance(actionType) as IAction;
                if (action == null)
                {
                    throw new CMSException("Failed to create " + sActionClass);
                }

                NewBookletDialog newBookletDialog = new NewBookletDialog();
                newBookletDialog.IsCopyBriefForm = true;
                newBookletDialog.ShowDialog();
                if (newBookletDialog.DialogResult == DialogResult.OK 
                    && newBookletDialog.BookletNameTextBox != "")
                {
                    //rename parameter booklet
                    _controller.Booklet.Name = newBookletDialog.BookletNameTextBox;
                    newBookletDialog.Dispose();

                    Int32 bookletId = BookletMgmtSessionSingleton.Instance.CreateBooklet(_controller.Booklet, _contentWrapper.Content, Authentication.Instance.LoggedOnUser.ID);
                    _controller.Booklet.ID = bookletId;
					LocalObjectEventArgs localObjectEventArgs = new LocalObjectEventArgs(NotificationClass.BookletUpdate, NotificationType.CREATE, _controller.Booklet);
					EventSinkResponse.Instance.Respond(localObjectEventArgs);
				}
                else if (newBookletDialog.DialogResult == DialogResult.Cancel)
                {
                    return;
                }
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                MessageBox.Show(this, "Failed to Copy " + DomainManager.Instance.CompoundDocument + ".", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
		/// <summary>
		/// Builds sub-booklet content from clones of the selected rows, so the open booklet's items
		/// are not changed. Orders are renumbered from 1, the first item becomes level 1, and each
		/// item is capped at one level below the last header. For example, selected levels H2, D3,
		/// D4, H3, D5 become 1, 2, 2, 2, 3. Creation needs at least one document; the clones are
		/// then passed to the configured action in the same way as CreateBookletAction.
		/// </summary>
		public void CreateSubBookletAction()
		{
			try
			{
				ContainerListViewSelectedItemCollection selectedBooklets = _bookletTreeListView.SelectedItems;
				List<IBookletContent> copyBooklets = new List<IBookletContent>();

				bool hasDocument = false;

				//Stores the sequence number order.  
				int order_gen = 1;
				//Starts at a Level of 2 because it is the minimum level of a sub booklet is 2.  
				int depth_gen = 2;
				//First Non-Document Content found will automatically be assigned a Level of 1.  
				bool assignLevelOne = true;
			
				foreach (ABookletListViewItem abItem in selectedBooklets)
				{
					IBookletContent bc = abItem.Content.Clone() as IBookletContent;

					bc.Order = order_gen++;
					if (assignLevelOne == true)
					{
						bc.Level = 1;
						assignLevelOne = false;
					}
					if (bc.Level > depth_gen)
					{
						bc.Level = depth_gen;
					}
					if (bc.Type == BookletContentType.Section)
					{
						depth_gen = bc.Level +1;

					}
					else
					{
						hasDocument = true;
					}
					copyBooklets.Add(bc);
				}

				//don't allow a sub booklet to be created if there are no documents selected
				if(hasDocument == false)
				{
					MessageBox.Show("Please select at least one document", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}


				string sActionClass = _launchBookletAction;

				System.Type actionType = System.Type.GetType(sActionClass);
				if (actionType == null)
				{
					throw new CMSException("Cannot find " + sActionClass);
				}

				IAction action = Activator.CreateInstance(actionType) as IAction;
				if (action == null)
				{
					throw new CMSException("Failed to create " + sActionClass);
				}

				action.Execute(new object[]
				               	{DomainManager.Instance.CompoundDocument,
				               		_controller.InfoDes,
				               		_controller.Booklet,
									copyBooklets,
				               		_controller.CreateInInfo,
									_controller.CreateInFolder
				               	});
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				MessageBox.Show(this, "Failed to create " + DomainManager.Instance.CompoundDocument + ".", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Closes the form found two parents above the sender; any error is ignored.
		/// </summary>
		void OnCloseAuditLogClick(object sender, EventArgs e)
		{
			try
			{
				Form parent = ((sender as Control).Parent.Parent) as Form;
				if(parent!=null)
				{
					parent.Close();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Prompts for a header name and asks the controller to add it under the first selected
		/// row's content, or with a null parent when nothing is selected. The entered value is
		/// passed as typed. Cancel does nothing.
		/// </summary>
		public void CreateSectionAction()
		{
			try
			{
				SingleInputForm nameFormDlg = new SingleInputForm();

				nameFormDlg.Text = "Create Header";
				nameFormDlg.Title = "Header name";
				nameFormDlg.Description = "Enter or modfiy the Header name.";
				
				nameFormDlg.MaxLength = 200;
				if (nameFormDlg.ShowDialog(this) == DialogResult.Cancel)
				{
					return;
				}

				IBookletContent parent = null;

				if (this._bookletTreeListView.SelectedItems.Count > 0)
				{
					ABookletListViewItem aitem = this._bookletTreeListView.SelectedItems[0] as ABookletListViewItem;
					if (aitem!=null)
					{
						parent = aitem.Content;
					}
					
				}

				this._controller.AddSection(parent, nameFormDlg.Value);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Uses the first selected row; an empty selection throws inside the try and is only
		/// logged.
		/// </summary>
		public void RenameSectionAction()
		{
			try
			{
				Rename(this._bookletTreeListView.SelectedItems[0] as ABookletListViewItem);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Asks for confirmation with No as the default button before the controller deletes the
		/// whole booklet.
		/// </summary>
		public void DeleteBookletAction()
		{
			try
			{
				DialogResult dresult = MessageBox.Show(this, "Are you sure you want to delete this " + DomainManager.Instance.CompoundDocument + "?",
					DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);


				if (dresult == DialogResult.Yes)
				{
					this._controller.DeleteBooklet();
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// After confirmation, the template change itself is carried out by NewBookletDialog in
		/// ReapplyTemplate mode, which is given the controller's InfoDes and Booklet.
		/// </summary>
		public void ReapplyTemplateAction()
		{
			try
			{
				DialogResult dresult = MessageBox.Show(this, "Are you sure you want to apply a different template to this " + DomainManager.Instance.CompoundDocument + "? This cannot be undone and will remove all existing headers and place all documents under the first header from the new template.",
					DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

				if (dresult == DialogResult.No)
				{
					return;
				}

				NewBookletDialog newBookletDialog = new NewBookletDialog();
				newBookletDialog.InfoDes = this._controller.InfoDes;
				newBookletDialog.Booklet = this._controller.Booklet;
				newBookletDialog.ReapplyTemplate = true;
				newBookletDialog.ShowDialog(this);
				
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Removes header documents. When the first selected row is a header, Yes means every
		/// header, No means only the selected rows and Cancel does nothing. Otherwise only Yes (all
		/// headers) or No (abort) is offered. The prompts run outside the try block.
		/// </summary>
		public void RemoveBookletSplitterAction()
		{
			bool allRows = false;
			ABookletListViewItem abItemFirst = this._bookletTreeListView.SelectedItems.Count > 0 ? this._bookletTreeListView.SelectedItems[0] as ABookletListViewItem : null;
			DialogResult dresult = DialogResult.Cancel;

			if (abItemFirst != null && abItemFirst.Content.Type == BookletContentType.Section)
			{
				dresult = MessageBox.Show(this, "Do you want to remove the Header document for every " + DomainManager.Instance.CompoundDocument + " header or just the custom Header document for the selected headers? Choose Yes for all headers or No for the selected headers.",
					DomainManager.Instance.Domain, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			}
			else
			{
				dresult = MessageBox.Show(this, "Are you sure you want to remove a Header document for each Header?",
					DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if (dresult == DialogResult.No)
				{
					return;
				}
			}

			allRows = (dresult == DialogResult.Yes);

			if (dresult == DialogResult.Cancel)
			{
				return;
			}

			try
			{
				if (allRows)
				{
					this._controller.RemoveAllBookletSectionSplitter();
				}
				else
				{
					// Every selected row is passed, whatever its type.
					foreach (ABookletListViewItem item in this._bookletTreeListView.SelectedItems)
					{
						this._controller.RemoveSectionSplitter(item.Content);
					}
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Sets a header document using the same Yes/No/Cancel choice as
		/// RemoveBookletSplitterAction. The document is then picked in a single-select template
		/// form, and only its first result is used. Cancelling the form or returning no documents
		/// does nothing.
		/// </summary>
		public void AddBookletSplitterAction()
		{
			bool allRows = false;
			ABookletListViewItem abItemFirst = this._bookletTreeListView.SelectedItems.Count > 0 ? this._bookletTreeListView.SelectedItems[0] as ABookletListViewItem : null;
			DialogResult dresult = DialogResult.Cancel;

			if (abItemFirst != null && abItemFirst.Content.Type == BookletContentType.Section)
			{
				dresult = MessageBox.Show(this, "Do you want to set the Header document for every " + DomainManager.Instance.CompoundDocument + " header or just the selected headers? Choose Yes for all headers or No for the selected headers.",
					DomainManager.Instance.Domain, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			}
			else
			{
				dresult = MessageBox.Show(this, "Are you sure you want to set a Header document for each Header? This will override any header documents that may already be set.",
					DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if (dresult == DialogResult.No)
				{
					return;
				}
			}

			allRows = (dresult == DialogResult.Yes);

			if (dresult == DialogResult.Cancel)
			{
				return;
			}

			try
			{
				BookletTemplateSelectionForm btsf = new BookletTemplateSelectionForm(this._controller.InfoDes);
				btsf.ExplorerListMultiSelect = false;
				btsf.StartPosition = FormStartPosition.CenterParent;
				if (btsf.ShowDialog() == DialogResult.Cancel)
				{
					return;
				}

				if (btsf.Documents == null || btsf.Documents.Count == 0)
				{
					return;
				}

				IDocumentInfo doc = btsf.Documents[0];

				if (allRows)
				{
					this._controller.AddBookletSectionSplitter(doc);
				}
				else
				{
					foreach (ABookletListViewItem item in this._bookletTreeListView.SelectedItems)
					{
						this._controller.AddSectionSplitter(item.Content, doc);
					}
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Passes every selected row's content to the same controller Remove call that
		/// RemoveDocumentAction uses. Here there is no empty-selection check or null-row skip.
		/// </summary>
		public void DeleteSectionAction()
		{
			try
			{
                List<IBookletContent> secContentList = new List<IBookletContent>();
				foreach (ABookletListViewItem item in this._bookletTreeListView.SelectedItems)
				{
					secContentList.Add(item.Content);
				}

				this._controller.Remove(secContentList);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Returns early on an empty selection and skips null rows before removing.
		/// </summary>
		public void RemoveDocumentAction()
		{
			try
			{
				if (this._bookletTreeListView.SelectedItems.Count == 0)
				{
					return;
				}

				List<IBookletContent> bcList = new List<IBookletContent>();
				foreach (ABookletListViewItem abItem in this._bookletTreeListView.SelectedItems)
				{
					if (abItem != null)
					{
						bcList.Add(abItem.Content);
					}
				}
				this._controller.Remove(bcList);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public void RenameDocumentAction()
		{
			try
			{
				Rename(this._bookletTreeListView.SelectedItems[0] as ABookletListViewItem);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// This and the three move and indent actions act only on the first selected row. An empty
		/// selection throws and is logged.
		/// </summary>
		public void IndentLeftAction()
		{
			try
			{
				ABookletListViewItem abItem = this._bookletTreeListView.SelectedItems[0] as ABookletListViewItem;
				if (abItem == null)
				{
					return;
				}

				this._controller.IndentLeft(abItem.Content);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public void IndentRightAction()
		{
			try
			{
				ABookletListViewItem abItem = this._bookletTreeListView.SelectedItems[0] as ABookletListViewItem;
				if (abItem == null)
				{
					return;
				}

				this._controller.IndentRight(abItem.Content);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public void MoveUpAction()
		{
			try
			{
				ABookletListViewItem abItem = this._bookletTreeListView.SelectedItems[0] as ABookletListViewItem;
				if (abItem == null)
				{
					return;
				}

				this._controller.MoveUp(abItem.Content);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public void MoveDownAction()
		{
			try
			{
				ABookletListViewItem abItem = this._bookletTreeListView.SelectedItems[0] as ABookletListViewItem;
				if (abItem == null)
				{
					return;
				}

				this._controller.MoveDown(abItem.Content);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Does nothing unless the controller reports unsaved changes.
		/// </summary>
		public void SaveBookletAction()
		{
			try
			{
				if (this._controller.Dirty)
				{
					this._controller.Save();
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Like Rename, but for the booklet itself, with the length limit taken from
		/// BookletConstants. A blank trimmed name is rejected with a warning.
		/// </summary>
		public void RenameBookletAction()
		{
			try
			{
				SingleInputForm nameFormDlg = new SingleInputForm();
				nameFormDlg.Title = DomainManager.Instance.CompoundDocument + " name";
				nameFormDlg.Text = string.Format("Rename {0}", DomainManager.Instance.CompoundDocument);
				nameFormDlg.Description = string.Format("Enter or modfiy the {0} name.", DomainManager.Instance.CompoundDocument);
				nameFormDlg.Value = this._controller.Booklet.Name;
				nameFormDlg.MaxLength = BookletConstants.BOOKLET_NAME_LENGTH;
				if (nameFormDlg.ShowDialog(this) == DialogResult.Cancel)
				{
					return;
				}
				
				if (string.IsNullOrEmpty(nameFormDlg.Value.Trim()))
				{
					MessageBox.Show(this, "Cannot rename to an empty string. Please try again with a valid name.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;			
				}
				this._controller.RenameBooklet(nameFormDlg.Value.Trim());
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// These eight popup-menu sorts pass true for justSelectedHeaders, so they reorder only the
		/// selected headers.
		/// </summary>
		public void ReorderByDateCreatedAscendingBookletAction()
		{
			try
			{
				ReorderByBookletAction(BookletSortAttribute.DateCreated, true, true);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public void ReorderByDateModifiedAscendingBookletAction()
		{
			try
			{
				ReorderByBookletAction(BookletSortAttribute.DateModified, true, true);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public void ReorderByDocumentDateAscendingBookletAction()
		{
			try
			{
				ReorderByBookletAction(BookletSortAttribute.DocumentDate, true, true);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public void ReorderByNameAscendingBookletAction()
		{
			try
			{
				ReorderByBookletAction(BookletSortAttribute.Name, true, true);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public void ReorderByDateCreatedDescendingBookletAction()
		{
			try
			{
				ReorderByBookletAction(BookletSortAttribute.DateCreated, false, true);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public void ReorderByDateModifiedDescendingBookletAction()
		{
			try
			{
				ReorderByBookletAction(BookletSortAttribute.DateModified, false, true);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public void ReorderByDocumentDateDescendingBookletAction()
		{
			try
			{
				ReorderByBookletAction(BookletSortAttribute.DocumentDate, false, true);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public void ReorderByNameDescendingBookletAction()
		{
			try
			{
				ReorderByBookletAction(BookletSortAttribute.Name, false, true);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

        /// <summary>
        /// Sorts either the selected rows or every level-1 header among the root rows, then lets
        /// the controller reorder them by the given attribute and direction. Each row is cast to
        /// ABookletListViewItem.
        /// </summary>
        public void ReorderByBookletAction(BookletSortAttribute sortAttribute, bool ascending, bool justSelectedHeaders)
        {
		    try
		    {
                List<IBookletContent> bookletContentItems = new List<IBookletContent>();
                if (justSelectedHeaders)
                {
                    foreach (ABookletListViewItem abItem in this._bookletTreeListView.SelectedItems)
                    {
                        bookletContentItems.Add(abItem.Content);
                    }
                }
                else
                {
                    foreach (ABookletListViewItem abItem in this._bookletTreeListView.Items)
                    {
                        if (abItem.Content.Level == 1 &&
                            abItem.Content.Type == BookletContentType.Section)
                        {
                            bookletContentItems.Add(abItem.Content);
                        }
                    }
                }
                this._controller.ReorderSection(bookletContentItems, sortAttribute, ascending);
		    }
		    catch (Exception exc)
		    {
		    	CMSLogger.Logger.Error(exc);
		    }
		}

		/// <summary>
		/// Toolstrip click handlers only forward to the matching action inside their own try/catch.
		/// The actions already log their own errors, so this is a second guard.
		/// </summary>
		private void _createBriefTsButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.CreateBookletAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}
        private void _copyBriefTsButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.CopyBookletAction();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
		private void _createSubBookletTsButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.CreateSubBookletAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void _createSectionTsButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.CreateSectionAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void _renameSectionTsButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.RenameSectionAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void _deleteSectionTsButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.DeleteSectionAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void _removeDocTsButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.RemoveDocumentAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void _renameDocTsButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.RenameDocumentAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void _leftTsButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.IndentLeftAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void _indentRightTsButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.IndentRightAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void _moveUpTsButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.MoveUpAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void _moveDownTsButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.MoveDownAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void _renameBookletButton_Click(object sender, EventArgs e)
		{
			try
			{				
				this.RenameBookletAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void _saveTsButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.SaveBookletAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void _bookletSplittertsButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.AddBookletSplitterAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void _deleteBookletTsButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.DeleteBookletAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void _reapplyTemplateTsButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.ReapplyTemplateAction();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Shared handler for all eight toolstrip sort entries. It tells them apart by sender
		/// identity and always sorts every top-level header (justSelectedHeaders false). A sender
		/// that matches none of the entries does nothing.
		/// </summary>
		private void _reorderByDateCreatedTsButton_Click(object sender, EventArgs e)
		{
			try
			{
                //Ascending Sort
                if (sender == _sortByDateCreatedAscendingTsMenuItem)
                {
                    this.ReorderByBookletAction(BookletSortAttribute.DateCreated, true, false);
                }
                else if (sender == _sortByDateCreatedDescendingTsMenuItem)//Descending Sort
                {
                    this.ReorderByBookletAction(BookletSortAttribute.DateCreated, false, false);
                }
                else if (sender == _sortByDateModifiedAscendingTsMenuItem)//Ascending Sort
                {
                    this.ReorderByBookletAction(BookletSortAttribute.DateModified, true, false);
                }
                else if (sender == _sortByDateModifiedDescendingTsMenuItem)//Descending Sort
                {
                    this.ReorderByBookletAction(BookletSortAttribute.DateModified, false, false);
                }
                else if (sender == _sortByNameAscendingTsMenuItem)//Ascending Sort
                {
                    this.ReorderByBookletAction(BookletSortAttribute.Name, true, false);
                }
                else if (sender == _sortByNameDescendingTsMenuItem)//Descending Sort
                {
                    this.ReorderByBookletAction(BookletSortAttribute.Name, false, false);
                }
                else if (sender == _sortByDocumentDateAscendingTsMenuItem)//Ascending Sort
                {
                    this.ReorderByBookletAction(BookletSortAttribute.DocumentDate, true, false);
                }
                else if (sender == _sortByDocumentDateDescendingTsMenuItem)//Descending Sort
                {
                    this.ReorderByBookletAction(BookletSortAttribute.DocumentDate, false, false);
                }
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}


		/// <summary>
		/// Saves the list view layout before disposing. components is always created in
		/// InitializeComponent, so on a disposing call the save runs; any save error is ignored so
		/// disposal continues.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					try
					{
						_bookletTreeListView.SavePreferences(P_BOOKLET_TREE_CONTROL);
					}
					catch(Exception)
					{	}

					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Designer layout: the toolstrip, its buttons and the docked tree list view. The sort
		/// drop-down entries are also built here with one shared click handler. OnLoad later
		/// replaces several captions and images set here and turns EnableUserPreferenceSorting off.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BookletTreeControl));
			this._mainToolStrip = new System.Windows.Forms.ToolStrip();
			this._createBriefTsButton = new System.Windows.Forms.ToolStripButton();
			this._copyBriefTsButton = new System.Windows.Forms.ToolStripButton();
			this._createSubBookletTsButton = new System.Windows.Forms.ToolStripButton();
			this._saveTsButton = new System.Windows.Forms.ToolStripButton();
			this._renameBookletTsButton = new System.Windows.Forms.ToolStripButton();
			this._reapplyTemplateTsButton = new System.Windows.Forms.ToolStripButton();
			this._deleteBookletTsButton = new System.Windows.Forms.ToolStripButton();
			this._createSectionTsButton = new System.Windows.Forms.ToolStripButton();
			this._renameSectionTsButton = new System.Windows.Forms.ToolStripButton();
			this._deleteSectionTsButton = new System.Windows.Forms.ToolStripButton();
			this._bookletSplittertsButton = new System.Windows.Forms.ToolStripButton();
			this._removeDocTsButton = new System.Windows.Forms.ToolStripButton();
			this._renameDocTsButton = new System.Windows.Forms.ToolStripButton();
			this._leftTsButton = new System.Windows.Forms.ToolStripButton();
			this._indentRightTsButton = new System.Windows.Forms.ToolStripButton();
			this._moveUpTsButton = new System.Windows.Forms.ToolStripButton();
			this._moveDownTsButton = new System.Windows.Forms.ToolStripButton();
			this._sortAscendingTsSplitButton = new System.Windows.Forms.ToolStripSplitButton();
			this._sortDescendingTsSplitButton = new System.Windows.Forms.ToolStripSplitButton();
			this._bookletTreeListView = new CMS.Ui.Forms.Doc.Booklet.BookletTreeListView();
			this._mainToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _mainToolStrip
			// 
			this._mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._createBriefTsButton,
            this._copyBriefTsButton,
            this._createSubBookletTsButton,
            this._saveTsButton,
            this._renameBookletTsButton,
            this._reapplyTemplateTsButton,
            this._createSectionTsButton,
            this._renameSectionTsButton,
            this._deleteSectionTsButton,
            this._bookletSplittertsButton,
            this._removeDocTsButton,
            this._renameDocTsButton,
            this._leftTsButton,
            this._indentRightTsButton,
            this._moveUpTsButton,
            this._moveDownTsButton,
            this._deleteBookletTsButton,
            this._sortAscendingTsSplitButton,
            this._sortDescendingTsSplitButton});
			this._mainToolStrip.Location = new System.Drawing.Point(0, 0);
			this._mainToolStrip.Name = "_mainToolStrip";
			this._mainToolStrip.Size = new System.Drawing.Size(538, 25);
			this._mainToolStrip.TabIndex = 0;
			this._mainToolStrip.Text = "Tool Strip";
			// 
			// _createBriefTsButton
			// 
			this._createBriefTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._createBriefTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_createBriefTsButton.Image")));
			this._createBriefTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._createBriefTsButton.Name = "_createBriefTsButton";
			this._createBriefTsButton.Size = new System.Drawing.Size(23, 22);
			this._createBriefTsButton.Text = "Create Booklet";
			this._createBriefTsButton.Click += new System.EventHandler(this._createBriefTsButton_Click);
			// 
			// _copyBriefTsButton
			// 
			this._copyBriefTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._copyBriefTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_createBriefTsButton.Image")));
			this._copyBriefTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._copyBriefTsButton.Name = "_copyBriefTsButton";
			this._copyBriefTsButton.Size = new System.Drawing.Size(29, 24);
			this._copyBriefTsButton.Text = "Copy Booklet";
			this._copyBriefTsButton.Click += new System.EventHandler(this._copyBriefTsButton_Click);
            //
            // _createSubBookletTsButton
            //
			this._createSubBookletTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._createSubBookletTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_createSubBookletTsButton.Image")));
			this._createSubBookletTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._createSubBookletTsButton.Name = "_createSubBookletTsButton";
			this._createSubBookletTsButton.Size = new System.Drawing.Size(23, 22);
			this._createSubBookletTsButton.Text = "Create Sub Booklet";
			this._createSubBookletTsButton.Click += new System.EventHandler(this._createSubBookletTsButton_Click);
			// 
			// _saveTsButton
			// 
			this._saveTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._saveTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_saveTsButton.Image")));
			this._saveTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._saveTsButton.Name = "_saveTsButton";
			this._saveTsButton.Size = new System.Drawing.Size(23, 22);
			this._saveTsButton.Text = "Save";
			this._saveTsButton.Click += new System.EventHandler(this._saveTsButton_Click);
			// 
			// _renameBookletTsButton
			// 
			this._renameBookletTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._renameBookletTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_renameBookletTsButton.Image")));
			this._renameBookletTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._renameBookletTsButton.Name = "_renameBookletTsButton";
			this._renameBookletTsButton.Size = new System.Drawing.Size(23, 22);
			this._renameBookletTsButton.Text = "Rename Booklet";
			this._renameBookletTsButton.Click += new System.EventHandler(this._renameBookletButton_Click);
			// 
			// _reapplyTemplateTsButton
			// 
			this._reapplyTemplateTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._reapplyTemplateTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_reapplyTemplateTsButton.Image")));
			this._reapplyTemplateTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._reapplyTemplateTsButton.Name = "_reapplyTemplateTsButton";
			this._reapplyTemplateTsButton.Size = new System.Drawing.Size(23, 22);
			this._reapplyTemplateTsButton.Text = "Reapply template";
			this._reapplyTemplateTsButton.Click += new System.EventHandler(this._reapplyTemplateTsButton_Click);
			// 
			// _deleteBookletTsButton
			// 
			this._deleteBookletTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._deleteBookletTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_deleteBookletTsButton.Image")));
			this._deleteBookletTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._deleteBookletTsButton.Name = "_deleteBookletTsButton";
			this._deleteBookletTsButton.Size = new System.Drawing.Size(23, 22);
			this._deleteBookletTsButton.Text = "Delete Booklet";
			this._deleteBookletTsButton.Click += new System.EventHandler(this._deleteBookletTsButton_Click);
			// 
			// _createSectionTsButton
			// 
			this._createSectionTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._createSectionTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_createSectionTsButton.Image")));
			this._createSectionTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._createSectionTsButton.Name = "_createSectionTsButton";
			this._createSectionTsButton.Size = new System.Drawing.Size(23, 22);
			this._createSectionTsButton.Text = "Create Header";
			this._createSectionTsButton.Click += new System.EventHandler(this._createSectionTsButton_Click);
			// 
			// _renameSectionTsButton
			// 
			this._renameSectionTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._renameSectionTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_renameSectionTsButton.Image")));
			this._renameSectionTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._renameSectionTsButton.Name = "_renameSectionTsButton";
			this._renameSectionTsButton.Size = new System.Drawing.Size(23, 22);
			this._renameSectionTsButton.Text = "Rename Header";
			this._renameSectionTsButton.Click += new System.EventHandler(this._renameSectionTsButton_Click);
			// 
			// _deleteSectionTsButton
			// 
			this._deleteSectionTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._deleteSectionTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_deleteSectionTsButton.Image")));
			this._deleteSectionTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._deleteSectionTsButton.Name = "_deleteSectionTsButton";
			this._deleteSectionTsButton.Size = new System.Drawing.Size(23, 22);
			this._deleteSectionTsButton.Text = "Delete Header";
			this._deleteSectionTsButton.Click += new System.EventHandler(this._deleteSectionTsButton_Click);
			// 
			// _bookletSplittertsButton
			// 
			this._bookletSplittertsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._bookletSplittertsButton.Image = ((System.Drawing.Image)(resources.GetObject("_bookletSplittertsButton.Image")));
			this._bookletSplittertsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._bookletSplittertsButton.Name = "_bookletSplittertsButton";
			this._bookletSplittertsButton.Size = new System.Drawing.Size(23, 22);
			this._bookletSplittertsButton.Text = "Add Header Document";
			this._bookletSplittertsButton.Click += new System.EventHandler(this._bookletSplittertsButton_Click);
			// 
			// _removeDocTsButton
			// 
			this._removeDocTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._removeDocTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_removeDocTsButton.Image")));
			this._removeDocTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._removeDocTsButton.Name = "_removeDocTsButton";
			this._removeDocTsButton.Size = new System.Drawing.Size(23, 22);
			this._removeDocTsButton.Text = "Remove Document";
			this._removeDocTsButton.Click += new System.EventHandler(this._removeDocTsButton_Click);
			// 
			// _renameDocTsButton
			// 
			this._renameDocTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._renameDocTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_renameDocTsButton.Image")));
			this._renameDocTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._renameDocTsButton.Name = "_renameDocTsButton";
			this._renameDocTsButton.Size = new System.Drawing.Size(23, 22);
			this._renameDocTsButton.Text = "Rename";
			this._renameDocTsButton.Click += new System.EventHandler(this._renameDocTsButton_Click);
			// 
			// _leftTsButton
			// 
			this._leftTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._leftTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_leftTsButton.Image")));
			this._leftTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._leftTsButton.Name = "_leftTsButton";
			this._leftTsButton.Size = new System.Drawing.Size(23, 22);
			this._leftTsButton.Text = "Indent Left";
			this._leftTsButton.Click += new System.EventHandler(this._leftTsButton_Click);
			// 
			// _indentRightTsButton
			// 
			this._indentRightTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._indentRightTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_indentRightTsButton.Image")));
			this._indentRightTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._indentRightTsButton.Name = "_indentRightTsButton";
			this._indentRightTsButton.Size = new System.Drawing.Size(23, 22);
			this._indentRightTsButton.Text = "Indent Right";
			this._indentRightTsButton.Click += new System.EventHandler(this._indentRightTsButton_Click);
			// 
			// _moveUpTsButton
			// 
			this._moveUpTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._moveUpTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_moveUpTsButton.Image")));
			this._moveUpTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._moveUpTsButton.Name = "_moveUpTsButton";
			this._moveUpTsButton.Size = new System.Drawing.Size(23, 22);
			this._moveUpTsButton.Text = "Move Up";
			this._moveUpTsButton.Click += new System.EventHandler(this._moveUpTsButton_Click);
			// 
			// _moveDownTsButton
			// 
			this._moveDownTsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._moveDownTsButton.Image = ((System.Drawing.Image)(resources.GetObject("_moveDownTsButton.Image")));
			this._moveDownTsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._moveDownTsButton.Name = "_moveDownTsButton";
			this._moveDownTsButton.Size = new System.Drawing.Size(23, 22);
			this._moveDownTsButton.Text = "Move Down";
			this._moveDownTsButton.Click += new System.EventHandler(this._moveDownTsButton_Click);
			// 
			// _sortAscendingTsSplitButton
			// 
			this._sortAscendingTsSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._sortAscendingTsSplitButton.Image = ((System.Drawing.Image)(resources.GetObject("_sortAscendingTsSplitButton.Image")));
			this._sortAscendingTsSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._sortAscendingTsSplitButton.Name = "_sortAscendingTsSplitButton";
			this._sortAscendingTsSplitButton.Size = new System.Drawing.Size(23, 22);
			this._sortAscendingTsSplitButton.Text = "Sort by Date Created";
            this._sortAscendingTsSplitButton.DropDownItemClicked += this._sortTsSplitButton_DropDownItemClicked;
            EventHandler sortClicked = new EventHandler(this._reorderByDateCreatedTsButton_Click);
            this._sortByDateCreatedAscendingTsMenuItem = new ToolStripMenuItem("Date Created", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByDateCreated], sortClicked);
            this._sortByDateModifiedAscendingTsMenuItem = new ToolStripMenuItem("Date Modified", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByDateModified], sortClicked);
            this._sortByDocumentDateAscendingTsMenuItem = new ToolStripMenuItem("Document Date", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByDocumentDate], sortClicked);
            this._sortByNameAscendingTsMenuItem = new ToolStripMenuItem("Name", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByName], sortClicked);
            this._sortAscendingTsSplitButton.DropDownItems.Add(_sortByDateCreatedAscendingTsMenuItem);
            this._sortAscendingTsSplitButton.DropDownItems.Add(_sortByDateModifiedAscendingTsMenuItem);
            this._sortAscendingTsSplitButton.DropDownItems.Add(_sortByDocumentDateAscendingTsMenuItem);
            this._sortAscendingTsSplitButton.DropDownItems.Add(_sortByNameAscendingTsMenuItem);
            this._sortAscendingTsSplitButton.DefaultItem = _sortByDateCreatedAscendingTsMenuItem;
			// 
			// _sortDescendingTsSplitButton
			// 
			this._sortDescendingTsSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._sortDescendingTsSplitButton.Image = ((System.Drawing.Image)(resources.GetObject("_sortDescendingTsSplitButton.Image")));
			this._sortDescendingTsSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._sortDescendingTsSplitButton.Name = "_sortDescendingTsSplitButton";
			this._sortDescendingTsSplitButton.Size = new System.Drawing.Size(23, 22);
            this._sortDescendingTsSplitButton.Text = "Sort by Date Created";
            this._sortDescendingTsSplitButton.DropDownItemClicked += this._sortTsSplitButton_DropDownItemClicked;
            this._sortByDateCreatedDescendingTsMenuItem = new ToolStripMenuItem("Date Created", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByDateCreated], sortClicked);
            this._sortByDateModifiedDescendingTsMenuItem = new ToolStripMenuItem("Date Modified", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByDateModified], sortClicked);
            this._sortByDocumentDateDescendingTsMenuItem = new ToolStripMenuItem("Document Date", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByDocumentDate], sortClicked);
            this._sortByNameDescendingTsMenuItem = new ToolStripMenuItem("Name", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByName], sortClicked);
            this._sortDescendingTsSplitButton.DropDownItems.Add(_sortByDateCreatedDescendingTsMenuItem);
            this._sortDescendingTsSplitButton.DropDownItems.Add(_sortByDateModifiedDescendingTsMenuItem);
            this._sortDescendingTsSplitButton.DropDownItems.Add(_sortByDocumentDateDescendingTsMenuItem);
            this._sortDescendingTsSplitButton.DropDownItems.Add(_sortByNameDescendingTsMenuItem);
            this._sortDescendingTsSplitButton.DefaultItem = _sortByDateCreatedDescendingTsMenuItem;
			// 
			// _bookletTreeListView
			// 
			this._bookletTreeListView.AllowDrop = true;
			this._bookletTreeListView.AllowMultiSelect = true;
			this._bookletTreeListView.ColumnSortColor = System.Drawing.Color.WhiteSmoke;
			this._bookletTreeListView.DefaultItemHeight = 20;
			this._bookletTreeListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._bookletTreeListView.EnableUserPreferenceSorting = true;
			this._bookletTreeListView.Location = new System.Drawing.Point(0, 25);
			this._bookletTreeListView.Name = "_bookletTreeListView";
			this._bookletTreeListView.Preferences = null;
			this._bookletTreeListView.ShowPlusMinus = true;
			this._bookletTreeListView.ShowRootTreeLines = true;
			this._bookletTreeListView.ShowTreeLines = true;
			this._bookletTreeListView.Size = new System.Drawing.Size(538, 340);
			this._bookletTreeListView.TabIndex = 1;
			// 
			// BookletTreeControl
			// 
			this.Controls.Add(this._bookletTreeListView);
			this.Controls.Add(this._mainToolStrip);
			this.Name = "BookletTreeControl";
			this.Size = new System.Drawing.Size(538, 365);
			this._mainToolStrip.ResumeLayout(false);
			this._mainToolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        /// <summary>
        /// Designer component container; it is disposed in Dispose and its non-null check gates the
        /// preference save.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Used by the SectionList setter to marshal RefreshContent onto the UI thread.
        /// </summary>
        delegate void ThreadSafeDelegate();

        /// <summary>
        /// Shared by both sort split buttons. It makes the last chosen entry the button's default,
        /// so clicking the button face repeats that sort, and updates the caption to match. The
        /// entry's own click handler performs the sort itself.
        /// </summary>
        private void _sortTsSplitButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ((ToolStripSplitButton)sender).DefaultItem = e.ClickedItem;
            ((ToolStripSplitButton)sender).Text = "Sort by " + e.ClickedItem.Text;
        }
    }
}
