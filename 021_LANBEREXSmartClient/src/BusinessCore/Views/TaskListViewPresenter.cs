/*
 * Presents a list of tasks. It loads them from the business service by date range, status,
 * employee and matter, and saves added or changed rows back. Each load builds a stored service
 * search and fetches up to 200 tasks, plus the employee lookups on the first run. A callback then
 * wraps the results in a change-tracking list and hands it to the view. Matter, client and
 * employee events set context fields, and the stored matter and employee override caller criteria
 * on later loads. Completing a task commits that single task asynchronously, under a key made for
 * that task.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.BusinessCore.Interface.EventArgs;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
	public class TaskListViewPresenter : BaseBusinessCorePresenter<ITaskListView>
	{
		/// <summary>
		/// Created once per process; CommitAsync appends a task's hash code so each task's commit
		/// gets its own execution key.
		/// </summary>
		private static readonly String CommitTaskID = Guid.NewGuid().ToString();
		private IList<FormattedEmployee> allEmployees;

		private FormattedMatter formattedMatter;
		private FormattedClient formattedClient;
		private FormattedEmployee formattedEmployee;
		private ItemTrackingList<FormattedTask> tasks;
		private TaskSearchCriteria serviceCriteria;

		/// <summary>
		/// Set only inside the first load's worker delegate, so the LoadLookUpData call in
		/// OnViewReady does not set it and lookups are fetched again by that first load.
		/// </summary>
		private Boolean hasLookUpLoaded;

		public override void OnViewReady()
		{
			base.OnViewReady();
			LoadLookUpData();
			LoadDefaultData();
		}

		/// <summary>
		/// Loads the data that is bound to look up lists and combos
		/// </summary>
		private void LoadLookUpData()
		{
            // Empty quick-search text with a single page of up to Int32.MaxValue rows, translated
            // and wrapped for display.
            allEmployees = BusinessCoreService.FindEmployeesByCriteria(new EmployeeSearchCriteria { QuickSearchText = "" }, new PageInfo(0, Int32.MaxValue)).Select(ea => new FormattedEmployee(EntityTranslatorService.Translate<Employee>(ea))).ToList();

			View.UpdateLookUp(allEmployees, EnumUtils.ToBindingList<TaskStatusType, TaskStatusTypeInfo>());
		}

		/// <summary>
		/// Called by view to signal that the view is closing
		/// </summary>
		public virtual void OnViewClose()
		{
			CloseView();
		}

		[EventSubscription("BusinessCore.MatterEditMatterChanged")]
		public void OnMatterChanged(Object sender, EventArgs<FormattedMatter> e)
		{
			// The stored matter scopes every later load and becomes the matter of newly added
			// rows.
			this.formattedMatter = e.Data;
			View.SetContextMode(this.formattedMatter);
		}

		[EventSubscription("BusinessCore.ClientEditClientChanged")]
		public void OnClientChanged(Object sender, EventArgs<FormattedClient> e)
		{
			this.formattedClient = e.Data;
			View.SetContextMode(this.formattedClient);
		}

		[EventSubscription("BusinessCore.EmployeeEditEmployeeChanged")]
		public void OnEmployeeSelected(Object sender, EventArgs<FormattedEmployee> e)
		{
			// Only stored here; it takes effect on the next load, where it replaces any employee
			// in the criteria.
			this.formattedEmployee = e.Data;
		}

		[EventSubscription("BusinessCore.MatterEditMatterCommitted")]
		public void OnMatterEditMatterCommitted(Object sender, EventArgs<FormattedMatter> e)
		{

			// Saving a matter also saves pending task additions and updates.
			Commit();
        }

		#region Implementation of ITaskListPresenter

		public void LoadDefaultData()
		{
			// Steps back to the culture's first day of the week. For example, with today Wednesday
			// (3) and Monday (1) first, (3 - 1 + 7) % 7 = 2, giving Monday. Adding 7 keeps the
			// value non-negative: Sunday (0) gives (0 - 1 + 7) % 7 = 6.
			var startOfWeek = DateTime.Today.AddDays(0 - (((Int32)DateTime.Today.DayOfWeek - (Int32)DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek + 7) % 7));
			// The default window covers the current week and the next one.
			var twoWeeksFromNow = startOfWeek.AddDays(14);
			LoadByCriteria(new FormattedTaskSearchCriteria { MinDateTime = startOfWeek, MaxDateTime = twoWeeksFromNow, ShowCompleted = false });
		}

		public void LoadByCriteria(FormattedTaskSearchCriteria criteria)
		{
			// Rebuilt on each call so no filter from the previous search carries over. With null
			// criteria, only the task type and the context fields apply.
			serviceCriteria = new TaskSearchCriteria { TaskType = TaskTypes.Task };
			if (criteria != null)
			{
				serviceCriteria.MinDateTime = criteria.MinDateTime;
				serviceCriteria.MaxDateTime = criteria.MaxDateTime;
				serviceCriteria.EmployeeIDs = criteria.EmployeeID.HasValue ? new[] { criteria.EmployeeID.Value } : null;
				serviceCriteria.MatterID = criteria.MatterID;
				// Leaving TaskStatusTypes null means all statuses; Reload relies on that null to
				// restore ShowCompleted.
				if (!criteria.ShowCompleted)
				{
					serviceCriteria.TaskStatusTypes = new[] { TaskStatusType.InProgress, TaskStatusType.OnHold, TaskStatusType.Awaiting };
				}
				if (criteria.IncludeOverdue)
                {
                    serviceCriteria.IncludeOverdue = criteria.IncludeOverdue;
                }
            }

			// Applied after the caller's values, so an open matter or selected employee replaces
			// what was passed in.
			if (this.formattedMatter != null)
			{
				serviceCriteria.MatterID = this.formattedMatter.MatterID;
			}

			if (this.formattedEmployee != null)
			{
				serviceCriteria.EmployeeIDs = new[] { this.formattedEmployee.EmployeeID };
			}

			IPagedList<FormattedTask> results = null;
			// The first delegate fetches and the second consumes, passing data through the
			// captured results local.
			ExecuteAsync(delegate(ExecutionState args)
			{
				if (!hasLookUpLoaded)
				{
					LoadLookUpData();
					hasLookUpLoaded = true;
				}

				// Only the first 200 matches are fetched; TotalCount carries the full count to the
				// view.
				results = PagedListBuilder.Build(BusinessCoreService.FindTasks(serviceCriteria, new PageInfo(0, 200)), ag => new FormattedTask(EntityTranslatorService.Translate<Task>(ag)));

			}, delegate(ExecutionState args)
			{
				// Null means the fetch delegate did not finish; the previous list and view stay as
				// they were.
				if (results == null)
				{
					return; //Loading failed.
				}

				// Each load replaces the tracked list that Commit and AcceptChanges work on. The
				// AddingNew hook gives rows added in the view their defaults.
				tasks = new ItemTrackingList<FormattedTask>(results);
				tasks.AddingNew += tasks_AddingNew;

				// Echoes the effective search back to the view, including the context overrides.
				// Only the first employee ID is kept.
				var defaultCriteria = new FormattedTaskSearchCriteria
				{
					EmployeeID = serviceCriteria.EmployeeIDs?.FirstOrDefault(), 
					MinDateTime = serviceCriteria.MinDateTime,
					MaxDateTime = serviceCriteria.MaxDateTime,
					MatterID = serviceCriteria.MatterID
				};

				View.UpdateData(defaultCriteria, tasks, results.TotalCount);
			});
		}

		public void Commit()
		{
			if (tasks != null)
			{
				IList<FormattedTask> newTasks = tasks.GetChanges(EntityChangeType.Added);
				IList<FormattedTask> updatedTasks = tasks.GetChanges(EntityChangeType.Updated);
				foreach (FormattedTask task in newTasks.ToArray()) //Must cache through ToArray() as it is necessary to loop through and update a copy of the collection within the loop.
				{
					// Invalid new rows are left out of the save and stay unaccepted in the
					// tracking list.
					if (!task.Validate())
					{
						newTasks.Remove(task);
					}
				}

                // New tasks are sent whole, while updated tasks are sent only by ID.
                TaskSimpleAggregate[] savedTasks = BusinessCoreService.SaveTasks(newTasks.Select(ts => ts.Inner).ToArray(), updatedTasks.Select(ts => ts.TaskID).ToArray());
				// Saved aggregates are matched to newTasks by index, so savedTasks[i] must
				// correspond to newTasks[i].
				for (Int32 i = 0; i < newTasks.Count; i++)
				{
					newTasks[i].Decorate(EntityTranslatorService.Translate<Task>(savedTasks[i]));
					tasks.AcceptChanges(newTasks[i]);
				}
			}
		}

		public void CommitAsync(FormattedTask task)
		{
			// No completion callbacks are passed, so the view is not refreshed after this save.
			ExecuteAsync(CommitTaskID + task.GetHashCode(), (ExecutionState s) => Commit(task), null, null);
		}

		public void Commit(FormattedTask task)
		{
			// The task is sent as new with no updated IDs. Single() throws unless exactly one
			// aggregate comes back.
			TaskSimpleAggregate[] savedTasks = BusinessCoreService.SaveTasks(new[] { task.Inner }, null);
			task.Decorate(EntityTranslatorService.Translate<Task>(savedTasks.Single()));
			// Relies on a prior successful load, since tasks is assigned only there.
			tasks.AcceptChanges(task);
		}

		public void Reload()
		{
			if (serviceCriteria != null)
			{
				// With criteria already in place this reruns the stored search; the open matter and
				// employee context is applied again on top of it.
				LoadByCriteria(new FormattedTaskSearchCriteria
				{
					EmployeeID = serviceCriteria.EmployeeIDs?.FirstOrDefault(),
					MinDateTime = serviceCriteria.MinDateTime,
					MaxDateTime = serviceCriteria.MaxDateTime,
					MatterID = serviceCriteria.MatterID,
					ShowCompleted = serviceCriteria.TaskStatusTypes == null,
					IncludeOverdue = serviceCriteria.IncludeOverdue
				});
			}
			else
				LoadDefaultData();
		}

		private void tasks_AddingNew(Object sender, AddingNewEventArgs e)
		{
			// New rows are due tomorrow, use the current matter (which may be null), and name the
			// signed-in employee as both assignee and assigner.
			e.NewObject = new FormattedTask(new Task())
			{
				DueOn = DateTime.Today.AddDays(1),
				Matter = this.formattedMatter,
				Employee = new FormattedEmployee(Identity.Employee),
				AssignerEmployee = new FormattedEmployee(Identity.Employee)				
			};
		}

		public void CompleteTask(FormattedTask task, Boolean complete)
		{
			// Unchecking always sets InProgress, whatever the status was before, such as OnHold.
			task.TaskStatus = complete ? (Int16)TaskStatusType.Completed : (Int16)TaskStatusType.InProgress;			
            if(task.TaskID == 0)
            { //Just complete the task in the UI.
                return;
            }

			Boolean cancel = false;
			if (complete)
			{
                var args = new TaskCompletingEventArgs(task.Inner);
                // Global subscribers may set Cancel to stop the save; the status change stays on
                // the task object either way.
                WorkItem.EventTopics["event://BusinessCore/TaskCompleting"].Fire(this, args, null, PublicationScope.Global);
				cancel = args.Cancel;
			}

			if (!cancel)
			{
				CommitAsync(task);
			}
		}

		
		#endregion
	}
}
