/*
 * Defines the single search field name for entity decorators.
 */
namespace CMS.Business.Search
{
    public static class EntitySearchFields
    {
        public static readonly string DECORATOR = "decorator";
    }
}
