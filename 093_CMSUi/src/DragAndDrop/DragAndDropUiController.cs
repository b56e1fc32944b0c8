using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Aspose.Email;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.OfficeAddIn;
using CMS.Business.Plugin;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Config;
using CMS.Data.Archive;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Version;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc.Email;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Forms.Util;
using CMS.Ui.Notification;
using CMS.Ui.OutlookStorage;
using CMS.Ui.Util;
using log4net;


namespace CMS.Ui.DragAndDrop
{
    /// <summary>
    /// Single shared controller reached through Instance. Its private constructor looks up an
    /// optional ILotusNotesDragDropManager plugin, so that lookup runs once, on first access.
    /// </summary>
    public class DragAndDropUiController
    {
        #region "Fields"

        /// <summary>
        /// Backing field for Instance, created on the first read of the property.
        /// </summary>
        private static DragAndDropUiController instance;
        /// <summary>
        /// Stays null when no plugin is found. GetDragAndDropDocument only produces
        /// LotusNotesDragDropDocument objects while this is set, and ImportDragAndDropDocuments
        /// hands those documents to it.
        /// </summary>
        private ILotusNotesDragDropManager _lotusDragDropManager = null;
        /// <summary>
        /// Paths of temp files this controller wrote itself: dropped stream contents and
        /// email-to-Word conversions. Comparison ignores case, matching Windows path rules. Every
        /// access locks on the set itself. The import cleanup removes an email's path from here,
        /// and deletes that file and its folder only if the removal succeeded. A user's own dropped
        /// file is never in the set, so it is not deleted through that route.
        /// </summary>
        private readonly HashSet<string> _tempDropFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private DragAndDropUiController()
        {
            // The plugin manager is asked for interface implementations of
            // ILotusNotesDragDropManager. When several are found, only the one at index 0 is used.
            PluginManager pluginManager = new PluginManager();
            pluginManager.InterfacePlugin = true;
            pluginManager.PluginType = typeof(ILotusNotesDragDropManager);
            System.Collections.ArrayList lotusPlugins = pluginManager.GetPlugins();
            if (lotusPlugins.Count > 0)
            {
                CMSLogger.Logger.Debug("Lotus plugin was found");
                // The 'as' cast yields null if that first entry does not implement the interface,
                // which leaves the Lotus handling switched off.
                _lotusDragDropManager = lotusPlugins[0] as ILotusNotesDragDropManager;
            }
        }

        #endregion

        /// <summary>
        /// Returns the shared controller, constructing it on the first call.
        /// </summary>
        public static DragAndDropUiController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DragAndDropUiController();
                }
                return instance;
            }
        }


        /// <summary>
        /// Extracts the dropped documents with attachments saved (onlyForVerification is false). It
        /// then opens a modeless DragAndDropExplorerForm aimed at the given descriptor, folder and
        /// parent document. Any exception is shown to the user as a bare message box.
        /// </summary>
        public void HandleDocumentExplorerDragDrop(System.Windows.Forms.DragEventArgs dragdropArgs, IDDInfoDescriptor infoDes, Business.Doc.Folder.IFolderInfo fInfo, Business.Doc.IDocumentInfo parentDoc)
        {
            try
            {
                DragAndDropExplorerForm form = new DragAndDropExplorerForm(infoDes, fInfo, parentDoc);
                form.AddDocuments(GetDragDropDocuments(dragdropArgs, false));
                form.StartPosition = FormStartPosition.CenterParent;
                form.Focus();
                // Show is modeless, so this method returns straight away and the form carries on
                // from there.
                form.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Replaces the content of an existing document (parentDoc) with one dropped file and
        /// checks it in as a new version. Steps, in order: reject anything but a single drop,
        /// reject a document checked out to someone else, check out if free, and pick the source
        /// file (possibly an attachment of a dropped email). Then refuse if the work-area copy is
        /// open, confirm an extension change, optionally collect version details, copy, rename and
        /// check in. The inner catch reports overwrite failures; the outer catch mainly covers
        /// failures while reading the drag data.
        /// </summary>
        public void HandleDocumentExplorerDragDropVersionControl(System.Windows.Forms.DragEventArgs dragdropArgs, IDDInfoDescriptor infoDes, Business.Doc.Folder.IFolderInfo fInfo, Business.Doc.IDocumentInfo parentDoc)
        {
            try
            {
                List<DragAndDropDocument> droppedDocuments = GetDragDropDocuments(dragdropArgs, false);
                try
                {
                    // An empty list also lands here, for example when GetDragDropDocuments cannot
                    // recognise the drag source.
                    if (droppedDocuments.Count != 1)
                    {
                        MessageBox.Show("You cannot add more than one document when overwriting versions", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    // An Owner of INVALID_ID means the document is not checked out. Any other
                    // owner than the logged-on user blocks the overwrite.
                    if ((parentDoc.Owner != InfoBase.INVALID_ID) && (parentDoc.Owner != Authentication.Instance.LoggedOnUser.ID))
                    {
                        MessageBox.Show("The document is checked out to another user and cannot be overwritten", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    // A document already checked out to the current user is reused as-is. A free
                    // one is checked out first, and listeners are notified of the change.
                    if (parentDoc.Owner == InfoBase.INVALID_ID)
                    {
                        DocumentController.Checkout(ref parentDoc, Authentication.Instance.LoggedOnUser.ID, null);
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, parentDoc));
                    }

                    string cmsFileExt = Path.GetExtension(parentDoc.Name);
                    DragAndDropDocument droppedDoc = droppedDocuments[0];
                    string docExt = FileSystemLayer.GetExtension(droppedDoc.DocumentName);
                    string sourceFileToCopyFrom = droppedDoc.FilePath;
                    // A dropped email only switches the source to an attachment when it has
                    // attachments and its extension differs from the stored document's. Example:
                    // dropping "Mail.msg" onto a stored "Contract.docx" uses an attachment;
                    // dropping it onto a stored ".msg" document uses the email itself.
                    if (droppedDoc is DragAndDropEmailDocument && (droppedDoc as DragAndDropEmailDocument).Attachments.Count > 0 && string.Compare(cmsFileExt, docExt, true) != 0)
                    {
                        // With exactly one attachment, that attachment is taken without asking.
                        if ((droppedDoc as DragAndDropEmailDocument).Attachments.Count == 1)
                        {
                            docExt = FileSystemLayer.GetExtension((droppedDoc as DragAndDropEmailDocument).Attachments[0].DocumentName);
                            sourceFileToCopyFrom = (droppedDoc as DragAndDropEmailDocument).Attachments[0].FilePath;
                        }
                        else
                        {
                            // With several attachments, the user picks one by name from a combo
                            // box, with the first name preselected. Cancelling returns without
                            // copying anything.
                            SingleInputForm sif = new SingleInputForm();
                            sif.StartPosition = FormStartPosition.CenterParent;
                            sif.Text = sif.Title = "Attachment Selection";
                            sif.Description = string.Empty;
                            sif.LoadComboBox((from at in (droppedDoc as DragAndDropEmailDocument).Attachments
                                              select at.DocumentName)
                                              .Cast<object>().ToList(), 0);
                            if (sif.ShowDialog() != DialogResult.OK)
                            {
                                return;
                            }
                            // Matching ignores case. If several attachments share the chosen name,
                            // the last match in the list supplies the extension and file path.
                            foreach (DragAndDropDocument at in (droppedDoc as DragAndDropEmailDocument).Attachments)
                            {
                                if ((string.Compare(at.DocumentName, sif.SelectedComboObject as string, true) == 0))
                                {
                                    docExt = FileSystemLayer.GetExtension(at.DocumentName);
                                    sourceFileToCopyFrom = at.FilePath;
                                }
                            }
                        }
                    }

                    bool sameExtension = false;
                    // Location of the current user's work-area copy of the stored document; this
                    // is the file that gets overwritten.
                    String st = DocPathFormatter.MakeCurrentWorkareaLocation(parentDoc, Authentication.Instance.LoggedOnUser.ID);
                    // Checked before any file is deleted or copied, so an open copy is left in
                    // place.
                    if(FileSystemLayer.IsFileOpen(st)){
                        MessageBox.Show(string.Format("The document '{0}' is currently open. Please close the document before attempting to overwrite.", parentDoc.Name),
                            DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // Extensions are compared without regard to case. Example: stored
                    // "Report.docx" and source "Report.pdf" compare ".pdf" with ".docx", so the
                    // user must confirm; a No returns before any file is touched.
                    if (string.Compare(docExt, cmsFileExt, true) != 0)
                    {
                        DialogResult dr = MessageBox.Show("You are attempting to overwrite with a file of a different extension. This will require an immediate checkin. Do you want to overwrite and checkin?",
                                            DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        if (dr == DialogResult.No)
                        {
                            return;
                        }

                        // This flag becomes true only when the extensions differ. It selects the
                        // branch below that moves the copied file to the renamed work-area path.
                        sameExtension = true;
                    }

                    // Defaults to false. Without the setting, version stays empty and the comment
                    // holds only the generated overwrite text.
                    bool showCheckInDialog = CMSConfigurationSettings.GetConfigBoolean("cms.checkin.dialog", false);

                    string version = string.Empty;
                    string comment = string.Empty;
                    string docName = string.Empty;
                    if (showCheckInDialog)
                    {
                        // The dialog is prefilled with the document's current status and version
                        // tag. On OK its status is written back to parentDoc before check-in.
                        DocumentVersionForm dlg = new DocumentVersionForm(parentDoc);
                        dlg.DocumentStatus = parentDoc.Status;
                        dlg.Version = parentDoc.VersionTag;
                        dlg.StartPosition = FormStartPosition.CenterScreen;
                        DialogResult dr = dlg.ShowDialog();
                        if (dr == DialogResult.Cancel)
                        {
                            return;
                        }

                        version = dlg.Version;
                        comment = dlg.Comment;
                        parentDoc.Status = dlg.DocumentStatus;
                        docName = dlg.DocumentName;
                    }

                    // Example: stored "Plan.docx", dropped "Plan v2.docx" and a user comment
                    // "minor edits" give "Overwrite 'Plan.docx' with 'Plan v2.docx': minor edits".
                    // A blank or whitespace comment leaves out the colon part.
                    comment = string.Format("Overwrite '{0}' with '{1}'{2}",
                                            parentDoc.Name,
                                            droppedDoc.DocumentName,
                                            string.IsNullOrWhiteSpace(comment)
                                                ? string.Empty
                                                : string.Concat(": ", comment));

                    // When the dialog was not shown, this sets the tag to an empty string.
                    parentDoc.VersionTag = version;

                    String sourceFilePath = st;
                    // The old work-area copy is removed first, because File.Copy without the
                    // overwrite flag throws if the target already exists.
                    FileSystemLayer.DeleteIfExists(sourceFilePath);
                    File.Copy(sourceFileToCopyFrom, sourceFilePath);
                    // Resets attributes copied over from the source, such as read-only, so that
                    // the later move and check-in can work with the file.
                    File.SetAttributes(sourceFilePath, FileAttributes.Normal);

                    if (sameExtension)
                    {
                        // The new name keeps the stored base name and takes the source extension:
                        // "Report.docx" plus ".pdf" gives "Report.pdf". The work-area path is
                        // recomputed from that name, and any file already there is deleted before
                        // the copy is moved in and checked in.
                        string fileName = FileSystemLayer.GetFileNameWithoutExtension(parentDoc.Name) + docExt;
                        parentDoc.Name = fileName;
                        string newLocation = DocPathFormatter.MakeCurrentWorkareaLocation(parentDoc, Authentication.Instance.LoggedOnUser.ID);
                        FileSystemLayer.DeleteIfExists(newLocation);
                        FileSystemLayer.FileMove(sourceFilePath, newLocation);
                        DocumentController.Checkin(ref parentDoc, comment, Authentication.Instance.LoggedOnUser.ID, null);
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, parentDoc));
                    }

                    if (!sameExtension)
                    {
                        // Here the extensions differ at most in case, so the copied file already
                        // sits at the work-area path used for check-in. The name still takes the
                        // source's spelling: stored "a.DOCX" with source "b.docx" becomes
                        // "a.docx".
                        string fileName = FileSystemLayer.GetFileNameWithoutExtension(parentDoc.Name) + docExt;
                        parentDoc.Name = fileName;
                        string newLocation = DocPathFormatter.MakeCurrentWorkareaLocation(parentDoc, Authentication.Instance.LoggedOnUser.ID);
                        DocumentController.Checkin(ref parentDoc, comment, Authentication.Instance.LoggedOnUser.ID, null);
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, parentDoc));
                    }
                }
                catch (Exception ex)
                {
                    // Failures after the checks are logged and reported with a generic message.
                    // Steps already done, such as the checkout, are not undone here.
                    CMSLogger.Logger.Error(ex);
                    MessageBox.Show(@"It was not possible to overwrite the document at this time.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Reached for exceptions outside the inner try, chiefly from GetDragDropDocuments.
                MessageBox.Show("Failed to overwrite version", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                CMSLogger.Logger.Error(ex);
            }

        }

        /// <summary>
        /// Opens a modeless DragDropForm for documents that are already extracted. Null or empty
        /// lists return early, so no empty form is shown.
        /// </summary>
        public void HandleApplicationDragDrop(List<DragAndDropDocument> documents)
        {
            if (documents == null || documents.Count == 0)
            {
                return;
            }

            DragDropForm form = new DragDropForm();
            form.CloseOnLastDrop = true;
            form.AddDocuments(documents);
            form.StartPosition = FormStartPosition.CenterParent;
            form.Focus();
            form.Show();
        }

        /// <summary>
        /// Overload for a raw drag event: it extracts the documents with attachments saved, then
        /// delegates to the list overload.
        /// </summary>
        public void HandleApplicationDragDrop(DragEventArgs dragdropArgs)
        {
            HandleApplicationDragDrop(GetDragDropDocuments(dragdropArgs, false));
        }

        #region Helpers
        /// <summary>
        /// Each dictionary key is a saved attachment's file path and its value is the display name.
        /// The document type comes from the name. The list follows the dictionary's enumeration
        /// order, and an empty dictionary gives an empty list.
        /// </summary>
        private List<DragAndDropDocument> GetEmailAttachments(Dictionary<string, string> filepathNameDict)
        {
            List<DragAndDropDocument> droppedDocs = new List<DragAndDropDocument>();
            foreach (string path in filepathNameDict.Keys)
            {
                DragAndDropDocument droppedDoc = new DragAndDropAttachmentDocument();
                droppedDoc.DocumentName = filepathNameDict[path];
                droppedDoc.FilePath = path;
                droppedDoc.DocumentType = DocumentHelper.GetDocumentType(droppedDoc.DocumentName);
                droppedDocs.Add(droppedDoc);
            }
            return droppedDocs;
        }

        /// <summary>
        /// Builds one document from a display name and a file on disk. A name typed as email gives
        /// a DragAndDropEmailDocument with a generated descriptive name, plus saved attachments
        /// unless onlyForVerification is set. A URL shortcut gives a LotusNotesDragDropDocument
        /// when the plugin exists; anything else gives a plain DragAndDropDocument. Failures in the
        /// email or URL branch are logged and fall back to a plain document. currentAttachmentNames
        /// is shared by the caller across all files of one drop.
        /// </summary>
        private DragAndDropDocument GetDragAndDropDocument(string documentName, string dropFilename, ref List<string> currentAttachmentNames, bool onlyForVerification = false)
        {
            DragAndDropDocument ddd = null;

            //this will get all the outlook as msg regardless of if it's just our from outlook or from cms save
            if (DocumentHelper.GetDocumentType(documentName) == DocumentType.EMAIL)
            {
                try
                {
                    string licPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Aspose.Total.lic";

                    // ArchiveHelper.GetMessageFormat picks the load format from the document name,
                    // so the original extension decides how the file is parsed.
                    MailMessage email = MailMessage.Load(dropFilename, ArchiveHelper.GetMessageFormat(documentName));

                    // Each array holds display names at [0] and addresses at [1], joined by "; "
                    // and capped as ExtractEmailAndNames describes.
                    string[] to = ExtractEmailAndNames(email.To);
                    string[] cc = ExtractEmailAndNames(email.CC);
                    string attachments = string.Empty;

                    // The same setting chooses between the MAPI reader and the Aspose collection,
                    // both for listing attachment names here and for saving attachments below.
                    if (CMSConfigurationSettings.GetConfigBoolean("cms.dragdrop.outlook.mapi", false))
                    {
                        //Check attachment extraction with MAPI instead of Aspose
                        attachments = ExtractAttachmentListMAPI(dropFilename);
                    }
                    else
                    {
                        attachments = ExtractAttachmentList(email.Attachments);
                    }

                    // The file's creation and last-write times are set to the email's date, so the
                    // imported file carries the message date. Files that cannot be accessed are
                    // left unchanged.
                    if (FileSystemLayer.CanAccess(dropFilename))
                    {
                        FileSystemLayer.SetFileCreationTime(dropFilename, email.Date);
                        FileSystemLayer.SetFileLastWriteTime(dropFilename, email.Date);
                    }

                    string fromDisplayName = EmailFormat.GetFromDisplayName(email);
                    string fromDisplayAddress = EmailFormat.GetFromDisplayAddress(email);

                    /*
                    * For the case where unable to extract
                    */
                    if (String.IsNullOrEmpty(fromDisplayName) && String.IsNullOrEmpty(fromDisplayAddress))
                    {
                        // When neither value could be read, the legacy parser of the file supplies
                        // both the name and the address.
                        fromDisplayName = fromDisplayAddress = EmailFormat.GetFromDisplayNameLegacy(dropFilename);
                    }

                    // An address containing an X.500-style "CN=RECIPIENTS" path (case ignored) is
                    // replaced by the display name, so the generated name shows something
                    // readable.
                    if (!String.IsNullOrEmpty(fromDisplayAddress) && fromDisplayAddress.IndexOf("CN=RECIPIENTS", StringComparison.CurrentCultureIgnoreCase) != -1)
                    {
                        fromDisplayAddress = fromDisplayName;
                    }

                    // An empty subject falls back to the file name without its extension, for
                    // example "Untitled.msg" gives "Untitled".
                    string subject = email.Subject;
                    if(string.IsNullOrEmpty(subject))
                    {
                        subject = FileSystemLayer.GetFileNameWithoutExtension(documentName);
                    }
                    // The name combines date, subject, sender, the to and cc name and address
                    // strings, the attachment list and the original extension, so the extension is
                    // kept. GetValidDocumentName then makes the result a valid document name.
                    documentName = EmailFormat.FormatName(email.Date, subject , fromDisplayName,
                                                                                fromDisplayAddress,
                                                                                to[0], to[1],
                                                                                cc[0], cc[1],
                                                                                attachments, FileSystemLayer.GetExtension(documentName));
                    documentName = DocumentHelper.GetValidDocumentName(documentName);

                    ddd = new DragAndDropEmailDocument();
                    (ddd as DragAndDropEmailDocument).EmailType = EmailImportType.EMAIL;

                    //because it's fairly resource intensive task saving the attachments during drag over - especially
                    //if they file the email in another location - this will now save's the attachments only
                    //if we are actually showing the version control form dialog
                    if (!onlyForVerification)
                    {
                        // Saved attachments are temp files. ImportDragAndDropDocuments deletes
                        // them in its finally block whether or not the import succeeded.
                        if (CMSConfigurationSettings.GetConfigBoolean("cms.dragdrop.outlook.mapi", false))
                        {
                            (ddd as DragAndDropEmailDocument).Attachments.AddRange(GetEmailAttachments(ArchiveHelper.SaveEmailAttachmentsMAPI(dropFilename, email)));
                        }
                        else
                        {
                            (ddd as DragAndDropEmailDocument).Attachments.AddRange(GetEmailAttachments(ArchiveHelper.SaveEmailAttachments(email)));
                        }

                        // currentAttachmentNames comes by ref from the caller and is shared across
                        // one drop. Names recorded for one email are therefore checked against the
                        // attachments of later emails in the same drop.
                        foreach (DragAndDropAttachmentDocument att in (ddd as DragAndDropEmailDocument).Attachments)
                        {
                            if (currentAttachmentNames.Contains(att.DocumentName))
                            {
                                att.DocumentName = ArchiveHelper.GetNextAttachmentName(currentAttachmentNames, att.DocumentName); //fix for clash with object documents of the same name. Will rename attachment by index.
                            }
                            currentAttachmentNames.Add(att.DocumentName);
                        }
                    }
                }
                catch(Exception ex)
                {
                    // An unreadable message or any other failure gives a plain document, so the
                    // file can still be imported as it is. If the failure comes after the name was
                    // rebuilt, the rebuilt name is kept.
                    CMSLogger.Logger.Error("Failed to process email document", ex);
                    ddd = new DragAndDropDocument();
                }

            }
            else if (DocumentHelper.GetDocumentType(documentName) == DocumentType.URL && _lotusDragDropManager != null)
            {
                string documentUnid = string.Empty;
                try
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(dropFilename))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.Contains("URL=notes://"))
                            {
                                line = line.Replace("URL=", "");
                                Uri url = new Uri(line);
                                var segments = url.Segments;
                                documentUnid = segments[segments.Length - 1];
                            }
                        }
                    }

                    // A read error or an invalid URI goes to the catch below and yields a plain
                    // document instead.
                    ddd = new LotusNotesDragDropDocument();
                    (ddd as LotusNotesDragDropDocument).DocumentUnid = documentUnid;
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error("Failed to parse URL file. " + ex);
                    ddd = new DragAndDropDocument();
                }
            }
            else
            {
                ddd = new DragAndDropDocument();
            }

            // These assignments apply to every branch. DocumentType is recomputed from the name,
            // which may have been rewritten for emails.
            ddd.DocumentName = documentName;
            ddd.FilePath = dropFilename;
            ddd.DocumentType = DocumentHelper.GetDocumentType(documentName);

            return ddd;
        }

        /// <summary>
        /// Handles drags that supply shell file descriptors and content streams instead of file
        /// paths. Each stream is written into its own new GUID-named folder under the temp path,
        /// with a GUID file name plus the original extension, so names from the source cannot
        /// collide. The cleaned display name is carried separately. In verification mode nothing is
        /// written, but paths are still built and passed on. Returns null when neither descriptor
        /// format is present.
        /// </summary>
        private List<DragAndDropDocument> GetOutlookDragDropDocumentsDirectly(System.Windows.Forms.DragEventArgs dragdropArgs, bool onlyForVerification = false)
        {
            List<DragAndDropDocument> result = new List<DragAndDropDocument>();

            CodeProjectOutlook.Windows.Forms.OutlookDataObject outlookData = new CodeProjectOutlook.Windows.Forms.OutlookDataObject(dragdropArgs.Data);

            String[] fileDescriptors = null;
            // The Unicode descriptor format is preferred; the ANSI one is used only when the
            // Unicode one is absent.
            if (outlookData.GetDataPresent("FileGroupDescriptorW")) {
                fileDescriptors = outlookData.GetData("FileGroupDescriptorW") as String[];
            }
            else if (outlookData.GetDataPresent("FileGroupDescriptor"))
            {
                fileDescriptors = outlookData.GetData("FileGroupDescriptor") as String[];
            }
            else {
                MessageBox.Show("The source of this Drag Drop is unrecognised.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            // Stream i holds the content for descriptor i; the loop relies on that index pairing.
            MemoryStream[] fileContents = outlookData.GetData("FileContents") as MemoryStream[];

            List<string> currentAttachmentNames = new List<string>();

            string dropFileName = null;
            string dropFilePath = null;
            for (int i = 0; i < fileDescriptors.Length; i++)
            {
                String fileDescriptor = fileDescriptors[i];
                dropFileName = DocumentHelper.GetValidDocumentName(Path.GetFileName(fileDescriptor));
                // Example: descriptor "Budget.xlsx" gives the display name "Budget.xlsx" and the
                // file "<guid>.xlsx" inside "<temp>\<another guid>".
                string tempDocFilename = Guid.NewGuid().ToString() + Path.GetExtension(fileDescriptor);

                string tempDir = FileSystemLayer.GetTempPath(Guid.NewGuid().ToString());
                dropFilePath = FileSystemLayer.CombinePaths(tempDir, tempDocFilename);
                if (!onlyForVerification)
                {
                    FileSystemLayer.CreateDirectory(tempDir);
                    // The using block disposes each stream once it has been written out.
                    using (MemoryStream ms = fileContents[i])
                    {
                        using (FileStream fs = File.Create(dropFilePath))
                        {
                            ms.WriteTo(fs);
                            fs.Close();
                        }
                    }
                    CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + dropFilePath + "'");
                    // Recorded so that the import cleanup can tell these files apart from files
                    // the user dropped by path.
                    lock (_tempDropFiles) { _tempDropFiles.Add(dropFilePath); }
                }
                // One attachment-name list is shared by all descriptors, which keeps attachment
                // names distinct across the whole drop.
                DragAndDropDocument doc = GetDragAndDropDocument(dropFileName, dropFilePath, ref currentAttachmentNames, onlyForVerification);
                result.Add(doc);
            }

            return result;
        }

        /// <summary>
        /// Public entry that turns drag data into documents. The descriptor route is used when
        /// "FileGroupDescriptor" is present and the bypass setting (default true) is on. Otherwise
        /// a file-drop list is used in place, with no temp copy. An unrecognised source is logged
        /// and gives an empty list. onlyForVerification skips saving attachments and writing temp
        /// files. The wait cursor set here is not reset by this method.
        /// </summary>
        public List<DragAndDropDocument> GetDragDropDocuments(System.Windows.Forms.DragEventArgs dragdropArgs, bool onlyForVerification = false)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            List<DragAndDropDocument> result = new List<DragAndDropDocument>();

            // Only the ANSI format name is tested here; the descriptor route still prefers the
            // Unicode data when both are present.
            if (dragdropArgs.Data.GetDataPresent("FileGroupDescriptor") && CMSConfigurationSettings.GetConfigBoolean("cms.dragdrop.email.aspose.bypass", true))
            {
                result = GetOutlookDragDropDocumentsDirectly(dragdropArgs, onlyForVerification);
            }
            else if (dragdropArgs.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // These are the user's own files, used in place. They are never added to
                // _tempDropFiles, so the import cleanup deletes only their saved attachments and
                // not the files. The email branch does reset the file times of these originals to
                // the message date.
                string[] fileFullPaths = (string[])dragdropArgs.Data.GetData(DataFormats.FileDrop);

                List<string> currentAttachmentNames = new List<string>();

                foreach (string dropFilePath in fileFullPaths)
                {
                    string dropFileName = FileSystemLayer.GetFileName(dropFilePath);
                    DragAndDropDocument doc = GetDragAndDropDocument(dropFileName, dropFilePath, ref currentAttachmentNames, onlyForVerification);
                    result.Add(doc);
                }
            }
            else
            {
                CMSLogger.Logger.Error("Failed to recognise the DragDrop Source");
            }

            return result;
        }

        /// <summary>
        /// Joins trimmed attachment names with "; ". Example: " a.pdf" and "b.doc " give "a.pdf;
        /// b.doc". An error is logged and whatever was built so far is returned.
        /// </summary>
        protected string ExtractAttachmentList(AttachmentCollection attCollection)
        {
            StringBuilder strBdr = new StringBuilder();

            try
            {
                System.Collections.Generic.IEnumerator<Aspose.Email.Attachment> attEnumerator = attCollection.GetEnumerator();
                bool firstTime = true;
                while (attEnumerator.MoveNext())
                {
                    if (!firstTime)
                    {
                        strBdr.Append("; ");
                    }

                    strBdr.Append(attEnumerator.Current.Name.Trim());
                    firstTime = false;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

            return strBdr.ToString();
        }

        /// <summary>
        /// Same format, read with the OutlookStorage message reader from the file on disk. If the
        /// file cannot be opened, the error is logged and an empty string is returned.
        /// </summary>
        protected string ExtractAttachmentListMAPI(string tempMsgLocation)
        {
            StringBuilder strBdr = new StringBuilder();

            try
            {
                using (CMS.Ui.OutlookStorage.OutlookStorage.Message msg = new CMS.Ui.OutlookStorage.OutlookStorage.Message(tempMsgLocation))
                {
                    bool firstTime = true;
                    foreach (CMS.Ui.OutlookStorage.OutlookStorage.Attachment att in msg.Attachments)
                    {
                        if (!firstTime)
                        {
                            strBdr.Append("; ");
                        }

                        strBdr.Append(att.Filename.Trim());
                        firstTime = false;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

            return strBdr.ToString();
        }

        /// <summary>
        /// Returns two matching strings: display names at [0] and addresses at [1], each joined by
        /// "; ". Once maxAddrNo entries (setting, default 8) are written, " + N others" is
        /// appended, where N is the total minus the number shown. Example: 10 recipients and a
        /// limit of 8 give eight entries, then "; " and " + 2 others". With a limit of 0, only " +
        /// N others" appears. Errors are logged, and the array always has two elements.
        /// </summary>
        protected string[] ExtractEmailAndNames(MailAddressCollection addrCollection)
        {
            bool firstTime = true;

            StringBuilder addrStr = new StringBuilder();
            StringBuilder nameStr = new StringBuilder();

            try
            {
                System.Collections.Generic.IEnumerator<MailAddress> addrEnum = addrCollection.GetEnumerator();
                int maxAddrNo = CMSConfigurationSettings.GetConfigInt("cms.email.to.max", 8);
                bool trimQuote = CMSConfigurationSettings.GetConfigBoolean("cms.email.toname.trimquote", false);
                int i = 0;
                while (addrEnum.MoveNext())
                {
                    if (!firstTime)
                    {
                        addrStr.Append("; ");
                        nameStr.Append("; ");
                    }

                    string displayName = addrEnum.Current.DisplayName;

                    if (trimQuote)
                    {
                        // Only single quotes at either end are removed, for example "'Sales Team'"
                        // becomes "Sales Team".
                        displayName = displayName.Trim(new char[] { '\'' });
                    }

                    if (i >= maxAddrNo)
                    {
                        string otherStr = string.Format(" + {0} others", addrCollection.Count - i);
                        addrStr.Append(otherStr);
                        nameStr.Append(otherStr);
                        break;
                    }

                    addrStr.Append(addrEnum.Current.Address);
                    nameStr.Append(displayName);
                    i++;
                    firstTime = false;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to extract mail addresses from collection.", ex);
            }

            return new string[] { nameStr.ToString(), addrStr.ToString() };
        }


        /// <summary>
        /// A date of Unspecified kind goes through AsLocalDt, and a date with a known kind through
        /// ToLocalDt. Both results then pass through ToUtcDT.
        /// </summary>
        public static DateTime LocaliseSentDate(DateTime sentDate)
        {
            if (sentDate.Kind == DateTimeKind.Unspecified)
            {
                return sentDate.AsLocalDt().ToUtcDT();
            }
            else
            {
                return sentDate.ToLocalDt().ToUtcDT();
            }
        }

        /// <summary>
        /// Downloads a stored email document, copies it to a temp .msg file and loads that copy.
        /// Each attachment is saved to a temp file stamped with parentEmailDate, or with the
        /// email's own date when that is null. Each one is imported linked to the email document,
        /// with a create notification. All temp files created here are deleted in finally, even
        /// after a failure. Errors are only logged, and attachments imported before a failure
        /// remain.
        /// </summary>
        public static void ExtractAndImportEmailAttachments(Business.Doc.IDocumentInfo emailDocumentInfo, DateTime? parentEmailDate)
        {
            List<string> tempCreatedFiles = new List<string>();
            try
            {
                string emailLocation = DocumentController.DownloadDocument(emailDocumentInfo, null);
                string tempEmailFileLocation = FileSystemLayer.GetTempFileName(".msg");
                // Work happens on a temp copy, so the downloaded file itself is not loaded or
                // changed; the copy is registered for deletion straight away.
                FileSystemLayer.FileCopy(emailLocation, tempEmailFileLocation);
                tempCreatedFiles.Add(tempEmailFileLocation);
                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempEmailFileLocation + "'");

                MailMessage emailObject = MailMessage.Load(tempEmailFileLocation);

                foreach (Aspose.Email.Attachment attachment in emailObject.Attachments)
                {
                    string attachmentTempLocation = FileSystemLayer.GetTempFileName();
                    attachment.Save(attachmentTempLocation);
                    tempCreatedFiles.Add(attachmentTempLocation);
                    CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + attachmentTempLocation + "'");

                    // The times are set before import, so the imported attachment carries them.
                    FileSystemLayer.SetFileCreationTime(attachmentTempLocation, parentEmailDate != null ? parentEmailDate.Value : LocaliseSentDate(emailObject.Date));
                    FileSystemLayer.SetFileLastWriteTime(attachmentTempLocation, parentEmailDate != null ? parentEmailDate.Value : LocaliseSentDate(emailObject.Date));

                    // The attachment's name is reduced to its file-name part before it is used as
                    // the document name.
                    Business.Doc.IDocumentInfo attDocInfo = DocumentController.ImportLinked(emailDocumentInfo, FileSystemLayer.GetFileName(attachment.Name), attachmentTempLocation, null);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, attDocInfo));
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // Only files recorded in this method are deleted, so the downloaded original is
                // left alone.
                foreach (string file in tempCreatedFiles)
                {
                    FileSystemLayer.TryDeleteIfExists(file);
                }
            }
        }

        #endregion

        #region import code
        /// <summary>
        /// Runs an import from a five-element object array: folder, progress callback, documents,
        /// parent descriptor, and an optional parent document. CREATE permission and lockdown are
        /// checked once. Each document is then imported: Lotus items through the plugin, emails
        /// with optional Word conversion, a duplicate-filing check, metadata and linked
        /// attachments, and other files directly. Temp files for emails are removed in finally, and
        /// progress.End is called on every path past the argument checks.
        /// </summary>
        public void ImportDragAndDropDocuments(object threadState)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            object[] args = threadState as object[];
            // Exactly five entries are required; any other count is rejected with a warning before
            // progress is touched.
            if (args == null || args.Length != 5)
            {
                CMSLogger.Logger.Warn("Invalid arguements passed to ImportDocuments");
                return;
            }

            Business.Doc.Folder.IFolderInfo currentFolder = args[0] as Business.Doc.Folder.IFolderInfo;
            IProgressCallback progress = args[1] as IProgressCallback;
            List<DragAndDropDocument> documents = args[2] as List<DragAndDropDocument>;
            IDDInfoDescriptor parentElement = args[3] as IDDInfoDescriptor;
            Business.Doc.IDocumentInfo parentDocument = args[4] as Business.Doc.IDocumentInfo;

            // Only parentDocument may be null, and a non-null value switches to linked import. On
            // early exit, progress still gets Begin and End so its display can close.
            if (currentFolder == null || progress == null || documents == null || parentElement == null || (documents.Count == 0))
            {
                if (progress != null)
                {
                    progress.Begin();
                    progress.End();
                }
                return;
            }

            // May be null; every use below checks it first.
            IOutlookAddInMgmtSession outlookFilingSession = SessionResolver.Resolve<IOutlookAddInMgmtSession>("OutlookAddInMgmtSession");

            progress.Begin(0, documents.Count);
            try
            {
                // The target URI maps the parent's model id to its id and "oe.folder" to the
                // folder id. The security check judges creating an "oe.doc" against that target.
                Dictionary<string, int> targetIdUri = new Dictionary<string, int>();
                FolderInfoDescriptor folderInfoDes = new FolderInfoDescriptor(currentFolder);
                folderInfoDes.ModelId = "oe.folder";
                targetIdUri.Add(parentElement.ModelId, parentElement.ID);
                targetIdUri.Add(folderInfoDes.ModelId, currentFolder.ID);
                CMS.Security.IDDUri targetUri = new CMS.Security.IDDUri(targetIdUri);

                IDataDrivenModel docModel = DDMdlCache.Instance.GetModel("oe.doc");
                CMS.Security.SecurityContext securityResult = SecurityContextManager.Instance.IsSupported(folderInfoDes, targetUri,
                    Authentication.Instance.LoggedOnUser,
                    SecurityContextManager.SecurityAction.CREATE, docModel.ModelName);
                // Nothing is imported when the answer is not Allow or the parent is locked down.
                if (securityResult != CMS.Security.SecurityContext.Allow || InfoSecurityLockdown.Instance.IsLockedDown(parentElement.ModelId, parentElement.ID))
                {
                    MessageBox.Show("You do not have permission to add a document here.",
                        DomainManager.Instance.Domain + " - Import Document", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    progress.End();
                    return;
                }

                int stepCount = 0;
                foreach (DragAndDropDocument currentDocument in documents)
                {
                    try
                    {
                        if (currentDocument == null) continue;

                        progress.SetText("Importing " + currentDocument.DocumentName);
                        // StepTo gets the value before the increment, so the first document
                        // reports 0, the second 1, and so on.
                        progress.StepTo(stepCount++);

                        // The parent's file-system id, passed both to the Lotus plugin and to the
                        // plain Import call.
                        int primaryIDModelID = ClientDocumentHelper.GetFsId(parentElement);
                        if (currentDocument is LotusNotesDragDropDocument)
                        {
                            // The plugin performs its own import; no notification, properties
                            // dialog or abort check happens here for these items.
                            _lotusDragDropManager.HandleDragDrop(currentDocument as LotusNotesDragDropDocument, primaryIDModelID, parentElement.ID, currentFolder.ID);
                            continue;
                        }
                        else
                        {
                            string msgEmailFilePath = string.Empty;
                            // msgEmailFilePath keeps the original message path, because a Word
                            // conversion replaces FilePath and the later metadata reads need the
                            // message file.
                            if (currentDocument is DragAndDropEmailDocument)
                            {
                                DragAndDropEmailDocument emailDocument = (currentDocument as DragAndDropEmailDocument);

                                msgEmailFilePath = emailDocument.FilePath;
                                if (emailDocument.EmailType == EmailImportType.WORD)
                                {
                                    emailDocument.FilePath = ArchiveHelper.EmailToWord(emailDocument.FilePath);
                                    // FilePath now points to the converted file, so the cleanup's
                                    // lookup by FilePath finds and deletes this entry and its
                                    // folder.
                                    lock (_tempDropFiles) { _tempDropFiles.Add(emailDocument.FilePath); }
                                }
                            }

                            string monikor = string.Empty;
                            Business.Doc.IDocumentInfo docInfo = null;
                            
                            // A linked import under a parent document skips the duplicate-filing
                            // check, so monikor stays empty for it.
                            if (parentDocument != null)
                            {
                                docInfo = DocumentController.ImportLinked(parentDocument, currentDocument.DocumentName, currentDocument.FilePath, progress);
                            }
                            else
                            {
                                // The already-filed check applies only to emails dropped directly
                                // onto a case descriptor.
                                if (currentDocument is DragAndDropEmailDocument && parentElement is ICaseInfoDescriptor)
                                {
                                    MailMessage email = MailMessage.Load(msgEmailFilePath, ArchiveHelper.GetMessageFormat(currentDocument.DocumentName)); //Load message from .msg
                                    string emailTo = email.To == null ? string.Empty : Convert.ToString(email.To);
                                    string emailFrom = email.From == null ? string.Empty : Convert.ToString(email.From);

                                    /*
                                     * For the case where unable to extract
                                     */
                                    if (String.IsNullOrEmpty(emailFrom))
                                    {
                                        emailFrom = EmailFormat.GetFromDisplayNameLegacy(currentDocument.FilePath);
                                    }

                                    DateTime emailDate = email.Date;
                                    string emailSubject = email.Subject == null ? string.Empty : Convert.ToString(email.Subject);
                                    string emailContent = email.Body == null ? string.Empty : email.Body;
                                    // The monikor is built from sender, subject, date, body and
                                    // message id. It serves both to detect an earlier filing and,
                                    // after import, as the value recorded by SaveFiling.
                                    monikor = OutlookAddInUtil.ToMonikor(emailFrom, emailSubject, emailDate, emailContent
                                        , email.MessageId // id                            
                                        );

                                    if (outlookFilingSession != null)
                                    {                                       
                                        if (outlookFilingSession.IsAlreadyFiled(new List<string>() { monikor }, parentElement as ICaseInfoDescriptor).Count != 0)
                                        {
                                            // Answering No skips this email without importing it;
                                            // the progress step was already taken.
                                            if (MessageBox.Show(progress as IWin32Window, "This email appears to already be filed. Are you sure you would like it filed again?", "File Email", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                }

                                docInfo = DocumentController.Import(primaryIDModelID, parentElement.ID, currentFolder.ID, currentDocument.DocumentName, currentDocument.FilePath, progress);
                            }

                            // For emails, the addresses, date and subject are read again from the
                            // message file and written to the stored entity. They are then copied
                            // into docInfo, so the create notification below already carries them.
                            if (currentDocument is DragAndDropEmailDocument)
                            {
                                IDataDrivenInfo entity = EntityUtil.Instance.FindByPrimaryKey("oe.doc", docInfo.ID);
                                if (entity != null)
                                {
                                    MailMessage email = MailMessage.Load(msgEmailFilePath, ArchiveHelper.GetMessageFormat(currentDocument.DocumentName)); //Load message from .msg
                                    string emailTo = email.To == null ? string.Empty : Convert.ToString(email.To);
                                    string emailFrom = email.From == null ? string.Empty : Convert.ToString(email.From);
                                    string emailCC = email.CC == null ? string.Empty : Convert.ToString(email.CC);
                                    string emailBcc = email.Bcc == null ? string.Empty : Convert.ToString(email.Bcc);

                                    /*
                                     * For the case where unable to extract
                                     */
                                    if(String.IsNullOrEmpty(emailFrom))
                                    {
                                        emailFrom = EmailFormat.GetFromDisplayNameLegacy(msgEmailFilePath);
                                    }

                                    DateTime emailDate = email.Date;
                                    string emailSubject = email.Subject == null ? string.Empty : Convert.ToString(email.Subject);

                                    DocumentEmailMetaDataHelper.PopulateDocumentWithEmailData(ref entity, emailTo, emailFrom, emailDate, emailSubject, emailCC, emailBcc);
                                    EntityUtil.Instance.Session.Update(ref entity);

                                    /* Update the info object to reflect changes */
                                    docInfo["oe.doc.emailto"].Value = entity["oe.doc.emailto"].Value;
                                    docInfo["oe.doc.emailfrom"].Value = entity["oe.doc.emailfrom"].Value;
                                    docInfo["oe.doc.emailsubject"].Value = entity["oe.doc.emailsubject"].Value;
                                    docInfo["oe.doc.emaildate"].Value = entity["oe.doc.emaildate"].Value;

                                    if (outlookFilingSession != null)
                                    {                                       
                                        // Records the filing under the monikor. monikor is empty
                                        // when the duplicate check did not run, and that empty
                                        // value is what gets saved.
                                        outlookFilingSession.SaveFiling(docInfo.InfoID, docInfo.ID, monikor);
                                    }
                                }
                            }

                            // Raised after the metadata update, so listeners receive the email
                            // fields.
                            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, docInfo));

                            // The setting is read for each document; when on, a properties dialog
                            // opens for each import and for each linked attachment.
                            bool showProperties = CMSConfigurationSettings.GetConfigBoolean("cms.document.create.properties.show", false);
                            if (showProperties)
                            {
                                DocumentPropertiesDialog.ShowDialog(docInfo, progress as Control);
                            }

                            if (currentDocument is DragAndDropEmailDocument)
                            {
                                DragAndDropEmailDocument emailDocument = (currentDocument as DragAndDropEmailDocument);
                                // When attachments were not split out, each saved attachment is
                                // imported linked to the email document, and a null result is
                                // skipped. Attachments that are themselves .msg files have their
                                // own attachments extracted, one level deeper.
                                if (!emailDocument.AttachmentsSplit)
                                {
                                    foreach (DragAndDropAttachmentDocument attDocument in emailDocument.Attachments)
                                    {
                                        Business.Doc.IDocumentInfo attDocInfo = DocumentController.ImportLinked(docInfo, attDocument.DocumentName, attDocument.FilePath, progress);
                                        if (attDocInfo == null)
                                        {
                                            continue;
                                        }

                                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, attDocInfo));

                                        if (string.Compare(FileSystemLayer.GetExtension(attDocInfo.Name), ".msg", true) == 0)
                                        {
                                            // The nested email's Modified value is passed as the
                                            // timestamp; when it is null,
                                            // ExtractAndImportEmailAttachments uses the nested
                                            // email's own date.
                                            ExtractAndImportEmailAttachments(attDocInfo, attDocInfo.Modified);
                                        }

                                        if (showProperties)
                                        {
                                            DocumentPropertiesDialog.ShowDialog(attDocInfo, progress as Control);
                                        }
                                    }
                                }
                            } //if (currentDocument is DragAndDropEmailDocument)

                        } //if (currentDocument is LotusNotesDragDropDocument) else

                        // Checked after each document. Returning here still runs the finally
                        // block, so cleanup and progress.End happen.
                        if (progress.IsAborting)
                        {
                            return;
                        }
                    }
                    catch (ValidationException ex)
                    {
                        // A validation failure on one document is reported, and the loop moves on
                        // to the next document.
                        DocumentUiFormHelper.HandleValidationException(ex, null);
                    }
                }
            }
            catch (UserCancelledException)
            { }
            catch (RetrieveException rex)
            {
                CMSLogger.Logger.Error(rex);
                MessageBox.Show(@"Failed to import document. " + rex.Message,
                                DomainManager.Instance.Domain + " - Import Document - Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                string errMsg ="Failed to import document. Please make sure document you are trying to import is not already open.";
                // The exception's own message is shown unless it is exactly the generic "Failed to
                // import document", in which case the longer hint text is used.
                if (!string.Equals(ex.Message, "Failed to import document"))
                {
                    errMsg = ex.Message;
                }
                MessageBox.Show(errMsg,
                                DomainManager.Instance.Domain + " - Import Document - Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
            }
            finally
            {
                try
                {
                    // Covers every email in the list, imported or not. Saved attachment files are
                    // always deleted. The email file and its folder are deleted only if they were
                    // a tracked temp file. Errors are swallowed so that progress.End still runs.
                    foreach (DragAndDropDocument currentDocument in documents)
                    {
                        if (currentDocument is DragAndDropEmailDocument)
                        {
                            DragAndDropEmailDocument emailDoc = (currentDocument as DragAndDropEmailDocument);
                            foreach (DragAndDropDocument att in emailDoc.Attachments)
                            {
                                FileSystemLayer.DeleteIfExists(att.FilePath);
                            }
                            bool isTempFile;
                            lock (_tempDropFiles) { isTempFile = _tempDropFiles.Remove(emailDoc.FilePath); }
                            if (isTempFile)
                            {
                                string dir = Path.GetDirectoryName(emailDoc.FilePath);
                                FileSystemLayer.DeleteIfExists(emailDoc.FilePath);
                                FileSystemLayer.DeleteDirectory(dir, false);
                            }
                        }
                    }
                }
                catch
                { }

                // Runs on every path after the permission setup, including abort and error exits.
                progress.End();
            }
        }
        #endregion
    }
}
