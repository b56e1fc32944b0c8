/*
 * A process-wide cache of document statuses keyed by integer ID, reached through Instance, which
 * is created on first access.
 */
using System.Collections.Generic;

using CMS.Business.Doc;

namespace CMS.Ui.Doc
{
    public class DocumentStatusesUiCache
    {
        private DocumentStatusesUiCache() { }

        public static DocumentStatusesUiCache Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DocumentStatusesUiCache();
                }

                return _instance;
            }
        }

        public Dictionary<int, string> Statuses
        {
            get
            {
                // Loads the statuses from the master session on the first read, under the lock,
                // and returns the same dictionary on every later read; nothing here reloads it.
                lock (_locker)
                {
                    if (_statuses == null)
                    {
                        _statuses = DocumentMgmtSessionSingleton.MasterSession.GetDocumentStatuses();
                    }

                    return _statuses;
                }
            }
        }

        private static DocumentStatusesUiCache _instance;
        private Dictionary<int, string> _statuses = null;
        private object _locker = new object();
    }
}
