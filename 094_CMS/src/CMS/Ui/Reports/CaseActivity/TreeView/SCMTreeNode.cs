/*
 * Base for the selection tree's nodes: Load fills in a node's children, and the loaded flag
 * records that it has run.
 */
using System.Collections;
using System.Windows.Forms;

namespace CMS.Ui.Reports.CaseActivity.TreeView
{
	public abstract class SCMTreeNode : TreeNode
	{
		protected bool loaded = false;

		public bool Loaded
		{
			get { return this.loaded; }
		}

		public abstract void Load();

		public abstract Hashtable DisplayProperties
		{ get; }

	}
}
