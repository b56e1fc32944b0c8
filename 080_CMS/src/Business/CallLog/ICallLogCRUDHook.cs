/*
 * Hook contract with a boolean method before and after each create, update and delete of a call
 * log entry, each given the entry and the acting user.
 */
using CMS.Business.User;

namespace CMS.Business.CallLog
{
    public interface ICallLogCRUDHook
    {
        bool PreCreateHook(CallLogInfo ddInfo, IUserInfo userInfo);

        bool PostCreateHook(CallLogInfo ddInfo, IUserInfo userInfo);

        bool PreUpdateHook(CallLogInfo ddInfo, IUserInfo userInfo);

        bool PostUpdateHook(CallLogInfo ddInfo, IUserInfo userInfo);

        bool PreDeleteHook(CallLogInfo ddInfo, IUserInfo userInfo);

        bool PostDeleteHook(CallLogInfo ddInfo, IUserInfo userInfo);
    }
}
