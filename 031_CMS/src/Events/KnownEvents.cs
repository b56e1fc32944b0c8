/*
 * Defines serializable event argument classes that carry a dirty flag and a new name. Both values
 * are set by the constructor and can still be changed afterwards through their properties.
 */
using System;

namespace CMS.Events
{
    /// <summary>
    /// DirtyEventHandler Event
    /// </summary>
    [Serializable]
    public class DirtyEventArgs : EventArgs
    {
        private bool _dirty = false;

        public DirtyEventArgs(bool dirty)
        {
            _dirty = dirty;
        }

        public bool Dirty
        {
            get { return _dirty; }
            set { _dirty = value; }
        }
    }

    /// <summary>
    /// RenameEventHandler Event
    /// </summary>
    [Serializable]
    public class RenameEventArgs : EventArgs
    {
        private string _newName = string.Empty;

        public RenameEventArgs(string newName)
        {
            _newName = newName;
        }

        public string NewName
        {
            get { return _newName; }
            set { _newName = value; }
        }
    }
}
