/*
 * Routes requests to show a document, a folder or a whole library to
 * DocumentLibraryForm.ShowInstance under the desktop MDI parent.
 */
namespace CMS.Ui
{
    using CMS.Business.DataDriven;
    using CMS.Business.Doc;
    using CMS.Business.Util;
    using CMS.Ui.Archive.Forms;
    using CMS.Ui.Desktop;
    using CMS.Ui.Search;
    using System;
    using System.Runtime.CompilerServices;

    public class DocumentLibraryFormManager : IDocumentLibraryFormManager
    {
        /// <summary>
        /// infoId is not passed on here, so the form is shown from the document alone. Any
        /// exception is logged instead of being raised to the caller.
        /// </summary>
        public void LocateDocument(int infoId, IDocumentInfo docInfo)
        {
            try
            {
                DocumentLibraryForm.ShowInstance(DesktopMdiParent.Instance.MdiParent, docInfo);
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }

        public void LocateFolder(int infoId, IFolderInfoDescriptor folderDes)
        {
            try
            {
                DocumentLibraryForm.ShowInstance(DesktopMdiParent.Instance.MdiParent, infoId, folderDes);
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }

        public void OpenLibrary(int infoId)
        {
            // Unlike the two locate methods, opening a library does not catch exceptions, so
            // failures reach the caller.
            DocumentLibraryForm.ShowInstance(DesktopMdiParent.Instance.MdiParent, infoId);
        }
    }
}
