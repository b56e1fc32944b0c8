using System.Collections.Generic;

using CMS.Business.Search;
using CMS.Ui.Forms;

namespace CMS.Ui.Shared
{
    /// <summary>
    /// Implements ISearchView to allow a facade presenter
    /// </summary>
    public class FacadeSearchView : ISearchView
    {
        /// <summary>
        /// NonSerialized on the event's field keeps subscribers out of serialization.
        /// </summary>
        [field: System.NonSerialized]
        public event System.EventHandler OnClose;

        /// <summary>
        /// Raised when the search button is clicked
        /// </summary>
        [field: System.NonSerialized]
        public event System.EventHandler Clicked;

        /// <summary>
        /// Set the document menu factory
        /// </summary>
        public IDocumentMenuFactory DocumentMenuFactory
        {
            // The value passed in is discarded.
            set
            {
            }
        }

        /// <summary>
        /// Raised when the next or previous button was clicked
        /// </summary>
        [field: System.NonSerialized]
        public event System.Action<string> SearchPageSelected;

        /// <summary>
        /// Clear the current list
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// Clear the currently showing page
        /// </summary>
        public void ClearCurrentPage()
        {
        }

        /// <summary>
        /// Display an error text
        /// </summary>
        /// <param name="errorText">Text of the error</param>
        public void DisplayError(string errorText)
        {
        }

        /// <summary>
        /// Determines whether or not to display the next and previous controls 
        /// </summary>
        public bool DisplayNextPrevLabels()
        {
            // Always false, so a presenter using this view never shows paging controls.
            return false;
        }

        /// <summary>
        /// Display search results
        /// <param name="results">Collection of search results</param>
        /// <param name="displayResultAsList"></param>
        /// </summary>
        public void DisplayResults(List<ISearchResult> results, bool displayResultAsList)
        {
        }

        /// <summary>
        /// Enable/disable the next label control
        /// </summary>
        /// <param name="enable">Enable of disable</param>
        public void EnableNext(bool enable)
        {
        }

        /// <summary>
        /// Enable/disable the previous label control
        /// </summary>
        /// <param name="enable">Enable of disable</param>
        public void EnablePrevious(bool enable)
        {
        }

        /// <summary>
        /// Hide the loading panel
        /// </summary>
        public void HideLoadingPanel()
        {
        }

        /// <summary>
        /// Set the results label control text
        /// </summary>
        /// <param name="text">Text to set label control to</param>
        public void SetResultsLabelText(string text)
        {
        }

        /// <summary>
        /// Show the loading panel
        /// </summary>
        public void ShowLoadingPanel()
        {
        }

        public void SetCategorisedSearchLabelInfo(Dictionary<string, System.Tuple<int, int>> info)
        {
        }
    }
}
