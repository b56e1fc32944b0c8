/*
 * Offers a menu command that shows the deleted documents of one library. It is enabled for users
 * holding the Administrator or Template Administrator role. Clicking fetches the library's deleted
 * documents from the master document session and reports an empty recycle bin when there are none.
 * Otherwise it pairs each document with its folder path and hands that map to the recycle bin
 * form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Localisation;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;

namespace CMS.Ui.Archive.MenuCommands
{
    public class RecycleBinLibraryMenuCommand : CMSMenuCommand
    {
        IDocumentLibraryInfoDescriptor libraryDes = null;
        public RecycleBinLibraryMenuCommand(IDocumentLibraryInfoDescriptor libraryDes)
        {
            this.libraryDes = libraryDes;
            Text = "Recycle Bin";
            Enabled = Authentication.Instance.LoggedOnUser.HasRole("Administrator")
                || Authentication.Instance.LoggedOnUser.HasRole("Template Administrator");

           
        }


        protected override void OnClick(EventArgs e)
        {
            // The master session is used through its delete-aware interface, and the library ID is
            // passed as a one-element list.
            IDeleteDocumentMgmtSession session = DocumentMgmtSessionSingleton.MasterSession as IDeleteDocumentMgmtSession;
            List<IDocumentInfo> list 
                = session.GetDeleted(new List<int>() { libraryDes.ID });
            if (list.Count == 0)
            {
                MessageBox.Show(string.Format("The Recycle Bin is Empty"),
                    DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Dictionary<IDocumentInfo, IFolderPath> folderPaths = new Dictionary<IDocumentInfo, IFolderPath>();
            // Folder paths are looked up once per folder ID. For example, five deleted documents
            // from two folders cost two GetFolderPath calls, and documents in the same folder
            // share one path object.
            Dictionary<int, IFolderPath> mapOfIdVsFolderPath = new Dictionary<int, IFolderPath>();
            foreach (IDocumentInfo info in list)
            {
                if (!mapOfIdVsFolderPath.ContainsKey(info.FolderID))
                {
                    mapOfIdVsFolderPath[info.FolderID] = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(info.FolderID);
                }
                folderPaths[info] = mapOfIdVsFolderPath[info.FolderID];
            }            
            DocumentRecycleBinForm.ShowInstance(libraryDes.ID, libraryDes.Name,
                libraryDes.ModelId, folderPaths);
           
        }
    }
}
