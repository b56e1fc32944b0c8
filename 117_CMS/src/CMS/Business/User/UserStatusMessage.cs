using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Business.User
{
    /// <summary>
    /// Status pushed to logged on users, running from normal use through shutdown warning to
    /// shutdown.
    /// </summary>
    public enum UserStatusMessage
    {
        Normal,
        ShutdownWarning,
        Shutdown,
        Message
    }
}
