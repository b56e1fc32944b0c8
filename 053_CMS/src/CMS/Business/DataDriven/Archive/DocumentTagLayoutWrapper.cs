/*
 * Wraps a layout's node list in a LinkedList so that a caller can insert, move and remove nodes by
 * position. The Layout property then rebuilds an IDocumentTagLayout with the same document ID and
 * the same node objects in list order. Nodes are located through LinkedList.Find, which matches by
 * Equals, so Move puts an unknown node at the top while MoveFirst, MoveLast and Remove ignore it.
 * Moves do not touch Order, so CorrectOrdering renumbers the nodes after edits.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Tag.Language;

namespace CMS.Business.DataDriven.Archive
{
    /// <summary>
    /// A wrapper for managing the tag items in the Tag Layout List
    /// </summary>
    [Serializable]
    public class DocumentTagLayoutWrapper
    {

        private int documentId = -1;
        private LinkedList<IDocumentTagLayoutNode> nodeList = new LinkedList<IDocumentTagLayoutNode>();

        /// <summary>
        /// Every TagLayout has a document Id associated with it.
        /// This is useful for reverting back when needed.
        /// </summary>
        /// <param name="layout"></param>
        public DocumentTagLayoutWrapper(IDocumentTagLayout layout)
        {
            documentId = layout.DocumentId;
            foreach (IDocumentTagLayoutNode node in layout.Layouts)
            {
                nodeList.AddLast(node);
            }
        }

        public LinkedListNode<IDocumentTagLayoutNode> First
        {
            get { return nodeList.First; }
        }

        public LinkedListNode<IDocumentTagLayoutNode> Last
        {
            get { return nodeList.Last; }
        }

        /// <summary>
        /// Each read returns a new enumerator. Changing the list while it is being enumerated makes
        /// the enumerator throw.
        /// </summary>
        public LinkedList<IDocumentTagLayoutNode>.Enumerator Enumerator
        {
            get
            {
                return nodeList.GetEnumerator();
            }
        }

        /// <summary>
        /// Numbers the nodes from 1 in list order; for example, three nodes get the values 1, 2 and
        /// 3.
        /// </summary>
        public void CorrectOrdering()
        {
            LinkedList<IDocumentTagLayoutNode>.Enumerator enumerator = nodeList.GetEnumerator();
            int i = 1;
            while (enumerator.MoveNext())
            {
                IDocumentTagLayoutNode node = enumerator.Current;
                node.Order = i++;
            }
        }

        /// <summary>
        /// Despite its name, beforeNode is the node that newNode goes after; null puts newNode at
        /// the front. The given node must belong to this list, or LinkedList throws.
        /// </summary>
        public LinkedListNode<IDocumentTagLayoutNode> Add(LinkedListNode<IDocumentTagLayoutNode> beforeNode, IDocumentTagLayoutNode newNode)
        {
            LinkedListNode<IDocumentTagLayoutNode> node = null;
            if (beforeNode == null)
            {
                node = nodeList.AddFirst(newNode);
            }
            else
            {
                node = nodeList.AddAfter(beforeNode, newNode);
            }

            return node;
        }

        /// <summary>
        /// Inserts a node at the beginning of the list.
        /// </summary>
        /// <param name="newNode"></param>
        public LinkedListNode<IDocumentTagLayoutNode> AddFirst(IDocumentTagLayoutNode newNode)
        {
            return nodeList.AddFirst(newNode);
        }

        /// <summary>
        /// Inserts a node at the end of the list.
        /// </summary>
        /// <param name="newNode"></param>
        public LinkedListNode<IDocumentTagLayoutNode> AddLast(IDocumentTagLayoutNode newNode)
        {
            return nodeList.AddLast(newNode);
        }

        /// <summary>
        /// Moves the node to just after newParentNode, or to the top when newParentNode is not in the list.
        /// </summary>
        /// <param name="newParentNode">The place to insert the new node after.</param>
        /// <param name="newNode">The node to be moved.</param>
        public void Move(IDocumentTagLayoutNode newParentNode, IDocumentTagLayoutNode newNode)
        {
            // When the target is a section, the moved node becomes its child. Otherwise it becomes
            // a sibling of the target and shares the target's parent. A node that is already in
            // the list is unlinked and its LinkedListNode is reused; a node that is not yet in the
            // list is added as a new one.
            LinkedListNode<IDocumentTagLayoutNode> dweNewParentNode = Find(newParentNode);
            LinkedListNode<IDocumentTagLayoutNode> newLLNode = Find(newNode);
            if (newLLNode != null)
            {
                nodeList.Remove(newLLNode);
            }
            if (dweNewParentNode == null)
            {
                newNode.ParentNode = null;
                nodeList.AddFirst(newNode);
            }
            else
            {
                newNode.ParentNode = newParentNode.Type == DocumentTagLayoutNodeType.Section ? newParentNode : newParentNode.ParentNode;
                if (newLLNode != null)
                {
                    nodeList.AddAfter(dweNewParentNode, newLLNode);
                }
                else
                {
                    nodeList.AddAfter(dweNewParentNode, newNode);
                }
            }
        }

        /// <summary>
        /// Does nothing for a node that is not in the list. Order values stay the same until
        /// CorrectOrdering runs.
        /// </summary>
        public void MoveFirst(IDocumentTagLayoutNode node)
        {
            LinkedListNode<IDocumentTagLayoutNode> foundNode = Find(node);
            if (foundNode == null)
            {
                return;
            }
            nodeList.Remove(foundNode);
            nodeList.AddFirst(foundNode);
        }
        public void MoveLast(IDocumentTagLayoutNode node)
        {
            LinkedListNode<IDocumentTagLayoutNode> foundNode = Find(node);
            if (foundNode == null)
            {
                return;
            }
            nodeList.Remove(foundNode);
            nodeList.AddLast(foundNode);
        }

        public void Remove(IDocumentTagLayoutNode node)
        {
            LinkedListNode<IDocumentTagLayoutNode> foundNode = Find(node);
            if (foundNode == null)
            {
                return;
            }

            nodeList.Remove(foundNode);
        }

        /// <summary>
        /// Find the first node whose parent is the given node
        /// </summary>
        /// <param name="siblingNode"></param>
        /// <returns></returns>
        public LinkedListNode<IDocumentTagLayoutNode> FindFirst(IDocumentTagLayoutNode siblingNode)
        {
            // Parents are compared by reference, so passing null returns the first top-level node.
            // A node whose parent is not in the list can still match.
            foreach (IDocumentTagLayoutNode node in nodeList)
            {
                if (node.ParentNode == siblingNode)
                {
                    return Find(node);
                }
            }

            return null;
        }

        public LinkedListNode<IDocumentTagLayoutNode> Find(IDocumentTagLayoutNode node)
        {
            return nodeList.Find(node);
        }

        /// <summary>
        /// Comparison goes through TagHelper.IsDuplicate. For section nodes, the tag compared is
        /// the one built anew from the label on each read.
        /// </summary>
        public List<IDocumentTagLayoutNode> FindAll(ITag tag)
        {
            List<IDocumentTagLayoutNode> matches =
                new List<IDocumentTagLayoutNode>();

            foreach (IDocumentTagLayoutNode node in nodeList)
            {
                if (TagHelper.IsDuplicate(node.Tag, tag, false))
                {
                    matches.Add(node);
                }
            }
            return matches;
        }

        /// <summary>
        /// Generates the layout that's currently saved in the LinkedList
        /// </summary>
        public IDocumentTagLayout Layout
        {
            // Builds a new layout on each read, holding the same node objects that are in the
            // list.
            get
            {
                DocumentTagLayout layout = new DocumentTagLayout();
                layout.DocumentId = documentId;

                LinkedList<IDocumentTagLayoutNode>.Enumerator enumerator = nodeList.GetEnumerator();
                while(enumerator.MoveNext())
                {
                    layout.Layouts.Add(enumerator.Current);
                }

                return layout;
            }
        }
    }

}
