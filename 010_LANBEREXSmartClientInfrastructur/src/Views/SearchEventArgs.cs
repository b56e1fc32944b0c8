using System;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Infrastructure.Library.Views
{
    /// <summary>A search asked for by a search bar: the criteria, their keyword and the page of results wanted.</summary>
    public class SearchEventArgs : EventArgs
    {
        public SearchEventArgs(SearchCriteria searchCriteria)
        {
            SearchCriteria = searchCriteria;
        }

        public SearchCriteria SearchCriteria { get; set; }

        public string SearchText
        {
            get { return SearchCriteria == null ? null : SearchCriteria.Keyword; }
        }

        public PageInfo PageInfo { get; set; }
    }

    /// <summary>The search bar's advanced search was asked for.</summary>
    public class AdvancedSearchEventArgs : EventArgs
    {
    }

    /// <summary>The checked selection of a search bar changed.</summary>
    public class CheckSelectionChangedEventArgs : EventArgs
    {
    }
}
