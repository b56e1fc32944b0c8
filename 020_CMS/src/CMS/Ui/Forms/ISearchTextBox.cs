using System;
using System.Collections.Generic;
using CMS.Business.Search;
using CMS.Business.DataDriven;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// An interface for a search text box.
    /// </summary>
    public interface ISearchTextBox
    {
        /// <summary>
        /// Triggered when the search text box text is searched.
        /// </summary>
        event EventHandler Search;

        /// <summary>
        /// Triggered when the search text box text is cleared.
        /// </summary>
        event EventHandler ClearSearch;

        /// <summary>
        /// Triggered when the search options are changed.
        /// </summary>
        event EventHandler OptionsChanged;

        /// <summary>
        /// Set whether to show the options button.
        /// </summary>
        bool ShowOptions { set; }

        /// <summary>
        /// Set whether to show the default search on.
        /// </summary>
        bool ShowDefaultSearchOn { set; }

        /// <summary>
        /// The search info used to get default search attributes.
        /// </summary>
        IDDInfoDescriptor SearchInfo { set; }

        /// <summary>
        /// The Search Text Box text.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Do the search.
        /// </summary>
        void DoSearch();

        /// <summary>
        /// The list of selected search types.
        /// </summary>
        List<SearchType> SelectedSearchTypes { get; }

        /// <summary>
        /// The list of selected search fields.
        /// </summary>
        ICollection<String> SelectedSearchFields { get; }
    }
}
