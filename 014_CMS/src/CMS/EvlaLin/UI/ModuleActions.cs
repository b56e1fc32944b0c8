/*
 * Handles two action-catalog actions for the smart client: keeping a document's
 * accounting-attachment flag in step with a changed attachment list, and letting the user pick
 * documents from the case or client document store or from the local file system. The constructor
 * removes whatever implementation is registered under the SelectDocument action name. Attachment
 * changes are reduced to a storage-ID diff, and each affected storage ID is turned into a document
 * id whose flag is saved through the master session and announced as an update notification.
 * Document selection writes its results back into the target object the caller passed in.
 */
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Ui;
using CMS.Ui.Notification;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using IxmeVex.Jalravel.Interface.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace CMS.EvlaLin.UI
{
    #region Event Handlers
    public class ModuleActions
    {
        [InjectionConstructor]
        public ModuleActions([ServiceDependency] WorkItem workItem)
        {
            workItem.Services.Get<IActionCatalogService>().RemoveActionImplementation("O:Infrastructure.SelectDocument");
        }

        [ActionAttribute("O:Infrastructure.MarkDocumentHasAttachment")]
        public void MarkDocumentHasAttachment(object caller, object target)
        {
            // The target is expected to be an array whose element 0 is the old list and element 1
            // the new list; any other type makes the cast null and nothing happens.
            var parameters = target as List<AttachmentViewDataRow>[];
            if (parameters != null)
            {
                List<AttachmentViewDataRow> oldList = parameters[0];
                List<AttachmentViewDataRow> newList = parameters[1];
                // A null list counts as empty, so every entry in the other list is treated as
                // wholly added or wholly removed.
                if (oldList == null)
                    oldList = new List<AttachmentViewDataRow>();
                if (newList == null)
                    newList = new List<AttachmentViewDataRow>();
                // delete document attachment
                foreach (var delAttachment in oldList.Where(a => !newList.Any(n => n.StorageID == a.StorageID)))
                {
                    // Entries are matched only by StorageID. For example, old {A,B} and new {B,C}
                    // clear the flag for A, set it for C and leave B untouched.
                    updateDocumentHasAttachment(delAttachment.StorageID, true);
                }
                // add document attachment
                foreach (var addAttachment in newList.Where(a => !oldList.Any(n => n.StorageID == a.StorageID)))
                {
                    updateDocumentHasAttachment(addAttachment.StorageID);
                }
            }
        }

        private void updateDocumentHasAttachment(string storageID, bool deleting = false)
        {
            if (string.IsNullOrEmpty(storageID))
                return;
            // The numeric id is the last path segment before any '#'. For example, "docs/123#2"
            // becomes "docs/123", then "123", giving id 123. A non-numeric segment skips the
            // update and the notification.
            string[] arr1 = storageID.Split('#')[0].Split('/');
            // update document
            var strID = arr1[arr1.Length - 1];
            if (int.TryParse(strID, out var id))
            {
                var doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(id);
                if (doc != null)
                {
                    // The flag becomes true when adding and false when deleting. The document is
                    // saved even when it has no attribute for that role.
                    var attr = doc.GetAttributeForRole("accountingattachment");
                    if (attr != null)
                        attr.Value = !deleting;
                    DocumentMgmtSessionSingleton.MasterSession.Update(ref doc);
                }
                // The notification is sent for every parsed id, including when no document was
                // found.
                EventSinkResponse.Instance.Respond(new CMS.Ui.Notification.LocalObjectEventArgs(CMS.Business.Notification.NotificationClass.DOCUMENT, CMS.Business.Notification.NotificationType.UPDATE, doc));
            }
        }

        [ActionAttribute("O:Infrastructure.SelectDocument")]
        public void SelectDocument(object caller, object target)
        {
            // A direct cast, so the target must be a SelectDocumentTarget.
            SelectDocumentTarget selectDocumentTarget = (SelectDocumentTarget)target;
            IDDInfoDescriptor descriptor = null;
            // A matter id takes precedence over a client id. Either id is first mapped through the
            // integration service, and no mapping leaves the descriptor null.
            if (selectDocumentTarget.MatterID.HasValue)
            {
                var jalravelId = IntegrationService.GetJalravelID("Matter", selectDocumentTarget.MatterID.Value);
                if (jalravelId.HasValue)
                    descriptor = DDCaseMgmtSession.Session.GetCaseDescriptorById(jalravelId.Value);
            }
            else if (selectDocumentTarget.ClientID.HasValue)
            {
                var jalravelId = IntegrationService.GetJalravelID("Client", selectDocumentTarget.ClientID.Value);
                if (jalravelId.HasValue)
                    descriptor = ClientMgmtSession.Session.GetClientDescriptor(Convert.ToInt32(jalravelId.Value));
            }
            // Without a descriptor, the local file dialog is used instead of the document store.
            if (descriptor != null)
            {
                DocumentSelectionForm docForm = new DocumentSelectionForm(descriptor, false, true, false, true, null, true, true);
                docForm.StartPosition = FormStartPosition.CenterParent;
                if (docForm.ShowDialog() != DialogResult.OK)
                    return;
                // Multiple selections are joined with ';'. FileName holds names without extension
                // and SafeFileName holds full names. StorageID gets "ID#Version" pairs appended to
                // any existing value, so ids 5 v1 and 7 v3 add "5#1;7#3".
                selectDocumentTarget.FileName = string.Join(";", docForm.SelectedDocuments.Select(d => Path.GetFileNameWithoutExtension(d.Name)).ToList());
                selectDocumentTarget.SafeFileName = string.Join(";", docForm.SelectedDocuments.Select(d => d.Name).ToList());
                selectDocumentTarget.StorageID += string.Join(";", docForm.SelectedDocuments.Select(n => n.ID + "#" + n.Version).ToList());
            }
            else
            {
                try
                {
                    var openFileDialog = new OpenFileDialog();
                    openFileDialog.Title = "Select Document";
                    openFileDialog.Multiselect = true;
                    openFileDialog.CheckFileExists = true;
                    openFileDialog.CheckPathExists = true;
                    openFileDialog.ValidateNames = false;
                    StringBuilder filter = new StringBuilder();
                    filter.Append("All files (*.*)|*.*");
                    filter.Append("|Microsoft word files (*.doc)|*.doc");
                    filter.Append("|Adobe Acrobat Document (*.pdf)|*.pdf");
                    filter.Append("|Microsoft word template files (*.dot)|*.dot");
                    filter.Append("|Rich text files (*.rtf)|*.rtf");
                    filter.Append("|Text files (*.txt)|*.txt");
                    filter.Append("|Tif files (*.tif)|*.tif");
                    filter.Append("|Jpg files (*.jpg)|*.jpg");
                    filter.Append("|Bitmap files (*.bmp)|*.bmp");
                    openFileDialog.Filter = filter.ToString();
                    // Cancelling or choosing nothing returns without touching the target. Local
                    // picks set full paths and names but never StorageID.
                    if (openFileDialog.ShowDialog() == DialogResult.Cancel || openFileDialog.FileNames.Length == 0)
                        return;
                    selectDocumentTarget.FileName = string.Join(";", openFileDialog.FileNames);
                    selectDocumentTarget.SafeFileName = string.Join(";", openFileDialog.SafeFileNames);
                }
                catch { }
            }
        }

        /// <summary>
        /// The service is looked up from the module's work item on every access rather than cached.
        /// </summary>
        private IxmeVex.Jalravel.Interface.Services.IIntegrationService IntegrationService => Module.WorkItem.Services.Get<IxmeVex.Jalravel.Interface.Services.IIntegrationService>();
    }
    #endregion
}
