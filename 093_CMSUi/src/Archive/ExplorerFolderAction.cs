/*
 * Decides how a folder is treated in the explorer and imports a batch of files into a folder. One
 * shared instance offers two GetContextState overloads. The InfoFolder overload checks root-level
 * folders against profile lists. The IFolderInfo overload treats every root-level folder as
 * special. ImportDocuments unpacks an object array and imports each file through
 * DocumentController, then raises a document-create notification for it. It drives the progress
 * callback throughout and reports per-file errors in message boxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Folder;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Business.Domain;
using CMS.Business.Notification;

using CMS.Ui.Notification;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Util;
using CMS.Ui.Archive.Util;
using CMS.Ui.Forms.Doc;
using CMS.Config;

namespace CMS.Ui.Archive
{
    public class ExplorerFolderAction
    {
        // singleton
        private static ExplorerFolderAction instance = new ExplorerFolderAction();
        /// <summary>
        /// Returns the instance created during static initialization; the class has no other state,
        /// so all callers share it freely.
        /// </summary>
        public static ExplorerFolderAction Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Returns Invalid for null and NormalFolder for any folder that has a parent. A root
        /// folder (ParentFolderId -1) is SpecialFolder when its model or the model's profile is
        /// missing, or when its name matches an entry of the chosen profile list. Example: root
        /// folder "Letters" with user profiles ["letters", "mail"] gives SpecialFolder, and
        /// "Drafts" gives NormalFolder.
        /// </summary>
        public ExplorerContextState GetContextState(InfoFolder folderInfo)
        {
            if (folderInfo == null)
            {
                return ExplorerContextState.Invalid;
            }
            // a special folder is a folder defined in the model profiles (for current user)
            // and it is a folder in the root folder.
            if (folderInfo.Folder.ParentFolderId == -1)
            {
                // With no model or no profile there is no list to check against, so the root
                // folder counts as special.
                IDataDrivenModel model = Business.DataDriven.DDMdlCache.Instance.GetModel(folderInfo.InfoDescriptor.ModelId);
                if (model == null || model.Profile == null)
                {
                    return ExplorerContextState.SpecialFolder;
                }
                else
                {
                    Dictionary<string, List<string>> profileTable = Business.DataDriven.DataDrivenModelMgmtSessionSingleton.Instance.UserModelProfiles;
                    // User-specific profiles take precedence. When the table has an entry for this
                    // model, only that list is searched and model.Profile is ignored even if
                    // nothing matches.
                    if (profileTable != null && profileTable.ContainsKey(folderInfo.InfoDescriptor.ModelId))
                    {
                        foreach (string profitem in profileTable[folderInfo.InfoDescriptor.ModelId])
                        {
                            // The third argument makes the comparison ignore case, so "LETTERS"
                            // matches "letters".
                            if (string.Compare(profitem, folderInfo.Folder.Name, true) == 0)
                            {
                                return ExplorerContextState.SpecialFolder;
                            }
                        }
                    }
                    else
                    {
                        foreach (string profitem in model.Profile)
                        {
                            if (string.Compare(profitem, folderInfo.Folder.Name, true) == 0)
                            {
                                return ExplorerContextState.SpecialFolder;
                            }
                        }
                    }
                    // Reached only for a root folder whose name is absent from whichever profile
                    // list was searched.
                    return ExplorerContextState.NormalFolder;
                }
            }
            else
                return ExplorerContextState.NormalFolder;
        }

        /// <summary>
        /// Unlike the InfoFolder overload, no profiles are consulted here: parent id -1 alone
        /// decides.
        /// </summary>
        public ExplorerContextState GetContextState(IFolderInfo folderInfo)
        {
            if (folderInfo == null)
            {
                return ExplorerContextState.Invalid;
            }
            return folderInfo.ParentFolderId == -1 
                ? ExplorerContextState.SpecialFolder
                : ExplorerContextState.NormalFolder;
        }

        /// <summary>
        /// threadState[0] is InfoFolder instance
        /// threadState[1] is IProgressCallback instance
        /// threadState[2] is string[] instance filename(s) to import
        /// </summary>
        /// <param name="threadState"></param>
        public void ImportDocuments(object threadState)
        {
            Cursor.Current = Cursors.WaitCursor;

            // The single object parameter carries all inputs as an array. With fewer than three
            // items the call is only logged, since no progress callback is available to close.
            object[] states = threadState as object[];
            // if state not valid, return
            if (states == null || states.Length < 3)
            {
                CMSLogger.Logger.Warn("Invalid arguments passed to ImportDocuments");
                return;
            }
            InfoFolder infoFolder = states[0] as InfoFolder;
            IProgressCallback pgCallback = states[1] as IProgressCallback;
            string[] filenames = states[2] as string[];
            // Missing pieces or an empty file list only close the progress display, when one was
            // supplied.
            if (infoFolder == null || pgCallback == null || filenames == null || filenames.Length == 0)
            {
                // just close progress form
                if (pgCallback != null)
                {
                    pgCallback.End();
                }
                return;
            }
            List<IDocumentInfo> documentInfos;
            // use the caller's list in items[3] if given, otherwise a new one
            if (states.Length == 4 && states[3] is List<IDocumentInfo>)
            {
                documentInfos = states[3] as List<IDocumentInfo>;
            }
            else
            {
                documentInfos = new List<IDocumentInfo>();
            }
            // StepTo(i) runs before file i is imported, so three files show progress 0, 1 and 2
            // within the range 0 to 3.
            pgCallback.Begin(0, filenames.Length);
            string location = null;
            for (int i = 0; i < filenames.Length; i++)
            {
                location = filenames[i];
                pgCallback.SetText("Importing " + location);
                pgCallback.StepTo(i);
                // Abort is checked before each file, so files already imported stay imported and
                // the remaining ones are skipped.
                if (pgCallback.IsAborting)
                {
                    pgCallback.End();
                    return;
                }
                try
                {
                    // determine client/dossierId
                    int dossierId = infoFolder.InfoDescriptor.ID;
                    // For case descriptors the first Import argument becomes the client id while
                    // the second stays the descriptor ID. For example, ID 42 with ClientId 7 gives
                    // Import(7, 42, ...).
                    if (infoFolder.InfoDescriptor is ICaseInfoDescriptor)
                    {
                        dossierId = (infoFolder.InfoDescriptor as ICaseInfoDescriptor).ClientId;
                    }
                    // save document
                    IDocumentInfo documentInfo =
                        DocumentController.Import(
                            dossierId,                 // case/user ID
                            infoFolder.InfoDescriptor.ID, // dossier/user ID
                            infoFolder.Folder.ID,         // folder ID
                            Path.GetFileName(location), // this is document name
                            location,                   // this is actual import file location
                            pgCallback);
                    // The document is added before the notification. If a later step throws, the
                    // list still holds it, while the general handler shows an error.
                    documentInfos.Add(documentInfo);
                    // notify repository-wide event listener (i.e. main explorer UI controller)
                    // to handle import result
                    EventSinkResponse.Instance.Respond(
                        new LocalObjectEventArgs(
                            NotificationClass.DOCUMENT,
                            NotificationType.CREATE,
                            documentInfo));
                    // The setting is read once per file and defaults to false when absent.
                    bool showProperties = CMSConfigurationSettings.GetConfigBoolean("cms.document.create.properties.show", false);
                    if (showProperties)
                    {
                        // show document properties form
                        DocumentPropertiesDialog.ShowDialog(documentInfo, pgCallback as Control);
                    }
                }
                catch (UserCancelledException)
                {
                    // A user cancel during Import ends the whole loop, closing the progress
                    // display and restoring the cursor.
                    pgCallback.End();
                    Cursor.Current = Cursors.Default;
                    return;
                }
                catch (ValidationException ex)
                {
                    // Validation, access, retrieval and other errors are reported for this file
                    // only, and the loop continues with the next one.
                    DocumentUiFormHelper.HandleValidationException(ex, null);
                }
                catch (UnauthorizedAccessException ex)
                {
                    CMSLogger.Logger.Error(ex);
                    string message = Path.GetFileName(location);
                    MessageBox.Show(string.Format(
                        "Failed to import document '{0}' as access to the file has been denied. "
                        + "Please contact your network administrator to allow full access to this file.", message),
                            DomainManager.Instance.Domain + " - Import Document - Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (RetrieveException ex)
                {
                    CMSLogger.Logger.Error(ex);
                    MessageBox.Show("Failed to import document. " + ex.Message,
                      DomainManager.Instance.Domain + " - Import Document - Error",
                      MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    string err = "Failed to import document. Please make sure document you are trying to import is not already open.";
                    // The generic hint is kept only when the message is exactly "Failed to import
                    // document"; any other message is shown as is.
                    if (ex.Message != "Failed to import document")
                    {
                        err = ex.Message;
                    }
                    MessageBox.Show(err,
                    DomainManager.Instance.Domain + " - Import Document - Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // remember this import location
            ImportExistingLocation.Location = Path.GetDirectoryName(filenames[0]);
            pgCallback.End();
            Cursor.Current = Cursors.Default;
        }
    }
}
