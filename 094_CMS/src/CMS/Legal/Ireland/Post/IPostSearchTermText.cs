using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;

namespace CMS.Legal.Ireland.Post
{
    /// <summary>
    /// A UI part that produces query parameters for a postal search term.
    /// </summary>
    interface IPostSearchTermText
    {
        /// <summary>
        /// Fired when the ui has finished changing the search text.
        /// </summary>
        event EventHandler SearchTextChanged;

        /// <summary>
        /// Return the appropriate search query parameters for an existing (saved)
        /// search based on the type of search and how. How is from a control named like
        /// radio{type}. The type is typically a common lookup used in IS, e.g.
        /// AF, etc.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="how"></param>
        List<DDQueryParameter> SearchText(string type, string how);

        /// <summary>
        /// Is all of the search data empty. e.g. the text that appears.
        /// </summary> 
        bool IsEmpty { get; }

        /// <summary>
        /// Is how supported by this search.
        /// </summary>
        bool SupportsHow { get; }

    }
}
