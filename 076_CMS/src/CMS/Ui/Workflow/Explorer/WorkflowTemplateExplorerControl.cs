/*
 * Shows workflow templates in a document explorer tree and hands the opening, saving and closing
 * of them to an attached WorkflowDesignerControl. The designer must be assigned through
 * WorkflowDesigner before any of those calls, because each one dereferences it without a null
 * check. The nested menu factory builds the right-click commands: folder commands for a folder
 * node, and workflow commands for the current document selection with extra entries for the two
 * administrator roles. It then stamps one shared context state on every command. OpenDocuments
 * checks read permission and site access for each document, loads it into the designer and records
 * an OPENED history entry; preview, search and paging are off, and F5 refreshes the notification
 * session.
 */
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Doc.Audit;
using CMS.Business.Doc.Exceptions;
using CMS.Business.Doc.Impl;
using CMS.Business.Exceptions;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Document;
using CMS.Security;
using CMS.Ui.Archive;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Document.Workflow;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Document;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Designer;
using CMS.Ui.Workflow.MenuCommands;
using DevExpress.XtraTreeList.Columns;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Archive.Util;
using CMS.Business.Doc.Folder;

namespace CMS.Ui.Workflow.Explorer
{
    public class WorkflowTemplateExplorerControl : DocumentExplorerTreeList
    {
        private WorkflowDesignerControl workflowDesigner;

        public WorkflowDesignerControl WorkflowDesigner
        {
            get
            {
                return workflowDesigner;
            }
            set
            {
                workflowDesigner = value;
                // Gives the designer a back-reference to this explorer; assigning null throws
                // here, because Explorer is set on the new value.
                workflowDesigner.Explorer = this;
            }
        }

        /// <summary>
        /// Always false, and the setter ignores assignments, so preview cannot be turned on for
        /// templates.
        /// </summary>
        public override bool AllowPreview
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Reads InfoDes and SelectedDocuments from the tree list given at construction, so a menu
        /// reflects the selection at the moment InfoMenuCommands is called.
        /// </summary>
        public class WorkflowDocumentMenuFactory : IDocumentMenuFactory
        {
            private DocumentExplorerTreeList treeList = null;

            public WorkflowDocumentMenuFactory(DocumentExplorerTreeList treeList)
            {
                this.treeList = treeList;
            }

            /// <summary>
            /// Returns an empty list when info is neither a folder nor a document.
            /// </summary>
            public List<CMSMenuCommand> InfoMenuCommands(IInfo info)
            {

                List<CMSMenuCommand> commands = new List<CMSMenuCommand>();
                if (info is IFolderInfo)
                {
                    InfoFolder infoFolder = new InfoFolder(treeList.InfoDes, info as IFolderInfo);
                    commands.Add(new NewWorkflowTemplateMenuCommand(infoFolder, treeList));
                    commands.Add(new ExplorerSeparatorMenuCommand());
                    commands.Add(new CreateFolderMenuCommand(infoFolder));
                    commands.Add(new RenameFolderMenuCommand(infoFolder));
                    commands.Add(new DeleteFolderMenuCommand(infoFolder));
                    // Paste is offered only while the cut-and-paste manager holds something.
                    if (DocumentCutAndPasteManager.Instance.HasPaste)
                    {
                        commands.Add(new ImportPasteMenuCommand(infoFolder, false));
                    }

                    ExplorerContextState contextState = ExplorerFolderAction.Instance.GetContextState(infoFolder);
                    foreach (CMSMenuCommand command in commands)
                    {
                        // Every command added above, separators included, must derive from
                        // ExplorerMenuCommand, or this hard cast throws InvalidCastException.
                        ExplorerMenuCommand menuCommand = (ExplorerMenuCommand)command;
                        menuCommand.ContextMenuCommandState = contextState;
                    }
                }
                else if (info is IDocumentInfo)
                {
                    // Either role counts as admin; admins also get the data management entry with
                    // its separator and the auto-start options entry.
                    bool isAdmin = (Authentication.Instance.LoggedOnUser.HasRole("Template Administrator")
                        || Authentication.Instance.LoggedOnUser.HasRole("Administrator"));

                    List<InfoDocument> infoDocuments = new List<InfoDocument>();
                    // Commands act on the whole current selection rather than only the node passed
                    // in as info; with three templates selected, three InfoDocument entries are
                    // built.
                    foreach (IDocumentInfo docInfo in this.treeList.SelectedDocuments)
                    {
                        infoDocuments.Add(new InfoDocument(this.treeList.InfoDes, docInfo));
                    }

                    commands.Add(new OpenWorkflowMenuCommand(infoDocuments, this.treeList));
                    commands.Add(new WorkflowCompileDocumentMenuCommand(infoDocuments, this.treeList));
                    commands.Add(new WorkflowSaveDocumentMenuCommand(infoDocuments, this.treeList));
                    commands.Add(new ExplorerSeparatorMenuCommand());
                    if (isAdmin)
                    {
                        commands.Add(new WorkflowDataManagementMenuCommand(infoDocuments, this.treeList));
                        commands.Add(new ExplorerSeparatorMenuCommand());
                    }
                    commands.Add(new HistoryMenuCommand(infoDocuments));
                    commands.Add(new ExplorerSeparatorMenuCommand());
                    CopyDocumentMenuCommand copyMenuCmd = new CopyDocumentMenuCommand(infoDocuments);
                    commands.Add(copyMenuCmd);
                    commands.Add(new WorkflowCheckoutDocumentMenuCommand(infoDocuments, this.treeList));
                    commands.Add(new WorkflowEditOptionsMenuCommand(infoDocuments, this.treeList));
                    if (isAdmin)
                    {
                        commands.Add(new WorkflowAutoStartOptionsMenuCommand(infoDocuments, this.treeList));
                    }
                    commands.Add(new WorkflowCheckinDocumentMenuCommand(infoDocuments, this.treeList));

                    // One context state, evaluated for the whole selection, is shared by every
                    // command, so their enabled states all follow the same evaluation.
                    ExplorerContextState contextState = ExplorerDocumentAction.Instance.GetContextState(infoDocuments);
                    foreach (CMSMenuCommand command in commands)
                    {
                        ExplorerMenuCommand menuCommand = (ExplorerMenuCommand)command;
                        menuCommand.ContextMenuCommandState = contextState;
                    }
                }
                return commands;
            }

            public bool ShowAllCommands
            {
                get { return true; }
            }
        }

        public WorkflowTemplateExplorerControl()
            : base()
        {
            workflowDesigner = null;
            this.OptionsMenu.EnableNodeMenu = false;
            // The chained assignment turns both search and paging off.
            ShowSearch = PagingEnabled = false;
            this.KeyDownHandler = OnTreeListViewKeyDown;
            // Passing this lets the factory read the live selection and InfoDes whenever a menu is
            // built.
            DocumentMenuFactory = new WorkflowDocumentMenuFactory(this);
        }

        public bool IsOpen(IDocumentInfo documentInfo)
        {
            // Throws NullReferenceException if no designer has been attached.
            return workflowDesigner.IsOpen(documentInfo);
        }

        public void Open(IDocumentInfo documentInfo)
        {
            OpenDocuments(new List<IDocumentInfo>() { documentInfo });
        }

        public void Save(IDocumentInfo documentInfo)
        {
            // Returns silently when the template is not open in the designer, so saving a closed
            // template does nothing.
            WorkflowTabPage page = workflowDesigner.GetWorkflowPage(documentInfo);
            if (null == page)
            {
                return;
            }

            // only the owner of the template may save it
            if (documentInfo.Owner != Authentication.Instance.LoggedOnUser.ID)
            {
                return;
            }

            workflowDesigner.SaveWorkflow(page);
        }

        public void Close(IDocumentInfo documentInfo)
        {
            WorkflowTabPage page = workflowDesigner.GetWorkflowPage(documentInfo);
            if (null == page)
            {
                return;
            }

            // Changes made by a non-owner are dropped; the save must come before UnloadWorkflow,
            // while the page is still loaded.
            if (documentInfo.Owner == Authentication.Instance.LoggedOnUser.ID)
            {
                workflowDesigner.SaveWorkflow(page);
            }

            workflowDesigner.UnloadWorkflow(page);
        }

        private void OnTreeListViewKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // Only F5 is handled, and the refresh happens only when the business notification
            // object is a NotificationSessionProxy.
            if (e.KeyCode == System.Windows.Forms.Keys.F5)
            {
                NotificationSessionProxy notification;
                notification = BusinessAdapter.Instance.Notification as NotificationSessionProxy;
                if (notification != null)
                {
                    notification.Refresh();
                }
            }
        }

        protected override void ShowStandardColumns()
        {
            List<string> attributeRoles = new List<string>();
            attributeRoles.Add(KnownDocumentAttributeRoles.NAME);
            attributeRoles.Add(KnownDocumentAttributeRoles.OWNER);
            IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT);
            // Only ever makes columns visible: a column is shown when its FieldName resolves to a
            // DOCUMENT attribute with the NAME or OWNER role, and a column failing either lookup
            // keeps its current visibility.
            foreach (TreeListColumn column in Columns)
            {
                IDataDrivenAttributeModel ddAttr = EntityUtil.GetAttribute(column.FieldName, model, false);
                if (ddAttr == null)
                {
                    continue;
                }

                if (!EntityUtil.IsAttribute(attributeRoles, ddAttr, false))
                {
                    continue;
                }

                column.Visible = true;
            }
        }

        protected override void OpenDocuments(List<IDocumentInfo> documents)
        {
            // Guards the documents[0] reads below.
            if (documents == null || documents.Count == 0)
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Holds the security path: the explorer's model id mapped to its ID, plus a
                // DOCUMENT entry that the loop overwrites for each document before a new IDDUri is
                // built.
                Dictionary<string, int> parentIds = new Dictionary<string, int>();
                // A refused read of the first document stops the whole batch; in the loop below
                // each document is checked in turn and skipped when refused.
                parentIds.Add(InfoDes.ModelId, InfoDes.ID);
                parentIds.Add(KnownDataDrivenEntities.DOCUMENT, documents[0].ID);
                IDDInfoDescriptor descriptor = new DocumentInfoDescriptor(documents[0]);
                descriptor.ModelId = KnownDataDrivenEntities.DOCUMENT;
                if (SecurityContextManager.Instance.IsSupported(
                    descriptor, new IDDUri(parentIds), Authentication.Instance.LoggedOnUser, SecurityContextManager.SecurityAction.RETRIEVE, "Workflow") == SecurityContext.Deny)
                {
                    return;
                }
                // The first document is checked again here. A denied document is skipped, and one
                // at an inaccessible site gets a message and is skipped.
                foreach (IDocumentInfo docInfo in documents)
                {
                    parentIds[KnownDataDrivenEntities.DOCUMENT] = docInfo.ID;
                    descriptor = new DocumentInfoDescriptor(docInfo);
                    descriptor.ModelId = KnownDataDrivenEntities.DOCUMENT;
                    if (SecurityContextManager.Instance.IsSupported(
                        descriptor, new IDDUri(parentIds), Authentication.Instance.LoggedOnUser, SecurityContextManager.SecurityAction.RETRIEVE, "Workflow") == SecurityContext.Deny)
                    {
                        continue;
                    }

                    if (!OeSite.IsAccessibleSite(docInfo))
                    {
                        ArchiveHelper.ShowCannotOpenDocNotAtMasterMsg(docInfo.Name, null);
                        continue;
                    }

                    try
                    {
                        WorkflowDesigner.LoadWorkflow(docInfo);
                    }
                    catch (UserCancelledException)
                    {
                        // Cancelling in the designer abandons the rest of the batch; templates
                        // already loaded stay open and keep their OPENED entries.
                        return;
                    }
                    catch (FileDownloadException e)
                    {
                        // A failed download is logged and the next document is tried; no history
                        // entry is written for it.
                        CMSLogger.Logger.Error(e);
                        continue;
                    }

                    // History is written only after LoadWorkflow returns normally.
                    BusinessAdapter.Instance.Document.Log(docInfo, DocumentHistoryInfo.Operations.OPENED, string.Empty);
                }
            }
            catch (Exception e)
            {
                // Any other exception ends the batch; the finally restores the cursor on every
                // exit, the early returns included.
                CMSLogger.Logger.Error("Failed to open workflow templates", e);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        protected override string ValueText(IDocumentInfo documentInfo, IDataDrivenAttribute attribute)
        {
            string valueText = base.ValueText(documentInfo, attribute);
            // Only the NAME column drops the extension; for example, a stored name "Review.xml" is
            // shown as "Review".
            return EntityUtil.IsAttribute(KnownDocumentAttributeRoles.NAME, attribute, true)
                ? FileSystemLayer.GetFileNameWithoutExtension(valueText)
                : valueText;
        }

    }
}
