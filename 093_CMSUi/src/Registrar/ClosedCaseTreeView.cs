/*
 * Lists clients with their closed cases beneath them, sorted by node text. GetClosedCaseNode
 * searches those two levels, and InvalidateProperties forwards to the attached viewer.
 */
using CMS.Ui.Registrar.TreeNodes;
using CMS.Ui.Registrar.Viewers;


namespace CMS.Ui.Registrar
{
	public class ClosedCaseTreeView : RegistrarTreeView
	{
		private ClosedCaseRegistrarViewer viewer = null;

		public ClosedCaseTreeView()
		{
			Sorted = true;
		}

		public ClosedCaseRegistrarViewer Viewer
		{
			set
			{
				viewer = value;
			}
		}

		public ClosedCaseRegistrarTreeNode GetClosedCaseNode(int closedCaseID)
		{
			foreach (ClientRegistrarTreeNode clientNode in Nodes)
			{
				foreach (ClosedCaseRegistrarTreeNode closedCaseNode in clientNode.Nodes)
				{
					if (closedCaseNode.ClosedCase.ID == closedCaseID)
					{
						return closedCaseNode;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Viewer is write-only and must be set before this is called.
		/// </summary>
		public override void InvalidateProperties()
		{
			viewer.InvalidateProperties();
		}
	}
}
