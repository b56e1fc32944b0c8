/*
 * Declares how transfers start: uploads by fsId and infoId or with no arguments, downloads of a
 * document version with optional named actions or from a remote location, and the context
 * describing one transfer.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Doc.Transfer 
{
    public interface IFileTransferMgmtSession
    {
        IFileUpload Upload(int fsId, int infoId);

        IFileUpload Upload();

        IFileDownload Download(int fsId, int infoId, int documentId, int version);

        IFileDownload Download(int fsId, int infoId, int documentId, int version, List<String> downloadActions);

        List<IDocumentDownloadActionDescriptor> GetDocumentDownloadActions();

        IFileDownload Download(string remoteLocation);
    }

    /// <summary>
    /// An upload exposes this context through its FTContext property.
    /// </summary>
    public interface IFileTransferContext
    {
        int MasterSite { get; set; }
        int InfoId { get; set; }
        int FsId { get; set; }
        int DocumentId { get; set; }
        string UniqueName { get; set; }
    }
}
