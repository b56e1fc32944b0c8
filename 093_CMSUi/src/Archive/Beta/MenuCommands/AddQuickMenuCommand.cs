/*
 * Builds a quick-add submenu of template documents and adds the chosen template to the current
 * folder. The parent command is enabled by document CREATE permission plus case update access. It
 * starts with a placeholder child, and OnPopupStart rebuilds the children on every opening. The
 * templates come from the root folder of the configured template library whose name equals the
 * logged-on user's friendly name. Each QuickMenuCommand either adds the template silently on an
 * STA worker thread behind a modal ProgressWindow, filling its tags from the folder's
 * text-replacement values, or opens DocumentLibraryImportForm for the user to finish. The
 * cms.add.quick.without.prompt setting decides which.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Ui.MenuCommands;
using CMS.Ui.Images;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Doc.Images;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Util;

using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Security.Shared;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.Domain;
using CMS.Config;
using CMS.Ui.Controls.Archive.Util;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Ui.Archive.Forms;
using System.Threading;
using System.Reflection;
using CMS.Ui.Desktop;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Submenu parent bound to one InfoFolder. Its children are rebuilt from the user's template
    /// folder each time the popup opens.
    /// </summary>
    public class AddQuickMenuCommand : ExplorerFolderMenuCommand
    {
        public AddQuickMenuCommand(InfoFolder folderInfo) : base(folderInfo)
        {
            this.Text = Business.Localisation.Local.Instance.GetText(200212);
            this.ImageIndex = CMSImageList.Instance.ImportNew;
            // This command relates to document create, filter based on document security
            this.Enabled = RoleController.Instance.HasPermission(
                                                         DDMdlCache.Instance.GetModel("oe.doc").ModelName,
                                                         new List<string> { "CREATE" },
                                                         CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID)
                                                         &&
                                                         (!(folderInfo.InfoDescriptor is ICaseInfoDescriptor)
                                                           || CheckCaseUpdateAccess(folderInfo.InfoDescriptor as ICaseInfoDescriptor));

            // cms.quick.templates.enabled controls visibility, with true passed as the default.
            base.Visible = CMSConfigurationSettings.GetConfigBoolean("cms.quick.templates.enabled", true);

            // The placeholder gives the menu a child before the first popup. OnPopupStart clears
            // it along with everything else.
            MenuCommands.Add(new DummyMenuCommand());
        }

        /// <summary>
        /// How should we act in the current context.
        /// </summary>
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Invalid disables the command. Other states keep the value computed in the
                // constructor, so this setter can only turn the command off.
                switch (value)
                {
                    case ExplorerContextState.Invalid:
                        this.Enabled = false;
                        break;
                    default:
                        this.Enabled = (value != ExplorerContextState.Invalid) && this.Enabled;
                        break;
                }
            }
        }
        /// <summary>
        /// Called as the submenu opens. Clearing and rebuilding each time means templates added or
        /// removed since the last opening are reflected.
        /// </summary>
        public override void OnPopupStart()
        {
            try
            {
                // lets refresh our menu items
                MenuCommands.Clear();
                // Work out loaction of Quick Templates
                List<IDocumentLibraryInfo> docLibraries =
                    DocumentLibraryUtil.Instance.Session.FindByName(CMSConfigurationSettings.GetConfigString("cms.quick.template.library.name", "Quick Templates"));

                // Only the first library found under the configured name, "Quick Templates" by
                // default, is used. When none is found the submenu stays empty, because it was
                // already cleared above.
                if (docLibraries.Count == 0)
                {
                    return;
                }

                // work out loaction of Quick Templates
                List<IFolderInfo> rootFolderList = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(docLibraries[0].ID);
                IFolderInfo quickTemplateFolder = null;

                // The template folder is the first root folder whose name equals the user's
                // FriendlyName, ignoring case; for example, a user named "Admin" matches a folder
                // "ADMIN".
                foreach (IFolderInfo folderInfo in rootFolderList)
                {
                    if (string.Compare(Authentication.Instance.LoggedOnUser.FriendlyName, folderInfo.Name, true) == 0)
                    {
                        quickTemplateFolder = folderInfo;
                        break;
                    }
                }

                // A user with no folder of their own gets an empty submenu.
                if (quickTemplateFolder == null)
                {
                    return;
                }
                // We now have the Quick Template folder

                // Lets find all of the templates using a simple sort
                SortedDictionary<string, List<IDocumentInfo>> sortedTemplates = new SortedDictionary<string, List<IDocumentInfo>>();
                // lets populate our menu

                foreach (IDocumentInfo documentInfo in DocumentMgmtSessionSingleton.MasterSession.GetDocuments(quickTemplateFolder.ID, null, null, false, false).Values)
                {
                    // Templates are grouped by display title in a SortedDictionary, so the menu is
                    // ordered by title. Several documents with the same title share a key, and
                    // each still gets its own item.
                    string displayName = DocumentHelper.DocumentTitleOrName(documentInfo);
                    if (!sortedTemplates.ContainsKey(displayName))
                    {
                        sortedTemplates[displayName] = new List<IDocumentInfo>();
                    }
                    sortedTemplates[displayName].Add(documentInfo);
                }

                // Keys are read in sorted order. Within one title, items keep the order in which
                // the session returned them.
                foreach (string name in sortedTemplates.Keys)
                {
                    foreach (IDocumentInfo documentInfo in sortedTemplates[name])
                    {
                        this.MenuCommands.Add(new QuickMenuCommand(this.folderInfo, documentInfo));
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An unexpected error occurred.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        #region Internal Classes for "Quick Import" drop downs

        /// <summary>
        /// Has no behaviour of its own; it only occupies the submenu until the first rebuild.
        /// </summary>
        internal class DummyMenuCommand : CMSMenuCommand
        {
            public DummyMenuCommand() : base()
            {
            }
        }
        /// <summary>
        /// Wraps each quick template document to invoke document import.
        /// </summary>
        private class QuickMenuCommand : CMSMenuCommand
        {
            /// <summary>
            /// Target folder, passed down from the parent command.
            /// </summary>
            private InfoFolder folderInfo = null;
            /// <summary>
            /// The template to add, with shortcuts already resolved to their targets.
            /// </summary>
            private IDocumentInfo documentInfo = null;
            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="folderInfo"></param>
            /// <param name="documentInfo"></param>
            public QuickMenuCommand(InfoFolder folderInfo, IDocumentInfo documentInfo) : base()
            {
                // The icon is chosen from the listed document's file name, while the text uses its
                // title or name.
                this.ImageIndex = DocumentImageUtil.GetImageIndex(documentInfo.Name);
                this.Text = CMS.Business.Doc.DocumentHelper.DocumentTitleOrName(documentInfo);
                this.folderInfo = folderInfo;
                // A shortcut is replaced by its target document so that the add works on the real
                // template. If the target cannot be resolved, documentInfo is null and the item is
                // hidden.
                this.documentInfo = documentInfo is IDocumentShortcutInfo ? DocumentMgmtSessionSingleton.MasterSession.GetDocument((documentInfo as IDocumentShortcutInfo).TargetDocumentId, null) : documentInfo;
                this.Visible = (this.documentInfo != null);
            }
            protected override void OnClick(System.EventArgs e)
            {
                base.OnClick(e);
                // With cms.add.quick.without.prompt on, the template is added at once on a worker
                // thread; otherwise the import form lets the user complete the details.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.add.quick.without.prompt", false))
                {
                    ProgressWindow window = new ProgressWindow();
                    window.Text = string.Format("{0} - Quick Add", DomainManager.Instance.Domain);
                    // The template's name is reset to its form without a title before the add.
                    // This changes the documentInfo object held by this command.
                    documentInfo.Name = DocumentHelper.DocumentNameWithoutTitle(documentInfo);

                    Thread thread = new Thread(new ParameterizedThreadStart(AsyncAddDocuments));
                    thread.SetApartmentState(ApartmentState.STA);
                    // The worker receives a one-element array holding the window;
                    // AsyncAddDocuments does nothing if it gets any other shape.
                    thread.Start(new object[] { window });

                    window.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    // Blocks until the window closes; AsyncAddDocuments calls End on it in its
                    // finally block.
                    window.ShowDialog();
                }
                else
                {

                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        // The wait cursor is already set; the finally block below restores it on
                        // this early return too.
                        if (folderInfo == null)
                        {
                            return;
                        }

                        if (folderInfo.InfoDescriptor is ICaseInfoDescriptor)
                        {
                            // For case mgmt imports, check our permissions
                            bool closed = (folderInfo.InfoDescriptor as ICaseInfoDescriptor).Closed;
                            // Closed cases need UPDATE on "Cases- Edit Archived" and open cases
                            // need UPDATE on "Cases". For example, a user who holds only the Cases
                            // right is refused for a closed case.
                            bool permitted = (!closed && RoleController.Instance.HasPermission("Cases",
                                                                                                 new List<string>() { "UPDATE" },
                                                                                                 CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID)
                                               ||
                                               (closed && RoleController.Instance.HasPermission("Cases- Edit Archived",
                                                                            new List<string>() { "UPDATE" },
                                                                            CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID)));

                            if (!permitted)
                            {
                                MessageBox.Show("Unable to import document due to permissions", "Failed to add document", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }

                        DocumentLibraryImportForm window = new DocumentLibraryImportForm();
                        // The library is looked up in LibraryCache by the template's InfoID.
                        window.DocumentLibrary = DocumentLibraryUtil.Instance.LibraryCache[documentInfo.InfoID];
                        window.Folder = folderInfo;
                        window.Documents = new List<IDocumentInfo> { documentInfo };
                        // The form is locked to this single template and marked Mandatory.
                        window.AllowSelectionChange = false;
                        window.Mandatory = true;

                        // The modal form is opt-in through cms.explorer.import.modal; by default
                        // the form opens as an MDI child of the desktop parent.
                        if (CMSConfigurationSettings.GetConfigBoolean("cms.explorer.import.modal", false))
                        {
                            window.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                            window.ShowDialog(DesktopMdiParent.Instance.MdiParent);
                        }
                        else
                        {
                            FormWindowState windowState1 = FormWindowState.Minimized;
                            FormWindowState windowState2 = FormWindowState.Maximized;
                            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
                            {
                                // Allow the imported window to match the current window state
                                windowState1 = windowState2 = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
                            }

                            // Attached to the desktop MDI parent, maximized, shown and brought to
                            // the front.
                            window.MdiParent = DesktopMdiParent.Instance.MdiParent;
                            window.WindowState = FormWindowState.Maximized;
                            window.Show();
                            window.BringToFront();
                        }
                    }
                    catch (Exception ex)
                    {
                        // The raw message and stack trace are shown first; after that the error is
                        // logged and the standard message appears.
                        MessageBox.Show(ex.Message + ":" + ex.StackTrace);
                        CMSLogger.Logger.Error(ex);
                        System.Windows.Forms.MessageBox.Show("An unexpected error occurred.", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                    }
                    finally
                    {
                        // Restores the cursor on every path, including the early returns for a
                        // missing folder or missing permission.
                        Cursor.Current = Cursors.Default;
                    }

                }
            }
            /// <summary>
            /// Worker-thread body for the silent add. threadState must be an object[] of length one
            /// whose item implements IProgressCallback; otherwise the method returns without
            /// touching the window.
            /// </summary>
            protected void AsyncAddDocuments(object threadState)
            {
                object[] paramIn = threadState as object[];

                if (paramIn == null || paramIn.Length != 1)
                {
                    // didn't find the required window
                    return;
                }
                IProgressCallback progressCallback = paramIn[0] as IProgressCallback;

                if (null == progressCallback)
                {
                    return;
                }
                try
                {
                // Descriptor for the destination folder, passed to AddDocument.
                IFolderInfoDescriptor folderInfoDescriptor = new FolderInfoDescriptor(folderInfo.Folder);

                // Replacement values come from the folder's info descriptor. When none exist, the
                // tags keep the template's own values.
                TextReplacementObject textReplacementObject = TextReplacementUtil.GetTextReplacementObject(folderInfo.InfoDescriptor);

                IDocumentInfo libDoc = documentInfo;
                List<IDocumentInfo> docs = DocumentMgmtSessionSingleton.MasterSession.GetChildDocuments(documentInfo.ID, false);
                // If the template has exactly one child and that child's file name without
                // extension is "Tags" in any case, tags are read from the child instead. A single
                // child named tags.xml qualifies; two children never do.
                if (docs.Count == 1 && string.Compare(FileSystemLayer.GetFileNameWithoutExtension(docs[0].Name), "Tags", true) == 0)
                {
                    libDoc = docs[0];
                }

                List<ITag> tagList = DocumentLibraryUtil.Instance.Assembly.GetTags(new List<IDocumentInfo> { libDoc });
                if (textReplacementObject != null)
                {
                    // Only the SimpleOrFirst replacement list is used.
                    TextReplacementList textReplacementList = textReplacementObject.SimpleOrFirst;

                    foreach (ITag tag in tagList)
                    {
                        foreach (string tagName in textReplacementList.Keys)
                        {
                            // Tag names are matched ignoring case, and the first matching
                            // replacement wins. Unmatched tags keep their values.
                            if (0 == String.Compare(tag.Name, tagName, true))
                            {
                                tag.Value = textReplacementList[tagName].Value;
                                break;
                            }
                        }
                    }
                }

                    // Finally, lets add our document(s).
                    Cursor.Current = Cursors.WaitCursor;

                    // A single step from 0 to 1 covers the one document being added.
                    progressCallback.Begin(0, 1);
                    progressCallback.SetText(string.Format("Importing '{0}'", documentInfo.Name));
                    progressCallback.StepTo(0);

                    // If the user has aborted, stop before anything is created.
                    if (progressCallback.IsAborting)
                    {
                        progressCallback.End();
                        return;
                    }

                    try
                    {
                        // For case folders the third argument is the case's ClientId; for other
                        // folders it repeats the descriptor's own id.
                        IDocumentInfo documentInfo1 = DocumentLibraryUtil.Instance.Assembly.AddDocument(
                                                                        documentInfo,
                                                                        folderInfo.InfoDescriptor.ID,
                                                                        (folderInfo.InfoDescriptor is ICaseInfoDescriptor) ? (folderInfo.InfoDescriptor as ICaseInfoDescriptor).ClientId : folderInfo.InfoDescriptor.ID,
                                                                        folderInfoDescriptor,
                                                                        tagList, CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);

                        // The owner is set to the logged-on user, and Checkout below is passed
                        // this Owner value.
                        documentInfo1.Owner = CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID;

                        // Optional rename: the dialog is owned by the progress window, and End is
                        // called as soon as the dialog closes. Cancel keeps the generated name;
                        // any other result validates the typed name and saves it.
                        if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.EXPLORER_RENAME_ON_ADD_QUICK, false))
                        {
                            RenameDocumentNameSelectorDialog saveAsDialog = new RenameDocumentNameSelectorDialog();
                            saveAsDialog.ForceDifferentName = false;
                            saveAsDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                            saveAsDialog.DocumentName = documentInfo1.Name;
                            DialogResult _rename = saveAsDialog.ShowDialog(progressCallback as ProgressWindow);
                            progressCallback.End();
                            if (_rename != DialogResult.Cancel)
                            {
                                documentInfo1.Name = DocumentHelper.GetValidDocumentName(saveAsDialog.DocumentName);
                                CMS.Ui.Util.BusinessAdapter.Instance.Document.Rename(documentInfo1.ID, documentInfo1.Name);
                            }
                        }

                        // Checkout takes the document by ref and may replace it, which is why it
                        // is checked for null before the notification.
                        DocumentController.Checkout(ref documentInfo1, documentInfo1.Owner, null);

                        if (documentInfo1 != null)
                        {
                            // mark explorer for update
                            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, documentInfo1));
                        }
                        // Opening the properties dialog and opening the document after creation
                        // are separate settings, both false by default.
                        bool createTemplateProperties = CMSConfigurationSettings.GetConfigBoolean("cms.document.create.properties.show", false);
                        if (createTemplateProperties)
                        {
                            DocumentPropertiesDialog.ShowDialog(documentInfo1, progressCallback as System.Windows.Forms.Control);
                        }

                        if (CMSConfigurationSettings.GetConfigBoolean("cms.template.action.open", false))
                        {
                            DocumentOpenHelper.OpenDocument(documentInfo1);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors from the add itself are logged and shown. The return still runs
                        // the outer finally.
                        CMSLogger.Logger.Error(ex);
                        MessageBox.Show("Failed to create document. " + ex.Message, string.Format("{0} - Import", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures while the tags and replacement values are prepared.
                    CMSLogger.Logger.Error(ex);
                    MessageBox.Show("Failed to create document. " + ex.Message, string.Format("{0} - Import", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                finally
                {
                    // Once the callback has been validated, every exit path ends the progress
                    // window and resets the cursor.
                    progressCallback.End();
                    Cursor.Current = Cursors.Default;
                }

            }
        }

        #endregion
    }
}
