/*
 * Combines the five document data-source contracts into one type, and adds database validation and
 * a source name.
 */
namespace CMS.Data.Doc
{
    public interface IDocumentDataTier : 
        IDocumentDataSource, 
        IDocumentShortcutDataSource, 
        IDocumentSecurityDataSource, 
        IDocumentFolderDataSource, 
        IDocumentFollowUpDataSource
    {
        void DoDatabaseValidation();
        string SourceName { get; }
    }
}
