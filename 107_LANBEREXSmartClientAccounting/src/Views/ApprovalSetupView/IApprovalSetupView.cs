/*
 * Declares one callback that hands a view a DecoratedItemTrackingList pairing ApprovalStream with
 * UIApprovalStream items.
 */
namespace LANBEREX.SmartClient.Accounting.Views.ApprovalSetupView
{
	using LANBEREX.Infrastructure.Domain;
	using LANBEREX.SmartClient.Infrastructure.Interface;

	public interface IApprovalSetupView
	{
		void UpdateView(DecoratedItemTrackingList<ApprovalStream, UIApprovalStream> result);
	}
}
