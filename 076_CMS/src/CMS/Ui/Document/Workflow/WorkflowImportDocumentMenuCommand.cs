/*
 * Imports an external workflow folder into the selected workflow template document. The user picks
 * a folder. Its linked document ID is looked up, and the import is refused if that ID belongs to a
 * different template. Otherwise the folder is imported into the template's current work-area
 * location, a DOCUMENT IMPORTED notification is raised and the template is reopened in the
 * workflow explorer. GetRootActivity reads a root workflow activity from a .xoml file.
 * _GetSubWorkflows walks an activity tree and collects the sub-workflow documents it references.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Forms.Document;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Activities;
using CMS.Ui.Workflow.Explorer;

namespace CMS.Ui.Document.Workflow {
    public class WorkflowImportDocumentMenuCommand : ExplorerDocumentMenuCommand {

        #region Protected Members

        private DocumentExplorerTreeList treeList = null;
        #endregion

        public WorkflowImportDocumentMenuCommand(List<InfoDocument> documents, DocumentExplorerTreeList treeList) : base (documents){
            this.treeList = treeList;
            this.Text = "Import";
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Save;
            // This is the starting state, based only on the role's Workflow UPDATE permission. The
            // ContextMenuCommandState setter overwrites it.
            Enabled = CMS.Business.Security.Shared.RoleController.Instance.HasPermission("Workflow", new string[] { "UPDATE" }, CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);
        }

        public override CMS.Ui.Archive.ExplorerContextState ContextMenuCommandState {
            set {
                switch (value) {
                    // Only the three ownership states can enable the command. Every other state,
                    // such as the recycle bin, disables it.
                    case CMS.Ui.Archive.ExplorerContextState.Owner: case CMS.Ui.Archive.ExplorerContextState.NoOwner: case CMS.Ui.Archive.ExplorerContextState.NotOwner: {
                            List<string> categories = new List<string>(0);
                            // Exactly one document must be selected, so a folder is imported into
                            // a single template at a time.
                            this.Enabled = IsSupported(CMS.Business.Security.Shared.SecurityContextManager.SecurityAction.UPDATE, categories) && documents.Count == 1;
                            break;
                        }
                    default: {
                            this.Enabled = false;
                            break;
                        }
                }
            }
        }
        #region Event Overrides
        protected override void OnClick(EventArgs e) {
            FolderBrowserDialog dlgFB = new FolderBrowserDialog();
            dlgFB.Description = "Select the Import folder";
            // The browser starts in the user's personal documents folder. The user can only pick
            // an existing folder.
            dlgFB.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            dlgFB.ShowNewFolderButton = false;
            // Only Cancel stops here. Any other dialog result goes ahead with the selected path.
            if (dlgFB.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return;
            WorkflowTemplateExplorerControl wfExp = treeList as WorkflowTemplateExplorerControl;            
            if (wfExp == null) {
                return;
            }

            try {
                Cursor.Current = Cursors.WaitCursor;
                foreach (InfoDocument iDoc in documents) {

                    IDocumentInfo doc = iDoc.Document;
                    //close the document because we either replace it or cancel the operation
                    wfExp.Close(doc);

                    // The ID comes from the chosen folder, not from the document. A result of -1
                    // skips this document and moves to the next one.
                    int id = CMS.Business.Workflow.DataManagement.GetExternalWorkflowDocumentId(dlgFB.SelectedPath);
                    if (id == -1){
                        continue;
                    }
                
                    IDocumentInfo doc2;
                    doc2 = CMS.Business.Doc.DataManagement.DocumentDataManagementMgmtSessionSingleton.Instance.Get(id);
                    // If the folder is already linked to a different template, the import is
                    // refused. Importing into the same template is allowed.
                    if (doc2 != null && doc2.ID != doc.ID)
                    {
                        MessageBox.Show(string.Format("This workflow has previously been linked with '{0}', please use that workflow when attempting to import from '{1}'", doc2.Name, dlgFB.SelectedPath), CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        continue;
                    }

                    // The document is passed by ref, so the notification and the reopen below use
                    // whatever document the import returns.
                    if (!(CMS.Business.Workflow.DataManagement.ImportWorkflow(dlgFB.SelectedPath, ref doc, DocPathFormatter.MakeCurrentWorkareaLocation(doc, Authentication.Instance.LoggedOnUser.ID), Authentication.Instance.LoggedOnUser)))
                    {
                        MessageBox.Show(string.Format("There was a problem import '{0}'. Please rectify the problem before attempting to continue.", CMS.Business.Doc.FileSystemLayer.GetFileNameWithoutExtension(doc.Name)), CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // A failed import ends the click at once: later documents are not
                        // processed and no success message is shown.
                        return;
                    }
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.LOCAL_OBJECT_IMPORTED, doc));
                    wfExp.Open(doc);
                }
                // This message is shown after the loop even when documents were skipped by either
                // continue.
                MessageBox.Show("Import Successfully Completed.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);



            }
            catch (CMS.Business.Workflow.InvalidImportException ex) {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to import the workflow for the following reason...\n" + ex.Message, CMS.Business.Domain.DomainManager.Instance.Domain + " - Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to import the workflow.", CMS.Business.Domain.DomainManager.Instance.Domain + " - Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally {
                // The wait cursor is reset however the import ends, including when an exception is
                // caught.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Returns null if the file is missing, if the deserialized root is not a
        /// RootWorkflowActivity, or if any exception is thrown. Failures are logged and not
        /// rethrown.
        /// </summary>
        public System.Workflow.ComponentModel.Activity GetRootActivity(string xomlFilename) {
            if (!File.Exists(xomlFilename)) {
                return null;
            }

            try {
                WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
                XmlReader reader = new XmlTextReader(xomlFilename);
                RootWorkflowActivity root = serializer.Deserialize(reader) as RootWorkflowActivity;
                reader.Close();
                if (root == null) {
                    CMSLogger.Logger.Error(string.Format("Failed to deserialize {0}.", Path.GetFileName(xomlFilename)));
                    return null;
                }
                
                return root;
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                return null;
            }
        }


        /// <summary>
        /// Recursively collects the SubWorkflow documents referenced by IActivityInfo activities.
        /// It descends into every child of each CompositeActivity. Each collected document is also
        /// downloaded. IDs already in encountered are skipped.
        /// </summary>
        private List<IDocumentInfo> _GetSubWorkflows(System.Workflow.ComponentModel.Activity activity, ref List<int> encountered) {
            List<IDocumentInfo> holder = new List<IDocumentInfo>();
            if (activity is CMS.Business.Workflow.Activities.IActivityInfo) {
                IDocumentInfo subWorkflow = (activity as CMS.Business.Workflow.Activities.IActivityInfo).SubWorkflow;
                if (subWorkflow != null && !encountered.Contains(subWorkflow.ID)) {
                    holder.Add(subWorkflow);
                    DocumentController.DownloadDocument(subWorkflow, null);
                }
            }

            if (activity is CompositeActivity) {
                foreach (System.Workflow.ComponentModel.Activity child in (activity as CompositeActivity).Activities) {
                    // Results from deeper levels are appended after the current activity's own
                    // sub-workflow, so the list follows a depth-first order.
                    holder.AddRange(_GetSubWorkflows(child, ref encountered));
                }
            }

            return holder;
        }


        #endregion Event Overrides
    }
}
