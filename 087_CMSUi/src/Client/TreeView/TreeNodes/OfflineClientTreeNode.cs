/*
 * Tree node for one offline client that groups the client's cases under category nodes when
 * loaded. LoadCases walks the cases in the offline data and finds or creates the category node
 * whose text equals each case's category. It then adds a case node carrying the offline data and
 * that case's document map. Double-clicking shows the client's data in a read-only form.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Util;

using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Status;


namespace CMS.Ui.Client.TreeView.TreeNodes
{
	public class OfflineClientTreeNode : InfoTreeNode
	{
		#region Data
		private OfflineData _offlineData			= null;
		#endregion

		#region Constructors
		public OfflineClientTreeNode( OfflineData data )
		{
			ImageIndex								= CMSImageList.Instance.Client;
			SelectedImageIndex						= CMSImageList.Instance.Client;
			_offlineData							= data;
		}
		#endregion

		#region Public Properties

		public IInfo Info
		{
            // Always returns the client from the offline data; the setter discards its value.
            get { return _offlineData.Client; }
            set { }
		}
		#endregion

		#region Overrides

		public override void Initialize()
		{
            Text									= _offlineData.Client.ToString();
			// Placeholder so the node shows an expander; Load clears it.
			Nodes.Add(new TreeNode("Blank Node"));
		}

		public override void Load()
		{
			if ( loaded )
			{
				return;
			}

			TreeView.BeginUpdate();
			
			// Must come before LoadCases, because GetCategoryTreeNode casts every child to
			// OfflineCaseCategoryTreeNode and the placeholder would make that cast throw.
			Nodes.Clear();

			LoadCases();

			Cursor.Current							= System.Windows.Forms.Cursors.Default;

			base.Load();

			TreeView.EndUpdate();

			CMSStatus.Instance.Text					= "Ready.";
		}

		public override void OnDoubleClick()
		{
			if ( MenuCommands.Count == 0 )
			{
				return;
			}

			// Uses the tree's selected node, not necessarily this one. It does nothing without
			// menu commands or data-driven client info.
			OfflineClientTreeNode selectedNode			= TreeView.SelectedNode as OfflineClientTreeNode;
			if ( selectedNode == null )
			{
				return;
			}
            IDataDrivenInfo dataDrivenInfo              = selectedNode.Info as IDataDrivenInfo;
            if (dataDrivenInfo == null)
            {
                return;
            }
            DataDrivenForm clientForm                   = new DataDrivenForm {FeatureName = "Clients", DisplayOnly = true, DataDrivenInfo = dataDrivenInfo};
		    clientForm.StartPosition					= FormStartPosition.CenterParent;
			clientForm.ShowDialog();
		}
		#endregion

		#region Helper methods

		protected void LoadCases()
		{
            OfflineClientCaseTreeView treeview = (OfflineClientCaseTreeView) TreeView;
			foreach ( CaseInfo caseInfo in _offlineData.ClientCases.Keys )
			{
				OfflineCaseCategoryTreeNode caseCategory		= GetCategoryTreeNode(caseInfo);
				OfflineCaseInstanceTreeNode caseInstance		= new OfflineCaseInstanceTreeNode(caseInfo);
				caseInstance.Offline							= _offlineData;
				caseInstance.CategorisedDocuments				= _offlineData.ClientCases[caseInfo];
				caseCategory.Nodes.Add(caseInstance);
			}
		}

		private OfflineCaseCategoryTreeNode GetCategoryTreeNode( CaseInfo caseInfo )
		{
			OfflineCaseCategoryTreeNode categoryNode				= null;
			foreach (OfflineCaseCategoryTreeNode existingNode in Nodes )
			{
				// Exact, case-sensitive match on the text. Cases in "Civil", "Civil" and "Tax"
				// give two category nodes, the first holding two cases.
				if ( existingNode.Text.Equals(caseInfo.Category) )
				{
					categoryNode							= existingNode;
					break;
				}
			}
			if ( categoryNode == null )
			{
				categoryNode								= new OfflineCaseCategoryTreeNode( caseInfo.Category );
				Nodes.Add( categoryNode );
			}
			return categoryNode;
		}
		#endregion
	}
}
