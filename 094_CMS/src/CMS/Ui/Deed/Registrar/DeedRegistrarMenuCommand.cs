/*
 * Menu command that opens the shared deed registry window as an MDI child and brings it to the
 * front, with a wait cursor shown while the window is fetched or built.
 */
using System;
using System.Windows.Forms;

using CMS.Ui.Deed.Registrar;
using CMS.Ui.Desktop;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Deed.Registrar {

	public class DeedRegistrarMenuCommand : CMSMenuCommand {

		#region Constructors Destructors

		public DeedRegistrarMenuCommand() {
			this.Text = "Deed Registry";
		}

		#endregion
				
		#region Methods

		protected override void OnClick(EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;

			DeedRegistrarViewer deedRegistrarViewer = DeedRegistrarViewer.Instance;
			deedRegistrarViewer.MdiParent = DesktopMdiParent.Instance.MdiParent;
			deedRegistrarViewer.Show();
			deedRegistrarViewer.BringToFront();

			Cursor.Current = Cursors.Default;
		}

		#endregion
	}
}
