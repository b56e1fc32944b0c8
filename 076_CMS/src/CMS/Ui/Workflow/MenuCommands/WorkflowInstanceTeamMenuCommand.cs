/*
 * A context-menu command for editing the team of one workflow instance, meaning its owner and its
 * users. On click it resolves the remote workflow session and pings it. It then fills a modal team
 * form with the instance's roles and current users. If the user presses OK, it sends the chosen
 * owner and user list back to the session. A returned instance replaces the one held and is
 * broadcast as a workflow update notification. A null return shows an error message instead.
 */
using CMS.Ui.MenuCommands;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Notification;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.MenuCommands
{
    public class WorkflowInstanceTeamMenuCommand : CMSMenuCommand
    {
        /// <summary>
        /// The instance being edited. After each successful save it is replaced by the copy the
        /// session returns, so later clicks start from that copy.
        /// </summary>
        private WorkflowInstanceInfo wiInfo = null;
        
        public WorkflowInstanceTeamMenuCommand(WorkflowInstanceInfo wiInfo)
        {
            Text = Local.Instance.GetText(8000008);
            ImageIndex = CMSImageList.Instance.User;
            this.wiInfo = wiInfo;
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);

            WorkflowFeatureSession session = SessionResolver.Resolve(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;
            try
            {
                // A null session or a ping that returns false ends the click silently. Only an
                // exception thrown while pinging logs the error and shows the warning.
                if (session == null || !session.Ping()) return;
            }
            catch (System.Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                System.Windows.Forms.MessageBox.Show("It was not possible to contact the remote Workflow Session at this time.", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            Forms.WorkflowInstanceTeamForm form = new Forms.WorkflowInstanceTeamForm();
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            form.InstanceRoles = session.GetInstanceRoles(wiInfo);
            form.Users = session.GetInstanceUsers(wiInfo.InstanceId);
            form.WorkflowInstance = wiInfo;
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                // The owner and user list chosen in the form are sent together in one call. The
                // instance passed on in the update notification is the one returned here.
                wiInfo = session.UpdateWorkflowInstance(wiInfo.InstanceId, form.InstanceOwner, form.Users);
                if (wiInfo == null)
                    System.Windows.Forms.MessageBox.Show("An unexpected problem occurred while attempting to save the Workflow information.", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                else
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.WORKFLOW, NotificationType.UPDATE, wiInfo));
            }
        }
    }
}
