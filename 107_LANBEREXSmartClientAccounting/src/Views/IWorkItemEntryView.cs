/*
 * Declares the updates a work item entry view receives: employee lists, a chosen employee, a
 * summarised matter, and calendar data with a fee target summary.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
	using System.Collections.Generic;

	using LANBEREX.SmartClient.Accounting.BusinessEntities;
	using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
	using LANBEREX.WebService.ServiceContracts.DataTypes;

	public interface IWorkItemEntryView
	{
		void UpdateEmployeeList(IList<FormattedEmployee> employees);

		void UpdateView(FormattedEmployee employee);

		void UpdateData(SummarisedFormattedMatter summarisedMatter);

		/// <summary>
		/// Nullable, so callers must allow for a view without a list view.
		/// </summary>
		IWorkItemEntryListView? ListView { get; }

		void OnUpdateData(WorkItemEntryViewPresenter.CalendarInfo calendarInfo, FeeTargetSummary feeTargetSummary);
	}
}
