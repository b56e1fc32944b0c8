/*
 * Keeps an editable list of attachments for the view, built from one storage ID whose last path
 * segment holds ';'-separated names. LoadAttachments fills the list and keeps a copy of it.
 * AddFilesToView and RemoveAttachment change the list. OpenAttachment downloads a row to a temp
 * folder when it has no local copy. CommitAttachmentData uploads rows that carry a local file but
 * only a container ID, rebuilds the combined storage ID from GetUri and the names, and passes the
 * old and new lists to a catalog action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class AttachmentDetailsViewPresesenter : BaseAccountingPresenter<IAttachmentDetailsView>
    {
        [ServiceDependency]
        public IStorageService StorageService { get; set; }

        /// <summary>
        /// GetUri puts this segment after its fixed scheme, so it must be set before
        /// CommitAttachmentData builds its result.
        /// </summary>
        public string _attachmentStorageLocation;
        private BindingList<AttachmentViewDataRow> attachmentList;
        private List<AttachmentViewDataRow> originalList;

        private ImageList imagelist;
        private Dictionary<string, int> imageListIndex;

        public AttachmentDetailsViewPresesenter()
        {
            this.attachmentList = new BindingList<AttachmentViewDataRow>();
            this.imagelist = new ImageList();
            this.imageListIndex = new Dictionary<string, int>();
        }

        internal void LoadAttachments(string storageId)
        {
            attachmentList = new BindingList<AttachmentViewDataRow>();

            if (!string.IsNullOrEmpty(storageId))
            {
                string[] fileNames = Path.GetFileName(storageId).Split(';');
                string rootUri = storageId.Substring(0, storageId.LastIndexOf('/') + 1);

                foreach (string name in fileNames)
                {
                    string sid = rootUri + name;

                    string docName = GetAttachmentFileName(sid);
                    if (!string.IsNullOrEmpty(docName))
                        attachmentList.Add(new AttachmentViewDataRow { DocumentName = docName, StorageID = sid});
                }

                View.UpdateData(attachmentList);
            }

            // The copy is taken even for an empty storageId, so CommitAttachmentData always has a
            // starting list to pass on.
            originalList = attachmentList.ToList();
        }

        internal void AddFilesToView(string storageID, string safeFileName, string fileName)
        {
            // The three ';' lists are matched by index. The loop runs over the fileName pieces, so
            // safeFileName needs at least as many pieces.
            string[] safeFileNames = fileName.Split(';');
            string[] storageIDs = safeFileName.Split(';');

            // Blank names are removed here. If none remain, every new row takes the whole
            // storageID as its StorageID.
            string[] dbfileNames = Path.GetFileName(storageID).Split(';').Where(s => !string.IsNullOrWhiteSpace(s)).ToArray();
            string rootUri = storageID.Substring(0, storageID.LastIndexOf('/') + 1);

            for (int i = 0; i < safeFileNames.Count(); i++)
            {
                attachmentList.Add(new AttachmentViewDataRow
                {
                    DocumentName = storageIDs[i],
                    FullFilePath = safeFileNames[i],
                    StorageID = dbfileNames.Any() ? rootUri + dbfileNames[i] : storageID
                });
            }

            View.UpdateData(attachmentList);
        }

        public void OpenAttachment(AttachmentViewDataRow attachment, bool readOnly)
        {
            if (attachment == null)
                return;

            // When the local path is missing, the file is fetched from storage into a new
            // GUID-named temp folder. The method returns quietly when the remote file does not
            // exist.
            if (!File.Exists(attachment.FullFilePath))
            {
                if (!StorageService.Exists(new Uri(attachment.StorageID)))
                    return;

                var remoteFile = StorageService.Download(new TransferRequest { Location = new Uri(attachment.StorageID) });

                string downloadPath = Path.GetFullPath(Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString()));
                string documentFileName = Path.GetFileName(attachment.DocumentName ?? string.Empty);
                if (string.IsNullOrWhiteSpace(documentFileName))
                    return;

                // Only the file-name part of DocumentName is used. The combined full path must
                // still start with the new folder, or the method returns before the folder is
                // created or any bytes are written.
                string targetPath = Path.GetFullPath(Path.Combine(downloadPath, documentFileName));
                string downloadRoot = downloadPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (!targetPath.StartsWith(downloadRoot, StringComparison.OrdinalIgnoreCase))
                    return;

                Directory.CreateDirectory(downloadPath);
                attachment.FullFilePath = targetPath;
                File.WriteAllBytes(attachment.FullFilePath, remoteFile.Data);

                if (readOnly)
                    File.SetAttributes(attachment.FullFilePath, FileAttributes.ReadOnly);
            }

            if (File.Exists(attachment.FullFilePath))
            {
                // Opens the file with the program the shell associates with it.
                Process.Start(attachment.FullFilePath);
            }
        }

        /// <summary>
        /// Returns null when the storage service reports no file at that URI.
        /// </summary>
        internal string GetAttachmentFileName(string storageId)
        {
            if (StorageService.Exists(new Uri(storageId)))
                return StorageService.GetFileName(new Uri(storageId));

            return null;
        }

        internal string CommitAttachmentData(string objectType, long? evlalinID)
        {
            string result = null;

            if (attachmentList != null && attachmentList.ToList() != originalList)
            {
                List<string> newStorageList = new List<string>();
                for (int i = 0; i < attachmentList.Count; i++)
                {
                    string documentName = attachmentList[i].DocumentName;
                    string storageId = attachmentList[i].StorageID;
                    string fileName = attachmentList[i].FullFilePath;

                    if (!string.IsNullOrWhiteSpace(fileName) && string.IsNullOrEmpty(storageId.Split('/').Last()))
                    {
                        string newuri = Upload(new Uri(storageId), documentName, fileName, objectType, evlalinID);
                        newStorageList.Add(newuri.Split('/').Last());
                    }
                    else
                        newStorageList.Add(storageId.Split('/').Last());
                }

                // Continuing the example, the result is GetUri() followed by "17;a". When the list
                // has no rows, the result is an empty string.
                if (newStorageList.Count > 0)
                    result = GetUri()?.ToString() + string.Join(";", newStorageList);
                else
                    result = string.Empty;

                // The catalog action receives the list as loaded and the list as it is now.
                var args = new List<AttachmentViewDataRow>[] { originalList, attachmentList.ToList() };
                ActionCatalog.Execute("O:Infrastructure.MarkDocumentHasAttachment", WorkItem, this, args);
            }
            return result;
        }

        internal void RemoveAttachment(AttachmentViewDataRow attachment)
        {
            attachmentList.Remove(attachment);
            View.UpdateData(attachmentList);
        }

        /// <summary>
        /// Sends null data when the local file no longer exists. Only the returned location is
        /// used.
        /// </summary>
        private string Upload(Uri container, string safeFileName, string fileName, string objectType, long? evlalinID)
        {
            var result = StorageService.Upload(new RemoteFileInfo
            {
                FileName = safeFileName,
                Location = container,
                Data = File.Exists(fileName) ? File.ReadAllBytes(fileName) : null,
                ObjectType = objectType,
                EvlaLinID = evlalinID,
                MarksAsAccountingAttachment = true
            });

            return result.Location.ToString();
        }

        /// <summary>
        /// The trailing '/' lets CommitAttachmentData append the joined names directly.
        /// </summary>
        internal Uri GetUri() => new Uri($"{"jalravel"}:///{_attachmentStorageLocation}/");
    }
}
