/*
 * Field names for conflict check search entries: user, date and notes.
 */
namespace CMS.Business.Search
{
    public static class ConflictCheckSearchFields
    {
        public static readonly string USER = "user";
        public static readonly string DATE = "date";
        public static readonly string NOTES = "notes";
    }
}
