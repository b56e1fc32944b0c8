/*
 * Adds only a MyCaseViewer reference to the case tree, held in a field and exposed through a plain
 * get/set property; all tree building is inherited from CaseTreeView.
 */
using System.Windows.Forms;
using CMS.Ui.Forms;
using DotNetLib.Windows.Forms;
using CMS.Business.Case;
using CMS.Ui.DataDriven.TreeNodes;
using CMS.Ui.Case.TreeNodes;
using CMS.Business.DataDriven;
using CMS.Ui.Plugin;
using CMS.Ui.Util;
using CMSLogger = CMS.Business.Util.CMSLogger;

namespace CMS.Ui.Case.TreeView
{
	public class MyCaseTreeView : CaseTreeView
	{
		private MyCaseViewer viewer = null;
		public MyCaseTreeView() : base()
		{
		}
		public MyCaseViewer Viewer
		{
			get
			{
				return viewer;
			}
			set
			{
				viewer = value;
			}
		}
	}
}
