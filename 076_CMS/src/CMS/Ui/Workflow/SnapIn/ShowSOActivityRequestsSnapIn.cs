/*
 * Handles reminders that are linked to a workflow request and opens the full workflow instance
 * view for the linked instance. It resolves the reminder's request id to a request, then the
 * request's instance id to the instance. Both the instance and its source object are passed to a
 * WorkflowInstanceForm shown maximized in the desktop's MDI window. A RequestId of -1 marks a
 * reminder with no request, and IsSupported rejects such reminders.
 */
using System;
using System.Windows.Forms;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Desktop;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Forms;
using CMS.Business.Reminder;
using CMS.Ui.SnapIn;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.SnapIn
{
	public class ShowSOActivityRequestsSnapIn : ISnapIn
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
				return Local.Instance.GetText( 8000013 );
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
			// Repeats the IsSupported test. This exit returns true, while the failed lookups below
			// return false with the same message.
			if ( rInfo == null || rInfo.RequestId == -1 )
			{
                msg = "This task appears to no longer be associated with a running instance of a Workflow.";
				return true;
			}

			WorkflowFeatureSession workflowSession = (WorkflowFeatureSession)SessionResolver.Resolve(typeof(WorkflowFeatureSession), "WorkflowFeatureSession");
            try {
                // The ping's outcome and any exception it throws are ignored. The lookups below
                // run either way.
                workflowSession.Ping();
            } catch (Exception) { }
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

			// The form is obtained from WorkflowInstanceForm.GetInstance, keyed by the instance's
			// source object, rather than created with a constructor. The source object and the
			// instance are both assigned before Show.
			WorkflowInstanceForm form = WorkflowInstanceForm.GetInstance( wiInfo.SourceObject );
			form.SourceObject = wiInfo.SourceObject;
			form.Instance = wiInfo;
			form.StartPosition = FormStartPosition.CenterParent;
			form.WindowState = FormWindowState.Maximized;
			form.MdiParent = DesktopMdiParent.Instance.MdiParent;
			form.Show();
			form.BringToFront();

			msg = string.Empty;
			return true;
		}
		#endregion
	}
}
