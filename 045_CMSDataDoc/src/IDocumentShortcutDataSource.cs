/*
 * Declares shortcut operations: create under a parent document, update, rename, delete, and two
 * lookups by document id. The lookups differ only in returning IDocumentInfo or
 * IDocumentShortcutInfo lists.
 */
using System.Collections.Generic;
using CMS.Business.Doc;

namespace CMS.Data.Doc
{
    public interface IDocumentShortcutDataSource
    {
        void CreateShortcut( IDocumentShortcutInfo documentShortcutInfo, IDocumentInfo parentDocInfo );
        /// <summary>
        /// Takes the info by ref, so the caller's variable may hold a replaced object afterwards.
        /// </summary>
        void UpdateShortcut( ref IDocumentInfo documentShortcutInfo );
        void RenameShortcut (int docId, string newName);
        bool DeleteShortcut( int documentId );
        List<IDocumentInfo> FindShortcuts( int documentId );
        List<IDocumentShortcutInfo> GetShortcuts(int documentId);
    }
}
