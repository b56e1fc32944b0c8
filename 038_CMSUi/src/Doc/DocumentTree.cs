/*
 * Plain containers for a document hierarchy: a tree holds root nodes, and each node holds a
 * document ID, its parent's ID and its child nodes.
 */
using System.Collections.Generic;

using CMS.Business;
using CMS.Business.Doc;

namespace CMS.Ui.Doc
{
    public class DocumentTree
    {
        public List<DocumentTreeNode> RootNodes
        {
            get
            {
                return _rootNodes;
            }
        }
        private List<DocumentTreeNode> _rootNodes = new List<DocumentTreeNode>();
    }

    public class DocumentTreeNode
    {
        public int DocumentId
        {
            get { return _docId; }
            set { _docId = value; }
        }
        /// <summary>
        /// -1 marks an ID that has not been set; ParentDocId uses the same default.
        /// </summary>
        private int _docId = -1;

        public int ParentDocId
        {
            get { return _parentDocId; }
            set { _parentDocId = value; }
        }
        private int _parentDocId = -1;

        /// <summary>
        /// Only the list reference is read-only; children are added and removed through the
        /// returned list itself.
        /// </summary>
        public List<DocumentTreeNode> ChildNodes
        {
            get
            {
                return _childNodes;
            }
        }
        private List<DocumentTreeNode> _childNodes = new List<DocumentTreeNode>();
    }
}
