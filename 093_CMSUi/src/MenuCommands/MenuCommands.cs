/*
 * Two menu commands act on a single case or client descriptor, supplied when each command is
 * constructed. The document explorer command shows the archive window for the descriptor's ID and
 * adds case descriptors to the recently used list. It then broadcasts an open-case notification
 * carrying the descriptor. The activity explorer command passes its descriptor to the shared
 * ActivityExplorerActionController.
 */
using System.Windows.Forms;
using CMS.Business.Localisation;
using CMS.Ui.Images;
using CMS.Ui.Desktop;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Business.DataDriven;
using CMS.Config;

namespace CMS.Ui.MenuCommands{
	public class DocumentExplorerMenuCommand : CMSMenuCommand{
        private IDDInfoDescriptor infoDes = null;
        public DocumentExplorerMenuCommand(IDDInfoDescriptor infoDes)
            : base()
        {
            this.infoDes = infoDes;
			Text = Local.Instance.GetText(200077);
			ImageIndex = CMSImageList.Instance.ArchiveExplorer;
		}
		protected override void OnClick(System.EventArgs e){
			Cursor.Current = Cursors.WaitCursor;
            Archive.Beta.DocumentExplorerForm.ShowInstance(infoDes.ID);
            // Only case descriptors enter the recently used list, but every descriptor is still
            // opened and announced.
            if (infoDes is ICaseInfoDescriptor)
            {
                CaseRecentlyUsedSingleton.Instance.Manager.Add(infoDes as ICaseInfoDescriptor);
            }
			// The notification is always sent with class OPEN_CASE and type CREATE, with the
			// descriptor itself as payload, whatever kind of descriptor it is.
			EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.OPEN_CASE, NotificationType.CREATE, infoDes));
			Cursor.Current = Cursors.Default;
		}
	}
	public class ActivityExplorerMenuCommand : CMSMenuCommand{
        private IDDInfoDescriptor infoDes = null;
        public ActivityExplorerMenuCommand(IDDInfoDescriptor infoDes)
            : base()
        {
            this.infoDes = infoDes;
			Text = Local.Instance.GetText(200078);
			ImageIndex = CMSImageList.Instance.ActivityExplorer;
		}
		protected override void OnClick(System.EventArgs e){
            ActivityExplorerActionController.Instance.Run(infoDes);
		}
	}
}

namespace CMS.Ui
{
    using CMS.Business.DataDriven;
    using CMS.Ui.Case.Digest;
    /// <summary>
    /// Opens the activity explorer (the digest) of a client or case in the desktop: one window a descriptor, brought
    /// forward when it is already open.
    /// </summary>
    public class ActivityExplorerActionController
    {
        /// <summary>
        /// The shared instance keeps no fields, so Run only forwards the descriptor to
        /// ActivityForm.
        /// </summary>
        public static readonly ActivityExplorerActionController Instance = new ActivityExplorerActionController();

        public void Run(IDDInfoDescriptor infoDes)
        {
            ActivityForm.ShowInstance(infoDes);
        }
    }
}
