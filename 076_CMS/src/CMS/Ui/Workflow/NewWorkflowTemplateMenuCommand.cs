/*
 * Creates a new empty workflow template in the current folder. It asks the user for a name and
 * writes a serialized RootWorkflowActivity to a temporary .xoml file. It then imports that file
 * into document management on a background STA thread while a modal progress window is shown. Once
 * imported, the new document is announced with a CREATED notification. It is then opened in the
 * tree list through Invoke on the UI thread. The permission check in ContextMenuCommandState
 * controls whether the command is offered.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Transfer;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Security;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.FileSystem.Util;
using CMS.Ui.Forms.Document;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Activities;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow
{	
	internal class NewWorkflowTemplateMenuCommand : ExplorerFolderMenuCommand
	{
        #region Private Variables
        /// <summary>
        /// The tree list supplies the InfoDes ID for the new document and opens the document when
        /// it is created.
        /// </summary>
        private DocumentExplorerTreeList treeListView = null;
        #endregion

        public NewWorkflowTemplateMenuCommand(CMS.Ui.Doc.Folder.InfoFolder infoFolder, DocumentExplorerTreeList treeListView) : base(infoFolder)
        {
            this.treeListView = treeListView;
            // The menu text and the dialog caption below come from localised text IDs.
            Text = Local.Instance.GetText(8000014);
            ImageIndex = CMSImageList.Instance.ImportExisting;
        }

        public override CMS.Ui.Archive.ExplorerContextState ContextMenuCommandState
		{
			set
			{
				switch (value)
				{
				    case CMS.Ui.Archive.ExplorerContextState.RecycleBin:
                        {
                            // Nothing can be created in the recycle bin, whatever the permissions.
                            Enabled = false;
                        }
                        break;
					default:
                        {
                            // Enabling depends on the CREATE permission for the Workflow
                            // context on this folder.
                            Enabled = SecurityContextManager.Instance.IsSupported(FolderDes, Uri, Authentication.Instance.LoggedOnUser, SecurityContextManager.SecurityAction.CREATE, "Workflow") == SecurityContext.Allow;
                        }
						break;
				}
			}
		}

        protected override void OnClick(EventArgs e)
        {
            try {
                Cursor.Current = Cursors.WaitCursor;

                FileSystemNameDialog dialog = new FileSystemNameDialog();
                dialog.Caption = Local.Instance.GetText(8000015);
                // Starts with an empty name. Cancel stops before any file is created.
                dialog.NewName = string.Empty;

                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog() == DialogResult.Cancel)
                    return;

                // The user's name is turned into a temporary path ending in .xoml. Its file-name
                // part becomes the activity name and later the document name.
                string filename = FileSystemLayer.GetTempFileName(dialog.NewName, ".xoml");
                try {
                    FileSystemLayer.DeleteIfExists(filename); // if this works, we get a write to file permission
                }
                catch (Exception) {
                    MessageBox.Show("It was not possible to create a new Workflow Template at this time.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The new template is just a root activity with no children. Its name is the
                // temporary file's name without its extension.
                RootWorkflowActivity root = new RootWorkflowActivity();
                root.Name = Path.GetFileNameWithoutExtension(filename);
                root.SetValue(WorkflowMarkupSerializer.XClassProperty, null);

                // The XML is written with the system default encoding. The finally block closes
                // the writer even if serialization throws.
                XmlWriter writer = new XmlTextWriter(filename, System.Text.Encoding.Default);
                try {
                    WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
                    serializer.Serialize(writer, root);
                }
                finally {
                    writer.Close();
                }

                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");
                
                ProgressWindow progressWindow = new ProgressWindow();
                progressWindow.Text = "Importing";
                // The order must match ImportWorkflow's unpacking: index 0 is the progress
                // callback and index 1 is the file path.
                object[] args = new object[] { 
                    progressWindow,
                    filename
                }; 
                Thread importThread = new Thread(new ParameterizedThreadStart(ImportWorkflow));
                // The worker thread is set to single-threaded apartment (STA) before Start, as
                // that setting cannot be changed once the thread is running.
                importThread.SetApartmentState(ApartmentState.STA);
                importThread.Start(args);

                // The modal progress window keeps the click handler waiting while the worker
                // reports its progress through the window.
                progressWindow.ShowDialog();
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Import the document(s).", DomainManager.Instance.Domain + " - Import Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Runs on the worker thread. It returns without doing anything if the argument array, the
        /// callback or the file is missing, and these checks happen before Begin is called. Any
        /// exception after Begin is logged and not shown to the user.
        /// </summary>
        public void ImportWorkflow(object threadData) {
            object[] args = threadData as object[];
            if (args == null) {
                // nothing to do
                return;
            }

            IProgressCallback cb = args[0] as IProgressCallback;
            if (cb == null) {
                return;
            }

            string document = args[1] as string;
            if (string.IsNullOrEmpty(document) || !File.Exists(document)) {
                return;
            }

            try {
                Cursor.Current = Cursors.WaitCursor;
                // The progress has two steps: step 1 is the upload and import, and step 2 is
                // opening the document in the tree.
                cb.Begin(0, 2);
                DateTime created = DateTimeUtil.CurrentUtcTime;

                // The new document's fields are filled in before the upload. Created and Modified
                // share one UTC timestamp. The owner is the logged-on user on this machine.
                IDocumentInfo doc = new DocumentInfo(null, true);
                doc.InfoID = treeListView.InfoDes.ID;
                doc.FSID = treeListView.InfoDes.ID;
                doc.Created = created;
                doc.Modified = created;
                // The stored name is cleaned from the temporary file's name, extension included.
                doc.Name = DocumentHelper.GetValidDocumentName(Path.GetFileName(document));
                doc.Owner = Authentication.Instance.LoggedOnUser.ID;
                doc.OwnerMachine = Environment.MachineName;
                doc.FolderID = folderInfo.Folder.ID;
                doc.OwnerSite = 0;
                doc.MasterSite = 0;

                # region Moving Document to mgmt
                doc.Size = FileSystemLayer.GetFileSize(document);
                FileTransferClient ClientHandler = new FileTransferClient(false);
                
                // The temporary file is uploaded under the document's FSID and InfoID, with upload
                // progress reported to the same callback.
                IFileTransferContext Context = ClientHandler.Upload(doc.FSID, doc.InfoID, document, cb);
                
                // The document is passed by ref, so the notification and the tree open use the
                // object that Import returns.
                DocumentMgmtSessionSingleton.MasterSession.Import(ref doc, Context, true);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.LOCAL_OBJECT_CREATED, doc));
                cb.StepTo(1);
                #endregion Moving Document to mgmt

                // Invoke runs ThreadSafeLoadWorkflow on the tree list's UI thread and waits for it
                // to finish, because controls must not be touched from this worker thread.
                this.treeListView.Invoke(new ThreadSafeMethod(ThreadSafeLoadWorkflow), doc);
                cb.StepTo(2);
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
            }
            finally {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                // End is called in the finally block, so the progress window gets its end signal
                // even after a logged failure.
                cb.End();
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke. It ignores anything that is not an IDocumentInfo.
        /// </summary>
        private void ThreadSafeLoadWorkflow(object data) {
            IDocumentInfo doc = data as IDocumentInfo;
            if (doc != null) {
                treeListView.DoOpenDocument(doc);
            }
        }

        private delegate void ThreadSafeMethod(object data);
    }
}
