/*
 * Declares writing an AccessControlList for a document or for its shortcut by id. It also declares
 * reading the lists for many ids in one call, returned as a dictionary with int keys.
 */
using System.Data.SqlClient;
using System.Collections.Generic;
using CMS.Business.Security.Shared;

namespace CMS.Data.Doc
{
    public interface IDocumentSecurityDataSource
    {
        void UpdateAccessControlList( int documentId, AccessControlList acl );
        void UpdateShortcutAccessControlList( int documentId, AccessControlList acl );        
        Dictionary<int, AccessControlList> GetAccessControlLists( List<int> documentIds );        
    }
}
