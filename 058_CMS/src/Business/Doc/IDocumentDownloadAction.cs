namespace CMS.Business.Doc
{
    /// <summary>
    /// Inteface must be implemented by all external actions
    /// </summary>
    public interface IDocumentDownloadAction : IDocumentDownloadActionDescriptor
    {
        /// <summary>
        /// Execut the code
        /// </summary>
        /// <param name="fsId">File sourceId</param>
        /// <param name="infoId">Document info Id</param>
        /// <param name="documentId">Document Id</param>
        /// <param name="version">Document version number</param>
        /// <param name="documentLocation">Document location</param>
        void Execute(int fsId, int infoId, int documentId, int version, string documentLocation);
    }
}
