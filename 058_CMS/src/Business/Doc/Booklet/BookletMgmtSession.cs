/*
 * Stores booklets and their content rows, and builds brief documents from them. The session class
 * writes booklets through BookletDataTier and fires a BOOKLET notification after each write. At
 * startup it also registers for DOCUMENT delete events, so OnEvent can remove booklet content that
 * points at a deleted document. Brief generation runs in one of two ways. In process, the nested
 * InternalBriefCreator copies each source document to a temp file, feeds the copies to a PDF or
 * Word bundle builder, saves the result and can import it into the archive. With multi-process
 * enabled, the arguments are stored under a tick key and an external generator is started, which
 * collects them through GetBriefCreationArgs. ComponentStartupPhase2 must run before any method
 * that fires a notification, because it sets the connection those methods use.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.IO;
using Aspose.Words;
using Aspose.Words.Markup;
using System.Reflection;
using CMS.Business.Doc.Booklet;
using CMS.Business.Booklet;
using CMS.Business.Brief;
using CMS.Business.Notification;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Transfer;
using CMS.Business.Exceptions;
using CMS.Business.Security;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Word;
using CMS.Config;
using CMS.Data.Doc;
using CMS.Data.Doc.Booklet;
using CMS.Ui.Util;

namespace CMS.Business.Doc.Booklet
{
    /// <summary>
    /// Session-wide state is kept in the fields at the end of the class: the notification
    /// connection and cookie set during startup, and the pending-argument table shared by
    /// CreateBookletDocument and GetBriefCreationArgs.
    /// </summary>
    public class BookletMgmtSession : AMgmtSession, IBookletMgmtSession, INotificationSink
    {
        public override string Name { get { return BookletMgmtSessionName.NAME; } }

        public override bool ComponentStartupPhase2()
        {
            // force creation of data tier so that related db schema's are upgraded
            // for the new brief feature (~v3.2)
            BookletDataTier briefDT = BookletDataTier.Instance;

            // Check for upgrade of briefing methodology
            BriefToBookletUpgrade briefDataUpgrade = new BriefToBookletUpgrade();
            // The upgrade only runs when NeedUpgrade reports it is needed, so later startups skip
            // it.
            if (briefDataUpgrade.NeedUpgrade())
                briefDataUpgrade.PerformUpgrade();
            
            // create notification connection
            this._notificationConnection = (INotificationPullSource) Util.SessionResolver.Resolve(typeof(INotificationPullSource), "NotificationMgmtSession");
            // Subscribes this object as a sink for DOCUMENT/DELETE events only, which OnEvent
            // handles. The returned cookie replaces the -1 default, which tells ComponentShutdown
            // that there is a registration to undo.
            this._notificationCookie = PullNotificationSessionProxy.Instance.Register(this, NotificationClass.DOCUMENT.ToString(), NotificationType.DELETE);

            return true;
        }

        /// <summary>
        /// Unregister and clean up
        /// </summary>
        public override bool ComponentShutdown()
        {
            try 
            {
                // A cookie of -1 means startup never registered, so there is nothing to
                // unregister.
                if (this._notificationCookie != -1)
                {
                    PullNotificationSessionProxy.Instance.Unregister(this._notificationCookie);
                }
            } 
            catch (Exception ex) 
            { 
                CMSLogger.Logger.Error(ex); 
                // An unregister failure is logged and reported as a false shutdown result instead
                // of being thrown.
                return false; 
            }
            
            return true;
        }

        /// <see cref="IBookletMgmtSession.GetBriefCreationArgs"/>
        public BriefCreationArgs GetBriefCreationArgs(long key)
        {
            // Each key can be collected only once. The entry is removed right after it is read, so
            // a second call with the same key throws "Key not found".
            if (!multiProcessArgs.ContainsKey(key))
                throw new Exception("Key not found");

            BriefCreationArgs args = multiProcessArgs[key];
            multiProcessArgs.Remove(key);

            return args;
        }

        /// <see cref="IBookletMgmtSession.GetBookletTemplate"/>
        public string GetBookletTemplate()
        {
            try
            {
                // The configured path itself is returned without making a copy.
                // GetInitialBundleTemplate downloads it to a temp file itself.
                var templateLocation = CMSConfigurationSettings.AppSettings["cms.booklet.template"];

                // Check if template configuration exists
                if (string.IsNullOrEmpty(templateLocation) || !File.Exists(templateLocation))
                {
                    // An unset setting, or a path that does not exist on disk, is logged and gives
                    // null. Only unexpected errors reach the catch and become a CMSException.
                    CMSLogger.Logger.Error("Failed to get brief template from location - " + templateLocation);
                    return null;
                }

                return templateLocation;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("BookletMgmtSession: Failed to GetBookletTemplate.");                
            }
        }

        // internal class used to create a single brief
        private class InternalBriefCreator
        {
            LastItemAdded _lastItemAdded = LastItemAdded.None;
            bool _firstDocument = false;
            bool _firstCatgegory = false;
            int _briefContentsDepth = 0;

            /// <see cref="IBookletMgmtSession.CreateBookletDocument"/>
            public IDocumentInfo CreateBriefDocument(string bookletName, IBooklet booklet, List<IBookletContent> bookletContents, IDDInfoDescriptor infoDes, IDocumentInfo template, 
                Hashtable replacements, int folderId, BookletConfig bookletConfig, BookletFormat bookFormat, IUserInfo userInfo, ref string saveLocation, out string[] errorList)
            {
                // Every failure in this method lands in the catch at its end. The method then
                // returns null, with the exception message as the only entry in errorList and an
                // empty saveLocation, so callers test for null instead of catching.
                try
                {
                    ArrayList warnings = new ArrayList();
                    long startTicks = DateTime.Now.Ticks;

                    // Create bundle builder
                    IBundleBuilder builder;
                    // Only BookletFormat.PDF selects the PDF builder, and every other format value
                    // gets the Word builder.
                    if (bookFormat == BookletFormat.PDF) builder = new PdfBundleBuilder();
                    else builder = new WordBundleBuilder();
                    builder.BookletContents = bookletContents;
                    builder.Config = bookletConfig;
                    // When the config supplies its own table-of-contents template, the base
                    // template is left empty. Otherwise the configured booklet template is
                    // downloaded to a temp file, and this gives an empty string if the template is
                    // missing or the download produced no file.
                    builder.Template = bookletConfig.TableOfContentsTemplate != null ? string.Empty : GetInitialBundleTemplate();

                    // Create dictionary of all replacements
                    var docReplacements = new Dictionary<string, string>();
                    // Each value is turned into text with ToString, so a null value throws and
                    // aborts the whole creation through the outer catch.
                    foreach (string key in replacements.Keys)
                        docReplacements.Add(key, replacements[key].ToString());
                    builder.Replacements = docReplacements;

                    // Get locally saved file path
                    var docPath = GetCopiedServerDoc(template, docReplacements);

                    // Add header
                    builder.AddHeader(booklet, docPath, bookletConfig.TableOfContents);

                    // Add introduction
                    if (bookletConfig.Introduction) builder.AddIntroduction();

                    // Process booklet contents and add sections / documents
                    GenerateBrief(booklet, bookletContents, builder, bookletConfig, ref warnings);

                    // Add conclusion
                    if (bookletConfig.Appendix) builder.AddAppendix();

                    // Format entire booklet
                    builder.FormatBriefDocument(booklet, replacements);

                    // Save generated document
                    saveLocation = this.TempSaveBriefDocument(bookletName, builder, infoDes, booklet);

                    // Common values and create doc info
                    int fsid = DocumentHelper.GetFsid(infoDes);
                    var userRoles = new List<AccessControlEntry>();
                    { foreach (IUserRoleInfo entry in userInfo.UserRoles) { new AccessControlEntry(entry.ID, new List<string> { "READ", "READ", "UPDATE" }); } };
                    IDocumentInfo briefInfo = new DocumentInfo(new AccessControlList(userRoles),true);
                    briefInfo.Name = bookletName;
                    briefInfo.FSID = fsid;
                    briefInfo.InfoID = infoDes.ID;
                    briefInfo.Created = DateTimeUtil.CurrentUtcTime;
                    briefInfo.Modified = DateTimeUtil.CurrentUtcTime;
                    briefInfo.FolderID = folderId;

                    // if generating from explorer view, we want the client to receive the file and do the saving since this is more user friendly
                    // we will therefore not save the document to the server archive, but keep location for the client to download it
                    if (folderId != -1)
                    {
                        // Size is read from the temp file that TempSaveBriefDocument wrote. With
                        // folderId -1 this branch is skipped, Size stays unset, and the file is
                        // left at saveLocation for the client.
                        briefInfo.Size = new FileInfo(saveLocation).Length;

                        // Save generated document to archive
                        IFileTransferContext ftContext = new FileTransferContext();
                        // The context is built from the new info before the import. Import
                        // receives briefInfo by reference, so the archive check below uses
                        // whatever instance Import leaves behind.
                        ftContext.DocumentId = briefInfo.ID;
                        ftContext.InfoId = briefInfo.InfoID;
                        ftContext.MasterSite = briefInfo.MasterSite;
                        ftContext.UniqueName = saveLocation;
                        ftContext.FsId = briefInfo.FSID;

                        // The archive check runs only when the config asks for archiving and the
                        // import succeeded. AddBookletToArchive logs import errors and returns
                        // false, and in that case briefInfo is still returned without any check.
                        if (bookletConfig.SaveBriefToArchive && AddBookletToArchive(ref briefInfo, ftContext, userInfo))
                        {
                            var archiveLocation = string.Empty;
                            try
                            {
                                // Ensure document exists in archive
                                archiveLocation = DocumentArchiveAccessManager.Instance.Fetch(briefInfo);
                                // Fetching the archived copy and testing that it exists turns an
                                // import that quietly did nothing into an exception. The outer
                                // catch then converts it into a null result carrying this message.
                                if (!FileSystemLayer.FileExists(archiveLocation))
                                    throw new CMSException("The created brief document could not be found");
                            }
                            catch (Exception e)
                            {
                                string err = string.Format("Failed to move brief document {0} from temp location {1} to archive location {2}", briefInfo.ID, saveLocation, archiveLocation);
                                CMSLogger.Logger.Error(err, e);
                                throw new CMSException(err, e);
                            }
                        }
                    }

                    // Log
                    if (CMSLogger.Logger.IsDebugEnabled)
                        CMSLogger.Logger.Debug(String.Format("Booklet creation took {0} for document - {1}", TimeSpan.FromTicks(DateTime.Now.Ticks - startTicks), briefInfo.Name));

                    // Errors collected by the builder do not stop generation. The document is
                    // still returned, and its errors are handed back alongside it.
                    errorList = builder.Errors.ToArray();
                    return briefInfo;
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                    errorList = new[] { e.Message };
                    saveLocation = string.Empty;
                    return null;
                }
            }

            /// <summary>
            /// Wraps the import so that any exception is logged and reported as false instead of
            /// reaching CreateBriefDocument.
            /// </summary>
            public bool AddBookletToArchive(ref IDocumentInfo briefDocumentInfo, IFileTransferContext ftContext, IUserInfo userInfo)
            {
                try
                {
                    DocumentMgmtSessionSingleton.MasterSession.Import(ref briefDocumentInfo, ftContext, true);
                    return true;
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    return false;
                }
            }

            /// <summary>
            /// Processes all booklet contents and generates the brief
            /// </summary>
            private void GenerateBrief(IBooklet booklet, List<IBookletContent> nodes, IBundleBuilder builder, BookletConfig bookletConfig, ref ArrayList warnings)
            {
                // First, generate section numbering if required
                var sectionNumbering = new Dictionary<IBookletContent, string>();
                // With numbering off the map stays empty, and every section later gets an empty
                // numbering string.
                if (bookletConfig.UseSectionNumbering)
                {
                    // Determine child offset
                    int offset = 1;
                    // The offset passed to GenerateHeaderNumbering is 1, or 2 when an introduction
                    // is added before the sections.
                    if (bookletConfig.Introduction)
                        offset++;

                    sectionNumbering = BookletContentWrapper.GenerateHeaderNumbering(nodes, offset);
                }

                // Process each booklet fragment
                foreach (IBookletContent node in nodes)
                {
                    // Is this booklet content a section?
                    if (node.Type == BookletContentType.Section)
                    {
                        // A section's document is picked in this order: its own DocId first, then
                        // the booklet's separator sheet. A DocId of -2 suppresses both. The
                        // variable stays null when there is no document, and AddSection then
                        // receives a null path.
                        IDocumentInfo sectionDoc = null;

                        // check for section doc
                        if (node.DocId != -1 && node.DocId != -2)
                        {
                            // Get section details
                            sectionDoc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(node.DocId);

                            // A section whose document cannot be found is logged and skipped
                            // entirely, heading included, and the loop moves on to the next node.
                            if (sectionDoc == null)
                            {
                                CMSLogger.Logger.Error("Failed to lookup brief section document-" + node.DocId);
                                continue;
                            }
                        }

                        // check for seperator
                        else if (booklet.SeperatorSheetId != -1 && node.DocId != -2)
                        {
                            // Get section details
                            sectionDoc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(booklet.SeperatorSheetId);

                            // An unresolvable separator sheet likewise drops the whole section.
                            if (sectionDoc == null)
                            {
                                CMSLogger.Logger.Error("Failed to lookup brief separator document-" + node.DocId);
                                continue;
                            }
                        }


                        // Create a copy of server document on local machine
                        string docPath = null;
                        if (sectionDoc != null)
                            docPath = GetCopiedServerDoc(sectionDoc);

                        var numbering = string.Empty;
                        // Sections missing from the numbering map get an empty numbering string.
                        if (sectionNumbering.ContainsKey(node))
                            numbering = sectionNumbering[node];

                        builder.AddSection(node, docPath, numbering); 
                    }

                    // Otherwise it must be a document
                    else if (node.Type == BookletContentType.Document)
                    {
                        // Get document details
                        var doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(node.DocId);
                        // A missing document is logged and left out, and the rest of the booklet
                        // is still generated. Nodes that are neither sections nor documents are
                        // ignored by this loop.
                        if (doc == null)
                        {
                            CMSLogger.Logger.Error("Failed to lookup brief document-" + node.DocId);
                            continue;
                        }

                        // Create a copy of server document on local machine
                        var docPath = GetCopiedServerDoc(doc);
                        builder.AddDocument(node, doc, docPath);
                    } 
                }
            }

            /// <summary>
            /// Gets the initial document for the brief.
            /// This document outlines standard settings such as security, header/footer, pagination, styles, etc
            /// </summary>
            /// <returns>Saved location of initial document template</returns>
            private string GetInitialBundleTemplate()
            {
                // The call goes through the session singleton. Its null result for a missing
                // template is mapped here to an empty string, which the builder receives as "no
                // template".
                var templateLocation = BookletMgmtSessionSingleton.Instance.GetBookletTemplate();
                if (templateLocation == null) 
                    return string.Empty;               

                // Create temp file path
                string tempLocation = FileSystemLayer.CombinePaths(FileSystemLayer.GetTempPath(), FileSystemLayer.GetFileName(templateLocation));

                    // Get template file
                    FileTransferClient fileTransferClient = new FileTransferClient(false);
                // The download gives no status that is checked here. Success is judged only by
                // whether the file exists afterwards.
                fileTransferClient.Download(tempLocation, templateLocation, null);

                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempLocation + "'");

                if (!File.Exists(tempLocation))
                        return string.Empty;

                return tempLocation;
            }

            /// <summary>
            /// Creates a copy of document on server and saves it on local machine
            /// </summary>
            /// <returns>Saved location on local machine</returns>
            private string GetCopiedServerDoc(IDocumentInfo docInfo, Dictionary<string, string> replacements = null)
            {
                // Null document info gives an empty string. CreateBriefDocument then passes that
                // as the header path when no template document is supplied.
                if (docInfo == null) 
                    return string.Empty;

                // Create new temporary file path on local machine
                string sourceDocLocation = DocumentArchiveAccessManager.Instance.Fetch(docInfo);
                var docExt = FileSystemLayer.GetExtension(docInfo.Name);
                // The temp file gets the same extension as the document name, so the builder can
                // tell the file type from it.
                string tempLocation = GetTempFilename(docExt);

                // Tags are only replaced in Word files, and only when there are replacements.
                // Everything else is copied byte for byte. The extension test is case sensitive,
                // so for example a "Letter.DOCX" template is copied unchanged even when
                // replacements are given.
                if ((docExt == ".docx" || docExt == ".doc") && replacements != null && replacements.Count > 0)
                {
                    using (var sourceStream = new FileStream(sourceDocLocation, FileMode.Open, FileAccess.ReadWrite))
                    {
                        // Aspose loads the fetched archive copy from the stream, replaces the tags
                        // in memory and saves to the temp path, choosing the output format from
                        // that path's extension. The archive file itself is not written.
                        Document doc = new Document(sourceStream);
                        AsposeWordHelper.Instance.ReplaceTags(doc, replacements);
                        doc.Save(tempLocation);
                    }
                }
                else
                    FileSystemLayer.FileCopy(sourceDocLocation, tempLocation);

                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempLocation + "'");
                return tempLocation;
            }

            /// <summary>
            /// Ensures unique temporary filename
            /// </summary>
            private string GetTempFilename(string extension)
            {
                // The temp-name helper is given the extension, so the brief builders see the same
                // file type as the source document.
                return FileSystemLayer.GetTempFileName(extension);
            }

            /// <summary>
            /// Writes the new brief to the document archive. Document is Checked In by default.
            /// </summary>
            private bool AddBriefToArchive(ref IDocumentInfo briefDocumentInfo, IFileTransferContext ftContext, IUserInfo userInfo)
            {
                DocumentMgmtSessionSingleton.MasterSession.Import(ref briefDocumentInfo, ftContext, true);               
                return true;
            }

            /// <summary>
            /// Returns the temporary save location of the new brief
            /// </summary>
            private string GetTempSaveLocation(string briefName)
            {
                var briefTitle = Path.GetFileNameWithoutExtension(briefName);
                var extension = Path.GetExtension(briefName);
                // The current tick count makes the name unique per call. For example, "Report.pdf"
                // at tick 12345 becomes title "Report(12345)" with extension ".pdf".
                var uniqueName = string.Format("{0}({1})", briefTitle, DateTime.Now.Ticks);

                // The temp-file helper builds the final path from the unique name and the
                // extension.
                return FileSystemLayer.GetTempFileName(uniqueName, extension);
            }

            /// <summary>
            /// Saves the brief to local disk. This is quickly removed once added to archive.
            /// </summary>
            private string TempSaveBriefDocument(string briefName, IBundleBuilder builder, IDDInfoDescriptor infoDes, IBooklet briefInfo)
            {
                // Generate initial location
                var tempLocation = GetTempSaveLocation(briefName);

                // Save to local disk
                builder.Save(tempLocation);

                // The full temp path is logged, so the temp file can be traced after the run.
                CMSLogger.Logger.Debug(
                    MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name +
                    " - Created temp file '" + tempLocation + "'");

                return tempLocation;
            }
        }

        /// <see cref="IBookletMgmtSession.CreateBookletDocument"/>
        public IDocumentInfo CreateBookletDocument(string bookletName, IBooklet booklet, List<IBookletContent> bookletContents, IDDInfoDescriptor infoDes, IDocumentInfo template,
                Hashtable replacements, int folderId, BookletConfig bookConfig, BookletFormat bookFormat, IUserInfo userInfo, ref string saveLocation, out string[] errorList)
        {
            // In-process generation does not throw, because InternalBriefCreator returns null
            // instead. This catch only covers building and starting the external process, and it
            // rethrows as CMSException without the inner exception.
            try
            {
                // Generate in new process
                if (multiProcessEnabled)
                {
                    // In multi-process mode the method always returns null, leaves errorList empty
                    // and leaves saveLocation unchanged. The brief is produced by the external
                    // process.
                    var genArgs = new BriefCreationArgs
                    {
                        BookFormat = bookFormat,
                        Booklet = booklet,
                        BookletConfig = bookConfig,
                        BookletContents = bookletContents,
                        BookletName = bookletName,
                        FolderId = folderId,
                        InfoDes = infoDes,
                        Replacements = replacements,
                        Template = template,
                        UserInfo = userInfo,
                    };

                    errorList = new string[0];

                    GenerateBriefInNewProcess(genArgs);

                    return null;
                }

                // Create booklet generator
                var booklet_generator = new InternalBriefCreator();
                // A new creator is made for each call, so no per-run state is shared between
                // requests.
                var briefInfo = booklet_generator.CreateBriefDocument(bookletName, booklet, bookletContents, infoDes, template, replacements, folderId, 
                    bookConfig, bookFormat, userInfo, ref saveLocation, out errorList);

                return briefInfo;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("BookletMgmtSession: Failed to CreateBookletDocument.");
            }
        }

        /// <see cref="IBookletMgmtSession.CreateBooklet"/>
        public int CreateBooklet(IBooklet booklet, List<IBookletContent> contentList, int userId)
        {
            try
            {
                // The booklet row is inserted first to obtain its id, and the content rows are
                // then written under that id. CreateBookletContent fires its own UPDATE event
                // before the CREATE event below. If content creation fails, the booklet row
                // already exists and the error is rethrown as "Failed to create Booklet".
                int bookletId = BookletDataTier.Instance.CreateBooklet(booklet);
                CreateBookletContent(bookletId, contentList, userId);

                ObjectEventArgs ev = new ObjectEventArgs(NotificationClass.BOOKLET, NotificationType.CREATE, booklet, userId);
                // The CREATE event carries the booklet object and fires only after all rows are
                // written.
                this._notificationConnection.Fire(ev);

                return bookletId;
            }
            catch (Exception e)
            {
                string error = "Failed to create Booklet";
                CMSLogger.Logger.Error(error, e);
                // The cause is logged together with this message, and only the message is passed
                // on in the thrown CMSException.
                throw new CMSException(error);
            }
            finally
            {
            }
        }

        /// <see cref="IBookletMgmtSession.UpdateBooklet"/>
        public void UpdateBooklet(IBooklet booklet, int userId)
        {
            try
            {
                try
                {
                    BookletDataTier.Instance.UpdateBooklet(booklet);

                    ObjectEventArgs ev = new ObjectEventArgs(NotificationClass.BOOKLET, NotificationType.UPDATE, booklet, userId);
                    // The UPDATE event fires only after the data tier call returns, so a failed
                    // update sends no notification.
                    this._notificationConnection.Fire(ev);
                }
                catch (Exception e)
                {
                    string error = "Failed to update Booklet";
                    CMSLogger.Logger.Error(error, e);
                    throw new CMSException(error);
                }
            }
            finally
            {
            }
        }

        /// <see cref="IBookletMgmtSession.DeleteBooklet"/>
        public void DeleteBooklet(int bookletId, int userId)
        {
            try
            {
                try
                {
                    BookletDataTier.Instance.DeleteBooklet(bookletId);

                    // Unlike create and update, the DELETE event carries only the booklet id,
                    // because the booklet object is gone.
                    ObjectEventArgs ev = new ObjectEventArgs(NotificationClass.BOOKLET, NotificationType.DELETE, bookletId, userId);
                    this._notificationConnection.Fire(ev);
                }
                catch (Exception e)
                {
                    string error = "Failed to delete Booklet";
                    CMSLogger.Logger.Error(error, e);
                    throw new CMSException(error);
                }
            }
            finally
            {
            }
        }

        /// <see cref="IBookletMgmtSession.CreateBookletContent"/>
        public void CreateBookletContent(int bookletId, List<IBookletContent> contentList, int userId)
        {
            try
            {
                try
                {
                    foreach (IBookletContent content in contentList)
                    {
                        // Each item's BookletId is overwritten with the given id before insert, so
                        // whatever id the caller set is ignored.
                        content.BookletId = bookletId;
                        BookletDataTier.Instance.CreateBookletContent(bookletId, content);
                    }

                    // One UPDATE event is fired per batch, even for an empty list. If an insert
                    // fails midway, earlier rows stay written and no event fires.
                    ObjectEventArgs ev = new ObjectEventArgs(NotificationClass.BOOKLET, NotificationType.UPDATE, bookletId, userId);
                    this._notificationConnection.Fire(ev);
                }
                catch (Exception e)
                {
                    string error = "Failed to create Booklet Content";
                    CMSLogger.Logger.Error(error, e);
                    throw new CMSException(error);
                }
            }
            finally
            {
            }
        }

        /// <see cref="IBookletMgmtSession.UpdateBookletContent"/>
        public void UpdateBookletContent(int bookletId, List<IBookletContent> updatedList, int userId)
        {
            try
            {
                try
                {
                    foreach (IBookletContent content in updatedList)
                    {
                        // Rows are updated one by one using only the content object. A failure
                        // midway leaves the earlier updates in place and skips the notification.
                        BookletDataTier.Instance.UpdateBookletContent(content);
                    }

                    ObjectEventArgs ev = new ObjectEventArgs(NotificationClass.BOOKLET, NotificationType.UPDATE, bookletId, userId);
                    this._notificationConnection.Fire(ev);
                }
                catch (Exception e)
                {
                    string error = "Failed to update Booklet Content";
                    CMSLogger.Logger.Error(error, e);
                    throw new CMSException(error);
                }
            }
            finally
            {
            }
        }

        /// <see cref="IBookletMgmtSession.DeleteBookletContent"/>
        public void DeleteBookletContent(int bookletId, List<IBookletContent> deletedList, int userId)
        {
            try
            {
                try
                {
                    foreach (IBookletContent content in deletedList)
                    {
                        // Deletions run item by item, with the same partial-result behaviour on
                        // failure as the update loop.
                        BookletDataTier.Instance.DeleteBookletContent(content);
                    }

                    ObjectEventArgs ev = new ObjectEventArgs(NotificationClass.BOOKLET, NotificationType.UPDATE, bookletId, userId);
                    this._notificationConnection.Fire(ev);
                }
                catch (Exception e)
                {
                    string error = "Failed to delete Booklet Content";
                    CMSLogger.Logger.Error(error, e);
                    throw new CMSException(error);
                }
            }
            finally
            {
            }
        }

        /// <see cref="IBookletMgmtSession.GetBooklets"/>
        public List<IBooklet> GetBooklets(int infoId)
        {
            try
            {
                // Lookups pass straight through to the data tier, and any failure becomes a
                // CMSException naming the info id.
                return BookletDataTier.Instance.GetBooklets(infoId);
            }
            catch (Exception e)
            {
                string error = "Failed to get Booklets for infoId=" + infoId;
                CMSLogger.Logger.Error(error, e);
                throw new CMSException(error);
            }
            finally
            {
            }
        }

        /// <see cref="IBookletMgmtSession.GetBooklet"/>
        public IBooklet GetBooklet(int bookletId)
        {
            try
            {
                return BookletDataTier.Instance.GetBooklet(bookletId);
            }
            catch (Exception e)
            {
                string error = "Failed to get Booklet for id=" + bookletId;
                CMSLogger.Logger.Error(error, e);
                throw new CMSException(error);
            }
            finally
            {
            }
        }

        /// <see cref="IBookletMgmtSession.GetBookletContent"/>
        public List<IBookletContent> GetBookletContent(int bookletId)
        {
            try
            {
                // The list comes from the data tier as is. Failures are rethrown with the booklet
                // id in the message.
                List<IBookletContent> bookletContent = BookletDataTier.Instance.GetBookletContent(bookletId);
                return bookletContent;
            }
            catch (Exception e)
            {
                string error = "Failed to get Booklets Sections for bookletId=" + bookletId;
                CMSLogger.Logger.Error(error, e);
                throw new CMSException(error);
            }
            finally
            {
            }
        }

        private void GenerateBriefInNewProcess(BriefCreationArgs args)
        {
            // Create process arguments
            long temp = DateTime.Now.Ticks;
            // The current tick count is the key and the only command-line argument, and the
            // generator hands it back to GetBriefCreationArgs. Dictionary.Add throws
            // ArgumentException if two requests land on the same tick value, and
            // CreateBookletDocument turns that into a CMSException. An entry stays in the table
            // until it is collected.
            multiProcessArgs.Add(temp, args);

            var psi = new ProcessStartInfo();
            psi.Arguments = temp.ToString();
            psi.CreateNoWindow = true;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            // The generator executable is looked up in the same directory as this assembly.
            psi.FileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CMSBriefGenerator.exe");

            // The process is started and left running on its own. Nothing waits for it or reads
            // its exit code.
            var proc = System.Diagnostics.Process.Start(psi);
        }


        /// <summary>
        /// Removes the booklet content entries that refer to a deleted document
        /// </summary>
        private void DeleteBookletDocument(IDocumentInfo docInfo, int userId)
        {
            // The data tier returns how many content rows referred to the document, and that count
            // is only used for the debug log.
            int deleted = BookletDataTier.Instance.DeleteBookletDocument(docInfo.ID);
            if (CMSLogger.Logger.IsDebugEnabled)
                CMSLogger.Logger.Debug(string.Format("{0} booklet content entries were removed for deleted document {1}", deleted, docInfo.ID));
        }

        /// <summary>
        /// Handles a received event
        /// </summary>
        public void OnEvent(ObjectEventArgs newEvent)
        {
            // Events of any class or type other than DOCUMENT/DELETE with an IDocumentInfo payload
            // fall through and are ignored.
            if (newEvent == null)
                return;

            // Exceptions during handling are logged here and never reach the caller that
            // dispatched the event.
            try
            {
                if (NotificationHelper.IsEqual(newEvent.EventClass, NotificationClass.DOCUMENT))
                {
                    if (newEvent.EventType == NotificationType.DELETE)
                    {
                        if (newEvent.EventObject is IDocumentInfo)
                        {
                            IDocumentInfo deletedDocInfo = newEvent.EventObject as IDocumentInfo;
                            if (deletedDocInfo == null)
                                return;

                            DeleteBookletDocument(deletedDocInfo, newEvent.UserID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Null until ComponentStartupPhase2 resolves it.
        /// </summary>
        private INotificationPullSource _notificationConnection = null;
        private int _notificationCookie = -1;
        /// <summary>
        /// Read once, when the session object is constructed, and it defaults to in-process
        /// generation when the setting is absent.
        /// </summary>
        private bool multiProcessEnabled = CMSConfigurationSettings.GetConfigBoolean("cms.brief.multiprocess.enabled", false);
        /// <summary>
        /// Holds arguments from CreateBookletDocument until the external generator collects them by
        /// key.
        /// </summary>
        private Dictionary<long, BriefCreationArgs> multiProcessArgs = new Dictionary<long, BriefCreationArgs>(); 
    }
}
