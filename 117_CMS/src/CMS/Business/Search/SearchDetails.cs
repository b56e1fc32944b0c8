/*
 * Carries the parameters of one search request: the text, the SearchType options, user-defined
 * fields, the requesting user, paging and a sort attribute. Each constructor sets a larger group
 * of these. Every field it skips keeps its initializer default, because field initializers run
 * before any constructor body, wherever they sit in the class. All values can still be changed
 * through the properties afterwards, and nothing checks them for null or range.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Util;

namespace CMS.Business.Search
{
    [Serializable]
    public class SearchDetails : ISearchDetails
    {
        private List<SearchType> searchOptions = new List<SearchType>();
        public SearchDetails()
        {
        }

        public SearchDetails(
            string searchText
            , List<SearchType> searchOptions)
        {
            this.searchText = searchText;
            // This can be set to null, which replaces the empty default list.
            this.searchOptions = searchOptions;
        }

        /// <summary>
        /// Passing null for udFields replaces the empty default list with null, so readers of
        /// UserDefinedFields must allow for it.
        /// </summary>
        public SearchDetails(
            string searchText
            , List<SearchType> searchOptions
            , List<string> udFields)
        {
            this.searchText = searchText;
            this.searchOptions = searchOptions;
            this.userDefinedFields = udFields;
        }

        /// <summary>
        /// Only this constructor turns on CategorisedSearch and sets the sort attribute and user.
        /// </summary>
        public SearchDetails(
            string searchText
            , List<SearchType> searchOptions
            , List<string> udFields
            , SearchAttribute sortAttribute
            , int userId)
        {
            this.searchText = searchText;
            this.searchOptions = searchOptions;
            this.userDefinedFields = udFields;
            this.sortAttribute = sortAttribute;
            this.userId = userId;
            CategorisedSearch = true;
        }

        public List<SearchType> SearchOptions
        {
            get { return searchOptions; }
            set { searchOptions = value; }
        }

        private string searchText = string.Empty;
        public string SearchText
        {
            get { return searchText; }
            set { searchText = value; }
        }

        private List<string> userDefinedFields = new List<string>();
        public List<string> UserDefinedFields
        {
            get { return userDefinedFields; }
            set { userDefinedFields = value; }
        }

        /// <summary>
        /// The user stays InfoBase.INVALID_ID until the five-argument constructor or the setter
        /// assigns one.
        /// </summary>
        private int userId = InfoBase.INVALID_ID;
        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        /// <summary>
        /// The paging defaults are to start at 1, return 20 results per page, and stop at a cap of
        /// 1000 results.
        /// </summary>
        private int startPosition = 1;
        public int StartPosition
        {
            get { return startPosition; }
            set { startPosition = value; }
        }

        private int total = 20;
        public int Total
        {
            get { return total; }
            set { total = value; }
        }

        /// <summary>
        /// Nothing here ties MaxResults to StartPosition or Total, and each setter accepts any int,
        /// including zero or a negative value.
        /// </summary>
        private int maxResults = 1000;
        public int MaxResults
        {
            get { return maxResults; }
            set { maxResults = value; }
        }
        
        /// <summary>
        /// The default sort attribute has an empty name and the type "String". The setter also
        /// accepts null.
        /// </summary>
        private SearchAttribute sortAttribute = new SearchAttribute(string.Empty, "String");
        public SearchAttribute SortAttribute
        {
            get { return sortAttribute; }
            set { sortAttribute = value; }
        }

        /// <summary>
        /// The setter can turn this flag on or off after any constructor, so it is not limited to
        /// the five-argument constructor.
        /// </summary>
        private bool categorisedSearch = false;
        public bool CategorisedSearch
        {
            get { return categorisedSearch; }
            set { categorisedSearch = value; }
        }
    }
}
