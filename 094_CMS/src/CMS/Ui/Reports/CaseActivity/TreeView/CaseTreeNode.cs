/*
 * Tree leaf for one case, labelled with the case name and shown with the case icon; selecting it
 * enables OK in CaseReportSelectionForm. Load does nothing and leaves Loaded false, and
 * DisplayProperties returns a copy of the case's own table.
 */
using System.Collections;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Ui.Images;
using CMS.Ui.Util;

namespace CMS.Ui.Reports.CaseActivity.TreeView
{
	public class CaseTreeNode :  SCMTreeNode
	{
		private CaseInfo caseInfo = null;

		public CaseInfo Case
		{ 
			get { return this.caseInfo; }
		}

		public CaseTreeNode(CaseInfo caseInfo) : base()
		{
			this.caseInfo = caseInfo;
			this.Text = this.caseInfo.Name;
			this.ImageIndex = SelectedImageIndex = CMSImageList.Instance.Case;
		}

		public override void Load()
		{
		}

		public override Hashtable DisplayProperties
		{
			get { return new Hashtable(this.caseInfo.DisplayProperties); }
		}
	}
}
