/*
 * Imports a new blank Word document into the selected category while offline. It asks for a name,
 * builds an offline document record with ".doc" appended and rejects a name already in the offline
 * data. It then creates the file in the non-versioned work area, adds the record under the
 * category text, writes the offline data, adds a sorted tree node and opens the file. Errors are
 * logged and reported, and the cursor is always reset by the outer finally.
 */
using System;
using System.Windows.Forms;
using System.Text;
using CMS.Ui.Archive.Offline.TreeListNodes;
using CMS.Ui.Forms.OldListView;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Doc;
using CMS.Ui.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Ui.Archive.Offline.Util;
using CMS.Business.Util;
using CMS.Business.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Ui.Images;
using CMS.Business.Domain;
using CMS.Ui;

namespace CMS.Ui.Archive.Offline.MenuCommands
{
	/// <summary>
	/// Menu command for the offline tree list view; clicking it runs Execute.
	/// </summary>
	public class NewOfflineDocumentMenuCommand : OfflineBaseMenuCommand
	{
		#region Construction

		public NewOfflineDocumentMenuCommand( BaseTreeListView innerTreeListView ) : base( innerTreeListView )
		{
			this.Text = "Import New Document...";
			this.ImageIndex = CMSImageList.Instance.ImportNew;

			this.Click += new EventHandler(Execute);
		}
		
		#endregion Construction

		public void Execute(object sender, EventArgs e)
		{
			// The outer try/finally restores the default cursor on every exit, including the early
			// returns inside the inner try.
			try
			{
				try
				{
					OfflineDocumentNameSelectorDialog documentNameSelector = new OfflineDocumentNameSelectorDialog();
					DialogResult result = documentNameSelector.ShowDialog();

					if (result == DialogResult.Cancel)
					{
						return;
					}

					Cursor.Current = Cursors.WaitCursor;

					string relativeFilename = documentNameSelector.DocumentName;
				
					// Only the first selected node is used, and it must be a category node; for
					// any other node the command returns silently after the name dialog.
					CategoryOfflineTreeListNode categoryTreeListNode = _innerTreeListView.SelectedNodes[0] as CategoryOfflineTreeListNode;
					if (categoryTreeListNode == null)
					{
						return;
					}
					// A name of "Letter" becomes the document name "Letter.doc".
					StringBuilder pathAndFilename = new StringBuilder();
					pathAndFilename.Append(relativeFilename);
					pathAndFilename.Append(".doc");

					IDocumentInfo document = new DocumentInfo(null, true);
					document.Name = pathAndFilename.ToString();
					// OFFLINE_DOCUMENT_ID marks the record as an offline document, and that is the
					// ID the delete command checks for before it will remove a file.
					document.ID = DocumentHelper.OFFLINE_DOCUMENT_ID;
					document.InfoID = this.Case.ID;
					document.FSID = this.Case.ClientId;
					string category = categoryTreeListNode.Text;
					// Created is today's UTC date at midnight, and Modified is given the same
					// value.
					document.Created = DateTime.UtcNow.Date;
					document.Modified = document.Created;

					
					OfflineData offlineData = this.Offline;
					// doublecheck to see that the document doesn't already exist
					if (offlineData.ContainsDocument(this.Case, document))
					{
						MessageBox.Show("The document " + document.Name + " already exists.", "CMS - Offline - Import New Document",	MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					ICaseInfoDescriptor caseInfo = new CaseInfoDescriptor(string.Empty, this.Case.ID, this.Case.ClientId, this.Case.Name, this.Case.Reference,false);
				
					string relativeLocation = string.Empty;
					// The path is passed by ref, so the later existence check and the open use
					// whatever value CreateWordDocument leaves in it.
					string filename = DocPathFormatter.MakeNonVersionedWorkareaLocation(document);

					ArchiveDocumentFactory.Instance.CreateWordDocument(ref filename, out relativeLocation, null);

					// The same add, write and reassign order as the delete command keeps the
					// written data and the Offline property in step.
					offlineData.AddDocument(this.Case, document, category);
					// Write the new offline data
					OfflineCaseWriter.Instance.WriteOfflineData(offlineData);
					// assign the new value
					this.Offline = offlineData;
				
					// The node is added to the category before Initialize is called, and the
					// category's children are then re-sorted so the new document takes its ordered
					// place.
					DocumentOfflineTreeListNode documentOfflineTreeListNode = new DocumentOfflineTreeListNode(_innerTreeListView, document, caseInfo);
					categoryTreeListNode.Nodes.Add(documentOfflineTreeListNode);
					documentOfflineTreeListNode.Initialize();
					_innerTreeListView.SortTreeListNodes(categoryTreeListNode.Nodes);
					string fullFileName = filename;
					// If the created file is not found, a message is shown and the document is not
					// opened, but the offline data and the tree already include it.
					if (!FileSystemLayer.FileExists(fullFileName))
					{
						MessageBox.Show("Could not find the document " + fullFileName + ". The current offline " + CMS.Business.Domain.DomainManager.Instance.CaseSingular + " definition is out of sync.",
							"Import New Document", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					DocumentOpenHelper.OpenDocument(fullFileName);
				}
				catch (Exception ex)
				{
					// The exception is logged before the user sees the generic failure message.
					CMSLogger.Logger.Error("Creating an Offline document", ex);
					
					Cursor.Current = Cursors.Default;
					MessageBox.Show("Failed to create the document correctly. Try again and if the problem persists contact technical support.", "CMS - Offline - Create New Document",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			

		}
	}
}
