using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using CMS.Ui.Controls.Dialog;
using CMS.Business.DataDriven.Archive;
using CMS.Ui.MenuCommands;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Ui.Util;
using CMS.Ui.Preference;

namespace CMS.Ui.Forms.Doc.Library
{
	/// <summary>
	/// DocumentLibrarySelectionForm. Form 
	/// </summary>
	public partial class DocumentLibrarySelectionForm : CMSTitleForm
	{
		#region Fields

		private DocumentExplorerListView explorerListView = null;
		private IDocumentLibraryInfo libraryInfo = null;
		private bool showFeatureLibraries = false;
		
		#endregion

		#region Public properties

		/// <summary>
		/// Sets the multiselect option for the document explorer
		/// true creates options to allow multiple documents to be selected in the explorer view.
		/// </summary>
		public bool ExplorerListMultiSelect
		{
			set 
			{
				// explorerListView is created in the constructor, so this can be set any time
				// after construction.
				explorerListView.AllowMultipleDocuments = value;
			}
		}

		/// <summary>
		/// Sets/returns the show extensions flag
		/// </summary>
		public bool ShowExtensions
		{
			get
			{
				return this.explorerListView.ShowExtensions;
			}

			set
			{
				this.documentLibraryTreeView.ShowExtensions = this.explorerListView.ShowExtensions = value;
			}
		}

		/// <summary>
		/// Get/Sets a flag denoting weither to show feature libraries - defaulted to false
		/// /// </summary>
		public bool ShowFeatureLibraries
		{
			get
			{
				return this.showFeatureLibraries;
			}

			set
			{
				this.showFeatureLibraries = value;
			}
		}

		/// <summary>
		/// Library
		/// </summary>
		public Business.DataDriven.Archive.IDocumentLibraryInfo Library
		{
			get
			{
				return this.libraryInfo; 
			}
			set
			{
				this.libraryInfo = value;
			}
		}

		/// <summary>
		/// Gets the Documents selected
		/// </summary>
		public List<Business.Doc.IDocumentInfo> Documents
		{
			get
			{
				return explorerListView.Documents;
			}
			set
			{
				explorerListView.Documents = value;
			}
		}

		#endregion

		#region Constructor


		/// <summary>
		/// Default Construstor
		/// </summary>
		public DocumentLibrarySelectionForm()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}

		/// <summary>
		/// Custom component initializer.
		/// </summary>
		private void CustomInitializeComponent()
		{
			// Set the default form heading.
			this.Text = string.Format(this.Text, DomainManager.Instance.Domain);

			// Document Explorer List View
			this.explorerListView				= new DocumentExplorerListView();
			this.explorerListView.Dock			= DockStyle.Fill;
			this.explorerListView.AllowDrop		= true;
			this.explorerListView.SortingEnabled = true;
			this.explorerListView.Sorting		= this.explorerListView.SortOrder = System.Windows.Forms.SortOrder.Ascending;

			this.explorerListView.KeyDown		+= new KeyEventHandler(this.OnExplorerListKeyDown);
			this.explorerListView.DragOver		+= new DragEventHandler(this.OnExplorerListDragOver);
			this.explorerListView.DragDrop		+= new DragEventHandler(this.OnExplorerListDragDrop);
			this.explorerListView.MouseUp		+= new MouseEventHandler(this.OnExplorerListViewMouseUp);

			this.eastPanel.Controls.Add(this.explorerListView);

			// Document Library Tree View
			this.documentLibraryTreeView.MultiSelect = true;
			this.documentLibraryTreeView.OpenOnDoubleClick = false;
			this.documentLibraryTreeView.CheckBoxes = false;
			this.documentLibraryTreeView.ItemDrag += new ItemDragEventHandler(this.OnDocumentLibraryItemDrag);

			this.documentLibraryTreeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.OnDocLibraryTreeViewNodeDoubleClick);

			// Buttons
			buttonControl.SetButton2("OK");
			buttonControl.SetButton3("Cancel");

			buttonControl.GetButton2().Enabled	= true;

			this.AcceptButton = buttonControl.GetButton2();
			this.CancelButton = buttonControl.GetButton3();

			buttonControl.SetButton2ClickHandler(new EventHandler(this.acceptButton_Click));
			buttonControl.SetButton3ClickHandler(new EventHandler(this.cancelButton_Click));

			// TitlePanel
			this.titlePanel.Title = "Document Selection";
			this.titlePanel.Description = "Double click to select document(s) from a Library";

			// Complete window layout
			this.Size = new Size(611, 460);
		}

		#endregion

		#region Overrides

		/// <summary>
		/// OnLoad - override
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e); 
			
			// When Library is set before the form loads, the combo offers only that library and
			// skips the feature and access filters.
			if ( libraryInfo != null )
			{
				this.documentLibraryComboBox.Items.Add(libraryInfo);
			}
			else
			{
				//Only show none Feature Libraries
				foreach ( IDocumentLibraryInfo info in DocumentLibraryUtil.Instance.LibraryCache.Values )
				{
					// ShowFeatureLibraries is read only here, so it must be set before the form
					// loads; changing it afterwards does not refill the list.
					if ( info.IsFeature == true && ShowFeatureLibraries == false )
					{
						continue;
					}
					else if ( !DocumentLibraryUtil.Instance.AllowAccess(Authentication.Instance.LoggedOnUser, info, false) )
					{
						continue;
					}
					else
					{
						// Only libraries the logged-on user may access reach the combo.
						this.documentLibraryComboBox.Items.Add(info);
					}
				}
			}

			// Preferences are loaded after the items are added so a saved selection can match an
			// item. A selection change fires OnDocumentLibraryChanged, which fills the tree.
			documentLibraryComboBox.LoadPreferences( Name );
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			// Saved under the same form Name used by LoadPreferences in OnLoad.
			this.documentLibraryComboBox.SavePreferences( this.Name );
		}

		#endregion

		#region Explorer List View

		/// <summary>
		/// Handle key down events
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnExplorerListKeyDown(object sender, KeyEventArgs e)
		{
			if ( e.KeyCode == Keys.Delete
				|| e.KeyCode == Keys.Back )
			{
				// Documents are gathered first so RemoveDocuments does not run while SelectedItems
				// is being enumerated.
				List<IDocumentInfo> docs = new List<IDocumentInfo>();
				
				foreach ( DocumentExplorerListViewItem item in this.explorerListView.SelectedItems )
				{
					docs.Add(item.Document);
				}

				explorerListView.RemoveDocuments(docs); 
			}
		}

		/// <summary>
		/// Handle mouse events on explorer list Documents
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnExplorerListViewMouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Right)
				{
					List<IDocumentInfo> documents = new List<IDocumentInfo>();

					// The type check skips list items that carry no document.
					foreach (ListViewItem item in this.explorerListView.SelectedItems)
					{
						if (item is DocumentExplorerListViewItem)
						{
							documents.Add((item as DocumentExplorerListViewItem).Document);
						}
					}

					// Popup menu
					PopupMenu menu = new PopupMenu();

					// Remove Document(s)
					menu.MenuCommands.Add(new RemoveDocumentsMenuCommand(documents, this.explorerListView));

					// Remove All appears only when some items are unselected. For example, with 5
					// items and 2 selected it is offered; with all 5 selected, Remove already
					// covers them.
					if(this.explorerListView.Items.Count > documents.Count)
					{
						// Remove All Documents
						menu.MenuCommands.Add(new RemoveAllDocumentsMenuCommand(this.explorerListView));
					}

					// Show the menu
					menu.TrackPopup(explorerListView, explorerListView.PointToScreen(new Point(e.X, e.Y)));
				}
			}
			catch(Exception ex)
			{
				// Menu failures are logged rather than thrown so a right-click cannot end the
				// dialog.
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Handle external doc explorer tree view double click-event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDocLibraryTreeViewNodeDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if ( e.Node != null )
			{
				// Only document nodes are added; double-clicking any other node does nothing.
				if ( e.Node is DocumentExplorerTreeView.DocumentTreeNode )
				{
					List<IDocumentInfo> docs = new List<IDocumentInfo>(1);

					docs.Add((e.Node as DocumentExplorerTreeView.DocumentTreeNode).Document);

					explorerListView.AddDocuments(docs);

					buttonControl.GetButton2().Enabled = true;
				}
			}
		}

		#endregion

		#region Document Tree View

		/// <summary>
		/// Start dragging doc explorer item
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDocumentLibraryItemDrag(object sender, ItemDragEventArgs e)
		{
			// The selection is reset to the dragged node alone, so the drag carries that item
			// rather than an earlier multi-selection.
			this.documentLibraryTreeView.SelectedNode = null;
			this.documentLibraryTreeView.ClearSelectedNodes();

			List<TreeNode> nodeList = new List<TreeNode>();
			nodeList.Add(e.Item as TreeNode);
			this.documentLibraryTreeView.SelectedNodes = nodeList;

			List<IDocumentInfo> documents = this.documentLibraryTreeView.SelectedDocuments;

			// If no selected documents to drag, return.
			if ( documents == null || documents.Count == 0 )
			{
				// A node that yields no documents starts no drag.
				return;
			}

			// Copy matches the only effect OnExplorerListDragOver allows.
			DoDragDrop(documents, DragDropEffects.Copy); 

			return;
		}

		#endregion


		#region Drag & Drop for Explorer List

		/// <summary>
		/// Handle dropping on explorer list
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnExplorerListDragDrop(object sender, DragEventArgs e)
		{
			List<IDocumentInfo> docList = new List<IDocumentInfo>();

			// Only a List<IDocumentInfo> payload is accepted; other drag data is ignored.
			if (!e.Data.GetDataPresent(docList.GetType()))
			{
				return;
			}

			docList = (List<IDocumentInfo>) e.Data.GetData(docList.GetType());

			// Add to dropped-on listview
			explorerListView.AddDocuments(docList); 
			
			return;
		}


		/// <summary>
		///  Handle dragging over the explorer list
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnExplorerListDragOver(object sender, DragEventArgs e)
		{
			List<IDocumentInfo> docList = new List<IDocumentInfo>();

			if ( !e.Data.GetDataPresent(docList.GetType()) )
			{
				return;
			}

			docList = (List<IDocumentInfo>)e.Data.GetData(docList.GetType());
			// An empty list shows the no-drop cursor.
			e.Effect = docList.Count == 0 ? DragDropEffects.None : DragDropEffects.Copy;
		}
		#endregion


		#region Other - Event Handlers

		protected virtual void OnDocumentLibraryChanged( object sender, EventArgs e)
		{
			IDocumentLibraryInfo library = documentLibraryComboBox.SelectedItem as IDocumentLibraryInfo;
			// With no library selected, the descriptor is built from null.
			documentLibraryTreeView.InfoDes = new DocumentLibraryInfoDescriptor( library );
		}

		private void acceptButton_Click(object sender, EventArgs e)
		{
			// DialogResult is set before Close so the caller's ShowDialog returns it.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		#endregion
	}
}
