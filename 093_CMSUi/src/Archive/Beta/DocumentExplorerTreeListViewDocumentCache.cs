/*
 * Holds tree nodes keyed by document ID, so the explorer tree can find the node for a document and
 * every cached shortcut node whose target is a given document. All reads and writes go through one
 * private lock object, so the map can be shared between threads. Looking up a missing ID returns
 * null instead of throwing.
 */
using System.Collections.Generic;

namespace CMS.Ui.Archive.Beta
{

    public class DocumentExplorerTreeListViewDocumentCache
    {

        private object _locker = new object();
        private Dictionary<int, DocumentTreeListNode> _cache = new Dictionary<int, DocumentTreeListNode>();

       
        public void Clear()
        {
            lock (_locker)
            {
                _cache.Clear();
            }
        }

        /// <summary>
        /// Scans every cached node under the lock and keeps those whose document is a shortcut
        /// pointing at documentId. The result is a new list, so callers can walk it after the lock
        /// is released; it is empty when nothing matches.
        /// </summary>
        public List<DocumentTreeListNode> GetShortcutNodes(int documentId)
        {
            List<DocumentTreeListNode> retval = new List<DocumentTreeListNode>();

            lock (_locker)
            {
                foreach (DocumentTreeListNode node in _cache.Values)
                {
                    if (node != null && node.Document != null && node.Document is CMS.Business.Doc.IDocumentShortcutInfo && ((CMS.Business.Doc.IDocumentShortcutInfo)node.Document).TargetDocumentId == documentId)
                    {
                        retval.Add(node);
                    }
                }
            }

            return retval;
        }

        public void Set(int documentId, DocumentTreeListNode node)
        {
            lock (_locker)
            {
                _cache[documentId] = node;
            }
        }

        public void Remove(int documentId)
        {

            lock (_locker)
            {
                if (_cache.ContainsKey(documentId))
                {
                    _cache.Remove(documentId);
                }
            }
        }

        public bool Contains(int documentId)
        {
            lock (_locker)
            {
                return _cache.ContainsKey(documentId);
            }
        }

        /// <summary>
        /// The getter returns null for an unknown ID; the setter adds or replaces the entry,
        /// exactly as Set does.
        /// </summary>
        public DocumentTreeListNode this[int documentId]
        {
            get
            {
                lock (_locker)
                {
                    if (_cache.ContainsKey(documentId))
                    {
                        return _cache[documentId];
                    }
                }

                return null;
            }
            set
            {
                lock (_locker)
                {
                    _cache[documentId] = value;
                }
            }
        }
        
    }
}
