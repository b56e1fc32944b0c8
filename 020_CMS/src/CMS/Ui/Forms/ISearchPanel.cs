using System;
using System.Collections.Generic;
using CMS.Business.Search;
using DevExpress.XtraTab;
using System.Drawing;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// An interface for a search panel. A search panel will be added to the user interface and will receive
    /// search criteria from the SearchPanelSearchTextBox. For advanced search panels, the Get methods will be
    /// used to get a list of all selected Search Entities and Attributes.
    /// </summary>
    public interface ISearchPanel : IPluginType
    {
        /// <summary>
        /// Whether the search panel is on or off.
        /// </summary>
        bool PanelEnabled { get; }

        /// <summary>
        /// Initialise the search panel.
        /// </summary>
        /// <param name="searchTextBox">A reference to the search text box.</param>
        void Initialise(ISearchTextBox searchTextBox);

        /// <summary>
        /// Set an existing search on the search panel.
        /// </summary>
        /// <param name="existingSearch">The existing search.</param>
        void SetSearch(String existingSearch);

        /// <summary>
        /// Get the tab page of the search panel.
        /// </summary>
        /// <returns>The tab page.</returns>
        XtraTabPage GetTabPage();

        /// <summary>
        /// A unique ID value for the plugin component
        /// </summary>
        String PluginId { get; }

        /// <summary>
        /// The tab name.
        /// </summary>
        String TabName { get; }

        /// <summary>
        /// The tooltip text for the tab.
        /// </summary>
        String TabTooltip { get; }

        /// <summary>
        /// Whether the search panel display custom search results.
        /// </summary>
        bool CustomResultsDisplay { get; }

        /// <summary>
        /// A collection of selected search entities.
        /// </summary>
        ICollection<SearchableEntityInfo> SelectedEntities { get; }

        /// <summary>
        /// A collection of selected search attributes.
        /// </summary>
        ICollection<SearchableAttributeInfo> SelectedAttributes { get; }

        /// <summary>
        /// Clear search panel data
        /// </summary>
        void Clear();

        /// <summary>
        /// The preferred size for the search panel.
        /// </summary>
        Size PreferredSize { get; }
    }
}
