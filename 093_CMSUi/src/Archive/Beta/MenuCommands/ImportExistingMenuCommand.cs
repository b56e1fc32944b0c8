/*
 * Adds files from disk to the explorer, either as new documents in a folder or as links on one
 * existing document. DocumentImportHelper shows a multi-select file dialog and hands the chosen
 * paths to ExplorerFolderAction.ImportDocuments on a separate STA thread. It blocks on a
 * ProgressWindow until that ends, then returns the contents of the list it passed to the worker.
 * ImportExistingMenuCommand calls that helper and raises OnCompleteImportExisting with the result.
 * ImportLinkedDocumentMenuCommand uses the same dialog-then-worker pattern with
 * ExplorerDocumentAction.ImportLinkedDocuments for a single selected document.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.Util;

using CMS.Ui.Images;
using CMS.Ui.Doc;
using CMS.Ui.Util;
using CMS.Ui.Archive.Forms;
using CMS.Ui.Controls;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Controls.Archive.Util;
using CMS.Ui.Notification;

using CMS.Business.Localisation;
using System.Threading;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Impl;
using CMS.Ui.Desktop;
using System.Linq;
using CMS.Business.Security.Shared;
using CMS.Business.Archive;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
	public static class DocumentImportHelper
	{
		/// <summary>
		/// Returns null when the user cancels, picks nothing or the import throws; otherwise
		/// returns whatever documents are in the list after the import, possibly none.
		/// </summary>
		public static ImportedDocumentsEventArgs ShowImportExistingWindow(InfoFolder infofolder)
		{
			OpenFileDialog dialog = new OpenFileDialog();

			dialog.Title				= "Add Existing";
			dialog.Multiselect			= true;
			dialog.CheckFileExists		= true;
			dialog.CheckPathExists		= true;
			dialog.ValidateNames		= false;

			StringBuilder sb = new StringBuilder();
			// The filter is description|pattern pairs joined by '|'; the first pair, all files, is
			// the one selected when the dialog opens.
			sb.Append("All files (*.*)|*.*"													);
			sb.Append("|Microsoft word files (*.doc)|*.doc"								);
			sb.Append("|Adobe Acrobat Document (*.pdf)|*.pdf"								);
			sb.Append("|Microsoft word template files (*.dot)|*.dot"						);
			sb.Append("|Rich text files (*.rtf)|*.rtf"										);
			sb.Append("|Text files (*.txt)|*.txt"											);
			sb.Append("|Tif files (*.tif)|*.tif"											); 
			sb.Append("|Jpg files (*.jpg)|*.jpg"											); 
			sb.Append("|Bitmap files (*.bmp)|*.bmp"											); 
			dialog.Filter				= sb.ToString()										;

			if (dialog.ShowDialog() == DialogResult.Cancel) return null;
			if (dialog.FileNames.Length == 0) return null;

			try
			{
				Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				ProgressWindow condition = new ProgressWindow();
				condition.Text = "Importing";
				condition.TimesheetCase = infofolder.InfoDescriptor as ICaseInfoDescriptor;

				List<IDocumentInfo> list = new List<IDocumentInfo>();
				// The thread method receives this array as its one object argument, so the element
				// order here is the contract with ImportDocuments.
				object[] param = new object[] { infofolder, condition, dialog.FileNames, list };
				Thread thrd = new Thread(ExplorerFolderAction.Instance.ImportDocuments);
				// Apartment state can only be set before Start; the worker runs in a
				// single-threaded apartment as Windows Forms components expect.
				thrd.SetApartmentState(ApartmentState.STA);
				thrd.Start(param);
				// ShowDialog blocks this UI thread while the worker runs, so the list is read only
				// after the progress window has closed.
				condition.ShowDialog();

				return new ImportedDocumentsEventArgs { DocumentInfos = list.ToArray() };
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				// Resets the cursor before the message box so the error is not shown under a wait
				// cursor; the finally block resets it again.
				Cursor.Current = System.Windows.Forms.Cursors.Default;
				MessageBox.Show("Failed to Import the document(s).", DomainManager.Instance.Domain + " - Import Document",
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			return null;
		}
	}

	public class ImportExistingMenuCommand : ExplorerFolderMenuCommand
	{
        public bool MultiSelect { get; set; }

        public ImportExistingMenuCommand(InfoFolder folderInfo)
            : base(folderInfo)
        {
            this.Text = "Add Existing...";
            this.ShortcutKeys = System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control;
            this.ShortcutKeyDisplayString = "(Ctrl+E)";
            this.ImageIndex = CMSImageList.Instance.ImportExisting;
            MultiSelect = true;

            this.Enabled = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new List<string>() { "CREATE" }, Authentication.Instance.LoggedOnUser.ID) &&
                ((!(folderInfo.InfoDescriptor is ICaseInfoDescriptor)) || base.CheckCaseUpdateAccess(folderInfo.InfoDescriptor as ICaseInfoDescriptor));
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                this.Enabled = (value != ExplorerContextState.Invalid) & this.Enabled;
            }
        }

        /// <summary>
        /// The attribute targets the compiler-generated backing field of the event, so subscribers
        /// are left out if the command is serialized.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ImportedDocumentsEventArgs> OnCompleteImportExisting;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            if (this.folderInfo == null) return;

            ImportedDocumentsEventArgs fileNames = DocumentImportHelper.ShowImportExistingWindow(folderInfo);

            if (fileNames != null)
            {
                // Subscribers hear only about finished imports; a cancelled dialog or a failed
                // import gives null and raises nothing.
                if (OnCompleteImportExisting != null) OnCompleteImportExisting(this, fileNames);
            }
        }
    }

    public class ImportLinkedDocumentMenuCommand : ExplorerDocumentMenuCommand
    {
        public ImportLinkedDocumentMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            this.Text = "Import Link...";
            this.ImageIndex = CMSImageList.Instance.ImportExisting;

            // With no documents the item is disabled; otherwise the permission checks use only the
            // first document's descriptor.
            this.Enabled = documents.Count > 0 ?
                RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new List<string>() { "CREATE" }, Authentication.Instance.LoggedOnUser.ID) &&
                ((!(documents[0].InfoDescriptor is ICaseInfoDescriptor)) || base.CheckCaseUpdateAccess(documents[0].InfoDescriptor as ICaseInfoDescriptor)) :
                false;
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Requires a valid id and exactly one selected document, since a link is added to
                // a single target document.
                if (this.UniqueInfoId == CMS.Business.Util.InfoBase.INVALID_ID || documents.Count != 1)
                {
                    this.Enabled = false;
                }
                else
                {
                    switch (value)
                    {
                        case ExplorerContextState.Invalid:
                            this.Enabled = false;
                            return;
                    }

                    // Get the list of actions to test for. 
                    List<string> actionStringList = new List<string>();
                    // An empty action list and the DELETE action are passed to IsSupported; the
                    // result is ANDed with the current Enabled, so this setter too can only
                    // disable.
                    this.Enabled = IsSupported(SecurityContextManager.SecurityAction.DELETE, actionStringList) &&
                        this.Enabled;
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // Checked again on click because the one-document rule in the state setter applies
            // only when that state is assigned.
            if (documents.Count != 1)
            {
                MessageBox.Show("It is only possible to add a link to one document.", DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return;
            }

            IDocumentInfo link = documents[0].Document;

            OpenFileDialog dialog = new OpenFileDialog();

            dialog.Title = "Import - Link";
            dialog.Multiselect = true;
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;

            StringBuilder sb = new StringBuilder();
            sb.Append("All files (*.*)|*.*");
            sb.Append("|Microsoft word files (*.doc)|*.doc");
            sb.Append("|Adobe Acrobat Document (*.pdf)|*.pdf");
            sb.Append("|Microsoft word template files (*.dot)|*.dot");
            sb.Append("|Rich text files (*.rtf)|*.rtf");
            sb.Append("|Text files (*.txt)|*.txt");
            sb.Append("|Tif files (*.tif)|*.tif");
            sb.Append("|Jpg files (*.jpg)|*.jpg");
            sb.Append("|Bitmap files (*.bmp)|*.bmp");
            dialog.Filter = sb.ToString();

            if (dialog.ShowDialog() == DialogResult.Cancel) return;
            if (dialog.FileNames.Length == 0) return;

            try
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // The folder is looked up from the target document's FolderID and handed to the
                // worker alongside it.
                CMS.Business.Doc.Folder.IFolderInfo folder = BusinessAdapter.Instance.DocumentFolder.GetFolder(link.FolderID);

                ProgressWindow condition = new ProgressWindow();
                condition.Text = "Importing";
                condition.TimesheetCase = documents[0].InfoDescriptor as ICaseInfoDescriptor;

                // Unlike the folder import, the progress window comes first here and no result
                // list is passed; this order is the contract with ImportLinkedDocuments.
                object[] param = new object[] { condition, dialog.FileNames, link, folder };
                Thread thrd = new Thread(ExplorerDocumentAction.Instance.ImportLinkedDocuments);
                thrd.SetApartmentState(ApartmentState.STA);
                thrd.Start(param);
                condition.ShowDialog();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                Cursor.Current = System.Windows.Forms.Cursors.Default;
                MessageBox.Show("Failed to Import the document(s).", DomainManager.Instance.Domain + " - Import Document",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}
