/*
 * Builds a one-to-many context-menu command that fills its submenu with template documents and
 * adds a chosen template to the parent record. The constructor decides whether the command is
 * visible and seeds one placeholder child. Each time the popup opens, OnPopupStart finds the
 * configured template library and the logged-on user's root folder in it, then adds one
 * QuickMenuCommand per document in that folder, ordered by title. A QuickMenuCommand resolves
 * shortcuts to their target. On click, depending on configuration, it either runs
 * AsyncAddDocuments on an STA worker thread while a progress window is shown modally, or opens an
 * import form locked to that single document.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CMS.Business.Archive.Util;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Localisation;
using CMS.Business.Notification;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Archive.Forms;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Doc.Images;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.DataDriven.Render.MenuCommands
{
    public class AddQuickOneToManyMenuCommand : OneToManyDocumentMenuCommandBase
    {
        public AddQuickOneToManyMenuCommand(OneToManyListViewTypeRenderer renderer,
            IDataDrivenOneToManyInfo one2ManyInfo)
            : base(renderer, one2ManyInfo)
        {
            Text = Local.Instance.GetText((int) LocTextId.LI_LISTVIEW_IMPORTNEW_TXT);
            ImageIndex = CMSImageList.Instance.ImportNew;

            // Shown only when the renderer has a saved parent (an ID other than INVALID_ID) that
            // is a case info, and the quick-templates setting, which defaults to true, is on.
            Visible = renderer != null && renderer.ParentInfo != null && renderer.ParentInfo.ID != (long) InfoBase.INVALID_ID && renderer.ParentInfo is IDataDrivenCaseInfo && CMSConfigurationSettings.GetConfigBoolean(
                configKey: "cms.quick.templates.enabled",
                defaultValue: true);
            // Seeds the submenu with one empty child so the command starts with a submenu;
            // OnPopupStart removes it before adding real entries.
            MenuCommands.Add(new DummyMenuCommand());
        }

        public override void OnPopupStart()
        {
            try
            {
                // Cleared on every opening, so entries are rebuilt from the current folder
                // contents and never pile up across openings; any early return below leaves the
                // submenu empty.
                MenuCommands.Clear();

                // get templates
                var libraries = DocumentLibraryUtil.Instance.Session.FindByName(
                    CMSConfigurationSettings.GetConfigString("cms.quick.template.library.name", "Quick Templates"));
                // When no library has the configured name there are no templates. When several
                // match, only the first is used.
                if (libraries.Count == 0)
                {
                    return;
                }

                var workspaceFolders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(
                    infoId: libraries[0].ID);
                IFolderInfo userFolder = null;
                // The user's folder is the first root folder whose name equals the user's friendly
                // name, ignoring case; for example, user "ABC" matches folder "abc".
                foreach (var folder in workspaceFolders)
                {
                    if (string.Compare(
                            strA: Authentication.Instance.LoggedOnUser.FriendlyName,
                            strB: folder.Name,
                            ignoreCase: true) != 0)
                    {
                        continue;
                    }

                    userFolder = folder;
                    break;
                }

                // no folder - no templates
                if (userFolder == null)
                {
                    return;
                }

               // Titles are grouped into lists rather than used as unique keys, so two documents
               // both titled "Letter" both appear, next to each other, in the title order of the
               // sorted keys.
               SortedDictionary<string, List<IDocumentInfo>> documents = new SortedDictionary<string, List<IDocumentInfo>>();
               foreach (var doc in DocumentMgmtSessionSingleton.MasterSession.GetDocuments(userFolder.ID, null, null, false, false).Values)
               {
                   var title = DocumentHelper.DocumentTitleOrName(doc);
                   if (!documents.ContainsKey(title)) {
                       documents[title] = new List<IDocumentInfo>();
                   }
                   documents[title].Add(doc);
               }

               foreach (var k in documents.Keys)
               {
                   foreach (var documentInfo in documents[k])
                   {
                       // Each entry pairs the command's RootInfo as parent with one2ManyInfo as
                       // child, which are the infos the import later attaches to.
                       MenuCommands.Add(new QuickMenuCommand(RootInfo, one2ManyInfo, documentInfo));

                   }
               }
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported with a generic message; entries added before
                // the failure stay in the submenu.
                CMSLogger.Logger.Error(ex);
                System.Windows.Forms.MessageBox.Show("An unexpected error occurred.",
                    DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        #region Nested type: DummyMenuCommand

        private class DummyMenuCommand : CMSMenuCommand
        {
            public DummyMenuCommand()
            {
            }
        }

        #endregion

        #region Nested type: QuickMenuCommand

        private class QuickMenuCommand : CMSMenuCommand
        {
            /// <summary>
            /// Holds the document that is actually imported: the shortcut's target when the menu
            /// item was built from a shortcut, otherwise the document itself.
            /// </summary>
            private readonly IDocumentInfo documentInfo = null;
            private readonly IInfo parentInfo = null;
            private readonly IInfo childInfo = null;

            public QuickMenuCommand(IInfo parentInfo, IInfo childInfo, IDocumentInfo documentInfo)
            {
                // set the image and text of the menu command based on the current document
                ImageIndex = DocumentImageUtil.GetImageIndex(documentInfo.Name);

                // use the documents title not the name
                Text = DocumentHelper.DocumentTitleOrName(documentInfo);

                // The image and text above come from the document as listed, which may be a
                // shortcut, while the import below uses the resolved target.
                this.parentInfo = parentInfo;
                this.childInfo = childInfo;

                // if the document is a shortcut, try and get the target document
                this.documentInfo = documentInfo is IDocumentShortcutInfo
                    ? DocumentMgmtSessionSingleton.MasterSession.GetDocument(
                        (documentInfo as IDocumentShortcutInfo).TargetDocumentId, null)
                    : documentInfo;
                // the target may not exist
                Visible = this.documentInfo != null;
            }

            protected override void OnClick(System.EventArgs e)
            {
                base.OnClick(e);

                // When this setting is true, the template is added straight into a folder chosen
                // on a worker thread; otherwise the import form is opened so the user can review
                // it.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.add.quick.without.prompt", false))
                {
                    var progress = new ProgressWindow();
                    progress.Text = string.Format("{0} - Quick Add", DomainManager.Instance.Domain);
                    // The worker gets the progress window as its state object. WinForms dialogs,
                    // which the worker opens, need an STA thread, so the apartment state is set
                    // before Start.
                    var addDocumentThread = new Thread(AsyncAddDocuments);
                    addDocumentThread.SetApartmentState(ApartmentState.STA);
                    addDocumentThread.Start(progress);
                    progress.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    // ShowDialog blocks this thread while the worker reports progress through the
                    // same window.
                    progress.ShowDialog();
                }
                else
                {
                    try
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                        // The form is preset with the parent's first root folder when one exists,
                        // the library that owns the template (looked up in LibraryCache by the
                        // document's InfoID), the child one-to-many descriptor, and a document
                        // list holding only this template.
                        var importForm = new DocumentLibraryImportForm();
                        var folders =
                            DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(
                                infoId: parentInfo.ID);
                        var des = parentInfo.ToDescriptor();
                        if (folders != null && folders.Count > 0)
                        {
                            importForm.Folder = new InfoFolder(des, folders[0]);
                        }

                        importForm.DocumentLibrary =
                            DocumentLibraryUtil.Instance.LibraryCache[
                                documentInfo.InfoID];

                        importForm.SubInfoDes =
                            new GenericOneToManyInfoDescriptor(
                                childInfo as IDataDrivenOneToManyInfo);

                        importForm.Documents = new List<IDocumentInfo>
                        {
                            documentInfo
                        };

                        // With selection change disabled, the user cannot swap the template for
                        // another document in the form.
                        importForm.AllowSelectionChange = false;
                        importForm.Mandatory = true;

                        // When this setting is true, the form opens as a dialog centred on the MDI
                        // parent; otherwise it opens as a non-modal MDI child.
                        if (CMSConfigurationSettings.GetConfigBoolean("cms.explorer.import.modal", false))
                        {
                            importForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                            importForm.ShowDialog(DesktopMdiParent.Instance.MdiParent);
                        }
                        else
                        {
                            // get state of the mdi parent. this allows us to preserve the same appearance (maximised etc) on 
                            // different display resolutions.
                            System.Windows.Forms.FormWindowState state =
                                System.Windows.Forms.FormWindowState.Minimized;
                            System.Windows.Forms.FormWindowState maxState =
                                System.Windows.Forms.FormWindowState.Maximized;
                            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
                            {
                                state =
                                    maxState =
                                    DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
                            }

                            importForm.MdiParent = DesktopMdiParent.Instance.MdiParent;
                            importForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;   // start maxed to prevent the tree filtering from being layed out on non-maximised size
                            importForm.Show();
                            importForm.BringToFront();
                        }

                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message + ":" + ex.StackTrace);
                        CMSLogger.Logger.Error(ex);
                        System.Windows.Forms.MessageBox.Show("An unexpected error occurred.",
                            DomainManager.Instance.Domain,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                    finally
                    {
                        // The wait cursor is reset whether the form opened or an error was
                        // reported.
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                } // if
            }

            /// <summary>
            /// Runs on the worker thread started in OnClick. A state that is not an
            /// IProgressCallback makes the method do nothing.
            /// </summary>
            protected void AsyncAddDocuments(Object threadState)
            {
                var progress = threadState as IProgressCallback;
                if (progress == null)
                {
                }
                else
                {
                    try
                    {
                        var explorerform = new FolderExplorerForm();
                        explorerform.InfoDes = parentInfo.ToDescriptor();
                        explorerform.StartPosition =
                            System.Windows.Forms.FormStartPosition.CenterScreen;
                        // Cancelling the folder picker only ends the progress, so no document is
                        // created.
                        if (explorerform.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                        {
                            progress.End();
                        }
                        else
                        {
                            var folderInfoDescriptor =
                                new FolderInfoDescriptor(explorerform.SelectedFolder);

                            // there might be tags on the template document - so lets fill them in
                            var tags =
                                DocumentLibraryUtil.Instance.Assembly.GetTags(
                                    new List<IDocumentInfo>()
                                    {
                                        documentInfo
                                    });

                            // Builds replacement values from the parent and child descriptors,
                            // passing along the template's tags in serialised, compressed form.
                            var textReplacement =
                                TextReplacementUtil.GetTextReplacementObject(parentInfo.ToDescriptor(),
                                    childInfo.ToDescriptor(),
                                    ZipUtil.SerialiseAndCompressToBytes(tags));

                            // Each tag whose name matches a replacement key, ignoring case, takes
                            // the first value stored under that key. For example, tag "ClientName"
                            // and key "clientname" give the tag Values["clientname"][0].Value.
                            // Tags with no matching key keep the template's value.
                            foreach (ITag tag in tags)
                            {
                                foreach (string key in textReplacement.Values.Keys)
                                {
                                    if (string.Compare(tag.Name, key, true) == 0)
                                    {
                                        tag.Value = textReplacement.Values[key][0].Value;
                                        break;
                                    }
                                }
                            }

                            try
                            {
                                System.Windows.Forms.Cursor.Current =
                                    System.Windows.Forms.Cursors.WaitCursor;
                                // The range 0 to 1 with a single step to 0 covers the one import.
                                // An abort request at that point ends the progress before anything
                                // is created.
                                progress.Begin(0, 1);
                                progress.SetText(string.Format("Importing '{0}'", documentInfo.Name));
                                progress.StepTo(0);
                                if (progress.IsAborting)
                                {
                                    progress.End();
                                    return;
                                }

                                try
                                {
                                    // For a case parent, the third argument is the case's
                                    // ClientId; for any other parent, the parent's ID is passed in
                                    // both positions.
                                    var doc =
                                        DocumentLibraryUtil.Instance.Assembly.AddDocument(documentInfo, parentInfo.ID,
                                            parentInfo is ICaseInfo ? (parentInfo as ICaseInfo).ClientId : parentInfo.ID,
                                            folderInfoDescriptor, tags,
                                            Authentication.Instance.LoggedOnUser.ID);
                                    doc.Owner = Authentication.Instance.LoggedOnUser.ID;

                                    // Checkout takes doc by reference, so the null check and
                                    // notification below act on whatever reference it leaves in
                                    // doc.
                                    DocumentController.Checkout(ref doc, doc.Owner, null);

                                    if (doc != null) {
                                        // Raises a document CREATE notification carrying the new
                                        // document.
                                        EventSinkResponse.Instance.Respond(
                                            new LocalObjectEventArgs(
                                                NotificationClass.DOCUMENT,
                                                NotificationType.CREATE, doc));
                                    }

                                    bool showProperties = CMSConfigurationSettings.GetConfigBoolean("cms.document.create.properties.show", false);
                                    if (showProperties)
                                    {
                                        // The progress window is passed as owner when it is a
                                        // Control; otherwise the cast yields null.
                                        DocumentPropertiesDialog.ShowDialog(doc, progress as System.Windows.Forms.Control);
                                    }

                                    if (CMSConfigurationSettings.GetConfigBoolean("cms.template.action.open", false)) {
                                        DocumentOpenHelper.OpenDocument(doc);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A creation failure is logged and shown with its message. The
                                    // finally block still ends the progress and resets the cursor.
                                    CMSLogger.Logger.Error(ex);
                                    System.Windows.Forms.MessageBox.Show(
                                        string.Format("Failed to create document. {0}", ex.Message),
                                        string.Format("{0} - Import", DomainManager.Instance.Domain),
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Hand);
                                }
                            }
                            finally
                            {
                                // Reached on every exit from the inner try, including the abort
                                // return and creation failure.
                                progress.End();
                                System.Windows.Forms.Cursor.Current =
                                    System.Windows.Forms.Cursors.Default;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(ex);
                        System.Windows.Forms.MessageBox.Show("An unexpected error occurred.",
                            DomainManager.Instance.Domain,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Hand);
                        // Covers failures that happen before the inner try, such as in the folder
                        // picker or tag lookup, so the progress is still ended.
                        progress.End();
                    }
                    finally
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                }
            }
        }

        #endregion
    }
}
