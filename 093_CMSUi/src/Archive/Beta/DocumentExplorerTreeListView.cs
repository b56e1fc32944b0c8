using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using System.Drawing;
using System.Text;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.InternalEmail;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Config;
using CMS.Security;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Archive.Util;
using CMS.Ui.Archive.Version;
using CMS.Ui.DragAndDrop;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.SnapIn;
using CMS.Ui.Status;
using CMS.Ui.Util;
using DotNetLib.Windows.Forms;
using System.IO;
using Aspose.Email.Windows.Forms;

namespace CMS.Ui.Archive.Beta
{
	/// <summary>
	/// Tree list view that shows the folders and documents of a case.
	/// </summary>
	public class DocumentExplorerTreeListView : TreeListView1, Ui.Preference.IPreference
	{
		Action<KeyEventArgs> _keyDownHandler = null;
		ExplorerTreeListNode hoverNode = null;
		// Background color when not hovering over a node.
		Color noHoverColor = Color.White;
		// Background color when hovering over a node.
		Color hoverColor = ColorTranslator.FromHtml("#D6E7F7");

		Aspose.Email.Windows.Forms.FileDropTargetManager asposeFileDropMgr = null;

		#region Events

		[field: NonSerialized]
		public event EventHandler OpenDocument;

		[field: NonSerialized]
		public event DocumentEventHandler SelectedDocumentChanged;

		#endregion

		private StringBuilder keyDownBuilder = null;
		private DateTime keyDownLastWrite = DateTimeUtil.MIN_VALUE;

		Dictionary<int,FolderTreeListNode> _folderIdToNodeDict = null;
		DocumentExplorerTreeListViewDocumentCache _docCache = null;
		bool applicationDragDrop = false;
		IDDInfoDescriptor _infoDes = null;
		public Action<KeyEventArgs> KeyDownHandler
		{
			set
			{
				_keyDownHandler = value;
			}
		}
		#region properties

		public ExplorerTreeListNode HoverNode
		{
			set
			{
				if (value == null)
				{
					if (hoverNode != null)
					{
						hoverNode.BackColor = noHoverColor;
						hoverNode = null;
					}
				}
				else
				{
					if (hoverNode == null)
					{
						// The original background is captured only when no node is highlighted, so
						// moving between nodes does not save the hover color as the normal color.
						noHoverColor = value.BackColor;
					}

					// Hovering the same node again does nothing and skips recoloring on every drag
					// over event.
					if (hoverNode == value)
					{
						return;
					}

					if (hoverNode != null)
					{
						hoverNode.BackColor = noHoverColor;
					}

					hoverNode = value;
					hoverNode.BackColor = hoverColor;
				}
			}
		}




		public DocumentExplorerTreeListViewDocumentCache DocumentCache
		{
			get
			{
				return _docCache;
			}
		}

		public Dictionary<int,FolderTreeListNode> FolderCache
		{
			get
			{
				return _folderIdToNodeDict;
			}
		}

		/// <summary>
		/// Sets the IA information decriptor for the different caches.
		/// </summary>
		public IDDInfoDescriptor InfoDescriptor
		{
			get
			{
				return _infoDes;
			}
			set
			{
				// A null descriptor is ignored, so the previous descriptor and the sorters stay in
				// place.
				if (value == null)
				{
					return;
				}

				_infoDes = value;
                infoCategory = CaseProfileHelper.GetCategory(_infoDes);
                infoInstance = CaseProfileHelper.GetInstance(_infoDes);

				// Every column gets a custom comparer bound to the current case profile; the
				// comparers have to be rebuilt whenever the descriptor changes.
				foreach (TreeListViewColumnHeader c in Columns)
				{
					c.SortDataType = SortDataType.Custom;
					c.CustomSortComparer = new ExplorerTreeListNodeComparer(c.DefaultSortOrder,c.Index, CaseProfileHelper.GetCaseProfile(_infoDes), _infoDes);
				}
			}
		}

        private string infoCategory = String.Empty;
        public string InfoCategory
        {
            get
            {
                return infoCategory;
            }
        }
        private string infoInstance = String.Empty;
        public string InfoInstance
        {
            get
            {
                return infoInstance;
            }
        }

		public CMSMenuCommand[] ContextMenuCommands
		{
			get
			{
				ArrayList contextMenuCommands = null;
				// With no selection, or a first item of another type, the menu offered is the one
				// for an empty explorer.
				if ((SelectedItems.Count == 0) || !(SelectedItems[0] is ExplorerTreeListNode))
				{
					return EmptyDocumentExplorerMenuCommands;
				}
				// Get selected obbjects
				IList selectedInfoObjects = null;

				// The type of the list comes from the first selected node; a mixed selection
				// switches to an untyped list.
				if ((SelectedItems[0] as ExplorerTreeListNode).Info is IDocumentInfo)
				{
					selectedInfoObjects = new List<IDocumentInfo>();
				}
				else
				{
					selectedInfoObjects = new List<IFolderInfo>();
				}

				foreach (object o in SelectedItems)
				{
					// "Load more" placeholder nodes hold no info object and are left out.
					if (!(o is ExplorerTreeListNode) || (o is LoadMoreTreeListNode))
						continue;

					ExplorerTreeListNode selectedExplorerNode = o as ExplorerTreeListNode;
					if (!(selectedInfoObjects is ArrayList) && ((selectedInfoObjects is List<IDocumentInfo>) != (selectedExplorerNode.Info is IDocumentInfo)))
					{
						selectedInfoObjects = new ArrayList(selectedInfoObjects);
					}
					selectedInfoObjects.Add(selectedExplorerNode.Info);
				}

				ExplorerTreeListNode selectedNode = (SelectedItems[0] as ExplorerTreeListNode);
				contextMenuCommands = new ArrayList(selectedNode.MenuCommands);

				// In a locked down case only the node's own commands are offered; snap-in commands
				// are not added.
				if (InfoSecurityLockdown.Instance.IsLockedDown(InfoDescriptor.ModelId, InfoDescriptor.ID))
				{
					return (CMSMenuCommand[])contextMenuCommands.ToArray(typeof(CMSMenuCommand));
				}
				// Single object selected
				if (selectedInfoObjects.Count == 1)
				{
					ArrayList snapInCommands = SnapInManager.Instance.GetSnapInMenuCommands(selectedNode.Info, contextMenuCommands);
					return (CMSMenuCommand[])snapInCommands.ToArray(typeof(CMSMenuCommand));
				}
				// Multiple objects selected
				else
				{
					CMSMenuCommand[] arr = (CMSMenuCommand[])SnapInManager.Instance.GetSnapInMenuCommands(selectedInfoObjects, contextMenuCommands).ToArray(typeof(CMSMenuCommand));
					return arr;
				}
			}
		}

		#endregion

		#region Documents and Folders

		private object SnapInObject(List<IInfo> infos)
		{
			// Determine the number of folders and documents in the collection.
			int folderCount = 0;
			int documentCount = 0;
			foreach (IInfo info in infos)
			{
				if (info is IFolderInfo)
				{
					folderCount++;
				}
				else if (info is IDocumentInfo)
				{
					documentCount++;
				}
			}
			// If the objects are all folders return the first folder.
			// Note: This is a hack to avoid changing the logic for the doc improvement snapin.
			// It does not support or expect multiple folders.
			if (folderCount == infos.Count)
			{
				return infos[0];
			}
			// If all documents, return the first document.
			else if (documentCount == infos.Count)
			{
				return infos[0];
			}
			// Should not support multiple mixed folders and documents at this stage.
			else
			{
				return infos;
			}
		}

		private List<IDocumentInfo> RecursiveGetSelectedDocumentsForFolder(ContainerListViewItem node, List<IDocumentInfo> documents)
		{
			if (node != null && node is DocumentTreeListNode && node.Selected)
			{
				documents.Add(((DocumentTreeListNode)node).Document);
			}
			// node.Items is read even when node is null, so a null node throws here.
			foreach (ContainerListViewItem c in node.Items)
			{
				RecursiveGetSelectedDocumentsForFolder(c, documents);
			}
			return documents;
		}

		private List<IDocumentInfo> GetSortedSelectedDocuments()
		{
			List<IDocumentInfo> selectedDocuments = new List<IDocumentInfo>();
			// The documents come out in tree order, depth first, not in the order they were
			// selected.
			foreach (ContainerListViewItem aObj in this.Items)
			{
				selectedDocuments.AddRange(RecursiveGetSelectedDocumentsForFolder(aObj, new List<IDocumentInfo>()));
			}
			return selectedDocuments;
		}

		public List<IDocumentInfo> SelectedDocuments
		{
			get
			{
				return GetSortedSelectedDocuments();
			}
		}

		public List<IFolderInfo> SelectedFolders
		{
			get
			{
				List<IFolderInfo> folders = new List<IFolderInfo>();
				foreach (object o in SelectedItems)
				{
					if (!(o is ExplorerTreeListNode))
						continue;

					ExplorerTreeListNode selectedExplorerNode = o as ExplorerTreeListNode;
					if (selectedExplorerNode is FolderTreeListNode)
					{
						folders.Add((selectedExplorerNode as FolderTreeListNode).Folder);
					}
				}
				return folders;
			}
		}

		#endregion

		#region Methods

		#region Constuctors

		public DocumentExplorerTreeListView()
		{
			_docCache = new DocumentExplorerTreeListViewDocumentCache();
			_folderIdToNodeDict = new Dictionary<int, FolderTreeListNode>();

			SelectedItemsChanged += this.OnSelectedNodeChanged;
			this.MouseDoubleClick += new MouseEventHandler(this.OnItemClicked);
			AllowDrop = true;
			AllowColumnReorder = true;

			_keyDownHandler = HandleKeyDown;
		}

		#endregion

		#region Locator

		public void LocateDocument(IDocumentInfo documentInfo)
		{
			try
			{
				foreach (ContainerListViewItem node in SelectedItems)
				{
					node.Selected = false;
				}

				DocumentTreeListNode node2 = null;
				// When the document node is not loaded yet, each cached folder along the path is
				// expanded from the root down so its children load. The walk stops at the first
				// folder that is not cached.
				if (!DocumentCache.Contains(documentInfo.ID))
				{
					IFolderPath path = BusinessAdapter.Instance.DocumentFolder.GetFolderPath(documentInfo.FolderID);
                   

                    int currPathIx = 0;
					FolderTreeListNode folderNode = null;
					while (currPathIx < path.Path.Count)
					{
						if (FolderCache.ContainsKey(path.Path[currPathIx].ID))
						{
							folderNode = FolderCache[path.Path[currPathIx].ID];
							folderNode.Expand();
							currPathIx++;
						}
						else
						{
							break;
						}
					}
                    IDocumentInfo parent = BusinessAdapter.Instance.Document.GetParentDocument(documentInfo.ID);
                    List<IDocumentInfo> documentPath = new List<IDocumentInfo>();

                    // The first folder id is the parent document
                    while (parent != null)
                    {
                        documentPath.Insert(0, parent);
                        parent = BusinessAdapter.Instance.Document.GetParentDocument(parent.ID);
                    }

					foreach (IDocumentInfo di in documentPath)
					{
						DocumentTreeListNode parentDocumentNode = DocumentCache[di.ID];
						parentDocumentNode.Expand();
					}
				}

				node2 = DocumentCache[documentInfo.ID];
				if (node2 != null)
				{
					// Expand folder nodes
					for (ContainerListViewItem node = node2.ParentItem; node != null; node = node.ParentItem)
					{
						node.Expand();
					}

					node2.Selected = true;

					EnsureVisible(node2);
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public void LocateFolder(IFolderInfoDescriptor folderInfo)
		{
			try
			{
				foreach (ContainerListViewItem node in SelectedItems)
				{
					node.Selected = false;
				}

				FolderTreeListNode node2 = null;

				if (!FolderCache.ContainsKey(folderInfo.ID))
				{
					IFolderPath path = BusinessAdapter.Instance.DocumentFolder.GetFolderPath(folderInfo.ID);


					int currPathIx = 0;
					FolderTreeListNode folderNode = null;
					while (currPathIx < path.Path.Count)
					{
						if (FolderCache.ContainsKey(path.Path[currPathIx].ID))
						{
							folderNode = FolderCache[path.Path[currPathIx].ID];
							folderNode.Expand();
							currPathIx++;
						}
						else
						{
							break;
						}
					}
					// When the folder is not cached, the deepest cached folder on its path is
					// selected instead, and nothing is selected if none is cached.
					node2 = folderNode;
				}
				else
				{
					node2 = FolderCache[folderInfo.ID];
				}
				if (node2 != null)
				{
					node2.Selected = true;
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		#endregion

		/// <summary>
		/// The context menu that appears when there
		/// is nothing selected in the explorer.
		/// </summary>
		private ExplorerMenuCommand[] EmptyDocumentExplorerMenuCommands
		{
			get
			{
				// The returned List<MenuCommands>
				List<ExplorerMenuCommand> commandsToReturn = new List<ExplorerMenuCommand>();

				// Root folders can be created only when configuration allows it, which is the
				// default, or by administrators.
				if (CMSConfigurationSettings.GetConfigBoolean("cms.explorer.createroot",true) || Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
				{
					// Create root folder
					commandsToReturn.Add(new CreateFolderMenuCommand(new InfoFolder(_infoDes, null)));

					// Import root folder
					commandsToReturn.Add(new ImportRootFolderMenuCommand(new InfoFolder(_infoDes, null)));
				}
				return commandsToReturn.ToArray();
			}
		}

		#region Caching

		public void ClearCaches()
		{
			DocumentCache.Clear();
			// The folder map is replaced rather than cleared; the locks in the add and remove
			// methods take whichever instance is current at the time.
			_folderIdToNodeDict = new Dictionary<int, FolderTreeListNode>();
		}

		public void AddToFolderCache(int folderId, FolderTreeListNode folderNode)
		{
			lock (_folderIdToNodeDict)
			{
				_folderIdToNodeDict[folderId] = folderNode;
			}
		}

		public void RemoveFromFolderCache(int folderId)
		{
			lock (_folderIdToNodeDict)
			{
				if (_folderIdToNodeDict.ContainsKey(folderId))
				{
					_folderIdToNodeDict.Remove(folderId);
				}
			}
		}

		#endregion

		#region Overrides

		protected override void OnKeyDown(KeyEventArgs e)
		{

			if ((e.KeyCode == Keys.Left) && (SelectedItems.Count == 1))
			{
				ExplorerTreeListNode ctlItem = SelectedItems[0] as ExplorerTreeListNode;
				if (ctlItem == null)
				{
					return;
				}
				// Left collapses an expanded node first; only a node that is already collapsed
				// moves the selection up to its parent.
				if ((ctlItem.Expanded) && ctlItem.HasChildren)
				{
					ctlItem.Collapse();
				}
				else if (ctlItem.ParentItem is ExplorerTreeListNode)
				{
					ctlItem.Selected = false;
					ctlItem.ParentItem.Selected = true;
					ctlItem.ParentItem.Focused = true;
					EnsureVisible(ctlItem.ParentItem);
				}
			}
			else if ((e.KeyCode == Keys.Right) && (SelectedItems.Count == 1))
			{
				ExplorerTreeListNode ctlItem = SelectedItems[0] as ExplorerTreeListNode;
				if (ctlItem == null)
				{
					return;
				}

				// Right moves into the first child of an expanded node, or expands a collapsed
				// node; one keystroke never does both.
				if ((ctlItem.Expanded) && ctlItem.HasChildren)
				{
					ctlItem.Selected = false;
					ctlItem.Items[0].Selected = true;
					ctlItem.Items[0].Focused = true;
					EnsureVisible(ctlItem.Items[0]);
				}
				else if (!ctlItem.Expanded)
				{
					ctlItem.Expand();
				}
			}
			else
			{
				if (SelectedItems.Count != 0 &&
					((!e.Control && !e.Shift && ((int)e.KeyCode >= (int)Keys.A && (int)e.KeyCode <= (int)Keys.Z) && SelectedItems.Count == 1) ||
					(!e.Control && !e.Shift && (int)e.KeyCode >= (int)Keys.NumPad0 && (int)e.KeyCode <= (int)Keys.NumPad9) ||
					((int)e.KeyCode >= (int)Keys.D0 && (int)e.KeyCode <= (int)Keys.D9)))
				{
					// The type-ahead buffer restarts when it is unset or when a second has passed
					// since it was started. The timestamp is not refreshed on each key, so "a",
					// "b" and then "c" at 1.2s builds a new search from "c" alone.
					if (keyDownBuilder == null || keyDownLastWrite.AddSeconds(1.0) <= DateTime.Now)
					{
						keyDownLastWrite = DateTime.Now;
						keyDownBuilder = new StringBuilder();
					}
					// The key value is used as the character, so letters are always appended in
					// upper case. The comparison ignores case, so matching is not affected. A
					// numpad key is appended as its digit.
					keyDownBuilder.Append(e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9 ? (char)('0' + (e.KeyCode - Keys.NumPad0)) : (char)e.KeyValue);
					ExplorerTreeListNode start = SelectedItems[0] as ExplorerTreeListNode;
					KeyDownMatchNode(start, keyDownBuilder.ToString());
				}

				if (e.KeyCode == Keys.Escape)
				{
					keyDownBuilder = null;
					keyDownLastWrite = DateTimeUtil.MIN_VALUE;
				}

				// The base handling and the shortcut handler still run after type-ahead, so a
				// letter key can both move the selection and trigger a shortcut.
				base.OnKeyDown (e);

				if (_keyDownHandler != null)
				{
					_keyDownHandler(e);
				}
			}

		}

		/// <summary>
		/// Will recursively search for the text given and select the first node 
		/// which starts with for the text provided
		/// </summary>
		/// <param name="node"></param>
		/// <param name="text"></param>
		/// <returns></returns>
		private bool KeyDownMatchNode(ExplorerTreeListNode node, string text)
		{
			while (node != null)
			{
				if (node.Text.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
				{
					// The old selection is cleared before the match is selected so that only one
					// node stays selected.
					SelectedItems[0].Selected = false;
					node.Selected = true;
					node.Focused = true;
					EnsureVisible(node);
					return true; // should not recurse any further at this stage.
				}
				else
				{
					// recurse to open subnodes.
					if (node.Expanded && node.HasChildren)
					{
						if (KeyDownMatchNode(node.Items[0] as ExplorerTreeListNode, text))
						{
							return true;
						}
					}
				}
				// The search moves to the next sibling or, failing that, to the parent's next
				// sibling. It climbs only one level, so matches further out are not reached.
				node = (node.NextItem != null) ? node.NextItem as ExplorerTreeListNode : (node.ParentItem != null && node.ParentItem.NextItem != null) ? node.ParentItem.NextItem as ExplorerTreeListNode : null;
			}
			return false;
		}
		public void HandleKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F5)
			{
				var ns = BusinessAdapter.Instance.Notification as NotificationSessionProxy;
				if (ns != null)
				{
					ns.Refresh();
				}
			}


			// If there are Documents selected do the documen action
			if (SelectedDocuments.Count != 0)
			{
				HandleDocumentKeyDown(e);
			}
			// else there should be a selected folder it is
			else if (SelectedFolders.Count != 0)
			{
				HandleFolderKeyDown(e);
			}
		}


		private bool LoggedInUserHasPermissionTo(List<IDocumentInfo> documents, SecurityContextManager.SecurityAction action)
		{
			List<InfoDocument> infoDocs = new List<InfoDocument>();
			foreach (IDocumentInfo doc in documents)
			{
				infoDocs.Add(new InfoDocument(InfoDescriptor, doc));
			}
			return ExplorerDocumentMenuCommand.IsSupported(action, Authentication.Instance.LoggedOnUser, null, infoDocs);
		}

		private bool LoggedInUserHasPermissionTo(IFolderInfo folderInfo, SecurityContextManager.SecurityAction action)
		{
			InfoFolder infoFolder = new InfoFolder(this.InfoDescriptor, folderInfo);
			FolderInfoDescriptor fid = new FolderInfoDescriptor(infoFolder.Folder);
			// The folder is checked under the "oe.folder" model, with the URI built from the case
			// and then the folder, against the "oe.doc" model name.
			fid.ModelId = "oe.folder";

			Dictionary<string, int> treeIDs = new Dictionary<string, int>();
			treeIDs.Add(infoFolder.InfoDescriptor.ModelId, infoFolder.InfoDescriptor.ID);
			treeIDs.Add("oe.folder", infoFolder.Folder.ID);
			IDDUri uri = new IDDUri(treeIDs);

			return SecurityContextManager.Instance.IsSupported(
				fid,
				uri,
				Authentication.Instance.LoggedOnUser,
				action,
				DDMdlCache.Instance.GetModel("oe.doc").ModelName) == SecurityContext.Allow;
		}

		private void HandleDocumentKeyDown(KeyEventArgs e)
		{
			// Document shortcuts are ignored entirely while the case is locked down.
			if (InfoSecurityLockdown.Instance.IsLockedDown(InfoDescriptor.ModelId, InfoDescriptor.ID))
				return;
			if (e.Control && e.Alt && e.KeyValue == (int)Keys.I)
			{
				List<IDocumentInfo> list = SelectedDocuments;
				if (list == null || list.Count == 0)
					return;

				StringBuilder sb = new StringBuilder("Document ids...");
				sb.AppendLine();
				foreach (IDocumentInfo doc in list)
				{
					sb.Append(doc.ToString());
					sb.Append(" : ");
					sb.AppendLine(doc.Name);
				}

				MessageBox.Show(sb.ToString(), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			else if (e.Control && e.Alt && e.KeyValue == (int)Keys.E)
			{
				List<IDocumentInfo> list = SelectedDocuments;
				if (list == null || list.Count == 0)
				{
					return;
				}

				try
				{
					IDocumentInfo doc = list[0];
					string location = DocPathFormatter.MakeCurrentWorkareaLocation(doc, Authentication.Instance.LoggedOnUser.ID);
					System.Diagnostics.Process.Start("explorer.exe", "\"" + FileSystemLayer.GetFilePath(location) + "\"");
				}
				catch (Exception)
				{
				}
				return;
			}
			else if (SelectedDocuments.Count == 1 && e.Control && e.Alt && e.KeyValue == (int)Keys.C)
			{
				IDocumentInfo doc = SelectedDocuments[0];
				string path = DocumentController.DownloadDocument(doc, null);
				if (FileSystemLayer.FileExists(path))
				{
					Clipboard.SetDataObject(path, true);
				}
			}
			// Do not execute if user is pressing ctrl key
			if (e.Control)
			{
				switch (e.KeyValue)
				{
					case (int)Keys.L:
						List<IDocumentInfo> list = SelectedDocuments;
						if (list == null || list.Count == 0)
						{
							return;
						}

						// find the folder to drop the element into
						IFolderInfo folderInfo = BusinessAdapter.Instance.DocumentFolder.GetFolder(list[0].FolderID);
						if (folderInfo == null)
						{
							return;
						}
						AddFromLibraryMenuCommand menucommand = new AddFromLibraryMenuCommand(new InfoFolder(InfoDescriptor, folderInfo));
						menucommand.OnForceClick();
						break;
					case (int)Keys.P:
						list = SelectedDocuments;
						if (list == null || list.Count == 0)
						{
							return;
						}
						// Printing needs the role READ permission, not a security context check on
						// each document.
						bool hasPermission = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID);
						if (hasPermission)
						{
							// create a worker thread and call the delegate on that thead
							ProgressWindow progress = new ProgressWindow();
							progress.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(list[0].InfoID);
							progress.Text = "Printing";
							object[] args = new object[] { progress, list };

							// Long actions run on an STA thread and the progress dialog opens
							// modally on the UI thread until the worker ends it.
							Thread progressThread = new Thread(new ParameterizedThreadStart(ExplorerDocumentAction.Instance.PrintDocuments));
							progressThread.SetApartmentState(ApartmentState.STA);
							progressThread.Start(args);
							progress.ShowDialog();
						}
						break;
					case (int)Keys.S:
						List<IDocumentInfo> selectedDocs = SelectedDocuments;
						bool isAllowedShortcut = LoggedInUserHasPermissionTo(selectedDocs, SecurityContextManager.SecurityAction.UPDATE);
						if (!isAllowedShortcut)
						{
							MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Shortcut", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						try
						{
							Cursor.Current = Cursors.WaitCursor;
							List<IDocumentInfo> docs = new List<IDocumentInfo>(); // save all the shortcuts to the clip board
							for (int i = 0; i < selectedDocs.Count; i++)
							{
								// A shortcut to a shortcut is not created; the new shortcut points
								// at the original target.
								IDocumentInfo doc = (selectedDocs[i] is IDocumentShortcutInfo) ?
									DocumentMgmtSessionSingleton.MasterSession.GetDocument((selectedDocs[i] as IDocumentShortcutInfo).TargetDocumentId, null) : selectedDocs[i];
								IDocumentShortcutInfo shortcut = DocumentShortcutHelper.CreateNewShortcut(doc);
								shortcut = DocumentMgmtSessionSingleton.MasterSession.CreateShortcut(shortcut, null); // The CreateShortcut is in fact a DB transaction call for shortcuts
								// Notifcation part
								EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, shortcut));

								docs.Add(shortcut);
							}
							// put the newly created shortcuts in the paste buffer
							DocumentCutAndPasteManager.Instance.Copy(docs);
						}
						finally
						{
							Cursor.Current = Cursors.Default;
						}
						break;

					case (int)Keys.C:
						List<IDocumentInfo> docList4Copy = SelectedDocuments;
						if (docList4Copy == null || docList4Copy.Count == 0)
						{
							return;
						}
						bool hasCopyPermission = LoggedInUserHasPermissionTo(docList4Copy, SecurityContextManager.SecurityAction.UPDATE);
						if (!hasCopyPermission)
						{
							MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Copy", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						DocumentCutAndPasteManager.Instance.Copy(SelectedDocuments);
						break;
					case (int)Keys.X:
						List<IDocumentInfo> docList4Cut = SelectedDocuments;
						// Cut is refused unless the context state is Owner.
						if (docList4Cut == null || docList4Cut.Count == 0 || ExplorerDocumentAction.Instance.GetContextState(docList4Cut) != ExplorerContextState.Owner)
						{
							return;
						}
						bool hasCutPermission = LoggedInUserHasPermissionTo(docList4Cut, SecurityContextManager.SecurityAction.UPDATE);
						if (!hasCutPermission)
						{
							MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Cut", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						DocumentCutAndPasteManager.Instance.Cut(SelectedDocuments);
						break;
					case (int)Keys.V:
						if (!DocumentCutAndPasteManager.Instance.HasPaste)
							return;

						List<IFolderInfo> folders = SelectedFolders;
						// Folder is selected then paste to folder pasting
						if (folders != null && folders.Count == 1)
						{
							DocumentCutAndPasteManager.Instance.Paste(folders[0]);
							// A synthetic Ctrl key-up resets the control's modifier state after
							// the modal work, which may have swallowed the real key-up.
							OnKeyUp(new KeyEventArgs(Keys.ControlKey));
						}
							// If a folder is not selected see if documents are selected and paste on to the folder of the selected documents.
						else
						{
							List<IDocumentInfo> docsToPasteTo = SelectedDocuments;
							if (docsToPasteTo == null || docsToPasteTo.Count == 0)
							{
								return;
							}

							bool isAllowed = LoggedInUserHasPermissionTo(docsToPasteTo, SecurityContextManager.SecurityAction.UPDATE);
							if (!isAllowed)
							{
								MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Paste", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}

							// When the clipboard holds exactly the selected documents, the paste
							// goes into their folder rather than onto the first document.
							if (DocumentCutAndPasteManager.Instance.ContainsAll(docsToPasteTo))
							{
								IFolderInfo selectedFolder = BusinessAdapter.Instance.DocumentFolder.GetFolder(docsToPasteTo[0].FolderID);
								if (selectedFolder == null)
								{
									return;
								}
								DocumentCutAndPasteManager.Instance.Paste(selectedFolder);
							}
							else
							{
								DocumentCutAndPasteManager.Instance.Paste(docsToPasteTo[0]);
							}
							OnKeyUp(new KeyEventArgs(Keys.ControlKey));
						}
						break;
					case (int)Keys.O:
						try
						{
							List<IDocumentInfo> docList4CheckOut = SelectedDocuments;
							if (docList4CheckOut == null || docList4CheckOut.Count == 0)
							{
								return;
							}
							bool isAllowedCheckout = LoggedInUserHasPermissionTo(docList4CheckOut, SecurityContextManager.SecurityAction.UPDATE);
							if (!isAllowedCheckout)
							{
								MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Check Out", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
							bool? cascadekCheckout = CascadingActionsRequestHelper.PerformCascadingCheckout(docList4CheckOut, CMS.Ui.Archive.Beta.MenuCommands.DocumentMenuCommandsContext.EXPLORER);
							// Need to ask the user if we are to cascasde the checkout so the action will be cancelled if the value is null
							if (cascadekCheckout == null)
								return;
							ExplorerContextState explContextState = ExplorerDocumentAction.Instance.GetContextState(docList4CheckOut);
							bool isOkCheckout = true;
							// Without a cascade, checkout is allowed only when no owner or only
							// some owners hold the documents.
							if (cascadekCheckout == false)
								isOkCheckout = (explContextState == ExplorerContextState.NoOwner || explContextState == ExplorerContextState.PartialOwner);
							bool isOkRole = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);

							if (isOkCheckout && isOkRole)
							{
								ProgressWindow progress = new ProgressWindow();
								progress.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(docList4CheckOut[0].InfoID);
								progress.Text = "Checking Out";

								object[] args = new object[] { progress, docList4CheckOut };
								// Call checkout docs async
								if ((bool)cascadekCheckout)
								{
									Thread cascadingThread = new Thread(new ParameterizedThreadStart(this.AsynchCascadingCheckoutDocuments));
									cascadingThread.SetApartmentState(ApartmentState.STA);
									cascadingThread.Start(args);
								}
								else
								{
									Thread progressThread = new Thread(new ParameterizedThreadStart(ExplorerDocumentAction.Instance.CheckoutDocuments));
									progressThread.SetApartmentState(ApartmentState.STA);
									progressThread.Start(args);
								}

								progress.ShowDialog();
							}
						}
						catch (Exception ex)
						{
							CMSLogger.Logger.Error(ex);
						}
						break;
					case (int)Keys.I:
						try
						{
							List<IDocumentInfo> docList4CheckIn = SelectedDocuments;
							bool isAllowedCheckin = LoggedInUserHasPermissionTo(docList4CheckIn, SecurityContextManager.SecurityAction.UPDATE);
							if (!isAllowedCheckin)
							{
								MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Check In", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
							bool? cascadeCheckin = CascadingActionsRequestHelper.PerformCascadingCheckin(docList4CheckIn, CMS.Ui.Archive.Beta.MenuCommands.DocumentMenuCommandsContext.EXPLORER);
							// Need to ask the user if we are to cascasde the checkin so the action will be cancelled if the value is null
							if (cascadeCheckin == null)
								return;
							ExplorerContextState explContextState = ExplorerDocumentAction.Instance.GetContextState(docList4CheckIn);
							if (cascadeCheckin == false && explContextState != ExplorerContextState.Owner)
							{
								return;
							}


							ProgressWindow progress = new ProgressWindow();
							// The progress window is tied to a case only when all documents share
							// one case ID.
							int caseInfoId = ExplorerDocumentAction.Instance.UniqueInfoId(docList4CheckIn);
							if (caseInfoId != InfoBase.INVALID_ID)
							{
								progress.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(caseInfoId);
							}
							// Check the application for commit dialog - if not true then
							// the version commit dialog will not be applied
							bool bApplyCheckInDialogCfg = CMSConfigurationSettings.GetConfigBoolean("cms.checkin.dialog", false);

							// set the checkin dialog text properties
							string version = string.Empty, comment = string.Empty, docName = string.Empty;
							// The optional version dialog takes its status and version from the
							// first document, and the chosen status is applied to all of them.
							if (bApplyCheckInDialogCfg)
							{
								// Use the first document status and version
								DocumentVersionForm dlg = new DocumentVersionForm(docList4CheckIn[0]);
								dlg.StartPosition = FormStartPosition.CenterScreen;
								dlg.DocumentStatus = docList4CheckIn[0].Status;
								dlg.Version = docList4CheckIn[0].VersionTag;
								DialogResult result = dlg.ShowDialog();
								if (result == DialogResult.Cancel) return;
								version = dlg.Version;
								comment = dlg.Comment;
								docName = dlg.DocumentName;
								foreach (IDocumentInfo doc in docList4CheckIn)
								{
									doc.Status = dlg.DocumentStatus;
								}
							}
							progress.Text = "Checking In";

							if ((bool)cascadeCheckin)
							{
								object[] cascadeArgs = new object[] { progress, docList4CheckIn, version, comment };
								Thread cascadingThread = new Thread(new ParameterizedThreadStart(this.AsynchCascadingCheckinDocuments));
								cascadingThread.SetApartmentState(ApartmentState.STA);
								cascadingThread.Start(cascadeArgs);
							}
							else
							{
								object[] args = new object[] { progress, docList4CheckIn, version, comment, new List<InternalEmailInfo>(), docName };
								Thread progressThread = new Thread(new ParameterizedThreadStart(ExplorerDocumentAction.Instance.CheckinDocuments));
								progressThread.SetApartmentState(ApartmentState.STA);
								progressThread.Start(args);
							}
							progress.ShowDialog();
							OnKeyUp(new KeyEventArgs(Keys.ControlKey));
						}
						catch (Exception ex)
						{
							CMSLogger.Logger.Error(ex);
						}
						break;
					case (int)Keys.Delete:
					case (int)Keys.D:
						try
						{
							List<IDocumentInfo> docs = SelectedDocuments;
							// Delete is refused unless the context state is Owner.
							if (docs == null || docs.Count == 0 || ExplorerDocumentAction.Instance.GetContextState(docs) != ExplorerContextState.Owner)
							{
								return;
							}

							bool isOk = LoggedInUserHasPermissionTo(docs, SecurityContextManager.SecurityAction.UPDATE);
							if (!isOk)
							{
								MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Check In", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
							bool? cascadeDeletion = CascadingActionsRequestHelper.PerformCascadingDelete(docs, CMS.Ui.Archive.Beta.MenuCommands.DocumentMenuCommandsContext.EXPLORER);
							// Need to ask the user if we are to cascasde the deleting so the action will be cancelled if the value is null
							if (cascadeDeletion == null)
								return;

							ProgressWindow progress = new ProgressWindow();
							int caseInfoId = ExplorerDocumentAction.Instance.UniqueInfoId(docs);
							if (caseInfoId != InfoBase.INVALID_ID)
							{
								progress.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(caseInfoId);
							}

							progress.Text = "Delete";         
							ParameterizedThreadStart deletingAction =  new ParameterizedThreadStart(ExplorerDocumentAction.Instance.DeleteDocuments);

							if ( (bool)cascadeDeletion)
							{
								deletingAction = new ParameterizedThreadStart(ExplorerDocumentAction.Instance.CascadingDeleteDocuments);
							}
							object[] args = new object[] { progress, docs };
							Thread progressThread = new Thread(deletingAction);
							progressThread.SetApartmentState(ApartmentState.STA);
							progressThread.Start(args);

							progress.ShowDialog();
							OnKeyUp(new KeyEventArgs(Keys.ControlKey));
						}
						catch (Exception ex)
						{
							CMSLogger.Logger.Error(ex);
						}
						break;
				}
				return;
			}

			// Shifts and Escapes Can be executed if pressed without control button
			switch (e.KeyValue)
			{
				case (int)Keys.Apps:
					OnPopup();
					break;

				case (int)Keys.Enter:	// using VK_RETURN crashed the app
					
						DoOpenDocument();
					
					break;

				case (int)Keys.F2:
					try
					{
						List<IDocumentInfo> docList4Rename = SelectedDocuments;
						if (docList4Rename == null || docList4Rename.Count == 0)
						{
							break;
						}
						bool isAllowed = LoggedInUserHasPermissionTo(docList4Rename, SecurityContextManager.SecurityAction.UPDATE);
						if (!isAllowed)
						{
							MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Rename", MessageBoxButtons.OK, MessageBoxIcon.Error);
							break;
						}
						bool isOkRole = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
						ExplorerContextState ctxState = ExplorerDocumentAction.Instance.GetContextState(docList4Rename);
						if ((ctxState == ExplorerContextState.Owner || ctxState == ExplorerContextState.NoOwner) && isOkRole)
						{
							DesktopMdiParent.Instance.ClearOptions();
							ProgressWindow progress = new ProgressWindow();
							if (ExplorerDocumentAction.Instance.UniqueInfoId(docList4Rename) != InfoBase.INVALID_ID)
							{
								progress.TimesheetCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(ExplorerDocumentAction.Instance.UniqueInfoId(docList4Rename));
							}
							progress.Text = "Renaming";
							object[] args = new object[] { progress, docList4Rename };
							ExplorerDocumentAction.Instance.RenameDocuments(args);
						}
					}
					catch (Exception ex)
					{
						CMSLogger.Logger.Error(ex);
					}
					break;

				case (int)Keys.Escape:
					DocumentCutAndPasteManager.Instance.Clear();
					break;
			}
		}

		private void AsynchCascadingCheckinDocuments(object threadState)
		{
			object[] args = (object[])threadState;
			IProgressCallback getCallback = args[0] as IProgressCallback;
			List<IDocumentInfo> docList = args[1] as List<IDocumentInfo>;
			string docVersion = args[2] as string;
			string docComment = args[3] as string;
			ExplorerDocumentAction.Instance.CascadingCheckinDocumentsAction(getCallback, docList, docVersion, docComment);
		}

		private void AsynchCascadingCheckoutDocuments(object threadState)
		{
			object[] args = threadState as object[];
			// The worker expects exactly the progress window and the document list; on anything
			// else it ends the progress so the modal dialog closes.
			if (args == null || args.Length != 2)
			{
				CMSLogger.Logger.Warn("Invalid arguments passed to CheckoutDocuments");
				if (args != null && args.Length > 0 && args[0] is IProgressCallback)
				{
					(args[0] as IProgressCallback).End();
				}
				return;
			}
			IProgressCallback callback = args[0] as IProgressCallback;
			List<IDocumentInfo> docList = args[1] as List<IDocumentInfo>;
			ExplorerDocumentAction.Instance.CascadingCheckoutDocuments(callback, docList);
		}

		private void HandleFolderKeyDown(KeyEventArgs e)
		{
			switch (e.KeyValue)
			{
				case (int)Keys.Delete:
				case (int)Keys.D:
					if (e.Control && SelectedFolders != null && SelectedFolders.Count == 1)
					{
						DeleteFolderMenuCommand deleteFolderCmd = new DeleteFolderMenuCommand(new InfoFolder(InfoDescriptor, SelectedFolders[0]));
						deleteFolderCmd.ContextMenuCommandState = ExplorerFolderAction.Instance.GetContextState(deleteFolderCmd.FolderInfo);
						// The Enabled state comes from the context state set on the line before.
						if (!deleteFolderCmd.Enabled)
						{
							return;
						}

						deleteFolderCmd.OnForceClick();
					}
					break;
				case (int)Keys.F2:
					List<IFolderInfo> listOfSelectedFolders = SelectedFolders;
					foreach (IFolderInfo folder in listOfSelectedFolders)
					{
						ExplorerContextState state = ExplorerFolderAction.Instance.GetContextState(new InfoFolder(_infoDes, folder));
						// Cannot reanme a special folder
						if (state == ExplorerContextState.SpecialFolder && !Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
							continue;

						try
						{
							ExplorerContextState cstate = ExplorerFolderAction.Instance.GetContextState(folder);
							bool isOk = LoggedInUserHasPermissionTo(folder, SecurityContextManager.SecurityAction.UPDATE);
							if ((cstate == ExplorerContextState.SpecialFolder && !Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
								|| !isOk)
							{
								MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Rename", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
							FolderNameSelectorDialog dlg = new FolderNameSelectorDialog();
							dlg.Caption = String.Format("Rename Folder '{0}'", folder.Name);
							dlg.FolderName = folder.Name;
							dlg.StartPosition = FormStartPosition.CenterParent;
							if (dlg.ShowDialog() == DialogResult.Cancel)
							{
								// Cancel leaves only the switch, so the remaining selected folders
								// are still offered for rename.
								break;
							}
							Cursor.Current = Cursors.WaitCursor;
							folder.Name = dlg.FolderName;
							BusinessAdapter.Instance.DocumentFolder.UpdateFolder(folder);
							EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.FOLDER, NotificationType.UPDATE, folder));
						}
						catch (Exception ex)
						{
							CMSLogger.Logger.Error(ex);
							MessageBox.Show("Failed to rename the folder.", DomainManager.Instance.Domain + " - Rename Folder.", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						finally
						{
							Cursor.Current = Cursors.Default;
						}
					}
					break;
			}
			if (e.Control)
			{
				switch (e.KeyValue)
				{
					case (int)Keys.V:
						if (DocumentCutAndPasteManager.Instance.HasPaste)
						{
							List<IFolderInfo> folders = SelectedFolders;
							if (folders != null && folders.Count == 1)
							{
								bool isOk = LoggedInUserHasPermissionTo(folders[0], SecurityContextManager.SecurityAction.UPDATE);
								if (!isOk)
								{
									MessageBox.Show("You do not have permission to carry out the requested action.", DomainManager.Instance.Domain + " - Paste", MessageBoxButtons.OK, MessageBoxIcon.Error);
									break;
								}
								DocumentCutAndPasteManager.Instance.Paste(folders[0]);
								OnKeyUp(new KeyEventArgs(Keys.ControlKey));
							}
							else // Paste on to the folder of the selected documents
							{
								List<IDocumentInfo> docs2PasteTo = SelectedDocuments;
								if (docs2PasteTo == null || docs2PasteTo.Count == 0)
								{
									break;
								}
								if (DocumentCutAndPasteManager.Instance.ContainsAll(docs2PasteTo))
								{
									IFolderInfo selectedFolder = BusinessAdapter.Instance.DocumentFolder.GetFolder(docs2PasteTo[0].FolderID);
									if (selectedFolder == null)
									{
										break;
									}
									DocumentCutAndPasteManager.Instance.Paste(selectedFolder);
								}
								else
								{
									DocumentCutAndPasteManager.Instance.Paste(docs2PasteTo[0]);
								}
								OnKeyUp(new KeyEventArgs(Keys.ControlKey));
							}
						}
						else if (FolderCutAndPasteManager.Instance.HasPaste)
						{
							// This uses SelectedFolders[0] without checking the count, and
							// document paste takes precedence over folder paste.
							FolderCutAndPasteManager.Instance.Paste(new InfoFolder(_infoDes, SelectedFolders[0]));
						}
						break;
					case (int)Keys.C:

						FolderCutAndPasteManager.Instance.Copy(SelectedFolders[0]);
						// want to perform the folder copy as a single operation
						// when performing a new folder copy
						DocumentCutAndPasteManager.Instance.Clear();
						break;

					case (int)Keys.X:
						FolderCutAndPasteManager.Instance.Cut(SelectedFolders[0]);
						// want to perform the folder move as a single operation
						// when performing a new folder move
						DocumentCutAndPasteManager.Instance.Clear();
						break;

					case (int)Keys.L:
						List<IFolderInfo> folderList = SelectedFolders;
						if (folderList == null || folderList.Count == 0)
						{
							break;
						}
						AddFromLibraryMenuCommand menucommand = new AddFromLibraryMenuCommand(new InfoFolder(InfoDescriptor, folderList[0]));
						menucommand.OnForceClick();
						break;
					case (int)Keys.N:
						List<IFolderInfo> folderList2 = SelectedFolders;
						if (folderList2 == null || folderList2.Count == 0)
						{
							break;
						}
						ImportNewMenuCommand importFolderCmd = new ImportNewMenuCommand(new InfoFolder(InfoDescriptor, folderList2[0]));
						importFolderCmd.OnForceClick();
						break;
					case (int)Keys.E:
						List<IFolderInfo> folderList3 = SelectedFolders;
						if (folderList3 == null || folderList3.Count == 0)
						{
							break;
						}

						ImportExistingMenuCommand importExFolderCmd = new ImportExistingMenuCommand(new InfoFolder(InfoDescriptor, folderList3[0]));
						importExFolderCmd.OnForceClick();
						break;
				}
			}
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			// Losing focus sends a synthetic Ctrl key-up so that the modifier does not stay
			// latched.
			OnKeyUp(new KeyEventArgs(Keys.ControlKey));
		}

		/// <summary>
		/// on double clicked, open the doc
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnItemClicked(object sender, MouseEventArgs e)
		{
			// Clicks in the header band are ignored.
			if(e.Y < HeaderHeight)
				return;

			if (e.Clicks == 2 && e.Button == MouseButtons.Left)
				DoOpenDocument();	

		}

		/// <summary>
		/// display popup menu
		/// </summary>
		private void OnPopup()
		{
			if(SelectedItems.Count == 0)
				return;

			ExplorerTreeListNode node = SelectedItems[0] as ExplorerTreeListNode;
			if(node == null) return;

			Point mousePos = this.PointToClient(Cursor.Position);
			// A cursor position of exactly (0,0) in client coordinates is treated as having no
			// position and shows no menu.
			if(mousePos == Point.Empty) return;
			
			Point screenPos = this.PointToScreen(new Point(mousePos.X + 5, mousePos.Y + 5));

			OnPopup(screenPos, node);
		}
		public void OnPopup(Point trackPoint, ExplorerTreeListNode explorerListNode)
		{
			DateTime init = DateTime.Now;
			PopupMenu popup = new PopupMenu();
			popup.MenuCommands.AddRange(ContextMenuCommands);
			popup.TrackPopup(this, trackPoint);
		}

		/// <summary>
		/// Get the document associated with a newly selected node
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSelectedNodeChanged(object sender, System.EventArgs e)
		{
			if (SelectedItems.Count == 0)
				return;

			ExplorerTreeListNode node = SelectedItems[0] as ExplorerTreeListNode;
			if (node == null) return;

			// Create new context menu for the new node
			string typeName = DesktopMdiParent.Instance.OptionsMenuType;
			// The main window options menu is rebuilt only when the node type changes, not on
			// every selection.
			if (!typeName.Equals(node.GetType().ToString()))
			{
				DesktopMdiParent.Instance.SetOptions(node.GetType().ToString(), ContextMenuCommands);
			}

			if (node is DocumentTreeListNode && SelectedDocumentChanged != null)
			{
				SelectedDocumentChanged((node as DocumentTreeListNode).Document);
			}
		}
        #endregion

		#region Drag & Drop Functionality

		protected override void OnHandleCreated(EventArgs e)
		{
			this.AllowDrop = true;
			this.ItemDrag += new ItemDragEventHandler(OnItemDrag);
			asposeFileDropMgr = new Aspose.Email.Windows.Forms.FileDropTargetManager(this);
			asposeFileDropMgr.EnsureRegistered(this);
			base.OnHandleCreated(e);
		}
		protected override void OnHandleDestroyed(EventArgs e)
		{
			asposeFileDropMgr.EnsureUnRegistered(this);
			ItemDrag -= new ItemDragEventHandler(OnItemDrag);
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// Catch Item drag by the containerlistview, using this
		/// event container list view let framework know the DoDragDrop API
		/// is called using which an item can be dropped into the system.
		/// Item dragging is only allowed if the Explorer Drag Key in the configuration is set to true
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e">ItemDragEventArgs</param>
		private void OnItemDrag(object sender, ItemDragEventArgs e)
		{
			if (!CMSConfigurationSettings.GetConfigBoolean(UiConstants.EXPLORER_DRAG_KEY, UiConstants.EXPLORER_DRAG_KEY_DEFAULT))
			{
				return;
			}

			List<IDocumentInfo> docList = new List<IDocumentInfo>();
			// The foreach casts every selected item to ExplorerTreeListNode and throws if any item
			// is of another type.
			foreach (ExplorerTreeListNode o in SelectedItems)
			{
				if (o is DocumentTreeListNode)
				{
					docList.Add((o as DocumentTreeListNode).Document);
				}
			}

			// if no documents are selected then extract the document from the item being dragged and add it to the list
			if (docList.Count == 0)
			{
				DocumentTreeListNode dn = e.Item as DocumentTreeListNode;
				if (dn != null)
					docList.Add(dn.Document);
			}

			if (docList.Count == 0) 
				return;

			CMSStatus.Instance.Text = String.Format("Dragging {0} document(s)",docList.Count);
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// In case it is data driven situation we need to get the new instances
				// of the documents
				Button b = new Button();

				List<string> newDocPath = new List<string>();
				for (int i = 0; i < docList.Count; i++)
				{
					IDocumentInfo doc = docList[i];
					// A shortcut is resolved to its target document, so the real file is
					// downloaded and dragged. Targets that cannot be resolved, and downloads that
					// leave no file behind, are skipped.
					if (doc is IDocumentShortcutInfo)
					{
						doc = EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.DOCUMENT, ((IDocumentShortcutInfo)docList[i]).TargetDocumentId, null) as IDocumentInfo;
					}
					if (doc == null)
						continue;

					string path = DocumentController.DownloadDocument(doc, null);
					if (FileSystemLayer.FileExists(path))
						newDocPath.Add(path);
				}
				// The drag starts from a throwaway Button, not from this control, so this control
				// is not the source of the outgoing file drop.
				b.DoDragDrop(new DataObject(DataFormats.FileDrop, newDocPath.ToArray()), DragDropEffects.Copy);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		/// <summary>
		/// Called when an item is been hovered over, if the item being hovered over is folder
		/// change its back color (change node back color working like a highlighter), 
		/// else no highlighting is done
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDragOver(DragEventArgs e)
		{
			try
			{
				Point pt = PointToClient(new Point(e.X, e.Y));

				// The row is found from the vertical position only: the client Y minus the header
				// height plus the scroll offset, so the hit test follows scrolled content and
				// ignores the X position.
				ExplorerTreeListNode item = GetItemAt(pt.Y - HeaderHeight + VerScrollBar.Value) as ExplorerTreeListNode;
				if (item == null)
				{
					// Nothing under the cursor means the drop goes to the empty area of the
					// control, which is handled as an application drop rather than a drop into a
					// folder.
					applicationDragDrop = true;
					e.Effect = DragDropEffects.Copy; // application document drop
					HoverNode = null;
				}
				else
				{
					List<string> fileNames = AsposeFileDragEventArgsUtility.FileNames(e, false);
					if (fileNames.Count == 0)
					{
						CMSLogger.Logger.Debug("There are no documents to drop");
						e.Effect = DragDropEffects.None;
						return;
					}

					string fileName = fileNames[0];

					// Validate the drop document path. A document that comes from the work area
					// of the current case may not be dropped back into it.

					// if there is no "\" character then it should be a drag from the email client
					if (fileName.IndexOf(@"\") == -1)
					{
						e.Effect = DragDropEffects.Copy;
						return;
					}

					// we have encountered a "\" character, try to break its split pattern
					string[] pathParts = fileName.Split('\\');
					string[] tokenParts = null;

					try
					{
						FileAttributes attr = File.GetAttributes(fileName);
						// This is an equality test and not a flag test, so it holds only when
						// ReadOnly is the sole attribute set; a file that is read-only and also
						// archived takes the other branch.
						if (attr == FileAttributes.ReadOnly)
						{
							// Read-only paths carry one extra numeric segment, so they need more
							// than five parts and the case code sits fourth from the end. For
							// example, with "C:\a\b\12-34\7\3\f.doc", parts [-2] and [-3] are
							// numeric and "12-34" is split into "12" and "34".
							if (pathParts.Length > 5)
							{
								int tempNum = 0;
								// if the second last token is a number and 
								// if the third last token is a number as well then we are in a folder path
								// and the fourth last token holds the case code
								if (int.TryParse(pathParts[pathParts.Length - 2], out tempNum))
								{
									if (int.TryParse(pathParts[pathParts.Length - 3], out tempNum))
									{
										tokenParts = pathParts[pathParts.Length - 4].Split('-');
									}
								}
							}
						}
						else
						{
							// For a writable file, only the second to last segment has to be
							// numeric, and the case code sits third from the end.
							if (pathParts.Length > 4)
							{
								int tempNum = 0;
								// if the second last token is a number then we are in a folder path
								// and the third last token holds the case code
								if (int.TryParse(pathParts[pathParts.Length - 2], out tempNum))
								{
									tokenParts = pathParts[pathParts.Length - 3].Split('-');
								}
							}
						}
					}
					catch (Exception)
					{//sometimes the file isn't there (when for instance, a user is editing it).
					}

					// if the path is a data driven management path then check the datadriven info code matches
					// the folders own info code.
					int codePart0 = 0;
					int codePart1 = 0;
					if (tokenParts != null && (tokenParts.Length == 2)
						&& (
							(int.TryParse(tokenParts[0], out codePart0) && this.InfoDescriptor.ID == codePart0) ||
							(int.TryParse(tokenParts[1], out codePart1) && this.InfoDescriptor.ID == codePart1)
							))
					{
						CMSLogger.Logger.Debug(String.Format("Path '{0}' does not conform", fileName));
						e.Effect = DragDropEffects.None;
						return;
					}

					applicationDragDrop = false;
					HoverNode = item;
					// Focus is taken so that the control auto-scrolls while dragging.
					Focus(); // Need to set the focus to be able to auto scroll
					e.Effect = DragDropEffects.Copy;
				}
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// When the item leaves the control, reset the color of the list view item.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDragLeave(System.EventArgs e)
		{
			base.OnDragLeave(e);
			HoverNode = null;
			CMSStatus.Instance.Text = String.Empty;
		}	

		
		/// <summary>
		/// When an item enters the listview control, check what
		/// type of item it is (folder or not) and take necessay processing steps if it is
		/// e.g. Need to get the ID of the item hover over and change the back color
		/// </summary>
		/// <param name="drgevent"></param>
		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			base.OnDragEnter(drgevent);
			// The enter event reuses the drag over logic so that the effect and the highlight are
			// correct from the first event onward.
			OnDragOver(drgevent);
		}
		/// <summary>
		/// when an item is dropped catch the OnDragDrop event and take the appropriate
		/// action. In this method make the target item to backDrop and all the other
		/// operations that is supposed to be done after item drop.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDragDrop(DragEventArgs e)
		{
			HoverNode = null;
			CMSStatus.Instance.Text = string.Empty;
			Point pt = PointToClient(new Point(e.X, e.Y));

			ExplorerTreeListNode item = GetItemAt(pt.Y - HeaderHeight + VerScrollBar.Value) as ExplorerTreeListNode;
			if (item == null)
			{
				applicationDragDrop = true;
				DragAndDropUiController.Instance.HandleApplicationDragDrop(e);
			}
			else
			{

				applicationDragDrop = false;

				FolderTreeListNode folderItem = null;

				IDocumentInfo existingDocument = null;
				if (item is DocumentTreeListNode)
				{
					existingDocument = (item as DocumentTreeListNode).Document;
					// A drop onto a document goes into that document's folder, and the document is
					// passed along as the parent. This lookup throws if the folder node is not
					// cached.
					folderItem = FolderCache[existingDocument.FolderID];
				}
				else
				{
					folderItem = item as FolderTreeListNode;
				}

				if (folderItem == null)
				{
					MessageBox.Show("It was not possible to idenfity the folder to drop the document into.", String.Format("{0} - Drop Document", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Error);
					CMSLogger.Logger.Error("Cannot Get the Drop Folder");
					return;
				}
				Dictionary<string, int> treeIDs = new Dictionary<string, int>();
				FolderInfoDescriptor fid = new FolderInfoDescriptor(folderItem.Folder);
				fid.ModelId = "oe.folder";
				treeIDs.Add(_infoDes.ModelId, _infoDes.ID);
				treeIDs.Add(fid.ModelId, folderItem.Folder.ID);
				IDDUri uri = new IDDUri(treeIDs);

				// This is the same folder permission test as
				// LoggedInUserHasPermissionTo(IFolderInfo, ...), but it is built from the case
				// descriptor, and lockdown is checked in addition.
				SecurityContext hasAccess = SecurityContextManager.Instance.IsSupported(
				fid,
				uri,
				Authentication.Instance.LoggedOnUser,
				SecurityContextManager.SecurityAction.UPDATE,
				DDMdlCache.Instance.GetModel("oe.doc").ModelName);

				// A document will not be added if the user doesn't have permission
				// or the case is locked down.
				if (hasAccess != SecurityContext.Allow || InfoSecurityLockdown.Instance.IsLockedDown(_infoDes.ModelId, _infoDes.ID))
				{
					MessageBox.Show("You do not have permission to add a document here.", DomainManager.Instance.Domain + " - Drop Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				// If the drag and drop dialog is switched on
				if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.EXPLORER_DRAGDROP_DIALOG_KEY, true))
				{
					DragAndDropUiController.Instance.HandleDocumentExplorerDragDrop(e, _infoDes, folderItem.Folder, existingDocument);
				}
				else
				{
					ImportDragDropDocument(e, folderItem.Folder, existingDocument);
				}
			}
		}
		/// <summary>
		/// imports documents on drag and drop
		/// </summary>
		/// <param name="fileDragArgs">DragEventArgs</param>
		private void ImportDragDropDocument(DragEventArgs fileDragArgs, IFolderInfo folderInfo, IDocumentInfo parentDoc)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				ProgressWindow progress = new ProgressWindow();
				progress.Text = "Importing";
				List<DragAndDropDocument> ddDocs = DragAndDropUiController.Instance.GetDragDropDocuments(fileDragArgs, false);
				// The dropped documents are only linked to the parent document if configured.
				if (!CMSConfigurationSettings.GetConfigBoolean(UiConstants.EXPLORER_DRAG_AS_LINK_KEY, true))
				{
					parentDoc = null;
				}

				object[] args = new object[] { folderInfo, progress, ddDocs, _infoDes, parentDoc };
				// The import runs on an STA thread while the modal progress window blocks the UI
				// thread; the worker receives the window as its progress callback.
				Thread progressThread = new Thread(new ParameterizedThreadStart(DragAndDropUiController.Instance.ImportDragAndDropDocuments));

				progressThread.SetApartmentState(ApartmentState.STA);
				progressThread.Start(args);
				progress.ShowDialog();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Failed to import documents.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
				CMSLogger.Logger.Error(ex);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		/// <summary>
		/// Gives the file name of dropped file
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		private string[] GetExplorerDrop(DragEventArgs e)
		{
			Array objFileNames = e.Data.GetData(DataFormats.FileDrop) as Array;
			if (objFileNames == null)
				return new string[0];
			ArrayList fileNames = new ArrayList(objFileNames);
			return (string[])fileNames.ToArray(typeof(string));
		}

		#endregion

		#region Open & Preview Documents

		public void DoOpenDocument(IDocumentInfo documentInfo)
		{
			if (OpenDocument != null)
			{
				List<IDocumentInfo> docList = new List<IDocumentInfo>();
				docList.Add(documentInfo);
				OpenDocument(docList, System.EventArgs.Empty);
			}
		}
		public void DoOpenDocument()
		{
			List<IDocumentInfo> docList = SelectedDocuments;
			if (docList.Count == 0)
			{
				return;
			}
			if (OpenDocument != null)
			{

				OpenDocument(docList, System.EventArgs.Empty);
			}
		}
		#endregion


		#region Popup Context Menu

		protected override void OnPopContextMenu(ContainerListViewEventArgs e)
		{
			try
			{
				CMSLogger.Logger.Debug("OnPopContextMenu (Container)");
				// Clicking empty space clears the selection first so that the empty explorer menu
				// is built.
				SelectedItems.Clear();
				Refresh();
				// Show the context menu at the mouse position
				OnPopup(PointToScreen(new Point(e.MousePosition.X, e.MousePosition.Y)), null);
			}
			catch (Exception ex)
			{
				if (CMSLogger.Logger.IsWarnEnabled)
				{
					CMSLogger.Logger.Warn("Exception thrown while trying to create popup for container.", ex);
				}


			}
		}

		protected override void OnPopItemContextMenu(ContainerListViewEventArgs e)
		{
			try
			{
				CMSLogger.Logger.Debug("OnPopItemContextMenu (Item): Item text = '" + e.Item.Text + "'");
				if (SelectedItems.Count == 0)
					return;

				ExplorerTreeListNode node = SelectedItems[0] as ExplorerTreeListNode;
				if (node == null) return;
				// Show the context menu at the mouse position
				OnPopup(PointToScreen(new Point(e.MousePosition.X, e.MousePosition.Y)), node);
			}
			catch (Exception ex)
			{
				if (CMSLogger.Logger.IsWarnEnabled)
				{
					CMSLogger.Logger.Warn("Exception thrown while trying to create popup for item.", ex);
				}
				
			}
		}
		#endregion
		#endregion
	}
}
