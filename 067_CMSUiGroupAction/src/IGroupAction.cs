/*
 * Contract for an action on an object for a given user, with display metadata, a support check and
 * an invocation.
 */
using CMS.Business.User;

namespace CMS.Ui.GroupAction
{
    public interface IGroupAction
    {
        string Product { get; }
        string Title { get; }
        int Group { get; }
        int Importance { get; }
        string IconName { get; }
        bool IsSupported(object obj, IUserInfo userInfo);
        /// <summary>
        /// Because obj is passed by ref, an invocation can replace the caller's object; msg must
        /// always be set.
        /// </summary>
        bool Invoke(ref object obj, IUserInfo userInfo, out string msg);
    }
}
