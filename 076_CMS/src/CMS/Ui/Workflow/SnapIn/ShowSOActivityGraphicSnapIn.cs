/*
 * Handles reminders that are linked to a workflow request. It follows the reminder's request id to
 * the request, then the request's instance id to the workflow instance. That instance is opened in
 * an audit form, shown maximized inside the desktop's MDI window. A RequestId of -1 marks a
 * reminder with no request, and IsSupported rejects such reminders.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Workflow.Forms;
using CMS.Business.User;
using CMS.Business.Workflow;
using CMS.Business.Reminder;
using CMS.Business.Workflow.Requests;
using CMS.Business.Util;
using CMS.Ui.SnapIn;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.SnapIn
{
	public class ShowSOActivityGraphicSnapIn : ISnapIn
	{
		#region ISnapIn Members

		public string Product
		{
			get
			{
				return Local.Instance.GetText( 8000001 );
			}
		}

		public string Title
		{
			get
			{
				return Local.Instance.GetText( 8000006 );
			}
		}

        public int Group
        {
            get { return 2; }
        }

        public int Importance
        {
            get { return 1; }
        }

        public string IconName {
            get {
                return "Case";
            }
        }

        public bool IsSupported(object obj, IUserInfo userInfo) {
            return obj is ReminderInfo && ((obj as ReminderInfo).RequestId != -1);
		}

		public bool Invoke( ref object obj, IUserInfo userInfo, out string msg )
		{
			ReminderInfo rInfo = obj as ReminderInfo;
			// Repeats the IsSupported test. This early exit returns true, while the two failed
			// lookups further down return false with the same message.
			if ( rInfo == null || rInfo.RequestId == -1 )
			{
                msg = "This task appears to no longer be associated with a running instance of a Workflow.";
				return true;
			}

			WorkflowFeatureSession workflowSession = (WorkflowFeatureSession)SessionResolver.Resolve(typeof(WorkflowFeatureSession), "WorkflowFeatureSession");
            try {
                // The ping's result and any exception it throws are discarded. The lookups below
                // run either way.
                workflowSession.Ping();
            } catch (Exception) { }
			// GetRequest returns null when no request exists for the id, and that ends the method.
			IActivityRequestInfo requestInfo = workflowSession.GetRequest( rInfo.RequestId );
			if ( requestInfo == null )
			{
				msg = "This task appears to no longer be associated with a running instance of a Workflow.";
				return false;
			}

			WorkflowInstanceInfo wiInfo = workflowSession.GetInstance( requestInfo.WorkflowInstanceId );
			if ( wiInfo == null )
			{
				msg = "This task appears to no longer be associated with a running instance of a Workflow.";
				return false;
			}

			WorkflowInstanceAuditForm form = new WorkflowInstanceAuditForm();
			form.WorkflowInstance = wiInfo;
			form.StartPosition = FormStartPosition.CenterParent;
			form.WindowState = FormWindowState.Maximized;
			// MdiParent is set before Show so that the form opens inside the desktop's MDI window.
			form.MdiParent = DesktopMdiParent.Instance.MdiParent;
			form.Show();
			form.BringToFront();

			msg = string.Empty;
			return true;
		}
		#endregion
	}
}
