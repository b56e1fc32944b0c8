/*
 * Builds a brief (a bundle document) from booklet contents either on the server or on the client,
 * then delivers the result to the user and opens it. Callers set the public fields and then call
 * OnAsyncCreateBrief. It resolves the target folder, asking to create it if missing, and picks a
 * path from GenerateOnServer: server output goes to DownloadAndOpenBrief and client output to
 * UploadAndOpenBrief. On the server path, _tempServerBriefLocation is filled by the generation
 * call and read later by the download. Progress, the wait cursor, the status bar and warning
 * dialogs are updated throughout.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.Booklet;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Impl;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Localisation;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Config;
using CMS.Util;

using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Forms.Doc;
using CMS.Business.Localisation;
using CMS.Ui.Notification;
using CMS.Ui.Status;
using CMS.Ui.Util;

#endregion

namespace CMS.Ui.Brief.Util
{
    public class AsyncBriefCreator
    {
        /// <summary>
        /// Server-side temp path of the generated file. CreateBookletDocument writes it through its
        /// ref argument, and DownloadAndOpenBrief reads it when the brief is not saved to the
        /// archive.
        /// </summary>
        private string _tempServerBriefLocation = string.Empty;

        public string BookletDocName = null;
        public IDocumentInfo template = null;
        public IDDInfoDescriptor infoDes = null;
        public Hashtable replacements = null;
        public string title = string.Empty;
        public bool entireBrief = true;
        /// <summary>
        /// When true the brief is stored in the document store and opened from there; when false it
        /// is opened from a temp copy only.
        /// </summary>
        public bool saveBrief = true;
        public BookletFormat BookFormat = BookletFormat.Word07;
        public BookletConfig config = null;
        public IBooklet Booklet = null;
        public List<IBookletContent> BookletContent = null;
        public IDDInfoDescriptor CreateInInfo = null;
        /// <summary>
        /// A value of -1 means the brief folder is resolved from infoDes; any other value is used
        /// directly as the folder ID.
        /// </summary>
        public int CreateInFolder = -1;

        /// <summary>
        /// The remote configuration gives the default, which is true when unset, and a non-empty
        /// local app setting with the same key overrides it. The value is read afresh on each
        /// access, so the generation choice and the warning text in the finally block come from
        /// separate reads.
        /// </summary>
        public static bool GenerateOnServer
        {
            get {
                bool generateOnServer = BusinessAdapter.Instance.RemoteConfiguration.GetConfigBoolean("cms.brief.server", true);
                if (!String.IsNullOrEmpty(CMSConfigurationSettings.AppSettings["cms.brief.server"])) {
                    generateOnServer = CMSConfigurationSettings.GetConfigBoolean("cms.brief.server", true);
                }
                return generateOnServer;
            }
        }

        /// <summary>
        /// The state argument is used only when it is an IProgressCallback; otherwise no progress
        /// is reported. The public fields must be set before the call, and BookletContent must be
        /// non-null because its count sizes the progress range.
        /// </summary>
        public void OnAsyncCreateBrief(object state)
        {
			IProgressCallback callback = state as IProgressCallback;
			if (callback != null)
				callback.Begin(0, BookletContent.Count + 7);

			Cursor.Current = Cursors.WaitCursor;
			long timeFix = System.DateTime.Now.Ticks;
			CMSStatus.Instance.Text = Local.Instance.GetText(200004, new string[] { title, BookletDocName });
			// Starts as an empty array so the warning block in finally always has a valid array,
			// even when an exception occurs before generation fills it.
			string[] errorList = new string[0];

			try
			{
				IDocumentInfo briefDocumentInfo = null;
                int brieffolderdId = -1;
                // With an explicit CreateInFolder the folder lookup, and any prompt to create the
                // folder, is skipped entirely.
                if (CreateInFolder == -1) {
                    // A null or dummy descriptor skips the lookup and leaves the ID at -1. A
                    // client-side save then stops before upload.
                    if (infoDes != null && !(infoDes is DummyInfoDescriptor)) {
                        IFolderInfo briefFolderInfo = GetBriefFolder(infoDes);
                        brieffolderdId = briefFolderInfo == null ? -1 : briefFolderInfo.ID;
                    }
                } else {
                    brieffolderdId = CreateInFolder;
                }

                IDDInfoDescriptor createInInfo = infoDes;
                if (CreateInInfo != null) {
                    createInInfo = CreateInInfo;
                }
                Stopwatch timer = Stopwatch.StartNew();
				if (GenerateOnServer)
                {
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        CMSLogger.Logger.Debug(string.Format("Starting server side brief generation for brief {0} on info {1}", this.BookletDocName, infoDes == null ? (-2) : infoDes.ID));
                    }
                    // Must run before DownloadAndOpenBrief, because it fills
                    // _tempServerBriefLocation through the ref argument, and the download reads
                    // that field when saveBrief is false.
                    briefDocumentInfo = BookletMgmtSessionSingleton.Instance.CreateBookletDocument(this.BookletDocName, this.Booklet, this.BookletContent, this.infoDes, template, this.replacements, brieffolderdId, config, this.BookFormat, Authentication.Instance.LoggedOnUser, ref _tempServerBriefLocation, out errorList);
                    // saveBrief decides whether the archived document or the server temp file is
                    // downloaded.
                    DownloadAndOpenBrief(briefDocumentInfo, timeFix, this.saveBrief);
                }
                else
                {
                    // The brief is first written to a random file name that keeps the original
                    // extension. BriefCreator writes there and can update the path through its ref
                    // argument before the upload reads it.
                    string tempSaveLocation = GetTempSaveLocation();
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        CMSLogger.Logger.Debug(string.Format("Client brief to be saved to temp location {0}", tempSaveLocation));
                        CMSLogger.Logger.Debug(string.Format("Starting client side brief generation for brief {0} on info {1}", this.BookletDocName, infoDes == null ? (-2) : infoDes.ID));
                    }
                    BriefCreator creator = new BriefCreator(callback);
                    briefDocumentInfo = creator.CreateBriefDocument(this.BookletDocName, this.Booklet, this.BookletContent, this.infoDes, template, this.replacements, brieffolderdId, config, this.BookFormat, Authentication.Instance.LoggedOnUser, ref tempSaveLocation, out errorList);
                    UploadAndOpenBrief(briefDocumentInfo, callback, timeFix, tempSaveLocation, brieffolderdId);
                }
                // A null result means generation was cancelled or failed. The finally block still
                // runs, but the timing log and the cursor and status reset at the end of the
                // method are skipped.
                if (briefDocumentInfo == null)
                    return;
                timer.Stop();
				CMSLogger.Logger.InfoFormat("Created brief in {0}", timer.Elapsed);
			}
			catch (Exception e)
			{
				// Only the generic dialog appears here; any warnings already collected are still
				// shown by the finally block.
				CMSLogger.Logger.Error(e);
				MessageBox.Show(string.Format("A problem occurred while attempting to create the '{0}'. Please contact a member of tecnhical support.", this.title), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				// End is called before the warning dialog, so the progress display closes before
				// the modal message box opens.
				if (callback != null)
					callback.End();
				
				StringBuilder errors = new StringBuilder();
				// Warnings are shown whether generation succeeded or failed, one per line under a
				// heading that names the title.
				if (errorList != null && errorList.Length > 0)
				{
					errors.Append("The following warning was produced while creating the " + title + " document...");
					foreach (string error in errorList)
					{
						errors.AppendLine();
						errors.Append(error);
					}
					// Server-side output adds a note about where the brief is saved, using a
					// separate read of the setting.
					if (GenerateOnServer)
					{
						errors.AppendLine();
						errors.AppendLine();
						errors.Append("Please note the brief will be saved to the server temp folder and will not be available for review unless you ensure the document is saved through the Document Explorer in " +
							"TalriTor.");
					}
					MessageBox.Show(errors.ToString(), DomainManager.Instance.Domain + " - " + title + " - Create", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			Cursor.Current = Cursors.Default;
			CMSStatus.Instance.Text = Local.Instance.GetText(200001);
        }

        private string GetTempSaveLocation()
        {
            // The random name is derived from the document name without its extension, and the
            // original extension is then appended. For example, "Case.docx" gives a random name
            // based on "Case" followed by ".docx".
            string tmpBriefName = FileSystemLayer.GetRandomFileName(FileSystemLayer.GetFileNameWithoutExtension(BookletDocName));
            string tempSaveLocation = String.Concat(tmpBriefName, FileSystemLayer.GetExtension(this.BookletDocName));
            return tempSaveLocation;
        }

        /// <summary>
        /// Delivers a server-generated brief. When saveToArchive is false it copies the server temp
        /// file to a local temp file; when true it downloads the stored document. Either way it
        /// then raises an open notification. A null document does nothing.
        /// </summary>
        private void DownloadAndOpenBrief(IDocumentInfo briefDocumentInfo, long startTime, bool saveToArchive)
        {
            if (briefDocumentInfo == null)
                return;

            try
            {
                string filePath = string.Empty;
                
                // The local file extension comes from the description of BookFormat, not from the
                // server file name.
                if (!saveToArchive)
                {
                    filePath = FileSystemLayer.GetTempFileName(FileSystemLayer.GetRandomFileName(FileSystemLayer.GetFileNameWithoutExtension(briefDocumentInfo.Name)),
                        EnumUtil.GetDescription(this.BookFormat));

                    Business.Doc.Transfer.FileTransferClient transferClient = new Business.Doc.Transfer.FileTransferClient();
                    transferClient.Download(filePath, _tempServerBriefLocation, null);
                    CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filePath + "'");
                    // The creation and write times are set to the moment of download rather than
                    // left as the transfer set them.
                    FileSystemLayer.SetFileCreationTime(filePath, DateTime.Now);
                    FileSystemLayer.SetFileLastWriteTime(filePath, DateTime.Now);
                }
                else
                {
                    // The archived copy is downloaded, made read-only, and announced with a
                    // document-create event so other views can pick it up.
                    filePath = DocumentController.DownloadDocument(briefDocumentInfo, null);
                    System.IO.File.SetAttributes(filePath, System.IO.FileAttributes.ReadOnly);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, briefDocumentInfo));
                }
                
                // The third argument is read from configuration and defaults to 10000.
                DocumentOpenHelper.NotifyOpenDocument(filePath, "Bundle Ready", CMSConfigurationSettings.GetConfigInt("cms.template.action.taskbar.stay", 10000));

                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug(string.Format("Created brief {0} on info {1} in {2}", briefDocumentInfo.Name, briefDocumentInfo.InfoID, new TimeSpan(System.DateTime.Now.Ticks - startTime)));
                }
            }
            catch (UserCancelledException)
            { // silent exception, user cancelled actions.
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so the caller's error dialog is not
                // shown for failures here.
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Delivers a client-generated brief from tempSaveLocation. When saveBrief is set it
        /// uploads and imports the file into the brief folder, then downloads a read-only working
        /// copy; finally it opens either that working copy or the temp file.
        /// </summary>
        private void UploadAndOpenBrief(IDocumentInfo briefDocumentInfo, IProgressCallback progressCallback, long startTime, string tempSaveLocation, int briefFolderId)
        {
            if (briefDocumentInfo == null)
                return;

            // A missing temp file ends the method with only a warning in the log; nothing is
            // opened.
            if (!FileSystemLayer.FileExists(tempSaveLocation))
            {
                CMSLogger.Logger.Warn("Cannot create the brief as the file location does not exist");
                return;
            }

            try
            {
                // we dont always want to save the brief, this removes leftover files
                if (saveBrief)
                {
                    if (progressCallback != null)
                    {
                        progressCallback.SetText("Saving Brief to server...");
                        progressCallback.Increment(1);
                    }

                    // The folder check comes before the upload, so nothing is sent without a
                    // folder. Returning here also skips opening the brief.
                    if (briefFolderId == -1)
                    {
                        CMS.Business.Util.CMSLogger.Logger.Warn("It is not possible to generate the brief as there is no Briefs folder");
                        return;
                    }

                    briefDocumentInfo.FolderID = briefFolderId;

                    if (progressCallback != null)
                    {
                        progressCallback.SetText("Adding Brief to Case...");
                        progressCallback.Increment(1);
                    }

                    Business.Doc.Transfer.FileTransferClient transferClient = new Business.Doc.Transfer.FileTransferClient(false);
                    Business.Doc.Transfer.IFileTransferContext ctx = transferClient.Upload(tempSaveLocation, null);
                    // The record is passed by ref, so the import can replace briefDocumentInfo
                    // with the stored version used in the later steps.
                    DocumentMgmtSessionSingleton.MasterSession.Import(ref briefDocumentInfo, ctx, true);

                    // The downloaded working copy is made read-only and flagged as checked out
                    // before the create event is raised.
                    string filePath = DocumentController.DownloadDocument(briefDocumentInfo, null);
                    System.IO.File.SetAttributes(filePath, System.IO.FileAttributes.ReadOnly);
                    briefDocumentInfo.IsCheckedOut = true;
                    
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, briefDocumentInfo));
                }

                // Opening uses the work-area location of the stored document when saveBrief is
                // set, and otherwise the temp file itself.
                if (progressCallback != null)
                {
                    progressCallback.SetText("Opening Brief...");
                    progressCallback.Increment(1);
                }

                // Open and signal doc has been opened.
                DocumentOpenHelper.NotifyOpenDocument((saveBrief) ? DocPathFormatter.MakeWorkareaLocation(briefDocumentInfo) : tempSaveLocation, "Bundle Ready", CMSConfigurationSettings.GetConfigInt("cms.template.action.taskbar.stay", 10000));

                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug(string.Format("Created brief {0} on info {1} in {2}", briefDocumentInfo.Name, briefDocumentInfo.InfoID, new TimeSpan(System.DateTime.Now.Ticks - startTime)));
                }
            }
            catch (UserCancelledException)
            { // silent exception, user cancelled actions.
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Finds the configured brief folder under the info record. If it is missing, the user is
        /// asked whether to create it. Returns null when the folder is not found and the user
        /// declines, or when creating it fails.
        /// </summary>
        private IFolderInfo GetBriefFolder(IDDInfoDescriptor infoDes)
        {
            IDataDrivenModel dataModel = DDMdlCache.Instance.GetModel(infoDes.ModelId);
            string briefFolder = BriefFolderPathConfigurationCache.Instance.BriefFolderPath;
            // An empty configured path falls back to "Bundles".
            if (string.IsNullOrEmpty(briefFolder))
            {
                briefFolder = "Bundles";
            }
            // The first lookup passes false. Only after the user agrees is the same call repeated
            // with true.
            IFolderPath folderPath = BusinessAdapter.Instance.DocumentFolder.GetFolderPath(infoDes.ID, -1, briefFolder, false);
            IFolderInfo briefFolderInfo = folderPath == null ? null : folderPath.LeafFolder;
            if (briefFolderInfo == null)
            {
                if (MessageBox.Show("The " + briefFolder + " folder was not found in the Document Explorer. In order to save the document that folder will need to be created, do you want to go ahead and create this folder?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    folderPath = BusinessAdapter.Instance.DocumentFolder.GetFolderPath(infoDes.ID, -1, briefFolder, true);
                    IFolderInfo folderInfo = folderPath == null ? null : folderPath.LeafFolder;
                    briefFolderInfo = folderInfo;
                    briefFolderInfo = folderInfo;
                    if (briefFolderInfo == null)
                    {
                        MessageBox.Show("It was not possible to create this folder at this time. The document will not be automatically saved to the Document Explorer. Try saving the document to the Desktop and then importing into the Document Explorer manually.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // A new folder is announced with a folder-create event so the document
                        // views can show it.
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.FOLDER, NotificationType.CREATE, briefFolderInfo));
                    }
                }
            }

            return briefFolderInfo;
        }
    }
}
