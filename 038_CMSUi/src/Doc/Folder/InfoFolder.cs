/*
 * Pairs a data-driven info descriptor with a folder info in two public fields set by the
 * constructor, with no logic of its own.
 */
using CMS.Business.DataDriven;
using CMS.Business.Doc.Folder;


namespace CMS.Ui.Doc.Folder
{
    public class InfoFolder
    {
        public InfoFolder(IDDInfoDescriptor infoDes, IFolderInfo folderInfo)
        {
            InfoDescriptor = infoDes;
            Folder = folderInfo;
        }

        public IDDInfoDescriptor InfoDescriptor = null;

        public IFolderInfo Folder = null;
    }
}
