/*
 * Declares the session operations for document assembly. They cover reading tags from libraries or
 * documents, as objects or raw bytes, and updating tags. They also cover compiling and deleting
 * documents, adding single or merged documents to a folder with their tags, and recording or
 * listing document usage.
 */
using System.Collections.Generic;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Tag.Language;
using CMS.Business.Doc.Transfer;

namespace CMS.Business.Archive
{
    public interface IDocumentAssemblyMgmtSession
    {
        bool Ping();

        List<ITag> GetTags(List<IDocumentLibraryInfoDescriptor> libraries);
        List<ITag> GetTags(List<IDocumentInfo> documents);
        /// <summary>
        /// Byte-array counterpart of GetTags for documents; it pairs with AddDocumentRaw, which
        /// also takes its tags as bytes.
        /// </summary>
        byte[] GetTagsRaw(List<IDocumentInfo> documents);

        void UpdateTags(List<IDocumentLibraryInfoDescriptor> libraries, Dictionary<string, string> updateTags);

        bool Compile(IDocumentInfo documentInfo, IFileTransferContext ftContext, ref List<ICompilerOutput> output, bool final);

        bool Delete(IDocumentInfo documentInfo);

        List<ITag> GetAdditionalTags(ref IDataDrivenInfo info);

        IDocumentInfo AddDocument(IDocumentInfo documentInfo, int infoId, int fsId, IFolderInfoDescriptor folderDes, List<ITag> tags, int userId);
        IDocumentInfo AddDocumentRaw(IDocumentInfo documentInfo, int infoId, int fsId, IFolderInfoDescriptor folderDes, byte[] tags, int userId);
        IDocumentInfo AddMergedDocument(List<IDocumentInfo> documents, string documentName, int infoId, int fsId, IFolderInfoDescriptor folderDes, List<ITag> tags, int userId);

        List<DocumentUsage> GetUsageByDocumentId(int documentId);
        /// <summary>
        /// usage is passed by ref, so the implementation can replace the caller's record.
        /// </summary>
        bool SaveUsage(ref DocumentUsage usage);
    }
}
