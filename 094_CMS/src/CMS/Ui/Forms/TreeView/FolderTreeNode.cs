/*
 * Tree node for a document folder that carries its IFolderInfo in Tag. It marks itself loaded in
 * the constructor, so Load returns without fetching any children.
 */
using System.Windows.Forms;

using CMS.Business.Doc.Folder ;
using CMS.Ui.Util ;
using CMS.Ui.Images ;

namespace CMS.Ui.Forms.TreeView
{
	public class FolderTreeNode : BaseTreeNode
	{
		public FolderTreeNode(IFolderInfo folderInfo)
		{
			Text = folderInfo.Name ;
			Tag = folderInfo ;
			Nodes.Clear();
			loaded = true ;

			ImageIndex = CMSImageList.Instance.Folder ;
			SelectedImageIndex = CMSImageList.Instance.Folder ;
		}

		#region Base Tree Node Implementation 
		public IFolderInfo Folder 
		{
			get 
			{
				return Tag as IFolderInfo ;
			}
		}
		public override void Load()
		{
			if (loaded)
				return ;
			// dummy node only
			loaded = true ;
		}
		#endregion

	}
}
