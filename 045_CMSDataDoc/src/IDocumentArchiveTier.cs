/*
 * Declares the contract for storing document files: upload, fetch by info object or by numeric
 * ids, move, purge, check existence and get a temporary path. Most members return strings.
 */
using CMS.Business.Doc;
using System.Collections.Generic;

namespace CMS.Data.Doc
{
    public interface IDocumentArchiveTier
    {
        string SourceName { get; }
        /// <summary>
        /// overwrite defaults to false, so callers that leave it out get a non-overwriting upload.
        /// </summary>
        string Upload( IDocumentInfo docInfo, int siteId, string fileName, bool overwrite = false );
        string Fetch( int docId );
        /// <summary>
        /// Lets a caller fetch by four separate numbers, with no IDocumentInfo needed.
        /// </summary>
        string Fetch(int fsId, int infoId, int documentId, int version);
        string Fetch( IDocumentInfo docInfo );
        string Fetch( IDocumentInfo docInfo, string extension );        
        bool MoveToSecondary( IDocumentInfo docInfo );
        List<string[]> MoveDocAndChildren(IDocumentInfo docInfo, List<IDocumentInfo> children, int newFsId, int newInfoId);
        void MoveAll(int existingFsId, int existingInfoId, int newFsId, int newInfoId);
        bool Purge( IDocumentInfo docInfo );
        bool PurgeVersion( IDocumentVersionInfo documentVersion );
        bool Exists( IDocumentInfo docInfo );
        string GenerateTempPath();
    }
}
