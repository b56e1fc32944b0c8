/*
 * Event arguments for a renderer update: a refresh kind plus the previous and new values, all set
 * by the constructor and read-only afterwards.
 */
using System;

namespace CMS.Ui.Forms
{
    public class RendererUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// Members carry explicit integer values, so each kind keeps its number if members are
        /// reordered.
        /// </summary>
        public enum EventType
        {
            NoRefresh = 0,
            FullRefresh = 1,
            AttributeRefresh = 2,
            REPORTED_ADDRESS = 3
        }

        #region Private Members
        private EventType _type = EventType.NoRefresh;
        private object _oldValue = null;
        private object _newValue = null;
        #endregion // Private Members
        #region Constructors
        /// <summary>
        /// Values are stored as given, including null.
        /// </summary>
        public RendererUpdateEventArgs(EventType type, object oldValue, object newValue)
        {
            _type = type;
            _oldValue = oldValue;
            _newValue = newValue;
        }
        #endregion // Constructors
        #region Accessors (public)
        public EventType Type
        {
            get { return _type; }
        }
        public object OldValue
        {
            get { return _oldValue; }
        }
        public object NewValue
        {
            get { return _newValue; }
        }
        #endregion // Accessors (public)
    }
}
