/*
 * Lets the user reschedule a budget-alert email job in a modal recurrence editor and saves the
 * result through the job scheduler. Only Modify does any work: Execute throws
 * NotSupportedException, and GetDisplayName returns the job's Title.
 */
using System;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Infrastructure.Interface.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using IxmeVex.Infrastructure.Interface.Services;
using IxmeVex.Infrastructure.Client.Interface.Services;

namespace LANBEREX.SmartClient.Accounting.ScheduledJobs
{
	internal class EmailBudgetAlertJobUIHandler : IScheduledJobUIHandler
	{
		[ServiceDependency]
		public IJobSchedulerService JobSchedulerService { get; set; }

		[ServiceDependency]
		public IEntityTranslatorService TranslatorService { get; set; }

		[ServiceDependency]
		public WorkItem WorkItem { get; set; }

		#region IScheduledJobUIHandler Members

		public void Execute(UIJobExecutionContext context)
		{
			throw new NotSupportedException();
		}

		public string GetDisplayName(UIScheduledJob job)
		{
			return job.Title;
		}

		public void Initialise(string jobData)
		{
		}

		public void Modify(UIScheduledJob scheduledJob)
		{
			// A child WorkItem holds the editor view only for this dialog, and the using block
			// disposes it when Modify returns.
			using (var workItem = WorkItem.WorkItems.AddNew<WorkItem>())
			{
				var timerEditView = new RecurrenceEditView(scheduledJob);

				workItem.SmartParts.Add(timerEditView);
				var smartPartInfo = new WindowSmartPartInfo
				{
					Title = "Schedule Budget Alert Notifications",
					Modal = true
				};
				workItem.Workspaces["ModalWindows"].Show(timerEditView, smartPartInfo);

				// DialogResult is read right after Show, which relies on the modal window having
				// closed. On any result other than OK, nothing is saved.
				if (timerEditView.DialogResult == DialogResult.OK)
				{
					// The job sent to the scheduler is translated from scheduledJob.Inner, the
					// same job the editor view was built with.
					JobSchedulerService.CreateOrUpdateJob(TranslatorService.Translate<ScheduledJobData>(scheduledJob.Inner), true, false);
				}
				timerEditView.Dispose();
			}
		}

		#endregion
	}
}
