/*
 * Tree nodes for a client, case, folder and document hierarchy whose content is fetched when a
 * node is loaded. A client node loads the client's cases and adds a case node for each case the
 * logged-on user has permission to see. A case node walks its folder tree depth-first, collecting
 * every folder's documents into _docs, then hangs each document under the folder node whose ID
 * matches the document's FolderID. Folder and document nodes start out loaded, and each Load
 * returns at once when loaded is already set. Failures are shown in message boxes built from
 * numbered localised texts.
 */
using System;
using System.Collections.Generic;
using CMS.Ui.Images;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using System.Collections;
using CMS.Ui.Util;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Localisation;

namespace CMS.Ui.Diary.TreeView
{
    /// <summary>
    /// The Tag holds the client descriptor passed to the constructor, and Client reads it back.
    /// </summary>
    public class ClientTreeNode : BaseTreeNode
    {
        public IClientInfoDescriptor Client
        {
            get { return Tag as IClientInfoDescriptor; }
        }
        public ClientTreeNode(IClientInfoDescriptor clientDes)
        {
            Text = clientDes.Name;
            this.Tag = clientDes;

            ImageIndex = CMSImageList.Instance.Client;
            SelectedImageIndex = CMSImageList.Instance.Client;
        }
        /// <summary>
        /// A null case list or an exception leaves loaded false, so the next expand tries again.
        /// The finally block restores the cursor even on the early return.
        /// </summary>
        public override void Load()
        {
            if (loaded) return;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Clearing first keeps a retry after a failed load from adding the same cases
                // twice.
                Nodes.Clear();
                List<ICaseInfoDescriptor> cDesList = Ui.Util.BusinessAdapter.Instance.Case.GetCaseDescriptorsByClientID((Tag as IClientInfoDescriptor).ID);
                if (cDesList == null)
                {
                    MessageBox.Show(Local.Instance.GetText(500025, new string[] { DomainManager.Instance.CasePlural, (Tag as IClientInfoDescriptor).Name }), Local.Instance.GetText(500019, new string[] { DomainManager.Instance.Domain }), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                foreach (ICaseInfoDescriptor cDes in cDesList)
                {
                    // Cases the logged-on user may not see are skipped without any message.
                    if (!Ui.Util.BusinessAdapter.Instance.Security.HasPermission(Ui.Util.Authentication.Instance.LoggedOnUser.ID, cDes))
                    {
                        continue;
                    }
                    CaseTreeNode cNode = new CaseTreeNode(cDes);
                    Nodes.Add(cNode);
                }
                loaded = true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(Local.Instance.GetText(500026, new string[] { DomainManager.Instance.CasePlural, (Tag as IClientInfoDescriptor).Name, ex.ToString() }), Local.Instance.GetText(500019, new string[] { DomainManager.Instance.Domain }), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
    /// <summary>
    /// Shows a case's folders and documents. documentNodes keeps every document node in one flat
    /// list, whatever its folder depth, which the attachment tree view reads to find checked
    /// documents.
    /// </summary>
    public class CaseTreeNode : BaseTreeNode
    {
        /// <summary>
        /// Filled with the documents of every folder visited during the folder walk, then read by
        /// LoadDocuments.
        /// </summary>
        private List<IDocumentInfo> _docs = new List<IDocumentInfo>();
        public ArrayList documentNodes = null;
        private ICaseInfoDescriptor caseDes = null;

        public ArrayList Documents
        {
            get
            {
                return documentNodes;
            }
        }
        public ICaseInfoDescriptor CaseDescriptor
        {
            get { return caseDes; }
            set
            {
                caseDes = value;
                Text = caseDes.Name;
            }
        }
        public CaseTreeNode(ICaseInfoDescriptor caseDes)
        {
            CaseDescriptor = caseDes;

            ImageIndex = CMSImageList.Instance.Case;
            SelectedImageIndex = CMSImageList.Instance.Case;
            documentNodes = new ArrayList();
        }
        /// <summary>
        /// Folders must be built before documents because LoadDocuments attaches each document to
        /// an existing FolderTreeNode. Both helpers catch their own exceptions, so loaded becomes
        /// true even if either one failed partway.
        /// </summary>
        public override void Load()
        {
            if (loaded) return;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Nodes.Clear();
                LoadFolders();

                LoadDocuments();
                loaded = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Local.Instance.GetText(500027, new string[] { DomainManager.Instance.CaseSingular, CaseDescriptor.Name, ex.ToString() }), Local.Instance.GetText(500019, new string[] { DomainManager.Instance.Domain }), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }



        /// <summary>
        /// Root folders become direct children of the case node. For each one, its documents are
        /// gathered and then its subfolders are built recursively. An exception stops the remaining
        /// root folders, but nodes already added stay in the tree.
        /// </summary>
        protected void LoadFolders()
        {
            try
            {
                List<IFolderInfo> rootFolders = Ui.Util.BusinessAdapter.Instance.DocumentFolder.GetRootFolders(CaseDescriptor.ID);
                foreach (IFolderInfo folder in rootFolders)
                {
                    FolderTreeNode ftNode = new FolderTreeNode(folder);
                    this.Nodes.Add(ftNode);
                    _docs.AddRange(Ui.Util.BusinessAdapter.Instance.Document.GetDocuments(folder.ID));
                    _LoadFolders(ftNode);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Local.Instance.GetText(500028, new string[] { DomainManager.Instance.CaseSingular, CaseDescriptor.Name, ex.ToString() }), Local.Instance.GetText(500019, new string[] { DomainManager.Instance.Domain }), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each recursive call has its own catch, so a failure in one subtree is reported and only
        /// that level's loop stops, while the caller goes on with its next folder.
        /// </summary>
        protected void _LoadFolders(FolderTreeNode parentTreeNode)
        {
            try
            {
                List<IFolderInfo> rootFolders = Ui.Util.BusinessAdapter.Instance.DocumentFolder.GetSubFolders(parentTreeNode.Folder.ID);
                foreach (IFolderInfo folder in rootFolders)
                {
                    FolderTreeNode ftNode = new FolderTreeNode(folder);
                    parentTreeNode.Nodes.Add(ftNode);
                    _docs.AddRange(Ui.Util.BusinessAdapter.Instance.Document.GetDocuments(folder.ID));
                    _LoadFolders(ftNode);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Local.Instance.GetText(500028, new string[] { DomainManager.Instance.CaseSingular, CaseDescriptor.Name, ex.ToString() }), Local.Instance.GetText(500019, new string[] { DomainManager.Instance.Domain }), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A document whose folder is not in the tree gets its own error message and is skipped, so
        /// a case with several such documents shows one box per document.
        /// </summary>
        protected void LoadDocuments()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                foreach (IDocumentInfo document in _docs)
                {
                    FolderTreeNode parentNode = FindFolder(document);
                    if (parentNode == null)
                    {
                        MessageBox.Show(Local.Instance.GetText(500029, new string[] { document.ID.ToString(), document.Name, string.Empty }), Local.Instance.GetText(500019, new string[] { DomainManager.Instance.Domain }), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        continue;
                    }
                    DocumentTreeNode docTreeNode = new DocumentTreeNode(document);
                    parentNode.Nodes.Add(docTreeNode);
                    // Each document node is added both under its folder and to the flat
                    // documentNodes list.
                    documentNodes.Add(docTreeNode);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Local.Instance.GetText(500030, new string[] { DomainManager.Instance.CaseSingular, CaseDescriptor.Name, ex.ToString() }), Local.Instance.GetText(500019, new string[] { DomainManager.Instance.Domain }), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Searches depth-first through this node's children and returns the first FolderTreeNode
        /// whose Folder.ID equals document.FolderID, or null. The exact-type test skips subclasses,
        /// and children of non-folder nodes are not searched. Every document repeats the search, so
        /// the cost grows with documents times folders.
        /// </summary>
        protected FolderTreeNode FindFolder(IDocumentInfo document)
        {
            foreach (BaseTreeNode node in this.Nodes)
            {
                if (node.GetType() == typeof(FolderTreeNode))
                {
                    if ((node as FolderTreeNode).Folder.ID == document.FolderID)
                        return node as FolderTreeNode;
                    FolderTreeNode foundInSubs = FindFolder(node, document);
                    if (foundInSubs != null)
                        return foundInSubs;
                }
            }
            return null;
        }
        /// <summary>
        /// The same search as the overload above, applied to the children of one nested node.
        /// </summary>
        protected FolderTreeNode FindFolder(BaseTreeNode treeNode, IDocumentInfo document)
        {
            foreach (BaseTreeNode node in treeNode.Nodes)
            {
                if (node.GetType() == typeof(FolderTreeNode))
                {
                    if ((node as FolderTreeNode).Folder.ID == document.FolderID)
                        return node as FolderTreeNode;
                    FolderTreeNode foundInSubs = FindFolder(node, document);
                    if (foundInSubs != null)
                        return foundInSubs;
                }
            }
            return null;
        }
    }
    /// <summary>
    /// A folder node is created already loaded, so Load never fetches anything. Its subfolders and
    /// documents are added by the owning CaseTreeNode.
    /// </summary>
    public class FolderTreeNode : BaseTreeNode
    {
        public FolderTreeNode(IFolderInfo folderInfo)
        {
            Text = folderInfo.Name;
            this.Tag = folderInfo;
            Nodes.Clear();

            loaded = true; // you can't double expand

            ImageIndex = CMSImageList.Instance.Folder;
            SelectedImageIndex = CMSImageList.Instance.Folder;
        }
        public IFolderInfo Folder
        {
            get { return Tag as IFolderInfo; }
        }
        /// <summary>
        /// Because the constructor sets loaded, this returns at once.
        /// </summary>
        public override void Load()
        {
            if (loaded) return;
            loaded = true;
        }
    }
    /// <summary>
    /// A leaf for one document. A shortcut document gets the shortcut icon for its name, and any
    /// other document gets the plain icon.
    /// </summary>
    public class DocumentTreeNode : BaseTreeNode
    {
        public DocumentTreeNode(IDocumentInfo document)
        {
            Text = document.Name;
            this.Tag = document;
            Nodes.Clear();

            loaded = true; // you can't double expand

            ImageIndex = SelectedImageIndex = document is IDocumentShortcutInfo ? Doc.Images.DocumentImageUtil.GetShortcutImageIndex(document.Name) : Doc.Images.DocumentImageUtil.GetImageIndex(document.Name);
        }
        public IDocumentInfo Document
        {
            get { return Tag as IDocumentInfo; }
        }
        /// <summary>
        /// The constructor sets loaded to true, so this always returns at the first line.
        /// </summary>
        public override void Load()
        {
            if (loaded) return;
            loaded = false;
        }
    }

}
