/*
 * Top tree node listing the offline clients read from the files in the configured offline
 * work-area folder. Load reads the files in parallel on the thread pool. Each worker adds its
 * parsed data, or the file name on failure, to lists shared under _readLock, then lowers
 * _offlineFileCount. The calling thread waits until that count is zero, adds one
 * OfflineClientTreeNode per parsed file and names the failed files in a message box.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Client;
using CMS.Business.Util;
using CMS.Config;

using CMS.Ui.Archive.Offline.MenuCommands;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Status;
using CMS.Ui.Util;


namespace CMS.Ui.Client.TreeView.TreeNodes
{
	public class OfflineClientCategoryTreeNode : CMS.Ui.Case.TreeNodes.InfoTreeNode
	{
		#region Data
		public static string TITLE						= "Offline Clients";

		protected ArrayList _clientMenuCommands			= null;
		/// <summary>
		/// Pending reads. Load sets it to the file count before any worker is queued.
		/// </summary>
		private long _offlineFileCount					= Int32.MinValue;
		private ArrayList _offlineFileData				= null;
		private ArrayList _failedFileDataLoads			= null;
		private readonly object _readLock				= new object();
		#endregion

		public OfflineClientCategoryTreeNode()
		{
			Text										= TITLE;
			ImageIndex									= CMSImageList.Instance.Clients;
			SelectedImageIndex							= CMSImageList.Instance.Clients;
		}

		#region Overrides

		public override void Initialize()
		{
			// Placeholder child so the node can be expanded before Load has run; Load clears it.
			Nodes.Add(new TreeNode("Blank Node"));
		}

		public override void Load()
		{
			if ( loaded )
			{
				return;
			}

			CMSStatus.Instance.Text						= "Loading All Offline Clients...";
			
			long start = DateTime.Now.Ticks;

			System.Windows.Forms.Cursor.Current			= System.Windows.Forms.Cursors.WaitCursor;

			loaded										= true;

			TreeView.BeginUpdate();

			Nodes.Clear();

			string[] filenames;
			try
			{
				filenames								= Directory.GetFiles
															(
																CMSConfigurationSettings.AppSettings[UiConstants.OFFLINE_WORKAREA_ROOT_KEY]
															);
			}
			catch
			{
				// Restores the placeholder and clears loaded so a later expand can retry, undoes
				// the UI changes, then rethrows to the caller.
				Nodes.Add(new TreeNode("Blank Node"));
				loaded									= false;
				TreeView.EndUpdate();
				Cursor.Current							= Cursors.Default;
				CMSStatus.Instance.Text					= "Ready.";
				throw;
			}
			_offlineFileCount							= filenames.Length;
			_offlineFileData							= new ArrayList( filenames.Length );
			_failedFileDataLoads						= new ArrayList();
			_clientMenuCommands							= CreateClientMenus();

			CMSLogger.Logger.Debug("To Get Ready to Read: " + new TimeSpan( DateTime.Now.Ticks - start).ToString());

			foreach ( string filename in filenames )
			{
				ThreadPool.QueueUserWorkItem
				(
					new WaitCallback( this.ReadOfflineFile ), 
					filename
				);
			}

			// Blocks the calling thread, checking once a second. With no files the count is
			// already zero and the loop is skipped.
			while ( _offlineFileCount != 0 )
			{
				Thread.Sleep( 1000 );
			}

			CMSLogger.Logger.Debug("To load Offline Data: " + new TimeSpan( DateTime.Now.Ticks - start).ToString());

			// The order follows which reads finished first, not the file order.
			foreach ( OfflineData data in _offlineFileData )
			{
				AddOfflineClient( data );
				CMSLogger.Logger.Debug("To Add to Tree: " + new TimeSpan( DateTime.Now.Ticks - start).ToString());
			}

			TreeView.EndUpdate();

			CMSLogger.Logger.Debug("To Load Everything: " + new TimeSpan( DateTime.Now.Ticks - start).ToString());

			Cursor.Current								= Cursors.Default;

			CMSStatus.Instance.Text						= "Ready.";

			if ( _failedFileDataLoads.Count != 0 )
			{
				StringBuilder message					= new StringBuilder();
				
				foreach (string filenameFailed in _failedFileDataLoads)
				{
					message.Append(Path.GetFileName(filenameFailed));
					message.Append("\n");
				}
				
				MessageBox.Show
				(
					"Failed to load the following Offline Clients:\n" + message.ToString(),
					"CMS - Offline - Load",
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk
				);
			}

			_failedFileDataLoads.Clear();
			_failedFileDataLoads						= null;
			_offlineFileData.Clear();
			_offlineFileData							= null;
		}

		public void AddOfflineClient( OfflineData offlineData )
		{
			if ( offlineData == null )
			{
				return;
			}
							
			try
			{
				// Needs _clientMenuCommands from Load, and every client node shares that one list.
				// Errors are logged and that client is skipped.
				OfflineClientTreeNode node					= new OfflineClientTreeNode( offlineData );
				node.Info									= offlineData.Client;
				node.Initialize();
				node.MenuCommands							= _clientMenuCommands;
				this.Nodes.Add(node);
			}
			catch( Exception e )
			{
				CMSLogger.Logger.Error( "Failed to add offline client", e );
			}
		}

		#endregion

		#region Helper methods

		private void ReadOfflineFile( Object state )
		{
			string filename							= state as string;

			if ( filename == null )
			{
				return;
			}

			try
			{
				// A null result counts as a failed load and is listed for the message box. An
				// exception is only logged, so that file is left out of the tree without being
				// named.
				OfflineData offlineData					= OfflineCaseReader.Instance.Read( filename );
				if ( offlineData == null )
				{
					CMSLogger.Logger.Error( "Failed to load the offline file " + Path.GetFileName( filename ) );
					lock ( _readLock )
					{
						_failedFileDataLoads.Add( filename );
					}
					return;
				}

				lock ( _readLock )
				{
					_offlineFileData.Add( offlineData );
				}
			}
			catch ( Exception e )
			{
				CMSLogger.Logger.Error( e );
			}
			finally
			{
				// Lowered in finally on success, null and exception alike, so Load's wait loop can
				// end.
				Interlocked.Decrement( ref _offlineFileCount );
			}
		}

		protected ArrayList CreateClientMenus()
		{
			ArrayList commands						= new ArrayList();
			// The menu item gets the owning tree as an OfflineClientCaseTreeView, or null if this
			// node sits in another kind of tree.
			commands.Add(new CMS.Ui.Archive.Offline.MenuCommands.OpenClientOfflineMenuItem(this.TreeView as OfflineClientCaseTreeView));
			return commands;
		}

		#endregion
	}
}
