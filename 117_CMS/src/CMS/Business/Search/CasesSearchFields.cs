/*
 * Field names for case entries in the search index: name, client id and name, category, instance,
 * storage and closed state.
 */
namespace CMS.Business.Search
{
    public static class CasesSearchFields
    {
        public static readonly string CASE_NAME = "Name";
        public static readonly string CLIENT_ID = "ClientID";
        public static readonly string CASE_CATEGORY = "CaseCategory";
        public static readonly string CASE_INSTANCE = "CaseInstance";
        public static readonly string STORAGE = "storage";
        public static readonly string CLOSED = "closed";
        public static readonly string CLIENT_NAME = "ClientName";
    }
}
