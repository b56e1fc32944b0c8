/*
 * Fills the closed case tree for one client. It fetches all case descriptors of the client and
 * keeps the closed ones. It then hands the list to the closed case tree view, which filters by
 * permission and looks up each case's client node by category. Redraw is suspended and a wait
 * cursor shown meanwhile, and both are restored in the finally block even when retrieval throws.
 * The status line returns to ready only when nothing escapes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Ui.Scanning.Wizard.TreeView;
using CMS.Ui.DataDriven.TreeNodes;
using CMS.Ui.ClosedCase.TreeView;
using CMS.Ui.Client.TreeView.TreeNodes;
using ClientTreeNode = CMS.Ui.Client.TreeView.TreeNodes.ClientTreeNode;
using CMS.Ui.Forms;
using CMS.Ui.Status;
using CMS.Business.Localisation;
using CMS.Business.Domain;
using CMS.Config;
using CMS.Business.Util;

namespace CMS.Ui.ClosedCase.TreeNodes
{
	/// <summary>
	/// Loads the closed cases of a client into the closed case tree view.
	/// </summary>
	public class ClosedCaseClientLoader : IClientLoader
	{
		public ClosedCaseClientLoader() : base()
		{}
		public void Load(BaseTreeView treeView, ClientTreeNode clientNode)
		{
			treeView.BeginUpdate();
			// The node's descriptor must be an IClientInfoDescriptor, because the status message
			// below reads its name at once.
			IClientInfoDescriptor iClientInfo = clientNode.InfoDescriptor as IClientInfoDescriptor;
			CMSStatus.Instance.Text =
				Local.Instance.GetText(
					200119,
					iClientInfo.Name,
					DomainManager.Instance.CaseSingular);
			try
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				clientNode.Nodes.Clear();
				long t1 = DateTime.Now.Ticks;
				List<ICaseInfoDescriptor> closedCases = new List<ICaseInfoDescriptor>();
				foreach(ICaseInfoDescriptor closedCase in DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(iClientInfo.ID))
				{
					if(closedCase==null)
						continue;
					if(closedCase.Closed)
						closedCases.Add(closedCase);
				}
				long t2 = DateTime.Now.Ticks;
				if(CMSLogger.Logger.IsDebugEnabled)
					CMSLogger.Logger.Debug(new TimeSpan(t2-t1).ToString()+" to Retrieve all archived cases for client "+ iClientInfo.Name);
				((ClosedCaseClientTreeView)treeView).AddClosedCaseTreeNodeRange(closedCases);
				if(CMSLogger.Logger.IsDebugEnabled)
					CMSLogger.Logger.Debug(new TimeSpan(DateTime.Now.Ticks-t2).ToString()+" to Load all cases for client "+ iClientInfo.Name);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				treeView.EndUpdate();
			}
			CMSStatus.Instance.Text="Ready.";
		}
	}
}
