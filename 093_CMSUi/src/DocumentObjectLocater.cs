/*
 * Opens each document in the list in the window that owns it. A shortcut is first resolved to its
 * target, and any parent document is located before its child. The document's InfoID is then tried
 * in order as a case id, then a client id, then a document library key, and the first match
 * decides how it is shown. A document matching none of these is skipped without any message.
 */
using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Localisation;
using CMS.Business.Domain;
using CMS.Business.Security;
using CMS.Business.Util;
using CMS.Config;
using CMS.Security;
using CMS.Shared;
using CMS.Ui.DataDriven;
using CMS.Ui.Diary;
using CMS.Ui.Document;
using CMS.Ui.Navigator;
using System;
using System.Windows.Forms;
using System.Collections;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Search;
using CMS.Ui.Navigator.Client;

namespace CMS.Ui
{
    public class DocumentObjectLocater : IUiDocumentLocater, IUiObjectLocater
    {
        /// <summary>
        /// Calls itself for parent documents. Each call has its own try/catch, so a failure while
        /// locating a parent shows its own error and the outer call still goes on to the child.
        /// </summary>
        public void Locate(ArrayList infos)
        {
            try
            {
                foreach (object o in infos)
                {
                    if (o is IDocumentInfo)
                    {
                        IDocumentInfo d = o as IDocumentInfo;
                        IDocumentInfo targetDoc = d;

                        // A shortcut is replaced by the document it points to. If the master
                        // session returns null for that id, the user gets the "cannot be found"
                        // warning and the item is skipped.
                        if (d is IDocumentShortcutInfo)
                        {
                            targetDoc = DocumentMgmtSessionSingleton.MasterSession.GetDocument((d as IDocumentShortcutInfo).TargetDocumentId, null);
                        }

                        if (targetDoc == null)
                        {
                            MessageBox.Show("The document cannot be found.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }

                        // Any value other than -1 is treated as a parent id. The recursion opens
                        // the topmost ancestor first, then each child down to this document. If
                        // the parent cannot be fetched, the one-item list holds null, which fails
                        // the IDocumentInfo test and is skipped silently.
                        if (targetDoc.ParentDocumentId != -1)
                        {
                            Locate(new ArrayList { DocumentMgmtSessionSingleton.MasterSession.GetDocument(targetDoc.ParentDocumentId, null) });
                        }

                        // Cases are checked before clients and the library. Closed cases are
                        // opened through ClosedObjectUiUtil, and open ones in the document
                        // explorer with this document selected.
                        ICaseInfoDescriptor caseDesc = DDCaseMgmtSession.Session.GetCaseDescriptorById(targetDoc.InfoID);
                        if (caseDesc != null)
                        {
                            if (caseDesc.Closed)
                            {
                                ClosedObjectUiUtil.OpenClosedCase(caseDesc, targetDoc);
                            }
                            else
                            {
                                DocumentExplorerForm.ShowInstance(targetDoc.InfoID, targetDoc);
                            }

                            continue;
                        }

                        // Reached only when InfoID is not a case id.
                        IClientInfoDescriptor clientDesc = ClientMgmtSession.Session.GetClientDescriptor(targetDoc.InfoID);
                        if (clientDesc != null)
                        {
                            if (clientDesc.Closed)
                            {
                                // Closed Client is currently handled by the navigator
                                DataDrivenUiUtil.OpenClient(clientDesc);
                            }
                            else
                            {
                                DocumentExplorerForm.ShowInstance(targetDoc.InfoID, targetDoc);
                            }

                            continue;
                        }

                        // The library is the last owner tried; when the lookup returns null,
                        // nothing is opened for this document.
                        if (DocumentLibraryUtil.Instance.Session.FindByPrimaryKey(targetDoc.InfoID) != null)
                        {
                            DocumentLibraryFormPluginManager.Instance.FormManager.LocateDocument(targetDoc.InfoID, targetDoc);
                            continue;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The same text is logged with the exception and shown to the user, and the
                // remaining items are not processed.
                string message = "It was not possible to locate the document";
                CMSLogger.Logger.Error(message, ex);

                MessageBox.Show(message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }

}
