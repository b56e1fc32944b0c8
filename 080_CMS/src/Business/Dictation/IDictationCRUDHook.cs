/*
 * Hook contract with a boolean method before and after each create, update and delete of a
 * dictation item, each given the item and the acting user.
 */
using CMS.Business.User;

namespace CMS.Business.Dictation
{
    public interface IDictationCRUDHook
    {
        bool PreCreateHook(DictationInfo ddInfo, IUserInfo userInfo);

        bool PostCreateHook(DictationInfo ddInfo, IUserInfo userInfo);

        bool PreUpdateHook(DictationInfo ddInfo, IUserInfo userInfo);

        bool PostUpdateHook(DictationInfo ddInfo, IUserInfo userInfo);

        bool PreDeleteHook(DictationInfo ddInfo, IUserInfo userInfo);

        bool PostDeleteHook(DictationInfo ddInfo, IUserInfo userInfo);
    }
}
