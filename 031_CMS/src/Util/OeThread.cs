/*
 * Holds one shared integer timeout value as a compile-time constant.
 */
namespace CMS.Util
{
    public static class OeThread
    {
        public const int Timeout = 360000;
    }
}
