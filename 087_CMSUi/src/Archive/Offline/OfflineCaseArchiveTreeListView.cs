/*
 * Tree-list view for offline archive nodes. A right-click shows a menu built from the first
 * selected node's own menu items, and Ctrl+C copies the work-area locations of the selected
 * documents to the clipboard.
 */
using System;
using System.Text;
using System.Windows.Forms;

using CMS.Business.Doc;
using CMS.Business.Case;
using CMS.Business.Util;

using CMS.Ui.Archive.Offline.TreeListNodes;

using CMS.Ui.Forms.OldListView;
using CMS.Ui.MenuCommands;


namespace CMS.Ui.Archive.Offline
{
	public class OfflineCaseArchiveTreeListView : BaseTreeListView
	{
		private OfflineData offlineData					= null;

		public OfflineCaseArchiveTreeListView()
		{
		}

		public OfflineData Offline
		{
			set
			{
				offlineData						= value;
			}
			get
			{
				return offlineData;
			}
		}

		/// <summary>
		/// Links the widget to the case it shows.
		/// </summary>
		/// <param name="caseInfo"> The case to with the widget is linked to. </param>
		public void Initialize( CaseInfo caseInfo )
		{
			Tag								= caseInfo;
		}

		/// <summary>
		/// Acts only on the right button and only with a selection. The first selected node must be
		/// a BaseOfflineTreeListNode or the cast throws.
		/// </summary>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			base.OnMouseUp(e);

			if ( e.Button != MouseButtons.Right )
			{
				return;
			}

			if ( SelectedNodes.Count == 0 )
			{
				return;
			}

			BaseOfflineTreeListNode selectedNode        = (BaseOfflineTreeListNode) this.SelectedNodes[0];

			PopupMenu commands                          = new PopupMenu();
			commands.MenuCommands.AddRange(selectedNode.ContextMenuItems);
			
			commands.TrackPopup(this, PointToScreen(new System.Drawing.Point(e.X, e.Y)));
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);

			if (e.KeyCode == Keys.C && e.Control)
			{
				DoCopy();
			}
		}

		/// <summary>
		/// Joins the locations of selected document nodes with "; " and skips other node types, so
		/// a folder plus documents A and B gives "A; B". Nothing goes on the clipboard when no
		/// document is selected. The true argument keeps the text after the program exits.
		/// </summary>
		private void DoCopy()
		{
			try
			{
				Cursor.Current						= System.Windows.Forms.Cursors.WaitCursor;

				StringBuilder data					= new StringBuilder();
				bool firstItem						= true;
				foreach ( BaseOfflineTreeListNode node in SelectedNodes )
				{
					if ( !( node is DocumentOfflineTreeListNode ) )
					{
						continue;
					}

					if ( firstItem )
					{
						firstItem					= false;
					}
					else
					{
						data.Append("; ");
					}
					DocumentOfflineTreeListNode docNode = (DocumentOfflineTreeListNode) node;
					CaseInfo caseinfo				= this.Tag as CaseInfo;
                    data.Append( Ui.Doc.DocPathFormatter.MakeWorkareaLocation(docNode.Document));
				}
				if (data.Length > 0)
				{
					Clipboard.SetDataObject(data.ToString(), true);
				}
			}
			catch (Exception exp)
			{
				CMSLogger.Logger.Error(exp);
				// Reset before the message box so it is not shown over a wait cursor; the finally
				// block resets it again on every path.
				Cursor.Current						= System.Windows.Forms.Cursors.Default;
				MessageBox.Show
					(
					"Failed to Copy the Document Location(s).",
					"CMS - Archive - Copy Document Location",
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand
					);
			}
			finally
			{
				Cursor.Current						= System.Windows.Forms.Cursors.Default;
			}
		}
	}
}
