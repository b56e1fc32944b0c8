/*
 * Placeholder child that gives an unloaded tree node an expand marker; loading it only sets the
 * loaded flag.
 */
using System.Collections;

namespace CMS.Ui.Reports.CaseActivity.TreeView
{
	public class BlankTreeNode : SCMTreeNode
	{
		private static string TEXT = "Blank Node";

		public BlankTreeNode()
		{
			this.Text = TEXT;
		}

		public override void Load()
		{
			this.loaded = true;
		}

		public override Hashtable DisplayProperties
		{
			get { return new Hashtable(0); }
		}
	}
}
