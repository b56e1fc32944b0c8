/*
 * Carries the matter being committed to event handlers, which can record error messages and
 * smart-part objects and can request cancellation. The constructor creates both error lists, so
 * adding to them never meets a null list.
 */
using System;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    public class MatterCommittingEventArgs : EventArgs
    {
        bool cancel;
        List<string> errorMessages;
        List<object> errorSmartParts;
        public MatterCommittingEventArgs( FormattedMatter matter )
        {
            Matter = matter;
            errorMessages = new List<string>();
            errorSmartParts = new List<object>();
        }

        public FormattedMatter Matter { get; private set; }

        public void AddErrorMessage(string message)
        {
            errorMessages.Add(message);
        }

        public void AddErrorSmartPart( object smartPart )
        {
            errorSmartParts.Add(smartPart);
        }

        /// <summary>
        /// Returns a new array on every read, so callers cannot change the stored messages.
        /// </summary>
        public string[] ErrorMessages { get { return errorMessages.ToArray(); } }

        public bool Cancel
        {
            get { return cancel; }
            set
            {
                cancel |= value; /* do not allow false to set it back once true */
            }
        }
    }
}
