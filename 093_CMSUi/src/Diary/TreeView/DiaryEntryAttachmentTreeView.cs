/*
 * A checkbox tree of active clients, used to pick clients, cases and documents. InitializeData
 * must be called to fill the top level, and deeper nodes load when first expanded. The
 * checked-item properties read only loaded clients, so cases and documents under clients never
 * expanded are not reported. Folder and root nodes cannot be checked.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.Diary.TreeView;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Ui.Util;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Impl;

namespace CMS.Ui.Diary.TreeView
{
    public class DiaryEntryAttachmentTreeView : BaseTreeView
    {
        public List<IClientInfoDescriptor> CheckedClients
        {
            get
            {
                List<IClientInfoDescriptor> retList = new List<IClientInfoDescriptor>();
                // Every top-level node is cast to ClientTreeNode, so this relies on InitializeData
                // adding only client nodes.
                foreach (ClientTreeNode ctn in Nodes)
                {
                    if (ctn.Checked)
                        retList.Add(ctn.Client);
                }
                return retList;
            }
        }
        public List<ICaseInfoDescriptor> CheckedCases
        {
            get
            {
                List<ICaseInfoDescriptor> retList = new List<ICaseInfoDescriptor>();
                foreach (ClientTreeNode ctn in Nodes)
                {
                    if (!ctn.Loaded)
                        continue;
                    // A loaded client's children are all CaseTreeNode, which is what this cast
                    // depends on.
                    foreach (CaseTreeNode caseTn in ctn.Nodes)
                    {
                        if (caseTn.Checked)
                            retList.Add(caseTn.CaseDescriptor);
                    }
                }
                return retList;
            }
        }
        public List<IDocumentInfoDescriptor> CheckedDocuments
        {
            get
            {
                List<IDocumentInfoDescriptor> retList = new List<IDocumentInfoDescriptor>();
                foreach (ClientTreeNode ctn in Nodes)
                {
                    if (!ctn.Loaded)
                        continue;
                    foreach (CaseTreeNode caseTn in ctn.Nodes)
                    {
                        // This reads the case's flat document list rather than walking folders; a
                        // case never expanded has an empty list and adds nothing.
                        foreach (DocumentTreeNode docTn in caseTn.Documents)
                        {
                            if (docTn.Checked)
                                retList.Add(new DocumentInfoDescriptor(docTn.Document));
                        }
                    }
                }
                return retList;
            }
        }

        public DiaryEntryAttachmentTreeView()
        {
            ImageList = CMSImageList.Instance.Icons;
            Sorted = true;
            BeforeExpand += new TreeViewCancelEventHandler(OnBeforeExpand);

            CheckBoxes = true;
            base.BeforeCheck += new TreeViewCancelEventHandler(OnBeforeCheck);
        }

        /// <summary>
        /// Rebuilds the whole top level, discarding any earlier nodes and their check states.
        /// </summary>
        public void InitializeData()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            Nodes.Clear();
            List<IClientInfoDescriptor> inList = BusinessAdapter.Instance.Client.GetActiveClientDescriptors();
            foreach (IClientInfoDescriptor clD in inList)
            {
                ClientTreeNode clNode = new ClientTreeNode(clD);
                Nodes.Add(clNode);
            }

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Loads the node's children just before it opens; nodes that are already loaded return
        /// from Load at once.
        /// </summary>
        protected void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            BaseTreeNode treeNode = e.Node as BaseTreeNode;
            treeNode.Load();
        }

        #region OnBeforeCheck
        /// <summary>
        /// Cancelling the check for folder and root nodes leaves only client, case and document
        /// nodes checkable.
        /// </summary>
        private void OnBeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            FolderTreeNode cn = e.Node as FolderTreeNode;
            if (cn != null)
            {
                e.Cancel = true;
            }
            RootTreeNode rn = e.Node as RootTreeNode;
            if (rn != null)
            {
                e.Cancel = true;
            }
        }
        #endregion
    }
}
