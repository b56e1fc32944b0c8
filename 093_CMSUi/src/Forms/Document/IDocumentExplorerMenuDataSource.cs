/*
 * Supplies a document explorer menu with its info descriptor, the currently selected documents and
 * the root folder.
 */
using System.Collections.Generic;

using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;

namespace CMS.Ui.Forms.Document
{
    public interface IDocumentExplorerMenuDataSource
    {
        IDDInfoDescriptor InfoDes { get; }

        List<IDocumentInfo> SelectedDocuments { get; }

        IFolderInfo Root { get; }
    }
}
