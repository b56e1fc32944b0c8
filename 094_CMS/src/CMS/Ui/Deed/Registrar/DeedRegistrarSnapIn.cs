/*
 * Snap-in entry that opens the shared deed registry window in the desktop MDI frame, offered only
 * when the registry is enabled in configuration.
 */
using System.Windows.Forms;

using CMS.Business.Client;
using CMS.Business.User;
using CMS.Ui.Desktop;
using CMS.Ui.SnapIn;

namespace CMS.Ui.Deed.Registrar {
	public class DeedRegistrarSnapIn : ISnapIn {

		#region ISnapIn Members

		public int Group {
			get {
				return 1;
			}
		}

		public string IconName {
			get {
				return string.Empty;
			}
		}

		public int Importance {
			get {
				return 1;
			}
		}

		public string Product {
			get {
				return string.Empty;
			}
		}

		public string Title {
			get {
				return "Deed Registry";
			}
		}

		/// <summary>
		/// Always reports success with an empty message; obj and userInfo are not read.
		/// </summary>
		public bool Invoke(ref object obj, IUserInfo userInfo, out string msg) {
			Cursor.Current = Cursors.WaitCursor;

			DeedRegistrarViewer deedRegistrarViewer = DeedRegistrarViewer.Instance;
			deedRegistrarViewer.MdiParent = DesktopMdiParent.Instance.MdiParent;
			deedRegistrarViewer.Show();
			deedRegistrarViewer.BringToFront();
			
			Cursor.Current = Cursors.Default;
			msg = string.Empty;
			return true;
		}

		public bool IsSupported(object obj, IUserInfo userInfo) {
			// Requires the cms.willsdeedsregistry.enabled setting, which is treated as false when
			// absent, and requires obj to be the IClientInfo type object itself rather than an
			// instance.
			return Config.CMSConfigurationSettings.GetConfigBoolean("cms.willsdeedsregistry.enabled", false) && obj == typeof(IClientInfo);
		}

		#endregion
	}
}
