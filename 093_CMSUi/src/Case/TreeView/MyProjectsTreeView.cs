/*
 * Shows the user's cases as children of a single root node and lets files dragged from a list view
 * be imported into the case they are dropped on. A drop gathers the dragged files and any email
 * attachments on the UI thread, then hands them to a worker thread that imports each one while a
 * modal progress window is shown. After that window returns, the handler fills in email metadata,
 * removes the imported files from the scanned-documents list and passes the new documents to the
 * registered locaters. Node add, update and remove methods may be called from any thread and
 * marshal the change onto the control's thread with Invoke.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Config;
using CMS.Data.Archive;
using CMS.Ui.Archive;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Doc;
using CMS.Ui.DragAndDrop;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Images;
using CMS.Ui.InternalEmail;
using CMS.Business.Localisation;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Ui.Plugin;
using CMS.Ui.Scanning.Wizard;
using CMS.Ui.Util;

namespace CMS.Ui.Case.TreeView
{
	public class MyProjectsTreeView : BaseTreeView
	{

		/// <summary>
		/// Builds case nodes; it is assigned after InitializeData, so it is not available while the
		/// root node is being created.
		/// </summary>
		private CaseInstanceTreeNodeFactory caseInstanceTreeNodeFactory = null;

		private IViewer viewer = null;
		public IViewer Viewer
		{
			get
			{
				return this.viewer;
			}
			set
			{
				this.viewer = value;
			}
		}

		/// <summary>
		/// The single top-level node created by InitializeData; all case nodes are added directly
		/// beneath it.
		/// </summary>
		private System.Windows.Forms.TreeNode _rootNode = null;

		private ScanDocumentListView _scanDocumentListView = null;
		/// <summary>
		/// Write-only; when set, files imported by a drop are removed from this list view.
		/// </summary>
		public ScanDocumentListView ScanDocumentListView
		{
			set { _scanDocumentListView = value; }
		}

		public MyProjectsTreeView() : base()
		{
			InitializeData();
			this.Sorted = true;
			this.caseInstanceTreeNodeFactory = CaseInstanceTreeNodeFactory.Instance;
		}
		/// <summary>
		/// Defaults to false, so both drag handlers return at once until a caller enables dropping.
		/// </summary>
		public bool AllowDropInto { get; set; }
		protected override void OnDragOver(DragEventArgs e)
		{
			// When dropping is disabled the effect is left as it is and the drag is not accepted
			// here.
			if (!this.AllowDropInto) return;

			try
			{
				this.Focus();
				// Only a selection of list view items is accepted; anything else is refused with
				// DragDropEffects.None.
				if (!e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
				{
					e.Effect = DragDropEffects.None;
					return;
				}

				System.Drawing.Point pt = this.PointToClient(new System.Drawing.Point(e.X, e.Y));
				CaseInstanceTreeNode node = this.GetNodeAt(pt) as CaseInstanceTreeNode;
				// Over a node that is not a case node the handler returns without changing the
				// effect.
				if (node == null) return;
				e.Effect = DragDropEffects.Move;
			}
			catch (Exception ex) 
			{
                CMSLogger.Logger.Error(ex);}
		}
		protected override void OnDragDrop(DragEventArgs e)
		{
			if (!this.AllowDropInto) return;

			try
			{
				System.Drawing.Point pt = this.PointToClient(new System.Drawing.Point(e.X, e.Y));
				CaseInstanceTreeNode node = this.GetNodeAt(pt) as CaseInstanceTreeNode;
				// The drop target must be a case node, because its InfoDescriptor decides where
				// the files are imported.
				if (node == null) return;

				ListView.SelectedListViewItemCollection items = e.Data.GetData(typeof(ListView.SelectedListViewItemCollection)) as ListView.SelectedListViewItemCollection;

				// Convert any Word files into a format that we can work with.
				foreach(ListViewItem item in items)
				{
					if( item != null )
					{
						if( item.Tag != null && item.Tag is DragAndDropEmailDocument )
						{
							if( (item.Tag as DragAndDropEmailDocument).EmailType == EmailImportType.WORD )
								(item.Tag as DragAndDropEmailDocument).FilePath = ArchiveHelper.EmailToWord((item.Tag as DragAndDropEmailDocument).FilePath);
						}
					}
				}

				bool internalEmailRequired = false;
				// Maps file path to display name. Hashtable.Add throws on a repeated path, and the
				// outer catch then logs the error and ends the whole drop before anything is
				// imported.
				Hashtable filesToImport = new Hashtable();
				// Keyed by the email's file path, each entry maps attachment paths to attachment
				// names.
				Dictionary<string, Dictionary<string, string>> emailAttachments = new Dictionary<string, Dictionary<string, string>>();
				
				// Keeps track of emails being imported
				Dictionary<string, DragAndDropEmailDocument> emailDocs = new Dictionary<string, DragAndDropEmailDocument>(StringComparer.OrdinalIgnoreCase);

				// Build hashtables containing files to import
				foreach(ListViewItem item in items)
				{
					if (item == null) continue;
					if (item.Tag is DragAndDropDocument)
					{
						internalEmailRequired = true;

						// For outlook and embedded outlook email imports, there is the possibility of email attachments to consider
						DragAndDropDocument dragAndDropDocument = item.Tag as DragAndDropDocument;
						string docName = dragAndDropDocument.DocumentName;
						string filePath = dragAndDropDocument.FilePath;
						filesToImport.Add(filePath, docName);
						if (dragAndDropDocument is DragAndDropEmailDocument)
						{
							DragAndDropEmailDocument emailDoc = dragAndDropDocument as DragAndDropEmailDocument;
							emailDocs[filePath] = emailDoc;
							// Attachments are imported only when they have not already been split
							// out as separate items; otherwise they arrive as items of their own.
							if (!emailDoc.AttachmentsSplit)
							{
								foreach (DragAndDropAttachmentDocument attachmentDoc in emailDoc.Attachments)
								{
									if (!emailAttachments.ContainsKey(emailDoc.FilePath))
									{
										emailAttachments[emailDoc.FilePath] = new Dictionary<string, string>();
										emailAttachments[emailDoc.FilePath].Add(attachmentDoc.FilePath, attachmentDoc.DocumentName);
									}
									else
									{
										emailAttachments[emailDoc.FilePath].Add(attachmentDoc.FilePath, attachmentDoc.DocumentName);
									}
								}
							}
						}
					}
					else
					{
						string docName = item.Text;
						// Plain items carry their file path in Tag. A null Tag throws here, and
						// the outer catch ends the drop.
						string filePath =  item.Tag.ToString();

						filesToImport.Add(filePath, docName);
					}
				}
				MultipleDocumentDropDialog mDropDialog = null;

				ProgressWindow progressWindow = new ProgressWindow();
				progressWindow.Text = "Importing";
				Dictionary<string, IDocumentInfo> importedFiles = new Dictionary<string, IDocumentInfo>();
				// The order and count of these six elements must match the indices read in
				// ImportDocuments, which rejects any array whose length is not 6. The third
				// element is unboxed there with an int cast.
				object[] threadState = new object[] { progressWindow, filesToImport, mDropDialog == null ? 0 : mDropDialog.DocumentStatus, importedFiles, emailAttachments, node.InfoDescriptor };

				Thread thread = new Thread(new ParameterizedThreadStart(ImportDocuments));
				// The worker runs as STA because it shows message boxes and dialogs.
				thread.SetApartmentState(ApartmentState.STA);

				thread.Start(threadState);
				// ShowDialog blocks this handler, so importedFiles is read below only after the
				// modal progress window returns.
				System.Windows.Forms.DialogResult dialogResult = progressWindow.ShowDialog();

				List<IDocumentInfo> imports = new List<IDocumentInfo>();

				// Remove the just added documents from the dropped documents form if it is open
				foreach (string docPath in importedFiles.Keys)
				{
					if (_scanDocumentListView != null)
					{
						_scanDocumentListView.RemoveDocument(docPath, true);
					}

					IDocumentInfo importedDoc = importedFiles[docPath];
					if (importedDoc == null) continue;

					// Only non-WORD emails can be loaded as mail messages, so converted Word files
					// and attachments are skipped here.
					if (emailDocs.ContainsKey(docPath) && emailDocs[docPath].EmailType != EmailImportType.WORD)
					{
						// Copies fields from the original message file into the document's data
						// record, saves the record and announces the update so that open views
						// refresh.
						IDataDrivenInfo emailDdoc = EntityUtil.Instance.FindByPrimaryKey("oe.doc", importedDoc.ID, null);
						if (emailDdoc != null)
						{
							Aspose.Email.MailMessage msg = Aspose.Email.MailMessage.Load(docPath, ArchiveHelper.GetMessageFormat(docPath));
							DocumentEmailMetaDataHelper.PopulateDocumentWithEmailData(ref emailDdoc, msg);
							EntityUtil.Instance.Session.Update(ref emailDdoc);

							EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(emailDdoc.Model.ModelName, NotificationType.UPDATE, emailDdoc));
						}
					}

					// Get doc parent
					IDocumentInfo parentFolder = BusinessAdapter.Instance.Document.GetParentDocument(importedDoc.ID);
					imports.Add(importedDoc);
				}

				// Each document locater receives the full list of documents imported by this drop.
				foreach (IUiObjectLocater locater in UiObjectLocaterCache.Instance.Locaters)
				{
					if (locater is IUiDocumentLocater)
					{
						ArrayList locationObjects = new ArrayList(importedFiles.Values.Count);
						foreach (IDocumentInfo obj in importedFiles.Values)
						{
							locationObjects.Add(obj);
						}
						locater.Locate(locationObjects);
					}
				}

				if (mDropDialog != null && this._scanDocumentListView.EnableInternalEmailDialog && 
					mDropDialog.AttentionOf != null && mDropDialog.AttentionOf.Count >0)
				{
					string internalEmailInformation = this.BuildInternalEmailText(internalEmailRequired);
					InternalEmailHelper.sendEmails(Authentication.Instance.LoggedOnUser, new ArrayList(mDropDialog.AttentionOf), internalEmailInformation, internalEmailInformation, imports);
				}
			}
			catch (Exception ex)
			{
                CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Runs on the worker thread started by OnDragDrop. It imports the files one at a time,
		/// advancing the progress window before each one. For three files it steps to 0, 1 and 2,
		/// and an abort request stops the loop before the next file is imported.
		/// </summary>
		protected void ImportDocuments(object threadState)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			object[] parameters = threadState as object[];
			if( parameters == null || parameters.Length != 6 )
			{
				CMSLogger.Logger.Warn("Invalid arguments passed to ImportDocuments");
				return;
			}

			IProgressCallback progress = parameters[0] as IProgressCallback;
			Hashtable filesToImport = parameters[1] as Hashtable;
			int status = (int)parameters[2];
			Dictionary<string, IDocumentInfo> importedDocs = parameters[3] as Dictionary<string, IDocumentInfo>;
			Dictionary<string, Dictionary<string, string>> emailAttachments = parameters[4] as Dictionary<string, Dictionary<string, string>>;
			IDDInfoDescriptor infoDescriptor = parameters[5] as IDDInfoDescriptor;

			// With nothing to import, or with missing arguments, it returns before Begin is
			// called.
			if (progress == null || filesToImport == null || filesToImport.Count == 0 || emailAttachments == null) return;

			progress.Begin(0, filesToImport.Count);
			try
			{
				int i = 0;
				foreach (string filename in filesToImport.Keys)
				{
					progress.SetText("Importing " + Path.GetFileName(filename));
					progress.StepTo(i++);
					if (progress.IsAborting)
					{
						progress.End();
						return;
					}

					// A file still open in another program is skipped after a warning and is not
					// added to importedDocs.
					if (FileSystemLayer.IsFileOpen(filename))
					{
						MessageBox.Show(Local.Instance.GetText(500032, new string[] { filesToImport[filename].ToString() }), Local.Instance.GetText(500019, new string[] { DomainManager.Instance.Domain }), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						Dictionary<string, string> attachDict = new Dictionary<string, string>();
						// Files without attachments get an empty dictionary, so ImportDocument's
						// attachment loop does nothing for them.
						if (emailAttachments.ContainsKey(filename))
						{
							attachDict = emailAttachments[filename];
						}

						
						ImportDocument(infoDescriptor, filename, (string)filesToImport[filename], status, progress, importedDocs, attachDict);
					}
				}
			}
			catch (Exception ex)
			{
                CMSLogger.Logger.Error(ex);
				// A failure here ends the remaining imports, but documents already recorded in
				// importedDocs are still handled by the drop handler.
				MessageBox.Show("Failed to import the document(s).", DomainManager.Instance.Domain + " - Import Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// End runs on every path, including after an abort and after an error.
				progress.End();
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Imports one file into the case's Correspondence folder and then imports each attachment
		/// as a document linked to it, adding both to imported by source path. It returns imported
		/// on success or on user cancel, and null when there is no descriptor, when the import
		/// yields no document, or on a validation or other error.
		/// </summary>
		public Dictionary<string, IDocumentInfo> ImportDocument(IDDInfoDescriptor infoDes, string filename, string docName, int status, IProgressCallback progress, Dictionary<string, IDocumentInfo> imported, Dictionary<string, string> attachmentDict)
		{
			bool show = false;
			try
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				// Make doc name safe to display
				docName = DocumentHelper.GetValidDocumentName(docName);

				// Get incorrespondece folder
				if (infoDes == null) return null;
				IFolderPath folderPath = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(infoDes.ID, -1, "Correspondence", true);
				IDocumentInfo doc = Ui.Doc.Controller.DocumentController.Import(
					ClientDocumentHelper.GetFsId(infoDes),
					infoDes.ID, folderPath.LeafFolder.ID, docName, filename, status, progress);

				if (doc == null) return null;
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, doc));

				// The properties dialog is shown after each created document only when this config
				// key is true; it defaults to false.
				show = CMSConfigurationSettings.GetConfigBoolean("cms.document.create.properties.show", false);
				if (show)
					DocumentPropertiesDialog.ShowDialog(doc, progress as Control);

				// A path that is already present keeps its first document.
				if (!imported.ContainsKey(filename))
					imported.Add(filename, doc);

				foreach (string docPath in attachmentDict.Keys)
				{
					// Make doc name safe to display
					string attachName = DocumentHelper.GetValidDocumentName(attachmentDict[docPath]);
					IDocumentInfo attachDoc = Ui.Doc.Controller.DocumentController.ImportLinked(doc, attachName, docPath, progress);
					if (!imported.ContainsKey(docPath))
						imported.Add(docPath, attachDoc);

					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, attachDoc));

					if (show)
						DocumentPropertiesDialog.ShowDialog(attachDoc, progress as Control);

				}

				return imported;
			}
			catch (UserCancelledException)
			{
				// A cancel is not an error; documents imported before it are kept and returned.
				return imported;
			}
			catch (ValidationException valEx)
			{
				DocumentUiFormHelper.HandleValidationException(valEx, null);
			}
			catch (Exception ex)
			{
                CMSLogger.Logger.Error(ex);
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				MessageBox.Show(Local.Instance.GetText(500022, new string[] { filename }), Local.Instance.GetText(500019, new string[] { DomainManager.Instance.Domain }), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}

			return null;
		}

		/// <summary>
		/// Returns "Imported Document" for a drag-and-drop import and "Scanned Mail" otherwise.
		/// </summary>
		private string BuildInternalEmailText(bool dragAndDrop)
		{
			string body = string.Empty;
			if (dragAndDrop)
				body = "Imported Document";
			else
				body = "Scanned Mail";
			return body;
		}

		delegate void ThreadSafeAddNodeMethod(TreeNode node, ICaseInfoDescriptor caseDes, IClientInfoDescriptor clientDes);
		/// <summary>
		/// Places a case at index 0 under the root. When called off the control's thread, the call
		/// is marshalled with Invoke.
		/// </summary>
		public void AddCaseInstanceTreeNodeFirst(ICaseInfoDescriptor caseInfoDes)
		{
			try
			{
				if (this.InvokeRequired)
				{
					this.Invoke(new Action<ICaseInfoDescriptor>(this.ThreadSafeInsertCaseFirst), new object[] { caseInfoDes });
				}
				else
				{
					this.ThreadSafeInsertCaseFirst(caseInfoDes);
				}
			}
			catch (Exception ex)
			{
                CMSLogger.Logger.Error(ex);
			}

		}
		private void ThreadSafeInsertCaseFirst(ICaseInfoDescriptor caseInfoDes)
		{
			try
			{
				// Cases the logged-on user has no permission for are never shown.
				if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseInfoDes))
					return;

				TreeNode node = this.caseInstanceTreeNodeFactory.Get(_rootNode, caseInfoDes);
				if (_rootNode.Nodes.Count == 0)
					_rootNode.Nodes.Add(node);
				else
					_rootNode.Nodes.Insert(0, node);
			}
			catch (Exception ex)
			{
                CMSLogger.Logger.Error(ex);
			}
		}
		public void AddCaseInstanceTreeNode(ICaseInfoDescriptor caseInfoDes)
		{
			List<ICaseInfoDescriptor> list = new List<ICaseInfoDescriptor>(1);
			list.Add(caseInfoDes);
			AddCaseInstanceTreeNodeRange(list);
		}
		/// <summary>
		/// Adds every open case the user may see under the root, labelled "Case (Client)".
		/// BeginUpdate and EndUpdate bracket the loop so the tree repaints once, and EndUpdate runs
		/// even if a step throws.
		/// </summary>
		public void AddCaseInstanceTreeNodeRange(List<ICaseInfoDescriptor> caseDescriptors)
		{
			try
			{
				this.BeginUpdate();

				foreach (ICaseInfoDescriptor caseInfoDes in caseDescriptors)
				{
					// Null and closed cases are skipped rather than shown.
					if (caseInfoDes == null || caseInfoDes.Closed)
						continue;

					if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseInfoDes))
						continue;

					TreeNode node = this.caseInstanceTreeNodeFactory.Get(_rootNode, caseInfoDes);
					IClientInfoDescriptor clientDes = BusinessAdapter.Instance.Client.GetClientDescriptor(caseInfoDes.ClientId);
					// Before the handle exists, Invoke is not attempted and the node is added
					// directly on the calling thread.
					if (this.IsHandleCreated && this.InvokeRequired)
						this.Invoke(new ThreadSafeAddNodeMethod(this.ThreadSafeAddTreeNode), new object[] { node, caseInfoDes, clientDes });
					else
						this.ThreadSafeAddTreeNode(node, caseInfoDes, clientDes);
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}
		/// <summary>
		/// Depth-first search through case nodes. Each child's subtree is searched before the child
		/// itself is compared with parentId, so a matching descendant is returned ahead of its
		/// ancestor. Nodes that are not case nodes are neither matched nor descended into.
		/// </summary>
		private TreeNode FindParentNode(TreeNode parentNode, ICaseInfoDescriptor childCaseDes, int parentId)
		{
			foreach (TreeNode node in parentNode.Nodes)
			{
				CaseInstanceTreeNode childNode = node as CaseInstanceTreeNode;
				if (childNode == null)
					continue;

				if (childNode.Nodes != null && childNode.Nodes.Count > 0)
				{
					TreeNode searchNode = FindParentNode(childNode, childCaseDes, parentId);
					if (searchNode != null)
						return searchNode;
				}

				if (parentId == childNode.InfoDescriptor.ID)
					return node;
			}
			return null;
		}

		delegate void ThreadSafeUpdateNodeMethod(CaseInstanceTreeNode node, ICaseInfoDescriptor caseDes);
		delegate void ThreadSafeInvalidatePropertiesMethod();
		/// <summary>
		/// Refreshes the label and descriptor of a case already shown under the root and asks the
		/// viewer to refresh its properties. Cases not found directly under the root are ignored.
		/// </summary>
		public void UpdateCaseInstanceTreeNode(ICaseInfoDescriptor caseInfoDes)
		{
			try
			{
				CaseInstanceTreeNode node = this.GetCaseInstanceTreeNode(this._rootNode, caseInfoDes) as CaseInstanceTreeNode;
				if (node == null)
					return;
				// The removal calls below do not return, so the update and properties refresh
				// still run on the node object afterwards.
				if (caseInfoDes.Closed)
				{
					this.RemoveCaseInstanceTreeNode(caseInfoDes);
				}

				if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseInfoDes))
				{
					this.RemoveCaseInstanceTreeNode(caseInfoDes);
				}

				if (this.IsHandleCreated && this.InvokeRequired)
					this.Invoke(new ThreadSafeUpdateNodeMethod(this.ThreadSafeUpdateTreeNode), new object[] { node, caseInfoDes });
				else
					this.ThreadSafeUpdateTreeNode(node, caseInfoDes);

				if (this.IsHandleCreated && this.InvokeRequired)
					this.Invoke(new ThreadSafeInvalidatePropertiesMethod(this.ThreadSafeInvalidateProperties), null);
				else
					this.ThreadSafeInvalidateProperties();
			}
			catch (Exception ex)
			{
                CMSLogger.Logger.Error(ex);
			}
		}
		public void RemoveCaseInstanceTreeNode(ICaseInfoDescriptor caseInfoDes)
		{
			List<ICaseInfoDescriptor> list = new List<ICaseInfoDescriptor>(1);
			list.Add(caseInfoDes);
			this.RemoveCaseInstanceTreeNodeRange(list);
		}
		delegate void ThreadSafeRemoveNodeMethod(TreeNode node, TreeNode parent);
		/// <summary>
		/// Each case is removed in its own try, so one failure is logged and the remaining cases
		/// are still processed.
		/// </summary>
		public void RemoveCaseInstanceTreeNodeRange(List<ICaseInfoDescriptor> cases)
		{
			try
			{
				this.BeginUpdate();
				for (int i = 0; i < cases.Count; i++)
				{
					try
					{
						ICaseInfoDescriptor caseDes = cases[i];
						if (caseDes == null)
							continue;

						TreeNode node = this.GetCaseInstanceTreeNode(this._rootNode, caseDes);
						// Only nodes attached to a parent can be removed; others are skipped.
						if (node != null && node.Parent != null)
						{
							if (this.IsHandleCreated && this.InvokeRequired)
								this.Invoke(new ThreadSafeRemoveNodeMethod(this.ThreadSafeDeleteTreeNode), new object[] { node, node.Parent });
							else
								this.ThreadSafeDeleteTreeNode(node, node.Parent);
						}
					}
					catch (Exception ex)
					{
						CMSLogger.Logger.Error(ex);
					}
				}
			}
			catch (Exception ex)
			{
                CMSLogger.Logger.Error(ex);
			}
			finally
			{
				this.EndUpdate();
			}
		}
		public TreeNode GetCaseInstanceTreeNode(TreeNode clientTreeNode, ICaseInfoDescriptor caseInfoDes)
		{
			return GetCaseInstanceTreeNode(clientTreeNode, caseInfoDes, false);
		}

		/// <summary>
		/// Searches only the direct children of clientTreeNode and matches on descriptor ID. When
		/// nothing matches and create is true, a new node is made through the factory, but only if
		/// the user has permission; otherwise null is returned.
		/// </summary>
		public TreeNode GetCaseInstanceTreeNode(TreeNode clientTreeNode, ICaseInfoDescriptor caseDes, bool create)
		{
			TreeNode nodeFound = null;
			foreach (TreeNode node in clientTreeNode.Nodes)
			{
				CaseInstanceTreeNode tNode = node as CaseInstanceTreeNode;
				if (tNode == null)
					continue;

				// If the descriptors are equal, set the node and exit with the node.
				if (tNode.InfoDescriptor.ID == caseDes.ID)
				{
					nodeFound = tNode;
					break;
				}
			}

			// None found, create and add to list
			if (nodeFound == null && create && BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseDes))
				nodeFound = this.caseInstanceTreeNodeFactory.Create(clientTreeNode, caseDes);
			return nodeFound;
		}
		public bool ContainsCase(ICaseInfoDescriptor caseDes)
		{
			try
			{
				// Get parent node, aka My Cases
				TreeNode rootNode = this.Nodes[0];
				foreach (TreeNode node in rootNode.Nodes)
				{
					if (node is CaseInstanceTreeNode)
					{
						if ((node as CaseInstanceTreeNode).InfoDescriptor.ID == caseDes.ID)
							return true;
					}
				}
				return false;
			}
			catch (Exception ex)
			{
                CMSLogger.Logger.Error(ex);
				return false;
			}
		}

		private void InitializeData()
		{
			// Clears the TreeView contents
			this.Nodes.Clear();

			_rootNode = new TreeNode();
			_rootNode.Tag = new MyProjectsRoot();
			// The label uses the domain's plural case name; for a plural of "Cases" it reads "My
			// Cases".
			_rootNode.Text = "My " + DomainManager.Instance.CasePlural;
			_rootNode.ImageIndex = _rootNode.SelectedImageIndex = CMSImageList.Instance.Client;

			this.Nodes.Add(_rootNode);
		}

		#region thread safe node modification methods

		private void ThreadSafeAddTreeNode(TreeNode node, ICaseInfoDescriptor caseDes, IClientInfoDescriptor clientDes)
		{
			// Labels the node as "case name (client name)", the same format used in
			// ThreadSafeUpdateTreeNode.
			node.Text = string.Format("{0} ({1})", caseDes.Name, clientDes.Name);

			this._rootNode.Nodes.Add(node);
		}
		private void ThreadSafeUpdateTreeNode(CaseInstanceTreeNode node, ICaseInfoDescriptor caseDes)
		{
			node.InfoDescriptor = caseDes;
			// The client name is looked up again so that the label follows any change to the
			// case's client.
			IClientInfoDescriptor clientDes = BusinessAdapter.Instance.Client.GetClientDescriptor(caseDes.ClientId);
			node.Text = string.Format("{0} ({1})", caseDes.Name, clientDes.Name);
		}
		private void ThreadSafeDeleteTreeNode(TreeNode node, TreeNode parent)
		{
			parent.Nodes.Remove(node);
		}
		private void ThreadSafeInvalidateProperties()
		{
			if (Viewer != null)
			{
				Viewer.InvalidateProperties();
			}
		}

		#endregion

		/// <summary>
		/// Only nodes derived from InfoTreeNode react; other nodes, such as the root, ignore the
		/// double-click.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			InfoTreeNode infoNode = SelectedNode as InfoTreeNode;
			if (infoNode != null)
			{
				infoNode.OnDoubleClick();
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Enter follows the same path as a double-click on the selected node.
			if (e.KeyCode == Keys.Return)
			{
				OnDoubleClick(new EventArgs());
			}
		}
	}
}
