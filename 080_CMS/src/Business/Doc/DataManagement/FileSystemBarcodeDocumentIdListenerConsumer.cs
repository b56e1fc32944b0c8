/*
 * Links a scanned file to an existing document when one of its barcodes holds that document's
 * numeric id. Barcode strings are parsed into integers, and each id is looked up in turn as a
 * master document. The first match gets the file uploaded and imported as a linked document;
 * Consume returns true only then. A configuration flag switches the consumer on, and GetUser and
 * AdminUser share one lazily resolved user session.
 */
using System;
using System.IO;
using System.Collections.Generic;

using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Transfer;

namespace CMS.Business.Doc.DataManagement
{
    public class FileSystemBarcodeDocumentIdListenerConsumer : IFileSystemBarcodeListenerConsumer
    {
        public const string CMS_LISTENER_BARCODE_DOCUMENTID_SUPPORTED = "cms.listener.barcode.documentid.supported";
        public const bool CMS_LISTENER_BARCODE_DOCUMENTID_SUPPORTED_DEFAULT = false;

        /// <summary>
        /// Resolved on first use by whichever of AdminUser or GetUser runs first, then reused by
        /// both.
        /// </summary>
        private IUserMgmtSession userSession = null;
        /// <summary>
        /// Cached only once a lookup returns non-null, so a missing Admin user is looked up again
        /// on every access.
        /// </summary>
        private IUserInfo adminUserInfo = null;
        public IUserInfo AdminUser
        {
            get
            {
                if (this.userSession == null)
                {
                    userSession = (IUserMgmtSession)SessionResolver.Resolve(typeof(IUserMgmtSession), "UserMgmtSession");
                }

                if (this.adminUserInfo == null)
                {
                    this.adminUserInfo = userSession.GetUserByName("Admin");
                }
                return this.adminUserInfo;
            }
        }

        public FileSystemBarcodeDocumentIdListenerConsumer()
        {
        }

        public int Priority
        {
            get
            {
                return FileSystemListenerConstants.PRIORITY_LEVEL5;
            }
        }

        /// <summary>
        /// Determines if the consume is supported and should be used
        /// </summary>
        public bool IsSupported
        {
            get
            {
                // The constant default, false, is passed to the configuration lookup, so the
                // consumer is off unless the setting enables it.
                return CMSConfigurationSettings.GetConfigBoolean(CMS_LISTENER_BARCODE_DOCUMENTID_SUPPORTED, FileSystemBarcodeDocumentIdListenerConsumer.CMS_LISTENER_BARCODE_DOCUMENTID_SUPPORTED_DEFAULT);
            }
        }

        /// <summary>
        /// Determines if the consume is exclusive (if yes and consume handled then others will NOT handle
        /// the import event.
        /// </summary>
        public bool Exclusive
            => true;

        /// <summary>
        /// Consumes the file system import event which has barcode data
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="listenDirectory"></param>
        /// <param name="barcodeData"></param>
        /// <returns></returns>
        public bool Consume(string filename, string listenDirectory, List<string> barcodeData)
        {
            List<int> potentialIds = ToPotentialIds(barcodeData);
            // If no barcode parses as an integer, the method returns false before any upload or
            // lookup.
            if (potentialIds.Count == 0)
            {
                return false;
            }

            IDocumentInfo masterDocument;
            // Ids are tried in barcode order and ids with no master document are skipped. For
            // example, barcodes "abc", "42" and "17", with no document 42 but a document 17, link
            // the file to 17.
            foreach (int candidateId in potentialIds)
            {
                masterDocument = null;
                masterDocument = DocumentMgmtSessionSingleton.MasterSession.GetDocument(candidateId);
                if (masterDocument == null)
                {
                    continue;
                }

                // The upload runs only after a master is found, so unmatched ids cost no transfer.
                FileTransferClient client = new FileTransferClient();
                IFileTransferContext context = client.Upload(filename, null);

                IDocumentInfo linkedDocumentInfo = new DocumentInfo(null, true);
                // Takes the master's base name and the scanned file's extension. For example,
                // master "Contract.docx" and file "scan01.pdf" give "Contract.pdf".
                linkedDocumentInfo.Name = string.Format("{0}{1}", FileSystemLayer.GetFileNameWithoutExtension(masterDocument.Name), FileSystemLayer.GetExtension(filename));
                // FSID, InfoID and FolderID are copied from the master so the linked document
                // shares its storage and folder.
                linkedDocumentInfo.FSID = masterDocument.FSID;
                linkedDocumentInfo.InfoID = masterDocument.InfoID;
                linkedDocumentInfo.FolderID = masterDocument.FolderID;

                DocumentMgmtSessionSingleton.SiteSession.ImportLinked(ref linkedDocumentInfo, masterDocument, context, "Discovered from Document Id Barcode");
                CMSLogger.Logger.Debug(string.Format("Document {0} linked to document {1}", linkedDocumentInfo.Name, masterDocument.Name));
                // Returns after the first successful link, so any later matching ids are never
                // used.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Converts the barcode data provided into integers, any failures are ignored
        /// </summary>
        /// <param name="barcodeData"></param>
        /// <returns></returns>
        private List<int> ToPotentialIds(List<string> barcodeData)
        {
            List<int> potentialIds = new List<int>();
            foreach (string item in barcodeData)
            {
                try
                {
                    // Convert.ToInt32 turns a null entry into 0, while text such as "12.5" or a
                    // value beyond the int range throws and is skipped.
                    potentialIds.Add(Convert.ToInt32(item));
                }
                catch (System.Exception)
                {
                    // don't do anything, not all barcodes will be Ids
                }
            }
            return potentialIds;
        }

        /// <summary>
        /// Gets the user based on the specified file
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private IUserInfo GetUser(string filename)
        {
            // The candidate user name is taken from the directory that holds the file.
            string userName = FileSystemLayer.GetFileName(Path.GetDirectoryName(filename));
            if (string.IsNullOrEmpty(userName))
            {
                return this.AdminUser;
            }

            // verify the userName exists
            if (this.userSession == null)
            {
                // Same lazy resolution as in AdminUser, since this method may run before that
                // property has been read.
                this.userSession = (IUserMgmtSession)SessionResolver.Resolve(typeof(IUserMgmtSession), "UserMgmtSession");
            }
            IUserInfo userExists = this.userSession.GetUserByName(userName);

            // An unknown user name falls back to the Admin user.
            return (userExists == null) ? this.AdminUser : userExists;
        }
    }
}
