/*
 * Handles only the location action for library search results: the library is found by the result
 * id and opened in the library form manager; other actions and ids without a library do nothing.
 */
using CMS.Business.DataDriven.Archive;
using CMS.Ui.Search;
using CMS.Business.DataDriven;

namespace CMS.Search
{
    public class LibrarySearchOpenAction : ISearchResultOpenAction 
    {
        public void Execute(IDDInfoDescriptor oid, SearchResultOpenActionType actionType)
        {
            IDocumentLibraryInfo library;

            switch(actionType)
            {
                case SearchResultOpenActionType.LOCATION:
                    // The result id is used directly as the library's primary key.
                    library = DocumentLibraryUtil.Instance.Session.FindByPrimaryKey(oid.ID);

                    if (library != null)
                        DocumentLibraryFormPluginManager.Instance.FormManager.OpenLibrary(library.ID);
                    break;
            }
        }
    }
}
