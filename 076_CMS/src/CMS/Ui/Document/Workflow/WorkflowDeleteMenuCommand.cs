/*
 * Deletes workflow documents together with their auto starts. All auto starts linked to the
 * selected documents are collected and deleted first, and each success raises a local delete
 * notification. Then the base delete runs, and finally any deleted document still open in a
 * template explorer is closed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Workflow;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Forms.Document;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Explorer;

namespace CMS.Ui.Document.Workflow
{
    public class WorkflowDeleteMenuCommand : CMS.Ui.Archive.Beta.MenuCommands.DeleteMenuCommand
    {
        private DocumentExplorerTreeList treeList = null;

        public WorkflowDeleteMenuCommand(List<CMS.Ui.Doc.InfoDocument> documents, DocumentExplorerTreeList treeList)
            : base(documents)
        {
            this.treeList = treeList;
        }

        protected override void OnClick(EventArgs e)
        {

            // If any Auto Start docs exist, delete them first now!
            var autoStarts = new List<IAutoStartInfo>();
            foreach (var x in documents)
            {
                autoStarts.AddRange(AutoStartUtil.Instance.Session.Get(x.Document));
            }
            if (autoStarts.Count > 0)
            {
                foreach (var autoStart in autoStarts)
                {
                    if (!AutoStartUtil.Instance.Session.Delete(autoStart, Authentication.Instance.LoggedOnUser))
                    {
                        MessageBox.Show(String.Format("Failed to delete the Auto Start '{0}'.", autoStart.Name), String.Format("{0} - Auto Starts", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // The first failed auto start stops the click. Auto starts deleted before
                        // it stay deleted, and the documents themselves are not deleted.
                        return;
                    }
                    else EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(AutoStartConstants.AUTO_START, Business.Notification.NotificationType.DELETE, autoStart));
                }
            }

            // Regular doc deletion!
            base.OnClick(e);



            // If it's a workflow definition explorer control, close any open docs:
            var workflow = treeList as WorkflowTemplateExplorerControl;
            // Closing editors needs a template explorer, so other tree lists stop here after the
            // base delete.
            if (workflow == null) return;
            foreach (var x in documents)
            {
                // Editors are closed after the delete so that none stays attached to a removed
                // document.
                if (workflow.IsOpen(x.Document))
                    workflow.Close(x.Document);
            }
        }
    }
}
