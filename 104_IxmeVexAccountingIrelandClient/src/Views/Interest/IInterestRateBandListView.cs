/*
 * Contract for a view that shows interest rate bands in a tracking list and commits edits.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    public interface IInterestRateBandListView
    {
        void OnUpdateData(ItemTrackingList<FormattedInterestRateBand> interestRateBands);

        void Commit();
    }
}
