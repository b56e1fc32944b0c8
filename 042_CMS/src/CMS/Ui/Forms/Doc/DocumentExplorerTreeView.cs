/*
 * Shows a library's folders and documents as a lazily loaded, checkable WinForms tree. LoadLibrary
 * clears the tree and both ID caches, then adds the root folders. A folder or document that has
 * children gets a "Loading..." placeholder so that it shows an expand arrow. On first expansion,
 * OnBeforeNodeExpanded replaces that placeholder with real children through LoadFolder or
 * ThreadSafePopulate and marks the node Loaded. Check events apply per-type permissions, a
 * single-check mode and a cascade to children. The selection properties walk the whole tree and
 * gather checked nodes when CheckBoxes is on, or the selected node otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Dialog.Progress;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Images;
using CMS.Ui.Forms;
using CMS.Ui.Util;

namespace CMS.Ui.Forms.Doc
{
    public class DocumentExplorerTreeView : BaseTreeView
    {
        /// <summary>
        /// Tree List Name
        /// </summary>
        public const string P_DOCUMENT_EXPLORER_TREE_LIST = "documentExplorerList";

        /// <summary>
        /// Set by ThreadSafeLocateFolder, or by _LocateFolder on bad input. _ShowProgress polls it
        /// to know when to stop its progress loop.
        /// </summary>
        private bool lastfolderloaded = false;

        /// <summary>
        /// Guards LoadLibrary so that repeat calls do nothing. Only the InfoDes setter resets it,
        /// and only when the descriptor ID changes.
        /// </summary>
        private bool loaded = false;

        private bool openOnDoubleClick = false;

        private bool displayVersionedOnly = false;

        /// <summary>
        /// When false, OnBeforeCheck cancels every folder check while CheckBoxes is on, and
        /// CheckChildNodes returns at once.
        /// </summary>
        private bool _checkAllChildNodes = false;

        private bool showExtensions = true;

        public bool OpenOnDoubleClick
        {
            get { return openOnDoubleClick; }
            set { openOnDoubleClick = value; }
        }

        public bool DisplayVersionedOnly
        {
            get { return displayVersionedOnly; }
            set { displayVersionedOnly = value; }
        }

        public bool CheckAllChildNodes
        {
            get { return _checkAllChildNodes; }
            set { _checkAllChildNodes = value; }
        }

        public bool ShowExtensions
        {
            get { return showExtensions; }
            set { showExtensions = value; }
        }

        /// <summary>
        /// Raised while checks are changed in code, so that OnBeforeCheck and OnAfterCheck skip
        /// their permission rules and the child cascade.
        /// </summary>
        private bool ignoreCheckEvents = false;
        private bool multiCheck = true;
        private bool folderCheck = true;
        private bool documentCheck = true;
        private bool _displayDocuments = true;

        public bool MultiCheck
        {
            get { return multiCheck; }
            set
            {
                // Changing the mode clears every check in the tree, with check events muted so
                // nothing cascades.
                multiCheck = value;
                ignoreCheckEvents = true;
                UncheckAllNodes(Nodes, null);
                ignoreCheckEvents = false;
            }
        }

        public bool FolderCheck
        {
            get { return folderCheck; }
            set { folderCheck = value; }
        }

        public bool DocumentCheck
        {
            get { return documentCheck; }
            set { documentCheck = value; }
        }

        public bool DisplayDocuments
        {
            get { return _displayDocuments; }
            set { _displayDocuments = value; }
        }

        private IDDInfoDescriptor infoDes = null;

        public IDDInfoDescriptor InfoDes
        {
            get { return infoDes; }
            set
            {
                // The tree reloads only when the control has a handle, the value is not null and
                // its ID differs from the current one. In every other case the value is just
                // stored, so a descriptor set before the handle exists is loaded only when
                // LoadLibrary is called later. Setting null also leaves the existing nodes in
                // place.
                if (IsHandleCreated && value != null && (infoDes == null || infoDes.ID != value.ID))
                {
                    loaded = false;
                    infoDes = value;
                    LoadLibrary();
                }
                else
                {
                    infoDes = value;
                }
            }
        }

        public IDocumentInfo SelectedDocument
        {
            get
            {
                // The first document in the tree's pre-order walk, or null when none is checked or
                // selected.
                List<IDocumentInfo> docs = SelectedDocuments;
                if (docs == null || docs.Count == 0) return null;
                return docs[0];
            }
            set
            {
                if (value == null) return;
                List<IDocumentInfo> docs = new List<IDocumentInfo>();
                docs.Add(value);
                SelectedDocuments = docs;
            }
        }

        /// <summary>
        /// Maps a folder ID to its node. It is filled by LoadFolders and LoadFolder and read by
        /// ThreadSafeUpdateFolderWithChildren to find where placeholders go. LoadLibrary recreates
        /// it, and a later node with the same ID overwrites the earlier entry.
        /// </summary>
        private Dictionary<int, FolderTreeNode> folderCache = null;

        /// <summary>
        /// Maps a document ID to its node for ThreadSafeUpdateDocumentsWithChildren. It is filled
        /// by LoadFolder and ThreadSafePopulate and recreated by LoadLibrary.
        /// </summary>
        private Dictionary<int, DocumentTreeNode> documentCache = null;

        public List<IDocumentInfo> SelectedTagDocuments
        {
            // Same walk as SelectedDocuments, but each entry is the node's TagDocument, which
            // falls back to the document itself when it has no Tags child.
            get
            {
                List<IDocumentInfo> docs = new List<IDocumentInfo>();
                if (CheckBoxes)
                {
                    AddCheckedDocuments(ref docs, Nodes, true);
                }
                else
                {
                    AddSelectedDocuments(ref docs, Nodes, true);
                }
                return docs;
            }
        }

        public List<IDocumentInfo> SelectedDocuments
        {
            get
            {
                List<IDocumentInfo> docs = new List<IDocumentInfo>();
                if (CheckBoxes)
                {
                    AddCheckedDocuments(ref docs, Nodes);
                }
                else
                {
                    AddSelectedDocuments(ref docs, Nodes);
                }
                return docs;
            }
            set
            {
                // GetDocumentNode searches only nodes already in the tree, so documents inside
                // folders that have not been loaded are not found and are skipped. Each assignment
                // of Checked goes through OnBeforeCheck, so permission rules apply. With
                // MultiCheck off, each check clears the others, and only the last document in the
                // list stays checked.
                if (value == null || value.Count == 0) return;
                foreach (IDocumentInfo doc in value)
                {
                    TreeNode node = GetDocumentNode(doc.ID, Nodes);
                    if (node != null)
                    {
                        node.Checked = true;
                        node.EnsureVisible();
                    }
                }
            }
        }

        public IFolderInfo SelectedFolder
        {
            get
            {
                List<IFolderInfo> folders = SelectedFolders;
                if (folders == null || folders.Count == 0) return null;
                return folders[0];
            }
            set
            {
                if (value == null) return;
                List<IFolderInfo> folders = new List<IFolderInfo>();
                folders.Add(value);
                SelectedFolders = folders;
            }
        }

        /// <summary>
        /// Get Selected
        /// </summary>
        public List<IFolderInfo> SelectedFolders
        {
            get
            {
                List<IFolderInfo> folders = new List<IFolderInfo>();
                if (CheckBoxes)
                {
                    AddCheckedFolders(ref folders, Nodes);
                }
                else
                {
                    AddSelectedFolders(ref folders, Nodes);
                }
                return folders;
            }
            set
            {
                if (value == null || value.Count == 0) return;
                foreach (IFolderInfo folder in value)
                {
                    // GetFolderNode by ID loads each unloaded folder it passes, so this can
                    // populate much of the tree before it finds, or fails to find, a folder.
                    TreeNode node = GetFolderNode(folder.ID, Nodes);
                    if (node != null)
                    {
                        node.Checked = true;
                        node.EnsureVisible();
                    }
                }
            }
        }

        /// <summary>
        /// Current Folder
        /// </summary>
        public int CurrentFolder
        {
            get
            {
                FolderTreeNode node = null;
                // With check boxes, the highlighted node decides: a folder node is used as is, and
                // any other node gives its parent. A document at root level gives null and so -1.
                if (CheckBoxes && SelectedNode != null)
                {
                    if (SelectedNode is FolderTreeNode)
                    {
                        node = SelectedNode as FolderTreeNode;
                    }
                    else
                    {
                        node = SelectedNode.Parent as FolderTreeNode;
                    }
                }
                else
                {
                    // Without check boxes, the folder is the parent of the first selected
                    // document.
                    IDocumentInfo doc = SelectedDocument;
                    if (doc != null)
                    {
                        TreeNode docNode = GetDocumentNode(doc.ID, Nodes);
                        if (docNode != null)
                        {
                            node = docNode.Parent as FolderTreeNode;
                        }
                    }
                }

                return node != null ? node.Folder.ID : -1;
            }
            set
            {
                // Navigation happens only for a valid ID, and only when the savecontext setting is
                // true; that setting defaults to false, so otherwise the assignment is ignored.
                if (value == InfoBase.INVALID_ID || !CMSConfigurationSettings.GetConfigBoolean("cms.template.addfromlibrary.savecontext", false)) return;
                ThreadSafeLocateFolder(value);
            }
        }

        /// <summary>
        /// Semicolon-separated list of extensions. A document loaded by LoadFolder is kept only
        /// when one part equals its extension, ignoring case. An empty filter keeps every document.
        /// Child documents loaded by ThreadSafePopulate are not filtered.
        /// </summary>
        private string filter = string.Empty;

        public string Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        public DocumentExplorerTreeView() : base()
        {
            BeforeExpand += new TreeViewCancelEventHandler(OnBeforeNodeExpanded);

            // Check boxes are on by default. The comparer sorts each level with folders above
            // documents.
            CheckBoxes = true;
            TreeViewNodeSorter = new TreeNodeAlphabeticalComparer();
            BeforeCheck += new TreeViewCancelEventHandler(OnBeforeCheck);
            AfterCheck += new TreeViewEventHandler(OnAfterCheck);
            DoubleClick += new EventHandler(OnDoubleClick);
        }

        public void ExpandFolderName(string name)
        {
            try
            {
                // The search matches displayed Text exactly and is case-sensitive. It covers only
                // nodes already loaded, and the first match in pre-order wins. ExpandAll then
                // expands the whole subtree, and each expansion passes through
                // OnBeforeNodeExpanded.
                if (string.IsNullOrEmpty(name))
                {
                    return;
                }
                FolderTreeNode node = GetFolderNode(name, Nodes);
                if (node != null)
                {
                    node.ExpandAll();
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            if (OpenOnDoubleClick == false)
            {
                return;
            }

            // Only document nodes open. A double-click on a folder or a placeholder does nothing
            // here.
            DocumentTreeNode node = SelectedNode as DocumentTreeNode;
            if (node == null) return;
            try
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // Create the progress window.
                    ProgressWindow progressWindow = new ProgressWindow();
                    progressWindow.Text = "Opening";

                    // Open the document on a separate thread.
                    object[] parameters = { progressWindow, new List<IDocumentInfo>() { node.Document } };
                    // The worker gets an object array laid out as _OpenDocuments expects: the
                    // progress window first, then the list of documents.
                    System.Threading.Thread thread = new System.Threading.Thread(_OpenDocuments);
                    // The worker is set to a single-threaded apartment, the model that WinForms
                    // and COM UI code require.
                    thread.SetApartmentState(System.Threading.ApartmentState.STA);
                    thread.Start(parameters);
                    // Show the progress window.
                    progressWindow.ShowDialog();
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("Failed to open the document(s).", DomainManager.Instance.Domain + " - Open Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void OnBeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (ignoreCheckEvents)
            {
                return;
            }

            if (e.Node is FolderTreeNode)
            {
                // While check boxes are shown, a folder can be checked only when both FolderCheck
                // and CheckAllChildNodes are true. For example, FolderCheck true with
                // CheckAllChildNodes false cancels the check.
                e.Cancel = (CheckBoxes && (!FolderCheck || !CheckAllChildNodes));
            }
            else if (e.Node is DocumentTreeNode)
            {
                e.Cancel = CheckBoxes && !DocumentCheck;
            }

            // In single-check mode, every other node is unchecked before this change, whether or
            // not the change above was cancelled, and also when the node is being unchecked.
            if (!MultiCheck)
            {
                // The previous flag is saved and restored rather than reset to false, so that a
                // caller that already muted events stays muted.
                bool state = ignoreCheckEvents;
                ignoreCheckEvents = true;
                UncheckAllNodes(Nodes, e.Node);
                ignoreCheckEvents = state;
            }
        }

        private void OnAfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (ignoreCheckEvents) return;
                // Cascading runs only for folders, and only when check boxes, folder checks and
                // multi-check are all on.
                if ((e.Node != null) && (e.Node is FolderTreeNode) && CheckBoxes && FolderCheck && MultiCheck)
                    CheckChildNodes(e.Node, e.Node.Checked);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Sets direct children only; deeper levels are reached because each child's own AfterCheck
        /// runs this again. The folder is expanded first, which may load its children, so they
        /// are ticked too.
        /// </summary>
        private void CheckChildNodes(TreeNode node, bool checkState)
        {
            if (node == null || !CheckAllChildNodes) return;
            // Expanding a folder can load its children (see the summary above).
            node.Expand();

            foreach (TreeNode tn in node.Nodes)
            {
                if (node == null)
                    continue;

                // Placeholder nodes are plain TreeNodes and are skipped. Setting Checked on a
                // child runs OnBeforeCheck, so with DocumentCheck off the document children stay
                // unchecked.
                if (tn is FolderTreeNode)
                {
                    tn.Checked = checkState;
                }
                if (tn is DocumentTreeNode)
                {
                    tn.Checked = checkState;
                }

            }
        }

        private void OnBeforeNodeExpanded(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // A node that is already loaded simply expands. Otherwise Invoke, called here on
                // the UI thread, runs ThreadSafePopulate synchronously before the expansion shows.
                if ((e.Node as BaseTreeNode).Loaded)
                {
                    return;
                }
                Invoke(new Action<BaseTreeNode>(ThreadSafePopulate), new object[] { e.Node });
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public void LoadLibrary()
        {
            if (loaded) return;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The flag is set before the work starts, so a failed load is not retried until
                // the descriptor ID changes.
                loaded = true;
                Nodes.Clear();
                // Both caches must be fresh before LoadFolders runs, because it and later
                // expansions write into them.
                folderCache = new Dictionary<int, FolderTreeNode>();
                documentCache = new Dictionary<int, DocumentTreeNode>();
                LoadFolders();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Loaded records that a node's real children have been fetched, so its placeholder should
        /// no longer be replaced.
        /// </summary>
        public class BaseTreeNode : TreeNode
        {
            protected bool loaded = false;

            public bool Loaded
            {
                get { return loaded; }
                set { loaded = value; }
            }

            public BaseTreeNode() : base()
            {
            }
        }

        public class FolderTreeNode : BaseTreeNode
        {
            public FolderTreeNode(IFolderInfo folderInfo)
                : base()
            {
                Text = folderInfo.Name;
                Tag = folderInfo;
                // The folder info is kept in Tag, and Folder reads it back.
                ImageIndex = SelectedImageIndex = Images.CMSImageList.Instance.Folder;
            }

            public IFolderInfo Folder
            {
                get { return Tag as IFolderInfo; }
            }
        }

        public class DocumentTreeNode : BaseTreeNode
        {
            public DocumentTreeNode(IDocumentInfo documentInfo)
                : this(documentInfo, true)
            {
            }
            /// <summary>
            /// Child document found by ThreadSafeUpdateDocumentsWithChildren when the only child is
            /// named Tags. It stays null otherwise.
            /// </summary>
            private IDocumentInfo tagDocumentInfo = null;
            public DocumentTreeNode(IDocumentInfo documentInfo, bool showExtension)
                : base()
            {
                // With showExtension false, the extension is stripped from the title or name. The
                // document comparer in TreeNodeAlphabeticalComparer then sorts by this shortened
                // text.
                Text = (showExtension) ? DocumentHelper.DocumentTitleOrName(documentInfo) : FileSystemLayer.GetFileNameWithoutExtension(DocumentHelper.DocumentTitleOrName(documentInfo));
                Tag = documentInfo;
                ImageIndex = SelectedImageIndex = DocumentImageUtil.GetImageIndex(documentInfo);
            }

            public IDocumentInfo Document
            {
                get
                {
                    return Tag as IDocumentInfo;
                }
            }

            public IDocumentInfo TagDocument
            {
                get
                {
                    // Falls back to the node's own document, so SelectedTagDocuments returns a
                    // value for every checked document.
                    return tagDocumentInfo ?? this.Document;
                }
                set
                {
                    // The assigned object is renamed in place: its name becomes this document's
                    // name without extension, followed by the tag document's own extension.
                    tagDocumentInfo = value;
                    if (tagDocumentInfo != null && this.Document != null)
                    {
                        tagDocumentInfo.Name = string.Format("{0}{1}", FileSystemLayer.GetFileNameWithoutExtension(this.Document.Name),
                            FileSystemLayer.GetExtension(tagDocumentInfo.Name));
                    }
                }
            }
        }

        /// <summary>
        /// Sorts by a chosen column for documents only. Folders always sort by name in ascending
        /// order, and folders always come before documents. Any pair that is not two base tree
        /// nodes of known types returns 1.
        /// </summary>
        public class DocumentExplorerTreeViewCustomComparer : IComparer
        {
            private SortOrder _sortOrder = SortOrder.Ascending;
            private int _column = 0;

            public DocumentExplorerTreeViewCustomComparer(SortOrder sortOrder, int column)
            {
                _sortOrder = sortOrder;
                _column = column;
            }

            /// <summary>
            /// Compare
            /// </summary>
            public int Compare(object x, object y)
            {
                BaseTreeNode one = x as BaseTreeNode;
                BaseTreeNode two = y as BaseTreeNode;
                int compResult = 1;

                if (one is FolderTreeNode && two is FolderTreeNode)
                {
                    compResult = CompareFolders(one as FolderTreeNode, two as FolderTreeNode);
                }
                else if (one is DocumentTreeNode && two is DocumentTreeNode)
                {
                    compResult = CompareDocuments(one as DocumentTreeNode, two as DocumentTreeNode);
                    if (_sortOrder == SortOrder.Descending)
                    {
                        compResult *= -1;
                    }
                }
                // These will always be ascending.
                else if (one is FolderTreeNode && two is DocumentTreeNode)
                {
                    compResult = -1;
                }
                else if (one is DocumentTreeNode && two is FolderTreeNode)
                {
                    compResult = 1;
                }
                return compResult;
            }

            /// <summary>
            /// Compare Documents
            /// </summary>
            private int CompareDocuments(DocumentTreeNode documentX, DocumentTreeNode documentY)
            {
                // Columns map as 0 name (natural order), 1 created, 2 modified, 3 owner, 4 status,
                // 5 version tag and 6 size. Any other column returns 0, so the documents count as
                // equal.
                if (_column == 0)
                {
                    return NaturalSortUtil.Compare(documentX.Document.Name, documentY.Document.Name);
                }
                else if (_column == 1)
                {
                    return documentX.Document.Created.CompareTo(documentY.Document.Created);
                }
                else if (_column == 2)
                {
                    return documentX.Document.Modified.CompareTo(documentY.Document.Modified);
                }
                else if (_column == 3)
                {
                    return documentX.Document.Owner.CompareTo(documentY.Document.Owner);
                }
                else if (_column == 4)
                {
                    return documentX.Document.Status.CompareTo(documentY.Document.Status);
                }
                else if (_column == 5)
                {
                    return documentX.Document.VersionTag.CompareTo(documentY.Document.VersionTag);
                }
                else if (_column == 6)
                {
                    return documentX.Document.Size.CompareTo(documentY.Document.Size);
                }
                return 0;
            }

            /// <summary>
            /// Compare Folders
            /// </summary>
            private int CompareFolders(FolderTreeNode folderX, FolderTreeNode folderY)
            {
                return NaturalSortUtil.Compare(folderX.Folder.Name, folderY.Folder.Name);
            }
        }

        /// <summary>
        /// Types are compared exactly with GetType. Placeholder TreeNodes match neither branch and
        /// compare as 1, so they sort after their siblings.
        /// </summary>
        private class TreeNodeAlphabeticalComparer : IComparer
        {
            System.Type folderType = typeof(FolderTreeNode);
            System.Type documentType = typeof(DocumentTreeNode);

            public int Compare(object x, object y)
            {
                System.Type xType = x.GetType();
                System.Type yType = y.GetType();
                int compResult = 1;
                if (xType == folderType && yType == folderType)
                {
                    compResult = CompareFolders(x, y);
                }
                else if (xType == documentType && yType == documentType)
                {
                    compResult = CompareDocuments(x, y);
                }
                else
                {
                    // This will compel folders above documents in the display.
                    if (xType == folderType && yType == documentType) return -1;
                    if (xType == documentType && yType == folderType) return 1;
                }
                return compResult;
            }

            private int CompareFolders(object x, object y)
            {
                FolderTreeNode folderX = (FolderTreeNode)x;
                FolderTreeNode folderY = (FolderTreeNode)y;

                // Upper-casing both texts makes the natural sort ignore case.
                return NaturalSortUtil.Compare(folderX.Text.ToUpper(), folderY.Text.ToUpper());
            }

            private int CompareDocuments(object x, object y)
            {
                DocumentTreeNode docX = (DocumentTreeNode)x;
                DocumentTreeNode docY = (DocumentTreeNode)y;

                return NaturalSortUtil.Compare(docX.Text.ToUpper(), docY.Text.ToUpper());
            }
        }

        private void LoadFolders()
        {
            try
            {
                // With no descriptor, the tree stays empty. Roots come from the descriptor's ID
                // and its cached model.
                List<IFolderInfo> folders = infoDes == null ? new List<IFolderInfo>() : DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(
                                                infoDes.ID, DDMdlCache.Instance.GetModel(infoDes.ModelId));
                foreach (IFolderInfo folderInfo in folders)
                {
                    FolderTreeNode node = new FolderTreeNode(folderInfo);
                    Nodes.Add(node);
                    folderCache[folderInfo.ID] = node;

                    // When the population setting is off, every root gets a placeholder at once.
                    // When it is on (the default), ThreadSafeUpdateFolderWithChildren below adds
                    // placeholders only to roots the server reports as having children.
                    if (!CMSConfigurationSettings.GetConfigBoolean("cms.explorer.pop.folder", true))
                    {
                        node.Nodes.Add("Loading...");
                    }
                }
                Invoke(new Action<List<IFolderInfo>>(ThreadSafeUpdateFolderWithChildren), new object[] { folders });
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void LoadFolder(FolderTreeNode treeNode)
        {
            // The caller must clear the node first, as GetFolderNode and ThreadSafePopulate do, so
            // the placeholder is not left beside the real children. Subfolders are added before
            // documents.
            FolderTreeNode parent = treeNode;
            List<IFolderInfo> list = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(parent.Folder.ID);
            foreach (IFolderInfo folder in list)
            {
                FolderTreeNode node = new FolderTreeNode(folder);
                parent.Nodes.Add(node);
                folderCache[folder.ID] = node;
            }
            List<int> docIdList = new List<int>();
            // With DisplayDocuments off, the folder shows only subfolders, and no document
            // placeholders are added.
            if (DisplayDocuments)
            {
                List<IDocumentInfo> docs = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(parent.Folder.ID);
                foreach (IDocumentInfo doc in docs)
                {
                    if (!string.IsNullOrEmpty(filter))
                    {
                        // Example: for a filter made of two extensions joined by a semicolon, a
                        // document is kept when its extension equals either one, ignoring case.
                        string[] parts = filter.Split(';');
                        bool filteredOut = true;
                        foreach (string part in parts)
                        {
                            if (string.Compare(part, FileSystemLayer.GetExtension(doc.Name), true) == 0)
                            {
                                filteredOut = false;
                                break;
                            }
                        }
                        if (filteredOut)
                        {
                            continue;
                        }
                    }
                    DocumentTreeNode node = new DocumentTreeNode(doc, ShowExtensions);
                    parent.Nodes.Add(node);
                    documentCache[doc.ID] = node;
                    docIdList.Add(doc.ID);
                }
            }
            // After the children are added, placeholders are added to subfolders and documents
            // that have children of their own, and the node is marked loaded.
            Invoke(new Action<List<IFolderInfo>>(ThreadSafeUpdateFolderWithChildren), new object[] { list });
            Invoke(new Action<List<int>>(ThreadSafeUpdateDocumentsWithChildren), new object[] { docIdList });
            treeNode.Loaded = true;
        }

        /// <summary>
        /// Pre-order search by ID. Before it descends, it loads each unloaded folder it visits, so
        /// a search for an ID that is not there loads the entire tree.
        /// </summary>
        private FolderTreeNode GetFolderNode(int folderId, TreeNodeCollection nodes)
        {
            // Walk through all the child nodes
            foreach (TreeNode node in nodes)
            {
                if (node is FolderTreeNode == false) continue;
                FolderTreeNode folderNode = node as FolderTreeNode;

                // Compare the value from this node to see if it's what we're looking for.
                if (folderNode.Folder.ID == folderId)
                {
                    return folderNode;
                }

                // If the node is not loaded yet, load its children so they can be searched
                if (!folderNode.Loaded)
                {
                    // Clearing removes the placeholder, so that LoadFolder adds only real
                    // children.
                    folderNode.Nodes.Clear();
                    LoadFolder(folderNode);
                }

                // If there are some child nodes, explore this recursively...
                if (folderNode.Nodes.Count > 0)
                {
                    FolderTreeNode subnode = this.GetFolderNode(folderId, folderNode.Nodes);
                    if (subnode != null)
                    {
                        return subnode;
                    }
                }
            }

            // We've not found anything so..
            return null;
        }

        /// <summary>
        /// Matches on displayed Text. Unlike the ID search, it never loads folders, so unexpanded
        /// branches are searched only through their placeholders, which are never matched.
        /// </summary>
        private FolderTreeNode GetFolderNode(string folderName, TreeNodeCollection nodes)
        {
            // Walk through all the child nodes
            foreach (TreeNode node in nodes)
            {
                if (node is FolderTreeNode == false) continue;
                FolderTreeNode folderNode = node as FolderTreeNode;

                // Compare the value from this node to see if it's what we're looking for.
                if (folderNode.Text == folderName)
                {
                    return folderNode;
                }

                // If there are some child nodes, explore this recursively...
                if (folderNode.Nodes.Count > 0)
                {
                    FolderTreeNode subnode = this.GetFolderNode(folderName, folderNode.Nodes);
                    if (subnode != null)
                    {
                        return subnode;
                    }
                }
            }

            // We've not found anything so..
            return null;
        }

        /// <summary>
        /// Recurses into every node, including the children of documents, but loads nothing, so
        /// only documents already in the tree can be found.
        /// </summary>
        private DocumentTreeNode GetDocumentNode(int documentId, TreeNodeCollection nodes)
        {
            // Walk through all the child nodes
            foreach (TreeNode node in nodes)
            {
                if (node is DocumentTreeNode)
                {
                    DocumentTreeNode docNode = node as DocumentTreeNode;

                    // Compare the value from this node to see if it's what we're looking for.
                    if (docNode.Document.ID == documentId)
                    {
                        return docNode;
                    }
                }

                // If there are some child nodes, explore this recursively...
                DocumentTreeNode subnode = this.GetDocumentNode(documentId, node.Nodes);
                if (subnode != null)
                {
                    return subnode;
                }
            }

            // We've not found anything so..
            return null;
        }

        /// <summary>
        /// Expects an object array holding an IProgressCallback followed by a list of documents.
        /// Progress steps to each index before that document opens, and abort is checked both
        /// before and after each open.
        /// </summary>
        private void _OpenDocuments(object threadState)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Parse the objects this process needs

            object[] param = threadState as object[];
            if (param == null) return;
            IProgressCallback progressCallback = (param[0] as IProgressCallback);
            List<IDocumentInfo> docs = param[1] as List<IDocumentInfo>;

            if ((progressCallback == null) || (docs == null) || (docs.Count == 0))
            {
                progressCallback.Begin();
                progressCallback.End();
                return;
            }

            // Try to open the documents
            try
            {
                progressCallback.Begin(0, docs.Count);

                // Open each selected document
                IDocumentInfo doc = null;
                for (int i = 0; i < docs.Count; i++)
                {
                    doc = docs[i];
                    progressCallback.SetText("Opening " + doc.Name);
                    progressCallback.StepTo(i);
                    if (progressCallback.IsAborting == true)
                    {
                        progressCallback.End();
                        return;
                    }

                    // A document not yet on an accessible site is skipped with a warning, and the
                    // loop moves on to the next one.
                    if (!OeSite.IsAccessibleSite(doc))
                    {
                        string message = String.Format("Unable to open document '{0}' as it has not yet been transferred to the master document archive. Please try again shortly.", doc.Name);
                        if (progressCallback != null)
                        {
                            // The warning is owned by the progress window, so it appears above
                            // that modal dialog.
                            MessageBox.Show(progressCallback as ProgressWindow, message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            MessageBox.Show(message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        continue;
                    }

                    DocumentOpenHelper.OpenDocument(doc, progressCallback, false);
                    if (progressCallback.IsAborting == true)
                    {
                        progressCallback.End();
                        return;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception is logged and stops the rest of the list. The finally block still
                // ends the progress display.
                CMSLogger.Logger.Error("Failed to open documents", exception);
            }
            finally
            {
                progressCallback.End();
            }
            Cursor.Current = Cursors.Default;
        }

        private void ThreadSafeUpdateFolderWithChildren(List<IFolderInfo> folders)
        {
            // A null or empty list does nothing.
            if (folders == null || folders.Count == 0) return;
            try
            {
                // When the population setting is off, every listed folder found in the cache gets
                // a placeholder without asking the server.
                if (!CMSConfigurationSettings.GetConfigBoolean("cms.explorer.pop.folder", true))
                {
                    foreach (IFolderInfo folder in folders)
                    {
                        if (!folderCache.ContainsKey(folder.ID))
                            continue;
                        FolderTreeNode node = folderCache[folder.ID];
                        node.Nodes.Add("Loading...");
                    }
                    return;
                }
                // One server call returns the IDs of the listed folders that have children. Only
                // those found in the cache get a placeholder.
                List<int> list = DocumentFolderMgmtSessionSingleton.Instance.GetFoldersWithChildren(folders);
                foreach (int folderId in list)
                {
                    if (!folderCache.ContainsKey(folderId))
                        continue;
                    FolderTreeNode node = folderCache[folderId];
                    node.Nodes.Add("Loading...");
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void ThreadSafeUpdateDocumentsWithChildren(List<int> docIdList)
        {
            if (docIdList == null || docIdList.Count == 0) return;
            try
            {
                foreach (int docId in docIdList)
                {
                    if (!documentCache.ContainsKey(docId))
                        continue;
                    DocumentTreeNode node = documentCache[docId];
                    List<IDocumentInfo> subDocuments = DocumentMgmtSessionSingleton.MasterSession.GetChildDocuments(node.Document.ID, false);
                    // Exactly one child whose base name is Tags, ignoring case, is attached as the
                    // node's TagDocument, and no expand arrow is added. For example, a document
                    // whose children are Tags plus one other file gets a placeholder instead, and
                    // Tags is later shown as an ordinary child.
                    if (subDocuments.Count == 1 && string.Compare(FileSystemLayer.GetFileNameWithoutExtension(subDocuments[0].Name), "Tags", true) == 0)
                    {
                        node.TagDocument = subDocuments[0];
                    }
                    else if (subDocuments.Count > 0)
                    {
                        node.Nodes.Add("Loading...");
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void ThreadSafePopulate(BaseTreeNode treeNode)
        {
            // Loaded is checked again because GetFolderNode may already have loaded the node.
            if (treeNode == null || treeNode.Loaded) return;
            try
            {
                long ticks = DateTime.Now.Ticks;
                // Clear the current node when populating and add all the new nodes
                treeNode.Nodes.Clear();
                // Folders load subfolders and documents. Documents load their child documents.
                if (treeNode is FolderTreeNode)
                {
                    LoadFolder(treeNode as FolderTreeNode);
                    treeNode.Loaded = true;
                }
                else if (treeNode is DocumentTreeNode)
                {
                    DocumentTreeNode parent = treeNode as DocumentTreeNode;
                    List<int> docIdList = new List<int>();
                    List<IDocumentInfo> list = DocumentMgmtSessionSingleton.MasterSession.GetChildDocuments(parent.Document.ID, false);
                    for (int i = 0; i < list.Count; i++)
                    {
                        IDocumentInfo doc = list[i];
                        // When versioned-only display is on and a child has an Owner other than
                        // -1, the entry whose Version is one less replaces it. For example,
                        // version 5 is shown as its version 4 entry. If no such version exists,
                        // the child is shown as it is.
                        if (DisplayVersionedOnly && doc.Owner != -1)
                        {
                            List<IDocumentVersionInfo> docVersions = DocumentMgmtSessionSingleton.MasterSession.GetDocumentVersions(doc.ID);
                            foreach (IDocumentVersionInfo docVersion in docVersions)
                            {
                                if (docVersion.Version == doc.Version - 1)
                                {
                                    doc = docVersion;
                                    break;
                                }
                            }
                        }
                        DocumentTreeNode node = new DocumentTreeNode(doc, ShowExtensions);
                        parent.Nodes.Add(node);
                        docIdList.Add(doc.ID);
                        // The cache is keyed by the ID of the displayed entry, which can be the
                        // earlier version.
                        documentCache[doc.ID] = node;
                        parent.Loaded = true;
                        Invoke(new Action<List<int>>(ThreadSafeUpdateDocumentsWithChildren), new object[] { docIdList });
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Lets _LocateFolder pass ThreadSafeLocateFolder to Invoke with its integer argument.
        /// </summary>
        private delegate void InvokeLocateFolder(int value);

        private void _ShowProgress(object data)
        {
            // The first item of the object array must be the ProgressWindow. Any other value
            // returns immediately.
            ProgressWindow closeWin = (data as object[])[0] as ProgressWindow;
            if (closeWin == null || closeWin.IsAborting || closeWin.IsDisposed)
            {
                return;
            }
            closeWin.SetText("Locating Last Folder");
            // The bar steps from 0 to 98 and wraps when i reaches 99. That is 99 steps at 600 ms
            // each, or about 59.4 seconds per cycle, repeated until the locate finishes, the
            // dialog reports OK, the user aborts or the window is disposed.
            int i = 0;
            int n = 100;
            closeWin.Begin(i, n);
            while (true)
            {
                if (i == n - 1)
                {
                    i = 0;
                }
                if (lastfolderloaded == false && closeWin.DialogResult != System.Windows.Forms.DialogResult.OK && closeWin.IsAborting == false && closeWin.IsDisposed == false)
                {
                    closeWin.StepTo(i++);
                    Thread.Sleep(600);
                }
                else
                {
                    if (!closeWin.IsDisposed)
                    {
                        closeWin.End();
                    }
                    break;
                }
            }
        }

        private void _LocateFolder(object data)
        {
            object[] parameters = data as object[];
            // Anything other than an array holding exactly one boxed int sets the finished flag,
            // so that a waiting _ShowProgress loop still ends.
            if (parameters == null || parameters.Length != 1 || !(parameters[0] is int))
            {
                lastfolderloaded = true;
                return;
            }
            int id = (int)parameters[0];

            // Invoke moves the search onto the UI thread that owns the nodes.
            Invoke(new InvokeLocateFolder(ThreadSafeLocateFolder), new object[] { id });
        }

        private void ThreadSafeLocateFolder(int value)
        {
            // The search may load folders on the way. The flag is set whether or not the folder
            // was found, so the progress loop always ends.
            FolderTreeNode node = GetFolderNode(value, Nodes);
            if (node != null)
            {
                node.Expand();
                node.EnsureVisible();
            }
            lastfolderloaded = true;
        }

        private void UncheckAllNodes(TreeNodeCollection nodes, TreeNode invokingNode)
        {
            foreach (TreeNode node in nodes)
            {
                // The invoking node is skipped before recursion, so its own subtree keeps any
                // checks it has.
                if (invokingNode != null && invokingNode == node)
                {
                    continue;
                }

                // Only checked nodes are assigned, which avoids raising check events on nodes that
                // are already clear.
                if (node.Checked)
                {
                    node.Checked = false;
                }
                UncheckAllNodes(node.Nodes, invokingNode);
            }
        }

        private void AddCheckedDocuments(ref List<IDocumentInfo> documents, TreeNodeCollection nodes, bool tagDocuments = false)
        {
            foreach (TreeNode node in nodes)
            {
                // Walks the whole loaded tree in pre-order, including collapsed branches. A
                // checked document under an unchecked folder is still included, and placeholders
                // are ignored.
                if (node.Checked && (node is DocumentTreeNode))
                {
                    documents.Add(!tagDocuments ? (node as DocumentTreeNode).Document : (node as DocumentTreeNode).TagDocument);
                }
                AddCheckedDocuments(ref documents, node.Nodes, tagDocuments);
            }
        }

        private void AddSelectedDocuments(ref List<IDocumentInfo> documents, TreeNodeCollection nodes, bool tagDocuments = false)
        {
            foreach (TreeNode node in nodes)
            {
                // A TreeView has one selected node, so this adds at most one document.
                if (node.IsSelected == true && (node is DocumentTreeNode))
                {
                    documents.Add(!tagDocuments ? (node as DocumentTreeNode).Document : (node as DocumentTreeNode).TagDocument);
                }
                AddSelectedDocuments(ref documents, node.Nodes, tagDocuments);
            }
        }

        private void AddCheckedFolders(ref List<IFolderInfo> folders, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                // Same pre-order walk as AddCheckedDocuments, collecting folder infos instead.
                if (node.Checked && (node is FolderTreeNode))
                {
                    folders.Add((node as FolderTreeNode).Folder);
                }
                AddCheckedFolders(ref folders, node.Nodes);
            }
        }

        private void AddSelectedFolders(ref List<IFolderInfo> folders, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                // Adds at most one folder, the tree's single selected node when it is a folder.
                if (node.IsSelected == true && (node is FolderTreeNode))
                {
                    folders.Add((node as FolderTreeNode).Folder);
                }
                AddSelectedFolders(ref folders, node.Nodes);
            }
        }
    }
}
