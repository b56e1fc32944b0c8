/*
 * Defines an import hook that brings a document list into a folder under a parent form. It reports
 * by library id whether it handles that library.
 */
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Ui.Doc.Folder;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Ui.Archive.Forms
{
    // For integrating third party libraries
    public interface ILibraryImportHook
    {
        void Import(Form parent, IDDInfoDescriptor infoDes, List<IDocumentInfo> documents, IFolderInfo folder);
        bool IsSupported(int libraryId);
    }
}
