/*
 * A lazily created singleton that records the IDs of documents with pending check-ins, guarding
 * its list with a lock on every call.
 */
using System.Collections.Generic;
using System;

namespace CMS.Ui.Doc
{
    public class PendingDocumentCheckins
    {
        private static readonly Lazy<PendingDocumentCheckins> lazy = new Lazy<PendingDocumentCheckins>(() => new PendingDocumentCheckins());

        public static PendingDocumentCheckins Instance { get { return lazy.Value; } }

        private object locker = new object();

        private List<int> pending = null;

        private PendingDocumentCheckins()
        {
            pending = new List<int>();
        }

        public void Add(int documentId)
        {
            lock (locker)
            {
                pending.Add(documentId);
            }
        }

        public void Remove(int documentId)
        {
            lock (locker)
            {
                // Add allows duplicates, and this removes every occurrence, so one Remove undoes
                // any number of Adds for the same ID.
                pending.RemoveAll(x => x == documentId);
            }
        }

        public bool Contains(int documentId)
        {
            lock (locker)
            {
                return pending.Contains(documentId);
            }
        }
    }
}
