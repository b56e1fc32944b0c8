/*
 * Sends stored documents, or a message with no attachments, through whichever mail route the
 * configuration selects, after the user picks addresses gathered from a case, client or other
 * data-driven record. GetReceipients calls GetAllEmails, which walks the record's attribute graph
 * depth-first with AddInfoEmailAddresses. That walk fills a case-insensitive dictionary keyed
 * "name:address" and labels each address through GetRelationship, which reads a NodeVisit stack.
 * EnsureRecipientValueAndCreateEmail passes the chosen lists to the private EmailDocuments, which
 * picks the Domino COM route, the Groupwise manager, a background EmailSession behind a modal
 * ProgressWindow, or a mailto command. The background sessions download, convert, encrypt and zip
 * files, register a conversation Guid with MailItemUtil, call OutlookCOMManager.SendMail and
 * delete the temporary files they made. The signature helpers count signer tags to size and check
 * the ordering form used by GetRecipientsDocuSign.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Diagnostics;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Forms;
using CMS.Ui.Doc;
using CMS.Ui.Util;
using System.ComponentModel;
using CMS.Business.User;
using CMS.Config;
using CMS.Ui.Forms.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Impl;
using CMS.Business.DataDriven;
using CMS.Business.Client;
using CMS.Business.Archive;
using System.Collections;
using CMS.Utility.Aspose;
using CMS.Ui.Doc.Controller;
using CMS.Business.Domain;
using System.Runtime.InteropServices;
using ICSharpCode.SharpZipLib.Zip;
using CMS.Business.Exceptions;
using CMS.Business.Relations;
using CMS.Ui.Office.AddIns;
using System.Runtime.Serialization;
using System.Reflection;
using System.Text.RegularExpressions;
using CMS.Archive;
using CMS.Util;
using System.Xml.Linq;

namespace CMS.Ui.Controller
{
    /// <summary>
    /// Reached only through the Instance property. Each GetAllEmails call assigns a new dictionary
    /// to the emails field, so a dictionary returned by an earlier call is not changed by a later
    /// one.
    /// </summary>
    public class EmailController
    {

        #region constants

        /// <summary>
        /// Backing field for Instance. It stays null until that property is first read, and the
        /// getter then creates the object.
        /// </summary>
        private static EmailController instance = null;

        /// <summary>
        /// Fallback pattern, used when the "cms.email.regex.expression" setting is absent. It
        /// matches a local part of word characters and the listed symbols, optionally split by
        /// dots, then "@". After that comes either dotted labels ending in letters or a numeric
        /// dotted form, anchored at the end with \z. Callers trim trailing punctuation before
        /// matching.
        /// </summary>
        private static string EmailExpression = @"^[\w!#$%&'*+\-/=?\^_`{|}~]+(\.[\w!#$%&'*+\-/=?\^_`{|}~]+)*@((([\w]+([-\w]*[\w]+)*\.)+[a-zA-Z]+)|((([01]?[0-9]{1,2}|2[0-4][0-9]|25[0-5]).){3}[01]?[0-9]{1,2}|2[0-4][0-9]|25[0-5]))\z";

        /// <summary>
        /// Static list shared by every caller and thread. Any word whose Regex.Match call threw,
        /// for example by exceeding the two-second timeout, is added here so later scans skip it at
        /// once. Nothing in this class removes entries, so they last for the life of the process.
        /// </summary>
        private static List<string> BadEmails = new List<string>();

        /// <summary>
        /// Holds the dictionary built by the latest GetAllEmails call, keyed "name:address" without
        /// regard to case.
        /// </summary>
        private Dictionary<string, EmailDetails> emails;

        /// <summary>
        /// Each worker method takes a single object so it can be queued with
        /// ThreadPool.QueueUserWorkItem, and unpacks an object[] whose positions are a contract
        /// with the EmailController methods that build it. Sent is written by the worker and read
        /// by the caller only after the wait handle fires or the ProgressWindow closes.
        /// </summary>
        public class EmailSession
        {

            #region "properties"
            /// <summary>
            /// Stays false until a SendMail call returns without throwing. A new session therefore
            /// reports false after any cancel or failure.
            /// </summary>
            private bool sent = false;
            public bool Sent
            {
                get { return sent; }
                set { sent = value; }
            }
            #endregion


            #region "methods"
            /// <summary>
            /// Expects [0] folder, [1] to, [2] cc, [3] bcc, [4] subject and an optional [5]
            /// descriptor. A missing array or a null folder returns at once and leaves Sent false.
            /// </summary>
            public void EmailWithoutDocuments(object threadState)
            {
                object[] args = threadState as object[];
                if (args == null)
                {
                    return;
                }

                IFolderInfo folder = args[0] as IFolderInfo;
                List<string> to = (List<string>)args[1];
                List<string> cc = (List<string>)args[2];
                List<string> bcc = (List<string>)args[3];
                string emailSubject = args[4] as string;
                // Position 5 is read only when present, so a five-element array is also accepted.
                IDDInfoDescriptor infoDes = args.Length > 5 ? args[5] as IDDInfoDescriptor : null;

                if (folder == null)
                {
                    return;
                }

                try
                {
                    // The conversation is filed against the descriptor's ID when one is given,
                    // otherwise against the folder's ID. For example, descriptor 42 with folder 7
                    // looks up the root folders of 42.
                    System.Guid uuid = this.AddConversationGuidWithoutDocuments(infoDes != null ? infoDes.ID : folder.ID);

                    // No attachments and an empty body are sent; only recipients, subject and the
                    // conversation Guid are supplied.
                    OutlookCOMManager.Instance.SendMail(null, to, cc, bcc, emailSubject, string.Empty, uuid);
                    this.sent = true;
                }
                catch (Exception ex)
                {
                    this.sent = false;

                    CMS.Business.Util.CMSLogger.Logger.Error(ex);
                    // An error whose text contains "Unable to complete the operation" is logged
                    // but not shown. Any other error also raises the stop box. Sent is false in
                    // both cases.
                    if (ex.ToString().IndexOf("Unable to complete the operation") == -1)
                    {
                        MessageBox.Show(
                            "Failed to prepare the documents for Email."
                            , DomainManager.Instance.Domain + " - Email Document"
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Stop);
                    }
                }
            }

            /// <summary>
            /// Expects [0] progress callback and [1] descriptor. [2] is either a
            /// List&lt;IDocumentInfo&gt;, downloaded here, or a Dictionary mapping local path to
            /// display name. Then come [3..5] to/cc/bcc, [6] convertToPdf, [7] subject, [8]
            /// encrypt, optional [9] password and optional [10] message. The caller sits in
            /// ShowDialog on the callback's window, so the paths below call End to release it.
            /// </summary>
            public void EmailDocuments(object threadState)
            {
                object[] args = threadState as object[];
                if (args == null)
                {
                    return;
                }

                IProgressCallback progressCallback = args[0] as IProgressCallback;
                IDDInfoDescriptor infoDescriptor = args[1] as IDDInfoDescriptor;


                // Holds only the files made below by PDF conversion and encryption. The finally
                // block deletes them after SendMail has returned or failed.
                List<string> tempFilesList = new List<string>();
                try
                {
                    Dictionary<string, string> filenames = null;
                    // With a document list, each document is downloaded here and turned into a
                    // path-to-name map. This makes both input forms look the same from here on.
                    if (args[2] is List<IDocumentInfo>)
                    {
                        filenames = new Dictionary<string, string>();
                        foreach (IDocumentInfo info in (args[2] as List<IDocumentInfo>))
                        {
                            // A document whose download path does not exist on disk is skipped and
                            // gets no entry in the map.
                            string outfile = DocumentController.DownloadDocument(info, progressCallback);
                            if (!FileSystemLayer.FileExists(outfile)) continue;

                            // With this setting on, the download is copied into a fresh Guid-named
                            // temp folder as ID plus extension. For example, document 1234 named
                            // "Letter.docx" is attached as "1234.docx", while the display name
                            // stays "Letter.docx".
                            if (CMSConfigurationSettings.GetConfigBoolean("cms.email.attach.as.document.id", false))
                            {
                                string temp = FileSystemLayer.GetTempPath(Guid.NewGuid().ToString());
                                string newOutFile = string.Format("{0}{1}", info.ID, FileSystemLayer.GetExtension(info.Name));
                                temp = FileSystemLayer.CombinePaths(temp, newOutFile);
                                FileSystemLayer.FileCopy(outfile, temp);
                                CMS.Business.Util.CMSLogger.Logger.Debug(
                                    MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                                            MethodBase.GetCurrentMethod().Name +
                                            " - Created temp file '" + temp + "'");
                                outfile = temp;
                            }
                            // The indexer is used, so a path produced twice overwrites its earlier
                            // name instead of throwing.
                            filenames[outfile] = info.Name;
                        }
                    }
                    else
                    {
                        // If position 2 is neither a list nor a dictionary, filenames becomes null
                        // and the method stops at the check below.
                        filenames = args[2] as Dictionary<string, string>;
                    }
                  

                    // This is null when the caller passed a dictionary, and the
                    // conversation-registration block below is then skipped.
                    List<IDocumentInfo> documents = args[2] as List<IDocumentInfo>;
                    List<string> to = (List<string>)args[3];
                    List<string> cc = (List<string>)args[4];
                    List<string> bcc = (List<string>)args[5];
                    // These unboxing casts throw if the array is shorter or holds other types. The
                    // general catch below turns that into the failure message.
                    bool convertToPdf = (bool)args[6];
                    string emailSubject = (string)args[7];
                    bool encryptPdfs = (bool)args[8];
                    // Trailing positions are optional by length. A 9-element array gives an empty
                    // password, and a 10-element array gives an empty message.
                    string securePassword = (args.Length >= 10 ? (string)args[9] : string.Empty);
                    string emailMessage = (args.Length >= 11 ? (string)args[10] : string.Empty);

                    // A missing callback or file map ends the work before anything is sent.
                    if (progressCallback == null || filenames == null) return;
                    // The progress range runs from 0 to the number of mapped files.
                    progressCallback.Begin(0, filenames.Count);
                    Dictionary<string, string> filenamesToEmail = new Dictionary<string, string>();
                    if (filenames.Count > 0)
                    {
                        int current = 0;
                        foreach (string file in filenames.Keys)
                        {
                            // Map entries whose file has since disappeared are dropped without a
                            // message.
                            if (file == null || !FileSystemLayer.FileExists(file)) continue;

                            string displayName = filenames[file];

                            progressCallback.SetText(string.Format("Emailing '{0}'", displayName));
                            progressCallback.StepTo(current);

                            // Cancellation is checked before any conversion starts, and End is
                            // called so the waiting dialog closes.
                            if (progressCallback.IsAborting)
                            {
                                progressCallback.End();
                                return;
                            }

                            progressCallback.SetText(string.Format("Emailing '{0}'", displayName));

                            string file2Email = file;
                            // Conversion runs only when the document type manager reports
                            // ConvertToPdf for this path. If GeneratePDFFromFile returns false,
                            // the original file carries on unchanged.
                            if (convertToPdf && DocumentTypeManager.Instance.IsActionSupported(DocumentAction.ConvertToPdf, file2Email))
                            {
                                //check supported file type
                                progressCallback.SetText(string.Format("Converting '{0}'", displayName));
                                string tempPdfFile = AsposePdfHelper.Instance.GetTempFilename(file2Email);
                                bool converted = AsposePdfHelper.Instance.GeneratePDFFromFile(file2Email, tempPdfFile);
                                if (converted)
                                {
                                    CMS.Business.Util.CMSLogger.Logger.Debug(
                                        MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                                                MethodBase.GetCurrentMethod().Name +
                                                " - Created temp file '" + tempPdfFile + "'");
                                    file2Email = tempPdfFile;

                                    tempFilesList.Add(file2Email);
                                }
                                // After a conversion attempt, the attachment is named after the
                                // file actually being sent rather than the stored document name.
                                displayName = Path.GetFileName(file2Email);
                                progressCallback.SetText(string.Format("Emailing '{0}'", Path.GetFileName(file2Email)));
                            }

                            // The extension test ignores case. A freshly converted PDF and an
                            // original ".PDF" file are both encrypted when the option is set.
                            // EncryptPdf returns a new path, which is tracked for deletion.
                            if (string.Compare(FileSystemLayer.GetExtension(file2Email), ".pdf", true) == 0 && encryptPdfs)
                            {
                                //if a pdf and Encrypt PDF option is true encrypt the file before send the email
                                file2Email = AsposePdfHelper.Instance.EncryptPdf(file2Email, progressCallback, securePassword);
                                CMS.Business.Util.CMSLogger.Logger.Debug(
                                    MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                                            MethodBase.GetCurrentMethod().Name +
                                            " - Created temp file '" + file2Email + "'");
                                tempFilesList.Add(file2Email);
                            }

                            // A null path from encryption, or a cancel noticed during it, ends the
                            // session with nothing sent.
                            if (file2Email == null || progressCallback.IsAborting)
                            {
                                progressCallback.End();
                                return;
                            }
                            // Keys are the paths handed to SendMail and values are the names shown
                            // for them.
                            filenamesToEmail.Add(file2Email, displayName);
                        }
                    }

                    #region Email Start
                    // Stays Guid.Empty when no conversation is registered below, which happens for
                    // dictionary input or when no descriptor was supplied.
                    Guid uuid = Guid.Empty;
                    if (filenames.Count > 0)
                    {
                        if (documents != null)
                        {
                            // When neither save setting is on, linking is the default. Linked mode
                            // files against the first document; document mode files against that
                            // document's folder.
                            bool saveAsLinked = CMSConfigurationSettings.GetConfigBoolean("cms.email.saveaslinked", false);
                            bool saveAsDoc = CMSConfigurationSettings.GetConfigBoolean("cms.email.saveasdocument", false);

                            if (!saveAsLinked && !saveAsDoc)
                            {
                                saveAsLinked = true;
                            }

                            IDDInfoDescriptor firstInfo;
                            if (!saveAsLinked)
                            {

                                firstInfo = new FolderInfoDescriptor(DocumentFolderMgmtSessionSingleton.Instance.GetFolder(documents[0].FolderID));
                            }
                            else
                            {
                                firstInfo = new DocumentInfoDescriptor(documents[0]);
                            }
                            bool alwaysPromptForFile = CMSConfigurationSettings.GetConfigBoolean("cms.outlook.always.prompt.for.file", false);
                            // After the default above, at least one of the two flags is always
                            // true, so autoSaveMail depends only on the always-prompt setting.
                            // With both save settings false and prompting false, the result is
                            // true.
                            bool autoSaveMail = (saveAsLinked || saveAsDoc) && !alwaysPromptForFile;

                            string fileRef = string.Empty;
                            // Only case and client descriptors carry a reference; any other
                            // descriptor type leaves MailInfoRef empty.
                            if (infoDescriptor is ICaseInfoDescriptor)
                            {
                                fileRef = (infoDescriptor as ICaseInfoDescriptor).Reference;
                            }
                            else if (infoDescriptor is IClientInfoDescriptor)
                            {
                                fileRef = (infoDescriptor as IClientInfoDescriptor).Reference;
                            }

                            if (infoDescriptor != null)
                            {
                                // A new Guid is generated for each send. Its case-insensitive
                                // property table is registered with MailItemUtil before the same
                                // Guid is passed to SendMail.
                                uuid = System.Guid.NewGuid();
                                System.Collections.Generic.Dictionary<string, string> PropertyTable =
                                    new System.Collections.Generic.Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
                                PropertyTable["MailInfoId"] = Convert.ToString(firstInfo.ID);
                                PropertyTable["MailInfoType"] = firstInfo is FolderInfoDescriptor ? "Folder" : "Document";
                                PropertyTable["MailInfoRef"] = fileRef;
                                PropertyTable["MailInfoSourceID"] = infoDescriptor.ID.ToString();
                                PropertyTable["AutoSaveMail"] = Convert.ToString(autoSaveMail);
                                // The attachment IDs are the IDs of every document in the list,
                                // joined by ";" (for example "12;15;20"). They are written only
                                // when at least one file reached the send map.
                                if (filenamesToEmail.Count > 0)
                                {
                                    StringBuilder docIds = new StringBuilder();
                                    foreach (IDocumentInfo info in documents)
                                    {
                                        if (docIds.Length > 0)
                                        {
                                            docIds.Append(";");
                                        }
                                        docIds.Append(info.ID);
                                    }
                                    PropertyTable["MailInfoAttachmentIds"] = docIds.ToString();
                                }
                                PropertyTable["Print"] = bool.TrueString;
                                MailItemUtil.RegisterConversation(uuid, PropertyTable);
                            }
                        }
                    }
                    else
                    {
                        // With no files at all, the conversation is filed the same way as a
                        // message without documents, under the source's "Correspondence" root
                        // folder when one exists.
                        uuid = this.AddConversationGuidWithoutDocuments(infoDescriptor.ID);
                    }

                    // The temporary files are deleted in finally once SendMail returns, so the
                    // mail call must have finished using their paths by then.
                    OutlookCOMManager.Instance.SendMail(filenamesToEmail, to, cc, bcc, emailSubject, emailMessage, uuid);
                    this.sent = true;
                    progressCallback.End();
                    #endregion 
                }
                catch (UserCancelledException)
                {
                    // A user cancel closes the dialog with no message and leaves Sent unchanged.
                    progressCallback.End();
                    return;
                }
                catch (Exception ex)
                {
                    // Sent is only set true after SendMail returns, so reaching this catch leaves
                    // it at its earlier value.
                    CMS.Business.Util.CMSLogger.Logger.Error(ex);
                    if (ex.ToString().IndexOf("Unable to complete the operation") == -1)
                    {
                        MessageBox.Show(
                            "Failed to prepare the documents for Email."
                            , DomainManager.Instance.Domain + " - Email Document"
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Stop);
                    }
                    progressCallback.End();
                }
                finally
                {
                    // Runs on every exit, including the early returns inside the try block.
                    foreach (string file in tempFilesList)
                    {
                        FileSystemLayer.TryDeleteIfExists(file);
                    }

                }
            }

            /// <summary>
            /// Creates a Guid and registers properties that point at the source's root folder named
            /// "Correspondence" (matched without regard to case). If several roots match, the last
            /// one in the list wins. If none does, MailInfoId and MailInfoType are omitted and only
            /// the source ID, auto-save flag and Print are stored.
            /// </summary>
            private System.Guid AddConversationGuidWithoutDocuments(int infoSourceId)
            {
                System.Guid uuid = System.Guid.Empty;

                bool saveAsLinked = CMSConfigurationSettings.GetConfigBoolean("cms.email.saveaslinked", false);
                bool saveAsDoc = CMSConfigurationSettings.GetConfigBoolean("cms.email.saveasdocument", false);
                int folderId = 0;

                uuid = System.Guid.NewGuid();

                if (!saveAsLinked && !saveAsDoc)
                {
                    saveAsLinked = true;
                }

                bool alwaysPromptForFile = CMSConfigurationSettings.GetConfigBoolean("cms.outlook.always.prompt.for.file", false);
                bool autoSaveMail = (saveAsLinked || saveAsDoc) && !alwaysPromptForFile;

                // The source ID is used directly as the key for the root-folder lookup.
                List<IFolderInfo> fList = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(infoSourceId);

                foreach (IFolderInfo folder in fList)
                {
                    if (string.Compare(folder.Name, "Correspondence", true) == 0)
                    {
                        folderId = folder.ID;
                    }
                }

                Dictionary<string, string> PropertyTable = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                if (folderId != 0)
                {
                    PropertyTable["MailInfoId"] = folderId.ToString();
                    PropertyTable["MailInfoType"] = "Folder";
                }
                PropertyTable["MailInfoSourceID"] = infoSourceId.ToString();
                PropertyTable["AutoSaveMail"] = Convert.ToString(autoSaveMail);
                PropertyTable["Print"] = bool.TrueString;
                MailItemUtil.RegisterConversation(uuid, PropertyTable);

                return uuid;
            }



            /// <summary>
            /// Expects [0] callback, [1] documents, [2..4] to/cc/bcc, [5] zip name, [6] subject and
            /// [7] descriptor. The work has two phases: building the archive, then sending. Each
            /// phase calls End on its own exit paths, so the waiting dialog is always released.
            /// </summary>
            public void EmailDocumentsAsZip(object threadState)
            {
                object[] args = threadState as object[];
                if (args == null)
                {
                    return;
                }

                IProgressCallback progressCallback = args[0] as IProgressCallback;
                List<IDocumentInfo> documents = args[1] as List<IDocumentInfo>;
                List<string> to = (List<string>)args[2];
                List<string> cc = (List<string>)args[3];
                List<string> bcc = (List<string>)args[4];
                string zipFilename = (string)args[5];
                string emailSubject = (string)args[6];
                IDDInfoDescriptor infoDescriptor = args[7] as IDDInfoDescriptor;


                // Early returns close the progress window with End, so a caller blocked on
                // ShowDialog is released.
                if (progressCallback == null) return;
                if (documents == null || documents.Count == 0 || string.IsNullOrEmpty(zipFilename))
                {
                    progressCallback.End();
                    return;
                }
                progressCallback.Begin(0, documents.Count);
                Dictionary<string, string> filenamesToEmail = new Dictionary<string, string>();
                try
                {
                    // The archive is written at the top of the temp path under the name the user
                    // chose, and any earlier file of that name is removed first.
                    string zipFile = FileSystemLayer.CombinePaths(FileSystemLayer.GetTempPath(), zipFilename);
                    FileSystemLayer.TryDeleteIfExists(zipFile);
                    // SharpZipLib's ZipOutputStream wraps the created FileStream. Finish writes
                    // the archive directory, and Close then closes the underlying file.
                    ZipOutputStream oZipStream = new ZipOutputStream(File.Create(zipFile));
                    CMS.Business.Util.CMSLogger.Logger.Debug(
                        MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                                MethodBase.GetCurrentMethod().Name +
                                " - Created temp file '" + zipFile + "'");

                    int current = 0;
                    foreach (IDocumentInfo info in documents)
                    {
                        if (documents[current] == null) continue;

                        IDocumentInfo document = documents[current];
                        if (document == null) continue;

                        progressCallback.SetText(string.Format("Zipping '{0}'", document.Name));
                        // The step is reported before current is incremented, so the first
                        // document shows as step 0.
                        progressCallback.StepTo(current++);

                        if (progressCallback.IsAborting)
                        {
                            progressCallback.End();
                            return;
                        }

                        string outzipEntryName = info.Name;
                        string outfile = DocumentController.DownloadDocument(info, progressCallback);

                        // An empty download path aborts the whole archive. The thrown CMSException
                        // reaches the general catch, which shows the failure box.
                        if (string.IsNullOrEmpty(outfile))
                        {
                            progressCallback.End();
                            throw new CMSException("EmailAsZip: Failed to download file - " + info.Name);
                        }

                        FileStream fs = new FileStream(outfile, FileMode.Open, FileAccess.Read);

                        // Using a fixed size buffer here makes no noticeable difference for output
                        // but keeps a lid on memory usage.
                        byte[] buffer = new byte[64000];

                        // The entry is named ID plus extension when
                        // "cms.email.attach.as.document.id" is on, otherwise by the document's own
                        // name.
                        string newZipName = CMSConfigurationSettings.GetConfigBoolean("cms.email.attach.as.document.id", false) ? string.Format("{0}{1}", info.ID, FileSystemLayer.GetExtension(info.Name)) : info.Name;

                        ZipEntry entry = new ZipEntry(newZipName);
                        oZipStream.PutNextEntry(entry);
                        int sourceBytes;
                        // The file is copied in 64000-byte chunks. A 150000-byte file is written
                        // as 64000, 64000 and 22000 bytes, then one zero-length write from the
                        // final Read ends the loop.
                        do
                        {
                            sourceBytes = fs.Read(buffer, 0, buffer.Length);
                            oZipStream.Write(buffer, 0, sourceBytes);
                        } while (sourceBytes > 0);

                        fs.Close();
                        oZipStream.Flush();
                    }
                    oZipStream.Finish();
                    oZipStream.Close();

                    // The key is the full temp path and the value is the bare zip name shown as
                    // the attachment name.
                    filenamesToEmail.Add(zipFile, zipFilename);
                }

                catch (UserCancelledException)
                {
                    progressCallback.End();
                    return;
                }
                catch (Exception ex)
                {
                    CMS.Business.Util.CMSLogger.Logger.Error(ex);
                    // Unlike the send phase, every failure here shows the message box, with no
                    // check for "Unable to complete the operation".
                    MessageBox.Show(
                        "Failed to prepare the documents for Email."
                        , DomainManager.Instance.Domain + " - Email Document"
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Stop);
                    progressCallback.End();
                    return;
                }

                #region Email Start

                try
                {
                    // This setting defaults to true. A conversation is registered only when it is
                    // set false; otherwise uuid stays Guid.Empty. This table has no
                    // MailInfoSourceID entry.
                    bool savedAsEmail = CMSConfigurationSettings.GetConfigBoolean("cms.outlook.use.file.once.sent", true);
                    Guid uuid = Guid.Empty;
                    if (!savedAsEmail)
                    {
                        bool saveAsLinked = CMSConfigurationSettings.GetConfigBoolean("cms.email.saveaslinked", false);
                        bool saveAsDoc = CMSConfigurationSettings.GetConfigBoolean("cms.email.saveasdocument", false);

                        if (!saveAsLinked && !saveAsDoc)
                        {
                            saveAsLinked = true;
                        }

                        IDDInfoDescriptor firstInfo;
                        if (!saveAsLinked)
                        {

                            // Indexing documents[0] relies on the earlier check that the list is
                            // non-empty.
                            firstInfo = new FolderInfoDescriptor(DocumentFolderMgmtSessionSingleton.Instance.GetFolder(documents[0].FolderID));
                        }
                        else
                        {
                            firstInfo = new DocumentInfoDescriptor(documents[0]);
                        }

                        bool alwaysPromptForFile = CMSConfigurationSettings.GetConfigBoolean("cms.outlook.always.prompt.for.file", false);
                        bool autoSaveMail = (saveAsLinked || saveAsDoc) && !alwaysPromptForFile;

                        string fileRef = string.Empty;
                        if (infoDescriptor is ICaseInfoDescriptor)
                        {
                            fileRef = (infoDescriptor as ICaseInfoDescriptor).Reference;
                        }
                        else if (infoDescriptor is IClientInfoDescriptor)
                        {
                            fileRef = (infoDescriptor as IClientInfoDescriptor).Reference;
                        }

                        uuid = System.Guid.NewGuid();
                        System.Collections.Generic.Dictionary<string, string> PropertyTable =
                            new System.Collections.Generic.Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
                        PropertyTable["MailInfoId"] = Convert.ToString(firstInfo.ID);
                        PropertyTable["MailInfoType"] = firstInfo is FolderInfoDescriptor ? "Folder" : "Document";
                        PropertyTable["MailInfoRef"] = fileRef;
                        PropertyTable["AutoSaveMail"] = Convert.ToString(autoSaveMail);
                        // The zip was always added before this point, so the attachment IDs are
                        // always recorded here.
                        if (filenamesToEmail.Count > 0)
                        {
                            StringBuilder docIds = new StringBuilder();
                            foreach (IDocumentInfo info in documents)
                            {
                                if (docIds.Length > 0)
                                {
                                    docIds.Append(";");
                                }
                                docIds.Append(info.ID);
                            }
                            PropertyTable["MailInfoAttachmentIds"] = docIds.ToString();
                        }
                        PropertyTable["Print"] = bool.TrueString;
                        MailItemUtil.RegisterConversation(uuid, PropertyTable);
                    }

                    OutlookCOMManager.Instance.SendMail(filenamesToEmail, to, cc, bcc, emailSubject, string.Empty, uuid);

                    sent = true;
                }
                catch (Exception ex)
                {
                    sent = false;
                    // Here the log entry is written only when the message box is shown; errors
                    // filtered out by the text check are not logged.
                    if (ex.ToString().IndexOf("Unable to complete the operation") == -1)
                    {
                        CMS.Business.Util.CMSLogger.Logger.Error(ex);
                        MessageBox.Show(
                            "Failed to prepare the documents for Email."
                            , DomainManager.Instance.Domain + " - Email Document"
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Stop);
                    }
                }
                finally
                {
                    // End in finally releases the caller's ShowDialog whether or not sending
                    // succeeded.
                    progressCallback.End();
                }

                #endregion
            }
            #endregion
        }
        #endregion


        #region Contructors

        /// <summary>
        /// The private constructor makes Instance the only way to get an object.
        /// </summary>
        private EmailController()
        {
        }

        #endregion

        public static EmailController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EmailController();
                }
                return instance;
            }
        }

        /// <summary>
        /// These are the categories NodeVisit.KnownType returns and GetRelationship switches on.
        /// MATTER comes from the case interface, most others from model IDs through
        /// knownModelArray, and NONE covers everything else.
        /// </summary>
        internal enum KnownSourceType
        {
            MATTER,
            CLIENT,
            PARTY,
            USER,
            CONTACT,
            CONTACT_CONTEXT,
            DIVISION,
            FIRM,
            NONE
        }

        /// <summary>
        /// GetDecorators casts loop indexes 0..3 to this enum, so the values must stay contiguous
        /// from zero. Each Description text is the attribute name searched for on a record.
        /// </summary>
        internal enum Roles
        {
            [Description("Relationship")]
            Relationship = 0,
            [Description("Acting For")]
            ActingFor = 1,
            [Description("Business Types")]
            BussinessTypes = 2,
            [Description("Roles")]
            Roles = 3
        }

        /// <summary>
        /// A new dictionary is built on every read. KnownType compares each key with
        /// OrdinalIgnoreCase rather than using the dictionary's lookup. Both "oe.client" and the
        /// CLIENT entity map to CLIENT.
        /// </summary>
        internal static Dictionary<string, KnownSourceType> knownModelArray
        {
            get
            {
                return new Dictionary<string, KnownSourceType> {
                {KnownDataDrivenEntities.USER, KnownSourceType.USER},
                {KnownDataDrivenEntities.CLIENT, KnownSourceType.CLIENT},
                {"oe.client", KnownSourceType.CLIENT},
                {KnownDataDrivenEntities.CONTACT, KnownSourceType.CONTACT},
                {KnownDataDrivenEntities.CONTACT_CONTEXT, KnownSourceType.CONTACT_CONTEXT},
                {KnownDataDrivenEntities.PARTY, KnownSourceType.PARTY},
                {KnownDataDrivenEntities.FIRM, KnownSourceType.FIRM},
                {KnownDataDrivenEntities.DIVISION, KnownSourceType.DIVISION}
            };
            }
        }

        /// <summary>
        /// Returns true when the user cancels the picker and on the Groupwise route. On the
        /// threaded route it returns the session's Sent flag. With a null descriptor no picker is
        /// shown and the lists stay empty.
        /// </summary>
        public bool EmailWithoutDocuments(IDDInfoDescriptor infoDes, CMS.Business.Doc.Folder.IFolderInfo folderInfo, string emailSubject)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                List<string> to = new List<string>();
                List<string> cc = new List<string>();
                List<string> bcc = new List<string>();

                if (infoDes != null)
                {
                    // GetReceipients returns false here only when the picker is cancelled. That is
                    // treated as a non-error and reported as true.
                    if (!GetReceipients(infoDes, ref to, ref cc, ref bcc))
                    {
                        return true;
                    }
                }
                // The Groupwise route gets one merged recipient array; the folder and subject are
                // not passed to it.
                if (CMSConfigurationSettings.GetConfigBoolean(GroupwiseEmailManager.GROUPWISE_EMAIL_ENABLED, false))
                {
                    #region Email With Warning

                    List<string> allEmailRecipients = new List<string>();
                    allEmailRecipients.AddRange(to);
                    allEmailRecipients.AddRange(cc);
                    allEmailRecipients.AddRange(bcc);

                    new GroupwiseEmailManager().SendMail(allEmailRecipients.ToArray());

                    #endregion
                }
                else
                {
                    #region Email Thru Thread

                    // The element order must match EmailSession.EmailWithoutDocuments positions 0
                    // to 5.
                    Object[] objParams = new Object[]{
                    folderInfo, 
                    to, cc, bcc, emailSubject, infoDes};
                    EmailSession emailSession = new EmailSession();
                    using (ManualResetEvent done = new ManualResetEvent(false))
                    {
                        // Setting the event in finally means WaitOne is released even if the
                        // worker throws.
                        ThreadPool.QueueUserWorkItem(delegate (object state)
                        {
                            try { emailSession.EmailWithoutDocuments(state); }
                            finally { done.Set(); }
                        }, objParams);
                        // The session is awaited, so Sent is read after it has run.
                        done.WaitOne();
                    }
                    return emailSession.Sent;
                    #endregion
                }

                return true;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Files are attached as they are (convertToPdf is false). A caller-supplied to list is
        /// used whenever it holds a non-blank entry.
        /// </summary>
        public bool EmailDocuments(IDDInfoDescriptor infoDes, List<IDocumentInfo> documents, string emailSubject, bool encryptPdfs, string emailMessage = "", List<string> to = null)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                return EnsureRecipientValueAndCreateEmail(infoDes, documents, false, emailSubject, encryptPdfs, emailMessage, "", to);

            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Create a zip and email a collection of Documents as an Attachment
        /// </summary>
        /// <param name="documents"></param>
        /// <returns></returns>
        public bool EmailAsZip(IDDInfoDescriptor infoDes, List<IDocumentInfo> documents, string emailSubject)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // When the mailto format is configured, zipping is refused with a message and
                // false is returned.
                if (!CMSConfigurationSettings.GetConfigBoolean("cms.sendMailFormat.mailto", false))
                {
                    #region Email Thru Thread

                    string zipFilename = "Zipped Documents";
                    CMS.Ui.Controls.Archive.Util.RenameDocumentNameSelectorDialog renameFolderSelector = new CMS.Ui.Controls.Archive.Util.RenameDocumentNameSelectorDialog();

                    // The dialog is prefilled with "Zipped Documents.zip". The returned name
                    // becomes both the temp file name and the attachment name, and cancelling
                    // returns true.
                    renameFolderSelector.DocumentName = zipFilename + ".zip";
                    DialogResult dlgResult = renameFolderSelector.ShowDialog();
                    if (dlgResult != DialogResult.OK)
                    {
                        return true;
                    }

                    zipFilename = renameFolderSelector.DocumentName;

                    List<string> to = new List<string>();
                    List<string> cc = new List<string>();
                    List<string> bcc = new List<string>();

                    // With no descriptor supplied, the first document's InfoID is used to find
                    // recipients.
                    infoDes = infoDes ?? (documents != null && documents.Count > 0 ? documents[0].InfoID.ToDescriptor() : null);
                    if (infoDes != null)
                    {
                        if (!GetReceipients(infoDes, ref to, ref cc, ref bcc))
                        {
                            return true;
                        }
                    }

                    // The ProgressWindow serves both as the worker's progress callback at position
                    // 0 and as the modal dialog. The worker is queued before ShowDialog, which
                    // returns once the worker calls End.
                    ProgressWindow window = new ProgressWindow();
                    window.TimesheetCase = infoDes as ICaseInfoDescriptor;
                    window.Text = "Zipping and Emailing";
                    object[] objParams = new object[]{
                    window, documents, to, cc, bcc, zipFilename, emailSubject, infoDes};
                    EmailSession emailSession = new EmailSession();
                    ThreadPool.QueueUserWorkItem(new WaitCallback(emailSession.EmailDocumentsAsZip), objParams);
                    window.ShowDialog();
                    return emailSession.Sent;

                    #endregion
                }
                else
                {
                    #region Email with Warning

                    MessageBox.Show("Emailing as zip is currently not supported at this time.");
                    return false;
                    #endregion
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Email Selected Documents
        /// </summary>
        /// <param name="infoDes"></param>
        /// <returns></returns>
        public bool EmailDocumentsAsPdf(IDDInfoDescriptor infoDes, List<IDocumentInfo> documents, bool encrypt, string subject)
        {
            try
            {
                string securePassword = "";
                #region Password from Case Type

                // A password is looked up only when encrypting. For a case, the case's "Secure
                // Password" attribute is tried first, then the client's. For a client descriptor,
                // only the client's attribute is read. If none is found, an empty string is passed
                // on.
                if (encrypt && infoDes is ICaseInfoDescriptor)
                {
                    CMS.Business.DataDriven.IDataDrivenInfo def = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseByCaseID(infoDes.ID) as CMS.Business.DataDriven.IDataDrivenInfo;
                    CMS.Business.DataDriven.IDataDrivenAttribute att = EntityUtil.GetAttribute("Secure Password", def);
                    if (att != null && att.Value != null && att.Value.ToString() != "")
                        securePassword = att.Value.ToString();

                    if (securePassword == "")
                    {
                        CMS.Business.Client.IClientInfo matterClient = CMS.Business.Client.ClientMgmtSessionSingleton.Session.GetClientByID((infoDes as ICaseInfoDescriptor).ClientId);
                        CMS.Business.DataDriven.IDataDrivenAttribute att1 = EntityUtil.GetAttribute("Secure Password", matterClient);
                        if (att1 != null && att1.Value != null && att1.Value.ToString() != "")
                            securePassword = att1.Value.ToString();
                    }
                }
                else if (encrypt && infoDes is IClientInfoDescriptor)
                {
                    CMS.Business.Client.IClientInfo client = CMS.Business.Client.ClientMgmtSessionSingleton.Session.GetClientByID(infoDes.ID);
                    CMS.Business.DataDriven.IDataDrivenAttribute att = EntityUtil.GetAttribute("Secure Password", client);
                    if (att != null && att.Value != null && att.Value.ToString() != "")
                        securePassword = att.Value.ToString();

                }
                #endregion
                Cursor.Current = Cursors.WaitCursor;


                #region Check Supported Files
                // Support is judged from each document's stored name. The session later converts
                // only supported files, so files the user agrees to send anyway go unconverted,
                // and are encrypted only if they are already PDFs.
                List<string> docsUnableToConvert = new List<string>();
                foreach (IDocumentInfo document in documents)
                {
                    if (!DocumentTypeManager.Instance.IsActionSupported(DocumentAction.ConvertToPdf, document.Name))
                    {
                        docsUnableToConvert.Add(document.Name);
                        continue;
                    }
                }

                if (docsUnableToConvert.Count > 0)
                {
                    // AppendLine before each name puts every name on its own line beneath the
                    // heading.
                    StringBuilder sb = new StringBuilder("The following files are not supported for conversion to PDF format...");
                    foreach (string doc in docsUnableToConvert)
                    {
                        sb.AppendLine("   ");
                        sb.Append(doc);
                    }
                    sb.AppendLine().AppendLine();
                    sb.AppendLine("Are you sure you want to continue ?");

                    DialogResult dlResult = MessageBox.Show(sb.ToString(), DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    // Answering No abandons the send and returns true, the same way a picker
                    // cancel does.
                    if (dlResult == DialogResult.No)
                        return true;
                }
                #endregion

               // PDF conversion is forced on, and the message body is left empty.
               return EnsureRecipientValueAndCreateEmail(infoDes, documents, true, subject, encrypt, "", securePassword);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                MessageBox.Show(
                    "Failed to Email the document(s)."
                    , DomainManager.Instance.Domain + " - Email Document"
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Stop);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// A caller's to list counts as empty when it is null, has no items, or has one blank item,
        /// so [""] still opens the picker. Only picker results fill cc and bcc; a caller-supplied
        /// list sends with empty cc and bcc. With no descriptor and no to list, all three lists go
        /// out empty.
        /// </summary>
        protected bool EnsureRecipientValueAndCreateEmail(IDDInfoDescriptor infoDes, List<IDocumentInfo> documents, bool convertToPdf, string emailSubject, bool encryptPdfs, string emailMessage = "", string securePassword = "", List<string> to = null)
        {

            List<string> to2 = new List<string>();
            List<string> cc = new List<string>();
            List<string> bcc = new List<string>();

            infoDes = infoDes ?? (documents != null && documents.Count > 0 ? documents[0].InfoID.ToDescriptor() : null);

            if (to == null || to.Count == 0 || (to.Count == 1 && string.IsNullOrWhiteSpace(to[0])))
            {

                if (infoDes != null)
                {
                    if (!GetReceipients(infoDes, ref to2, ref cc, ref bcc))
                    {
                        return true;
                    }
                    to = to2;
                }
            }
            return EmailDocuments(infoDes, documents, convertToPdf, emailSubject, encryptPdfs, emailMessage, securePassword, to, cc, bcc);
        }

        /// <summary>
        /// Routes in a fixed order: "cms.sendMailWithLotus", then Groupwise, then the threaded
        /// session unless "cms.sendMailFormat.mailto" is set, and finally mailto. The first two
        /// routes return true whatever happens inside them.
        /// </summary>
        private bool EmailDocuments (IDDInfoDescriptor infoDes, List<IDocumentInfo> documents, bool convertToPdf, string emailSubject, bool encryptPdfs, string emailMessage, string securePassword, List<string> to, List<string> cc, List<string> bcc)
        {
            // The merged list serves the Domino, Groupwise and mailto routes; the threaded route
            // keeps to, cc and bcc separate.
            List<string> allEmailRecipients = new List<string>();
            allEmailRecipients.AddRange(to);
            allEmailRecipients.AddRange(cc);
            allEmailRecipients.AddRange(bcc);
            // if Lotus Notes Email
            if (CMSConfigurationSettings.GetConfigBoolean("cms.sendMailWithLotus", false))
            {
                #region Lotus Notes

                // notesDB is the "cms.LotusNotesDB" setting followed directly by "mail\" and the
                // logged-on user name, so the setting needs its own trailing separator.
                string userName = Authentication.Instance.LoggedOnUser.Name;
                string notesServer = CMSConfigurationSettings.GetConfigString("cms.LotusNotesDB", "");
                string dbName = "mail/" + userName;
                string url = "mail\\" + userName;
                string notesDB = notesServer + url;
                string lotusServer = CMSConfigurationSettings.GetConfigString("cms.LotusNotesServer", "");
                string password = CMSConfigurationSettings.GetConfigString("cms.LotusNotesPassword", "");

                // The COM class is found by its CLSID, created through Activator, and initialised
                // with the configured password before any database is opened.
                Type objNotesSession = Type.GetTypeFromCLSID(new Guid("29131539-2EED-1069-BF5D-00DD011186B7"));
                Domino.NotesSession notesSession = (Domino.NotesSession)Activator.CreateInstance(objNotesSession);
                notesSession.Initialize(password);
                Domino.NotesDatabase db;
                if (lotusServer != string.Empty)
                {
                    db = notesSession.GetDatabase(lotusServer, dbName, false);
                }
                db = notesSession.GetDatabase(string.Empty, notesDB, false);
                Domino.NotesDocument emailDoc = db.CreateDocument();
                // The new document gets the Memo form, the merged recipients and an empty subject.
                // Attachments go into the rich-text item named "body".
                emailDoc.ReplaceItemValue("Form", "Memo");
                emailDoc.ReplaceItemValue("SentTo", allEmailRecipients.ToArray());
                emailDoc.ReplaceItemValue("Subject", string.Empty);
                Domino.NotesRichTextItem body = emailDoc.CreateRichTextItem("body");

                /// Track all tempfiles in a list of strings.  We will delete
                /// them in a finally clause just like we would any other
                /// disposable object.
                List<string> tempFilesList = new List<string>();
                try
                {
                    foreach (IDocumentInfo document in documents)
                    {
                        // Downloads here pass a null progress callback, since this route shows no
                        // progress window.
                        string filename = DocumentController.DownloadDocument(document, null);

                        if (convertToPdf && DocumentTypeManager.Instance.IsActionSupported(DocumentAction.ConvertToPdf, filename))
                        {
                            //check supported file type
                            string tempPdfFile = AsposePdfHelper.Instance.GetTempFilename(filename);
                            bool converted = AsposePdfHelper.Instance.GeneratePDFFromFile(filename, tempPdfFile);
                            if (converted)
                            {
                                CMS.Business.Util.CMSLogger.Logger.Debug(
                                    MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                                            MethodBase.GetCurrentMethod().Name +
                                            " - Created temp file '" + tempPdfFile + "'");
                                tempFilesList.Add(tempPdfFile);
                                filename = tempPdfFile;
                            }
                        }

                        if (string.Compare(FileSystemLayer.GetExtension(filename), ".pdf", true) == 0 && encryptPdfs)
                        {
                            //if a pdf and Encrypt PDF option is true encrypt the file before send the email
                            filename = AsposePdfHelper.Instance.EncryptPdf(filename, null);
                            CMS.Business.Util.CMSLogger.Logger.Debug(
                                MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                                        MethodBase.GetCurrentMethod().Name +
                                        " - Created temp file '" + filename + "'");
                            tempFilesList.Add(filename);
                        }

                        if (!string.IsNullOrEmpty(filename))
                        {
                            // Each prepared path is copied to the clipboard, with doubled
                            // backslashes reduced to single ones, and each copy replaces the
                            // previous one.
                            Clipboard.SetText(filename.Replace(@"\\", @"\"));
                            body.EmbedObject(Domino.EMBED_TYPE.EMBED_ATTACHMENT, null, filename, "Attachment");
                        }
                    }

                    string uuid = emailDoc.UniversalID;
                    // The document is saved before its NotesURL is opened with Process.Start,
                    // which hands the draft to the client that handles that URL.
                    emailDoc.Save(false, false, false);

                    if (lotusServer != string.Empty)
                    {
                        Process.Start(emailDoc.NotesURL);
                    }
                    else
                    {
                        Process.Start(emailDoc.NotesURL);
                    }

                }
                catch (Exception ex)
                {
                    // Errors are only logged; the method still returns true.
                    CMS.Business.Util.CMSLogger.Logger.Error(ex);
                }
                finally
                {
                    /// Get rid of anything we stored in the list in the try clause
                    /// here in the finally.
                    foreach (string currentFileToDelete in tempFilesList)
                    {
                        //Delete the file no matter what.
                        CMS.Business.Doc.FileSystemLayer.TryDeleteIfExists(currentFileToDelete);
                    }
                }

                #endregion
                return true;
            }
            else if (CMSConfigurationSettings.GetConfigBoolean(GroupwiseEmailManager.GROUPWISE_EMAIL_ENABLED, false))
            {
                #region Email With Warning

                // The Groupwise manager receives the documents and options along with the merged
                // recipients, and handles any preparation itself.
                new GroupwiseEmailManager().SendMail(infoDes, documents, convertToPdf, emailSubject, encryptPdfs, allEmailRecipients.ToArray());
                #endregion
                return true;

            }
            else if (!CMSConfigurationSettings.GetConfigBoolean("cms.sendMailFormat.mailto", false))
            {
                #region Email Thru Thread

                ProgressWindow window = new ProgressWindow();
                window.TimesheetCase = infoDes as ICaseInfoDescriptor;
                window.Text = "Emailing";
                // The element order must match EmailSession.EmailDocuments positions 0 to 10. The
                // array always has 11 elements, so password and message are both present, and a
                // document list is passed so the session does the downloads.
                object[] objParams = new object[]{
                    window, infoDes, documents, to, cc, bcc, convertToPdf, emailSubject, encryptPdfs, securePassword, emailMessage};
                EmailSession emailSession = new EmailSession();
                ThreadPool.QueueUserWorkItem(new WaitCallback(emailSession.EmailDocuments), objParams);
                window.ShowDialog();
                return emailSession.Sent;

                #endregion
            }
            else
            {
                #region Email Thru MailTo

                StringBuilder sb = new StringBuilder();
                sb.Append("mailto:");
                // Addresses are separated by commas.
                foreach (string addr in allEmailRecipients)
                {
                    // A comma is added only once something follows "mailto:", so the first address
                    // has none before it.
                    if (sb.Length > "mailto:".Length) sb.Append(",");
                    sb.Append(addr);
                }

                /// Track all tempfiles in a list of strings.  We will delete
                /// them in a finally clause just like we would any other
                /// disposable object.
                List<string> tempFilesList = new List<string>();
                bool ret = true;
                try
                {
                    // A mailto link cannot carry attachments. The prepared files are only placed
                    // on the clipboard, one after another.
                    foreach (IDocumentInfo document in documents)
                    {
                        string filename = DocumentController.DownloadDocument(document, null);

                        if (convertToPdf && DocumentTypeManager.Instance.IsActionSupported(DocumentAction.ConvertToPdf, filename))
                        {
                            //check supported file type
                            string tempPdfFile = AsposePdfHelper.Instance.GetTempFilename(filename);
                            bool converted = AsposePdfHelper.Instance.GeneratePDFFromFile(filename, tempPdfFile);
                            if (converted)
                            {
                                CMS.Business.Util.CMSLogger.Logger.Debug(
                                    MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                                            MethodBase.GetCurrentMethod().Name +
                                            " - Created temp file '" + tempPdfFile + "'");
                                tempFilesList.Add(tempPdfFile);
                                filename = tempPdfFile;
                            }
                        }

                        if (string.Compare(FileSystemLayer.GetExtension(filename), ".pdf", true) == 0 && encryptPdfs)
                        {
                            //if a pdf and Encrypt PDF option is true encrypt the file before send the email
                            filename = AsposePdfHelper.Instance.EncryptPdf(filename, null, securePassword);
                            CMS.Business.Util.CMSLogger.Logger.Debug(
                                MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                                        MethodBase.GetCurrentMethod().Name +
                                        " - Created temp file '" + filename + "'");
                            tempFilesList.Add(filename);
                        }

                        if (!string.IsNullOrEmpty(filename))
                        {
                            Clipboard.SetText(filename.Replace(@"\\", @"\"));
                        }
                    }

                    // The subject is escaped with Uri.EscapeDataString, so "Q3 report" becomes
                    // "Q3%20report", and a null subject becomes empty.
                    sb.Append("?subject=").Append(Uri.EscapeDataString(emailSubject ?? string.Empty));

                    // The result reports whether the command ran; any exception on this route
                    // becomes false.
                    ret = DocumentOpenHelper.ExecuteCommand(sb.ToString(), "");

                }
                catch (Exception)
                {
                    ret = false;
                }
                finally
                {
                    /// Get rid of anything we stored in the list in the try clause
                    /// here in the finally.
                    foreach (string currentFileToDelete in tempFilesList)
                    {
                        //Delete the file no matter what.
                        CMS.Business.Doc.FileSystemLayer.TryDeleteIfExists(currentFileToDelete);
                    }
                }

                return ret;
                #endregion
            }
        }

        /// <summary>
        /// get email receipients from related clients
        /// </summary>
        /// <param name="infoId"></param>
        /// <param name="to"></param>
        /// <param name="cc"></param>
        /// <param name="bcc"></param>
        /// <returns></returns>
        public bool GetReceipients(int infoId, ref List<string> to, ref List<string> cc, ref List<string> bcc)
        {
            // Turns the ID into a descriptor and delegates, so it behaves exactly like the
            // descriptor overload.
            return GetReceipients(infoId.ToDescriptor(), ref to, ref cc, ref bcc);
        }

        public Dictionary<string, EmailDetails> GetAllEmails(IDDInfoDescriptor infoDes)
        {
            // For a null descriptor a fresh empty dictionary is returned and the emails field is
            // left as it was.
            if (infoDes == null)
            {
                return new Dictionary<string, EmailDetails>();
            }
            string displayname = string.Empty;
            List<IDataDrivenInfo> infos = new List<IDataDrivenInfo>();
            // For a case, the client is walked first and then the case itself. The client's name
            // becomes the display name used in keys for addresses found at the top level.
            if (infoDes is ICaseInfoDescriptor)
            {
                IClientInfo client = CMS.Business.Client.ClientMgmtSessionSingleton.Session.GetClientByID((infoDes as ICaseInfoDescriptor).ClientId);
                if (client != null)
                {
                    displayname = client.Name;
                    infos.Add(client);
                }
                // The case is added even if the lookup returns null; the loop below skips null
                // entries.
                infos.Add(CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseByCaseID(infoDes.ID) as IDataDrivenInfo);
            }
            else if (infoDes is IClientInfoDescriptor)
            {
                IClientInfo client = CMS.Business.Client.ClientMgmtSessionSingleton.Session.GetClientByID(infoDes.ID);
                if (client != null)
                {
                    displayname = client.Name;
                    infos.Add(client);
                }
            }
            else
            {
                // Other descriptor types are loaded by model ID and record ID through the entity
                // session.
                IDataDrivenInfo info = EntityUtil.Instance.Session.FindByPrimaryKey(infoDes.ModelId, infoDes.ID);
                if (info != null)
                {
                    displayname = info.Name;
                    infos.Add(info);
                }
            }

            // OrdinalIgnoreCase makes keys that differ only in letter case collapse into one
            // entry.
            emails = new Dictionary<string, EmailDetails>(StringComparer.OrdinalIgnoreCase);
            foreach (IInfo info in infos)
            {
                if (info == null)
                {
                    continue;
                }
                // Each root gets its own stack and its own visited list. A record reachable from
                // both the client and the case is therefore walked twice, and duplicates merge
                // only through the dictionary keys.
                Stack<NodeVisit> whereAmI = new Stack<NodeVisit>();
                AddInfoEmailAddresses(ref emails, info, displayname, new List<int>(), null, ref whereAmI);
            }
            return emails;
        }

        /// <summary>
        /// Get Recipients for Documents
        /// </summary>
        /// <param name="infoDocs"></param>
        /// <param name="ccRecipients"></param>
        /// <returns></returns>
        public List<EmailDetails> GetRecipientsDocuSign(List<InfoDocument> infoDocs, ref List<EmailDetails> ccRecipients)
        {
            // Any document without a descriptor cancels with an empty result. Only the first
            // document's descriptor supplies candidate addresses.
            if (infoDocs.Any(i => i.InfoDescriptor == null))
            {
                return new List<EmailDetails>();
            }

            var emails = GetAllEmails(infoDocs.FirstOrDefault().InfoDescriptor);

            List<string> to, cc;
            List<string> names, ccNames = new List<string>();
            List<EmailDetails> recipients = new List<EmailDetails>();
            List<int?> order = new List<int?>();

            // The highest signer number across all the documents is passed to the form so it can
            // ask for that many ordered signers.
            int signersRequired = FindSignersRequired(infoDocs);

            EmailRecipientForm recipientForm = new EmailRecipientForm(signersRequired);
            recipientForm.Text = recipientForm.Text + " for " + infoDocs.Count.ToString() + " document(s).";
            recipientForm.StartPosition = FormStartPosition.CenterParent;
            recipientForm.Emails = (new List<EmailDetails>(emails.Values)).ToArray();

            if (recipientForm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return new List<EmailDetails>();
            }
            to = recipientForm.To;
            cc = recipientForm.Cc;
            names = recipientForm.Names;
            ccNames = recipientForm.CCNames;
            order = recipientForm.Order;
            // Rows with no order number are removed, so the count reflects only the numbered
            // signers.
            order.RemoveAll(o => !o.HasValue);

            bool correctSignatures = CheckSignatures(order, signersRequired);

            // The form is shown again until the number of To addresses equals the number of
            // distinct order values and CheckSignatures passes. With three signers, [3,1,2] is
            // accepted while [1,1,3] is refused. Cancelling at any point returns an empty list.
            while (to.Count != order.Distinct().ToList().Count || !correctSignatures)
            {
                MessageBox.Show("The document has " + signersRequired.ToString() + " signers. Please, specify a correct order. They cannot be repeated or empty for checked emails.",
                                DomainManager.Instance.Domain + " - Email DocuSign",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Stop);

                if (recipientForm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return new List<EmailDetails>();
                }
                to = recipientForm.To;
                cc = recipientForm.Cc;
                names = recipientForm.Names;
                ccNames = recipientForm.CCNames;

                order = recipientForm.Order;
                order.RemoveAll(o => !o.HasValue);

                correctSignatures = CheckSignatures(order, signersRequired);
            }

            // Names and order values are paired with addresses by index, which relies on the form
            // returning aligned lists.
            for (int i = 0; i < to.Count; i++)
            {
                recipients.Add(
                     new EmailDetails
                     (
                         names[i],
                         to[i],
                         new int?(order[i].Value),
                         EmailRecipientType.SIGNER
                     ));
            }

            // Cc entries are appended to the caller's list rather than replacing it, and they are
            // typed SIGNER with no order.
            for (int i = 0; i < cc.Count; i++)
            {
                ccRecipients.Add(
                     new EmailDetails
                     (
                         ccNames[i],
                         cc[i],
                         EmailRecipientType.SIGNER
                     ));
            }

            return recipients;
        }

        private bool CheckSignatures(List<int?> order, int signersRequired)
        {
            // Passes only when the order list holds exactly the numbers 1 to signersRequired, each
            // once. Both sides are compared as strings sorted the same way, so [3,1,2] against 3
            // passes and [1,2,2] fails. Zero required with an empty list passes.
            if (order.Count != signersRequired)
            {
                return false;
            }

            List<string> signersList = new List<string>();
            for (int i = 1; i < signersRequired + 1; i++)
            {
                signersList.Add(i.ToString());
            }
            List<string> orderList = order.ConvertAll(x => x.ToString());
            return signersList.OrderBy(e => e).SequenceEqual(orderList.OrderBy(e => e));
        }

        /// <summary>
        /// Finds how many signature requests each signer has in the document
        /// </summary>
        /// <param name="infoDoc">Document to search in</param>
        /// <returns>The number of signature requests per signer</returns>
        public Dictionary<string, string> FindSignatureRequests(InfoDocument infoDoc)
        {
            // The document is reloaded from the master session, and its tags come from the handler
            // registered for its file type.
            IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(infoDoc.Document.ID, null);
            List<CMS.Business.Tag.Language.ITag> tags = DocumentAssemblyFileTypeHandlerManager.Instance[doc].GetTags(doc);

            // The number of signers
            List<string> signers = tags.Where(t => t.Name.Contains(",")).Select(t => t.Name.Substring(0, t.Name.IndexOf(","))).Distinct().ToList();
            // Each signer is the distinct tag-name prefix before the first comma. The result key
            // is the text after ":" in that prefix and the value is a count of tags starting with
            // it. For example, "p:1,a", "p:1,b" and "p:2,a" give {"1":"2","2":"1"}.
            Dictionary<string, string> result = new Dictionary<string, string>();
            int tagsFound;

            foreach (string signer in signers)
            {
                tagsFound = tags.Where(t => t.Name.StartsWith(signer)).Count();
                result.Add(signer.Substring(signer.IndexOf(":") + 1), tagsFound.ToString());
            }

            return result;
        }

        /// <summary>
        /// Finds the highest number of signers for a group of documents
        /// </summary>
        /// <param name="infoDocs">Document list</param>
        /// <returns>Highest number of signers for the documents</returns>
        public int FindSignersRequired(List<InfoDocument> infoDocs)
        {
            // Only tags whose data contains both "signhere:" and "," count. The number after ":"
            // in each name prefix is parsed with int.Parse, which throws on non-numeric text. The
            // result is the maximum over all documents, so signers 1–2 in one and 1–3 in another
            // give 3, and no such tags give 0.
            int maxRequests = 0;
            int requestNumber;

            foreach (InfoDocument infoDoc in infoDocs)
            {
                IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(infoDoc.Document.ID, null);
                List<CMS.Business.Tag.Language.ITag> signatureTags = DocumentAssemblyFileTypeHandlerManager.Instance[doc].GetTags(doc).Where(t => t.Data.Contains("signhere:") && t.Data.Contains(",")).ToList();
                List<string> signersTags = signatureTags.Select(t => t.Name.Substring(0, t.Name.IndexOf(","))).Distinct().ToList();
                Dictionary<string, string> signersRequests = new Dictionary<string, string>();

                foreach (string signer in signersTags)
                {
                    requestNumber = int.Parse(signer.Substring(signer.IndexOf(":") + 1));

                    if (maxRequests < requestNumber)
                    {
                        maxRequests = requestNumber;
                    }
                }
            }
            return maxRequests;
        }

        public bool GetReceipients(CMS.Business.DataDriven.IDDInfoDescriptor infoDes, ref List<string> to, ref List<string> cc, ref List<string> bcc)
        {

            // False means stop: either there is no descriptor, or the picker was cancelled.
            if (infoDes == null)
            {
                return false;
            }

            var emails = GetAllEmails(infoDes);

            // The caller's lists are replaced with new empty ones. When no addresses are found, no
            // form is shown and true is returned with empty lists.
            to = new List<string>();
            cc = new List<string>();
            bcc = new List<string>();
            if (emails.Count != 0)
            {
                EmailRecipientForm recipientForm = new EmailRecipientForm();
                recipientForm.StartPosition = FormStartPosition.CenterParent;
                recipientForm.Emails = (new List<EmailDetails>(emails.Values)).ToArray();
                if (recipientForm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return false;
                }
                to = recipientForm.To;
                cc = recipientForm.Cc;
                bcc = recipientForm.Bcc;
            }
            return true;
        }

        private void AddInfoEmailAddresses(ref Dictionary<string, EmailDetails> emails,
            IInfo info,
            string displayname,
            List<int> visited,
            IDataDrivenAttribute parentAttribute,
            ref Stack<NodeVisit> whereAmI)
        {
            // The walk is depth-first. The visited list holds bare IDs of non-user records, so
            // cycles stop and records are told apart by ID alone. Users are never marked, so a
            // user reached by several paths is scanned each time, and the dictionary keys merge
            // the results.
            if (info == null || info.ID == InfoBase.INVALID_ID || visited.Contains(info.ID))
            {
                return;
            }

            if (!(info is IUserInfo))
                visited.Add(info.ID);

            // A user is replaced by its data-driven record under the USER model, and its friendly
            // name becomes the display name for its addresses.
            if (info is IUserInfo)
            {
                //Use Friendly name from user.
                displayname = (info as IUserInfo).FriendlyName;
                info = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.USER, info.ID);
            }

            IDataDrivenInfo ddInfo = info as IDataDrivenInfo;

            if (ddInfo == null)
            {
                return;
            }
            // Pushed here and popped at the end, so whereAmI always holds the chain from the root
            // to the current record. The earlier returns happen before the push.
            whereAmI.Push(new NodeVisit(ddInfo, parentAttribute));

            //If the info is a contact, get the email from the entity
            if (string.Compare(ddInfo.ModelId, KnownDataDrivenEntities.CONTACT_CONTEXT, true) == 0)
            {
                // For a contact context, the contact's "Entity" record is walked, then the entity
                // of each child in that entity's "parties" collection. Each is passed the
                // attribute it was reached through.
                IDataDrivenAttribute att = EntityUtil.GetAttribute("Contact Name", ddInfo);
                if (att != null && att.Value is IDataDrivenInfo)
                {
                    att = EntityUtil.GetAttribute("Entity", att.Value as IDataDrivenInfo);
                    if (att != null && att.Value is IDataDrivenInfo)
                    {
                        AddInfoEmailAddresses(ref emails, att.Value as IInfo, displayname, visited, att, ref whereAmI);
                        IDataDrivenAttribute partiesAtt = EntityUtil.GetAttribute("parties", att.Value as IDataDrivenInfo);
                        if (partiesAtt != null && partiesAtt.Value is OneToManyCollection)
                        {
                            foreach (IDataDrivenInfo child in partiesAtt.Value as OneToManyCollection)
                            {
                                att = EntityUtil.GetAttribute("Entity", child);
                                if (att != null && att.Value is IDataDrivenInfo)
                                {
                                    AddInfoEmailAddresses(ref emails, att.Value as IInfo, displayname, visited, att, ref whereAmI);
                                }
                            }
                        }
                    }
                }
            }

            // Related records are walked under their own name. Collection children are walked
            // under the current record's name. String values containing "@" are scanned word by
            // word.
            foreach (IDataDrivenAttribute attribute in (info as IDataDrivenInfo).Attributes)
            {
                IInfo attInfo = attribute.Value as IInfo;
                if (attInfo != null)
                {
                    AddInfoEmailAddresses(ref emails, attInfo, attInfo.Name, visited, attribute, ref whereAmI);
                }
                else if (attribute.Value is OneToManyCollection)
                {
                    foreach (IDataDrivenInfo child in attribute.Value as OneToManyCollection)
                    {
                        AddInfoEmailAddresses(ref emails, child, info.Name, visited, attribute, ref whereAmI);
                    }
                }
                else if (attribute.Value != null && attribute.Value is string && (attribute.Value as string).Contains('@'))
                {
                    // Words are split on single spaces. Each candidate loses trailing characters
                    // that are not letters or digits, so a word ending in ";" or ")" is matched
                    // without them.
                    string[] words = (attribute.Value as string).Trim().Split(' ');
                    for (int i = 0; i < words.Length; i++)
                    {
                        string value = words[i];
                        if (string.IsNullOrWhiteSpace(value) || !value.Contains("@")
                            || BadEmails.Contains(value))
                        {
                            continue;
                        }

                        while (value.Length > 0 && !Char.IsLetterOrDigit(value[value.Length - 1]))
                        {
                            value = value.Substring(0, value.Length - 1);
                        }
                        try
                        {
                            // The configured pattern, or the fallback, is applied ignoring case
                            // with a two-second timeout. A timeout or an invalid configured
                            // pattern throws, and the catch below records the word in BadEmails.
                            Match m = Regex.Match(value, CMSConfigurationSettings.GetConfigString("cms.email.regex.expression", EmailExpression), RegexOptions.IgnoreCase, new TimeSpan(0, 0, 2));
                            if (m.Success && m.Value.IndexOf(" @") == -1 && m.Value.IndexOf("@ ") == -1)
                            {
                                // On ENTITY records the key prefix is the record's ToString;
                                // elsewhere it is the inherited display name. The full key is
                                // "prefix:address".
                                string key = string.Compare(info.ModelId, KnownDataDrivenEntities.ENTITY, true) == 0 ? info.ToString() : displayname;
                                string dictionaryKey = string.Format("{0}:{1}", key, value);
                                NodeVisit[] stackArray = whereAmI.ToArray();
                                string relationship = GetRelationship(attribute, stackArray);

                                //This is a bug fix, sometimes the relationship path was incomplete, we cannot know ovverride for this, 
                                //but we will skip the entitries if the are created by or modified by users when they are in match, because
                                //some of their actual data is there
                                if (stackArray
                                    .Where(w => w.KnownType == KnownSourceType.CONTACT || w.KnownType == KnownSourceType.PARTY)
                                    .ToList().Count > 0
                                    && (relationship.Equals("Created By", StringComparison.OrdinalIgnoreCase)
                                    || relationship.Equals("Modified By", StringComparison.OrdinalIgnoreCase)))
                                {
                                    continue;
                                }

                                //This is a bug fix
                                //first time it sees a contact or a party that created or modified a client, this set 
                                // the client and this user as the contact for the relaionship, but actually
                                //the user's email, also in the set happens to be a contact for the client. 
                                // once it sees an overwrite it actually adds it to the attribute and then stop skipping it
                                // really this attribute if not overwritten should be skipped
                                if (emails.ContainsKey(dictionaryKey))
                                {
                                    // A new relationship is appended with " | " only if it is not
                                    // already one of the pipe-separated parts. For example,
                                    // "Client - Email" then "Matter - Email" gives "Client - Email
                                    // | Matter - Email".
                                    if (!string.IsNullOrEmpty(relationship) && emails[dictionaryKey]
                                        .Relationship.Split('|')
                                        .All(s => !s.Trim().Equals(relationship, StringComparison.OrdinalIgnoreCase)))

                                    {
                                        emails[dictionaryKey].Relationship = emails[dictionaryKey].Relationship + " | " + relationship;
                                    }
                                }
                                else
                                {
                                    // The first sighting stores the matched text as a SIGNER
                                    // together with its relationship label.
                                    emails[dictionaryKey] =
                                        new EmailDetails(key, m.Value, EmailRecipientType.SIGNER, relationship);
                                }

                            }
                        }
                        catch (Exception)
                        {
                            // A word that made matching throw is remembered so no later scan tries
                            // it again.
                            BadEmails.Add(value);
                        }

                    }
                }
            }

            whereAmI.Pop();
        }

        private string GetRelationship(IDataDrivenAttribute attribute, NodeVisit[] sArray)
        {
            // Stack.ToArray lists the newest node first, so index 0 is the record holding the
            // attribute. A matter or client near the top returns its label built from
            // EntityUtil.GetNameOrTitle. A user near the top returns its parent attribute's name.
            // Party and contact nodes add their decorators joined by "/". Division and Firm return
            // fixed labels.
            try
            {
                string relationship = string.Empty;
                for (int i = 0; i < sArray.Length; i++)
                {
                    NodeVisit node = sArray[i];
                    switch (node.KnownType)
                    {
                        case KnownSourceType.MATTER:
                            // A matter deeper than the top ends the scan with whatever party or
                            // contact text has been collected so far.
                            return i == 0 ? "Matter - " + EntityUtil.GetNameOrTitle(attribute) : relationship;
                        case KnownSourceType.CLIENT:
                            return i <= 1 ? "Client - " + EntityUtil.GetNameOrTitle(attribute) : relationship;
                        case KnownSourceType.USER:
                            if (i <= 1 && node.ParentAttribute != null)
                            {
                                return EntityUtil.GetNameOrTitle(node.ParentAttribute);
                            }
                            break;
                        case KnownSourceType.PARTY:
                        case KnownSourceType.CONTACT:
                        case KnownSourceType.CONTACT_CONTEXT:
                            relationship += string.Join("/", node.GetDecorators().Values);
                            break;
                        case KnownSourceType.DIVISION:
                            return "Division";
                        case KnownSourceType.FIRM:
                            return "Firm";
                        case KnownSourceType.NONE:
                            break;
                    }
                }
                return relationship;
            }
            catch (Exception ex)
            {
                // Any failure is logged and yields an empty relationship, so the address is still
                // recorded.
                CMS.Business.Util.CMSLogger.Logger.Error(string.Format("Failed to get relationship for {0} - {1}", attribute.Model.Name, ex));
                return string.Empty;
            }
        }

        private bool AttributesContainEmail(List<IDataDrivenAttribute> attributes)
        {
            // Uses the same word scan as AddInfoEmailAddresses and returns true at the first
            // match. Here trimming stops at one character, and match errors are ignored without
            // being added to BadEmails.
            string expression = CMSConfigurationSettings.GetConfigString("cms.email.regex.expression", EmailExpression);
            foreach (IDataDrivenAttribute attribute in attributes)
            {
                if (attribute.Value != null && attribute.Value is string)
                {
                    string[] words = Convert.ToString(attribute.Value).Trim().Split(' ');
                    for (int i = 0; i < words.Length; i++)
                    {
                        string value = words[i];
                        if (string.IsNullOrWhiteSpace(value) || !value.Contains("@")
                            || BadEmails.Contains(value))
                        {
                            continue;
                        }

                        while (value.Length > 1 && !Char.IsLetterOrDigit(value[value.Length - 1]))
                        {
                            value = value.Substring(0, value.Length - 1);
                        }
                        try
                        {
                            Match m = Regex.Match(value, expression, RegexOptions.IgnoreCase, new TimeSpan(0, 0, 2));
                            if (m.Success && m.Value.IndexOf(" @") == -1 && m.Value.IndexOf("@ ") == -1)
                            {
                                return true;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return false;
        }

        #region Stack Visit
        /// <summary>
        /// Records one step of the walk: the record visited and the attribute it was reached
        /// through, which is null for a root.
        /// </summary>
        private class NodeVisit
        {
            private IDataDrivenInfo dataDrivenInfo { get; set; }
            public IDataDrivenAttribute ParentAttribute { get; set; }
            public KnownSourceType KnownType
            {
                // The case interface is checked first, so a case is MATTER whatever its model ID.
                // Other records compare their model ID with each knownModelArray key without
                // regard to case.
                get
                {
                    if (this.dataDrivenInfo is Business.DataDriven.Case.IDataDrivenCaseInfo)
                        return KnownSourceType.MATTER;
                    if (this.dataDrivenInfo != null)
                    {
                        foreach (KeyValuePair<string, KnownSourceType> kPair in knownModelArray)
                        {
                            if (this.dataDrivenInfo.ModelId.Equals(kPair.Key, StringComparison.OrdinalIgnoreCase))
                                return kPair.Value;
                        }
                    }
                    return KnownSourceType.NONE;
                }
            }

            public NodeVisit(IDataDrivenInfo info, IDataDrivenAttribute parent)
            {
                this.dataDrivenInfo = info;
                this.ParentAttribute = parent;
            }

            public Dictionary<string, string> GetDecorators()
            {
                // For a contact context, the "Business Types" value of the record in its "contact"
                // role is included. Then, for each Roles entry, this record's attribute with that
                // description name is added when it has a value.
                Dictionary<string, string> decorators = new Dictionary<string, string>();

                IDataDrivenAttribute attr;
                IDataDrivenInfo context = null;

                if (this.KnownType == KnownSourceType.CONTACT_CONTEXT)
                {
                    attr = this.dataDrivenInfo.GetAttributeForRole("contact");

                    if (attr != null && attr.Value != null && ((context = attr.Value as IDataDrivenInfo) != null))
                    {
                        IDataDrivenAttribute bt = context.Attributes.Find(delegate (IDataDrivenAttribute a) { return a.Model.Name == "Business Types"; });
                        if (bt?.Value != null)
                            decorators["Business Types"] = bt.Value.ToString();
                    }
                }
                // The loop index doubles as the enum value, which is why Roles must stay numbered
                // 0 to 3.
                for (int i = 0; i < Enum.GetNames(typeof(Roles)).Length; i++)
                {
                    string attName = ((Roles)i).GetDescription();

                    attr = this.dataDrivenInfo.Attributes.Find(delegate (IDataDrivenAttribute a) { return a.Model.Name == attName; });
                    if (attr?.Value != null)
                        decorators.Add(attName, attr.Value.ToString());
                }
                return decorators;
            }
        }
        #endregion
    }
}
