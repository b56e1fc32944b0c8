/*
 * Acts as a list row that loads the next page of documents into the folder containing the selected
 * row. LoadMore advances the page start, requests the page with the visible field-column
 * attributes, and adds only documents not already shown in that folder. Shortcuts already in the
 * view's document cache are also skipped. This node's own children are moved to the parent folder
 * along with the new nodes, and each moved or new node ends up with one expanding handler. The row
 * is removed once the last page has arrived, and new documents that have children get a
 * placeholder child so they can be expanded.
 */
using DotNetLib.Windows.Forms;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Ui.Doc.Images;
using CMS.Config;

namespace CMS.Ui.Archive.Beta
{
    public class LoadMoreTreeListNode : DocumentParentTreeListNode
    {
        public DataDrivenPageDetail PageDetail
        {
            get { return pageDetail; }
            // Shows the rows left after the current page. With TotalRows 500, StartRowIndex 200
            // and MaxRows 200, the text is "<100 More...> (500 total)". A null value throws here.
            set
            {
                pageDetail = value;
                Text = string.Format("<{0} More...> ({1} total)",
                    value.TotalRows - (value.StartRowIndex + value.MaxRows),
                    value.TotalRows);
            }
        }
        private DataDrivenPageDetail pageDetail = null;

        public DocumentExplorerControl ExplorerControl { get; set; }

        /// <summary>
        /// Sets the size of each page fetched by LoadMore, with a default of 200.
        /// </summary>
        protected int PageSize
        {
            get { return CMSConfigurationSettings.GetConfigInt("cms.paged.document.explorer.size", 200); }
        }

        public LoadMoreTreeListNode(DocumentExplorerTreeListView treeListView, DocumentExplorerControl control, DataDrivenPageDetail pageDetail)
            : base(treeListView)
        {
            Text = "<More...>";
            this.PageDetail = pageDetail;
            this.ExplorerControl = control;
            this.ImageIndex = DocumentImageUtil.GetImageIndex(string.Empty);
        }

        public void LoadMore()
        {
            try
            {
                _treeListView.BeginUpdate();

                // The start advances by the previous page size before MaxRows is reset below, so a
                // first page of 200 moves the start from 0 to 200.
                PageDetail.StartRowIndex += PageDetail.MaxRows;

                // Requires that the selected row is the load-more row inside a folder, because
                // both the parent and the later PageDetail update come from it.
                FolderTreeListNode parent = _treeListView.SelectedItems[0].ParentItem as FolderTreeListNode;

                List<string> attributes = new List<string>();

                foreach (ContainerListViewColumnHeader column in _treeListView.Columns)
                {
                    string attribute = column.Tag as string;

                    // Only visible columns tagged with an attribute name are fetched.
                    if (column.Visible && !string.IsNullOrEmpty(attribute))
                        attributes.Add(attribute);
                }

                List<DocumentParentTreeListNode> nodes = new List<DocumentParentTreeListNode>();
                List<int> ids = new List<int>();

                // Children of this node are moved to the parent. Their handler is detached here
                // and attached again once they are re-added.
                foreach (DocumentParentTreeListNode node in this.Items)
                {
                    nodes.Add(node);
                    node.OnExpanding -= new System.EventHandler(ExplorerControl.NodeExpanded);

                    if (node is DocumentTreeListNode)
                        ids.Add((node as DocumentTreeListNode).Document.ID);
                }

                this.Items.Clear();

                // IDs already shown in the folder are collected so the fetched page adds no
                // duplicates.
                foreach (DocumentParentTreeListNode node in parent.Items)
                {
                    if (node is DocumentTreeListNode)
                        ids.Add((node as DocumentTreeListNode).Document.ID);
                }

                this.PageDetail.MaxRows = PageSize;

                DataDrivenPagedCollection<IDocumentInfo> coll = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(parent.Info.ID, attributes, PageDetail, false, false);

                List<int> folders = new List<int>();

                foreach (IDocumentInfo doc in coll.Values)
                {
                    if (ids.Contains(doc.ID))
                        continue;

                    // A shortcut is skipped if a node with its ID is already cached elsewhere in
                    // the view.
                    if (doc is IDocumentShortcutInfo)
                    {
                        if (_treeListView.DocumentCache.Contains(doc.ID))
                            continue;
                    }

                    // The explorer control chooses the node type for each document.
                    DocumentTreeListNode node = System.Activator.CreateInstance(ExplorerControl.GetDocumentNodeType(doc), new object[] { _treeListView }) as DocumentTreeListNode;
                    node.OnExpanding += new System.EventHandler(ExplorerControl.NodeExpanded);

                    // Holds the IDs of every newly created node, folder or not, for the child
                    // lookup below.
                    folders.Add(doc.ID);
                    node.Document = doc;
                    nodes.Add(node);
                }

                foreach (DocumentParentTreeListNode node in nodes)
                {
                    parent.Items.Add(node);
                    // Removing before adding leaves exactly one subscription, since removing a
                    // handler that is not attached has no effect.
                    node.OnExpanding -= new System.EventHandler(ExplorerControl.NodeExpanded);
                    node.OnExpanding += new System.EventHandler(ExplorerControl.NodeExpanded);

                    if (node is DocumentTreeListNode)
                        _treeListView.DocumentCache[(node as DocumentTreeListNode).Document.ID] = node as DocumentTreeListNode;
                }

                PageDetail.TotalRows = coll.TotalRows;
                (_treeListView.SelectedItems[0] as LoadMoreTreeListNode).PageDetail = PageDetail;

                ExplorerControl.SortOnCurrentOrder();

                // This is the last-page test. A start of 200 plus 150 values against a total of
                // 350 removes this row.
                if (coll.StartRowIndex + coll.Values.Count >= coll.TotalRows)
                    parent.Items.Remove(_treeListView.SelectedItems[0]);

                if (folders.Count > 0)
                {
                    // Documents reported as having children get a "Loading..." child so that
                    // expanding them can fire NodeExpanded.
                    List<int> childIDs = DocumentMgmtSessionSingleton.MasterSession.GetDocumentWithChildren(folders);

                    foreach (int id in childIDs)
                        if (_treeListView.DocumentCache.Contains(id))
                            _treeListView.DocumentCache[id].Items.Add("Loading...");
                }
            }
            finally
            {
                // Runs in finally so the view resumes drawing even if the fetch throws.
                _treeListView.EndUpdate();
            }
        }
    }
}
