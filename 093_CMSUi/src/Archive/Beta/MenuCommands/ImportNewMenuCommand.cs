/*
 * Creates a new document in a folder from a template chosen by the user. OnClick takes a name, an
 * optional prefix and a template from DocumentNameSelectorDialog, and BuildTemplateName turns them
 * into the file name. The WordTemplate adapter creates the document, which is then checked out to
 * the current user. CREATE and UPDATE notifications go out through EventSinkResponse.
 * Configuration flags decide whether the new document is opened and whether its properties dialog
 * follows.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;

using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;

using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Archive.Forms;
using CMS.Ui.Controls;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc.Folder;

using CMS.Ui.Desktop;
using CMS.Ui.Notification;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Controls.Archive.Util;
using CMS.Business.DataDriven;
using CMS.Business.Security.Shared;
using CMS.Business.Archive;
using System.Linq;
using CMS.Business.Doc.Impl;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
	public class ImportNewMenuCommand : ExplorerFolderMenuCommand
	{
		public ImportNewMenuCommand(InfoFolder folderInfo) : base(folderInfo)
		{
			this.Text = "Add New... (Ctrl+N)";
			this.ImageIndex = CMSImageList.Instance.ImportNew;

			this.Enabled = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new List<string>() { "CREATE" }, Authentication.Instance.LoggedOnUser.ID) &&
                ((!(folderInfo.InfoDescriptor is ICaseInfoDescriptor)) || base.CheckCaseUpdateAccess(folderInfo.InfoDescriptor as ICaseInfoDescriptor));

			Visible = CMSConfigurationSettings.GetConfigBoolean("cms.importnew.display", true);
		}

		public override ExplorerContextState ContextMenuCommandState
		{
			set
			{
				this.Enabled = (value != ExplorerContextState.Invalid) & this.Enabled;
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			if (this.folderInfo == null) return;

			try
			{
				// Case folders store the case's ClientId as FSID; other folders use the
				// descriptor's own ID, so there FSID and InfoID end up equal.
				int fsid = -1;

				IDDInfoDescriptor descriptor = this.folderInfo.InfoDescriptor;
				if (descriptor is ICaseInfoDescriptor)
				{
					fsid = (descriptor as ICaseInfoDescriptor).ClientId;
				}
				else
				{
					fsid = descriptor.ID;
				}

				DocumentNameSelectorDialog t1 = new DocumentNameSelectorDialog(descriptor);
				// Cancelling returns before the wait cursor is set or anything is created.
				if (t1.ShowDialog() == DialogResult.Cancel) return;

				Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				long startTicks = DateTime.Now.Ticks;

				IDocumentInfo templateInfo = t1.Template;
				string name = this.BuildTemplateName(t1.Template, t1.DocumentName, t1.DocumentPrefix);
				if (CMSLogger.Logger.IsDebugEnabled)
				{
					CMSLogger.Logger.Debug("About to import the new document " + name + " for Info "
						+ this.folderInfo.InfoDescriptor.ID);
				}
				CMS.Business.User.IUserInfo createUser = Authentication.Instance.LoggedOnUser;

				// This object only carries the values into CreateFromTemplate; the document that
				// call returns replaces it.
				IDocumentInfo doc = new DocumentInfo(null);
				doc.Name = DocumentHelper.GetValidDocumentName(name);
				doc.FSID = fsid; // parse from InfoClient
				doc.InfoID = descriptor.ID;
				doc.FolderID = this.folderInfo.Folder.ID;

				doc = BusinessAdapter.Instance.WordTemplate.CreateFromTemplate(doc.FSID, doc.InfoID, doc.Name, this.folderInfo.Folder,
					templateInfo, createUser);

				// A null result stops here, before any notification or checkout.
				if (doc == null)
				{
					MessageBox.Show("Failed to create the new document in the Document Explorer.",
						DomainManager.Instance.Domain + " - Import New Document - Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					CMSLogger.Logger.Error("Failed to create template document");
					return;
				}

				EventSinkResponse.Instance.Respond(
					new LocalObjectEventArgs(CMS.Business.Notification.NotificationClass.DOCUMENT,
						CMS.Business.Notification.NotificationType.CREATE, doc));

				string destPath;
				bool showProperties;

				// A failure in PostCommitName is logged and the document is still checked out.
				try
				{
					t1.PostCommitName(new DocumentInfoDescriptor(doc));
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error("Post commit name", ex);
				}

				// The creator is made owner before checkout, which takes doc by ref and may
				// replace it; the UPDATE notification carries the object checkout leaves in doc.
				doc.Owner = createUser.ID;

				destPath = DocumentController.Checkout(ref doc, createUser.ID, null);

				EventSinkResponse.Instance.Respond(
					new LocalObjectEventArgs(CMS.Business.Notification.NotificationClass.DOCUMENT,
						CMS.Business.Notification.NotificationType.UPDATE, doc));

				// With "cms.document.action.open" false, the default, the document is created and
				// checked out but not opened.
				if (CMSConfigurationSettings.GetConfigBoolean("cms.document.action.open", false))
				{
					DocumentOpenHelper.OpenDocument(doc);
				}

				// timer debug text
				if (CMSLogger.Logger.IsDebugEnabled)
				{
					StringBuilder sb = new StringBuilder();
					sb.Append("Imported template '");
					sb.Append(name);
					sb.Append("' in ");
					sb.Append(TimeSpan.FromTicks(DateTime.Now.Ticks - startTicks));
					CMSLogger.Logger.Debug(sb.ToString());
				}

				// open properties dialog
				showProperties = CMSConfigurationSettings.GetConfigBoolean("cms.document.create.properties.show", false);
				if (showProperties)
				{
					DocumentPropertiesDialog.ShowDialog(doc);
				}
			}
			catch (CMS.Business.Exceptions.UserCancelledException)
			{
			}
			catch (CMS.Business.Exceptions.ValidationException ex)
			{
				// Validation failures go to the shared UI handler instead of the generic message;
				// a UserCancelledException above ends the click with no message at all.
				DocumentUiFormHelper.HandleValidationException(ex, null);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				Cursor.Current = System.Windows.Forms.Cursors.Default;
				MessageBox.Show("Failed to create the document correctly. Try again and if the problem persists contact technical support.",
					DomainManager.Instance.Domain + " - Create New Document", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}

			finally
			{
				Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Builds "prefix - name.ext"; for prefix "Ref", name "Letter" and template "Std.dot" it
		/// returns "Ref - Letter.doc".
		/// </summary>
		private string BuildTemplateName(IDocumentInfo templateInfo, string selectedName, DocumentPrefixInfo prefixInfo)
		{
			StringBuilder finalName = new StringBuilder();

			if (prefixInfo != null && !string.IsNullOrEmpty(prefixInfo.Name))
			{
				finalName.Append(prefixInfo.Name);
				finalName.Append(" - ");
			}

			finalName.Append(selectedName);

			// No template gives ".doc", ".dot" becomes ".doc" and ".xlt" becomes ".xls"; any other
			// template extension is copied, so template "Plan.xlsx" with name "Letter" gives
			// "Letter.xlsx".
			if (templateInfo == null)
			{
				finalName.Append(".doc");
			}
			else
			{
				// Path.GetExtension keeps the case of the name and == compares ordinally, so
				// "Std.DOT" falls to the last branch and keeps ".DOT".
				if (Path.GetExtension(templateInfo.Name) == ".dot")
				{
					finalName.Append(".doc");
				}
				else if (Path.GetExtension(templateInfo.Name) == ".xlt")
				{
					finalName.Append(".xls");
				}
				else
				{
					finalName.Append(Path.GetExtension(templateInfo.Name));
				}
			}

			return finalName.ToString();
		}
	}
}
