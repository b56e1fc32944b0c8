/*
 * Declares one callback that passes a view a paged list of UIApprovalTask items.
 */
namespace LANBEREX.SmartClient.Accounting.Views.ApprovalsListView
{
	using LANBEREX.Infrastructure.Interface;

	public interface IApprovalListView
	{
		void OnUpdateData(IPagedList<UIApprovalTask> tasks);
	}
}
