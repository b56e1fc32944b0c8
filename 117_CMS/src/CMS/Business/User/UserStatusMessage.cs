using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Business.User
{
    /// <summary>
    /// Status pushed to logged on users, running from normal use through shutdown warning to
    /// shutdown. The active-users screen names them GENERIC_USER_MESSAGE (a message), USER_SHUTDOWN_MESSAGE
    /// (shut down at the time it carries) and USER_UNEXPECTED_LOGOFF_MESSAGE (logged off now).
    /// </summary>
    public enum UserStatusMessage
    {
        Normal,
        ShutdownWarning,
        Shutdown,
        Message,
        GENERIC_USER_MESSAGE = Message,
        USER_SHUTDOWN_MESSAGE = ShutdownWarning,
        USER_UNEXPECTED_LOGOFF_MESSAGE = Shutdown
    }
}
