/*
 * Tree view for the deed registry that finds deed nodes by ID and forwards property refreshes to
 * the window that owns it.
 */
using CMS.Ui.Registrar;
using CMS.Ui.Registrar.TreeNodes;

namespace CMS.Ui.Deed.Registrar {
	public class DeedTreeView : RegistrarTreeView {

		#region Member Variables

		private DeedRegistrarViewer viewer = null;
			
		#endregion

		#region Constructors Destructors

		public DeedTreeView() {
			this.Sorted = true;
		}

		#endregion
	
		#region Properties


		public DeedRegistrarViewer Viewer {
			set {
				this.viewer = value;
			}
		}

		#endregion
	
		#region Methods

		/// <summary>
		/// Scans every deed under every top-level client node and returns the first one whose ID
		/// matches, or null if none does.
		/// </summary>
		public DeedRegistrarTreeNode GetDeedNode(int deedID) {
			foreach (ClientRegistrarTreeNode clientNode in this.Nodes) {
				foreach (DeedRegistrarTreeNode deedNode in clientNode.Nodes) {
					if (deedNode.Deed.ID == deedID) {
						return deedNode;
					}
				}
			}
			return null;
		}
		#endregion

		#region Overridden methods

		/// <summary>
		/// Viewer must be set first; the registry window sets it while loading its data.
		/// </summary>
		public override void InvalidateProperties() {
			this.viewer.InvalidateProperties();
		}

		#endregion
	}
}
