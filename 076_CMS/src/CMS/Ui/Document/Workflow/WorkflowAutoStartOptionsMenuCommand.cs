/*
 * Builds the "Auto Start..." menu for the selected workflow templates, with two child commands,
 * Add and Clear, which get the same document list. The parent always enables itself and passes
 * each context state down, so each child sets its own Enabled value. Add opens an AutoStartForm
 * for each document and saves the result through the auto-start session as the logged-on user.
 * Clear asks for confirmation, then deletes every auto start found for each document and lists the
 * documents where a delete failed. Each successful save or delete raises a local AUTO_START
 * notification carrying the affected auto-start object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CMS.Business.Workflow;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Doc;
using CMS.Ui.Forms.Document;
using CMS.Ui.Notification;
using CMS.Ui.Workflow.Forms;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Ui.Util;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.Notification;

namespace CMS.Ui.Document.Workflow
{
    /// <summary>
    /// a Category group menu item for managing auto-start configurations
    /// </summary>
    public class WorkflowAutoStartOptionsMenuCommand : ExplorerDocumentMenuCommand
    {
        public WorkflowAutoStartOptionsMenuCommand(List<InfoDocument> documents, DocumentExplorerTreeList treeList)
            : base(documents)
        {

            this.Text = "Auto Start...";
            // Both children get the same documents list and tree list passed to this parent.
            this.MenuCommands.Add(new WorkflowAddToAutoStartMenuCommand(documents, treeList));
            this.MenuCommands.Add(new WorkflowClearAutoStartMenuCommand(documents, treeList));
        }

        /// <summary>
        /// Controls the state of the menu based of the contextual situation
        /// </summary>
        public override CMS.Ui.Archive.ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // The switch has only a default branch, so every state, RecycleBin included,
                // enables the parent. Disabling is left to the children through the loop below.
                switch (value)
                {
                    default:
                        {
                            Enabled = true;
                            // Forwarding the state lets each child apply its own rules, for
                            // example disabling itself in the RecycleBin.
                            foreach (ExplorerMenuCommand menuCommand in MenuCommands)
                            {
                                menuCommand.ContextMenuCommandState = value;
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// a single menu item to configure an auto start for a document
    /// </summary>
    public class WorkflowAddToAutoStartMenuCommand : ExplorerDocumentMenuCommand
    {
        #region Protected Members

        private DocumentExplorerTreeList treeList = null;
        #endregion

        public WorkflowAddToAutoStartMenuCommand(List<InfoDocument> documents, DocumentExplorerTreeList treeList)
            : base (documents)
        {
            this.Text = "Add";
            this.treeList = treeList;
        }

        public override CMS.Ui.Archive.ExplorerContextState ContextMenuCommandState
        {
            set
            {
                switch (value)
                {
                    case CMS.Ui.Archive.ExplorerContextState.RecycleBin:
                        {
                            // Nothing in the recycle bin can get a new auto start, whatever the
                            // user's permissions.
                            Enabled = false;
                            break;
                        }
                    default:
                        {
                            // An empty category list is passed, so the check relies only on the
                            // CREATE action.
                            List<string> categories = new List<string>(0);
                            Enabled = IsSupported(SecurityContextManager.SecurityAction.CREATE, categories);
                            break;
                        }
                }
            }
        }

        #region Event Overrides
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            foreach (InfoDocument iDoc in documents)
            {
                // Each document gets its own dialog and a new AutoStartInfo whose Template is that
                // document. Selecting three documents shows three dialogs in turn.
                AutoStartForm frm = new AutoStartForm();
                IAutoStartInfo autoStart = new AutoStartInfo();
                autoStart.Template = iDoc.Document;
                frm.AutoStart = autoStart;
                frm.StartPosition = FormStartPosition.CenterParent;
                // Any result other than OK skips this document without saving and moves on to the
                // next one.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    autoStart = frm.AutoStart;
                    // The object is passed by ref, so the notification below carries whatever Save
                    // leaves in the variable rather than the form's copy.
                    if (!AutoStartUtil.Instance.Session.Save(ref autoStart, Authentication.Instance.LoggedOnUser))
                    {
                        MessageBox.Show("It was not possible to save the Auto Start information at this time.", $"{DomainManager.Instance.Domain} - Auto Start Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // The CREATED notification is raised only after a successful save.
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(AutoStartConstants.AUTO_START, NotificationType.LOCAL_OBJECT_CREATED, autoStart));
                    }
                }
            }
        }
        #endregion Event Overrides
    }

    /// <summary>
    /// clears all auto start configurations for the chosen document
    /// </summary>
    public class WorkflowClearAutoStartMenuCommand : ExplorerDocumentMenuCommand
    {
        #region Private Member

        private DocumentExplorerTreeList treeList = null;
        #endregion

        public WorkflowClearAutoStartMenuCommand(List<InfoDocument> documents, DocumentExplorerTreeList treeList)
            : base(documents)
        {
            this.Text = "Clear";
            this.treeList = treeList;
        }

        /// <summary>
        /// Uses the same rules as the Add command: disabled in the RecycleBin, and otherwise
        /// controlled by the CREATE permission check.
        /// </summary>
        public override CMS.Ui.Archive.ExplorerContextState ContextMenuCommandState
        {
            set
            {
                switch (value)
                {
                    case CMS.Ui.Archive.ExplorerContextState.RecycleBin:
                        {
                            Enabled = false;
                            break;
                        }
                    default:
                        {
                            List<string> categories = new List<string>(0);
                            Enabled = IsSupported(SecurityContextManager.SecurityAction.CREATE, categories);
                            break;
                        }
                }
            }
        }

        #region Event Overrides
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            StringBuilder msg = new StringBuilder();
            msg.AppendLine("Are you sure you want to clear the Auto Start settings for the following templates:");
            msg.AppendLine();
            foreach (InfoDocument iDoc in documents)
            {
                msg.AppendLine(iDoc.Document.Name);
            }
            // Only an explicit No cancels. Yes goes on to delete everything for every listed
            // document.
            if (MessageBox.Show(msg.ToString(), $"{DomainManager.Instance.Domain} - Clear Auto Start", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            List<IDocumentInfo> lstErrors = new List<IDocumentInfo>();
            foreach (InfoDocument iDoc in documents)
            {
                // Every auto start attached to the document is fetched and deleted one at a time.
                // A failure does not stop the remaining deletes.
                List<IAutoStartInfo> lstAutoStart = AutoStartUtil.Instance.Session.Get(iDoc.Document);
                foreach (IAutoStartInfo autoStart in lstAutoStart)
                {
                    if (!AutoStartUtil.Instance.Session.Delete(autoStart, Authentication.Instance.LoggedOnUser))
                    {
                        // The Contains check lists a document only once. For example, if two of
                        // its three deletes fail, its name still appears only once.
                        if (!lstErrors.Contains(iDoc.Document))
                        {
                            lstErrors.Add(iDoc.Document);
                        }
                    }
                    else
                    {
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(AutoStartConstants.AUTO_START, NotificationType.LOCAL_OBJECT_DELETED, autoStart));
                    }
                }
            }

            // The report appears only when at least one delete failed. Deletes that succeeded stay
            // in place and have already been announced.
            if (lstErrors.Count != 0)
            {
                msg = new StringBuilder();
                msg.AppendLine("A problem was encountered while attempting to clear the Auto Start settings for the following templates:");
                msg.AppendLine();
                foreach (IDocumentInfo errorDoc in lstErrors)
                {
                    // Failed documents are listed without their file extension, while the
                    // confirmation above showed the full Name.
                    msg.AppendLine(FileSystemLayer.GetFileNameWithoutExtension(errorDoc.Name));
                }
                MessageBox.Show(msg.ToString(), $"{DomainManager.Instance.Domain} - Clear Auto Start", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
        }
        #endregion Event Overrides
    }
}
