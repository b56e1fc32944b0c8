/*
 * Lazy-loading tree nodes for the scanning wizard's client, case and folder tree, plus a document
 * import routine the nodes share. Each node starts with a placeholder child so it can be expanded,
 * and its Load override replaces the children the first time it runs, guarded by the loaded flag.
 * RootTreeNode lists clients, ClientTreeNode lists its top-level cases and can add a
 * ClientFoldersTreeNode and documents, and ClientFoldersTreeNode builds the whole folder tree
 * recursively. Documents are hung under folder nodes by a recursive search on folder ID, so folder
 * nodes must exist before LoadDocuments runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Business.Localisation;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Business.Case;
using CMS.Business.Notification;
using CMS.Ui.Doc.Controller;
using CMS.Business.Doc.Folder;
using ICSharpCode.SharpZipLib.Zip;
using CMS.Business.Exceptions;
using CMS.Business.DataDriven;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Doc;
using CMS.Ui.Client.View;
using CMS.Config;

namespace CMS.Ui.Scanning.Wizard.TreeView
{
    /// <summary>
    /// Base for every node in the wizard tree; subclasses supply Load, which fills Nodes on demand,
    /// and OnDoubleClick, which the tree view calls for the selected node.
    /// </summary>
    public abstract class BaseTreeNode : TreeNode
    {
        public BaseTreeNode()
        {
            // The placeholder child makes the tree draw an expand glyph before any real children
            // are fetched, so expanding raises BeforeExpand and the view calls Load; each Load
            // override shown clears Nodes first to drop it.
            Nodes.Add(new TreeNode("Blank") { Name = "Blank" });
            // Field initializers run before the constructor body, so the initial true below is
            // overwritten here and every new node starts unloaded.
            loaded = false;
        }

        public abstract void OnDoubleClick();

        public abstract void Load();

        /// <summary>
        /// Set to true by Load once children are built; while true, Load returns at once, so
        /// repeated expands or double-clicks do not rebuild or duplicate children.
        /// </summary>
        protected bool loaded = true;



        #region Import Document
        /// <summary>
        /// Imports a document, and its linked attachments, into the given folder.
        /// </summary>
        /// <param name="filename">A String value that represents the document's filename in the file system.</param>
        /// <param name="status">The document status.</param>
        public Dictionary<string, IDocumentInfo> ImportDocument(IFolderInfo folderInfo, string filename, string docName, int status, IProgressCallback progress, Dictionary<string, IDocumentInfo> imported, Dictionary<string, string> attachmentDict)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The folder's owning record ID is resolved first, then looked up as a case, then
                // a client, then a Prospect entity; the first non-null descriptor supplies the
                // file-system ID and owner ID for the import.
                int infoId = BusinessAdapter.Instance.DocumentFolder.GetInfoIdForFolder(folderInfo.ID);
                docName = DocumentHelper.GetValidDocumentName(docName);

                IDDInfoDescriptor infoDescriptor = null;
                infoDescriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById(infoId);

                if (infoDescriptor == null)
                {
                    infoDescriptor = BusinessAdapter.Instance.Client.GetClientDescriptor(infoId);
                }

                if (infoDescriptor == null)
                {
                    infoDescriptor = CMS.Business.DataDriven.EntityUtil.Instance.Session.FindDescriptorByPrimaryKey("Prospect", infoId);
                }

                if (infoDescriptor == null)
                {
                    // Could not find the case or client associated with the document.
                    return null;
                }

                // Stores the document from the file on disk under the owner and folder; progress
                // is passed through for reporting.
                IDocumentInfo docInfo = DocumentController.Import(ClientDocumentHelper.GetFsId(infoDescriptor), infoDescriptor.ID, folderInfo.ID, docName, filename, status, progress);

                // Import failed or user cancelled import
                if (docInfo == null)
                {
                    return null;
                }

                // Broadcast as a CREATE notification; for emails the branch below follows with a
                // separate UPDATE for the same record.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE,
                                                                docInfo));

                string extension = CMS.Business.Doc.FileSystemLayer.GetExtension(docInfo.Name);
                // The extension match ignores case, so .MSG or .Eml also qualify; the message is
                // read from the source path passed in, not from the stored copy.
                if (string.Compare(extension, ".msg", true) == 0 || string.Compare(extension, ".eml", true) == 0)
                {
                    // This is required for grids using the enum columns to be populated.
                    IDataDrivenInfo docDDInfo = CMS.Business.DataDriven.EntityUtil.Instance.FindByPrimaryKey("oe.doc", docInfo.ID);
                    if (docDDInfo != null)
                    {
                        Aspose.Email.MailMessage message = Aspose.Email.MailMessage.Load(filename, CMS.Ui.Archive.ArchiveHelper.GetMessageFormat(filename));
                        CMS.Data.Archive.DocumentEmailMetaDataHelper.PopulateDocumentWithEmailData(ref docDDInfo, message);

                        // The populated email fields are persisted, then broadcast as an UPDATE
                        // under the entity's model name.
                        CMS.Business.DataDriven.EntityUtil.Instance.Session.Update(ref docDDInfo);
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(docDDInfo.Model.ModelName, NotificationType.UPDATE, docDDInfo));
                    }
                }

                // Read once per import with a default of false; when true, a properties dialog
                // opens for the main document and again for each attachment, owned by progress
                // only when progress is a Control.
                bool showPropertiesOnImport = CMSConfigurationSettings.GetConfigBoolean("cms.document.create.properties.show", false);
                if (showPropertiesOnImport)
                {
                    DocumentPropertiesDialog.ShowDialog(docInfo, progress as Control);
                }


                // In addtion to importing the main doc, we're also importing the linked docs
                if (!imported.ContainsKey(filename))
                {
                    // imported is the caller's dictionary, filled in place and keyed by source
                    // path; an existing entry for the same path is kept, so importing a path twice
                    // leaves the first result.
                    imported.Add(filename, docInfo);
                }

                // attachmentDict maps each attachment's source path to its name; each is imported
                // as linked to docInfo and gets the same notification, email metadata and optional
                // dialog handling as the main document. An empty dictionary leaves only the main
                // document added.
                foreach (string linkedPath in attachmentDict.Keys)
                {
                    string name = DocumentHelper.GetValidDocumentName(attachmentDict[linkedPath]);
                    IDocumentInfo importedLinked = DocumentController.ImportLinked(docInfo, name, linkedPath, progress);

                    if (!imported.ContainsKey(linkedPath))
                    {
                        imported.Add(linkedPath, importedLinked);
                    }

                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE,
                                                                    importedLinked));

                    string extensionLinked = CMS.Business.Doc.FileSystemLayer.GetExtension(importedLinked.Name);
                    if (string.Compare(extensionLinked, ".msg", true) == 0 || string.Compare(extensionLinked, ".eml", true) == 0)
                    {
                        // This is required for grids using the enum columns to be populated.
                        IDataDrivenInfo docDDInfoLinked = CMS.Business.DataDriven.EntityUtil.Instance.FindByPrimaryKey("oe.doc", importedLinked.ID);
                        if (docDDInfoLinked != null)
                        {
                            Aspose.Email.MailMessage message = Aspose.Email.MailMessage.Load(linkedPath, CMS.Ui.Archive.ArchiveHelper.GetMessageFormat(linkedPath));
                            CMS.Data.Archive.DocumentEmailMetaDataHelper.PopulateDocumentWithEmailData(ref docDDInfoLinked, message);

                            CMS.Business.DataDriven.EntityUtil.Instance.Session.Update(ref docDDInfoLinked);
                            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(docDDInfoLinked.Model.ModelName, NotificationType.UPDATE, docDDInfoLinked));
                        }
                    }

                    if (showPropertiesOnImport)
                    {
                        DocumentPropertiesDialog.ShowDialog(importedLinked, progress as Control);
                    }
                }
                // Success returns the same dictionary instance that was passed in.
                return imported;
            }
            catch (UserCancelledException)
            {
                // A cancel part-way through still returns imported, so the caller sees whichever
                // documents were stored before it, unlike the failures below, which return null.
                return imported;
            }
            catch (ValidationException ex)
            {
                DocumentUiFormHelper.HandleValidationException(ex, null);
                return null;
            }
            catch (System.Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // The cursor is reset before the message box so the error dialog is not shown
                // under a wait cursor; finally resets it again on every path.
                Cursor.Current = Cursors.Default;
                MessageBox.Show(Local.Instance.GetText(500022, filename),
                                Local.Instance.GetText(500019, DomainManager.Instance.Domain),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion          


        #region Folders / Subfolders
        /// <summary>
        /// Uses the cached model for the descriptor's ModelId and the default import mode.
        /// </summary>
        protected void LoadFolders(IDDInfoDescriptor infoDes)
        {
            LoadFolders(infoDes, DDMdlCache.Instance.GetModel(infoDes.ModelId));
        }

        /// <summary>
        /// Adds a FolderTreeNode for each root folder of the owner record and then all its
        /// subfolders at once, so the folder branch is built eagerly rather than lazily. The import
        /// flag is passed unchanged to every level and picks which FolderTreeNode constructor is
        /// used. A null descriptor or model adds nothing.
        /// </summary>
        protected void LoadFolders(IDDInfoDescriptor infoDes, IDataDrivenModel model, bool import = true)
        {
            if (infoDes == null || model == null)
                return;

            try
            {
                List<IFolderInfo> root = BusinessAdapter.Instance.DocumentFolder.GetRootFolders(infoDes.ID, model);
                foreach (IFolderInfo info in root)
                {
                    FolderTreeNode node = import? new FolderTreeNode(infoDes, info): new FolderTreeNode(infoDes, info, false);
                    Nodes.Add(node);
                    if(import)
                    _LoadFolders(node, infoDes);
                    else _LoadFolders(node, infoDes, false);
                }
            }
            catch (System.Exception ex)
            {
                // A failure while listing root folders is shown to the user and ends the loop;
                // nodes added before it stay in the tree.
                MessageBox.Show(Local.Instance.GetText(500028, DomainManager.Instance.CaseSingular, (Tag as ICaseInfoDescriptor).Name, ex.ToString()),
                                Local.Instance.GetText(500019, DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Depth-first recursion: each subfolder node is added to its parent before its own
        /// subfolders are fetched, so for folder A holding B holding C the calls run A, B, C, with
        /// one GetSubFolders call per folder, leaf folders included.
        /// </summary>
        protected void _LoadFolders(FolderTreeNode parentTreeNode, IDDInfoDescriptor infoDes, bool import = true)
        {
            if (parentTreeNode == null || infoDes == null)
                return;

            try
            {
                List<IFolderInfo> folders = BusinessAdapter.Instance.DocumentFolder.GetSubFolders(parentTreeNode.Folder.ID);
                foreach (IFolderInfo info in folders)
                {
                    FolderTreeNode node = import ? new FolderTreeNode(infoDes, info) : new FolderTreeNode(infoDes, info, false);
                    parentTreeNode.Nodes.Add(node);
                    if(import)
                    _LoadFolders(node, infoDes);
                    else _LoadFolders(node, infoDes, false);
                }
            }
            catch (Exception ex)
            {
                // Caught per level, so a failure in one subtree is reported and control returns to
                // the caller's loop, which goes on with the next sibling.
                MessageBox.Show(Local.Instance.GetText(500028, DomainManager.Instance.CaseSingular, (Tag as ICaseInfoDescriptor).Name, ex.ToString()),
                                Local.Instance.GetText(500019, DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Load Documents
        /// <summary>
        /// Places each of the owner's documents under the folder node with the matching folder ID;
        /// a document whose folder has no node under this node is reported in its own message box
        /// and left out, so one dialog appears per such document. Folder nodes must already be
        /// loaded here.
        /// </summary>
        protected void LoadDocuments(IDDInfoDescriptor infoDes)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                List<IDocumentInfo> documents = BusinessAdapter.Instance.Document.GetDocuments(infoDes);
                foreach (IDocumentInfo document in documents)
                {
                    FolderTreeNode node = FindFolder(document);
                    if (node == null)
                    {
                        // The folder path is looked up only to make the message readable.
                        string folderPath = DocumentController.GetDocumentCategory(document.FolderID);
                        MessageBox.Show(Local.Instance.GetText(500029, document.ID.ToString(), document.Name, folderPath),
                                        Local.Instance.GetText(500019, DomainManager.Instance.Domain),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        node.Nodes.Add(new DocumentTreeNode(document));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Local.Instance.GetText(500030, DomainManager.Instance.CaseSingular, (Tag as ICaseInfoDescriptor).Name, ex.ToString()),
                                Local.Instance.GetText(500019, DomainManager.Instance.Domain),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region FindFolder
        /// <summary>
        /// Searches this node's children: a FolderTreeNode is checked by ID and then searched
        /// below, while a ClientFoldersTreeNode is only searched below, which lets documents reach
        /// folders grouped under it. Returns the first match in depth-first order, or null.
        /// </summary>
        protected FolderTreeNode FindFolder(IDocumentInfo document)
        {
            // Search recursively through the nodes to try and find the node that matches the document.
            foreach (BaseTreeNode node in Nodes)
            {
                if (node is FolderTreeNode)
                {
                    if ((node as FolderTreeNode).Folder.ID == document.FolderID)
                        return node as FolderTreeNode;

                    FolderTreeNode child = FindFolder(node, document);
                    if (child != null)
                        return child;
                }
                else if (node is ClientFoldersTreeNode)
                {
                    FolderTreeNode child = FindFolder(node, document);
                    if (child != null)
                        return child;
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike the overload above, the type test is exact, so only nodes whose runtime type is
        /// FolderTreeNode itself are matched or descended into.
        /// </summary>
        protected FolderTreeNode FindFolder(BaseTreeNode treeNode, IDocumentInfo document)
        {
            // Search recursively through the nodes to try and find the node that matches the document.
            foreach (BaseTreeNode node in treeNode.Nodes)
            {
                if (node.GetType() == typeof(FolderTreeNode))
                {
                    if ((node as FolderTreeNode).Folder.ID == document.FolderID)
                        return node as FolderTreeNode;

                    FolderTreeNode child = FindFolder(node, document);
                    if (child != null)
                        return child;
                }
            }

            return null;
        }
        #endregion

    }

    #region RootTreeNode
    /// <summary>
    /// Top node listing every client; its children are built on first expand.
    /// </summary>
    public class RootTreeNode : BaseTreeNode
    {
        public RootTreeNode()
        {
            // Falls back to a fixed English label when the localised text is empty or missing.
            Text = Local.Instance.GetText(500000);
            if (string.IsNullOrEmpty(Text))
            {
                Text = "All Clients";
            }
            ImageIndex = CMSImageList.Instance.Folder;
            SelectedImageIndex = CMSImageList.Instance.Folder;
        }

        public override void Load()
        {
            if (loaded)
                return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Clears the placeholder, or results from an earlier failed attempt, before adding
                // client nodes.
                Nodes.Clear();

                // Load clients
                List<IClientInfoDescriptor> openClients = CMS.Business.Client.ClientMgmtSessionSingleton.Session.GetActiveClientDescriptors();
                foreach (IClientInfoDescriptor client in openClients)
                {
                    Nodes.Add(new ClientTreeNode(client));
                }

                // Load archived clients
                if (CMSConfigurationSettings.GetConfigBoolean("cms.search.archived.clients", true))
                {
                    // Inactive clients are appended after active ones only when the setting is on,
                    // which it is by default; the tree's sorter orders all siblings by text
                    // anyway.
                    List<IClientInfoDescriptor> closedClients = CMS.Business.Client.ClientMgmtSessionSingleton.Session.GetAllInactiveClientDescriptors();
                    foreach (IClientInfoDescriptor client in closedClients)
                    {
                        Nodes.Add(new ClientTreeNode(client));
                    }
                }

                // Set only after both lists load; on an exception it stays false, so the next
                // expand tries again from a cleared list.
                loaded = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Local.Instance.GetText(500024, DomainManager.Instance.Domain, ex.ToString()),
                                Local.Instance.GetText(500019, DomainManager.Instance.Domain),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Double-clicking the root does nothing.
        /// </summary>
        public override void OnDoubleClick()
        {
        }
    }
    #endregion

    #region ClientFoldersTreeNode
    /// <summary>
    /// Groups a client's own document folders under one node; FindFolder searches through it and
    /// the sorter puts it ahead of its siblings.
    /// </summary>
    public class ClientFoldersTreeNode : BaseTreeNode
    {
        public ClientFoldersTreeNode(IDDInfoDescriptor info)
        {
            // The label is a localised text with " Folders" appended.
            Text = string.Format("{0} Folders", Local.Instance.GetText(200074));
            _infoDes = info;
            // Set tag so tree node can find us later when we need to load it.
            Tag = info;
            ImageIndex = SelectedImageIndex = CMSImageList.Instance.Folder;
        }
        private IDDInfoDescriptor _infoDes = null;

        public override void OnDoubleClick()
        {
            Load();
        }

        public override void Load()
        {
            if (loaded)
            {
                return;
            }

            // Clears the placeholder so only folder nodes remain.
            Nodes.Clear();

            // LoadFolders reports its own errors instead of throwing, so loaded is set even after
            // a failed load and the node is not retried.
            LoadFolders(_infoDes);
            // Make sure we don't try to reload the folders
            loaded = true;
        }
    }
    #endregion

    #region ClientTreeNode
    /// <summary>
    /// Node for one client; its children are the client's top-level cases, optionally a folders
    /// node, and optionally documents.
    /// </summary>
    public class ClientTreeNode : BaseTreeNode
    {
        public ClientTreeNode(IClientInfoDescriptor clientDes)
        {
            // A null descriptor is replaced by an empty, not-closed descriptor with INVALID_ID so
            // Text, Tag and the icon can still be set.
            if (clientDes == null)
                clientDes = new ClientInfoDescriptor("oe.client", CMS.Business.Util.InfoBase.INVALID_ID, string.Empty, CMS.Business.Util.InfoBase.INVALID_ID, string.Empty, false, Guid.Empty);
            Text = clientDes.Name;
            // Set tag so tree node can find us later when we need to load it.
            Tag = clientDes;

            // Closed clients get the archive icon.
            ImageIndex = SelectedImageIndex = clientDes.Closed ? CMSImageList.Instance.ArchiveClient : CMSImageList.Instance.Client;
        }

        #region ShowClientFolders
        /// <summary>
        /// The tree view sets this from its own setting just before calling Load, so it decides
        /// whether a folders node is built.
        /// </summary>
        private bool _showClientFolders = false;
        public bool ShowClientFolders
        {
            get { return _showClientFolders; }
            set { _showClientFolders = value; }
        }
        #endregion

        #region showDocuments
        /// <summary>
        /// Passed to each case node created in Load, and decides whether this client's own
        /// documents are loaded.
        /// </summary>
        private bool _showDocuments = false;
        public bool ShowDocuments
        {
            get { return _showDocuments; }
            set { _showDocuments = value; }
        }
        #endregion

        public override void Load()
        {
            if (loaded)
                return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Nodes.Clear();

                IClientInfoDescriptor clientDes = Tag as IClientInfoDescriptor;

                // Load the cases that don't have parents first
                ICaseMgmtSession caseSession = CMS.Business.Case.DDCaseMgmtSession.Session;
                // A case is kept only when the logged-on user has permission, it is open or the
                // archived-cases setting (default true) allows closed ones, and it has no parent
                // case; child cases are not added at this level.
                List<ICaseInfoDescriptor> caseDesList = caseSession.GetCaseDescriptorsByClientID(clientDes.ID);
                foreach (ICaseInfoDescriptor caseDes in caseDesList)
                {
                    if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseDes))
                        continue;

                    // Client archiving can get pretty slow if lots of cases
                    if (caseDes.Closed && !CMSConfigurationSettings.GetConfigBoolean("cms.search.archived.cases", true))
                        continue;

                    if (BusinessAdapter.Instance.Relationship.GetParentId(caseDes) != InfoBase.INVALID_ID)
                        continue;

                    CaseTreeNode node = new CaseTreeNode(caseDes);
                    node.ShowDocuments = ShowDocuments;
                    Nodes.Add(node);
                }

                if (ShowClientFolders)
                {
                    // Load the root folders
                    List<IFolderInfo> rootLevelFolders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(clientDes.ID);
                    // The folders node is added only when at least one root folder exists, and it
                    // is loaded at once so its folder nodes exist before LoadDocuments searches
                    // them.
                    if (rootLevelFolders.Count > 0)
                    {
                        ClientFoldersTreeNode clientNode = new ClientFoldersTreeNode(clientDes);
                        Nodes.Add(clientNode);
                        clientNode.Load();
                    }
                }

                if (_showDocuments)
                {
                    // Runs last so the folder nodes built above are in place for matching.
                    LoadDocuments(Tag as IDDInfoDescriptor);
                }
                // Not reached on an exception, so a failed load is retried on the next expand.
                loaded = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Local.Instance.GetText(500026, DomainManager.Instance.CasePlural, (Tag as IClientInfoDescriptor).Name, ex.ToString()),
                                Local.Instance.GetText(500019, DomainManager.Instance.Domain),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public override void OnDoubleClick()
        {
            // Open the client
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Fetches the full client record by the Tag descriptor's ID and opens it; any
                // failure is logged and shown with a generic message.
                ClientUiView.OpenClient(CMS.Business.Client.ClientMgmtSession.Session.GetClientByID(((IDDInfoDescriptor)Tag).ID));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to open/modify client.", ex);
                ReportError();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void ReportError()
        {
            MessageBox.Show("An unexpected problem occurred while attempting to modify the Client. Please try again and if the problem persists contact a member of technical support.", DomainManager.Instance.Domain,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
    #endregion

}
