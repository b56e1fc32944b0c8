/*
 * Base for lazily loaded tree nodes: a placeholder child is added until a subclass's Load fills
 * the real children.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace CMS.Ui.Case.TreeView.TreeNodes
{
	public abstract class BaseTreeNode : TreeNode
	{
		protected bool loaded = true;

		public BaseTreeNode() : base()
		{
			Nodes.Add(new TreeNode("Blank"));
			this.loaded = false;
		}

		public abstract void Load();
		/// <summary>
		/// Returns true when the numeric value of a is at least that of b.
		/// </summary>
		public static bool AllowDepth(CMSDepth a, CMSDepth b)
		{
			int level_a = int.Parse(Enum.Format(typeof(CMSDepth), a, "d"));
			int level_b = int.Parse(Enum.Format(typeof(CMSDepth), b, "d"));
			return level_a >= level_b;
		}

		public abstract Hashtable DisplayProperties { get; }
	}
}
