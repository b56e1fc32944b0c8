/*
 * Context-menu command that checks out every document beneath a folder. It is enabled by the
 * UPDATE role on the document model together with the cms.document.checkout.cascading setting. On
 * click it collects the documents recursively and runs the cascading checkout on an STA worker
 * thread while a modal ProgressWindow blocks the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using CMS.Config;
using CMS.Business.Domain;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Images;
using CMS.Ui.Util;


namespace CMS.Ui.Archive.Beta.MenuCommands
{
	public class RecursiveCheckoutMenuCommand : ExplorerFolderMenuCommand
	{
		#region Constructors

		public RecursiveCheckoutMenuCommand(InfoFolder folderInfo)
			: base(folderInfo)
		{
			Text = "Check Out";
			ImageIndex = CMSImageList.Instance.Modify;

			bool permissions =
				RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
			// Check the permissions and the config switch
			this.Enabled = permissions && CMSConfigurationSettings.GetConfigBoolean("cms.document.checkout.cascading", true);
		}

		#endregion

		#region Overrides

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			try
			{
				// Determine folder contents
				List<IDocumentInfo> documentInfos = BusinessAdapter.Instance.Document.GetRootDocumentsRecursive(folderInfo.Folder);
				ProgressWindow progWnd = new ProgressWindow();

				// Only a valid descriptor ID links the progress window to a case, and the as-cast
				// gives null for descriptors that are not cases.
				if (folderInfo.InfoDescriptor.ID != InfoBase.INVALID_ID)
					progWnd.TimesheetCase = folderInfo.InfoDescriptor as ICaseInfoDescriptor;

				progWnd.Text = "Checking Out";
				object[] args = { progWnd, documentInfos };
				Thread t = new Thread(new ParameterizedThreadStart(CascadingCheckoutDocuments));
				t.SetApartmentState(ApartmentState.STA);
				t.Start(args);

				progWnd.ShowDialog();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Worker entry; args holds the progress callback and then the document list, in the order
		/// OnClick packs them.
		/// </summary>
		private void CascadingCheckoutDocuments(object threadState)
		{
			var args = threadState as object[];

			IProgressCallback prog = args[0] as IProgressCallback;
			List<IDocumentInfo> documentInfos = args[1] as List<IDocumentInfo>;
			ExplorerDocumentAction.Instance.CascadingCheckoutDocuments(prog, documentInfos);
		}

		#endregion
	}
}
