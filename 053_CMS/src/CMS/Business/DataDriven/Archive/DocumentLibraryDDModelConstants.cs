/*
 * Holds the role string that identifies the document library data-driven model.
 */
namespace CMS.Business.DataDriven.Archive
{
    public static class DocumentLibraryDDModelConstants
    {
        public const string MODEL_ROLE = "documentlibrary";        
    }
}
