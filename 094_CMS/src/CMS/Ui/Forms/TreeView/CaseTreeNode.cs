/*
 * Tree node for a case: it shows the case name and case image and keeps the case descriptor in
 * Tag. Child case nodes are attached with AddChild. The first Load replaces every other child with
 * folders and leaves the case children in place.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Business.Util;
using CMS.Business.Domain;

namespace CMS.Ui.Forms.TreeView
{
	public class CaseTreeNode : BaseTreeNode
	{
		public CaseTreeNode(ICaseInfoDescriptor caseDes)
		{
			Text = caseDes.Name;
			Tag = caseDes;
			ImageIndex = CMSImageList.Instance.Case;
			SelectedImageIndex = CMSImageList.Instance.Case;
		}

        public void AddChild(ICaseInfoDescriptor childCaseDes)
        {
            CaseTreeNode node = new CaseTreeNode(childCaseDes);
            this.Nodes.Add(node);
        }

		#region Base Tree Node Implementation 
		public override void Load()
		{
			if (loaded)
				return;

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				// Only non-case children are removed, so child cases added through AddChild
				// survive the reload.
				ClearNodes();

				LoadFolders();

				// Set only after the folders load, so after a failure the flag stays false and the
				// next Load tries again.
				loaded = true;
			}
			catch (Exception e)
			{
				MessageBox.Show(
					"Failed to retrieve the documents for " + DomainManager.Instance.CaseSingular + " " + 
					( Tag as ICaseInfoDescriptor ).Name + " due to " + e.ToString(),
					DomainManager.Instance.Domain + " - Copy Document - Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error
					);
				return;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}			
		}

		#endregion

		private void ClearNodes()
		{
			// remove folders - order is important - ordinal array order doesn't work 
			foreach ( System.Windows.Forms.TreeNode node in Nodes)
			{                			
				if (node == null)
					continue;

				if (node is CaseTreeNode)
					continue;

				node.Remove();
			}
		}
	}

    
}
