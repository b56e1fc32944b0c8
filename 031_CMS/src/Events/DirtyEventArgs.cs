/*
 * Declares a serializable handler type taking a sender and DirtyEventArgs.
 */
using System;

namespace CMS.Events
{
    [Serializable]
    public delegate void DirtyEventHandler(object sender, DirtyEventArgs e);
}
