using System.Collections.Generic;
using CMS.Business.Search;

namespace CMS.Ui.Search
{
    /// <summary>
    /// A kind of record that the search term builder searches: its name, the TYPE its records are
    /// indexed under and its searchable fields, keyed by the label the user picks.
    /// </summary>
    public interface ISearchTermType
    {
        string Name { get; }

        string SearchType { get; }

        Dictionary<string, SearchAttribute> SearchTerms { get; }
    }
}
