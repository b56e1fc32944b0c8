/*
 * Holds the field names, configuration keys, sort choices and Lucene query-syntax characters
 * shared by the search code.
 */
namespace CMS.Business.Search
{
    public class SearchConstants
	{
        /// <summary>
        /// An empty array, so no word is listed as a stop word.
        /// </summary>
        public static readonly string[] STOP_WORDS = new string[0];

        public static readonly string TAG_ID = "TAGID";
        public static readonly string DOCUMENT_NAME = "DocumentName";
        public static readonly string CONTENT = "Content";
        public static readonly string VERSION = "VERSION";

		public static readonly string MAX_CLAUSE_KEY = "cms.index.maxclause";
		public static readonly string INDEX_WAIT_TIME_KEY = "cms.index.wait.time";
		public static readonly string ALLOW_LEADING_WILDCARD_KEY = "cms.index.allowleadingwildcard";
		public static readonly string FRAGMENT_SIZE_KEY = "cms.index.fragment.size";

        public enum SortCriteria { SortByRelevancy, SortByLastUpdateDescending, SortByLastUpdateAscending, SortByNameDescending, SortByNameAscending };

        /// <summary>
        /// Lucene query-syntax operators, including the two-character "&amp;&amp;" and "||", that
        /// carry special meaning in query text.
        /// </summary>
        public static string[] RESERVED_CHARACTERS = new string[] { "\"", "+", "-", "&&", "||", "!", "(", ")", "[", "]", "^", "~", "*", "?", ":", "\\" };

        public static readonly string SEARCH_VERSION = "2";
	}
}
