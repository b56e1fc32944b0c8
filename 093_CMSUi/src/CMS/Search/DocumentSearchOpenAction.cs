/*
 * Opens a document search result. Explorer shows the document in its library form when its InfoID
 * is in the library cache, and otherwise in the document explorer for that info. Location hands
 * the document to DocumentObjectLocater. Properties loads the "oe.doc" entity, edits it in a modal
 * DataDrivenForm, saves it and raises an update notification. Open document fetches the document
 * and starts opening it on a separate STA thread while a modal progress window shows.
 */
using CMS.Ui;
using CMS.Business.Doc;
using CMS.Ui.Util;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Ui.Archive;
using CMS.Ui.Notification;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Search;
using System.Collections;
using System.Collections.Generic;

namespace CMS.Search
{
    public class DocumentSearchOpenAction : ISearchResultOpenAction
    {
        public void Execute(IDDInfoDescriptor oid, SearchResultOpenActionType actionType)
        {
            switch(actionType)
            {
                case SearchResultOpenActionType.EXPLORER:
                    this.OpenDocumentInExplorer(oid);
                    break;

                case SearchResultOpenActionType.LOCATION:
                    this.OpenDocumentLocation(oid);
                    break;

                case SearchResultOpenActionType.PROPERTIES:
                    // Sets the model id on the caller's descriptor object itself, not on a copy.
                    oid.ModelId = "oe.doc";
                    IDataDrivenInfo info = EntityUtil.Instance.FindByPrimaryKey("oe.doc", oid.ID);

                    // An id with no matching entity ends the action without showing a form.
                    if (info == null)
                        break;

                    DataDrivenForm form = new DataDrivenForm();
                    form.DataDrivenInfo = info;
                    form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

                    // Cancel discards the edits without saving.
                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                        break;

                    info = form.DataDrivenInfo;

                    // Update takes info by reference, and the notification below is sent only when
                    // it reports success.
                    if (!EntityUtil.Instance.Session.Update(ref info))
                        break;

                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(info.Model.ModelName, CMS.Business.Notification.NotificationType.UPDATE, info));
                    break;
                case SearchResultOpenActionType.OPEN_DOCUMENT:
                    IDocumentInfo docInfo = BusinessAdapter.Instance.Document.GetDocument(oid.ID);
                    ProgressWindow progress = new ProgressWindow();
                    progress.Text = "Opening";
                    // OpenDocuments receives this one object array: the progress window first,
                    // then the list of documents to open.
                    object[] arguments = new object[] { progress, new List<IDocumentInfo>() { docInfo } };              
                    var openDocThread = new System.Threading.Thread(ExplorerDocumentAction.Instance.OpenDocuments);
                    // Must be set before Start, because a running thread's apartment state cannot
                    // change; COM and Windows Forms work need an STA thread.
                    openDocThread.SetApartmentState(System.Threading.ApartmentState.STA);
                    openDocThread.Start(arguments);
                    // ShowDialog blocks here until the progress window closes; the worker thread
                    // holds that window in its arguments.
                    progress.ShowDialog();
                    break;
            }
        }

        private void OpenDocumentInExplorer(IDDInfoDescriptor oid)
        {
            IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(oid.ID);
            // The library cache is keyed by the document's InfoID; a hit opens the library form
            // rather than the document explorer.
            if (DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(document.InfoID))
            {                
                DocumentLibraryFormPluginManager.Instance.FormManager.LocateDocument(DocumentLibraryUtil.Instance.LibraryCache[document.InfoID].ID, document); 
            }
            else
            {
                DocumentExplorerForm.GetInstance(document.InfoID).Show();
            }
        }

        private void OpenDocumentLocation(IDDInfoDescriptor oid)
        {
            IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(oid.ID);
            DocumentObjectLocater locater = new DocumentObjectLocater();
            // The locater takes a list, so the single document is wrapped in a one-item ArrayList.
            locater.Locate(new ArrayList() { document });
        }
    }
}
