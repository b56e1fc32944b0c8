/*
 * Serializable holder of access control entries that exposes them only as a read-only view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CMS.Business.Security.Shared
{
    /// <summary>
    /// A list of access control entries
    /// </summary>
    [Serializable]
    public class AccessControlList
    {
        private List<AccessControlEntry> _entries = null;

        public AccessControlList(List<AccessControlEntry> accessControlEntries)
        {
            // The caller's list is kept, not copied, so its later changes show through Entries.
            _entries = accessControlEntries;
        }

        public ReadOnlyCollection<AccessControlEntry> Entries
        {
            get { return _entries.AsReadOnly(); }
        }
    }
}
