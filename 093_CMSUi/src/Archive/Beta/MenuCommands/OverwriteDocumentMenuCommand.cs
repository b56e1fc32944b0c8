/*
 * Replaces the working copy of one owned document with a file the user picks. The command is
 * enabled only in the Owner state, for a single-document selection that supports both CREATE and
 * UPDATE. Both the current working-copy file and the chosen file must be closed. When the chosen
 * file's extension matches the document's, the file simply replaces the working copy. Otherwise,
 * after confirmation, the document takes the new extension and may be versioned through the
 * check-in dialog. The file is then placed at the path for the new name, checked in at once, and
 * an update notification is raised.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Config;
using CMS.Ui.Archive.Util;
using CMS.Ui.Archive.Version;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Business.Util;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class OverwriteDocumentMenuCommand : ExplorerDocumentMenuCommand
    {
        #region constructors
        public OverwriteDocumentMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            this.Text = "New Version";
            this.ImageIndex = CMSImageList.Instance.Copy;
            this.Enabled = CMS.Business.Security.Shared.RoleController.Instance.HasPermission(
                DDMdlCache.Instance.GetModel( "oe.doc" ).ModelName,
                new[] { "CREATE" },
                Ui.Util.Authentication.Instance.LoggedOnUser.ID );
        }
        #endregion
        #region public properties
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                switch ( value )
                {
                    case ExplorerContextState.PartialOwner:
                    case ExplorerContextState.NoOwner:
                        this.Enabled = false;
                        break;
                    case ExplorerContextState.Owner:
                        var list = new List<string>( 0 );
                        // A single document is required because OnClick acts on documents[0] only;
                        // both CREATE and UPDATE must be supported for that selection.
                        this.Enabled = this.documents.Count == 1 && this.IsSupported( SecurityContextManager.SecurityAction.CREATE, list ) 
                            && this.IsSupported( SecurityContextManager.SecurityAction.UPDATE, list );
                        break;
                    default:
                        this.Enabled = false;
                        break;
                }
            }
        }
        #endregion

        #region protected methods
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                if(this.documents.Count != 1)
                    return;
                
                IDocumentInfo doc = this.documents[0].Document;

                bool forceCheckin = false;
                // This working-area path is computed from the document's current name and is used
                // both for the open-file check and as the copy target.
                string targetLocalPath = DocPathFormatter.MakeCurrentWorkareaLocation(doc, Ui.Util.Authentication.Instance.LoggedOnUser.ID);
                if (FileSystemLayer.IsFileOpen(targetLocalPath))
                {
                    MessageBox.Show(string.Format("The document '{0}' is currently open. Please close the document before attempting to overwrite.", doc.Name), 
                                    DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return; 
                }

                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Multiselect = false;
                dialog.Title = string.Format("{0} - Choose Document to Overwrite '{1}'", DomainManager.Instance.Domain, doc.Name);
                dialog.SupportMultiDottedExtensions = true;
                dialog.CheckFileExists = true;
                dialog.AddExtension = true;
                // The filter is the document's extension with its dot, e.g. ".docx" gives ".docx
                // files (*.docx)|*.docx|All Files|*.*"; a document without an extension gets no
                // filter or default extension.
                string filter = Path.GetExtension(doc.Name);
                if (!string.IsNullOrEmpty(filter))
                {
                    dialog.Filter = string.Format("{0} files (*{0})|*{0}|All Files|*.*", filter);
                    dialog.DefaultExt = filter;
                }
                if (dialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                if (FileSystemLayer.IsFileOpen(dialog.FileName))
                {
                    MessageBox.Show(string.Format("The document '{0}' is currently open. Please close the document before attempting to overwrite.", FileSystemLayer.GetFileName(dialog.FileName)),
                                    DomainManager.Instance.Domain, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                    return;
                }

                string ext = FileSystemLayer.GetExtension(dialog.FileName);
                // The comparison ignores case, so ".DOCX" matches ".docx"; any other difference
                // forces the rename and immediate check-in path.
                if (string.Compare(ext, filter, true) != 0)
                {
                    var result = MessageBox.Show("You are attempting to overwrite with a file of a different extension. This will require an immediate checkin. Do you want to overwrite and checkin?",
                                    DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // Declining leaves both the working copy and the document name unchanged.
                    if (result == DialogResult.No)
                    {
                        return;
                    }
                    forceCheckin = true;
                }

                // With a matching extension only the working copy is replaced; no check-in and no
                // notification happen on this path.
                if (!forceCheckin)
                {
                    // The existing copy is deleted first because File.Copy without the overwrite
                    // flag throws when the destination exists; Normal attributes clear a read-only
                    // flag copied from the source.
                    FileSystemLayer.DeleteIfExists(targetLocalPath);
                    File.Copy(dialog.FileName, targetLocalPath);
                    File.SetAttributes(targetLocalPath, FileAttributes.Normal);
                }
                if (forceCheckin)
                {
                    // The new name keeps the document's base name and takes the chosen file's
                    // extension, and it is set on the document object before the dialog and the
                    // path computations that follow.
                    string newName = FileSystemLayer.GetFileNameWithoutExtension(doc.Name) + ext;
                    string oldName = doc.Name;
                    doc.Name = newName;
                    StringBuilder message = new StringBuilder(string.Format("Overwrite '{0}' with '{1}'", oldName, doc.Name));
                    bool enableVersionDialog = CMSConfigurationSettings.GetConfigBoolean("cms.checkin.dialog", false);
                    if (enableVersionDialog)
                    {
                        var versionForm = new DocumentVersionForm(doc);
                        versionForm.DocumentStatus = doc.Status;
                        versionForm.Version = doc.VersionTag;
                        versionForm.StartPosition = FormStartPosition.CenterScreen;

                        DialogResult result = versionForm.ShowDialog();
                        if(result == DialogResult.Cancel)
                        {
                            // Cancelling here restores the original name and leaves the working
                            // copy untouched.
                            doc.Name = oldName;
                            return;
                        }

                        // Version, comment and status from the dialog are applied only on OK; the
                        // comment is appended to the history message after a single space.
                        doc.VersionTag = versionForm.Version;
                        if (!string.IsNullOrEmpty(versionForm.Comment))
                        {
                            message.Append(" ");
                            message.Append(versionForm.Comment);
                        }
                        doc.Status = versionForm.DocumentStatus;
                    }

                    // The file is first copied to the path built from the old name, then moved to
                    // the path built from the new name, because MakeCurrentWorkareaLocation now
                    // sees the renamed document.
                    FileSystemLayer.DeleteIfExists(targetLocalPath);
                    File.Copy(dialog.FileName, targetLocalPath);
                    File.SetAttributes(targetLocalPath, FileAttributes.Normal);

                    string checkinPath = DocPathFormatter.MakeCurrentWorkareaLocation(doc, Ui.Util.Authentication.Instance.LoggedOnUser.ID);
                    FileSystemLayer.DeleteIfExists(checkinPath);
                    FileSystemLayer.FileMove(targetLocalPath, checkinPath);
                    // The message records the old and new names plus any comment, e.g. "Overwrite
                    // 'Report.doc' with 'Report.pdf' Final"; doc is passed by ref, and the
                    // notification carries whatever object Checkin leaves in it.
                    DocumentController.Checkin(ref doc, message.ToString(), Ui.Util.Authentication.Instance.LoggedOnUser.ID, null);

                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, doc));
                }
            }
            catch (Exception ex)
            {
                // Any failure, including file errors from the delete, copy or move steps, is
                // logged and reported with one general message.
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("It was not possible to overwrite the document at this time.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion protected methods
    }
}
