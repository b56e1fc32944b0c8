/*
 * Renders a button that opens the Perfect Portal chatroom for the current record. On click it
 * resolves the management session, asks GetChatRoom for a URL using info.ID, and opens that URL
 * through the shell, or shows a warning when no URL is returned.
 */
namespace CMS.Ui.DataDriven.Render
{
    using System;
    using System.Diagnostics;
    using CMS.Business.Domain;
    using CMS.Business.Util;
    using CMS.PerfectPortal.Jalravel.Interface;

    public class PerfectPortalChatButtonRenderer : ButtonTypeRenderer
    {
        private IPerfectPortalMgmtSession PerfectPortalMgmtSession => (IPerfectPortalMgmtSession)SessionResolver.Resolve(typeof(IPerfectPortalMgmtSession), "PefectPortalMgmtSession");

        protected override void OnButtonClicked(object sender, EventArgs e)
        {
            var url = this.PerfectPortalMgmtSession.GetChatRoom(info.ID);
            if (url != null)
            {
                Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("No chatroom was found for this matter", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }
    }
}
