/*
 * Defines the string keys that look up CMS settings, most paired with a constant default value.
 * The keys cover a style value, which parts of the search are switched on (cases, clients,
 * contacts, documents and their archived forms), and the sort order of the add-to-booklet list.
 */
namespace CMS.Config;

public static class SyveViaConfigKeys
{
    #region --- CSSF Search Config ---

    public const string CMS_STYLE = "cms.style";
    public const string CMS_STYLE_VALUE = "IDE2005";

    public const string SEARCH_CASES = "cms.search.cases";
    public const bool SEARCH_CASES_DEFAULT = true;

    public const string SEARCH_ARCHIVED_CASES = "cms.search.archived.cases";
    public const bool SEARCH_ARCHIVED_CASES_DEFAULT = true;

    public const string SEARCH_CLIENTS = "cms.search.clients";
    public const bool SEARCH_CLIENTS_DEFAULT = true;

    public const string SEARCH_ARCHIVED_CLIENTS = "cms.search.archived.clients";
    public const bool SEARCH_ARCHIVED_CLIENTS_DEFAULT = true;

    public const string SEARCH_CONTACTS = "cms.search.contacts";
    public const bool SEARCH_CONTACTS_DEFAULT = true;

    public const string SEARCH_DOCUMENTS = "cms.search.documents";
    /// <summary>
    /// Searching documents and archived documents defaults to off, while every other search scope
    /// here defaults to on.
    /// </summary>
    public const bool SEARCH_DOCUMENTS_DEFAULT = false;

    public const string SEARCH_ARCHIVED_DOCUMENTS = "cms.search.archived.documents";
    public const bool SEARCH_ARCHIVED_DOCUMENTS_DEFAULT = false;
    
    #endregion

    public const string CMS_ADDTOBOOKLET_LIST_ORDER_ASCENDING = "cms.addtobooklet.list.order.ascending";

    public const bool CMS_ADDTOBOOKLET_LIST_ORDER_ASCENDING_DEFAULT = true;

    public const string CMS_ADDTOBOOKLET_LIST_ORDER_SORTBY = "cms.addtobooklet.list.order.sortby";

    /// <summary>
    /// The sort-by default is plain text, unlike the boolean defaults above.
    /// </summary>
    public const string CMS_ADDTOBOOKLET_LIST_ORDER_SORTBY_DEFAULT ="DateCreated";

}
