/*
 * Declares the contract for a work item entry list view, extending IItemListView with two events,
 * loading and refresh calls, and lookup data. It also covers a context mode reported through
 * WorkItemEntryListDisplayMode, plus operations for creating entries and toggling a timer.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;

	using LANBEREX.Accounting.Interface.Constants;
	using LANBEREX.Infrastructure.Domain;
	using LANBEREX.SmartClient.Accounting.BusinessEntities;
	using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
	using LANBEREX.SmartClient.Infrastructure.Library.Views;

	public interface IWorkItemEntryListView : IItemListView
	{
		event ChangesCommittedEventHandler ChangesCommitted;

		event SelectedEntryChangedEventHandler SelectedEntryChanged;

		bool LoadData(WorkItemEntryLoadArgs args);

		FormattedWorkItemEntry SelectedEntry { get; }

		void UpdateView(WorkItemEntryLoadArgs loadArgs, IList<FormattedWorkItemEntry> workItems);

		/// <summary>
		/// The overload is picked by argument type: a DateTime here, or a FormattedMatter below.
		/// </summary>
		void SetContextMode(DateTime date);

		void SetContextMode(FormattedMatter matter);

		WorkItemEntryListDisplayMode ContextMode { get; }

		/// <summary>
		/// workItemTags defaults to null, so callers may pass task types alone; the other overload
		/// requires every lookup list.
		/// </summary>
		void UpdateLookupData(
			IList<FormattedTaskType> taskTypes,
			IList<FormattedWorkItemTag>? workItemTags = null);

		void UpdateLookupData(
			IList<BillingStatusTypeInfo> billingStatusTypes,
			IList<WorkItemStatusTypeInfo> workItemStatusTypes,
			IList<WorkItemTypeInfo> workItemTypes,
			IList<FormattedEmployee> employees,
			IList<TaxCodeDefinition> taxCodes,
			IList<FormattedWorkItemTag> workItemTags);

		/// <summary>
		/// Because this takes CancelEventArgs, an implementation can set Cancel to veto closing.
		/// </summary>
		void QueryClosing(CancelEventArgs e);

		void BeginDataUpdate();

		void EndDataUpdate();

		FormattedWorkItemEntry CreateEntry();

		FormattedWorkItemEntry CreateEntry(FormattedMatter matter);

		FormattedWorkItemEntry ToggleTimer();

		/// <summary>
		/// Declared nullable, so callers must handle a null result.
		/// </summary>
		FormattedWorkItemEntry? EntryWithActiveTimer { get; }
	}
}
