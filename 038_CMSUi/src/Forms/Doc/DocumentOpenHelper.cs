/*
 * Opens documents on the desktop, either through a configured IDocumentOpen class or by starting a
 * process through the shell, and shows a clickable alert for documents that are ready. The static
 * constructor calls Initialize, which reads the path and parameter templates, the optional opener
 * class and the extension-to-verb table from configuration. Every open afterwards goes through
 * ExecuteOpen, which uses that shared static state. The document overloads of OpenDocument first
 * resolve what to open: a downloaded file, the downloaded target of a shortcut, or a FormEvo URL.
 * They then open it, audit-log the open, record it as recently used and run post-open hooks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using CMS.Business.Exceptions;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Doc.Audit;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Domain;
using CMS.Ui.Forms;
using CMS.Ui.Doc.Controller;
using CMS.Ui.User;
using CMS.Ui.Doc;
using CMS.Ui.Util;

using CMS.Config;
using CMS.Archive;
using CMS.Ui.Images;
using CMS.Ui.Doc.Images;
using DevExpress.XtraBars.Alerter;
using CMS.Ui.Desktop;
using CMS.Business.Security.Shared;
using VallaVel;
using CMS.Business.DataDriven;

namespace CMS.Ui.Forms.Doc
{
    /// <summary>
    /// Contains methods for opening a document.
    /// </summary>
    public class DocumentOpenHelper
    {
        #region Static Fields
        /// <summary>
        /// Placeholder replaced by the document location in both the path and the parameter
        /// template. With the defaults, the path template is just "%d" and the parameters are
        /// empty, so the started file name is the document itself and the shell picks the
        /// associated application.
        /// </summary>
        private const string DOC_SUB_TEXT = "%d";
        private static string _pathText;
        private static string _paramText;
        /// <summary>
        /// Optional custom opener; when set, it replaces the process-start logic in ExecuteOpen
        /// entirely, including the open-with dialog.
        /// </summary>
        private static IDocumentOpen _docOpen;
        /// <summary>
        /// Maps file extensions, compared case-insensitively, to the shell verb used instead of the
        /// default one when starting the process.
        /// </summary>
        private static Dictionary<string, string> _extToVerbExceptionDict;
        #endregion Static Fields

        #region Constructors
        static DocumentOpenHelper()
        {
            _pathText = DOC_SUB_TEXT;
            _paramText = string.Empty;
            _docOpen = null;
            _extToVerbExceptionDict = null;
            Initialize();
        }
        #endregion Constructors

        /// <summary>
        /// Can be called again to reload settings; the current templates serve as fallbacks, and
        /// the verb table is rebuilt from scratch each time.
        /// </summary>
        public static void Initialize()
        {
            _pathText = Environment.ExpandEnvironmentVariables(CMSConfigurationSettings.GetConfigString("cms.doc.open.path", _pathText));
            _paramText = CMSConfigurationSettings.GetConfigString("cms.doc.open.param", _paramText);
            try
            {
                string configClassName = CMSConfigurationSettings.AppSettings["cms.doc.open.class"];
                if (!string.IsNullOrEmpty(configClassName))
                {
                    // Passing true makes an unknown type name throw, so a bad class setting is
                    // logged below and _docOpen keeps its previous value.
                    Type configType = Type.GetType(configClassName, true);
                    _docOpen = (IDocumentOpen)Activator.CreateInstance(configType);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to construct IDocumentOpen class", e);
            }
            _extToVerbExceptionDict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string configExtVerbListText = CMSConfigurationSettings.GetConfigString("cms.doc.open.extverbs", ".dot=open;.dotx=open;.dotm=open");
            
            // Each entry must be "extension=verb". Entries without exactly one equals sign are
            // skipped, and a repeated extension keeps its last verb. For example,
            // ".dot=open;bad;.DOT=edit" yields one entry, mapping .dot to edit.
            string[] extVerbListArray = configExtVerbListText.Split(new char[] { ';' });
            for (int i = 0; i < extVerbListArray.Length; i++)
            {
                string[] extVerbPair = extVerbListArray[i].Split(new char[] { '=' });
                if (extVerbPair.Length != 2)
                    continue;

                _extToVerbExceptionDict[extVerbPair[0]] = extVerbPair[1];
            }
        }

        #region Public Methods
        /// <summary>
        /// Displays a popup panel with information about a just opened document.
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static bool NotifyOpenDocument(IDocumentInfo documentInfo, string title = "Document Ready")
        {
            if (documentInfo == null)
                return false;

            // Downloads first so the alert names a local file; the popup delay comes from
            // configuration and defaults to 10000 milliseconds.
            string filename = DocumentController.DownloadDocument(documentInfo, null);
            return NotifyOpenDocument(filename, title, CMSConfigurationSettings.GetConfigInt("cms.template.action.taskbar.stay", 10000));
        }

        /// <summary>
        /// Returns false without showing anything when the file does not exist; otherwise the alert
        /// is shown on the UI thread and true is returned.
        /// </summary>
        public static bool NotifyOpenDocument(string filename, string title, int delay)
        {
            if (FileSystemLayer.FileExists(filename) == false)
                return false;

            if (string.IsNullOrEmpty(title))
                title = "Document Ready";
            Action openAction = () =>
            {
                AlertControl alert = new AlertControl();
                alert.FormLocation = AlertFormLocation.BottomRight;
                AlertControl alert2 = new AlertControl();
                alert2.LookAndFeel.SkinName = LookAndFeel.SkinName;
                alert2.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
                alert2.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
                string shortFilename = FileSystemLayer.GetFileName(filename);
                // The full filename goes into the alert's Tag, where the click handler reads it
                // back to open the file.
                AlertInfo info = new AlertInfo(title, shortFilename, shortFilename,
                    CMSImageList.Instance.Icons.Images[DocumentImageUtil.GetImageIndex(shortFilename)], filename);
                alert2.AlertClick += OnNotifyDocumentClick;
                // A delay of -1 keeps the alert up for int.MaxValue milliseconds; any other value
                // is used as given.
                alert2.AutoFormDelay = (delay == -1) ? int.MaxValue : delay;
                alert2.Show(DesktopMdiParent.Instance.MdiParent, info);
            };
            // Invoke runs the alert creation on the main form's thread and waits for it, so this
            // method can be called from a worker thread.
            DesktopMdiParent.Instance.MdiParent.Invoke(openAction);
            return true;
        }

        /// <summary>
        /// The Tag may hold a path or a document info; a document info is downloaded before
        /// opening. The alert stays open if no existing file results.
        /// </summary>
        private static void OnNotifyDocumentClick(object sender, AlertClickEventArgs e)
        {
            string filename = e.Info.Tag as string;
            if (filename == null)
            {
                IDocumentInfo documentInfo = e.Info.Tag as IDocumentInfo;
                if (documentInfo != null)
                {
                    filename = DocumentController.DownloadDocument(documentInfo, null);
                }
            }
            if (FileSystemLayer.FileExists(filename) == false)
                return;
            e.AlertForm.Close();
            DocumentOpenHelper.OpenDocument(filename);
        }

        /// <summary>
        /// Opens a document and logs that the document was opened.
        /// </summary>
        /// <param name="docInfo">Document information.</param>
        /// <returns>True if document opened succesfully.</returns>
        public static bool OpenDocument(IDocumentInfo docInfo)
        {
            // Logs the open to the audit history and passes no progress callback.
            return OpenDocument(docInfo, true, null, false);
        }

        /// <summary>
        /// Opens a document and if delegated logs in audit history if it was successful or not
        /// </summary>
        /// <param name="docInfo">Document information</param>
        /// <param name="progress">For displaying download progress</param>
        /// <returns>True if document opened successfully.</returns>
        public static bool OpenDocument(IDocumentInfo docInfo, IProgressCallback progress, bool openWith = false)
        {
            return OpenDocument(docInfo, true, progress, openWith);
        }

        /// <summary>
        /// Opens a local file with no audit logging, recent-list entry or hooks. Returns false for
        /// a missing file or any failure, and restores the default cursor in every case.
        /// </summary>
        public static bool OpenDocument(string docLocation)
        {
            try
            {
                if (!CMS.Business.Doc.FileSystemLayer.FileExists(docLocation))
                    return false;

                Cursor.Current = Cursors.WaitCursor;

                if (!ExecuteOpen(docLocation))
                    return false;
                return true;

            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens a document.
        /// </summary>
        /// <param name="docInfo">Document to open.</param>
        /// <param name="logOpen">Determines wether to log the open event.</param>
        /// <returns>True if successful.</returns>
        public static bool OpenDocument(IDocumentInfo docInfo, bool logOpen, IProgressCallback progress, bool openWith = false)
        {
           
            try
            {
                // check if shortcut document
                string path = string.Empty;
                IDocumentInfo parentDoc = null;
                //Only retrieve parent document of shortcut one time
                if (docInfo is IDocumentShortcutInfo)
                {
                    // A shortcut is resolved to its target once; the target is downloaded and
                    // opened, and later also receives the audit entry.
                    parentDoc = DocumentMgmtSessionSingleton.MasterSession.GetDocument((docInfo as IDocumentShortcutInfo).TargetDocumentId, null);
                    if (parentDoc == null)
                    {
                        MessageBox.Show("The target document for this shortcut cannot be found",
                                        DomainManager.Instance.Domain + " - Open Document",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // Thrown after the message box and caught by the general handler below, so
                        // the call ends by returning false.
                        throw new CMSException(string.Format("Cannot open shortcut document {0} as target document cannot be found", docInfo.ID));

                    }

                    path = DocumentController.DownloadDocument(parentDoc, progress);
                }
                else if (FileSystemLayer.GetExtension(docInfo.Name) == ".pefe" && CMSConfigurationSettings.RemoteAppSettings.GetConfigBoolean("cms.formevo.enabled", false))
                {
                    // FormEvo forms are not downloaded. The path becomes the FormEvo base URL,
                    // with the document query and legal form ID appended when the document has
                    // that attribute.
                    path = FormEvoConstants.FormEvoBaseUrl;

                    //get legalformid from attribute
                    IDataDrivenAttribute ddlegalFormIdAtt = docInfo.GetAttributeForRole(KnownDocumentAttributeRoles.LEGALFORMID);
                    if (ddlegalFormIdAtt != null)
                    {
                        String legalFormId = ddlegalFormIdAtt.Value.ToString();
                        // add the legalformid & query to url
                        path = path + FormEvoConstants.FormEvoDocumentQueryPath + legalFormId;
                    }
                }
                else
                {
                    path = DocumentController.DownloadDocument(docInfo, progress);
                }
                // openWith is forwarded so the shell's open-with dialog can be shown instead of
                // the default application.
                if (!ExecuteOpen(path,openWith))
                    return false;

                if (logOpen)
                {
                    // For a shortcut, the open is logged against the target document, while the
                    // recently used list below records the shortcut itself.
                    IDocumentInfo doc = (parentDoc != null) ? parentDoc : docInfo;
                    DocumentMgmtSessionSingleton.MasterSession.Log(doc, DocumentHistoryInfo.Operations.OPENED, string.Empty);
                }

                RecentlyUsedManager.Instance.Add(docInfo);

                //run post open hooks
                DocumentHooksHelper.RunPostOpenHooks(docInfo, Authentication.Instance.LoggedOnUser.ID);

                return true;
            } catch (UserCancelledException) {
                // A user cancelling the download counts as success, but logging, the recent list
                // and the hooks are skipped.
                return true;
            } catch (RetrieveException e)
            {
                //rethrow to allow handling to happen at the dataDriven experience level
                throw e;
            }

            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Executes the command and arguments and returns True if successful.
        /// </summary>
        /// <param name="command">Command to execute.</param>
        /// <param name="arguments">Arguments.</param>
        /// <returns>True if successful, False otherwise.</returns>
        public static bool ExecuteCommand(string command, string arguments)
        {
            // Unlike ExecuteOpen, a missing file association only shows a message and still
            // returns true; other start failures are logged and return false.
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.UseShellExecute = true;
            startInfo.FileName = command;
            startInfo.Arguments = arguments;

            try
            {
                Process.Start(startInfo);
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                if (e.Message.StartsWith("No application is associated"))
                {
                    OEMessageBox.ShowInformation("No application is associated with this file type so the file cannot be opened.");
                }
                else
                {
                    CMSLogger.Logger.Error(e);
                    return false;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
            return true;
        }

        private static bool ExecuteOpen(string docLocation, bool openWith = false)
        {
            // A configured opener handles every request, ignoring openWith and the path templates;
            // its exceptions are logged and reported as false.
            if (_docOpen != null)
            {
                try
                {
                    return  _docOpen.Open(docLocation);
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    return false;
                }
            }

            ProcessStartInfo startInfo = new ProcessStartInfo();
            if (!openWith)
            {
                startInfo.UseShellExecute = true;
                // Both templates have "%d" replaced by the document location. For example, with
                // the path template naming a viewer executable and the parameter template "/view
                // %d", a document at location L starts that viewer with the arguments "/view L".
                startInfo.FileName = _pathText.Replace(DOC_SUB_TEXT, docLocation);
                startInfo.Arguments = _paramText.Replace(DOC_SUB_TEXT, docLocation);
                try
                {
                    string extension = FileSystemLayer.GetExtension(docLocation);
                    // Only extensions listed in the verb table override the shell's default verb.
                    // Errors in this lookup are ignored so that the open still proceeds.
                    if (!string.IsNullOrEmpty(extension) && _extToVerbExceptionDict.ContainsKey(extension))
                    {
                        startInfo.Verb = _extToVerbExceptionDict[extension];
                    }
                }
                catch (Exception)
                {
                }
                try
                {
                    Process.Start(startInfo);
                    // When the single-window setting is on, opening a Word-type file pauses the
                    // calling thread for the configured milliseconds (default 100) after the
                    // process starts, spacing out consecutive opens.
                    if (CMSConfigurationSettings.GetConfigBoolean("cms.word.single.window", false))
                    {
                        string strippedExt = FileSystemLayer.GetExtension(docLocation).TrimStart(new char[] { '.' });
                        DocumentExtension docExt = DocumentExtension.DOC;
                        // The extension is matched to the enum ignoring case after the leading dot
                        // is removed, so "DOCX" and "docx" both count; extensions not in the enum
                        // skip the wait.
                        if (Enum.TryParse<DocumentExtension>(strippedExt, true, out docExt))
                        {
                            switch (docExt)
                            {
                                case DocumentExtension.DOC:
                                case DocumentExtension.DOT:
                                case DocumentExtension.DOCX:
                                case DocumentExtension.DOCM:
                                    {
                                        //throttle the execution
                                        System.Threading.Thread.Sleep(CMSConfigurationSettings.GetConfigInt("cms.word.single.window.wait",100)); //100 ms wait time should suffice here
                                    }
                                    break;
                            }

                        }
                    }
                }
                catch (System.ComponentModel.Win32Exception e)
                {
                    // A missing association is reported to the user instead of being logged;
                    // either way, the open fails.
                    if (e.Message.StartsWith("No application is associated"))
                    {
                        OEMessageBox.ShowInformation("No application is associated with this file type so the file cannot be opened.");
                    }
                    else
                    {
                        CMSLogger.Logger.Error(e);
                    }
                    return false;
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                    return false;
                }
            }
            else
            {
                // Runs rundll32 from the system folder with shell32's OpenAs_RunDLL entry point,
                // which shows the Windows open-with dialog for the file. The short form of the
                // path is passed unquoted. Exceptions here are not caught and reach the caller.
                string windowsDir = Environment.GetFolderPath(Environment.SpecialFolder.System);
                string cmdLine = string.Format("{0}\\shell32.dll,OpenAs_RunDLL {1}",
                    windowsDir,
                    FileSystemLayer.GetShortPath(docLocation));

                Process.Start(string.Format("{0}\\rundll32.exe", windowsDir), cmdLine);

            }
            return true;
        }

        #endregion Public Methods
    }
}
