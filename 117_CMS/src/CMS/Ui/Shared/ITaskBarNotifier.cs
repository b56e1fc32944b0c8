/*
 * Exposes one read-only object attached to a taskbar notification.
 */
namespace CMS.Ui.Shared
{
    public interface ITaskBarNotifier
    {
        object TagObject { get; }
    }
}
