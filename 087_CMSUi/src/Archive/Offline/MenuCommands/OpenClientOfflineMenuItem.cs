/*
 * Opens the client behind the node selected in the offline client tree view by passing its
 * IClientInfo to ClientUiView.OpenClient. If there is no selected client node, the node has no
 * Info, or the Info is not an IClientInfo, the command logs a warning and opens nothing.
 */
using System;
using CMS.Business.Client;
using CMS.Business.Util;
using CMS.Ui.Client.TreeView;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Ui.Client.MenuItems;
using CMS.Ui.Client.View;
using CMS.Ui.Images;

namespace CMS.Ui.Archive.Offline.MenuCommands
{
	/// <summary>
	/// Holds the tree view it was built with and reads that view's selected node each time it is
	/// clicked.
	/// </summary>
	public class OpenClientOfflineMenuItem : BaseClientMenuCommand
	{
		private OfflineClientCaseTreeView _clientTreeView = null;

		public OpenClientOfflineMenuItem( OfflineClientCaseTreeView clientTreeView ) : base()
		{
			this._clientTreeView = clientTreeView;
			this.Text = "Open Client...";
            ImageIndex = CMSImageList.Instance.OpenClient;
		}

        /// <summary>
        /// Overrides OnClick directly instead of subscribing to Click; the base handler is not
        /// called.
        /// </summary>
        protected override void OnClick(EventArgs e)
		{
			// get the selected Client's fsid
			OfflineClientTreeNode clientTreeNode = _clientTreeView.SelectedNode as OfflineClientTreeNode;

			if (clientTreeNode == null)
			{
				CMSLogger.Logger.Warn("OpenClientOfflineMenuItem - clientTreeNode cannot be null");
			}
			else
			{
				if (clientTreeNode.Info == null)
				{
					CMSLogger.Logger.Warn("OpenClientOfflineMenuItem - clientTreeNode.Info cannot be null");
				}
				else
				{
					// The Info value is cast with "as", so Info of any other type becomes null and
					// leads to the third warning.
					IClientInfo clientInfo = clientTreeNode.Info as IClientInfo;

					if ( clientInfo == null )
						CMSLogger.Logger.Warn("OpenClientOfflineMenuItem - client info cannot be null");
					else
						ClientUiView.OpenClient( clientInfo );
				}
			}
		}
	}
}
