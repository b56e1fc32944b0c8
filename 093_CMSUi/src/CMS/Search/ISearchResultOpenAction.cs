/*
 * Defines an action run on a search result's descriptor, and the ways to open a result:
 * properties, explorer, location, the document itself, or the configured default.
 */
using CMS.Business.DataDriven;

namespace CMS.Search
{
    public interface ISearchResultOpenAction
    {
        void Execute(IDDInfoDescriptor oid, SearchResultOpenActionType actionType);
    }

    /// <summary>
    /// Each member has a fixed int value from 0 to 4, a string key attribute and a display
    /// description.
    /// </summary>
    public enum SearchResultOpenActionType : int
    {
        [SearchResultOpenActionTypeAttribute("PROPERTIES")]
        [System.ComponentModel.Description("Open Properties")]
        PROPERTIES = 0,
        [SearchResultOpenActionTypeAttribute("EXPLORER")]
        [System.ComponentModel.Description("Open Explorer")]
        EXPLORER = 1,
        [SearchResultOpenActionTypeAttribute("LOCATION")]
        [System.ComponentModel.Description("Open Location")]
        LOCATION = 2,
        [SearchResultOpenActionTypeAttribute("OPEN_DOCUMENT")]
        [System.ComponentModel.Description("Open Document")]
        OPEN_DOCUMENT = 3,
        [SearchResultOpenActionTypeAttribute("CONFIGURED")]
        [System.ComponentModel.Description("Use the configured setting")]
        CONFIGURED = 4
    }
}
