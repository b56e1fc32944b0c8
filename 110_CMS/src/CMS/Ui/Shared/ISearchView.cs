/*
 * Contract for a search results view. It raises events for clicks, closing and page selection, and
 * takes calls to show results, errors, paging state and a loading panel.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Search;
using CMS.Ui.Forms;

namespace CMS.Ui.Shared
{
    /// <summary>
    /// Interface for the search tabbed page
    /// </summary>
    public interface ISearchView
    {
        event EventHandler Clicked;
        event EventHandler OnClose;
        /// <summary>
        /// displayResultAsList defaults to false when omitted.
        /// </summary>
        void DisplayResults(List<ISearchResult> results, bool displayResultAsList = false);
        void Clear();
        void ClearCurrentPage();
        void SetResultsLabelText(string text);
        event Action<string> SearchPageSelected;
        void EnableNext(bool enable);
        void EnablePrevious(bool enable);
        void DisplayError(string errorText);
        /// <summary>
        /// Write-only: the view is given a factory but exposes no getter.
        /// </summary>
        IDocumentMenuFactory DocumentMenuFactory { set; }
        
        void ShowLoadingPanel();
        void HideLoadingPanel();

        bool DisplayNextPrevLabels();

        /// <summary>
        /// Each string key maps to a pair of integers.
        /// </summary>
        void SetCategorisedSearchLabelInfo(Dictionary<string, Tuple<int, int>> info);
        
    }
}
