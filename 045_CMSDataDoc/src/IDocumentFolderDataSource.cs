/*
 * Declares adding a document id to a parent folder id, and removing it.
 */
namespace CMS.Data.Doc
{
    public interface IDocumentFolderDataSource
    {        
        void AddDocument( int parentFolderId, int documentId );
        void RemoveDocument( int parentFolderId, int documentId );        
    }
}
