/*
 * A cache exposes one Reset call, which takes no arguments and returns nothing.
 */
namespace CMS.Cache
{
    public interface ICacheManagement
    {
        void Reset();
    }
}
