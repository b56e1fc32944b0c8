/*
 * Lets an import form be given the target folder, and read it back, through one property.
 */
using CMS.Security;
using CMS.Business.Util;
using CMS.Business.Case;
using CMS.Business.Template;
using CMS.Business.Doc;
using CMS.Ui.Doc.Folder;

using CMS.Business.DataDriven;


namespace CMS.Ui.Archive.Forms
{
    public interface IDocumentLibraryImportForm
    {
        InfoFolder Folder
        {
            set;
            get;
        }
    }
}
