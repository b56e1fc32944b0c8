/*
 * Holds the name passed to SessionResolver when resolving the document folder management session.
 */
namespace CMS.Business.Doc.Folder
{
    public static class DocumentFolderMgmtSessionName
    {
        public static string NAME = "DocumentFolderMgmtSession";
    }
}
