/*
 * Menu command that opens the document library import dialog for a record, preset to its first
 * root folder when it has one; it is disabled for a case without update access.
 */
using System;

using CMS.Ui.Archive.Forms;
using CMS.Ui.Desktop;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Folder;
using CMS.Business.Util;

namespace CMS.Ui.Forms.Document.GridView
{
	public class AddFromLibraryMenuCommand : CMSMenuCommand
	{
		IDDInfoDescriptor infoDes = null;

		public AddFromLibraryMenuCommand(IDDInfoDescriptor infoDes)
			: base("Add From Library")
		{
			this.ImageIndex = CMSImageList.Instance.ImportNew;
			this.infoDes = infoDes;

			this.Enabled = this.infoDes is ICaseInfoDescriptor ? this.CheckCaseUpdateAccess(this.infoDes as ICaseInfoDescriptor) : true;
		}

		protected override void OnClick(EventArgs e)
		{
			try
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				DocumentLibraryImportForm form = new DocumentLibraryImportForm();

				// With no root folders (null or empty) the form opens without a Folder set.
				var rootFolders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(this.infoDes.ID);
				if( rootFolders != null && rootFolders.Count > 0 )
				{
					form.Folder = new InfoFolder(infoDes, rootFolders[0]);
				}

				form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				form.ShowDialog(DesktopMdiParent.Instance.MdiParent);
			}

			finally
			{
				// Runs after the modal dialog closes or if opening it throws, so the wait cursor
				// is always reset.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}
	}
}
