/*
 * Context-menu command that opens the document archive explorer for a single case. A click shows
 * the explorer for the case's ID, adds the case to the recently used list, then raises a local
 * CASE event of type CREATE carrying the descriptor.
 */
using System;

using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Business.Localisation;
using CMS.Business.DataDriven;
using CMS.Business.Notification;

namespace CMS.Ui.Controls.Archive.MenuItems
{
    public class OpenCaseArchiveExplorerMenuItem : CMSMenuCommand
    {
        protected ICaseInfoDescriptor caseDes = null;
        public OpenCaseArchiveExplorerMenuItem(ICaseInfoDescriptor caseDes)
        {
            Text = Local.Instance.GetText(200077);
            this.caseDes = caseDes;
            this.ImageIndex = CMSImageList.Instance.ArchiveExplorer;
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            CMS.Ui.Archive.Beta.DocumentExplorerForm.ShowInstance(caseDes.ID);
            CaseRecentlyUsedSingleton.Instance.Manager.Add(caseDes);
            // Raised through EventSinkResponse, so local sinks listening for CASE CREATE events
            // receive this case descriptor.
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, CMS.Business.Notification.NotificationType.CREATE, caseDes));
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }
}
