/*
 * Provides a "Workflow Explorer" tool with a fixed title, group, importance and icon. It is
 * available to every user. When invoked, it fetches the current workflow activity requests and
 * shows them in a tree list view. That view fills a new maximized MDI child window, which is the
 * desktop's MDI child.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Util;
using CMS.Business.User;
using CMS.Ui.Desktop;

namespace CMS.Ui.RENBELIX.Campaign
{
    public class WorkflowInstanceExplorerToolSnapIn
    {
        public string Title
        {
            get
            {
                return "Workflow Explorer";
            }
        }

        public int Group
        {
            get
            {
                return 1;
            }
        }

        public int Importance
        {
            get
            {
                return 1;
            }
        }

        public string IconName
        {
            get
            {
                // This produces the icon file name "Email.ico".
                return string.Format("{0}.ico", "Email");
            }
        }

        public bool IsSupported(CMS.Business.User.IUserInfo userInfo)
        {
            // Returns true for every user, including a null one, because the argument is not
            // examined.
            return true;
        }

        public bool Invoke(CMS.Business.User.IUserInfo userInfo, System.Windows.Forms.Form mdiParent)
        {
            Form frm = new Form();
            ZalvoRia.WorkflowInstanceExplorerTreeListView wfExp = new ZalvoRia.WorkflowInstanceExplorerTreeListView();
            // The requests are read once, when the window opens, so the view shows a snapshot of
            // them.
            List<IActivityRequestInfo> requests = CMS.Ui.Util.BusinessAdapter.Instance.Workflow.GetRequests();

            wfExp.AddRequests(requests);
            wfExp.Dock = DockStyle.Fill;
            frm.Controls.Add(wfExp);
            // The window's MDI parent comes from the DesktopMdiParent singleton.
            frm.MdiParent = DesktopMdiParent.Instance.MdiParent;
            frm.WindowState = FormWindowState.Maximized;
            frm.Show();
            return true;
        }
    }
}
