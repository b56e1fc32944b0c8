/*
 * Tree node for one offline case. It carries the case, its category-to-documents map and the
 * offline data it came from, all set by the owner after construction. Double-clicking opens that
 * case's archive explorer, reusing the window GetInstance keeps per case ID.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Archive;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Archive.Offline;
using CMS.Ui.Images;
using CMS.Ui.Status;


namespace CMS.Ui.Case.TreeNodes
{
	public class OfflineCaseInstanceTreeNode : CaseInstanceTreeNode
	{
		#region Data
		private CaseInfo _caseInfo									= null;
		private Dictionary<string, List<IDocumentInfo>> _categorisedDocuments = null;
		private OfflineData _offlineData							= null;
		#endregion

		#region Constructors
		public OfflineCaseInstanceTreeNode( CaseInfo caseInfo )
		{
            // caseInfo must not be null, because Text reads its Name straight away.
            CaseInfo											= caseInfo;
			ImageIndex											= CMSImageList.Instance.Case;
			SelectedImageIndex									= CMSImageList.Instance.Case;
			Text									            = caseInfo.Name;
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Null until set. GetInstance passes it on as it is, so it should be set before a
		/// double-click.
		/// </summary>
		public Dictionary<string, List<IDocumentInfo>> CategorisedDocuments
		{
			set
			{
				_categorisedDocuments							= value;
			}
			get
			{
				return _categorisedDocuments;
			}
		}

		public OfflineData Offline
		{
			set
			{
				_offlineData									= value;
			}
			get
			{
				return _offlineData;
			}
		}

		public CaseInfo CaseInfo
		{
			set
			{
				_caseInfo										= value;
			}
			get
			{
				return _caseInfo;
			}
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Offline is handed over before LoadArchive runs. If anything throws, the finally block
		/// restores the cursor but the status bar keeps "Opening Archive..."; "Ready." is shown
		/// only on success.
		/// </summary>
		public override void OnDoubleClick()
		{
			CMSStatus.Instance.Text								= "Opening Archive...";
			System.Windows.Forms.Cursor.Current					= System.Windows.Forms.Cursors.WaitCursor;

			try
			{
				OfflineCaseArchiveExplorerDialog archiveDialog			= OfflineCaseArchiveExplorerDialog.GetInstance
																		(
																			CaseInfo,
																			_categorisedDocuments
																		);
				archiveDialog.MdiParent								= CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
				archiveDialog.Offline								= Offline;
				archiveDialog.LoadArchive();
				archiveDialog.WindowState							= System.Windows.Forms.FormWindowState.Maximized;
				archiveDialog.FormBorderStyle						= System.Windows.Forms.FormBorderStyle.FixedSingle;
				archiveDialog.Show();
				archiveDialog.BringToFront();
				CMSStatus.Instance.Text								= "Ready.";
			}
			finally
			{
				System.Windows.Forms.Cursor.Current					= System.Windows.Forms.Cursors.Default;
			}
		}
		#endregion
	}
}
