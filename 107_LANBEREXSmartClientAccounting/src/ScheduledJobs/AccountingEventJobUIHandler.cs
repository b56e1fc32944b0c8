/*
 * Bridges scheduled accounting-event jobs to the accounting record actions in the action catalog.
 * Each public method first parses the job's JobData string into AccountingEventJobData through
 * GetJobData and then uses its EventData. Modify and Execute both choose an action by matching the
 * job's JobName against four exact names and pass EventData in an action target. Modify passes the
 * job's ScheduledJobID, while Execute passes null and hooks callbacks that report back to the
 * execution context. WorkItem and ActionCatalog are injected and must be set before Modify or
 * Execute runs.
 */
namespace LANBEREX.SmartClient.Accounting.ScheduledJobs
{
	#region

	using LANBEREX.Accounting.Interface.DataTypes;
	using Microsoft.Practices.CompositeUI;
	using System;
	using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
	using LANBEREX.SmartClient.Infrastructure.Interface.Services;
	using LANBEREX.Accounting.Interface.Constants;
	using LANBEREX.Infrastructure.Interface;
	using LANBEREX.Infrastructure.Library;
	using IxmeVex.Infrastructure.Interface.Services;
	using IxmeVex.Infrastructure.Client.Interface.Services;
	using LANBEREX.Infrastructure.Interface.DataTypes;

	#endregion

	public class AccountingEventJobUIHandler : IScheduledJobUIHandler
	{
		[ServiceDependency]
		public WorkItem WorkItem { get; set; }

		[ServiceDependency]
		public IActionCatalogService ActionCatalog { get; set; }

		#region IScheduledJobUIHandler Members

		/// <summary>
		/// Does nothing, because the handler keeps no state from jobData and reads the data again
		/// from each job.
		/// </summary>
		public void Initialise(string jobData)
		{
		}

		public string GetDisplayName(UIScheduledJob job)
		{
			var data = GetJobData(job.JobData);

			// The stored numeric EventType is cast to AccountingEventType, and the name that value
			// gives becomes the job's display name.
			var type = (AccountingEventType)data.EventData.EventType;

			return type.GetDisplayName();
		}

		public void Modify(UIScheduledJob job)
		{
			var jobData = GetJobData(job.JobData);

			// Matching is exact and case-sensitive, so a job name other than these four runs no
			// action.
			if (job.JobName == "OfficePayment")
			{
				ActionCatalog.Execute("O:Accounting.RecordOfficePayment", WorkItem, this,
					new RecordPaymentActionTarget { EventData = jobData.EventData, ScheduledJobID = job.ScheduledJobID });
			}
			else if (job.JobName == "Purchase")
			{
				ActionCatalog.Execute("O:Accounting.RecordPurchase", WorkItem, this,
					new RecordPurchaseActionTarget { EventData = jobData.EventData, ScheduledJobID = job.ScheduledJobID });
			}
			else if (job.JobName == "GeneralJournal")
			{
				ActionCatalog.Execute("O:Accounting.RecordTransaction", WorkItem, this,
					new RecordTransactionActionTarget { EventData = jobData.EventData, ScheduledJobID = job.ScheduledJobID });
			}
			else if (job.JobName == "SupplierCreditNote")
			{
				ActionCatalog.Execute("O:Accounting.RecordSupplierCredit", WorkItem, this,
					new RecordSupplierCreditActionTarget { EventData = jobData.EventData, ScheduledJobID = job.ScheduledJobID });
			}
		}

		#endregion

		#region UIJobExecutionContext 

		public void Execute(UIJobExecutionContext context)
		{
			var jobData = GetJobData(context.ScheduledJob.JobData);
			var job = context.ScheduledJob;
			// For a name outside the four, no action runs and context.OnCompleted is never called.
			// Each action gets two callbacks. Success completes the context with Succeeded true
			// and the message "Done". Failure completes it with Succeeded false and "Cancelled",
			// and the exception is not passed on.
			if (job.JobName == "OfficePayment")
				ActionCatalog.Execute("O:Accounting.RecordOfficePayment", WorkItem, this,
					new RecordPaymentActionTarget
					{
						EventData = jobData.EventData,
						ScheduledJobID = null,
						OnSucceeded = tEvent => { context.OnCompleted(new JobExecutionResult() { Succeeded = true, Message = "Done" }); },
						OnFailed = (tEvent, ex) => { context.OnCompleted(new JobExecutionResult() { Succeeded = false, Message = "Cancelled" }); }
					});
			else if (job.JobName == "Purchase")
				ActionCatalog.Execute("O:Accounting.RecordPurchase", WorkItem, this,
					new RecordPurchaseActionTarget
					{
						EventData = jobData.EventData,
						ScheduledJobID = null,
						OnSucceeded = tEvent => { context.OnCompleted(new JobExecutionResult() { Succeeded = true, Message = "Done" }); },
						OnFailed = (tEvent, ex) => { context.OnCompleted(new JobExecutionResult() { Succeeded = false, Message = "Cancelled" }); }
					});
			else if (job.JobName == "GeneralJournal")
				ActionCatalog.Execute("O:Accounting.RecordTransaction", WorkItem, this,
					new RecordTransactionActionTarget
					{
						EventData = jobData.EventData,
						ScheduledJobID = null,
						OnSucceeded = tEvent => { context.OnCompleted(new JobExecutionResult() { Succeeded = true, Message = "Done" }); },
						OnFailed = (tEvent, ex) => { context.OnCompleted(new JobExecutionResult() { Succeeded = false, Message = "Cancelled" }); }
					});
			else if (job.JobName == "SupplierCreditNote")
				ActionCatalog.Execute("O:Accounting.RecordSupplierCredit", WorkItem, this,
					new RecordSupplierCreditActionTarget
					{
						EventData = jobData.EventData,
						ScheduledJobID = null,
						OnSucceeded = tEvent => { context.OnCompleted(new JobExecutionResult() { Succeeded = true, Message = "Done" }); },
						OnFailed = (tEvent, ex) => { context.OnCompleted(new JobExecutionResult() { Succeeded = false, Message = "Cancelled" }); }
					});
		}
		#endregion


		/// <summary>
		/// Accepts both stored formats. Text starting with an opening brace is read as JSON, and
		/// any other text goes through SerializationUtils.GetObject. json must not be null, since
		/// StartsWith is called on it directly.
		/// </summary>
		private static AccountingEventJobData GetJobData(string json)
		{
			AccountingEventJobData jobData;
			if (json.StartsWith("{")) // new format: json
				jobData = SerializationUtils.FromJson<AccountingEventJobData>(json);
			else
				jobData = SerializationUtils.GetObject<AccountingEventJobData>(json);
			return jobData;
		}
	}
}
