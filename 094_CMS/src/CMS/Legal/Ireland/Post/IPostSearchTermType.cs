using System.Collections.Generic;

namespace CMS.Legal.Ireland.Post
{
    /// <summary>
    /// Implemented by classes that present UI for a list of search types
    /// that the end-user selects one of to set the type of a search term.
    /// </summary>
    public interface IPostSearchTermType
    {
        /// <summary>
        /// Gets the list of search terms indexed by the lookup name. The value is a search attribute.
        /// </summary>
        /// <value>The search terms.</value>
        Dictionary<string, SearchAttribute> SearchTerms
        {
            // The keys are lookup names, and each value is the attribute searched for that name.
            get;
        }
    }
}
