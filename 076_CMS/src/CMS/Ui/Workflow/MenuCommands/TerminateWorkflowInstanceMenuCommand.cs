/*
 * Terminates a workflow instance once the user confirms and the workflow session answers a ping.
 * If the instance has running children, one background thread stops the instance tree depth-first
 * while a second thread animates a modal ProgressWindow. The two threads and the dialog coordinate
 * only through the static stopRecursion flag, which is reset before they start. Otherwise the
 * instance is terminated directly. Each successful termination sends a WORKFLOW Action
 * notification, then a REMINDER CREATE notification for each reminder read before terminating.
 */
using System;
using System.Collections.Generic;
using CMS.Business;
using CMS.Business.Reminder;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;
using CMS.Ui.Notification;
using CMS.Business.Util;
using CMS.Business.Notification;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Workflow;
using System.Threading;
using CMS.Ui.Document.Workflow;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.MenuCommands
{
	public class TerminateWorkflowInstanceMenuCommand : CMSMenuCommand
	{
		private WorkflowInstanceInfo wiInfo = null;

		public TerminateWorkflowInstanceMenuCommand(WorkflowInstanceInfo wiInfo)
		{
			this.Text = Local.Instance.GetText((int)LocalisationCode.TERMINATE_WORKFLOW_INSTANCE_MENU);
			this.wiInfo = wiInfo;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			if (MessageBox.Show(string.Format("Are you sure you want to stop '{0}'.", wiInfo.Name), DomainManager.Instance.Domain + " - " + Local.Instance.GetText((int)LocalisationCode.TERMINATE_WORKFLOW_INSTANCE_MENU),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			try
			{
				if (!BusinessAdapter.Instance.Workflow.Ping())
				{
					MessageBox.Show("It was not possible to contact the Workflow Session at this time.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}

				// The clicked instance is the only key ever used, so the dictionary has at most
				// one entry and is non-empty exactly when at least one child is Running.
				Dictionary<WorkflowInstanceInfo, List<WorkflowInstanceInfo>> childInstances = new Dictionary<WorkflowInstanceInfo,List<WorkflowInstanceInfo>>();
				foreach (WorkflowInstanceInfo instance in BusinessAdapter.Instance.Workflow.GetChildInstances(wiInfo.InstanceId))
				{
					if (instance.State == WorkflowInstanceState.Running)
					{
						if (!childInstances.ContainsKey(wiInfo))
						{
							childInstances[wiInfo] = new List<WorkflowInstanceInfo>();
						}

						childInstances[wiInfo].Add(instance);
					}
				}

				if (childInstances.Count != 0)
				{
					// Reset here because the flag is static and a previous run leaves it true.
					stopRecursion = false;
					ProgressWindow progress = new ProgressWindow();
					progress.Text = string.Format("Recursively Stopping '{0}'", wiInfo.Name);
					progress.StartPosition = FormStartPosition.CenterScreen;
					// Both threads get the same window and dictionary in an object array;
					// ShowDialog below blocks this handler until the dialog closes.
					new Thread(_ShowProgress).Start(new object[] { progress, childInstances });
					Thread thread = new Thread(_RecursiveStop);
					thread.IsBackground = true;
					thread.Start(new object[] { progress, childInstances });
					progress.ShowDialog();
					// The recursive path skips the direct termination below, since Stop also
					// terminates the clicked instance.
					return;
				}

				// Read before TerminateWorkflow; these reminders are announced only if termination
				// succeeds.
				List<ReminderInfo> reminderInfos = BusinessAdapter.Instance.Workflow.GetReminders(wiInfo.InstanceId);

				if (!BusinessAdapter.Instance.Workflow.TerminateWorkflow(wiInfo))
				{
					MessageBox.Show("It was not possible to stop this workflow instance at this time. Please contact a member of technical support.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}

				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.WORKFLOW, NotificationType.Action, wiInfo));
				foreach (ReminderInfo info in reminderInfos)
				{
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.CREATE, info));
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				MessageBox.Show("An unexpected problem occurred while attempting to contact the Workflow Session at this time.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
		}

		/// <summary>
		/// Animates the bar without measuring real progress: i steps from 0 to 98, 600 ms per step,
		/// and wraps to 0 on reaching 99, so one sweep takes about 59.4 seconds. The loop ends with
		/// End when stopRecursion turns true, or sets the flag itself when the user cancels so the
		/// stop thread halts.
		/// </summary>
		private static void _ShowProgress(object data)
		{
			ProgressWindow progress = (data as object[])[0] as ProgressWindow;
			Dictionary<WorkflowInstanceInfo, List<WorkflowInstanceInfo>> childInstances = (data as object[])[1] as Dictionary<WorkflowInstanceInfo, List<WorkflowInstanceInfo>>;

			if (progress == null || progress.IsAborting || progress.IsDisposed || childInstances.Count == 0)
			{
				return;
			}

			// The single key is the clicked instance, so the caption names it.
			progress.SetText(string.Format("Recursively Stopping '{0}'", new List<WorkflowInstanceInfo>(childInstances.Keys)[0].Name));
			int i = 0;
			int iMax = 100;

			progress.Begin(i, iMax);

			while (true)
			{
				if (i == iMax - 1)
				{
					i = 0;
				}

				if (stopRecursion)
				{
					progress.End();
					break;
				}

				progress.StepTo(i++);
				Thread.Sleep(600);
				if (progress.UserCanceled)
				{
					stopRecursion = true;
					break;
				}

			}
		}

		/// <summary>
		/// Shared by both worker threads; it turns true on completion, on a failed termination or
		/// on user cancel, and then both loops stop.
		/// </summary>
		private static bool stopRecursion = false;

		private static void _RecursiveStop(object data)
		{
			ProgressWindow progress = (data as object[])[0] as ProgressWindow;
			Dictionary<WorkflowInstanceInfo, List<WorkflowInstanceInfo>> childInstances = (data as object[])[1] as Dictionary<WorkflowInstanceInfo, List<WorkflowInstanceInfo>>;

			if (progress == null || progress.IsAborting || progress.IsDisposed)
			{
				return;
			}

			// Stops each key (only the clicked instance), then sets the flag so the animation loop
			// ends.
			foreach (WorkflowInstanceInfo instance in childInstances.Keys)
			{
				if (stopRecursion)
				{
					return;
				}

				Stop(instance);
			}

			stopRecursion = true;
		}

		/// <summary>
		/// Terminates wi, sends its notifications, then descends into the children still Running,
		/// which are fetched after wi is terminated. A failed termination sets stopRecursion and
		/// halts every pending branch; an exception is logged and abandons only this branch.
		/// </summary>
		private static void Stop(WorkflowInstanceInfo wi)
		{
			try
			{
				List<ReminderInfo> reminderInfos = BusinessAdapter.Instance.Workflow.GetReminders(wi.InstanceId);

				if (!BusinessAdapter.Instance.Workflow.TerminateWorkflow(wi))
				{
					stopRecursion = true;
					return;
				}

				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.WORKFLOW, NotificationType.Action, wi));
				foreach (ReminderInfo info in reminderInfos)
				{
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.CREATE, info));
				}

				foreach (WorkflowInstanceInfo instance in BusinessAdapter.Instance.Workflow.GetChildInstances(wi.InstanceId))
				{
					if (instance.State == WorkflowInstanceState.Running && !stopRecursion)
					{
						Stop(instance);
					}
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}
	}
}
