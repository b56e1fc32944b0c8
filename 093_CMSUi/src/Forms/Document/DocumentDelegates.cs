/*
 * Delegate shapes for document and folder events; the ThreadSafe variants return bool and match
 * the signatures of IDocumentEventControl's add, update and remove methods.
 */
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;

namespace CMS.Ui.Forms.Document
{
    public delegate void DocumentEventHandler(IDocumentInfo documentInfo);

    public delegate void FolderEventHandler(IFolderInfo folderInfo);

    public delegate bool ThreadSafeDocumentMethod(IDocumentInfo documentInfo);

    public delegate bool ThreadSafeFolderMethod(IFolderInfo folderInfo);
}
