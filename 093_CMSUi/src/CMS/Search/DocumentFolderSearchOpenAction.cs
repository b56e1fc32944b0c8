/*
 * Opens a folder search result inside the object that contains it; the explorer and location
 * actions behave the same. OpenFolderInExplorer maps the folder id to its owning info id and tries
 * a document library, a case and a client with that id, in that order. A library locates the
 * folder in its form, and a closed case opens through ClosedObjectUiUtil. An open case or open
 * client opens the document explorer positioned on the folder, and a closed client opens its
 * client record. If nothing matches, nothing happens.
 */
using CMS.Business.DataDriven;
using CMS.Business.Doc.Folder;
using CMS.Business.DataDriven.Archive;
using CMS.Ui;
using CMS.Ui.Search;
using System.Windows.Forms;
using CMS.Ui.Archive.Beta;
using CMS.Business.Case;
using CMS.Business.Client;

namespace CMS.Search
{
    public class DocumentFolderSearchOpenAction : ISearchResultOpenAction 
    {
        public void Execute(IDDInfoDescriptor oid, SearchResultOpenActionType actionType)
        {
            
                switch(actionType)
                {
                    case SearchResultOpenActionType.EXPLORER:
                        OpenFolderInExplorer(oid);
                        break;

                    case SearchResultOpenActionType.LOCATION:
                        OpenFolderInExplorer(oid);
                        break;   
                }         
        }

        private void OpenFolderInExplorer(IDDInfoDescriptor oid)
        {
            // This info id is the one key used for the library, case and client lookups below.
            int folderInfoId = DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(oid.ID);
            IDocumentLibraryInfo library = DocumentLibraryUtil.Instance.Session.FindByPrimaryKey(folderInfoId);

            if (library != null)
            {                                
                // The folder descriptor is passed through an as cast, so it is null when oid is
                // not a folder descriptor.
                DocumentLibraryFormPluginManager.Instance.FormManager.LocateFolder(folderInfoId, oid as IFolderInfoDescriptor);                                
            }
            else
            {
                ICaseInfoDescriptor c = DDCaseMgmtSession.Session.GetCaseDescriptorById(folderInfoId);

                if (c != null)
                {
                    if (c.Closed)
                    {
                        ClosedObjectUiUtil.OpenClosedCase(c);                        
                    }
                    else
                    {
                        DocumentExplorerForm.ShowInstance(folderInfoId, oid as IFolderInfoDescriptor);
                    }
                }
                else
                {
                    IClientInfoDescriptor client = ClientMgmtSession.Session.GetClientDescriptor(folderInfoId);

                    if (client != null)
                    {
                        if (client.Closed)
                        {
                            // A closed client opens its client record instead of the document
                            // explorer.
                            CMS.Ui.DataDriven.DataDrivenUiUtil.OpenClient(client);                            
                        }
                        else
                        {
                            DocumentExplorerForm.ShowInstance(folderInfoId, oid as IFolderInfoDescriptor);
                        }
                    }
                }
            }
        }        
    }
}
