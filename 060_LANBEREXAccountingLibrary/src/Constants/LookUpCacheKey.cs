/*
 * Defines the lookup cache key constant for journals.
 */
namespace LANBEREX.Accounting.Library.Constants
{
    class LookUpCacheKey
    {
        public const string Journal = "LANBEREX.Accounting::Journal";
    }
}
