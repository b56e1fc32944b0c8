/*
 * Lets document and folder changes reach a UI control: Invoke, IsHandleCreated and InvokeRequired
 * mirror WinForms Control, so callers can move AddDocument or RemoveFolder calls onto the
 * control's thread.
 */
using System;

using CMS.Business.Doc;
using CMS.Business.Doc.Folder;

namespace CMS.Ui.Forms.Document
{
    public interface IDocumentEventControl
    {
        /// <summary>
        /// The signature matches Control.Invoke, so a class deriving from Control already satisfies
        /// this member.
        /// </summary>
        object Invoke(Delegate method, params object[] args);

        bool IsHandleCreated { get; }

        bool InvokeRequired { get; }

        bool AddDocument(IDocumentInfo documentInfo);

        bool UpdateDocument(IDocumentInfo documentInfo);

        bool RemoveDocument(IDocumentInfo documentInfo);

        bool AddFolder(IFolderInfo folderInfo);

        bool UpdateFolder(IFolderInfo folderInfo);

        bool RemoveFolder(IFolderInfo folderInfo);
    }

    public interface IReloadEventControl
    {
        bool ReloadForm(IDocumentInfo documentInfo);
    }
}
