/*
 * Adds the context-menu command that shows the audit history of each selected document in its own
 * MDI viewer. A configuration switch can disable the command whatever the selection. Otherwise the
 * owner states need retrieve permission. On click, a registered storage plugin first gets the
 * documents to update. History is then fetched per document, and a document with no entries gets
 * an information dialog instead of a viewer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Ui;
using CMS.Ui.Status;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Images;
using CMS.Ui.Util;

using CMS.Business.Doc;
using CMS.Business.Doc.Audit;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Archive;
using CalnoTec;
using DevExpress.Data;
using SecurityAction = CMS.Business.Security.Shared.SecurityContextManager.SecurityAction;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
	/// <summary>
	/// Supports showing the document history
	/// </summary>
	public class HistoryMenuCommand : ExplorerDocumentMenuCommand
	{
		public HistoryMenuCommand(List<InfoDocument> documents) : base(documents)
		{
			this.Text = "Show History...";
            this.ImageIndex = CMSImageList.Instance.ShowHistory;
		}

		public override ExplorerContextState ContextMenuCommandState
		{
			set
			{
                // The setting defaults to true, so the command stays available unless the key is
                // set to false.
                if (!CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.doc.menu.hist.enabled", true))
                {
                    this.Enabled = false;
                    return;
                }
          
				switch(value)
				{
					case ExplorerContextState.NoOwner:
					case ExplorerContextState.PartialOwner:
					case ExplorerContextState.Owner:
					{
                        List<string> actionDetails = new List<string>(0);
						this.Enabled = this.IsSupported(SecurityAction.RETRIEVE, actionDetails);
						break;
					}
					default:
					{
						this.Enabled = false;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Event handler for the show history event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			try
			{
				if (this.documents.Count == 0)
					return;

				Cursor.Current = Cursors.WaitCursor;
				CMSStatus.Instance.Text = "Loading the Document History information, this may take several seconds...";

                // The plugin update runs before any history is read, so the audit queries follow
                // it. With no plugin registered this step is skipped.
                if (DocumentStoragePluginManager.Instance.Plugin != null)
                {
                    DocumentStoragePluginManager.Instance.Plugin.UpdateDocumentsForHistory(this.DocumentInfos);
                }

				foreach(IDocumentInfo info in DocumentInfos)
				{
					List<IDocumentAuditInfo> history = BusinessAdapter.Instance.DocumentAudit.GetDocumentHistory(info.ID);

					if( history.Count == 0 )
					{
						MessageBox.Show("No History information was found for the Document '" + info.Name + "'.", DomainManager.Instance.Domain + " - Document History", MessageBoxButtons.OK, MessageBoxIcon.Information);
						// An empty history skips only this document; the remaining documents still
						// get their viewers.
						continue;
					}
				
					DocumentHistoryViewer viewer = new DocumentHistoryViewer();
					viewer.MdiParent = DesktopMdiParent.Instance.MdiParent;
					viewer.DocumentInfo = info;
					viewer.History = history;
					viewer.Show();
					viewer.BringToFront();
				}
				Cursor.Current = Cursors.Default;
				CMSStatus.Instance.Text = "Ready.";
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Failed to view the Document History.", DomainManager.Instance.Domain + " - Document History", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			Cursor.Current = Cursors.Default;
		}
	}
}
