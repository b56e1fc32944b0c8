/*
 * Deletes the selected offline documents. After one confirmation it checks each selected node in
 * turn: it must be an offline document, its work-area file must exist, and the file must not be
 * open. If the checks pass, it deletes the file, removes the document from the offline case data,
 * writes that data out and removes the node from the tree. Any exception stops the loop and shows
 * a single warning.
 */
using System;

using System.Windows.Forms;

using CMS.Ui.Forms.OldListView;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Business.Doc;
using CMS.Ui.Doc;
using CMS.Ui.Archive.Offline.TreeListNodes;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Images;
using CMS.Business.Domain;
using System.IO;


namespace CMS.Ui.Archive.Offline.MenuCommands
{
	/// <summary>
	/// Menu command tied to the offline tree list view that is passed to the base class; clicking
	/// it runs Execute.
	/// </summary>
	public class DeleteOfflineDocumentsMenuCommand : OfflineBaseMenuCommand
	{
		#region Construction

		public DeleteOfflineDocumentsMenuCommand( BaseTreeListView innerTreeListView ) : base( innerTreeListView )
		{
			this.Text = "Delete Documents...";
            this.ImageIndex = CMSImageList.Instance.Delete;

			this.Click += new EventHandler(Execute);
		}
		
		#endregion Construction
		public void Execute(object sender, EventArgs e)
		{
			try
			{
				if(_innerTreeListView.SelectedNodes.Count == 0)
				{
					return;
				}

				// Answering No returns before the wait cursor is set, so nothing has been changed.
				if ( MessageBox.Show("Are you sure you want to delete the selected documents?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No )
				{
					return;
				}

				ICaseInfoDescriptor caseInfo = new CaseInfoDescriptor(string.Empty, this.Case.ID, this.Case.ClientId, this.Case.Name, this.Case.Reference,false);
				
				Cursor.Current = Cursors.WaitCursor;
				// Each selected node is cast to DocumentOfflineTreeListNode; a node of another
				// type throws, and the outer catch handles it.
				foreach(DocumentOfflineTreeListNode item in _innerTreeListView.SelectedNodes)
				{
					if (item.Document.ID != DocumentHelper.OFFLINE_DOCUMENT_ID)
						// if the document is not an offline document then skip
						continue;
					// This must be the file location not the version location as the document may not exist anywhere else.
					string filename = DocPathFormatter.MakeWorkareaLocation(item.Document);
					// A missing file only produces a message, and the loop moves on to the next
					// selection with the offline data and the tree left unchanged.
					if (! CMS.Business.Doc.FileSystemLayer.FileExists(filename))
					{

						MessageBox.Show("Could not find the document " + filename + ". The current offline " + CMS.Business.Domain.DomainManager.Instance.CaseSingular + " definition is out of sync.",
							CMS.Business.Domain.DomainManager.Instance.Domain + " - Delete Document", MessageBoxButtons.OK, MessageBoxIcon.Information);
						continue;
					}

					// An open file is skipped with a message, so one locked document does not
					// block the others.
					if ( CMS.Business.Doc.FileSystemLayer.IsFileOpen( filename ) )
					{
						MessageBox.Show( "The document '" + Path.GetFileName(filename) + "' is currently open, please close the document before attempting to continue with the Delete.", CMS.Business.Domain.DomainManager.Instance.Domain + " - Delete Document",
							MessageBoxButtons.OK, MessageBoxIcon.Information );
						continue;
					}

					File.Delete(filename);
					
					// The offline data is read from the Offline property, changed, written by
					// OfflineCaseWriter and then assigned back, so the stored copy and the
					// in-memory copy match.
					OfflineData offlineData = this.Offline;

					// We want to remove any references to this if they exist in the offline data
					if (! offlineData.ContainsDocument(this.Case, item.Document))
					{
						MessageBox.Show("The document " + item.Document.Name + " is not part of the Documents for this " + CMS.Business.Domain.DomainManager.Instance.CaseSingular + ".", 
							CMS.Business.Domain.DomainManager.Instance.Domain + " - Delete Document", MessageBoxButtons.OK, MessageBoxIcon.Information);
						continue;
					}
					offlineData.RemoveDocument(this.Case, item.Document);
					// Write the new offline data
					OfflineCaseWriter.Instance.WriteOfflineData(offlineData);
					// assign the new value
					this.Offline = offlineData;
				

					// Finally we must remove the control from the tree list as well.
					item.ParentNode().Nodes.Remove(item);
					Cursor.Current = Cursors.Default;
				}
			}
			catch (Exception )
			{
				// This catch encloses the whole loop, so documents handled before the exception
				// stay deleted and the remaining ones are not processed.
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Failed to Delete the document, make sure that the document is not already open and try again. If the problem persists contact Technical Support.", 
					CMS.Business.Domain.DomainManager.Instance.Domain + " - Delete Document", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			Cursor.Current = Cursors.Default;
		}
	}
}
