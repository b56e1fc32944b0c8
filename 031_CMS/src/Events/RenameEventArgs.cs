/*
 * Declares a serializable handler type taking a sender and RenameEventArgs.
 */
using System;

namespace CMS.Events
{
    [Serializable]
    public delegate void RenameEventHandler(object sender, RenameEventArgs e);
}
