using CMS.Business.DataDriven;
using CMS.Business.Doc;

namespace CMS.Ui.Search
{
    /// <summary>
    /// A plug-in that opens the document library window, on a library, a folder or a document.
    /// </summary>
    public interface IDocumentLibraryFormManager
    {
        void LocateDocument(int infoId, IDocumentInfo docInfo);

        void LocateFolder(int infoId, IFolderInfoDescriptor folderDes);

        void OpenLibrary(int infoId);
    }
}
