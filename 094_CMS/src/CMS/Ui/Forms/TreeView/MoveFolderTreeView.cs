/*
 * Tree view for moving folders that adds nothing to CopyFolderTreeView. Its empty constructor
 * leaves all behaviour to the base class.
 */
using System.Windows.Forms;

using log4net;

using CMS.Ui.Images ;
using CMS.Ui.Util ;

using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Business.DataDriven;

namespace CMS.Ui.Forms.TreeView
{
	public class MoveFolderTreeView : CopyFolderTreeView
	{

		public MoveFolderTreeView()
		{
		}
	}
}
